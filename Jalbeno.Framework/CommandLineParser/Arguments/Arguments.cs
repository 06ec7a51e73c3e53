/*
 * Command-line arguments that share a short name, a long name and aliases, and that record whether
 * they have been parsed. Each subclass states whether a value follows it on the command line and
 * how that text becomes its Value. ValueArgument converts the text to T with the invariant
 * culture. SwitchArgument treats a missing value as true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Jalbeno.Framework.CommandLineParser.Arguments
{
    public abstract class Argument
    {
        protected Argument(char shortName, string longName, string description = null)
        {
            ShortName = shortName;
            LongName = longName;
            Description = description;
        }

        public char ShortName { get; }
        public string LongName { get; }
        public string Description { get; }
        /// <summary>
        /// Defaults to true; nothing in these classes reads it.
        /// </summary>
        public bool Optional { get; set; } = true;
        /// <summary>
        /// Extra long names that are matched like LongName.
        /// </summary>
        public List<string> Aliases { get; } = new List<string>();
        public bool Parsed { get; protected set; }

        /// <summary>
        /// Another long name for the argument.
        /// </summary>
        public void AddAlias(string alias)
        {
            Aliases.Add(alias);
        }
        internal abstract bool TakesValue { get; }
        internal abstract void Parse(string value);
    }

    public class ValueArgument<T> : Argument
    {
        public ValueArgument(char shortName, string longName, string description = null) : base(shortName, longName, description)
        {
        }

        public T Value { get; set; }

        internal override bool TakesValue => true;

        internal override void Parse(string value)
        {
            // The invariant culture makes "1.5" parse as 1.5 for a double whatever the current
            // culture is. Text that cannot convert to T throws and leaves Parsed false.
            Value = (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            Parsed = true;
        }
    }

    public class SwitchArgument : Argument
    {
        public SwitchArgument(char shortName, string longName, bool defaultValue, string description = null) : base(shortName, longName, description)
        {
            // The value kept when the switch is not on the command line.
            Value = defaultValue;
        }

        public bool Value { get; set; }

        internal override bool TakesValue => false;

        internal override void Parse(string value)
        {
            // A bare switch comes with null and becomes true. "--verbose=false" gives false, and
            // text such as "yes" throws a FormatException from bool.Parse.
            Value = value == null || bool.Parse(value);
            Parsed = true;
        }
    }
}
