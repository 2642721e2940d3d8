/*
 * Lets the user choose the signing certificate, either from the personal store of the current user
 * or the local machine, or from a password-protected PFX file, and saves that choice through
 * Settings. On load, the form selects the first store entry, which fills the certificate list, and
 * then applies the saved configuration on top of it. The shared signingCerts collection sits
 * behind the certificate combo, whose item 0 is a placeholder, so combo index i always maps to
 * signingCerts[i - 1]. OK checks the choice before saving it, and any error keeps the dialog open
 * with a message.
 */
namespace XMLSigner
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;
    using System.Security.Cryptography.Xml;

    /// <summary>
    /// Dialog form whose handlers route through a few helpers. The showCertificatesFromStore helper
    /// fills the list, getCertificateFromPFX reads the file, and verifyConfiguration,
    /// loadConfiguration and saveConfiguration handle validation and persistence.
    /// </summary>
    public class FrmCertificates : Form
    {
        private IContainer components;
        private Label labelSelectTheDigitalCertificate;
        private RadioButton radioButtonPFXCertificate;
        private RadioButton radioButtonWindowsCertificateStore;
        private GroupBox groupBoxPFXCertificate;
        private Label labelPFXFilePassword;
        private Button buttonSelectPFXCertificate;
        private TextBox textBoxPFXPassword;
        private TextBox textBoxPFXFile;
        private GroupBox groupBoxWindowsCertificateStore;
        private CheckBox checkBoxShowExpiredCertificates;
        private ComboBox comboBoxCertificates;
        private Button buttonShowSigningCertificateStore;
        private Button buttonCancel;
        private Button buttonOK;
        private Button buttonCreateCertificate;
        private ComboBox comboBoxCertificateStore;
        private Label labelCertificateStore;
        private GroupBox groupBoxCertificateInformation;
        private Label labelCertificateInformation;
        private Button buttonShowSigningCertificatePFX;
        /// <summary>
        /// Certificates currently offered in comboBoxCertificates, offset by one for the
        /// placeholder item; showCertificatesFromStore replaces the whole collection on every
        /// reload.
        /// </summary>
        private X509Certificate2Collection signingCerts = new X509Certificate2Collection();

        public FrmCertificates()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// After the creation dialog closes, the list is reloaded from the store the combo shows
        /// and then the saved choice is applied on top of it.
        /// </summary>
        private void buttonCreateCertificate_Click(object sender, EventArgs e)
        {
            try
            {
                new FrmCreateCert().ShowDialog();
                // The combo text decides the store: "Current User" loads that store and any other
                // text loads the local machine store.
                this.showCertificatesFromStore(this.comboBoxCertificateStore.Text);
                this.loadConfiguration();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Validation runs before saving, so a rejected choice is never written; the first failed
        /// check throws, the catch shows it as a warning and the form stays open. Cancel closes
        /// through its DialogResult without saving.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.verifyConfiguration();
                this.saveConfiguration();
                base.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Txt.MsgBox.warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Only sets the path; the TextChanged handler on the path box then reloads the file and
        /// refreshes the information label.
        /// </summary>
        private void buttonSelectPFXCertificate_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Multiselect = false;
                dialog.Filter = "PFX digital certificates *.pfx|*.pfx";
                dialog.Title = "Select the PFX certificate";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.textBoxPFXFile.Text = dialog.FileName;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Shared by both Show buttons and branches on the selected source, not on which button was
        /// pressed.
        /// </summary>
        private void buttonShowSigningCertificate_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.radioButtonWindowsCertificateStore.Checked)
                {
                    if (this.comboBoxCertificates.SelectedIndex > 0)
                    {
                        // Index 0 is the placeholder, so SelectedIndex 3 displays signingCerts[2].
                        X509Certificate2UI.DisplayCertificate(new X509Certificate2(this.signingCerts[this.comboBoxCertificates.SelectedIndex - 1]));
                    }
                }
                else
                {
                    // Runs the full validation first, so a bad path or password surfaces as its
                    // specific message instead of as a null from getCertificateFromPFX.
                    this.verifyConfiguration();
                    X509Certificate2UI.DisplayCertificate(this.getCertificateFromPFX());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Txt.MsgBox.warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void checkBoxInterfaceCheck_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.interfaceCheck();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Also wired to the expired-certificates checkbox, so toggling that filter reloads the
        /// list from the selected store.
        /// </summary>
        private void comboBoxCertificateStore_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.showCertificatesFromStore(this.comboBoxCertificateStore.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void comboBoxCertificates_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.comboBoxCertificates.SelectedIndex > 0)
                {
                    // Subtracting one skips the placeholder; index 0, or -1 when nothing is
                    // selected, falls to the else branch.
                    this.labelCertificateInformation.Text = this.getCertificateInfo(this.signingCerts[this.comboBoxCertificates.SelectedIndex - 1]);
                }
                else
                {
                    this.labelCertificateInformation.Text = Txt.DigitalCertificates.certificateInfoIsNotAvailable;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list must be populated before loadConfiguration runs, because it searches
        /// signingCerts for the saved thumbprint.
        /// </summary>
        private void FrmCertificates_Load(object sender, EventArgs e)
        {
            try
            {
                this.setInitialValues();
                this.loadConfiguration();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Builds a one-line summary such as "Issued to: A, Issued by: B, Valid until:
        /// &lt;date&gt;" plus an optional provider part. Any exception, including the null
        /// reference from a failed PFX load, yields the not-available text instead.
        /// </summary>
        private string getCertificateInfo(X509Certificate2 cert)
        {
            string info;
            try
            {
                string cspName = this.getCSPName(cert);
                // The provider part is appended only when getCSPName found a name.
                if (cspName != string.Empty)
                {
                    cspName = ", Certificate Service Provider: " + cspName;
                }
                info = "Issued to: " + cert.GetNameInfo(X509NameType.SimpleName, false) + ", Issued by: " + cert.GetNameInfo(X509NameType.SimpleName, true) + ", Valid until: " + cert.NotAfter.ToShortDateString() + cspName;
            }
            catch
            {
                info = Txt.DigitalCertificates.certificateInfoIsNotAvailable;
            }
            return info;
        }

        /// <summary>
        /// Returns an empty string whenever the private key is absent, is not an
        /// RSACryptoServiceProvider, or cannot be read, because the cast or property access throws
        /// and the exception is swallowed.
        /// </summary>
        private string getCSPName(X509Certificate2 cert)
        {
            string cspName = string.Empty;
            try
            {
                RSACryptoServiceProvider privateKey = (RSACryptoServiceProvider)cert.PrivateKey;
                cspName = privateKey.CspKeyContainerInfo.ProviderName;
            }
            catch
            {
            }
            return cspName;
        }

        /// <summary>
        /// Returns null rather than throwing when the file is missing, the password is wrong or the
        /// certificate has no private key; callers treat null as having no certificate. On success
        /// the file is read and parsed twice.
        /// </summary>
        private X509Certificate2 getCertificateFromPFX()
        {
            try
            {
                if (new X509Certificate2(File.ReadAllBytes(this.textBoxPFXFile.Text), this.textBoxPFXPassword.Text).HasPrivateKey)
                {
                    return new X509Certificate2(File.ReadAllBytes(this.textBoxPFXFile.Text), this.textBoxPFXPassword.Text);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Searches the personal ("My") store at the given location. OpenExistingOnly makes a
        /// missing store throw rather than be created; the error is rethrown to the caller, and the
        /// store is closed in every case.
        /// </summary>
        private X509Certificate2Collection GetCertificatesFromStore(StoreLocation location)
        {
            // Created here so the finally block always has an instance to close, even if opening
            // the real store fails.
            X509Store x509Store = new X509Store();
            X509Certificate2Collection certificates = new X509Certificate2Collection();
            try
            {
                x509Store = new X509Store(StoreName.My, location);
                x509Store.Open(OpenFlags.OpenExistingOnly);
                // Unchecked keeps only certificates whose validity period covers the current time.
                if (!this.checkBoxShowExpiredCertificates.Checked)
                {
                    certificates = x509Store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
                }
                else
                {
                    // Checked searches by issuer name with an empty string instead, so no time
                    // filter is applied.
                    certificates = x509Store.Certificates.Find(X509FindType.FindByIssuerName, string.Empty, false);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                x509Store.Close();
            }
            return certificates;
        }

        /// <summary>
        /// Builds the layout and wires events. Both radio buttons share one handler, both Show
        /// buttons share one, both PFX text boxes share one, and the expired checkbox reuses the
        /// store-combo handler. The store radio starts checked with the PFX group disabled, and
        /// Cancel is the form's CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelSelectTheDigitalCertificate = new Label();
            this.radioButtonPFXCertificate = new RadioButton();
            this.radioButtonWindowsCertificateStore = new RadioButton();
            this.groupBoxPFXCertificate = new GroupBox();
            this.labelPFXFilePassword = new Label();
            this.buttonSelectPFXCertificate = new Button();
            this.textBoxPFXPassword = new TextBox();
            this.textBoxPFXFile = new TextBox();
            this.buttonShowSigningCertificatePFX = new Button();
            this.groupBoxWindowsCertificateStore = new GroupBox();
            this.comboBoxCertificateStore = new ComboBox();
            this.labelCertificateStore = new Label();
            this.checkBoxShowExpiredCertificates = new CheckBox();
            this.comboBoxCertificates = new ComboBox();
            this.buttonShowSigningCertificateStore = new Button();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.buttonCreateCertificate = new Button();
            this.groupBoxCertificateInformation = new GroupBox();
            this.labelCertificateInformation = new Label();
            this.groupBoxPFXCertificate.SuspendLayout();
            this.groupBoxWindowsCertificateStore.SuspendLayout();
            this.groupBoxCertificateInformation.SuspendLayout();
            base.SuspendLayout();
            this.labelSelectTheDigitalCertificate.AutoSize = true;
            this.labelSelectTheDigitalCertificate.Location = new Point(10, 14);
            this.labelSelectTheDigitalCertificate.Name = "labelSelectTheDigitalCertificate";
            this.labelSelectTheDigitalCertificate.Size = new Size(0xfb, 13);
            this.labelSelectTheDigitalCertificate.TabIndex = 0;
            this.labelSelectTheDigitalCertificate.Text = "Select the digital certificate used for digital signature";
            this.radioButtonPFXCertificate.AutoSize = true;
            this.radioButtonPFXCertificate.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.radioButtonPFXCertificate.Location = new Point(0x16, 0xa1);
            this.radioButtonPFXCertificate.Name = "radioButtonPFXCertificate";
            this.radioButtonPFXCertificate.Size = new Size(0xa8, 0x11);
            this.radioButtonPFXCertificate.TabIndex = 3;
            this.radioButtonPFXCertificate.Text = "PFX digital certificate file";
            this.radioButtonPFXCertificate.UseVisualStyleBackColor = true;
            this.radioButtonPFXCertificate.CheckedChanged += new EventHandler(this.radioButtonSelectCertificateLocation_CheckedChanged);
            this.radioButtonWindowsCertificateStore.AutoSize = true;
            this.radioButtonWindowsCertificateStore.Checked = true;
            this.radioButtonWindowsCertificateStore.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.radioButtonWindowsCertificateStore.Location = new Point(0x15, 0x27);
            this.radioButtonWindowsCertificateStore.Name = "radioButtonWindowsCertificateStore";
            this.radioButtonWindowsCertificateStore.Size = new Size(0xac, 0x11);
            this.radioButtonWindowsCertificateStore.TabIndex = 1;
            this.radioButtonWindowsCertificateStore.TabStop = true;
            this.radioButtonWindowsCertificateStore.Text = "Windows Certificate Store";
            this.radioButtonWindowsCertificateStore.UseVisualStyleBackColor = true;
            this.radioButtonWindowsCertificateStore.CheckedChanged += new EventHandler(this.radioButtonSelectCertificateLocation_CheckedChanged);
            this.groupBoxPFXCertificate.Controls.Add(this.labelPFXFilePassword);
            this.groupBoxPFXCertificate.Controls.Add(this.buttonSelectPFXCertificate);
            this.groupBoxPFXCertificate.Controls.Add(this.textBoxPFXPassword);
            this.groupBoxPFXCertificate.Controls.Add(this.textBoxPFXFile);
            this.groupBoxPFXCertificate.Controls.Add(this.buttonShowSigningCertificatePFX);
            this.groupBoxPFXCertificate.Enabled = false;
            this.groupBoxPFXCertificate.Location = new Point(14, 0xba);
            this.groupBoxPFXCertificate.Name = "groupBoxPFXCertificate";
            this.groupBoxPFXCertificate.Size = new Size(0x17b, 0x57);
            this.groupBoxPFXCertificate.TabIndex = 4;
            this.groupBoxPFXCertificate.TabStop = false;
            this.groupBoxPFXCertificate.Text = "PFX Certificate File";
            this.labelPFXFilePassword.AutoSize = true;
            this.labelPFXFilePassword.Location = new Point(8, 0x38);
            this.labelPFXFilePassword.Name = "labelPFXFilePassword";
            this.labelPFXFilePassword.Size = new Size(0x5e, 13);
            this.labelPFXFilePassword.TabIndex = 2;
            this.labelPFXFilePassword.Text = "PFX file password:";
            this.buttonSelectPFXCertificate.Location = new Point(8, 0x16);
            this.buttonSelectPFXCertificate.Name = "buttonSelectPFXCertificate";
            this.buttonSelectPFXCertificate.Size = new Size(0x20, 20);
            this.buttonSelectPFXCertificate.TabIndex = 0;
            this.buttonSelectPFXCertificate.Text = "...";
            this.buttonSelectPFXCertificate.UseVisualStyleBackColor = true;
            this.buttonSelectPFXCertificate.Click += new EventHandler(this.buttonSelectPFXCertificate_Click);
            this.textBoxPFXPassword.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.textBoxPFXPassword.Location = new Point(0x6c, 0x34);
            this.textBoxPFXPassword.Name = "textBoxPFXPassword";
            this.textBoxPFXPassword.Size = new Size(0xc2, 20);
            this.textBoxPFXPassword.TabIndex = 3;
            this.textBoxPFXPassword.UseSystemPasswordChar = true;
            this.textBoxPFXPassword.TextChanged += new EventHandler(this.textBoxPFXFile_TextChanged);
            this.textBoxPFXFile.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.textBoxPFXFile.Location = new Point(0x2e, 0x16);
            this.textBoxPFXFile.Name = "textBoxPFXFile";
            this.textBoxPFXFile.Size = new Size(0x147, 20);
            this.textBoxPFXFile.TabIndex = 1;
            this.textBoxPFXFile.TextChanged += new EventHandler(this.textBoxPFXFile_TextChanged);
            this.buttonShowSigningCertificatePFX.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonShowSigningCertificatePFX.Location = new Point(0x134, 0x33);
            this.buttonShowSigningCertificatePFX.Name = "buttonShowSigningCertificatePFX";
            this.buttonShowSigningCertificatePFX.Size = new Size(0x41, 0x17);
            this.buttonShowSigningCertificatePFX.TabIndex = 4;
            this.buttonShowSigningCertificatePFX.Text = "Show";
            this.buttonShowSigningCertificatePFX.UseVisualStyleBackColor = true;
            this.buttonShowSigningCertificatePFX.Click += new EventHandler(this.buttonShowSigningCertificate_Click);
            this.groupBoxWindowsCertificateStore.Controls.Add(this.comboBoxCertificateStore);
            this.groupBoxWindowsCertificateStore.Controls.Add(this.labelCertificateStore);
            this.groupBoxWindowsCertificateStore.Controls.Add(this.checkBoxShowExpiredCertificates);
            this.groupBoxWindowsCertificateStore.Controls.Add(this.comboBoxCertificates);
            this.groupBoxWindowsCertificateStore.Controls.Add(this.buttonShowSigningCertificateStore);
            this.groupBoxWindowsCertificateStore.Location = new Point(13, 0x40);
            this.groupBoxWindowsCertificateStore.Name = "groupBoxWindowsCertificateStore";
            this.groupBoxWindowsCertificateStore.Size = new Size(0x17b, 0x59);
            this.groupBoxWindowsCertificateStore.TabIndex = 2;
            this.groupBoxWindowsCertificateStore.TabStop = false;
            this.groupBoxWindowsCertificateStore.Text = "Certificates Available on Microsoft Store";
            this.comboBoxCertificateStore.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCertificateStore.FormattingEnabled = true;
            this.comboBoxCertificateStore.Items.AddRange(new object[] { "Current User", "Local Machine" });
            this.comboBoxCertificateStore.Location = new Point(100, 0x1a);
            this.comboBoxCertificateStore.Name = "comboBoxCertificateStore";
            this.comboBoxCertificateStore.Size = new Size(0x5e, 0x15);
            this.comboBoxCertificateStore.TabIndex = 1;
            this.comboBoxCertificateStore.SelectedIndexChanged += new EventHandler(this.comboBoxCertificateStore_SelectedIndexChanged);
            this.labelCertificateStore.AutoSize = true;
            this.labelCertificateStore.Location = new Point(9, 0x1d);
            this.labelCertificateStore.Name = "labelCertificateStore";
            this.labelCertificateStore.Size = new Size(0x55, 13);
            this.labelCertificateStore.TabIndex = 0;
            this.labelCertificateStore.Text = "Certificate Store:";
            this.checkBoxShowExpiredCertificates.AutoSize = true;
            this.checkBoxShowExpiredCertificates.Location = new Point(0xd0, 0x1d);
            this.checkBoxShowExpiredCertificates.Name = "checkBoxShowExpiredCertificates";
            this.checkBoxShowExpiredCertificates.Size = new Size(0x90, 0x11);
            this.checkBoxShowExpiredCertificates.TabIndex = 2;
            this.checkBoxShowExpiredCertificates.Text = "Show expired certificates";
            this.checkBoxShowExpiredCertificates.UseVisualStyleBackColor = true;
            this.checkBoxShowExpiredCertificates.CheckedChanged += new EventHandler(this.comboBoxCertificateStore_SelectedIndexChanged);
            this.comboBoxCertificates.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCertificates.FormattingEnabled = true;
            this.comboBoxCertificates.Location = new Point(9, 0x38);
            this.comboBoxCertificates.Name = "comboBoxCertificates";
            this.comboBoxCertificates.Size = new Size(0x125, 0x15);
            this.comboBoxCertificates.TabIndex = 3;
            this.comboBoxCertificates.SelectedIndexChanged += new EventHandler(this.comboBoxCertificates_SelectedIndexChanged);
            this.buttonShowSigningCertificateStore.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonShowSigningCertificateStore.Location = new Point(0x134, 0x36);
            this.buttonShowSigningCertificateStore.Name = "buttonShowSigningCertificateStore";
            this.buttonShowSigningCertificateStore.Size = new Size(0x41, 0x17);
            this.buttonShowSigningCertificateStore.TabIndex = 4;
            this.buttonShowSigningCertificateStore.Text = "Show";
            this.buttonShowSigningCertificateStore.UseVisualStyleBackColor = true;
            this.buttonShowSigningCertificateStore.Click += new EventHandler(this.buttonShowSigningCertificate_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(0x133, 0x16c);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(0x4b, 0x17);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonOK.Location = new Point(0xe2, 0x16c);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(0x4b, 0x17);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCreateCertificate.Location = new Point(15, 0x16c);
            this.buttonCreateCertificate.Name = "buttonCreateCertificate";
            this.buttonCreateCertificate.Size = new Size(0xa7, 0x17);
            this.buttonCreateCertificate.TabIndex = 6;
            this.buttonCreateCertificate.Text = "Create a self-signed Certificate...";
            this.buttonCreateCertificate.UseVisualStyleBackColor = true;
            this.buttonCreateCertificate.Click += new EventHandler(this.buttonCreateCertificate_Click);
            this.groupBoxCertificateInformation.Controls.Add(this.labelCertificateInformation);
            this.groupBoxCertificateInformation.Location = new Point(15, 0x117);
            this.groupBoxCertificateInformation.Name = "groupBoxCertificateInformation";
            this.groupBoxCertificateInformation.Size = new Size(0x17a, 0x4a);
            this.groupBoxCertificateInformation.TabIndex = 5;
            this.groupBoxCertificateInformation.TabStop = false;
            this.groupBoxCertificateInformation.Text = "Certificate Information";
            this.labelCertificateInformation.Location = new Point(8, 0x11);
            this.labelCertificateInformation.Name = "labelCertificateInformation";
            this.labelCertificateInformation.Size = new Size(0x167, 0x30);
            this.labelCertificateInformation.TabIndex = 0;
            this.labelCertificateInformation.Text = "label3";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonCancel;
            base.ClientSize = new Size(0x192, 0x18b);
            base.Controls.Add(this.groupBoxCertificateInformation);
            base.Controls.Add(this.buttonCreateCertificate);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.labelSelectTheDigitalCertificate);
            base.Controls.Add(this.radioButtonPFXCertificate);
            base.Controls.Add(this.radioButtonWindowsCertificateStore);
            base.Controls.Add(this.groupBoxPFXCertificate);
            base.Controls.Add(this.groupBoxWindowsCertificateStore);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmCertificates";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Digital Certificates";
            base.Load += new EventHandler(this.FrmCertificates_Load);
            this.groupBoxPFXCertificate.ResumeLayout(false);
            this.groupBoxPFXCertificate.PerformLayout();
            this.groupBoxWindowsCertificateStore.ResumeLayout(false);
            this.groupBoxWindowsCertificateStore.PerformLayout();
            this.groupBoxCertificateInformation.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Keeps exactly one input group enabled, matching whichever radio button is checked.
        /// </summary>
        private void interfaceCheck()
        {
            try
            {
                this.groupBoxWindowsCertificateStore.Enabled = this.radioButtonWindowsCertificateStore.Checked;
                this.groupBoxPFXCertificate.Enabled = this.radioButtonPFXCertificate.Checked;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the saved settings to the controls. Setting the store text and the expired
        /// checkbox can fire their change handlers and reload signingCerts, so the thumbprint
        /// search comes after both and runs against the refreshed list.
        /// </summary>
        private void loadConfiguration()
        {
            try
            {
                Settings settings = new Settings(Txt.defaultConfigurationFile);
                settings.ReadConfiguration();
                if (settings.UseCertificatesFromMicrosoftStore)
                {
                    this.radioButtonWindowsCertificateStore.Checked = settings.UseCertificatesFromMicrosoftStore;
                    this.comboBoxCertificateStore.Text = settings.CertificateStore;
                    this.checkBoxShowExpiredCertificates.Checked = settings.ShowExpiredCertificates;
                    if (!string.IsNullOrEmpty(settings.MicrosoftStoreDigitalCertificateThumbprint))
                    {
                        bool found = false;
                        // The loop does not stop at a match, so with duplicate thumbprints the
                        // last one wins. A match at signingCerts[2] selects item 3.
                        for (int i = 0; i < this.signingCerts.Count; i++)
                        {
                            if (this.signingCerts[i].Thumbprint == settings.MicrosoftStoreDigitalCertificateThumbprint)
                            {
                                this.comboBoxCertificates.SelectedIndex = i + 1;
                                found = true;
                            }
                        }
                        // A thumbprint missing from the current list falls back to the
                        // placeholder, which verifyConfiguration later rejects.
                        if (!found)
                        {
                            this.comboBoxCertificates.SelectedIndex = 0;
                        }
                    }
                }
                // Checking the PFX radio fires its CheckedChanged handler, and setting both text
                // boxes fires their TextChanged handler, so the information label refreshes from
                // the file.
                if (!settings.UseCertificatesFromMicrosoftStore)
                {
                    this.radioButtonPFXCertificate.Checked = true;
                    this.textBoxPFXFile.Text = settings.PFXFileDigitalCertificatePath;
                    this.textBoxPFXPassword.Text = settings.PFXDigitalCertificatePassword;
                }
            }
            catch (Exception ex)
            {
                // Rewraps the exception with a prefix; the callers show it in a message box.
                throw new Exception("Error on reading configuration: " + ex.Message);
            }
        }

        /// <summary>
        /// Fires for both radio buttons on each switch, once for the one being unchecked and once
        /// for the one being checked, so the refresh runs twice.
        /// </summary>
        private void radioButtonSelectCertificateLocation_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.interfaceCheck();
                if (this.radioButtonWindowsCertificateStore.Checked)
                {
                    this.showCertificatesFromStore(this.comboBoxCertificateStore.Text);
                }
                else
                {
                    // A failed PFX load gives null, which getCertificateInfo turns into the
                    // not-available text.
                    this.labelCertificateInformation.Text = this.getCertificateInfo(this.getCertificateFromPFX());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Reads the existing settings first, so the fields of the source not chosen keep their
        /// stored values and only the active source's fields are overwritten.
        /// </summary>
        private void saveConfiguration()
        {
            try
            {
                Settings settings = new Settings(Txt.defaultConfigurationFile);
                settings.ReadConfiguration();
                if (this.radioButtonWindowsCertificateStore.Checked)
                {
                    settings.UseCertificatesFromMicrosoftStore = true;
                    settings.CertificateStore = this.comboBoxCertificateStore.Text;
                    settings.ShowExpiredCertificates = this.checkBoxShowExpiredCertificates.Checked;
                    // Relies on verifyConfiguration having rejected the placeholder; otherwise
                    // index 0 would map to signingCerts[-1] and throw.
                    settings.MicrosoftStoreDigitalCertificateThumbprint = this.signingCerts[this.comboBoxCertificates.SelectedIndex - 1].Thumbprint;
                }
                if (this.radioButtonPFXCertificate.Checked)
                {
                    settings.UseCertificatesFromMicrosoftStore = false;
                    settings.PFXFileDigitalCertificatePath = this.textBoxPFXFile.Text;
                    settings.PFXDigitalCertificatePassword = this.textBoxPFXPassword.Text;
                }
                settings.SaveConfiguration();
            }
            catch (Exception ex)
            {
                throw new Exception("Error on saving configuration: " + ex.Message);
            }
        }

        /// <summary>
        /// Moving the store combo from no selection to "Current User" fires its
        /// SelectedIndexChanged handler, which loads that store's certificates.
        /// </summary>
        private void setInitialValues()
        {
            try
            {
                this.comboBoxCertificateStore.SelectedIndex = 0;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces signingCerts and rebuilds the combo with the placeholder first and one simple
        /// name per certificate, so the combo holds Count + 1 items. Errors are shown here and not
        /// rethrown, so callers never see them.
        /// </summary>
        private void showCertificatesFromStore(string loadStore)
        {
            try
            {
                if (loadStore == "Current User")
                {
                    this.signingCerts = this.GetCertificatesFromStore(StoreLocation.CurrentUser);
                }
                else
                {
                    this.signingCerts = this.GetCertificatesFromStore(StoreLocation.LocalMachine);
                }
                this.comboBoxCertificates.Items.Clear();
                this.comboBoxCertificates.Items.Add("<No certificate selected>");
                foreach (X509Certificate2 certificate in this.signingCerts)
                {
                    this.comboBoxCertificates.Items.Add(certificate.GetNameInfo(X509NameType.SimpleName, false));
                }
                if (this.signingCerts.Count > 0)
                {
                    // Selecting the first real certificate fires
                    // comboBoxCertificates_SelectedIndexChanged, which fills the information
                    // label.
                    this.comboBoxCertificates.SelectedIndex = 1;
                }
                else
                {
                    this.comboBoxCertificates.SelectedIndex = 0;
                    // With an empty list the placeholder stays selected and the label explains
                    // why.
                    this.labelCertificateInformation.Text = "No certificates was found on " + this.comboBoxCertificateStore.Text + " certificate store.";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Shared by the path and password boxes, so each keystroke in either re-reads the PFX
        /// file; until both are valid the label shows the not-available text.
        /// </summary>
        private void textBoxPFXFile_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.labelCertificateInformation.Text = this.getCertificateInfo(this.getCertificateFromPFX());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Throws a user-facing message at the first failed check. In store mode it rejects the
        /// placeholder and certificates without a private key; in PFX mode it rejects an empty
        /// path, a missing file, an empty password, and a file that fails to load.
        /// </summary>
        private void verifyConfiguration()
        {
            try
            {
                if (this.radioButtonWindowsCertificateStore.Checked)
                {
                    if (this.comboBoxCertificates.SelectedIndex == 0)
                    {
                        throw new Exception("Select a digital certificate from Microsoft Store.");
                    }
                    if (!this.signingCerts[this.comboBoxCertificates.SelectedIndex - 1].HasPrivateKey)
                    {
                        throw new Exception("The private key of the selected certificate cannot be found.\r\nThe certificate cannot be used for digital signature operations.\r\n\r\nSelect another digital certificate.");
                    }
                }
                if (this.radioButtonPFXCertificate.Checked)
                {
                    if (string.IsNullOrEmpty(this.textBoxPFXFile.Text))
                    {
                        throw new Exception("Select the PFX certificate file.");
                    }
                    if (!File.Exists(this.textBoxPFXFile.Text))
                    {
                        throw new Exception("PFX certificate file not exists.");
                    }
                    if (string.IsNullOrEmpty(this.textBoxPFXPassword.Text))
                    {
                        throw new Exception("PFX password cannot be empty.");
                    }
                    // This catch also catches the private-key exception thrown just below, so that
                    // message reaches the user prefixed by the generic PFX error text.
                    try
                    {
                        if (!new X509Certificate2(File.ReadAllBytes(this.textBoxPFXFile.Text), this.textBoxPFXPassword.Text).HasPrivateKey)
                        {
                            throw new Exception("Error obtaining the private key from the PFX file. The certificate cannot be used to create digital signatures.");
                        }
                    }
                    catch (Exception innerEx)
                    {
                        throw new Exception("Error obtaining the certificate from the PFX file. Probably PFX password is not correct or the PFX file is invalid: " + innerEx.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows only the message, so the caller's message box shows the text without
                // the original exception type.
                throw new Exception(ex.Message);
            }
        }
    }
}
