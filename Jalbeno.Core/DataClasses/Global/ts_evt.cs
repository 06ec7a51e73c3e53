using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Modularity;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The program's global state: the connection, the logged-in user, the caches and the loaded modules.
    /// </summary>
    public static partial class ts_evt
    {
        public static TsDBA aktConnection { get; set; }

        public static ts_Security Security { get; set; }

        /// <summary>
        /// Set for an internal (support) login, which shows its own icon.
        /// </summary>
        public static bool Intern { get; set; }

        public static IBasicCache BasicCache { get; } = new BasicCache();

        public static IDataCache DataCache { get; } = new DataCache();

        public static bool HandleCounterEnabled { get; set; }

        public static string CurrencySymbol { get; private set; }

        public static System.Drawing.FontFamily DefaultFontFamily => System.Drawing.FontFamily.GenericSansSerif;

        /// <summary>
        /// The products whose modules were loaded by InitializeModules; null before.
        /// </summary>
        public static IList<JalbenoProduct> LicensedProducts { get; private set; }

        public static void InitializeCurrency()
        {
            CurrencySymbol = ts_DataSetting_C.GetGlobalSetting("DBSetting", "Currency", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);
        }

        /// <summary>
        /// Loads, in the catalog's order, every module that names no product or one of the given products.
        /// </summary>
        public static void InitializeModules(IEnumerable<JalbenoProduct> products)
        {
            LicensedProducts = products.ToList();
            var catalog = Dependency.Resolve<IModuleCatalog>();
            var initializer = Dependency.Resolve<IModuleInitializer>();
            foreach (var moduleInfo in catalog.Modules)
            {
                if (moduleInfo.State == ModuleState.NotStarted && IsLicensed(moduleInfo))
                {
                    initializer.Initialize(moduleInfo);
                }
            }
        }

        private static bool IsLicensed(IModuleInfo moduleInfo)
        {
            var moduleProducts = moduleInfo.Attributes.OfType<JalbenoProductAttribute>().SelectMany(a => a.Products).ToList();
            return moduleProducts.Count == 0 || moduleProducts.Any(LicensedProducts.Contains);
        }
    }
}
