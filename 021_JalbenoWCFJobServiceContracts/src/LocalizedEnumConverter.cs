/*
 * Enum type converter that reads display text from this assembly's resources by passing their
 * ResourceManager to the base class.
 */
using Jalbeno.Framework.Localization;
using Jalbeno.WCF.JobService.Contracts.Properties;

namespace Jalbeno.WCF.JobService.Contracts
{
    internal class LocalizedEnumConverter : ResourceEnumConverter
    {
        public LocalizedEnumConverter(System.Type t)
            : base(t, Resources.ResourceManager)
        { }
    }
}
