using Jalbeno.Core.Jobs;
using Jalbeno.Framework.CommandLineParser.Arguments;
using System.Collections.Generic;

namespace Jalbeno.Kontakt.Export
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; its own members come with the part of the program that holds it.
    /// </summary>
    public class PersonDataExportJob : IJob
    {
        public string Name => "personexportjob";

        public string Description => string.Empty;

        /// <summary>
        /// The job's arguments come with the part that holds it; without them it never runs.
        /// </summary>
        public IEnumerable<Argument> GetArguments()
        {
            return new Argument[0];
        }

        public void Execute(IEnumerable<Argument> parsedArguments)
        {
        }
    }
}
