/*
 * Runs the built program as a separate process, as a user would from the command line, and checks
 * both its printed messages and the files it writes. Signed output is then checked with
 * XadesSignature, which verifies the signature and reports its algorithm. Configurations come from
 * TestFiles.PfxConfiguration, which points the program at the test PFX certificate. The trial test
 * sets the first use back 31 days in the shared registry key and removes that value again at the
 * end.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using XMLSigner;
using Xunit;

namespace XMLSigner.Tests
{
    /// <summary>
    /// The command line, run as a user runs it: mono "XML Signer.exe" with arguments.
    /// </summary>
    public class ProgramTests
    {
        private static string Run(params string[] args)
        {
            // The executable is looked up next to the test assembly, so the build must copy it
            // there.
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XML Signer.exe");
            // Every argument is wrapped in double quotes so that temporary paths containing spaces
            // arrive as a single argument each.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + string.Join("\" \"", args) + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                // Standard output is read to the end before waiting for exit. Waiting first could
                // block once the program fills the pipe buffer. Only standard output is captured.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void SignsOneFileWithTheHashOfTheConfiguration()
        {
            string folder = TestFiles.NewFolder();
            string signed = Path.Combine(folder, "out.xml");

            // The configuration asks for SHA512, so the signature algorithm read back must be
            // RSA-SHA512.
            string output = Run(TestFiles.Document(folder, "in.xml"), signed, TestFiles.PfxConfiguration(folder, "SHA512"));

            Assert.Contains("The file was digitally signed succesfully.", output);
            Assert.True(new XadesSignature().VerifyDigitalSignature(signed));
            Assert.Equal("RSA-SHA512", new XadesSignature().GetSignatureAlgorithm(signed));
        }

        [Fact]
        public void SignsEveryDocumentOfAFolderIntoAnotherFolder()
        {
            string source = TestFiles.NewFolder();
            string destination = TestFiles.NewFolder();
            TestFiles.Document(source, "one.xml");
            TestFiles.Document(source, "two.xml");
            // The text file is placed in the source folder to show that only the XML documents are
            // signed and copied.
            File.WriteAllText(Path.Combine(source, "notes.txt"), "not signed");

            string output = Run(source, destination, TestFiles.PfxConfiguration(TestFiles.NewFolder(), "SHA1"));

            Assert.Contains("The files available on the source folder was digitally signed succesfully.", output);
            // The destination must hold exactly the two signed documents, in this order, with
            // nothing for notes.txt.
            Assert.Equal(new[] { "one.xml", "two.xml" }, Array.ConvertAll(Directory.GetFiles(destination), Path.GetFileName));
            Assert.True(new XadesSignature().VerifyDigitalSignature(Path.Combine(destination, "two.xml")));
            Assert.Equal("RSA-SHA1", new XadesSignature().GetSignatureAlgorithm(Path.Combine(destination, "one.xml")));
        }

        [Fact]
        public void ChecksItsArgumentsBeforeSigning()
        {
            string folder = TestFiles.NewFolder();
            string document = TestFiles.Document(folder, "in.xml");

            // A single argument is too few, so the program prints its usage line.
            Assert.Contains("Command line options: XML Signer.exe <source file | folder> <destination file | folder> [<XML configuration file>]", Run(document));
            Assert.Contains("Input file or folder not exists.", Run(Path.Combine(folder, "missing.xml"), Path.Combine(folder, "out.xml")));
            Assert.Contains("Output folder not exists.", Run(folder, Path.Combine(folder, "missing")));
            Assert.Contains("Specified configuration file not exists.", Run(document, Path.Combine(folder, "out.xml"), Path.Combine(folder, "missing.xml")));
        }

        [Fact]
        public void ReportsASigningErrorAndAWrongPfxPassword()
        {
            string folder = TestFiles.NewFolder();
            string configuration = TestFiles.PfxConfiguration(folder, "SHA256");
            string signed = Path.Combine(folder, "signed.xml");
            // This first run produces a signed file, which is then used as input for the second
            // run.
            Run(TestFiles.Document(folder, "in.xml"), signed, configuration);

            // Signing that already signed file must fail with the message for a second signature.
            Assert.Contains("An error has occured : " + CustomExceptions.XMLNoMoreOneDigitalSignature, Run(signed, Path.Combine(folder, "again.xml"), configuration));

            Settings settings = new Settings(configuration);
            settings.ReadConfiguration();
            // The configuration file is rewritten with a wrong password. The next run must fail
            // while loading the certificate and must not create the output file.
            settings.PFXDigitalCertificatePassword = "wrong";
            settings.SaveConfiguration();
            Assert.Contains("An error has occured : PFX digital signature certificate error: ", Run(TestFiles.Document(folder, "b.xml"), Path.Combine(folder, "b-signed.xml"), configuration));
            Assert.False(File.Exists(Path.Combine(folder, "b-signed.xml")));
        }

        [Fact]
        public void SignsNothingOnceTheTrialHasExpired()
        {
            string folder = TestFiles.NewFolder();
            string signed = Path.Combine(folder, "out.xml");
            string keyPath = @"Software\XML Signer\1.0.0";
            // Constructing a Registration first sets up the product key. The FirstUse value is
            // then overwritten with a round-trip ("o") date from 31 days ago, past the 30-day
            // trial.
            new Registration("XML Signer", "1.0.0");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
                key.SetValue("FirstUse", DateTime.Now.AddDays(-31).ToString("o"));
            try
            {
                string output = Run(TestFiles.Document(folder, "in.xml"), signed, TestFiles.PfxConfiguration(folder, "SHA256"));

                Assert.Contains("XML Signer is not registered.", output);
                Assert.False(File.Exists(signed));
            }
            finally
            {
                // Only FirstUse is removed, so the next Registration for this product begins a
                // fresh trial.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
                    key.DeleteValue("FirstUse");
            }
        }
    }
}
