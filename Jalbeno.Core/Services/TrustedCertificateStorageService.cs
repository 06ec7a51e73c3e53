using System.Security.Cryptography.X509Certificates;

namespace Jalbeno.Core.Services
{
    /// <summary>
    /// The certificates the user decided on: true trusted, false refused, null not known.
    /// </summary>
    public interface ITrustedCertificateStorageService
    {
        bool? IsTrustedCertificate(X509Certificate2 certificate);
    }
}
