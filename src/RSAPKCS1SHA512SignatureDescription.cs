using System.Security.Cryptography;

namespace XMLSigner
{
    /// <summary>
    /// Signature description for RSA PKCS#1 with SHA-512, registered for
    /// http://www.w3.org/2001/04/xmldsig-more#rsa-sha512.
    /// </summary>
    public class RSAPKCS1SHA512SignatureDescription : RSAPKCS1SHA256SignatureDescription
    {
        public RSAPKCS1SHA512SignatureDescription() : base("SHA512", typeof(SHA512Managed))
        {
        }
    }
}
