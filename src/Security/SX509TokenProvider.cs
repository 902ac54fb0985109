/*
 * Supplies WSE X509 security tokens from one certificate file, loaded once at construction so each
 * GetToken call wraps the same certificate in a new token.
 */
using Microsoft.Web.Services3.Security;
using Microsoft.Web.Services3.Security.Tokens;
using Microsoft.Web.Services3.Security.Policy;
using Microsoft.Web.Services3.Messaging;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Design;
using System.Security.Cryptography.X509Certificates;

namespace TorroTia.Security
{
    public class SX509TokenProvider : Microsoft.Web.Services3.Design.X509TokenProvider 
    {
        private string m_strCertFileName;
        private X509Certificate2 m_X509Certificate;

        public SX509TokenProvider(string X509CertFilename)
        {
            m_strCertFileName = X509CertFilename;
            // Loading here makes a missing or unreadable file fail when the provider is built, not
            // at token request.
            m_X509Certificate = new X509Certificate2(X509CertFilename);
        }

        public override X509SecurityToken GetToken()
        {
            return new X509SecurityToken(m_X509Certificate);
        }

    }
}
