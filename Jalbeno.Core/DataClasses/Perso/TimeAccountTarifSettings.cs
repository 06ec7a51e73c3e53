using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// Base of the settings a time account keeps for its formula, stored as XML with the account.
    /// </summary>
    public abstract class TimeAccountTarifSettings
    {
        public static T FromXml<T>(string xml) where T : TimeAccountTarifSettings, new()
        {
            try
            {
                return (T)ts_Serialization.DeserializeFromXmlString(typeof(T), xml) ?? new T();
            }
            catch (InvalidOperationException)
            {
                return new T();
            }
        }
    }
}
