/*
 * Gathers the certificate helpers that build a ready-to-sign XmlSignature object.
 * BuildXMLSignatureObject reads a Settings configuration and takes the signing certificate from
 * one of two places: the Windows "My" store, looked up by thumbprint through
 * GetCertificateFromStore, or a PFX file opened with its password. getCertificateInfo and
 * getCSPName turn a certificate into a readable one-line description. Store lookups report failure
 * as a null certificate, and BuildXMLSignatureObject turns that null into an exception.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace XMLSigner
{
    internal static class Helper
    {
        internal static string doNotsignSignedFiles = "d140560599f9ddcb32fa";

        /// <summary>
        /// Returns certificate service provider
        /// </summary>
        /// <param name="cert">Current certificate</param>
        /// <returns>Returns certificate service provider name.</returns>
        public static string getCSPName(X509Certificate2 cert)
        {
            // The provider name is returned only when the private key is held by an
            // RSACryptoServiceProvider. For any other key type the cast yields null and the
            // property access throws. The same happens when the certificate has no private key or
            // its key cannot be read. In each of these cases the empty catch leaves the empty
            // string in place.
            string cspname = string.Empty;

            try
            {
                RSACryptoServiceProvider csp = cert.PrivateKey as RSACryptoServiceProvider;

                cspname = csp.CspKeyContainerInfo.ProviderName;
            }
            catch {;}

            return cspname;
        }

        /// <summary>
        /// Returns certificate information.
        /// </summary>
        /// <param name="cert">Current certificate</param>
        /// <param name="IsPFX">Identifies PFX cerificates</param>
        /// <returns>Error string</returns>
        public static string getCertificateInfo(X509Certificate2 cert, bool isPFX)
        {
            string cspname;
            string pfx;
            string info;

            try
            {
                cspname = getCSPName(cert);
                pfx = "Microsoft Store.";

                // An empty provider name drops the whole ", Certificate Service Provider: ..."
                // segment from the result.
                if (cspname != string.Empty)
                {
                    cspname = ", Certificate Service Provider: " + cspname;
                }

                if (isPFX)
                {
                    pfx = "PFX file.";
                }

                // Example: a certificate issued to "Test", with provider "P" and isPFX false,
                // gives "Current certificate was issued to: Test, Valid until: <short date>,
                // Certificate Service Provider: P, Location: Microsoft Store." The date uses the
                // current culture's short format.
                info = "Current certificate was issued to: "
                    + cert.GetNameInfo(X509NameType.SimpleName, false)
                    + ", Valid until: "
                    + cert.NotAfter.ToShortDateString()
                    + cspname
                    + ", Location: "
                    + pfx;
            }
            catch { throw; }
            return info;
        }

        /// <summary>
        /// Returns a certificate from Microsoft store based on specified thumprint.
        /// </summary>
        /// <param name="store">Current user or local machine</param>
        /// <param name="thumbprint">Certificate thumbprint</param>
        /// <returns>Digital signature certificate.</returns>
        public static X509Certificate2 GetCertificateFromStore(string store, string thumbprint)
        {

            // Both branches replace this placeholder store. It exists only so that Close in the
            // finally block has an object to call if a constructor throws.
            X509Store microsoftStore = new X509Store();
            X509Certificate2Collection certCollection;
            try
            {
                // Only the exact string "Current User" selects the current user's store. Any other
                // value, including null or different casing, selects the local machine store.
                if (store != "Current User")
                {
                    microsoftStore = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                }
                else
                {
                    microsoftStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                }

                // OpenExistingOnly makes Open fail instead of creating a missing store. That
                // failure, like any other here, returns null through the catch.
                microsoftStore.Open(OpenFlags.OpenExistingOnly);

                // validOnly is false, so expired or untrusted certificates are still returned.
                // When several certificates match, the first one wins.
                certCollection = microsoftStore.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);

                if (certCollection.Count == 0) { return null; }

                return certCollection[0];
            }
            catch { return null; }
            finally { microsoftStore.Close(); }
        }


        /// <summary>
        /// Returns a XmlSignature object using current configuration
        /// </summary>
        /// <returns>XMLSignature object</returns>
        public static XmlSignature BuildXMLSignatureObject()
        {
            // Delegates with the default configuration path, so both overloads share one code
            // path.
            return BuildXMLSignatureObject(Txt.defaultConfigurationFile);
        }

        /// <summary>
        /// Returns a XmlSignature object using a specified configuration file
        /// </summary>
        /// <param name="configurationFile">A XmlSignature object</param>
        /// <returns></returns>
        public static XmlSignature BuildXMLSignatureObject(string configurationFile)
        {
            try
            {
                XmlSignature xmlSignatureObject = new XmlSignature();

                Settings settings = new Settings(configurationFile);
                // ReadConfiguration must run before any settings property is read.
                settings.ReadConfiguration();

                if (settings.UseCertificatesFromMicrosoftStore)
                {
                    xmlSignatureObject.DigitalSignatureCertificate =
                    GetCertificateFromStore(settings.CertificateStore,
                                            settings.MicrosoftStoreDigitalCertificateThumbprint);
                }
                else
                {
                    try
                    {
                        // Exportable storage allows SignWithXAdES to export the private key
                        // through ToXmlString(true) before it falls back to GetRSAPrivateKey.
                        xmlSignatureObject.DigitalSignatureCertificate =
                        new X509Certificate2(settings.PFXFileDigitalCertificatePath,
                                             settings.PFXDigitalCertificatePassword,
                                             X509KeyStorageFlags.Exportable);
                    }
                    catch (Exception ex)
                    {
                        // Only the message of the original error is kept, with a prefix that marks
                        // it as a PFX load problem.
                        throw new Exception("PFX digital signature certificate error: " + ex.Message);
                    }
                }

                // Catches the store path, where a missing thumbprint or an unreadable store yields
                // null rather than an exception.
                if (xmlSignatureObject.DigitalSignatureCertificate == null)
                {
                    throw new Exception("Digital signature certificate is not valid.");
                }

                return xmlSignatureObject;
            }
            catch { throw; }
        }

    }
}
