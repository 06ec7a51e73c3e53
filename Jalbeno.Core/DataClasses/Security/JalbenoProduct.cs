using System;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// The products a licence is sold for.
    /// </summary>
    public enum JalbenoProduct
    {
        Core = 1,
        CoreModules = 2,
        Framework = 3,
        Contact = 10,
        Contacter = 11,
        Artistic = 12,
        Disposition = 13,
        Dispo = 14,
        TS_DispoProduct = 15,
        Perso = 20,
        Time = 21,
        Chor = 30,
        TS_ChorusProduct = 31,
        Orchestra = 32,
        Ballett = 33,
        JalbenoOrder_Product = 40,
        Invoice = 41,
        Kassa = 42,
        Sap = 43,
        Management = 50,
        Output = 51,
        Analytics = 52,
        StatCast = 53,
        Configurator = 54,
        Rigi = 60,
        Ton = 61
    }

    /// <summary>
    /// Names the products a module belongs to; a module loads when the user is licensed for one of them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class JalbenoProductAttribute : Attribute
    {
        public JalbenoProductAttribute(params JalbenoProduct[] products)
        {
            Products = products;
        }

        public JalbenoProduct[] Products { get; }
    }
}
