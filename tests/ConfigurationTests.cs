/*
 * Checks three ways that settings survive a round trip: the Settings class reading and writing its
 * XML file, the trial kept by Registration in the current user's registry, and the main window's
 * own save, load and reset of its controls. The form tests reach private controls and handlers
 * through reflection, using TestFiles.Field and TestFiles.Invoke. Each test works in fresh
 * temporary folders, and the registry test uses a product name of its own, so no test leaves state
 * for another.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using XMLSigner;
using Xunit;

namespace XMLSigner.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void AMissingFileKeepsTheDefaultsAndASavedFileReadsBack()
        {
            // The folder is new and empty, so the file does not exist yet, and ReadConfiguration
            // must leave every property at its default value.
            string path = Path.Combine(TestFiles.NewFolder(), "configuration.xml");
            Settings defaults = new Settings(path);
            defaults.ReadConfiguration();
            Assert.False(defaults.SignFolder);
            Assert.Equal("SHA256", defaults.HashAlgorithm);
            Assert.Equal("Default", defaults.Canonicalization);
            Assert.Equal(0, defaults.SignatureAlgorithm);
            Assert.True(defaults.UseCertificatesFromMicrosoftStore);
            Assert.Equal("Current User", defaults.CertificateStore);

            defaults.SignFolder = true;
            defaults.HashAlgorithm = "SHA512";
            defaults.SignatureAlgorithm = 1;
            defaults.ShowExpiredCertificates = true;
            // The password holds XML special characters and quotes. Reading it back unchanged
            // shows that saving escapes them rather than breaking the file.
            defaults.PFXDigitalCertificatePassword = "<&\"pass\">";
            defaults.SaveConfiguration();
            Settings read = new Settings(path);
            read.ReadConfiguration();

            Assert.True(read.SignFolder);
            Assert.Equal("SHA512", read.HashAlgorithm);
            Assert.Equal(1, read.SignatureAlgorithm);
            Assert.True(read.ShowExpiredCertificates);
            Assert.Equal("<&\"pass\">", read.PFXDigitalCertificatePassword);
        }

        [Fact]
        public void TheTrialRunsThirtyDaysFromTheFirstUseAndNoKeyRegisters()
        {
            // A new GUID in "N" form gives a registry key no earlier run has touched. The trial
            // therefore starts now and can be deleted whole afterwards.
            string product = "XML Signer Test " + Guid.NewGuid().ToString("N");
            try
            {
                Registration registration = new Registration(product, "1.0.0");
                // The window is one minute wide, ending at now plus 30 days, because the first use
                // is recorded moments before the assertion runs.
                Assert.InRange(registration.GetExpirationDate(), DateTime.Now.AddDays(30).AddMinutes(-1), DateTime.Now.AddDays(30));
                // A second instance for the same product and version must read back the stored
                // first use rather than start a new trial.
                Assert.Equal(registration.GetExpirationDate(), new Registration(product, "1.0.0").GetExpirationDate());

                Assert.False(registration.Register("Jane Doe", "ABCD-EFGH-IJKL"));
                // Writing the values straight into the key shows that stored text alone does not
                // make a later instance report itself as registered.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + product + @"\1.0.0"))
                {
                    Assert.Null(key.GetValue("RegistrationKey"));
                    key.SetValue("RegisteredTo", "Jane Doe");
                    key.SetValue("RegistrationKey", "ABCD-EFGH-IJKL");
                }
                Registration stored = new Registration(product, "1.0.0");
                Assert.False(stored.IsRegistered);
                Assert.Equal(string.Empty, stored.RegisteredTo);
            }
            finally
            {
                // Deleting the product key from Software also removes the version subkey, whether
                // or not an assertion failed.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + product);
            }
        }

        [Fact]
        public void TheMainWindowOpensWithTheDaysLeftOfTheTrialInItsTitle()
        {
            using (FrmMain form = new FrmMain())
            {
                form.Show();
                // Pending window messages are processed before the Shown handler is called
                // directly by reflection, so the title is checked only after the handler has run.
                Application.DoEvents();
                typeof(FrmMain).GetMethod("FrmMain_Shown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });

                // Both 29 and 30 are accepted, because the trial end was fixed a little before the
                // title was computed.
                Assert.Matches(@"^XML Signer - Expires in (29|30) days$", form.Text);
                Assert.NotNull(form.Icon);
                Assert.Equal(Txt.MainForm.certificateInfoIsNotAvailable, TestFiles.Field<Label>(form, "labelDigitalCertificateInfo").Text);
                form.Close();
            }
        }

        [Fact]
        public void TheMainWindowSavesLoadsAndRestoresItsSettings()
        {
            string source = TestFiles.NewFolder();
            string destination = TestFiles.NewFolder();
            string path = Path.Combine(TestFiles.NewFolder(), "saved.xml");
            using (FrmMain form = new FrmMain())
            {
                form.Show();
                TestFiles.Field<RadioButton>(form, "radioButtonFolderWithDocuments").Checked = true;
                TestFiles.Field<TextBox>(form, "textBoxSourcePath").Text = source;
                TestFiles.Field<TextBox>(form, "textBoxDestinationPath").Text = destination;
                TestFiles.Field<ComboBox>(form, "comboBoxSignatureAlgorithm").SelectedIndex = 1;
                TestFiles.Field<ComboBox>(form, "comboBoxHashAlg").Text = "SHA512";
                TestFiles.Field<ComboBox>(form, "comboBoxCanonicalization").Text = "Exclusive";
                // TestFiles.Invoke chooses the overload from the argument types at run time: a
                // string here, a bool below, and a bool with a string after that.
                TestFiles.Invoke(form, "saveConfiguration", path);

                // Loading with true resets the form to its defaults, single document, the first
                // signature algorithm and SHA256, so every saved choice must be gone here.
                TestFiles.Invoke(form, "loadConfiguration", true);
                Assert.True(TestFiles.Field<RadioButton>(form, "radioButtonSingleDocument").Checked);
                Assert.Equal(0, TestFiles.Field<ComboBox>(form, "comboBoxSignatureAlgorithm").SelectedIndex);
                Assert.Equal("SHA256", TestFiles.Field<ComboBox>(form, "comboBoxHashAlg").Text);

                // Loading the saved file must restore each control changed above, including both
                // folder paths and the combo box texts.
                TestFiles.Invoke(form, "loadConfiguration", false, path);
                Assert.True(TestFiles.Field<RadioButton>(form, "radioButtonFolderWithDocuments").Checked);
                Assert.Equal(source, TestFiles.Field<TextBox>(form, "textBoxSourcePath").Text);
                Assert.Equal(destination, TestFiles.Field<TextBox>(form, "textBoxDestinationPath").Text);
                Assert.Equal(1, TestFiles.Field<ComboBox>(form, "comboBoxSignatureAlgorithm").SelectedIndex);
                Assert.Equal("SHA512", TestFiles.Field<ComboBox>(form, "comboBoxHashAlg").Text);
                Assert.Equal("Exclusive", TestFiles.Field<ComboBox>(form, "comboBoxCanonicalization").Text);
                form.Close();
            }
        }
    }
}
