using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Jalbeno.Core.Certificates
{
    /// <summary>
    /// A server certificate that failed the validation and that the trusted certificate storage does not know.
    /// </summary>
    public class InvalidCertificateException : Exception
    {
        public InvalidCertificateException(SslPolicyErrors policyErrors, X509Certificate2 certificate, X509Chain chain)
            : base($"The certificate \"{certificate.Subject}\" is not valid: {policyErrors}.")
        {
            PolicyErrors = policyErrors;
            Certificate = certificate;
            Chain = chain;
        }

        public SslPolicyErrors PolicyErrors { get; }
        public X509Certificate2 Certificate { get; }
        public X509Chain Chain { get; }
    }

    /// <summary>
    /// Asked about a certificate that is not valid; true accepts it.
    /// </summary>
    public interface IInvalidCertificateCallback
    {
        bool Invoke(InvalidCertificateException exception);
    }

    /// <summary>
    /// Asks the user whether to accept the certificate, with its subject and what is wrong with it.
    /// </summary>
    public class InvalidCertificateCallback : IInvalidCertificateCallback
    {
        private readonly IMessageService m_messageService;

        public InvalidCertificateCallback(IMessageService messageService)
        {
            m_messageService = messageService;
        }

        public bool Invoke(InvalidCertificateException exception)
        {
            var question = string.Format(Properties.Resources.InvalidCertificateCallback_Question, exception.Certificate.Subject, exception.PolicyErrors);
            return m_messageService.AskYesNoWarning(question) == MessageServiceResult.Yes;
        }
    }
}
