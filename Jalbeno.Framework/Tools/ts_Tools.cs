using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Tools
{
    public static class ts_Tools
    {
        /// <summary>
        /// The cultures the program ships: the neutral English it is written in and every culture with a
        /// satellite-assembly folder beside the program.
        /// </summary>
        public static IEnumerable<CultureInfo> GetInstalledCultures(string path)
        {
            var result = new List<CultureInfo> { new CultureInfo("en") };
            if (Directory.Exists(path))
            {
                foreach (var directory in Directory.GetDirectories(path))
                {
                    var name = Path.GetFileName(directory);
                    var culture = CultureInfo.GetCultures(CultureTypes.AllCultures).FirstOrDefault(c => c.Name == name && name.Length > 0);
                    if (culture != null && Directory.GetFiles(directory, "*.resources.dll").Length > 0)
                    {
                        result.Add(culture);
                    }
                }
            }
            return result.Distinct();
        }

        /// <summary>
        /// The values of an enum with their display texts (ConvertToString).
        /// </summary>
        public static List<KeyValuePair<T, string>> EnumToList<T>() where T : Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Select(v => new KeyValuePair<T, string>(v, v.ConvertToString())).ToList();
        }
    }
}
