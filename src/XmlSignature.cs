/*
 * Signs an XML file with the RSA private key of a certificate set beforehand and writes the result
 * to another file. The three public methods differ only in the signature and digest URIs they pass
 * to one private worker. The worker checks its inputs, signs the whole document through an
 * enveloped reference, puts the certificate in KeyInfo and appends the Signature element as the
 * last child of the root. On failure it deletes the output file if this call created it, then
 * rethrows.
 */
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.IO;

namespace XMLSigner
{
    /// <summary>
    /// XMLDSig signer: an enveloped signature over the whole document, with the certificate in
    /// KeyInfo.
    /// </summary>
    public class XmlSignature
    {
        // Private local variables
        private X509Certificate2 m_DigitalSignatureCertificate;
        /// <summary>
        /// Only its Algorithm URI is used, as the SignedInfo canonicalization method; the object
        /// itself transforms nothing here.
        /// </summary>
        private Transform m_Canonicalization = new XmlDsigC14NTransform();

        /// <summary>
        /// Gets or sets the digital signature certificate.
        /// </summary>
        /// <value>Digital signature certificate.</value>
        public X509Certificate2 DigitalSignatureCertificate
        {
            get { return m_DigitalSignatureCertificate; }
            set { m_DigitalSignatureCertificate = value; }
        }

        /// <summary>
        /// Gets or sets the canonicalization of the signed information. C14N unless set.
        /// </summary>
        public Transform Canonicalization
        {
            get { return m_Canonicalization; }
            set { m_Canonicalization = value; }
        }

        /// <summary>
        /// Applies an RSA-SHA1 digital signature
        /// </summary>
        /// <param name="inputFile">File to be signed</param>
        /// <param name="outputFile">Signed file</param>
        public void ApplyDigitalSignature(string inputFile, string outputFile)
        {
            ApplyDigitalSignature(inputFile, outputFile, SignedXml.XmlDsigRSASHA1Url, SignedXml.XmlDsigSHA1Url);
        }

        public void ApplyDigitalSignatureSha256(string inputFile, string outputFile)
        {
            ApplyDigitalSignature(inputFile, outputFile, SignedXml.XmlDsigRSASHA256Url, SignedXml.XmlDsigSHA256Url);
        }

        public void ApplyDigitalSignatureSha512(string inputFile, string outputFile)
        {
            ApplyDigitalSignature(inputFile, outputFile, SignedXml.XmlDsigRSASHA512Url, SignedXml.XmlDsigSHA512Url);
        }

        private void ApplyDigitalSignature(string inputFile, string outputFile, string signatureMethod, string digestMethod)
        {
            // Taken before anything is written, so the catch removes only a file that this call
            // brought into being and leaves an existing one in place.
            bool outputExisted = File.Exists(outputFile);
            try
            {
                if (!File.Exists(inputFile)) { throw new FileNotFoundException(); }

                if (DigitalSignatureCertificate == null) { throw new System.NullReferenceException(CustomExceptions.DigitalCertificateIsNotSet); }

                // A count of one or more signatures in the input raises an error, so a document is
                // never signed twice.
                if (new XadesSignature().GetNumberOfSignatures(inputFile) >= 1) { throw new CryptographicException(CustomExceptions.XMLNoMoreOneDigitalSignature); }

                XmlDocument xDoc = new XmlDocument();
                // Whitespace nodes are kept as loaded because the digest covers them; losing them
                // would change the document between signing and saving.
                xDoc.PreserveWhitespace = true;
                xDoc.Load(inputFile);

                SignedXml signedXml = new SignedXml(xDoc);
                // This is null for a certificate without an RSA private key; ComputeSignature then
                // throws and the catch cleans up.
                signedXml.SigningKey = m_DigitalSignatureCertificate.GetRSAPrivateKey();
                signedXml.SignedInfo.SignatureMethod = signatureMethod;
                signedXml.SignedInfo.CanonicalizationMethod = m_Canonicalization.Algorithm;

                Reference reference = new Reference();
                // An empty URI references the whole document, and the enveloped transform removes
                // the Signature element from what is digested, so the signature can sit inside the
                // content it covers.
                reference.Uri = "";
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                reference.DigestMethod = digestMethod;
                signedXml.AddReference(reference);

                KeyInfo keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(m_DigitalSignatureCertificate));
                signedXml.KeyInfo = keyInfo;

                signedXml.ComputeSignature();

                // GetXml builds the element in another document, so it must be imported before it
                // can be appended; it becomes the root's last child.
                xDoc.DocumentElement.AppendChild(xDoc.ImportNode(signedXml.GetXml(), true));
                xDoc.Save(outputFile);
            }
            catch
            {
                // Errors during cleanup are swallowed so that the caller sees the original
                // exception, rethrown with its stack.
                try { if (!outputExisted) File.Delete(outputFile); }
                catch { }
                throw;
            }
        }
    }
}
