/*
 * Provides the tests with shared fixtures: fresh temporary folders, a small invoice document, a
 * PFX certificate generated once per run, and configuration files that point at that certificate.
 * It also offers reflection helpers for reaching private fields and methods of forms, and a timer
 * that closes modal dialogs.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using SignLib.Certificates;
using XMLSigner;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XMLSigner.Tests
{
    /// <summary>
    /// Documents, a PFX certificate and configuration files for the tests.
    /// </summary>
    internal static class TestFiles
    {
        internal const string Password = "test password";

        /// <summary>
        /// Lazy creates the certificate file once, on first use, in a folder of its own, and every
        /// later caller receives the same path.
        /// </summary>
        private static readonly Lazy<string> pfxPath = new Lazy<string>(() =>
        {
            X509CertificateGenerator generator = new X509CertificateGenerator(Helper.doNotsignSignedFiles);
            generator.AddToSubject(SubjectType.CN, "XML Signer Test");
            string path = Path.Combine(NewFolder(), "test.pfx");
            File.WriteAllBytes(path, generator.GenerateCertificate(Password, false));
            return path;
        });

        internal static string PfxPath
        {
            get { return pfxPath.Value; }
        }

        internal static X509Certificate2 Certificate
        {
            // Each call opens a new X509Certificate2 from the PFX file, loaded with an exportable
            // key.
            get { return new X509Certificate2(PfxPath, Password, X509KeyStorageFlags.Exportable); }
        }

        internal static string NewFolder()
        {
            // A GUID in "N" form, 32 hex digits, makes each folder name unique, so no test sees
            // another test's files.
            string folder = Path.Combine(Path.GetTempPath(), "xmlsigner-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        internal static string Document(string folder, string name)
        {
            string path = Path.Combine(folder, name);
            // The document holds a comment, so the canonicalizations with and without comments
            // produce different results. It also holds the "10.00" total that the tamper test
            // replaces.
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<invoice id=\"" + name + "\">\n  <!-- net amount -->\n  <total currency=\"EUR\">10.00</total>\n</invoice>\n");
            return path;
        }

        internal static string PfxConfiguration(string folder, string hashAlgorithm)
        {
            // The file is always named configuration.xml, so a second call for the same folder
            // overwrites the first.
            string path = Path.Combine(folder, "configuration.xml");
            Settings settings = new Settings(path);
            settings.UseCertificatesFromMicrosoftStore = false;
            settings.PFXFileDigitalCertificatePath = PfxPath;
            settings.PFXDigitalCertificatePassword = Password;
            settings.HashAlgorithm = hashAlgorithm;
            settings.SaveConfiguration();
            return path;
        }

        internal static T Field<T>(object form, string name)
        {
            // GetField returns null when no private instance field has this name, and the GetValue
            // call then throws.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Closes every modal dialog, message boxes included, a moment after it opens, until disposed.
        /// </summary>
        internal static Timer CloseDialogs()
        {
            // This is the Windows Forms timer, so it ticks on the UI thread, and only while
            // messages are being processed.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += (sender, e) =>
            {
                // The open forms are copied into an ArrayList first, because closing a form
                // changes Application.OpenForms during the loop.
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (form.Modal) form.Close();
                }
            };
            timer.Start();
            return timer;
        }

        internal static void Invoke(object form, string method, params object[] arguments)
        {
            // The overload is matched by the runtime type of each argument, so a null argument
            // would throw here.
            Type[] types = Array.ConvertAll(arguments, argument => argument.GetType());
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, types, null).Invoke(form, arguments);
        }
    }
}
