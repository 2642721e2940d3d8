// Stand-in for the Windows certificate window (X509Certificate2UI), which Mono does not have:
// it shows the certificate's details in a message box.
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace XMLSigner
{
    internal static class X509Certificate2UI
    {
        public static void DisplayCertificate(X509Certificate2 certificate)
        {
            MessageBox.Show("Subject: " + certificate.Subject
                + "\r\nIssuer: " + certificate.Issuer
                + "\r\nValid from: " + certificate.NotBefore
                + "\r\nValid until: " + certificate.NotAfter
                + "\r\nSerial number: " + certificate.SerialNumber
                + "\r\nThumbprint: " + certificate.Thumbprint,
                certificate.Subject, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
