/*
 * Describes RSA PKCS#1 signing with one hash, from which SignedXml creates the digest, formatter
 * and deformatter for a signature method. The protected constructor lets a subclass change the
 * hash name and digest type together, as the SHA-512 description does.
 */
using System;
using System.Security.Cryptography;

namespace XMLSigner
{
    /// <summary>
    /// Signature description for RSA PKCS#1 with SHA-256, registered for
    /// http://www.w3.org/2001/04/xmldsig-more#rsa-sha256.
    /// </summary>
    public class RSAPKCS1SHA256SignatureDescription : SignatureDescription
    {
        private readonly string hashAlgorithm;

        public RSAPKCS1SHA256SignatureDescription() : this("SHA256", typeof(SHA256Managed))
        {
        }

        protected RSAPKCS1SHA256SignatureDescription(string hashAlgorithm, Type digestAlgorithm)
        {
            this.hashAlgorithm = hashAlgorithm;
            // The base class creates the digest from these type names; only DigestAlgorithm
            // differs between the subclasses.
            KeyAlgorithm = typeof(RSA).FullName;
            DigestAlgorithm = digestAlgorithm.FullName;
            FormatterAlgorithm = typeof(RSAPKCS1SignatureFormatter).FullName;
            DeformatterAlgorithm = typeof(RSAPKCS1SignatureDeformatter).FullName;
        }

        public override AsymmetricSignatureFormatter CreateFormatter(AsymmetricAlgorithm key)
        {
            RSAPKCS1SignatureFormatter formatter = new RSAPKCS1SignatureFormatter(key);
            // The formatter writes this hash's identifier into the signature, so it must name the
            // same hash that DigestAlgorithm computes; the deformatter below checks with the same
            // name.
            formatter.SetHashAlgorithm(hashAlgorithm);
            return formatter;
        }

        public override AsymmetricSignatureDeformatter CreateDeformatter(AsymmetricAlgorithm key)
        {
            RSAPKCS1SignatureDeformatter deformatter = new RSAPKCS1SignatureDeformatter(key);
            deformatter.SetHashAlgorithm(hashAlgorithm);
            return deformatter;
        }
    }
}
