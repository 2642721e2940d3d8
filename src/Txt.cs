/*
 * Shared constants for message-box captions, message texts, the default certificate-store name and
 * the per-user configuration file path, grouped in nested classes by the area that uses them.
 */
using System.IO;
using System.Windows.Forms;

namespace XMLSigner
{
    /// <summary>
    /// Texts shared by the forms.
    /// </summary>
    internal static class Txt
    {
        /// <summary>
        /// The default configuration file, kept per user.
        /// </summary>
        internal static string defaultConfigurationFile
        {
            // LocalUserAppDataPath contains the product name and version, so each version gets its
            // own configuration file; the path is built anew on every access.
            get { return Path.Combine(Application.LocalUserAppDataPath, "XMLSignerConfiguration.xml"); }
        }

        internal static class DigitalCertificates
        {
            // Must match the "Current User" item of FrmCertificates.comboBoxCertificateStore.
            internal const string defaultCertificateStoreCurrentUser = "Current User";
            /// <summary>
            /// Not the same text as MainForm.certificateInfoIsNotAvailable; each form uses its own.
            /// </summary>
            internal const string certificateInfoIsNotAvailable = "Certificate information is not available.";
        }

        internal static class MsgBox
        {
            internal const string error = "Error";
            internal const string warning = "Warning";
            internal const string registration = "Registration";
            internal const string purchaseRegisteredVersion = "The trial period of XML Signer has expired.\r\n\r\nWould you like to purchase the registered version?";
        }

        internal static class MainForm
        {
            /// <summary>
            /// Shown by the main form in place of certificate details.
            /// </summary>
            internal const string certificateInfoIsNotAvailable = "Digital certificate is not available. In order to add a signature on your documents, select a digital certificate.";
        }
    }
}
