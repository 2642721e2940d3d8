/*
 * Builds a self-signed certificate from the dialog's inputs. Clicking OK asks the user to confirm,
 * then creates a fresh generator in the shared field. GetCertificateTemplate copies the subject
 * fields, key size, signature algorithm, validity and key usages into it. Then either GeneratePFX
 * writes a password-protected file, or GenerateMicrosoftStore installs the certificate in the
 * current user's Personal store. Either path can record the new certificate in the settings file.
 * Helpers rethrow their errors so that buttonOK_Click reports them and the dialog stays open.
 */
using System;
using System.Windows.Forms;
using SignLib;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using SignLib.Certificates;

namespace XMLSigner
{
    public partial class FrmCreateCert : Form
    {
        /// <summary>
        /// Replaced on every OK click, so subject entries and key usages from an earlier failed
        /// attempt are not carried over. It must be assigned before GetCertificateTemplate or
        /// either Generate method runs.
        /// </summary>
        X509CertificateGenerator certificateGenerator;

        private void setInitialValues()
        {
            try
            {
                // The indexes follow the designer's item order: validity 0 is "3 Years", RSA key 1
                // is "2048", hash 1 is "SHA256WithRSA". Reordering the items changes these
                // defaults.
                comboBoxValidity.SelectedIndex = 0;
                comboBoxRSAKey.SelectedIndex = 1;
                comboBoxHashAlgorithm.SelectedIndex = 1;
            }
            catch { }
        }

