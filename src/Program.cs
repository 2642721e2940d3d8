/*
 * Entry point that runs the Windows Forms main window when started without arguments, and a
 * console signing run otherwise. In console mode it attaches to the parent's console or creates
 * one. It then validates the arguments in a fixed order (count, source, destination, configuration
 * file, registration) and builds the signer through Helper.BuildXMLSignatureObject. It rereads the
 * settings to get the hash algorithm and signs either a single file or the matching XML files in a
 * folder. Each failure prints one message and ends the run.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections;

namespace XMLSigner
{
    internal static class Program
    {
        [DllImport("kernel32.dll", EntryPoint = "AllocConsole")]
        private static extern bool AllocConsole();

        [DllImport("kernel32.dll", EntryPoint = "AttachConsole")]
        private static extern bool AttachConsole(Int32 pid);

        /// <summary>
        /// Prints a blank line, then sends an Enter keystroke to the active window. Failures in
        /// either step are ignored, so printing a message never throws.
        /// </summary>
        private static void ConsoleNewLine()
        {
            try
            {
                Console.WriteLine(Environment.NewLine);
                SendKeys.SendWait("{ENTER}");
            }
            catch { }
        }

        private static bool IsRegistered()
        {
            // Accepts the first check that passes, in this order: the default registration flag, a
            // stored registration for this product name and version, or an expiration date later
            // than now.
            if (Registration._IS_DEFAULT_REGISTERED_)
                return true;

            Registration register = new Registration(Application.ProductName, Application.ProductVersion);

            if (register.IsRegistered)
                return true;
            if (register.GetExpirationDate() > DateTime.Now)
                return true;

            return false;
        }


        [STAThread]
        private static void Main(string[] args)
        {

            if (args.Length > 0)
            {
                try
                {
                    // -1 attaches to the parent process's console. When there is none to attach
                    // to, a new console is allocated.
                    if (!AttachConsole(-1)) { AllocConsole(); }

                    Console.WriteLine(Environment.NewLine);
                    // Accepts exactly two or three arguments: source, destination and an optional
                    // configuration file.
                    if (args.Length != 2 && args.Length != 3)
                    {
                        Console.WriteLine("Command line options: XML Signer.exe <source file | folder> <destination file | folder> [<XML configuration file>]");
                        ConsoleNewLine();
                        return;
                    }

                    if (!File.Exists(args[0]) && !Directory.Exists(args[0]))
                    {
                        Console.WriteLine("Input file or folder not exists.");
                        ConsoleNewLine();
                        return;
                    }

                    if (File.Exists(args[0]))
                    {
                        // GetFullPath only rejects malformed destination paths. Its result is
                        // discarded, and the file does not have to exist yet.
                        try { Path.GetFullPath(args[1]); }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Output file path is invalid: " + ex.Message);
                            ConsoleNewLine();
                            return;
                        }
                    }

                    // A source folder requires an existing destination folder, because files are
                    // written into it under their original names.
                    if (Directory.Exists(args[0]) && !Directory.Exists(args[1]))
                    {
                        Console.WriteLine("Output folder not exists.");
                        ConsoleNewLine();
                        return;
                    }

                    if (args.Length == 3 && !File.Exists(args[2]))
                    {
                        Console.WriteLine("Specified configuration file not exists.");
                        ConsoleNewLine();
                        return;
                    }

                    // Registration is checked only after argument validation, so usage errors are
                    // reported even on an unregistered copy.
                    if (!IsRegistered())
                    {
                        Console.WriteLine("XML Signer is not registered.");
                        ConsoleNewLine();
                        return;
                    }

                    string configurationFile = Txt.defaultConfigurationFile;

                    if (args.Length == 3 && File.Exists(args[2]))
                    {
                        configurationFile = args[2];
                    }

                    // A missing or invalid certificate throws here and is reported by the outer
                    // catch.
                    XmlSignature xmlSignatureObj = Helper.BuildXMLSignatureObject(configurationFile);

                    // Settings is read a second time only to choose the hash algorithm. The
                    // certificate came from the read inside BuildXMLSignatureObject.
                    Settings settings = new Settings(configurationFile);
                    settings.ReadConfiguration();

                    if (File.Exists(args[0]))
                    {
                        try
                        {
                            // Comparisons are exact and case-sensitive. A value that matches none
                            // of "SHA1", "SHA256" or "SHA512" calls no signing method.
                            if (settings.HashAlgorithm == "SHA1")
                                xmlSignatureObj.ApplyDigitalSignature(args[0], args[1]);

                            if (settings.HashAlgorithm == "SHA256")
                                xmlSignatureObj.ApplyDigitalSignatureSha256(args[0], args[1]);

                            if (settings.HashAlgorithm == "SHA512")
                                xmlSignatureObj.ApplyDigitalSignatureSha512(args[0], args[1]);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("An error has occured : " + ex.Message);
                            ConsoleNewLine();
                            return;
                        }

                        Console.WriteLine("The file was digitally signed succesfully.");
                    }

                    if (Directory.Exists(args[0]))
                    {
                        var extension = "*.xml";
                        // Splitting on ';' lets the pattern hold several masks, and "*.xml" yields
                        // one. GetFiles searches only the top level of the folder.
                        var listOfExtensions = extension.Split(';');
                        var fileList = new ArrayList();
                        var diTop = new DirectoryInfo(args[0]);
                        foreach (var ext in listOfExtensions)
                        {
                            fileList.AddRange(diTop.GetFiles(ext));
                        }
                        FileInfo[] fileInfos = (FileInfo[])fileList.ToArray(typeof(FileInfo));
                        foreach (FileInfo file in fileInfos)
                        {

                            try
                            {
                                // Paths are rebuilt with a backslash separator. For example,
                                // source "in" and file "a.xml" give "in\a.xml", written under the
                                // same name in the destination folder.
                                if (settings.HashAlgorithm == "SHA1")
                                    xmlSignatureObj.ApplyDigitalSignature(args[0] + "\\" + file.Name, args[1] + "\\" + file.Name);

                                if (settings.HashAlgorithm == "SHA256")
                                    xmlSignatureObj.ApplyDigitalSignatureSha256(args[0] + "\\" + file.Name, args[1] + "\\" + file.Name);

                                if (settings.HashAlgorithm == "SHA512")
                                    xmlSignatureObj.ApplyDigitalSignatureSha512(args[0] + "\\" + file.Name, args[1] + "\\" + file.Name);
                            }
                            catch (Exception ex)
                            {
                                // The first failing file stops the loop. Files already signed stay
                                // in the destination, and later files are not processed.
                                Console.WriteLine("An error has occured : " + ex.Message + " File name: " + file.Name);
                                ConsoleNewLine();
                                return;
                            }
                        }
                        Console.WriteLine("The files available on the source folder was digitally signed succesfully.");
                    }


                    ConsoleNewLine();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("An error has occured : " + ex.Message);
                    ConsoleNewLine();
                }
            }
            else
            {
                // Visual styles and text rendering must be set before the first form is created.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FrmMain());
            }
        }
    }
}
