/*
 * Produces an enveloped XML signature carrying XAdES signed properties, using RSA-SHA256 with
 * SHA-256 digests. SignWithXAdES sets a random signature Id, loads the signing key, and adds a
 * whole-document reference and a KeyInfo holding the certificate. AddXAdESProperties then builds a
 * QualifyingProperties object plus a second reference to its SignedProperties element. When
 * ComputeSignature runs, that object exists only inside the signature, so the overridden
 * GetIdElement also searches the DataObjects recorded by AddObject. The finished Signature element
 * is appended to the document root, and the whole document is returned as text.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Org.BouncyCastle.Math;
using System.Security.Cryptography;


namespace XMLSigner
{
    // This class overrides the default implementation of the .NET SignedXml class to reference our custom xmldsig transforms in the parent XML document Id lookup.
    internal class XadesSignedXml : SignedXml
    {
        /// <summary>
        /// Every DataObject passed through the new AddObject. GetIdElement searches these when the
        /// document itself has no matching Id.
        /// </summary>
        private readonly List<DataObject> dataObjects = new List<DataObject>();

        public XadesSignedXml(XmlDocument document) : base(document)
        {
        }

        /// <summary>
        /// Returns null both for nodes without an attribute collection, such as text nodes, and for
        /// elements that lack the attribute.
        /// </summary>
        private static string GetAttributeValueInNodeOrNull(XmlNode node, string attributeName)
        {
            XmlAttributeCollection attributes = node.Attributes;
            if (attributes != null)
            {
                XmlAttribute attribute = attributes[attributeName];
                if (attribute != null)
                {
                    return attribute.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first, pre-order search. The first node in document order whose attribute exactly
        /// equals the value wins; an empty list returns null.
        /// </summary>
        public static XmlElement FindNodeWithAttributeValueIn(XmlNodeList nodeList, string attributeName, string value)
        {
            if (nodeList.Count == 0)
            {
                return null;
            }

            foreach (XmlNode node in nodeList)
            {
                XmlElement element = FindNodeWithAttributeValueIn(node, attributeName, value);
                if (element != null)
                {
                    return element;
                }
            }

            return null;
        }

        private static XmlElement FindNodeWithAttributeValueIn(XmlNode node, string attributeName, string value)
        {
            string attributeValue = GetAttributeValueInNodeOrNull(node, attributeName);
            if (attributeValue != null && attributeValue.Equals(value))
            {
                return (XmlElement)node;
            }

            // Recurses into the children, so search depth follows the nesting of the XML.
            return FindNodeWithAttributeValueIn(node.ChildNodes, attributeName, value);
        }

        // This method is the same as the default one, except that it also looks for Ids in the DataObjects added to the signature/
        public override XmlElement GetIdElement(XmlDocument document, string idValue)
        {
            if (string.IsNullOrEmpty(idValue))
            {
                return null;
            }

            // The document is searched first, so an Id there shadows an equal Id inside a data
            // object.
            XmlElement element = base.GetIdElement(document, idValue);
            if (element != null)
            {
                return element;
            }

            if (dataObjects.Count == 0)
            {
                return null;
            }

            foreach (DataObject dataObject in dataObjects)
            {
                XmlElement match = FindNodeWithAttributeValueIn(dataObject.Data, "Id", idValue);
                if (match != null)
                {
                    return match;
                }
            }

            return null;
        }

        /// <summary>
        /// Declared with new rather than override. Only calls made through a XadesSignedXml-typed
        /// reference record the object; a call through a SignedXml reference skips the list, and
        /// the SignedProperties lookup then fails.
        /// </summary>
        public new void AddObject(DataObject dataObject)
        {
            base.AddObject(dataObject);

            // Keep reference to all added DataObjects so we can search in them when looking for Ids.
            dataObjects.Add(dataObject);
        }

        public const string XmlDsigSignatureProperties = "http://uri.etsi.org/01903#SignedProperties";
        public const string XadesProofOfApproval = "http://uri.etsi.org/01903/v1.2.2#ProofOfApproval";
        public const string XadesPrefix = "xades";
        public const string XadesNamespaceUrl = "http://uri.etsi.org/01903/v1.3.2#";

        private static string GenerateRandomSignatureId(int length)
        {
            // Digits 1 to 9 only, so the Id never contains a zero. A length of 10 gives
            // "Signature-" followed by ten such digits.
            string digits = "123456789";
            string id;
            try
            {
                id = string.Empty;
                // Seeded from the truncated tick count. Two Ids generated while the clock reading
                // is unchanged are therefore identical.
                Random random = new Random((int)DateTime.Now.Ticks);
                for (int i = 0; i < length; i++)
                {
                    id += digits[random.Next(0, digits.Length)];
                }
                return id;
            }
            catch
            {
                return "13923344515";
            }
        }

        private static string ToDecimalString(string serialNumber)
        {
            // SerialNumber is a hex string. Parsing it in base 16 and printing it in base 10 turns
            // "1A" into "26", the decimal integer form written into X509SerialNumber.
            var bigInt = new BigInteger(serialNumber, 16);
            return bigInt.ToString(10);
        }

        public static string SignWithXAdES(X509Certificate2 signingCertificate, XmlDocument xmlDocument)
        {
            try
            {
                // Same registration as in the XadesSignature constructor, using the inherited
                // SignedXml constant for the URI. Failures are ignored.
                CryptoConfig.AddAlgorithm(typeof(RSAPKCS1SHA256SignatureDescription), XmlDsigRSASHA256Url);
            }
            catch { }

            XadesSignedXml xadesSignedXml = new XadesSignedXml(xmlDocument);
            // Must be set before AddXAdESProperties, which copies the Id into the
            // QualifyingProperties Target attribute.
            xadesSignedXml.Signature.Id = "Signature-" + GenerateRandomSignatureId(10);

            try
            {
                // Exports the private key with its private parameters and reimports it into a new
                // provider. This needs an exportable key, such as a PFX loaded with Exportable.
                // PersistKeyInCsp set to false keeps the imported key out of a persistent
                // container.
                string xmlKey = signingCertificate.PrivateKey.ToXmlString(true);
                RSACryptoServiceProvider key = new RSACryptoServiceProvider(new CspParameters(24));
                key.PersistKeyInCsp = false;
                key.FromXmlString(xmlKey);
                xadesSignedXml.SigningKey = key;
            }
            catch
            {
                // If export or import fails, the certificate's RSA private key is used directly.
                xadesSignedXml.SigningKey = signingCertificate.GetRSAPrivateKey();
            }

            // Set the algorithms
            xadesSignedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;

            // Prepare the signature to a known reference inside the XML document
            Reference reference = new Reference();
            // An empty URI references the whole document. The enveloped transform leaves this
            // Signature element out of the digest, so appending it afterwards does not change the
            // digest.
            reference.Uri = "";
            // Add an enveloped transformation to the reference.
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.DigestMethod = SignedXml.XmlDsigSHA256Url;

            // Add the reference to the SignedXml object.
            xadesSignedXml.AddReference(reference);

            // Include the public key of the certificate in the assertion.
            KeyInfo keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(signingCertificate));
            xadesSignedXml.KeyInfo = keyInfo;

            // Add the XAdES properties and their reference to the signature
            AddXAdESProperties(xmlDocument, xadesSignedXml, signingCertificate);
            // Must follow AddXAdESProperties, because both references and the data object have to
            // be in place before the digests and the signature value are computed.
            xadesSignedXml.ComputeSignature();

            // Get the XML representation of the signature and save it to an XmlElement object.
            var xmlDigitalSignature = xadesSignedXml.GetXml();

            // Append the element to the XML document.
            xmlDocument.DocumentElement.AppendChild(xmlDocument.ImportNode(xmlDigitalSignature, true));

            xmlDocument.PreserveWhitespace = true;

            return xmlDocument.OuterXml;
        }

        private static void AddXAdESProperties(XmlDocument document, XadesSignedXml xadesSignedXml, X509Certificate2 signingCertificate)
        {
            // Add a new reference for the XAdES own data
            Reference reference = new Reference();
            // This fragment URI is resolved through GetIdElement, which finds the SignedProperties
            // element inside the data object built below.
            reference.Uri = "#SignedProperties";
            reference.Type = XmlDsigSignatureProperties;
            reference.DigestMethod = SignedXml.XmlDsigSHA256Url;
            xadesSignedXml.AddReference(reference);

            // Add the cert and time to the signature
            var objectElement = document.CreateElement("Object", XmlDsigNamespaceUrl);

            // Every element is created by this document, so the tree can later be wrapped in a
            // DataObject and located by Id.
            var xadesObject = document.CreateElement(XadesPrefix, "QualifyingProperties", XadesNamespaceUrl);
            xadesObject.SetAttribute("Target", "#" + xadesSignedXml.Signature.Id);
            objectElement.AppendChild(xadesObject);

            var signedProperties = document.CreateElement(XadesPrefix, "SignedProperties", XadesNamespaceUrl);
            signedProperties.SetAttribute("Id", "SignedProperties");
            xadesObject.AppendChild(signedProperties);

            var signedSignatureProperties = document.CreateElement(XadesPrefix, "SignedSignatureProperties", XadesNamespaceUrl);
            signedProperties.AppendChild(signedSignatureProperties);

            var signingTime = document.CreateElement(XadesPrefix, "SigningTime", XadesNamespaceUrl);
            // The sortable "s" format of the UTC time plus "Z" gives yyyy-MM-ddTHH:mm:ss followed
            // by Z.
            signingTime.InnerText = DateTime.UtcNow.ToString("s") + "Z";
            signedSignatureProperties.AppendChild(signingTime);

            var signingCertificateXml = document.CreateElement(XadesPrefix, "SigningCertificate", XadesNamespaceUrl);
            signedSignatureProperties.AppendChild(signingCertificateXml);

            var cert = document.CreateElement(XadesPrefix, "Cert", XadesNamespaceUrl);
            signingCertificateXml.AppendChild(cert);

            var certDigest = document.CreateElement(XadesPrefix, "CertDigest", XadesNamespaceUrl);
            cert.AppendChild(certDigest);

            var digestMethod = document.CreateElement("DigestMethod", XmlDsigNamespaceUrl);
            var alg = document.CreateAttribute("Algorithm");
            alg.InnerText = SignedXml.XmlDsigSHA256Url;
            digestMethod.Attributes.Append(alg);
            certDigest.AppendChild(digestMethod);

            var digestValue = document.CreateElement("DigestValue", XmlDsigNamespaceUrl);
            // Base64 of the SHA-256 digest over the certificate's encoded bytes, matching the
            // DigestMethod written just above.
            digestValue.InnerText = Convert.ToBase64String(GetCertHashSha256(signingCertificate));
            certDigest.AppendChild(digestValue);

            var issuerSerial = document.CreateElement(XadesPrefix, "IssuerSerial", XadesNamespaceUrl);
            cert.AppendChild(issuerSerial);

            var issuerName = document.CreateElement("X509IssuerName", XmlDsigNamespaceUrl);
            issuerName.InnerText = signingCertificate.Issuer;
            issuerSerial.AppendChild(issuerName);

            var serialNumber = document.CreateElement("X509SerialNumber", XmlDsigNamespaceUrl);
            // The issuer name is written as the certificate reports it; the serial number is
            // converted from hex to decimal.
            serialNumber.InnerText = ToDecimalString(signingCertificate.SerialNumber);
            issuerSerial.AppendChild(serialNumber);

            var signedDataObjectProperties = document.CreateElement(XadesPrefix, "SignedDataObjectProperties", XadesNamespaceUrl);
            signedProperties.AppendChild(signedDataObjectProperties);

            var commitmentTypeIndication = document.CreateElement(XadesPrefix, "CommitmentTypeIndication", XadesNamespaceUrl);
            signedDataObjectProperties.AppendChild(commitmentTypeIndication);

            var commitmentTypeId = document.CreateElement(XadesPrefix, "CommitmentTypeId", XadesNamespaceUrl);
            commitmentTypeIndication.AppendChild(commitmentTypeId);

            var identifier = document.CreateElement(XadesPrefix, "Identifier", XadesNamespaceUrl);
            identifier.InnerText = XadesProofOfApproval;
            commitmentTypeId.AppendChild(identifier);

            var allSignedDataObjects = document.CreateElement(XadesPrefix, "AllSignedDataObjects", XadesNamespaceUrl);
            commitmentTypeIndication.AppendChild(allSignedDataObjects);

            // Create a new XML data object to contain the XAdES data generated
            DataObject xadesDataObject = new DataObject();
            // SelectNodes(".") yields a list holding just the QualifyingProperties element. The
            // DataObject wraps that content in its own Object element when the signature XML is
            // produced.
            xadesDataObject.Data = xadesObject.SelectNodes(".");
            // Adds the object to the signature and records it for the Id lookup in a single call.
            xadesSignedXml.AddObject(xadesDataObject);
        }

        private static byte[] GetCertHashSha256(X509Certificate2 cert)
        {
            //Calcula el hash SHA256
            using (SHA256 sha256 = SHA256.Create())
            {
                // RawData is the certificate's DER encoding, so the digest covers the whole
                // certificate.
                return sha256.ComputeHash(cert.RawData);
            }
        }
    }
}
