using System.Security.Cryptography.X509Certificates;
using Jalbeno.Core.Settings;

namespace Jalbeno.Core.Services
{
    /// <summary>
    /// The certificates the user decided on: true trusted, false refused, null not known.
    /// </summary>
    public interface ITrustedCertificateStorageService
    {
        bool? IsTrustedCertificate(X509Certificate2 certificate);
    }

    /// <summary>
    /// The decisions are global settings, one per certificate, keyed by its thumbprint.
    /// </summary>
    public class TrustedCertificateStorageService : ITrustedCertificateStorageService
    {
        private readonly ISettingsService m_settingsService;

        public TrustedCertificateStorageService(ISettingsService settingsService)
        {
            m_settingsService = settingsService;
        }

        public bool? IsTrustedCertificate(X509Certificate2 certificate) => m_settingsService.GetGlobalSettings<bool?>("TrustedCertificate." + certificate.Thumbprint);
    }
}