        /// <summary>
        /// Only the CN field is required. A field that is empty or only whitespace is skipped, but
        /// a non-blank value is passed untrimmed. The combo box texts must match the designer item
        /// strings exactly, or the generator keeps its own default for that setting.
        /// </summary>
        private void GetCertificateTemplate()
        {
            try
            {
                // Trimming first makes a CN of only spaces count as missing.
                if (String.IsNullOrEmpty(textBoxCN.Text.Trim()))
                    throw new Exception("Issued to (CN=) field is mandatory!");

                if (!String.IsNullOrEmpty(textBoxC.Text.Trim()))
                    certificateGenerator.AddToSubject(SubjectType.C, this.textBoxC.Text);

                if (!String.IsNullOrEmpty(textBoxE.Text.Trim()))
                    certificateGenerator.AddToSubject(SubjectType.E_MailAddress, this.textBoxE.Text);

                if (!String.IsNullOrEmpty(textBoxT.Text.Trim()))
                    certificateGenerator.AddToSubject(SubjectType.Title, this.textBoxT.Text);

                if (!String.IsNullOrEmpty(textBoxOU.Text.Trim()))
                    certificateGenerator.AddToSubject(SubjectType.OU, this.textBoxOU.Text);

                if (!String.IsNullOrEmpty(textBoxO.Text.Trim()))
                    certificateGenerator.AddToSubject(SubjectType.O, this.textBoxO.Text);

                // Always true at this point, because a blank CN has already thrown above.
                if (!String.IsNullOrEmpty(textBoxCN.Text.Trim()))
                    certificateGenerator.AddToSubject(SubjectType.CN, this.textBoxCN.Text);

                if (this.comboBoxRSAKey.Text == "1024")
                    certificateGenerator.KeySize = KeySize.RSA_1024_Bits;

                if (this.comboBoxRSAKey.Text == "2048")
                    certificateGenerator.KeySize = KeySize.RSA_2048_Bits;

                if (this.comboBoxHashAlgorithm.Text == "SHA1WithRSA")
                    certificateGenerator.SignatureAlgorithm = SignatureAlgorithm.SHA1RSA;

                if (this.comboBoxHashAlgorithm.Text == "SHA256WithRSA")
                    certificateGenerator.SignatureAlgorithm = SignatureAlgorithm.SHA256RSA;

                if (this.comboBoxHashAlgorithm.Text == "SHA512WithRSA")
                    certificateGenerator.SignatureAlgorithm = SignatureAlgorithm.SHA512RSA;

                // The start is backdated one day. For example, if it is noon now, ValidFrom is
                // noon yesterday. The 5-year option then ends five years after that yesterday-noon
                // time, not five years after now.
                certificateGenerator.ValidFrom = DateTime.Now.AddDays(-1);

                // Index 0, 1 or 2 gives 3, 5 or 10 years. With no selection (index -1) none of the
                // branches runs and ValidTo is left unset.
                if (this.comboBoxValidity.SelectedIndex == 0)
                    certificateGenerator.ValidTo = certificateGenerator.ValidFrom.AddYears(3);

                if (this.comboBoxValidity.SelectedIndex == 1)
                    certificateGenerator.ValidTo = certificateGenerator.ValidFrom.AddYears(5);

                if (this.comboBoxValidity.SelectedIndex == 2)
                    certificateGenerator.ValidTo = certificateGenerator.ValidFrom.AddYears(10);

                // These usages are added on each call. They appear only once because the generator
                // is new for each click.
                certificateGenerator.Extensions.AddKeyUsage(CertificateKeyUsage.DigitalSignature);
                certificateGenerator.Extensions.AddKeyUsage(CertificateKeyUsage.DataEncipherment);
                certificateGenerator.Extensions.AddKeyUsage(CertificateKeyUsage.KeyAgreement);
            }
            catch
            {
                // A bare throw rethrows the exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Returns null when the password dialog is not closed with OK. The caller treats null and
        /// an empty password the same way.
        /// </summary>
        private string GetPFXPassword()
        {
            try
            {
                using (FormPFXPassword frm = new FormPFXPassword())
                {
                    DialogResult response = frm.ShowDialog();
                    if (response == DialogResult.OK)
                        return frm.PFXPassword;
                    else
                        return null;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// isRoot chooses the CurrentUser Root store instead of the Personal (My) store. For
        /// Personal certificates, Exportable and PersistKeySet keep the imported private key usable
        /// after this object is released. The Contains check prevents adding the same certificate
        /// twice. Load and add errors are wrapped with a message prefix, and the store is always
        /// closed.
        /// </summary>
        private void InstallCertificate(byte[] certificate, string password, bool isRoot)
        {
            StoreName storeName = StoreName.My;
            if (isRoot)
                storeName = StoreName.Root;

            X509Store store = new X509Store(storeName, StoreLocation.CurrentUser);

            store.Open(OpenFlags.ReadWrite);

            X509Certificate2 cert;
            try
            {
                if (!isRoot)
                    cert = new X509Certificate2(certificate, password, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                else
                    cert = new X509Certificate2(certificate, password); //Root certificate don´t have exportable private keys

                //FInd if certificate already exists
                if (!store.Certificates.Contains(cert))
                    store.Add(cert);
            }
            catch (Exception e)
            {
                throw new Exception("Microsoft Store certificate installation problem: " + e.Message);
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// The password is asked for before the file location, and the certificate is generated
        /// only after both are given. Cancelling either one throws, and buttonOK_Click shows that
        /// as an error.
        /// </summary>
        private void GeneratePFX()
        {
            try
            {
                string password = GetPFXPassword();
                if (String.IsNullOrEmpty(password))
                    throw new Exception("The password for PFX file is not set.");

                SaveFileDialog sfd = new SaveFileDialog();
                sfd.AddExtension = true;
                sfd.Filter = "PFX certificates (*.pfx)|*.pfx";
                sfd.Title = "Save the PFX certificate";

                if (sfd.ShowDialog() != DialogResult.OK)
                    throw new Exception("Operation aborted.");

                byte[] pfx =
                    certificateGenerator.GenerateCertificate(password, false);

                // WriteAllBytes replaces any file that already exists at the chosen path.
                File.WriteAllBytes(sfd.FileName, pfx);

                if (this.checkBoxSetAsCurrentDigitalCertificate.Checked)
                {
                    // The configuration is read before it is changed, so settings this method does
                    // not touch are kept when it is saved. The PFX password is saved with the
                    // path.
                    Settings current = new Settings(Txt.defaultConfigurationFile);
                    current.ReadConfiguration();
                    current.UseCertificatesFromMicrosoftStore = false;
                    current.PFXFileDigitalCertificatePath = sfd.FileName;
                    current.PFXDigitalCertificatePassword = password;
                    current.SaveConfiguration();

                    MessageBox.Show("The PFX certificate was issued on the file: " + Path.GetFileName(sfd.FileName) + "\r\n"
                    + "and was set as the current certificate", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("The PFX certificate was issued on the file: " + Path.GetFileName(sfd.FileName), "Information", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The generator needs a password to produce the PFX bytes. Here the password is only used
        /// to open those same bytes again, once for installing and once for reading the thumbprint.
        /// </summary>
        private void GenerateMicrosoftStore()
        {
            try
            {
                //A password should be sent to this method. This is the reason of the temporary password text.

                string password = "temp password"; //Temporary

                byte[] pfx =
                    certificateGenerator.GenerateCertificate(password, false);

                InstallCertificate(pfx, password, false);

                if (this.checkBoxSetAsCurrentDigitalCertificate.Checked)
                {
                    Settings current = new Settings(Txt.defaultConfigurationFile);
                    current.ReadConfiguration();
                    current.UseCertificatesFromMicrosoftStore = true;
                    current.CertificateStore = Txt.DigitalCertificates.defaultCertificateStoreCurrentUser;
                    // The thumbprint comes from a second load of the same PFX bytes, so it matches
                    // the certificate just installed. The settings can use it to find the
                    // certificate in the store.
                    current.MicrosoftStoreDigitalCertificateThumbprint = new X509Certificate2(pfx, password).Thumbprint;
                    current.SaveConfiguration();

                    MessageBox.Show("The certificate was installed on Microsoft Personal Store - Current User\r\n"
                    + "and was set as the current certificate.", "Information", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("The certificate was installed on Microsoft Personal Store - Current User.", "Information", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                }
            }
            catch
            {
                throw;
            }
        }

        public FrmCreateCert()
        {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult response = MessageBox.Show("The digital certificates are typically issued by Trusted Certification Authorities "
                + "that assure the validity of the identity and are usually issued on hardware secure devices like smart card on tokens.\r\n\r\n"
                + "You can create a self-signed digital certificate but it will not provide the same level of assurance and may not be accepted as a valid by the third parties."
                + "\r\n\r\nDo you want to generate a self-signed digital certificate?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                // Answering No keeps the dialog open with its inputs unchanged.
                if (response == DialogResult.No)
                    return;

                // DoEvents lets the wait cursor appear before generation blocks the UI thread.
                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                certificateGenerator = new X509CertificateGenerator(Helper.doNotsignSignedFiles);
                GetCertificateTemplate();
                if (this.radioButtonPFXFile.Checked)
                    GeneratePFX();
                else
                    GenerateMicrosoftStore();

                // The dialog closes only on success. After an error it stays open so the user can
                // correct the fields, and the finally block still restores the cursor.
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error on creating the digital certificate: " + ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void FrmCreateCert_Load(object sender, EventArgs e)
        {
            try
            {
                // Default selections are set here, on Load, after InitializeComponent has filled
                // the combo boxes with their items.
                setInitialValues();
            }
            catch { }
        }
    }
}
