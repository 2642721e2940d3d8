/*
 * Fixed dialog showing the product name and version. Its one OK button is both accept and cancel
 * button, so Enter or Escape closes it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace XMLSigner
{
    /// <summary>
    /// Help > About: the product name and version.
    /// </summary>
    public class FrmAbout : Form
    {
        private Label labelProduct;
        private Button buttonOK;

        public FrmAbout()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelProduct = new Label();
            this.buttonOK = new Button();
            base.SuspendLayout();
            this.labelProduct.Location = new Point(12, 15);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new Size(260, 40);
            this.labelProduct.Text = Application.ProductName + "\r\nVersion " + Application.ProductVersion;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(197, 65);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            base.AcceptButton = this.buttonOK;
            base.CancelButton = this.buttonOK;
            base.ClientSize = new Size(284, 100);
            base.Controls.Add(this.labelProduct);
            base.Controls.Add(this.buttonOK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmAbout";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About " + Application.ProductName;
            base.ResumeLayout(false);
        }
    }
}
