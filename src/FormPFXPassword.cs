/*
 * Fixed modal dialog with one masked text box. OK and Cancel set the dialog result, and Enter and
 * Escape press them. The caller reads PFXPassword after the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace XMLSigner
{
    /// <summary>
    /// Asks the password that protects a new PFX file.
    /// </summary>
    public class FormPFXPassword : Form
    {
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Button buttonOK;
        private Button buttonCancel;

        public FormPFXPassword()
        {
            this.InitializeComponent();
        }

        public string PFXPassword
        {
            get { return this.textBoxPassword.Text; }
        }

        private void InitializeComponent()
        {
            this.labelPassword = new Label();
            this.textBoxPassword = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            base.SuspendLayout();
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new Point(12, 18);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Text = "PFX file password:";
            this.textBoxPassword.Location = new Point(115, 15);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new Size(157, 20);
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(116, 50);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(197, 50);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.buttonOK;
            base.CancelButton = this.buttonCancel;
            base.ClientSize = new Size(284, 85);
            base.Controls.Add(this.labelPassword);
            base.Controls.Add(this.textBoxPassword);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.buttonCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormPFXPassword";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "PFX Password";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
