namespace XMLSigner
{
    partial class FrmCreateCert
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBoxCertificateSubject = new System.Windows.Forms.GroupBox();
            this.checkBoxSetAsCurrentDigitalCertificate = new System.Windows.Forms.CheckBox();
            this.labelT = new System.Windows.Forms.Label();
            this.textBoxT = new System.Windows.Forms.TextBox();
            this.comboBoxHashAlgorithm = new System.Windows.Forms.ComboBox();
            this.comboBoxRSAKey = new System.Windows.Forms.ComboBox();
            this.labelSignatureAlgorithm = new System.Windows.Forms.Label();
            this.labelRSABits = new System.Windows.Forms.Label();
            this.labelRSAKeyLength = new System.Windows.Forms.Label();
            this.labelValidityPeriod = new System.Windows.Forms.Label();
            this.comboBoxValidity = new System.Windows.Forms.ComboBox();
            this.labelE = new System.Windows.Forms.Label();
            this.labelO = new System.Windows.Forms.Label();
            this.labelCN = new System.Windows.Forms.Label();
            this.labelC = new System.Windows.Forms.Label();
            this.labelOU = new System.Windows.Forms.Label();
            this.textBoxE = new System.Windows.Forms.TextBox();
            this.textBoxC = new System.Windows.Forms.TextBox();
            this.textBoxOU = new System.Windows.Forms.TextBox();
            this.textBoxCN = new System.Windows.Forms.TextBox();
            this.textBoxO = new System.Windows.Forms.TextBox();
            this.radioButtonPFXFile = new System.Windows.Forms.RadioButton();
            this.radioButtonMicrosoftStore = new System.Windows.Forms.RadioButton();
            this.labelSaveLocation = new System.Windows.Forms.Label();
            this.groupBoxCertificateSubject.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(330, 382);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(249, 382);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBoxCertificateSubject
            // 
            this.groupBoxCertificateSubject.Controls.Add(this.checkBoxSetAsCurrentDigitalCertificate);
            this.groupBoxCertificateSubject.Controls.Add(this.labelT);
            this.groupBoxCertificateSubject.Controls.Add(this.textBoxT);
            this.groupBoxCertificateSubject.Controls.Add(this.comboBoxHashAlgorithm);
            this.groupBoxCertificateSubject.Controls.Add(this.comboBoxRSAKey);
            this.groupBoxCertificateSubject.Controls.Add(this.labelSignatureAlgorithm);
            this.groupBoxCertificateSubject.Controls.Add(this.labelRSABits);
            this.groupBoxCertificateSubject.Controls.Add(this.labelRSAKeyLength);
            this.groupBoxCertificateSubject.Controls.Add(this.labelValidityPeriod);
            this.groupBoxCertificateSubject.Controls.Add(this.comboBoxValidity);
            this.groupBoxCertificateSubject.Controls.Add(this.labelE);
            this.groupBoxCertificateSubject.Controls.Add(this.labelO);
            this.groupBoxCertificateSubject.Controls.Add(this.labelCN);
            this.groupBoxCertificateSubject.Controls.Add(this.labelC);
            this.groupBoxCertificateSubject.Controls.Add(this.labelOU);
            this.groupBoxCertificateSubject.Controls.Add(this.textBoxE);
            this.groupBoxCertificateSubject.Controls.Add(this.textBoxC);
            this.groupBoxCertificateSubject.Controls.Add(this.textBoxOU);
            this.groupBoxCertificateSubject.Controls.Add(this.textBoxCN);
            this.groupBoxCertificateSubject.Controls.Add(this.textBoxO);
            this.groupBoxCertificateSubject.Location = new System.Drawing.Point(12, 98);
            this.groupBoxCertificateSubject.Name = "groupBoxCertificateSubject";
            this.groupBoxCertificateSubject.Size = new System.Drawing.Size(404, 272);
            this.groupBoxCertificateSubject.TabIndex = 3;
            this.groupBoxCertificateSubject.TabStop = false;
            this.groupBoxCertificateSubject.Tag = "";
            // 
            // checkBoxSetAsCurrentDigitalCertificate
            // 
            this.checkBoxSetAsCurrentDigitalCertificate.AutoSize = true;
            this.checkBoxSetAsCurrentDigitalCertificate.Checked = true;
            this.checkBoxSetAsCurrentDigitalCertificate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSetAsCurrentDigitalCertificate.Location = new System.Drawing.Point(12, 241);
            this.checkBoxSetAsCurrentDigitalCertificate.Name = "checkBoxSetAsCurrentDigitalCertificate";
            this.checkBoxSetAsCurrentDigitalCertificate.Size = new System.Drawing.Size(171, 17);
            this.checkBoxSetAsCurrentDigitalCertificate.TabIndex = 9;
            this.checkBoxSetAsCurrentDigitalCertificate.Text = "Set as current digital certificate";
            this.checkBoxSetAsCurrentDigitalCertificate.UseVisualStyleBackColor = true;
            // 
            // labelT
            // 
            this.labelT.AutoSize = true;
            this.labelT.Location = new System.Drawing.Point(99, 73);
            this.labelT.Name = "labelT";
            this.labelT.Size = new System.Drawing.Size(52, 13);
            this.labelT.TabIndex = 46;
            this.labelT.Text = "Title (T=):";
            // 
            // textBoxT
            // 
            this.textBoxT.Location = new System.Drawing.Point(157, 70);
            this.textBoxT.MaxLength = 64;
            this.textBoxT.Name = "textBoxT";
            this.textBoxT.Size = new System.Drawing.Size(236, 20);
            this.textBoxT.TabIndex = 2;
            // 
            // comboBoxHashAlgorithm
            // 
            this.comboBoxHashAlgorithm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHashAlgorithm.FormattingEnabled = true;
            this.comboBoxHashAlgorithm.Items.AddRange(new object[] {
            "SHA1WithRSA",
            "SHA256WithRSA",
            "SHA512WithRSA"});
            this.comboBoxHashAlgorithm.Location = new System.Drawing.Point(157, 201);
            this.comboBoxHashAlgorithm.Name = "comboBoxHashAlgorithm";
            this.comboBoxHashAlgorithm.Size = new System.Drawing.Size(110, 21);
            this.comboBoxHashAlgorithm.TabIndex = 8;
            // 
            // comboBoxRSAKey
            // 
            this.comboBoxRSAKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRSAKey.FormattingEnabled = true;
            this.comboBoxRSAKey.Items.AddRange(new object[] {
            "1024",
            "2048"});
            this.comboBoxRSAKey.Location = new System.Drawing.Point(157, 174);
            this.comboBoxRSAKey.Name = "comboBoxRSAKey";
            this.comboBoxRSAKey.Size = new System.Drawing.Size(81, 21);
            this.comboBoxRSAKey.TabIndex = 7;
            // 
            // labelSignatureAlgorithm
            // 
            this.labelSignatureAlgorithm.AutoSize = true;
            this.labelSignatureAlgorithm.Location = new System.Drawing.Point(45, 205);
            this.labelSignatureAlgorithm.Name = "labelSignatureAlgorithm";
            this.labelSignatureAlgorithm.Size = new System.Drawing.Size(101, 13);
            this.labelSignatureAlgorithm.TabIndex = 43;
            this.labelSignatureAlgorithm.Text = "Signature Algorithm:";
            // 
            // labelRSABits
            // 
            this.labelRSABits.AutoSize = true;
            this.labelRSABits.Location = new System.Drawing.Point(244, 178);
            this.labelRSABits.Name = "labelRSABits";
            this.labelRSABits.Size = new System.Drawing.Size(23, 13);
            this.labelRSABits.TabIndex = 9;
            this.labelRSABits.Text = "bits";
            // 
            // labelRSAKeyLength
            // 
            this.labelRSAKeyLength.AutoSize = true;
            this.labelRSAKeyLength.Location = new System.Drawing.Point(48, 178);
            this.labelRSAKeyLength.Name = "labelRSAKeyLength";
            this.labelRSAKeyLength.Size = new System.Drawing.Size(99, 13);
            this.labelRSAKeyLength.TabIndex = 43;
            this.labelRSAKeyLength.Text = "RSA Key Algorithm:";
            // 
            // labelValidityPeriod
            // 
            this.labelValidityPeriod.AutoSize = true;
            this.labelValidityPeriod.Location = new System.Drawing.Point(72, 150);
            this.labelValidityPeriod.Name = "labelValidityPeriod";
            this.labelValidityPeriod.Size = new System.Drawing.Size(75, 13);
            this.labelValidityPeriod.TabIndex = 41;
            this.labelValidityPeriod.Text = "Validity period:";
            // 
            // comboBoxValidity
            // 
            this.comboBoxValidity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxValidity.FormattingEnabled = true;
            this.comboBoxValidity.Items.AddRange(new object[] {
            "3 Years",
            "5 Years",
            "10 Years"});
            this.comboBoxValidity.Location = new System.Drawing.Point(157, 147);
            this.comboBoxValidity.Name = "comboBoxValidity";
            this.comboBoxValidity.Size = new System.Drawing.Size(81, 21);
            this.comboBoxValidity.TabIndex = 6;
            // 
            // labelE
            // 
            this.labelE.AutoSize = true;
            this.labelE.Location = new System.Drawing.Point(51, 125);
            this.labelE.Name = "labelE";
            this.labelE.Size = new System.Drawing.Size(100, 13);
            this.labelE.TabIndex = 38;
            this.labelE.Text = "E-mail address (E=):";
            // 
            // labelO
            // 
            this.labelO.AutoSize = true;
            this.labelO.Location = new System.Drawing.Point(28, 46);
            this.labelO.Name = "labelO";
            this.labelO.Size = new System.Drawing.Size(123, 13);
            this.labelO.TabIndex = 38;
            this.labelO.Text = "Organization Name (O=):";
            // 
            // labelCN
            // 
            this.labelCN.AutoSize = true;
            this.labelCN.Location = new System.Drawing.Point(6, 20);
            this.labelCN.Name = "labelCN";
            this.labelCN.Size = new System.Drawing.Size(145, 13);
            this.labelCN.TabIndex = 38;
            this.labelCN.Text = "Issued to (e.g. John Doe)*:";
            // 
            // labelC
            // 
            this.labelC.AutoSize = true;
            this.labelC.Location = new System.Drawing.Point(297, 125);
            this.labelC.Name = "labelC";
            this.labelC.Size = new System.Drawing.Size(68, 13);
            this.labelC.TabIndex = 5;
            this.labelC.Text = "Country (C=):";
            // 
            // labelOU
            // 
            this.labelOU.AutoSize = true;
            this.labelOU.Location = new System.Drawing.Point(21, 99);
            this.labelOU.Name = "labelOU";
            this.labelOU.Size = new System.Drawing.Size(130, 13);
            this.labelOU.TabIndex = 38;
            this.labelOU.Text = "Organizational Unit (OU=):";
            // 
            // textBoxE
            // 
            this.textBoxE.Location = new System.Drawing.Point(157, 122);
            this.textBoxE.MaxLength = 64;
            this.textBoxE.Name = "textBoxE";
            this.textBoxE.Size = new System.Drawing.Size(134, 20);
            this.textBoxE.TabIndex = 4;
            // 
            // textBoxC
            // 
            this.textBoxC.Location = new System.Drawing.Point(369, 122);
            this.textBoxC.MaxLength = 2;
            this.textBoxC.Name = "textBoxC";
            this.textBoxC.Size = new System.Drawing.Size(24, 20);
            this.textBoxC.TabIndex = 5;
            // 
            // textBoxOU
            // 
            this.textBoxOU.Location = new System.Drawing.Point(157, 96);
            this.textBoxOU.MaxLength = 64;
            this.textBoxOU.Name = "textBoxOU";
            this.textBoxOU.Size = new System.Drawing.Size(236, 20);
            this.textBoxOU.TabIndex = 3;
            // 
            // textBoxCN
            // 
            this.textBoxCN.Location = new System.Drawing.Point(157, 17);
            this.textBoxCN.MaxLength = 64;
            this.textBoxCN.Name = "textBoxCN";
            this.textBoxCN.Size = new System.Drawing.Size(236, 20);
            this.textBoxCN.TabIndex = 0;
            // 
            // textBoxO
            // 
            this.textBoxO.Location = new System.Drawing.Point(157, 43);
            this.textBoxO.MaxLength = 64;
            this.textBoxO.Name = "textBoxO";
            this.textBoxO.Size = new System.Drawing.Size(236, 20);
            this.textBoxO.TabIndex = 1;
            // 
            // radioButtonPFXFile
            // 
            this.radioButtonPFXFile.AutoSize = true;
            this.radioButtonPFXFile.Location = new System.Drawing.Point(12, 72);
            this.radioButtonPFXFile.Name = "radioButtonPFXFile";
            this.radioButtonPFXFile.Size = new System.Drawing.Size(233, 17);
            this.radioButtonPFXFile.TabIndex = 2;
            this.radioButtonPFXFile.Text = "On a password protected PKCS#12 PFX file";
            this.radioButtonPFXFile.UseVisualStyleBackColor = true;
            // 
            // radioButtonMicrosoftStore
            // 
            this.radioButtonMicrosoftStore.AutoSize = true;
            this.radioButtonMicrosoftStore.Checked = true;
            this.radioButtonMicrosoftStore.Location = new System.Drawing.Point(12, 49);
            this.radioButtonMicrosoftStore.Name = "radioButtonMicrosoftStore";
            this.radioButtonMicrosoftStore.Size = new System.Drawing.Size(163, 17);
            this.radioButtonMicrosoftStore.TabIndex = 1;
            this.radioButtonMicrosoftStore.TabStop = true;
            this.radioButtonMicrosoftStore.Text = "On Microsoft Certificate Store";
            this.radioButtonMicrosoftStore.UseVisualStyleBackColor = true;
            // 
            // labelSaveLocation
            // 
            this.labelSaveLocation.AutoSize = true;
            this.labelSaveLocation.Location = new System.Drawing.Point(9, 23);
            this.labelSaveLocation.Name = "labelSaveLocation";
            this.labelSaveLocation.Size = new System.Drawing.Size(308, 13);
            this.labelSaveLocation.TabIndex = 0;
            this.labelSaveLocation.Text = "Where would you like to save your self-signed digital certificate?";
            // 
            // FrmCreateCert
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(429, 420);
            this.Controls.Add(this.labelSaveLocation);
            this.Controls.Add(this.radioButtonMicrosoftStore);
            this.Controls.Add(this.groupBoxCertificateSubject);
            this.Controls.Add(this.radioButtonPFXFile);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCreateCert";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create a self-signed Digital Certificate";
            this.Load += new System.EventHandler(this.FrmCreateCert_Load);
            this.groupBoxCertificateSubject.ResumeLayout(false);
            this.groupBoxCertificateSubject.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBoxCertificateSubject;
        private System.Windows.Forms.Label labelE;
        private System.Windows.Forms.Label labelO;
        private System.Windows.Forms.Label labelCN;
        private System.Windows.Forms.Label labelC;
        private System.Windows.Forms.Label labelOU;
        private System.Windows.Forms.TextBox textBoxE;
        private System.Windows.Forms.TextBox textBoxC;
        private System.Windows.Forms.TextBox textBoxOU;
        private System.Windows.Forms.TextBox textBoxCN;
        private System.Windows.Forms.TextBox textBoxO;
        private System.Windows.Forms.Label labelT;
        private System.Windows.Forms.TextBox textBoxT;
        private System.Windows.Forms.ComboBox comboBoxRSAKey;
        private System.Windows.Forms.Label labelRSABits;
        private System.Windows.Forms.Label labelRSAKeyLength;
        private System.Windows.Forms.Label labelValidityPeriod;
        private System.Windows.Forms.ComboBox comboBoxValidity;
        private System.Windows.Forms.RadioButton radioButtonPFXFile;
        private System.Windows.Forms.RadioButton radioButtonMicrosoftStore;
        private System.Windows.Forms.Label labelSaveLocation;
        private System.Windows.Forms.CheckBox checkBoxSetAsCurrentDigitalCertificate;
        private System.Windows.Forms.ComboBox comboBoxHashAlgorithm;
        private System.Windows.Forms.Label labelSignatureAlgorithm;
    }
}
