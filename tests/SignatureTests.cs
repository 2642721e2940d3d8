/*
 * Exercises the signing classes directly. XadesSignature signs with a certificate and XmlSignature
 * signs with a chosen hash and canonicalization, while XadesSignature verifies the results and
 * reads back their algorithm and certificate. Further cases check the failures: a tampered
 * document no longer verifies, and signing is refused for input that is already signed, for a
 * signer with no certificate and for a missing file, with no output written. Verification is
 * refused when a document has no signature or has two. Every signature uses the PFX certificate
 * generated by TestFiles.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using XMLSigner;
using Xunit;

namespace XMLSigner.Tests
{
    public class SignatureTests
    {
        [Fact]
        public void XadesSignsADocumentThatVerifiesWithItsCertificate()
        {
            string folder = TestFiles.NewFolder();
            string signed = Path.Combine(folder, "signed.xml");
            XadesSignature xades = new XadesSignature();
            xades.DigitalSignatureCertificate = TestFiles.Certificate;

            // The certificate is set before signing. The tests below show that signing without one
            // throws.
            xades.ApplyDigitalSignature(TestFiles.Document(folder, "invoice.xml"), signed);

            Assert.True(xades.VerifyDigitalSignature(signed));
            // No hash is chosen for XAdES here, and the algorithm read back is RSA-SHA256.
            Assert.Equal("RSA-SHA256", xades.GetSignatureAlgorithm(signed));
            Assert.Equal(TestFiles.Certificate.Thumbprint, xades.GetDigitalSignatureCertificate(signed).Thumbprint);
            // The check for the SigningCertificate element is what sets this XAdES output apart
            // from the plain XML-DSig signatures below.
            Assert.Contains("xades:SigningCertificate", File.ReadAllText(signed));
        }

        [Theory]
        [InlineData("SHA1", "Default", "RSA-SHA1")]
        [InlineData("SHA256", "Exclusive", "RSA-SHA256")]
        [InlineData("SHA512", "Exclusive with Comments", "RSA-SHA512")]
        [InlineData("SHA256", "Default with Comments", "RSA-SHA256")]
        public void XmlDsigSignsWithTheChosenHashAndCanonicalization(string hash, string canonicalization, string algorithm)
        {
            string folder = TestFiles.NewFolder();
            string signed = Path.Combine(folder, "signed.xml");
            // BuildXMLSignatureObject reads the configuration written for this hash and loads the
            // PFX certificate named in it.
            XmlSignature signer = Helper.BuildXMLSignatureObject(TestFiles.PfxConfiguration(folder, hash));
            // Each canonicalization name maps to its transform, and the last branch covers
            // "Default with Comments". Casting one branch to Transform gives the whole conditional
            // a common type.
            Transform transform = canonicalization == "Default" ? new XmlDsigC14NTransform()
                : canonicalization == "Exclusive" ? new XmlDsigExcC14NTransform()
                : canonicalization == "Exclusive with Comments" ? (Transform)new XmlDsigExcC14NWithCommentsTransform()
                : new XmlDsigC14NWithCommentsTransform();
            signer.Canonicalization = transform;

            // SHA1 goes through the plain ApplyDigitalSignature. The other two hashes have their
            // own methods.
            if (hash == "SHA1") signer.ApplyDigitalSignature(TestFiles.Document(folder, "a.xml"), signed);
            if (hash == "SHA256") signer.ApplyDigitalSignatureSha256(TestFiles.Document(folder, "a.xml"), signed);
            if (hash == "SHA512") signer.ApplyDigitalSignatureSha512(TestFiles.Document(folder, "a.xml"), signed);

            XadesSignature verifier = new XadesSignature();
            Assert.True(verifier.VerifyDigitalSignature(signed));
            // Verification must pass both with the certificate embedded in the signature and with
            // the certificate passed in explicitly.
            Assert.True(verifier.VerifyDigitalSignature(signed, TestFiles.Certificate));
            Assert.Equal(algorithm, verifier.GetSignatureAlgorithm(signed));
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(signed);
            // The CanonicalizationMethod element must carry the URI of the chosen transform, so
            // each InlineData row leads to a different Algorithm value.
            Assert.Equal(transform.Algorithm, xDoc.GetElementsByTagName("CanonicalizationMethod")[0].Attributes["Algorithm"].Value);
        }

        [Fact]
        public void ASignedDocumentThatIsChangedNoLongerVerifies()
        {
            string folder = TestFiles.NewFolder();
            string signed = Path.Combine(folder, "signed.xml");
            XmlSignature signer = new XmlSignature();
            signer.DigitalSignatureCertificate = TestFiles.Certificate;
            signer.ApplyDigitalSignatureSha256(TestFiles.Document(folder, "a.xml"), signed);

            // "10.00" is the invoice total written by TestFiles.Document. Changing it to "99.00"
            // leaves the XML well formed but no longer matches the signed digest.
            File.WriteAllText(signed, File.ReadAllText(signed).Replace("10.00", "99.00"));

            Assert.False(new XadesSignature().VerifyDigitalSignature(signed));
        }

        [Fact]
        public void SigningRefusesASignedInputAMissingCertificateAndAMissingInputAndWritesNothing()
        {
            string folder = TestFiles.NewFolder();
            string signed = Path.Combine(folder, "signed.xml");
            string again = Path.Combine(folder, "again.xml");
            XmlSignature signer = new XmlSignature();
            signer.DigitalSignatureCertificate = TestFiles.Certificate;
            signer.ApplyDigitalSignature(TestFiles.Document(folder, "a.xml"), signed);

            // Signing input that already carries a signature throws before anything is written, so
            // the target file must not exist afterwards.
            Exception xmlDsig = Assert.Throws<CryptographicException>(() => signer.ApplyDigitalSignature(signed, again));
            Assert.Equal(CustomExceptions.XMLNoMoreOneDigitalSignature, xmlDsig.Message);
            Assert.False(File.Exists(again));
            // Using the signed file as both input and output also throws, and the file is left in
            // place.
            Assert.Throws<CryptographicException>(() => signer.ApplyDigitalSignature(signed, signed));
            Assert.True(File.Exists(signed));

            XadesSignature xades = new XadesSignature();
            xades.DigitalSignatureCertificate = TestFiles.Certificate;
            Exception xadesSigned = Assert.Throws<CryptographicException>(() => xades.ApplyDigitalSignature(signed, again));
            Assert.Equal(CustomExceptions.XMLNoMoreOneDigitalSignature, xadesSigned.Message);
            Assert.False(File.Exists(again));
            // A document already at the destination must still exist after a refused XAdES
            // signing.
            string earlier = TestFiles.Document(folder, "earlier.xml");
            Assert.Throws<CryptographicException>(() => xades.ApplyDigitalSignature(signed, earlier));
            Assert.True(File.Exists(earlier));

            // A signer whose certificate was never set reports this with a NullReferenceException
            // that carries the custom message.
            Exception noCertificate = Assert.Throws<NullReferenceException>(() => new XmlSignature().ApplyDigitalSignatureSha512(TestFiles.Document(folder, "b.xml"), again));
            Assert.Equal(CustomExceptions.DigitalCertificateIsNotSet, noCertificate.Message);
            Assert.Throws<FileNotFoundException>(() => signer.ApplyDigitalSignatureSha256(Path.Combine(folder, "missing.xml"), again));
            Assert.False(File.Exists(again));
        }

        [Fact]
        public void VerifyingRefusesAnUnsignedDocumentAndOneWithTwoSignatures()
        {
            string folder = TestFiles.NewFolder();
            string unsigned = TestFiles.Document(folder, "a.xml");
            string signed = Path.Combine(folder, "signed.xml");
            XmlSignature signer = new XmlSignature();
            signer.DigitalSignatureCertificate = TestFiles.Certificate;
            signer.ApplyDigitalSignature(unsigned, signed);
            XmlDocument twice = new XmlDocument();
            twice.Load(signed);
            // The existing Signature element is deep-cloned and appended to the root, so the
            // document now holds two signatures.
            twice.DocumentElement.AppendChild(twice.GetElementsByTagName("Signature")[0].CloneNode(true));
            twice.Save(signed);

            XadesSignature verifier = new XadesSignature();
            // The unsigned document and the doubly signed one each fail with their own
            // CryptographicException message.
            Assert.Equal(CustomExceptions.XMLSignatureNoDigitalSignatures, Assert.Throws<CryptographicException>(() => verifier.VerifyDigitalSignature(unsigned)).Message);
            Assert.Equal(CustomExceptions.XMLSignatureMoreThanOneSignature, Assert.Throws<CryptographicException>(() => verifier.VerifyDigitalSignature(signed)).Message);
        }
    }
}
