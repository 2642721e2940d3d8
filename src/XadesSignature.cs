/*
 * Reads and writes XML digital signatures on whole files or streams. Each inspection method loads
 * the document with whitespace preserved, finds the elements named Signature and loads the first
 * one into a SignedXml. It then reads the certificate or the signature method, or checks validity.
 * The string overloads also require the file to exist. Signing goes through ApplyDigitalSignature:
 * it requires a certificate in DigitalSignatureCertificate and an unsigned input, then delegates
 * to XadesSignedXml.SignWithXAdES and writes the result to the output path, removing a newly
 * created output file if anything fails.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace XMLSigner
{
    /// <summary>
    /// Holds the signing certificate between calls, so one instance can sign several files with the
    /// same certificate.
    /// </summary>
    public class XadesSignature
    {
        // Private local variables
        private X509Certificate2 m_DigitalSignatureCertificate;

        /// <summary>
        /// Registers the RSA-SHA256 signature description under its xmldsig-more URI, so SignedXml
        /// can create it when signing or checking. Registration errors are ignored.
        /// </summary>
        public XadesSignature()
        {
            try
            {
                CryptoConfig.AddAlgorithm(typeof(RSAPKCS1SHA256SignatureDescription), "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256");
            }
            catch { }
        }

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
        /// Returns the number of digital signatures applied on the file.
        /// </summary>
        /// <param name="inputFile"></param>
        /// <returns></returns>
        public int GetNumberOfSignatures(string inputFile)
        {
            try
            {
                if (!File.Exists(inputFile)) { throw new FileNotFoundException(); }

                XmlDocument xDoc = new XmlDocument();
                // Whitespace must be preserved whenever signatures are read or checked.
                // Reformatting would change the canonical bytes and therefore the digests.
                xDoc.PreserveWhitespace = true;
                xDoc.Load(inputFile);

                // GetElementsByTagName matches the qualified name anywhere in the document, nested
                // elements included. Only elements written exactly as Signature are counted; a
                // prefixed ds:Signature is not.
                XmlNodeList nodeList = xDoc.GetElementsByTagName("Signature");

                return nodeList.Count;
            }
            catch { throw; }
        }

        /// <summary>
        /// Returns the number of digital signatures applied on the file.
        /// </summary>
        /// <param name="inputFile"></param>
        /// <returns></returns>
        public int GetNumberOfSignatures(Stream inputFile)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.PreserveWhitespace = true;
                // The stream is read from its current position and is neither rewound nor closed
                // here.
                xDoc.Load(inputFile);

                XmlNodeList nodeList = xDoc.GetElementsByTagName("Signature");

                return nodeList.Count;
            }
            catch { throw; }
        }

        /// <summary>
        /// Returns the digital signature certificate.
        /// </summary>
        /// <param name="inputFile">Signed file</param>
        /// <returns>Digital signature certificate</returns>
        public X509Certificate2 GetDigitalSignatureCertificate(string inputFile)
        {
            try
            {
                if (!File.Exists(inputFile)) { throw new FileNotFoundException(); }

                XmlDocument xDoc = new XmlDocument();
                xDoc.PreserveWhitespace = true;
                xDoc.Load(inputFile);

                // Binding SignedXml to the loaded document lets empty and fragment reference URIs
                // resolve against it.
                SignedXml signedXml = new SignedXml(xDoc);

                XmlNodeList nodeList = xDoc.GetElementsByTagName("Signature");

                // An input with no Signature element raises a CryptographicException instead of
                // returning null.
                if (nodeList.Count <= 0)
                {
                    throw new CryptographicException(CustomExceptions.XMLSignatureNoDigitalSignatures);
                }

                // Only the first Signature element is used and any others are ignored, whereas
                // VerifyDigitalSignature rejects more than one.
                signedXml.LoadXml((XmlElement)nodeList[0]);

                // Decodes the base64 text of the first X509Certificate element in KeyInfo as
                // certificate bytes. If KeyInfo lacks that element, Item(0) is null and reading
                // InnerText throws.
                X509Certificate2 signingCert = new X509Certificate2(
                    Convert.FromBase64String(
                    signedXml.Signature.KeyInfo.GetXml().GetElementsByTagName("X509Certificate").Item(0).InnerText
                    ));
                signingCert.GetSerialNumber();

                return signingCert;
            }
            catch { throw; }
        }

        /// <summary>
        /// Returns the digital signature certificate.
        /// </summary>
        /// <param name="inputFile">Signed file</param>
        /// <returns>Digital signature certificate</returns>
        public X509Certificate2 GetDigitalSignatureCertificate(Stream inputFile)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.PreserveWhitespace = true;
                xDoc.Load(inputFile);

                SignedXml signedXml = new SignedXml(xDoc);

                XmlNodeList nodeList = xDoc.GetElementsByTagName("Signature");

                if (nodeList.Count <= 0)
                {
                    throw new CryptographicException(CustomExceptions.XMLSignatureNoDigitalSignatures);
                }

                signedXml.LoadXml((XmlElement)nodeList[0]);

                // Same extraction as the file overload; the stream must still be positioned at the
                // document start.
                X509Certificate2 signingCert = new X509Certificate2(
                    Convert.FromBase64String(
                    signedXml.Signature.KeyInfo.GetXml().GetElementsByTagName("X509Certificate").Item(0).InnerText
                    ));
                signingCert.GetSerialNumber();

                return signingCert;
            }
            catch { throw; }
        }

        /// <summary>
        /// Returns the file hash algorithm
        /// </summary>
        /// <param name="inputFile"></param>
        /// <returns></returns>
        public string GetSignatureAlgorithm(string inputFile)
        {
            try
            {
                if (!File.Exists(inputFile)) { throw new FileNotFoundException(); }

                XmlDocument xDoc = new XmlDocument();
                xDoc.PreserveWhitespace = true;
                xDoc.Load(inputFile);

                SignedXml signedXml = new SignedXml(xDoc);

                XmlNodeList nodeList = xDoc.GetElementsByTagName("Signature");

                if (nodeList.Count <= 0)
                {
                    throw new CryptographicException(CustomExceptions.XMLSignatureNoDigitalSignatures);
                }

                signedXml.LoadXml((XmlElement)nodeList[0]);

                // Strips both known namespace URIs and uppercases the rest. For example,
                // "...xmldsig-more#rsa-sha256" becomes "RSA-SHA256" and "...xmldsig#rsa-sha1"
                // becomes "RSA-SHA1". An unrecognised URI comes back whole, uppercased.
                return signedXml.SignedInfo.SignatureMethod.Replace("http://www.w3.org/2000/09/xmldsig#", string.Empty)
                                        .Replace("http://www.w3.org/2001/04/xmldsig-more#", string.Empty)
                                        .ToUpper();
            }
            catch { throw; }
        }

        /// <summary>
        /// Returns the file hash algorithm
        /// </summary>
        /// <param name="inputFile"></param>
        /// <returns></returns>
        public string GetSignatureAlgorithm(Stream inputFile)
        {
            try
            {

                XmlDocument xDoc = new XmlDocument();
                xDoc.PreserveWhitespace = true;
                xDoc.Load(inputFile);

                SignedXml signedXml = new SignedXml(xDoc);

                XmlNodeList nodeList = xDoc.GetElementsByTagName("Signature");

                if (nodeList.Count <= 0)
                {
                    throw new CryptographicException(CustomExceptions.XMLSignatureNoDigitalSignatures);
                }

                signedXml.LoadXml((XmlElement)nodeList[0]);

                return signedXml.SignedInfo.SignatureMethod.Replace("http://www.w3.org/2000/09/xmldsig#", string.Empty)
                                        .Replace("http://www.w3.org/2001/04/xmldsig-more#", string.Empty)
                                        .ToUpper();
            }
            catch { throw; }
        }


        /// <summary>
        /// Verify digital signature
        /// </summary>
        /// <param name="inputFile">Signed file</param>
        /// <returns>Bool</returns>
        public bool VerifyDigitalSignature(string inputFile)
        {
            try
            {
                if (!File.Exists(inputFile)) { throw new FileNotFoundException(); }

                XmlDocument xDoc = new XmlDocument();
                xDoc.PreserveWhitespace = true;
                xDoc.Load(inputFile);

                SignedXml signedXml = new SignedXml(xDoc);

                XmlNodeList nodeList = xDoc.GetElementsByTagName("Signature");

                if (nodeList.Count <= 0)
                {
                    throw new CryptographicException(CustomExceptions.XMLSignatureNoDigitalSignatures);
                }

                // Verification requires exactly one signature. Two or more raise a
                // CryptographicException before anything is checked.
                if (nodeList.Count >= 2)
                {
                    throw new CryptographicException(CustomExceptions.XMLSignatureMoreThanOneSignature);
                }

                signedXml.LoadXml((XmlElement)nodeList[0]);

                // With no argument, CheckSignature takes the key from the signature's own KeyInfo.
                // This proves the content matches the embedded key, not who owns that key.
                return signedXml.CheckSignature();
            }
            catch { throw; }
        }

        /// <summary>
        /// Verify digital signature
        /// </summary>
        /// <param name="inputFile">Signed file</param>
        /// <returns>Bool</returns>
        public bool VerifyDigitalSignature(Stream inputFile)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.PreserveWhitespace = true;
                xDoc.Load(inputFile);

                SignedXml signedXml = new SignedXml(xDoc);

                XmlNodeList nodeList = xDoc.GetElementsByTagName("Signature");

                if (nodeList.Count <= 0)
                {
                    throw new CryptographicException(CustomExceptions.XMLSignatureNoDigitalSignatures);
                }

                if (nodeList.Count >= 2)
                {
                    throw new CryptographicException(CustomExceptions.XMLSignatureMoreThanOneSignature);
                }

                signedXml.LoadXml((XmlElement)nodeList[0]);

                return signedXml.CheckSignature();
            }
            catch { throw; }
        }

        /// <summary>
        /// Verify digital signature
        /// </summary>
        /// <param name="inputFile">Signed file</param>
        /// <param name="certificate">Digital signature certificate</param>
        /// <returns>Bool</returns>
        public bool VerifyDigitalSignature(string inputFile, X509Certificate2 certificate)
        {
            try
            {
                if (!File.Exists(inputFile)) { throw new FileNotFoundException(); }

                XmlDocument xDoc = new XmlDocument();
                xDoc.PreserveWhitespace = true;
                xDoc.Load(inputFile);

                SignedXml signedXml = new SignedXml(xDoc);

                XmlNodeList nodeList = xDoc.GetElementsByTagName("Signature");

                if (nodeList.Count <= 0)
                {
                    throw new CryptographicException(CustomExceptions.XMLSignatureNoDigitalSignatures);
                }

                if (nodeList.Count >= 2)
                {
                    throw new CryptographicException(CustomExceptions.XMLSignatureMoreThanOneSignature);
                }

                signedXml.LoadXml((XmlElement)nodeList[0]);

                // verifySignatureOnly set to true checks the signature against the given
                // certificate's public key only. The certificate's chain and validity period are
                // not checked.
                return signedXml.CheckSignature(certificate, true);
            }
            catch { throw; }
        }

        /// <summary>
        /// Verify digital signature
        /// </summary>
        /// <param name="inputFile">Signed file</param>
        /// <param name="certificate">Digital signature certificate</param>
        /// <returns>Bool</returns>
        public bool VerifyDigitalSignature(Stream inputFile, X509Certificate2 certificate)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.PreserveWhitespace = true;
                xDoc.Load(inputFile);

                SignedXml signedXml = new SignedXml(xDoc);

                XmlNodeList nodeList = xDoc.GetElementsByTagName("Signature");

                if (nodeList.Count <= 0)
                {
                    throw new CryptographicException(CustomExceptions.XMLSignatureNoDigitalSignatures);
                }

                if (nodeList.Count >= 2)
                {
                    throw new CryptographicException(CustomExceptions.XMLSignatureMoreThanOneSignature);
                }

                signedXml.LoadXml((XmlElement)nodeList[0]);

                return signedXml.CheckSignature(certificate, true);
            }
            catch { throw; }
        }

        /// <summary>
        /// Applies digital signature
        /// </summary>
        /// <param name="inputFile">File to be signed</param>
        /// <param name="outputFile">Signed file</param>
        public void ApplyDigitalSignature(string inputFile, string outputFile)
        {
            // Recorded before any work, so cleanup deletes only a file this call created and never
            // one that was already there.
            bool outputExisted = File.Exists(outputFile);
            try
            {
                // The checks run in order: input exists, certificate set, input not yet signed.
                // The first to fail decides the exception.
                if (!File.Exists(inputFile)) { throw new FileNotFoundException(); }

                if (DigitalSignatureCertificate == null) { throw new NullReferenceException(CustomExceptions.DigitalCertificateIsNotSet); }

                // Any Signature element already in the input blocks signing, so this path signs a
                // file at most once.
                if (GetNumberOfSignatures(inputFile) >= 1) { throw new CryptographicException(CustomExceptions.XMLNoMoreOneDigitalSignature); }

                SignXml(inputFile, outputFile);
            }
            catch
            {
                // Cleanup errors are swallowed so the original exception is the one rethrown. The
                // bare throw keeps its stack trace.
                try { if (!outputExisted) File.Delete(outputFile); }
                catch { }
                throw;
            }
        }

        private void SignXml(string inputFile, string outputFile)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.PreserveWhitespace = true;
                // Whitespace is preserved so the output keeps the input's formatting and matches
                // the bytes the digests were computed over.
                xDoc.Load(inputFile);

                // WriteAllText overwrites any existing output. The string is the whole document
                // with the signature appended.
                File.WriteAllText(outputFile, XadesSignedXml.SignWithXAdES(this.m_DigitalSignatureCertificate, xDoc));
            }
            catch { throw; }
        }
    }
}
