/*
 * Keeps the program's options as public properties and moves them to and from an XML file by
 * reflection. Every public property becomes one child element of a Configuration root, named after
 * the property and holding its invariant-culture text. SaveConfiguration writes all of them;
 * ReadConfiguration converts each element it finds back to the property's type. Adding a public
 * property therefore adds it to the file, and renaming one leaves its stored value unread.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace XMLSigner
{
    /// <summary>
    /// The program's configuration, kept as a plain XML file with one element for each property.
    /// The initial values are the defaults.
    /// </summary>
    internal class Settings
    {
        private readonly string path;

        public Settings(string path)
        {
            this.path = path;
        }

        public bool SignFolder { get; set; } = false;
        public string HashAlgorithm { get; set; } = "SHA256";
        public string Canonicalization { get; set; } = "Default";
        public int SignatureAlgorithm { get; set; } = 0;
        public string SignSourceFolderPath { get; set; } = string.Empty;
        public string SignDestinationFolderPath { get; set; } = string.Empty;
        public bool UseCertificatesFromMicrosoftStore { get; set; } = true;
        public string CertificateStore { get; set; } = Txt.DigitalCertificates.defaultCertificateStoreCurrentUser;
        public bool ShowExpiredCertificates { get; set; } = false;
        public string MicrosoftStoreDigitalCertificateThumbprint { get; set; } = string.Empty;
        public string PFXFileDigitalCertificatePath { get; set; } = string.Empty;
        public string PFXDigitalCertificatePassword { get; set; } = string.Empty;

        /// <summary>
        /// Reads the file. A file that does not exist yet keeps the defaults, and so does a
        /// property that the file does not hold.
        /// </summary>
        public void ReadConfiguration()
        {
            if (!System.IO.File.Exists(path))
                return;

            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(path);

            foreach (PropertyInfo property in GetType().GetProperties())
            {
                // The property name is used as an XPath child step, so only a direct child of the
                // root with exactly that name matches.
                XmlNode node = xDoc.DocumentElement.SelectSingleNode(property.Name);
                if (node != null)
                    property.SetValue(this, Convert.ChangeType(node.InnerText, property.PropertyType, CultureInfo.InvariantCulture));
            }
        }

        public void SaveConfiguration()
        {
            SaveConfiguration(path);
        }

        /// <summary>
        /// Writes to the given path without changing the path that ReadConfiguration and the
        /// parameterless overload use.
        /// </summary>
        public void SaveConfiguration(string path)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.AppendChild(xDoc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = xDoc.CreateElement("Configuration");
            xDoc.AppendChild(root);

            foreach (PropertyInfo property in GetType().GetProperties())
            {
                string value = Convert.ToString(property.GetValue(this), CultureInfo.InvariantCulture);
                XmlElement element = xDoc.CreateElement(property.Name);
                // An empty string leaves the element with no text, saved as an empty element,
                // which reads back as an empty string.
                if (value.Length > 0)
                    element.InnerText = value;
                root.AppendChild(element);
            }

            xDoc.Save(path);
        }
    }
}
