/*
 * Integration tests of certificate handling. They add certificates to the current user's My store,
 * through the certmgr tool and through X509Store, write configuration files with Settings, and
 * drive forms by invoking private handlers and fields through TestFiles. They cover signing with a
 * store certificate chosen by thumbprint, the certificate dialog keeping a keyless certificate out
 * of the configuration, a thumbprint saved for a store that lacks it, and the create-certificate
 * form feeding the generator. Nothing here removes the added certificates or restores the default
 * configuration file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using SignLib.Certificates;
using XMLSigner;
using Xunit;

namespace XMLSigner.Tests
{
    public class CertificateTests
    {
        /// <summary>
        /// Reads all output before waiting, so a full output pipe cannot block the tool, and fails
        /// the test on a nonzero exit code.
        /// </summary>
        private static void Certmgr(string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo("certmgr", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Fact]
        public void ACertificateImportedIntoTheUserStoreSignsThroughTheConfiguration()
        {
            // The first call adds the certificate and the second its private key, both from the
            // password-protected PFX; signing through the store needs the key.
            Certmgr("-add -c -p \"" + TestFiles.Password + "\" My \"" + TestFiles.PfxPath + "\"");
            Certmgr("-importKey -c -p \"" + TestFiles.Password + "\" My \"" + TestFiles.PfxPath + "\"");
            string folder = TestFiles.NewFolder();
            Settings settings = new Settings(Path.Combine(folder, "configuration.xml"));
            // Only the thumbprint is set, so CertificateStore keeps its default of Current User.
            settings.MicrosoftStoreDigitalCertificateThumbprint = TestFiles.Certificate.Thumbprint;
            settings.SaveConfiguration();

            // The signer is built from the saved file alone, so this also checks that the
            // thumbprint survives the round trip through Settings.
            XmlSignature signer = Helper.BuildXMLSignatureObject(Path.Combine(folder, "configuration.xml"));
            signer.ApplyDigitalSignatureSha256(TestFiles.Document(folder, "a.xml"), Path.Combine(folder, "signed.xml"));

            Assert.True(new XadesSignature().VerifyDigitalSignature(Path.Combine(folder, "signed.xml"), TestFiles.Certificate));
            string info = Helper.getCertificateInfo(signer.DigitalSignatureCertificate, false);
            Assert.StartsWith("Current certificate was issued to: XML Signer Test, Valid until: " + TestFiles.Certificate.NotAfter.ToShortDateString(), info);
            Assert.EndsWith(", Location: Microsoft Store.", info);
        }

        [Fact]
        public void TheCertificateDialogKeepsAStoreCertificateWithoutAPrivateKeyOutOfTheConfiguration()
        {
            X509CertificateGenerator generator = new X509CertificateGenerator(Helper.doNotsignSignedFiles);
            generator.AddToSubject(SubjectType.CN, "No Private Key");
            // Rebuilding from RawData keeps only the public certificate, so the store receives a
            // certificate without a private key.
            X509Certificate2 keyless = new X509Certificate2(new X509Certificate2(generator.GenerateCertificate("pfx password", false), "pfx password").RawData);
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(keyless);
            store.Close();
            // Resets the default configuration, with an empty thumbprint, so the final assertion
            // depends only on what the dialog writes.
            new Settings(Txt.defaultConfigurationFile).SaveConfiguration();

            using (FrmCertificates form = new FrmCertificates())
            using (Timer closer = TestFiles.CloseDialogs())
            {
                TestFiles.Invoke(form, "FrmCertificates_Load", form, EventArgs.Empty);
                X509Certificate2Collection listed = TestFiles.Field<X509Certificate2Collection>(form, "signingCerts");
                int index = 0;
                while (listed[index].Thumbprint != keyless.Thumbprint) index++;
                // The combo box items run one ahead of signingCerts, hence index + 1.
                TestFiles.Field<ComboBox>(form, "comboBoxCertificates").SelectedIndex = index + 1;
                TestFiles.Invoke(form, "buttonOK_Click", form, EventArgs.Empty);
            }

            Settings saved = new Settings(Txt.defaultConfigurationFile);
            saved.ReadConfiguration();
            Assert.Equal(string.Empty, saved.MicrosoftStoreDigitalCertificateThumbprint);
        }

        [Fact]
        public void ACertificateThatNoStoreHoldsIsNotValid()
        {
            string path = Path.Combine(TestFiles.NewFolder(), "configuration.xml");
            Settings settings = new Settings(path);
            // The thumbprint is saved with Local Machine as the store, where these tests never add
            // the certificate, so building the signer must fail.
            settings.CertificateStore = "Local Machine";
            settings.MicrosoftStoreDigitalCertificateThumbprint = TestFiles.Certificate.Thumbprint;
            settings.SaveConfiguration();

            Assert.Null(Helper.GetCertificateFromStore("Current User", "0000000000000000000000000000000000000000"));
            Assert.Equal("Digital signature certificate is not valid.", Assert.Throws<Exception>(() => Helper.BuildXMLSignatureObject(path)).Message);
        }

        [Fact]
        public void TheCreateCertificateFormMakesASelfSignedPfxFromItsFields()
        {
            using (FrmCreateCert form = new FrmCreateCert())
            {
                // Must run before the SelectedIndex assignments below, which throw on a combo box
                // with too few items.
                TestFiles.Invoke(form, "setInitialValues");
                TestFiles.Field<TextBox>(form, "textBoxCN").Text = "Jane Doe";
                TestFiles.Field<TextBox>(form, "textBoxO").Text = "Acme";
                TestFiles.Field<TextBox>(form, "textBoxC").Text = "US";
                // Hash index 2 is checked below as SHA-512 with RSA, and validity index 1 as five
                // years.
                TestFiles.Field<ComboBox>(form, "comboBoxHashAlgorithm").SelectedIndex = 2;
                TestFiles.Field<ComboBox>(form, "comboBoxValidity").SelectedIndex = 1;
                // A fresh generator with a known serial replaces the form's own, so
                // GetCertificateTemplate fills an object whose serial the test can check.
                typeof(FrmCreateCert).GetField("certificateGenerator", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new X509CertificateGenerator(Helper.doNotsignSignedFiles));
                TestFiles.Invoke(form, "GetCertificateTemplate");
                X509CertificateGenerator generator = TestFiles.Field<X509CertificateGenerator>(form, "certificateGenerator");

                X509Certificate2 certificate = new X509Certificate2(generator.GenerateCertificate("pfx password", false), "pfx password");

                Assert.True(certificate.HasPrivateKey);
                Assert.Equal("CN=Jane Doe, O=Acme, C=US", certificate.Subject);
                Assert.Equal(certificate.Subject, certificate.Issuer);
                Assert.Equal("sha512RSA", certificate.SignatureAlgorithm.FriendlyName);
                Assert.Equal(2048, certificate.PublicKey.Key.KeySize);
                // The expected end is five years from yesterday, compared by date only so the time
                // of day does not matter.
                Assert.Equal(DateTime.Today.AddDays(-1).AddYears(5), certificate.NotAfter.Date);
                X509KeyUsageExtension usage = (X509KeyUsageExtension)certificate.Extensions["2.5.29.15"];
                Assert.Equal(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.DataEncipherment | X509KeyUsageFlags.KeyAgreement, usage.KeyUsages);
                // The serial reads back as upper-case hex; TrimStart drops any leading zero digits
                // so it matches the hex string the generator was given.
                Assert.Equal(Helper.doNotsignSignedFiles.ToUpperInvariant(), certificate.SerialNumber.TrimStart('0'));

                // A name of one space counts as missing. Because the call goes through reflection,
                // the form's exception arrives wrapped in TargetInvocationException.
                TestFiles.Field<TextBox>(form, "textBoxCN").Text = " ";
                Exception noName = Assert.Throws<TargetInvocationException>(() => TestFiles.Invoke(form, "GetCertificateTemplate")).InnerException;
                Assert.Equal("Issued to (CN=) field is mandatory!", noName.Message);
            }
        }
    }
}
