/*
 * Checks a licence string signed with RSA against a public key embedded in the assembly, and
 * decodes its JSON into a customer and product licences. LicenseManager reads the string from the
 * global setting on each call and keeps only the unexpired product licences. For a user it then
 * keeps the house licences and the licences whose product the user has a user licence for. The
 * modules of the product licences left are combined with OR into one flag value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Newtonsoft.Json;

namespace Jalbeno.Core.License
{
    public class ProductLicense
    {
        public JalbenoProduct Product { get; set; }
        public bool IsHouseLicense { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public int ViewLicenseCount { get; set; }
        public int FullLicenseCount { get; set; }

        /// <summary>
        /// The program areas this product opens to its users.
        /// </summary>
        public ts_Module Modules { get; set; }
    }

    public class LicenseData
    {
        public string Customer { get; set; }
        public List<ProductLicense> ProductLicenses { get; set; } = new List<ProductLicense>();
    }

    /// <summary>
    /// A licence is the licence data as JSON in base 64, a dot, and the RSA SHA-256 signature of that data in base 64.
    /// </summary>
    public static class LicenseUtilities
    {
        /// <summary>
        /// A malformed string returns false instead of throwing; otherwise the RSA signature is
        /// checked over the decoded data bytes, hashed with SHA-256.
        /// </summary>
        public static bool VerifyLicenseData(string licenseString, RSACryptoServiceProvider provider)
        {
            if (!TrySplit(licenseString, out var data, out var signature))
            {
                return false;
            }
            return provider.VerifyData(data, CryptoConfig.MapNameToOID("SHA256"), signature);
        }

        public static LicenseData GetLicenseDataFromString(string licenseString, RSACryptoServiceProvider provider)
        {
            if (!VerifyLicenseData(licenseString, provider))
            {
                throw new InvalidDataException("The licence signature is not valid.");
            }
            // The split already succeeded inside VerifyLicenseData, so its result needs no check
            // here.
            TrySplit(licenseString, out var data, out _);
            // The signed bytes are UTF-8 JSON; when the JSON has no ProductLicenses member, the
            // list stays the empty one from the initializer.
            return JsonConvert.DeserializeObject<LicenseData>(Encoding.UTF8.GetString(data));
        }

        private static bool TrySplit(string licenseString, out byte[] data, out byte[] signature)
        {
            data = signature = null;
            // Null becomes empty and surrounding whitespace is dropped; a string with no dot or
            // with more than one, e.g. 'a.b.c', does not give 2 parts and fails.
            var parts = (licenseString ?? string.Empty).Trim().Split('.');
            if (parts.Length != 2)
            {
                return false;
            }
            try
            {
                data = Convert.FromBase64String(parts[0]);
                signature = Convert.FromBase64String(parts[1]);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public static RSACryptoServiceProvider LoadPublicKey()
        {
            // The key is read as RSA key XML from a resource embedded in this assembly.
            using (var stream = typeof(LicenseManager).Assembly.GetManifestResourceStream("Jalbeno.Core.License.PublicKey"))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                // Each call creates a new provider, filled with the key read from that XML.
                var provider = new RSACryptoServiceProvider();
                provider.FromXmlString(reader.ReadToEnd());
                return provider;
            }
        }
    }

    public interface ILicenseManager
    {
        IEnumerable<JalbenoProduct> GetUserLicensedProducts();

        ts_Module GetAssignedModules(ts_DataUser user);
    }

    /// <summary>
    /// Reads the signed licence from the database: a user is licensed for a product that the licence holds, that has
    /// not expired and for which the user has a user licence. Without a valid licence nothing is licensed.
    /// </summary>
    public class LicenseManager : ILicenseManager
    {
        private List<ProductLicense> ValidProductLicenses()
        {
            var licenseString = ts_DataSetting_C.GetGlobalSetting<string>("Application", "License", null);
            // With no stored licence, nothing is licensed.
            if (licenseString == null)
            {
                return new List<ProductLicense>();
            }
            var provider = LicenseUtilities.LoadPublicKey();
            // Checked here so that a bad signature gives an empty list instead of the
            // InvalidDataException that GetLicenseDataFromString throws.
            if (!LicenseUtilities.VerifyLicenseData(licenseString, provider))
            {
                return new List<ProductLicense>();
            }
            // Expiry is compared by date, so a licence stays valid through its whole expiration
            // day; a licence with no date never expires.
            return LicenseUtilities.GetLicenseDataFromString(licenseString, provider).ProductLicenses
                                   .Where(p => p.ExpirationDate == null || DateTime.Today <= p.ExpirationDate.Value.Date)
                                   .ToList();
        }

        private List<ProductLicense> UserProductLicenses(ts_DataUser user)
        {
            // The product of each of the user's licence rows with a type other than
            // LicenseType_None; a product can appear more than once.
            var userProducts = ts_DataObject.Load<ts_DataUserLicense>(ts_evt.aktConnection, "userid = @p0", user.Id)
                                            .Where(l => l.LicenseType != JalbenoLicenseType.LicenseType_None)
                                            .Select(l => l.Product)
                                            .ToList();
            // A house licence counts for every user, even one without licence rows. E.g. with
            // valid licences A (house) and B, a user with a row for B gets A and B, and a user
            // with rows only for C gets A.
            return ValidProductLicenses().Where(p => p.IsHouseLicense || userProducts.Contains(p.Product)).ToList();
        }

        public IEnumerable<JalbenoProduct> GetUserLicensedProducts()
        {
            // Distinct removes a product that several product licences list.
            return UserProductLicenses(ts_evt.Security.User).Select(p => p.Product).Distinct().ToList();
        }

        /// <summary>
        /// The products the licence holds, whichever user.
        /// </summary>
        public IEnumerable<JalbenoProduct> GetLicensedProducts()
        {
            return ValidProductLicenses().Select(p => p.Product).Distinct().ToList();
        }

        public ts_Module GetAssignedModules(ts_DataUser user)
        {
            // Starting from ts_Module.None, a user with no licensed product gets no modules; flags
            // X from one licence and Y from another give X | Y.
            return UserProductLicenses(user).Aggregate(ts_Module.None, (modules, p) => modules | p.Modules);
        }
    }
}
