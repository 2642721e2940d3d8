/*
 * Collects a name and a key and passes them to Registration.Register. OK has no dialog result, so
 * only the explicit Close after success ends the dialog; a refused key or an exception shows a
 * message box and leaves the form open for another try.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XMLSigner
{
    /// <summary>
    /// Register Now: the name and the registration key, handed to Registration.Register. A
    /// refused key keeps the dialog open.
    /// </summary>
    public class FrmRegistration : Form
    {
        private Label labelRegisteredTo;
        private TextBox textBoxRegisteredTo;
        private Label labelRegistrationKey;
        private TextBox textBoxRegistrationKey;
        private Button buttonOK;
        private Button buttonCancel;

        public FrmRegistration()
        {
            this.InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Constructing Registration opens or creates the per-user registry key and may
                // store a first-use time, so this alone can throw into the catch below.
                Registration registration = new Registration(Application.ProductName, Application.ProductVersion);

                // Register returns false before writing anything when the key is refused.
                if (!registration.Register(this.textBoxRegisteredTo.Text, this.textBoxRegistrationKey.Text))
                {
                    MessageBox.Show("The registration key is not valid.", Txt.MsgBox.registration, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                MessageBox.Show("Thank you for registering " + Application.ProductName + ".", Txt.MsgBox.registration, MessageBoxButtons.OK, MessageBoxIcon.Information);
                base.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void InitializeComponent()
        {
            this.labelRegisteredTo = new Label();
            this.textBoxRegisteredTo = new TextBox();
            this.labelRegistrationKey = new Label();
            this.textBoxRegistrationKey = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            base.SuspendLayout();
            this.labelRegisteredTo.AutoSize = true;
            this.labelRegisteredTo.Location = new Point(12, 18);
            this.labelRegisteredTo.Name = "labelRegisteredTo";
            this.labelRegisteredTo.Text = "Registered to:";
            this.textBoxRegisteredTo.Location = new Point(115, 15);
            this.textBoxRegisteredTo.Name = "textBoxRegisteredTo";
            this.textBoxRegisteredTo.Size = new Size(237, 20);
            this.labelRegistrationKey.AutoSize = true;
            this.labelRegistrationKey.Location = new Point(12, 47);
            this.labelRegistrationKey.Name = "labelRegistrationKey";
            this.labelRegistrationKey.Text = "Registration key:";
            this.textBoxRegistrationKey.Location = new Point(115, 44);
            this.textBoxRegistrationKey.Name = "textBoxRegistrationKey";
            this.textBoxRegistrationKey.Size = new Size(237, 20);
            this.buttonOK.Location = new Point(196, 80);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(277, 80);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.buttonOK;
            base.CancelButton = this.buttonCancel;
            base.ClientSize = new Size(364, 115);
            base.Controls.Add(this.labelRegisteredTo);
            base.Controls.Add(this.textBoxRegisteredTo);
            base.Controls.Add(this.labelRegistrationKey);
            base.Controls.Add(this.textBoxRegistrationKey);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.buttonCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmRegistration";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Register " + Application.ProductName;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
