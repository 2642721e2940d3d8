/*
 * Runs the main window of a desktop tool that signs XML documents. It signs either one chosen file
 * or every *.xml file directly inside a folder, and writes the signed copies to a destination
 * path. The radio buttons, path boxes and the three combos hold the user's choices. These are
 * written to and read from a Settings-backed configuration file by the saveConfiguration and
 * loadConfiguration overloads. The form reloads that file after each child dialog that works with
 * certificates. The sign handler checks registration, validates paths, saves the configuration and
 * asks Helper for an XmlSignature. It then signs by format index (0 XAdES, 1 XMLDSig) and by hash
 * text, so the combo item strings and indexes form a contract across several methods.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;

namespace XMLSigner
{
    /// <summary>
    /// The form keeps no document data of its own between calls; every operation reads the current
    /// control values, so whatever the text boxes and combos show at click time is what gets
    /// validated, saved and signed.
    /// </summary>
    public class FrmMain : Form
    {
        #region Controls                                    

        /// <summary>
        /// Shared between loadConfiguration, which sets it true only when certificate info can be
        /// built from the configured store thumbprint or PFX file and false on any failure there,
        /// and verifyConfiguration, which reads it before signing.
        /// </summary>
        private bool digitalCertificateIsAvailable = false;

        /// <summary>
        /// Dispose releases this container only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxPath;
        private Label labelDigitallySign;
        private Button buttonSelectDestination;
        private Label labelDestination;
        private TextBox textBoxDestinationPath;
        private RadioButton radioButtonFolderWithDocuments;
        private Label labelSource;
        private RadioButton radioButtonSingleDocument;
        private Button buttonSelectSource;
        private TextBox textBoxSourcePath;
        private Label labelDigitalCertificateInfo;
        private Button buttonSelectDigitalCertificate;
        private GroupBox groupBoxDigitalCertificate;
        private Button buttonApplyDigitalSignature;
        private Button buttonExit;
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem customizeToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;
        /// <summary>
        /// Minimum and Value start at 1 and the bar stays hidden; only the folder-signing loop
        /// shows it, sizes it and hides it again.
        /// </summary>
        private ToolStripProgressBar toolStripProgressBarSign;
        private ToolStripMenuItem loadConfigurationToolStripMenuItem;
        private ToolStripMenuItem applyDigitalSignatureToolStripMenuItem;
        private ToolStripMenuItem createDigitalCertificateToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        /// <summary>
        /// This link, buttonRegister and registerNowToolStripMenuItem start hidden;
        /// checkRegistration decides their visibility on each call.
        /// </summary>
        private LinkLabel linkLabelBuy;
        private ToolStripMenuItem restoreDefaultsToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private Button buttonRegister;
        private ToolStripMenuItem registerNowToolStripMenuItem;
        /// <summary>
        /// Items are SHA1, SHA256 and SHA512, so index 1 is SHA256; signing and saving use the
        /// displayed Text, not the index.
        /// </summary>
        private ComboBox comboBoxHashAlg;
        private Label labelHashAlgorithm;
        /// <summary>
        /// The signing code and the sample-label handler both compare against the exact item
        /// strings of this combo.
        /// </summary>
        private ComboBox comboBoxCanonicalization;
        private Label labelCanonic;
        /// <summary>
        /// Displays the identifier of the chosen canonicalization;
        /// comboBoxCanonicalization_SelectedIndexChanged keeps it in step.
        /// </summary>
        private Label labelCSample;
        /// <summary>
        /// Index 0 is XAdES and index 1 is XMLDSig; the index, not the text, is stored in Settings
        /// and used to pick the signer.
        /// </summary>
        private ComboBox comboBoxSignatureAlgorithm;
        private Label labelSignatureFormat;

        #endregion Controls

        #region Methods

        #region Custom methods

        /// <summary>
        /// Runs the single-file checks in a fixed order and throws at the first failure with a
        /// user-facing message. The source must be non-empty, must parse as a path and must exist.
        /// The destination must be non-empty and must parse. It must not resolve to the same full
        /// path as the source, and it must not exist yet, so a signed copy never overwrites
        /// anything through this path.
        /// </summary>
        private void verifySingleDocumentConfiguration()
        {
            try
            {
                //source file
                if (string.IsNullOrEmpty(textBoxSourcePath.Text) == true)
                    throw new Exception("Select the source document.");

                try
                {
                    // The result is discarded; the call is only there to turn a malformed path
                    // into an exception with a readable reason.
                    Path.GetFullPath(this.textBoxSourcePath.Text);
                }
                catch (Exception me)
                {
                    throw new Exception("Source path is invalid: " + me.Message);
                }

                if (File.Exists(textBoxSourcePath.Text) == false)
                    throw new Exception("Source document not exists.");

                //destination file
                if (string.IsNullOrEmpty(textBoxDestinationPath.Text) == true)
                    throw new Exception("Select the destination file for the signed document.");

                try
                {
                    Path.GetFullPath(this.textBoxDestinationPath.Text);
                }
                catch (Exception me)
                {
                    throw new Exception("The Destination path for the signed document is invalid: " + me.Message);
                }

                // Compared after ToUpper, so for example C:\a\doc.xml and c:\A\DOC.XML count as
                // the same file and are rejected.
                if (Path.GetFullPath(this.textBoxSourcePath.Text).ToUpper() == Path.GetFullPath(this.textBoxDestinationPath.Text).ToUpper())
                    throw new Exception("The destination file for the signed document cannot be the same as the source file.");

                if (File.Exists(textBoxDestinationPath.Text) == true)
                    throw new Exception("The destination file for the signed document already exists.");
            }
            catch (Exception mye)
            {
                // Only the message is carried up; callers display it in a message box, so the
                // original exception type and stack are not kept.
                throw new Exception(mye.Message);
            }
        }

        /// <summary>
        /// Runs the folder-mode checks in the same order as the single-file version. Here the
        /// destination folder must already exist, because nothing here creates it. Files already
        /// inside it are not checked; saveFolderWithSignedDocuments handles that when the folder is
        /// picked.
        /// </summary>
        private void verifyFolderWithDocumentsConfiguration()
        {
            try
            {
                //source folder
                if (string.IsNullOrEmpty(textBoxSourcePath.Text) == true)
                    throw new Exception("Select the source folder.");

                try
                {
                    Path.GetFullPath(this.textBoxSourcePath.Text);
                }
                catch (Exception me)
                {
                    throw new Exception("Source path is invalid: " + me.Message);
                }

                if (Directory.Exists(textBoxSourcePath.Text) == false)
                    throw new Exception("Source folder not exists.");

                //destination folder
                if (String.IsNullOrEmpty(textBoxDestinationPath.Text) == true)
                    throw new Exception("Select the destination folder for the signed documents.");

                try
                {
                    Path.GetFullPath(this.textBoxDestinationPath.Text);
                }
                catch (Exception me)
                {
                    throw new Exception("The destination folder for the signed documents is invalid: " + me.Message);
                }

                if (Directory.Exists(textBoxDestinationPath.Text) == false)
                    throw new Exception("The destination folder for the signed document not exists.");

                // Same case-insensitive full-path comparison as the single-file check, so a
                // destination differing only in letter case is still refused.
                if (Path.GetFullPath(textBoxSourcePath.Text).ToUpper() == Path.GetFullPath(textBoxDestinationPath.Text).ToUpper())
                    throw new Exception("The destination folder cannot be the same as the source folder.");
            }
            catch (Exception mye)
            {
                throw new Exception(mye.Message);
            }
        }

        /// <summary>
        /// Counts the files matching each pattern in the folder itself, with no subdirectories.
        /// Folder signing uses the same listing, so the count matches the files the loop will
        /// visit. A missing or inaccessible folder throws. loadConfiguration and
        /// selectFolderWithDocuments swallow that, while FrmMain_DragDrop and
        /// saveFolderWithSignedDocuments report it.
        /// </summary>
        private int getNumberOfDocumentsInFolder(string folder)
        {
            try
            {
                string extension = "*.xml";

                // Splitting on ';' allows several patterns in one string; with the single pattern
                // "*.xml" the array has one element.
                string[] listOfExtensions = extension.Split(new char[] { ';' });

                ArrayList fileList = new ArrayList();
                DirectoryInfo diTop = new DirectoryInfo(folder);

                foreach (string ext in listOfExtensions)
                {
                    fileList.AddRange(diTop.GetFiles(ext));
                }

                // The untyped ArrayList is turned into a FileInfo array only to read its length.
                FileInfo[] fileInfos = (FileInfo[])fileList.ToArray(typeof(FileInfo));
                
                return fileInfos.Length;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The form state is saved before the modal FrmCertificates dialog and read back after it
        /// closes. Without the save, the reload would replace the user's unsaved paths and combo
        /// choices. Without the reload, the certificate label and digitalCertificateIsAvailable
        /// would not reflect the file as it stands after the dialog.
        /// </summary>
        private void selectTheDigitalCertificate()
        {
            this.saveConfiguration();

            FrmCertificates frmCert = new FrmCertificates();
            frmCert.ShowDialog();

            this.loadConfiguration(false);
        }

        /// <summary>
        /// Path problems throw out to the caller. A missing certificate does not throw. It shows a
        /// warning, opens the certificate dialog and then returns normally, so the caller continues
        /// with its next step.
        /// </summary>
        private void verifyConfiguration()
        {
            try
            {
                if (this.radioButtonSingleDocument.Checked == true)
                    verifySingleDocumentConfiguration();
                else
                    verifyFolderWithDocumentsConfiguration();

                if (digitalCertificateIsAvailable == false)
                {
                    MessageBox.Show("Digital certificate is not set. In order to add a signature on your documents, select a digital certificate.", Txt.MsgBox.warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.selectTheDigitalCertificate();
                    return;
                }
            }
            catch (Exception me)
            {
                throw new Exception(me.Message);
            }
        }

        /// <summary>
        /// Writes the current form state to the default configuration file.
        /// </summary>
        private void saveConfiguration()
        {
            try
            {
                this.saveConfiguration(Txt.defaultConfigurationFile);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// First reads the default configuration file into Settings, so values this form does not
        /// edit (certificate store, thumbprint, PFX path and password) are kept. It then overwrites
        /// the form-owned fields and writes everything to path. Folder paths are stored only in
        /// folder mode, so in single-file mode the last saved folder paths remain in the file.
        /// </summary>
        private void saveConfiguration(string path)
        {
            try
            {
                Settings settings = new Settings(Txt.defaultConfigurationFile);

                settings.ReadConfiguration();

                settings.SignFolder = this.radioButtonFolderWithDocuments.Checked;
                settings.HashAlgorithm = this.comboBoxHashAlg.Text;
                settings.Canonicalization = this.comboBoxCanonicalization.Text;
                // The signature format is stored as an index, while hash and canonicalization are
                // stored as display text; loadConfiguration restores them the same way.
                settings.SignatureAlgorithm = this.comboBoxSignatureAlgorithm.SelectedIndex;

                if (this.radioButtonFolderWithDocuments.Checked == true)
                {
                    settings.SignSourceFolderPath = this.textBoxSourcePath.Text;
                    settings.SignDestinationFolderPath = this.textBoxDestinationPath.Text;
                }

                settings.SaveConfiguration(path);
            }
            catch (Exception mye)
            {
                throw new Exception("Error on saving configuration: " + mye.Message);
            }
        }

        /// <summary>
        /// Reads from the default configuration file, or applies defaults when loadDefaults is
        /// true.
        /// </summary>
        private void loadConfiguration(bool loadDefaults)
        {
            try
            {
                this.loadConfiguration(loadDefaults, Txt.defaultConfigurationFile);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// With loadDefaults true, ReadConfiguration is skipped, so the controls receive whatever
        /// values a freshly constructed Settings holds. The radio buttons are set before any path
        /// is filled. Switching mode fires radioButtonSingleDocument_CheckedChanged, which clears
        /// both path boxes, and filling first would lose the paths.
        /// </summary>
        private void loadConfiguration(bool loadDefaults, string path)
        {
            try
            {                
                Settings settings = new Settings(path);

                if (loadDefaults == false)
                    settings.ReadConfiguration();

                this.radioButtonSingleDocument.Checked = !settings.SignFolder;
                this.radioButtonFolderWithDocuments.Checked = settings.SignFolder;
                // SelectedIndexChanged fires only when the index actually changes. When it fires,
                // its handler resets hash to index 1 and canonicalization to index 0, so the two
                // values are loaded after it.
                this.comboBoxSignatureAlgorithm.SelectedIndex = settings.SignatureAlgorithm;
                this.comboBoxHashAlg.Text = settings.HashAlgorithm;
                this.comboBoxCanonicalization.Text = settings.Canonicalization;

                // Paths are restored only in folder mode; in single-file mode the boxes keep
                // whatever they held, or stay empty after a mode switch cleared them.
                if (this.radioButtonFolderWithDocuments.Checked == true)
                {
                    this.textBoxSourcePath.Text = settings.SignSourceFolderPath;
                    this.textBoxDestinationPath.Text = settings.SignDestinationFolderPath;
                    // A missing or unreadable source folder must not stop the load, so counting
                    // errors are ignored and the status text simply stays as it was.
                    try
                    {
                        int numberOfFilesInSourceFolder = this.getNumberOfDocumentsInFolder(this.textBoxSourcePath.Text);
                        this.toolStripStatusLabel.Text = "Number of documents: " + numberOfFilesInSourceFolder;
                    }
                    catch
                    {
                    }
                }                

                // Any failure to open the certificate, such as an unknown thumbprint, a missing
                // PFX file or a wrong password, is caught here. It only marks the certificate as
                // unavailable, and the rest of the configuration still loads.
                try
                {
                    if (settings.UseCertificatesFromMicrosoftStore == true)
                    {
                        this.labelDigitalCertificateInfo.Text = Helper.getCertificateInfo(Helper.GetCertificateFromStore(settings.CertificateStore, settings.MicrosoftStoreDigitalCertificateThumbprint), false);
                    }
                    else
                    {
                        this.labelDigitalCertificateInfo.Text = Helper.getCertificateInfo(new X509Certificate2(settings.PFXFileDigitalCertificatePath, settings.PFXDigitalCertificatePassword), true);
                    }
                
                    digitalCertificateIsAvailable = true;
                }
                catch
                {                    
                    this.labelDigitalCertificateInfo.Text = Txt.MainForm.certificateInfoIsNotAvailable;
                    digitalCertificateIsAvailable = false;                    
                }
            }
            catch (Exception mye)
            {
                throw new Exception("Error on reading configuration: " + mye.Message);
            }
        }

        /// <summary>
        /// Returns quietly if the user cancels the dialog; otherwise fills both path boxes.
        /// </summary>
        private void selectSingleDocument()
        {
            try
            {
                OpenFileDialog opfile = new OpenFileDialog();
                opfile.Multiselect = false;
                opfile.Filter = "XML Documents (*.xml)|*.xml";
                opfile.Title = "Select document";

                if (opfile.ShowDialog() != DialogResult.OK)
                    return;

                this.textBoxSourcePath.Text = opfile.FileName;
                // The destination defaults to the source folder with "[signed]" added before the
                // extension, for example C:\docs\invoice.xml becomes C:\docs\invoice[signed].xml.
                this.textBoxDestinationPath.Text = Path.Combine(Path.GetDirectoryName(this.textBoxSourcePath.Text), Path.GetFileNameWithoutExtension(this.textBoxSourcePath.Text) + "[signed]" + Path.GetExtension(this.textBoxSourcePath.Text));
                this.toolStripStatusLabel.Text = "Selected document: " + Path.GetFileName(this.textBoxSourcePath.Text);
            }
            catch (Exception me)
            {
                throw new Exception("An error has occured: " + me.Message);
            }
        }

        /// <summary>
        /// Fills only the destination box; a cancelled dialog leaves it unchanged.
        /// </summary>
        private void saveSingleDocument()
        {
            try
            {
                SaveFileDialog savefile = new SaveFileDialog();

                // With an empty or malformed source path the Path calls can throw; that is ignored
                // so the dialog still opens without a suggested folder or name.
                try
                {
                    savefile.InitialDirectory = Path.GetDirectoryName(this.textBoxSourcePath.Text);
                    savefile.FileName = Path.GetFileNameWithoutExtension(this.textBoxSourcePath.Text) + "[signed]";
                }
                catch
                {
                }

                // With AddExtension and the XML filter, a name typed without an extension gets
                // .xml appended by the dialog.
                savefile.AddExtension = true;
                savefile.Filter = "XML Documents (*.xml)|*.xml";
                savefile.Title = "Save the signed document";

                if (savefile.ShowDialog() != DialogResult.OK)
                    return;
                
                this.textBoxDestinationPath.Text = savefile.FileName;
            }
            catch (Exception me)
            {
                throw new Exception("An error has occured: " + me.Message);
            }
        }

        /// <summary>
        /// After a folder is chosen, its path is kept even if counting its documents fails. Finding
        /// zero documents only produces a warning and does not reject the folder.
        /// </summary>
        private void selectFolderWithDocuments()
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

                try
                {
                    // Starts browsing at the current source path; a value the dialog will not
                    // accept is ignored.
                    folderBrowserDialog.SelectedPath = this.textBoxSourcePath.Text;
                }
                catch
                {
                }

                folderBrowserDialog.ShowNewFolderButton = false;
                folderBrowserDialog.Description = "Select the source folder with documents";

                if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                    return;

                this.textBoxSourcePath.Text = folderBrowserDialog.SelectedPath;

                try
                {
                    int numberOfFilesInSourceFolder = this.getNumberOfDocumentsInFolder(folderBrowserDialog.SelectedPath);
                    this.toolStripStatusLabel.Text = "Number of documents: " + numberOfFilesInSourceFolder;

                    if (numberOfFilesInSourceFolder == 0)
                        MessageBox.Show("The selected folder does not contain documents.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch
                {
                }
            }
            catch (Exception me)
            {
                throw new Exception("An error has occured: " + me.Message);
            }
        }

        /// <summary>
        /// Browsing starts at the source folder, and the dialog allows creating a new folder. If
        /// the chosen folder already holds .xml files, the user must confirm. Answering No leaves
        /// the destination box unchanged.
        /// </summary>
        private void saveFolderWithSignedDocuments()
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

                try
                {
                    folderBrowserDialog.SelectedPath = this.textBoxSourcePath.Text;
                }
                catch
                {
                }

                folderBrowserDialog.Description = "Select the destination folder for the signed documents";

                if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                    return;

                int numberOfFilesInDestinationFolder = this.getNumberOfDocumentsInFolder(folderBrowserDialog.SelectedPath);

                // Preset to Yes so a folder with no .xml files is accepted without any prompt.
                DialogResult dialogResult = DialogResult.Yes;

                if (numberOfFilesInDestinationFolder > 0)
                    dialogResult = MessageBox.Show("The selected folder already contains documents. Would you like to use this folder as destination folder anyway?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (dialogResult == DialogResult.No)
                    return;

                this.textBoxDestinationPath.Text = folderBrowserDialog.SelectedPath;
            }
            catch (Exception me)
            {
                throw new Exception("An error has occured: " + me.Message);
            }
        }

        /// <summary>
        /// Writes the current form state, merged over the default file's other settings, to a
        /// user-chosen file and reports success; a cancelled dialog changes nothing.
        /// </summary>
        private void saveXMLConfigurationFile()
        {
            try
            {
                SaveFileDialog savefile = new SaveFileDialog();
                savefile.AddExtension = true;
                savefile.Filter = "XML Documents *.xml|*.xml";
                savefile.Title = "Save the configuration file";

                if (savefile.ShowDialog() != DialogResult.OK)
                    return;

                this.saveConfiguration(savefile.FileName);
                this.toolStripStatusLabel.Text = "Configuration file was saved on the file " + Path.GetFileName(savefile.FileName);

                MessageBox.Show("Configuration file was saved succesfully.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception mye)
            {
                throw new Exception(mye.Message);
            }
        }

        /// <summary>
        /// Applies a user-chosen configuration file to the form. The default configuration file is
        /// not rewritten here; that happens only when a later save writes the form state there.
        /// </summary>
        private void loadXMLConfigurationFile()
        {
            try
            {
                OpenFileDialog openfile = new OpenFileDialog();
                openfile.Multiselect = false;
                openfile.Filter = "XML Documents *.xml|*.xml";
                openfile.Title = "Load configuration file";

                if (openfile.ShowDialog() != DialogResult.OK)
                    return;

                this.loadConfiguration(false, openfile.FileName);
                this.toolStripStatusLabel.Text = "Configuration file was loaded from file " + Path.GetFileName(openfile.FileName);
                MessageBox.Show("Configuration file was loaded.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception mye)
            {
                throw new Exception(mye.Message);
            }
        }

        /// <summary>
        /// Sets the window title and the visibility of the buy and register controls, and returns
        /// whether signing may go ahead. It returns false only for an unregistered copy whose
        /// expiration date is not in the future. When _IS_DEFAULT_REGISTERED_ is set, it only sets
        /// the title and returns true, leaving the controls as they are.
        /// </summary>
        private bool checkRegistration()
        {
            try
            {
                bool valid = true;

                if (Registration._IS_DEFAULT_REGISTERED_)
                {
                    this.Text = "XML Signer - Trial version";
                }
                else
                {
                    Registration registration = new Registration(Application.ProductName, Application.ProductVersion);

                    if (registration.IsRegistered == true)
                    {
                        this.linkLabelBuy.Visible = false;
                        this.buttonRegister.Visible = false;
                        this.registerNowToolStripMenuItem.Visible = false;

                        // An empty or whitespace-only RegisteredTo falls back to the generic
                        // registered title.
                        if (registration.RegisteredTo.Trim() != "")
                            this.Text = "XML Signer - Registered to " + registration.RegisteredTo;
                        else
                            this.Text = "XML Signer - Registered version";
                    }
                    else
                    {
                        this.linkLabelBuy.Visible = true;
                        this.buttonRegister.Visible = true;
                        this.registerNowToolStripMenuItem.Visible = true;

                        // The remaining time is shown in whole days with the fraction dropped, so
                        // an expiry 10.5 days away reads "Expires in 10 days".
                        if (registration.GetExpirationDate() > DateTime.Now)
                            this.Text = "XML Signer - Expires in " + (registration.GetExpirationDate() - DateTime.Now).Days.ToString() + " days";
                        else
                        {
                            this.Text = "XML Signer - Expired on " + registration.GetExpirationDate().ToShortDateString();
                            valid = false;
                        }
                    }
                }

                return valid;
            }
            catch (Exception me)
            {
                throw new Exception("Registration error: " + me.Message);
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs in two phases with separate error handling. Any failure in the registration,
        /// validation and save phase is shown as a warning and nothing is signed. Failures during
        /// signing are shown as errors. The File menu's sign item calls this handler as well.
        /// </summary>
        private void buttonApplyDigitalSignature_Click(object sender, EventArgs e)
        {
            try
            {
                bool valid = this.checkRegistration();

                if (valid == false)
                {
                    DialogResult dialogResult = MessageBox.Show(Txt.MsgBox.purchaseRegisteredVersion, Txt.MsgBox.registration, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dialogResult == DialogResult.Yes)
                        System.Diagnostics.Process.Start(@"http://www.vendor.example/xml-signer/");

                    return;
                }

                #region Verify configuration

                // Validation runs before the save, so an invalid path aborts before anything is
                // written; after a successful check the choices are saved even if signing later
                // fails.
                this.verifyConfiguration();
                this.saveConfiguration();

                #endregion Verify configuration
            }
            catch (Exception me)
            {
                MessageBox.Show(me.Message, Txt.MsgBox.warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {   
                // This object supplies the certificate for both signing formats; only the XMLDSig
                // path uses its canonicalization setting.
                XmlSignature xmlSignature = Helper.BuildXMLSignatureObject();

                #region Canonicalization selection

                // These strings must match the canonicalization Items in InitializeComponent
                // exactly. If none matches, xmlSignature keeps the canonicalization it was built with.
                if (comboBoxCanonicalization.Text == "Default")
                    xmlSignature.Canonicalization = new XmlDsigC14NTransform();

                if (comboBoxCanonicalization.Text == "Default with Comments")
                    xmlSignature.Canonicalization = new XmlDsigC14NWithCommentsTransform();

                if (comboBoxCanonicalization.Text == "Exclusive")
                    xmlSignature.Canonicalization = new XmlDsigExcC14NTransform();

                if (comboBoxCanonicalization.Text == "Exclusive with Comments")
                    xmlSignature.Canonicalization = new XmlDsigExcC14NWithCommentsTransform();

                #endregion Canonicalization selection

                // Set only by the folder loop, which uses it to choose between the success message
                // and the finished-with-errors message.
                bool isErrorOccured = false;

                if (this.radioButtonSingleDocument.Checked == true)
                {                    
                    #region Single file signer
                
                    // For XMLDSig the hash combo text picks the method: SHA1 uses
                    // ApplyDigitalSignature, and SHA256 and SHA512 use the suffixed variants.
                    if (this.comboBoxSignatureAlgorithm.SelectedIndex == 1)
                    {
                        if (this.comboBoxHashAlg.Text == "SHA1")
                        {
                            xmlSignature.ApplyDigitalSignature(this.textBoxSourcePath.Text, this.textBoxDestinationPath.Text);
                        }
                        if (this.comboBoxHashAlg.Text == "SHA256")
                        {
                            xmlSignature.ApplyDigitalSignatureSha256(this.textBoxSourcePath.Text, this.textBoxDestinationPath.Text);
                        }
                        if (this.comboBoxHashAlg.Text == "SHA512")
                        {
                            xmlSignature.ApplyDigitalSignatureSha512(this.textBoxSourcePath.Text, this.textBoxDestinationPath.Text);
                        }
                    }
                    if (this.comboBoxSignatureAlgorithm.SelectedIndex == 0)
                    {
                        // A new XadesSignature receives only the certificate from xmlSignature. The
                        // canonicalization set above is not carried over.
                        XadesSignature xadesSignature = new XadesSignature();

                        xadesSignature.DigitalSignatureCertificate = xmlSignature.DigitalSignatureCertificate;
                        xadesSignature.ApplyDigitalSignature(this.textBoxSourcePath.Text, this.textBoxDestinationPath.Text);
                    }

                    // Reached after any of the branches above returns; an exception from a signer
                    // skips it and goes to the outer catch.
                    this.toolStripStatusLabel.Text = "Operation finished.";

                    MessageBox.Show("The file was digitally signed succesfully.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);                
                
                    #endregion Single file signer
                }
                else
                {                    
                    #region Multiple files signer
                    
                    // Lists the same top-level *.xml files that getNumberOfDocumentsInFolder
                    // counts.
                    string extension = "*.xml";
                    
                    string[] listOfExtensions = extension.Split(new char[] { ';' });
                        
                    ArrayList fileList = new ArrayList();
                    DirectoryInfo diTop = new DirectoryInfo(this.textBoxSourcePath.Text);
                        
                    foreach (string ext in listOfExtensions)
                    {
                        fileList.AddRange(diTop.GetFiles(ext));
                    }
                        
                    FileInfo[] fileInfos = (FileInfo[])fileList.ToArray(typeof(FileInfo));

                    // With Minimum 1 and Maximum one above the file count, the bar is full at the
                    // last file: for 3 files Maximum is 4, and the values run 2, 3, 4.
                    this.toolStripProgressBarSign.Maximum = fileInfos.Length + 1;
                    this.toolStripProgressBarSign.Visible = true;

                    // Starts at 1 so the status text counts files from 1 while the bar value runs
                    // one step ahead.
                    int indexFilesProcessed = 1;
                        
                    foreach (FileInfo documentFile in fileInfos)
                    {
                        try
                        {
                            // The post-increment prints the old value and then advances it, so the
                            // first file shows "file 1 of 3" while the bar is set to 2.
                            this.toolStripStatusLabel.Text = "Progress: file " + indexFilesProcessed++.ToString() + " of " + fileInfos.Length.ToString();
                            this.toolStripProgressBarSign.Value = indexFilesProcessed;
                            // Lets the label and bar repaint during this synchronous loop; it also
                            // processes any other queued window input mid-loop.
                            Application.DoEvents();

                            if (this.comboBoxSignatureAlgorithm.SelectedIndex == 1)
                            {
                                if (this.comboBoxHashAlg.Text == "SHA1")
                                {
                                    // Source and destination are built by joining the folder text
                                    // and the file name with a backslash, so each signed file
                                    // keeps its original name in the destination folder.
                                    xmlSignature.ApplyDigitalSignature(this.textBoxSourcePath.Text + @"\" + documentFile.Name,
                                        this.textBoxDestinationPath.Text + @"\" + documentFile.Name);
                                }
                                if (this.comboBoxHashAlg.Text == "SHA256")
                                {
                                    xmlSignature.ApplyDigitalSignatureSha256(this.textBoxSourcePath.Text + @"\" + documentFile.Name,
                                        this.textBoxDestinationPath.Text + @"\" + documentFile.Name);
                                }
                                if (this.comboBoxHashAlg.Text == "SHA512")
                                {
                                    xmlSignature.ApplyDigitalSignatureSha512(this.textBoxSourcePath.Text + @"\" + documentFile.Name,
                                        this.textBoxDestinationPath.Text + @"\" + documentFile.Name);
                                }
                            }
                            if (this.comboBoxSignatureAlgorithm.SelectedIndex == 0)
                            {
                                XadesSignature xadesSignature = new XadesSignature();

                                xadesSignature.DigitalSignatureCertificate = xmlSignature.DigitalSignatureCertificate;
                                xadesSignature.ApplyDigitalSignature(this.textBoxSourcePath.Text + @"\" + documentFile.Name,
                                        this.textBoxDestinationPath.Text + @"\" + documentFile.Name);
                            }
                        }
                        catch (Exception me)
                        {
                            // A failure on one file stops nothing by itself. Answering Yes moves
                            // on to the next file, while No breaks out and leaves the remaining
                            // files unsigned. Either way the final message reports errors.
                            isErrorOccured = true;
                            DialogResult dlgresult = MessageBox.Show("An error has occured: " + me.Message + " on file: " + documentFile.Name + "\r\n\r\nIgnore the error and continue with next file?", Txt.MsgBox.error, MessageBoxButtons.YesNo, MessageBoxIcon.Error);

                            if (dlgresult == DialogResult.No)
                                break;
                        }
                    }

                    this.toolStripProgressBarSign.Visible = false;

                    if (isErrorOccured == false)
                    {
                        this.toolStripStatusLabel.Text = "Operation finished.";
                        MessageBox.Show("The files available on the source folder was digitally signed succesfully.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        this.toolStripStatusLabel.Text = "Operation finished with errors.";
                        MessageBox.Show("Operation finished with errors.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    #endregion Multiple files signer
                }
            }
            catch (Exception me)
            {
                MessageBox.Show("An error has occured: " + me.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only builds the controls; defaults and configuration are applied later in FrmMain_Load.
        /// </summary>
        public FrmMain()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Load runs before Shown. The window is made visible first, then the combos get defaults:
        /// SHA256, Default canonicalization and XAdES. loadConfiguration then replaces these from
        /// the file. Moving the format combo from no selection to index 0 fires its handler, which
        /// disables the hash and canonicalization controls.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            try
            {
                this.Show();

                this.comboBoxHashAlg.SelectedIndex = 1;
                this.comboBoxCanonicalization.SelectedIndex = 0;
                this.comboBoxSignatureAlgorithm.SelectedIndex = 0;

                this.loadConfiguration(false);                

                // Maps the RSA SHA-256 and SHA-512 signature method identifiers to these
                // SignatureDescription types through CryptoConfig, so XML signing code can create
                // them by identifier. Any exception from the registration is ignored.
                try
                {
                    CryptoConfig.AddAlgorithm(typeof(RSAPKCS1SHA256SignatureDescription), new string[] { "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256" });
                    CryptoConfig.AddAlgorithm(typeof(RSAPKCS1SHA512SignatureDescription), new string[] { "http://www.w3.org/2001/04/xmldsig-more#rsa-sha512" });
                }
                catch
                {
                }                
            }
            catch (Exception me)
            {
                MessageBox.Show(me.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Runs once the window has been shown. An expired copy gets the purchase prompt, and Yes
        /// opens the purchase page in the default browser.
        /// </summary>
        private void FrmMain_Shown(object sender, EventArgs e)
        {
            try
            {
                bool valid = this.checkRegistration();

                if (valid == false)
                {
                    DialogResult dialogResult = MessageBox.Show(Txt.MsgBox.purchaseRegisteredVersion, Txt.MsgBox.registration, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dialogResult == DialogResult.Yes)
                        System.Diagnostics.Process.Start(@"http://www.vendor.example/xml-signer/");
                }
            }
            catch (Exception me)
            {
                MessageBox.Show(me.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The Tools menu's certificate item also calls this handler.
        /// </summary>
        private void buttonSelectDigitalCertificate_Click(object sender, EventArgs e)
        {
            try
            {
                this.selectTheDigitalCertificate();                
            }
            catch (Exception me)
            {
                MessageBox.Show(me.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// The File menu's Exit item calls this handler too, so both paths save before closing.
        /// </summary>
        private void buttonExit_Click(object sender, EventArgs e)
        {
            try
            {
                // If saving throws, Exit is not reached, so the form stays open with the error
                // shown.
                this.saveConfiguration();
                Application.Exit();
            }
            catch (Exception me)
            {
                MessageBox.Show(me.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The About dialog is modal; control returns here after it closes.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FrmAbout about = new FrmAbout();
                about.ShowDialog();
            }
            catch (Exception me)
            {
                MessageBox.Show(me.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Follows the same save, modal dialog, reload order as selectTheDigitalCertificate, so a
        /// certificate created there can appear in the certificate label afterwards.
        /// </summary>
        private void createDigitalCertificateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.saveConfiguration();

                FrmCreateCert frmCreateCert = new FrmCreateCert();
                frmCreateCert.ShowDialog();

                this.loadConfiguration(false);
            }
            catch (Exception me)
            {
                MessageBox.Show(me.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Any failure to start the browser is ignored, so clicking the link never shows an error.
        /// </summary>
        private void linkLabelBuy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(@"http://www.vendor.example/xml-signer/");
            }
            catch
            {
 
            }
        }

        /// <summary>
        /// Only the single-document radio is wired, but grouped radio buttons change together, so
        /// this runs when switching into and out of single mode. It also runs on code-driven
        /// changes in loadConfiguration and FrmMain_DragDrop, which is why those set the radio
        /// before writing paths.
        /// </summary>
        private void radioButtonSingleDocument_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.textBoxSourcePath.Clear();
                this.textBoxDestinationPath.Clear();
            }
            catch
            {

            }
        }

        /// <summary>
        /// The File menu's Open item (Ctrl+O) calls this handler too.
        /// </summary>
        private void buttonSelectSource_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.radioButtonSingleDocument.Checked == true)
                    this.selectSingleDocument();
                else
                    this.selectFolderWithDocuments();
            }
            catch (Exception me)
            {
                MessageBox.Show(me.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Picks a destination file in single mode or a destination folder in folder mode, matching
        /// the source picker.
        /// </summary>
        private void buttonSelectDestination_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.radioButtonSingleDocument.Checked == true)
                    this.saveSingleDocument();
                else
                    this.saveFolderWithSignedDocuments();
            }
            catch (Exception me)
            {
                MessageBox.Show(me.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// After confirmation, the form shows Settings defaults without reading the file. Nothing
        /// is written until a later save, so closing without saving keeps the stored configuration.
        /// </summary>
        private void buttonRestoreDefaults_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show("Are you sure you want to restore default values?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (result == DialogResult.Yes)
                {
                    this.loadConfiguration(true);
                    this.toolStripStatusLabel.Text = "Default values was loaded.";
                    MessageBox.Show("Default values was loaded.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception me)
            {
                MessageBox.Show(me.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Errors here also set the status text, unlike the button handlers, which only show a
        /// message box.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.saveXMLConfigurationFile();
            }
            catch (Exception me)
            {
                this.toolStripStatusLabel.Text = "An error has occured.";
                MessageBox.Show("An error has occured: " + me.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void loadConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.loadXMLConfigurationFile();
            }
            catch (Exception me)
            {
                this.toolStripStatusLabel.Text = "An error has occured.";
                MessageBox.Show("An error has occured: " + me.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Writes the form to the default configuration file; the Ctrl+S shortcut calls this.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.saveConfiguration();
            }
            catch (Exception me)
            {
                this.toolStripStatusLabel.Text = "An error has occured.";
                MessageBox.Show("An error has occured: " + me.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Shared by the button and the Help menu item. After the modal FrmRegistration closes,
        /// checkRegistration refreshes the title and controls; its return value is not needed here.
        /// </summary>
        private void buttonRegister_Click(object sender, EventArgs e)
        {
            try
            {
                FrmRegistration registration = new FrmRegistration();
                registration.ShowDialog();

                this.checkRegistration();
            }
            catch (Exception me)
            {
                MessageBox.Show(me.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Uses only the first dropped item. An existing file switches to single mode and gets the
        /// same "[signed]" destination as the file picker. An existing folder switches to folder
        /// mode and has its documents counted. The radio is set before the paths because its change
        /// handler clears both boxes.
        /// </summary>
        private void FrmMain_DragDrop(object sender, DragEventArgs e)
        {            
            try
            {
                Array droppedItems = (Array)e.Data.GetData(DataFormats.FileDrop);

                if (droppedItems == null) 
                    return;
                
                string droppedPath = droppedItems.GetValue(0).ToString();

                if (File.Exists(droppedPath) == true)
                {
                    this.radioButtonSingleDocument.Checked = true;

                    this.textBoxSourcePath.Text = droppedPath;
                    this.textBoxDestinationPath.Text = Path.Combine(Path.GetDirectoryName(this.textBoxSourcePath.Text), Path.GetFileNameWithoutExtension(this.textBoxSourcePath.Text) + "[signed]" + Path.GetExtension(this.textBoxSourcePath.Text));
                    this.toolStripStatusLabel.Text = "Selected document: " + Path.GetFileName(this.textBoxSourcePath.Text);
                }

                // Folder drops fill only the source box; the destination must still be picked.
                // Counting errors fall through to the error message box.
                if (Directory.Exists(droppedPath) == true)
                {
                    this.radioButtonFolderWithDocuments.Checked = true;
                    this.textBoxSourcePath.Text = droppedPath;

                    int numberOfFilesInSourceFolder = this.getNumberOfDocumentsInFolder(this.textBoxSourcePath.Text);
                    this.toolStripStatusLabel.Text = "Number of documents: " + numberOfFilesInSourceFolder;

                    if (numberOfFilesInSourceFolder == 0)
                        MessageBox.Show("The selected folder does not contain documents.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception me)
            {
                MessageBox.Show(me.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sets Copy only for an existing .xml file or an existing folder. Other file drops leave
        /// Effect as it came in, and non-file data gets None. Reading or checking errors are
        /// ignored, so the cursor simply shows no drop.
        /// </summary>
        private void FrmMain_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop) == true)
                {
                    Array droppedItems = (Array)e.Data.GetData(DataFormats.FileDrop);
                    string filename = droppedItems.GetValue(0).ToString().ToLower();

                    if (File.Exists(filename) == true && Path.GetExtension(filename).ToLower() == ".xml")
                        e.Effect = DragDropEffects.Copy;

                    if (Directory.Exists(filename) == true)
                        e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch
            {                
            }
        }

        /// <summary>
        /// The four compared strings must match the combo items exactly. An unmatched selection
        /// leaves the previous sample text in place.
        /// </summary>
        private void comboBoxCanonicalization_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxCanonicalization.Text == "Default")
                labelCSample.Text = "http://www.w3.org/TR/2001/REC-xml-c14n-20010315";

            if (comboBoxCanonicalization.Text == "Default with Comments")
                labelCSample.Text = "http://www.w3.org/TR/2001/REC-xml-c14n-20010315#WithComments";

            if (comboBoxCanonicalization.Text == "Exclusive")
                labelCSample.Text = "http://www.w3.org/2001/10/xml-exc-c14n";

            if (comboBoxCanonicalization.Text == "Exclusive with Comments")
                labelCSample.Text = "http://www.w3.org/2001/10/xml-exc-c14n#WithComments";
        }

        /// <summary>
        /// Both formats reset hash to index 1 (SHA256) and canonicalization to index 0 (Default).
        /// XAdES also disables those controls, since its signing branch does not use them, while
        /// XMLDSig enables them. Setting canonicalization here also fires its handler when the
        /// index changes, which keeps labelCSample in step.
        /// </summary>
        private void comboBoxSignatureAlgorithm_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxSignatureAlgorithm.SelectedIndex == 0)
            {
                this.comboBoxHashAlg.SelectedIndex = 1;
                this.comboBoxHashAlg.Enabled = false;
                this.labelHashAlgorithm.Enabled = false;

                this.comboBoxCanonicalization.SelectedIndex = 0;
                this.comboBoxCanonicalization.Enabled = false;
                this.labelCanonic.Enabled = false;
            }
            else
            {
                this.comboBoxHashAlg.SelectedIndex = 1;
                this.comboBoxHashAlg.Enabled = true;
                this.labelHashAlgorithm.Enabled = true;

                this.comboBoxCanonicalization.SelectedIndex = 0;
                this.comboBoxCanonicalization.Enabled = true;
                this.labelCanonic.Enabled = true;
            }
        }

        #endregion

        #region Windows Code

        /// <summary>
        /// Releases the designer component container, then the form's own resources through the
        /// base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places every control. Several menu items reuse button handlers: Open, sign,
        /// Exit, certificate selection and Register Now. The hash combo has no change handler.
        /// AllowDrop on the form enables the two drag handlers, and the registration controls and
        /// progress bar start hidden until code shows them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.groupBoxPath = new System.Windows.Forms.GroupBox();
            this.comboBoxSignatureAlgorithm = new System.Windows.Forms.ComboBox();
            this.labelSignatureFormat = new System.Windows.Forms.Label();
            this.labelCSample = new System.Windows.Forms.Label();
            this.comboBoxCanonicalization = new System.Windows.Forms.ComboBox();
            this.labelCanonic = new System.Windows.Forms.Label();
            this.comboBoxHashAlg = new System.Windows.Forms.ComboBox();
            this.labelHashAlgorithm = new System.Windows.Forms.Label();
            this.labelDigitallySign = new System.Windows.Forms.Label();
            this.buttonSelectDestination = new System.Windows.Forms.Button();
            this.labelDestination = new System.Windows.Forms.Label();
            this.textBoxDestinationPath = new System.Windows.Forms.TextBox();
            this.radioButtonFolderWithDocuments = new System.Windows.Forms.RadioButton();
            this.labelSource = new System.Windows.Forms.Label();
            this.radioButtonSingleDocument = new System.Windows.Forms.RadioButton();
            this.buttonSelectSource = new System.Windows.Forms.Button();
            this.textBoxSourcePath = new System.Windows.Forms.TextBox();
            this.labelDigitalCertificateInfo = new System.Windows.Forms.Label();
            this.buttonSelectDigitalCertificate = new System.Windows.Forms.Button();
            this.groupBoxDigitalCertificate = new System.Windows.Forms.GroupBox();
            this.buttonApplyDigitalSignature = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applyDigitalSignatureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createDigitalCertificateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.restoreDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarSign = new System.Windows.Forms.ToolStripProgressBar();
            this.linkLabelBuy = new System.Windows.Forms.LinkLabel();
            this.buttonRegister = new System.Windows.Forms.Button();
            this.groupBoxPath.SuspendLayout();
            this.groupBoxDigitalCertificate.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxPath
            // 
            this.groupBoxPath.Controls.Add(this.comboBoxSignatureAlgorithm);
            this.groupBoxPath.Controls.Add(this.labelSignatureFormat);
            this.groupBoxPath.Controls.Add(this.labelCSample);
            this.groupBoxPath.Controls.Add(this.comboBoxCanonicalization);
            this.groupBoxPath.Controls.Add(this.labelCanonic);
            this.groupBoxPath.Controls.Add(this.comboBoxHashAlg);
            this.groupBoxPath.Controls.Add(this.labelHashAlgorithm);
            this.groupBoxPath.Controls.Add(this.labelDigitallySign);
            this.groupBoxPath.Controls.Add(this.buttonSelectDestination);
            this.groupBoxPath.Controls.Add(this.labelDestination);
            this.groupBoxPath.Controls.Add(this.textBoxDestinationPath);
            this.groupBoxPath.Controls.Add(this.radioButtonFolderWithDocuments);
            this.groupBoxPath.Controls.Add(this.labelSource);
            this.groupBoxPath.Controls.Add(this.radioButtonSingleDocument);
            this.groupBoxPath.Controls.Add(this.buttonSelectSource);
            this.groupBoxPath.Controls.Add(this.textBoxSourcePath);
            this.groupBoxPath.Location = new System.Drawing.Point(16, 37);
            this.groupBoxPath.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxPath.Name = "groupBoxPath";
            this.groupBoxPath.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxPath.Size = new System.Drawing.Size(515, 324);
            this.groupBoxPath.TabIndex = 0;
            this.groupBoxPath.TabStop = false;
            // 
            // comboBoxSignatureAlgorithm
            // 
            this.comboBoxSignatureAlgorithm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSignatureAlgorithm.FormattingEnabled = true;
            this.comboBoxSignatureAlgorithm.Items.AddRange(new object[] {
            "XAdES (recommended new standard)",
            "XMLDSig (old standard)"});
            this.comboBoxSignatureAlgorithm.Location = new System.Drawing.Point(149, 196);
            this.comboBoxSignatureAlgorithm.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxSignatureAlgorithm.Name = "comboBoxSignatureAlgorithm";
            this.comboBoxSignatureAlgorithm.Size = new System.Drawing.Size(351, 24);
            this.comboBoxSignatureAlgorithm.TabIndex = 17;
            this.comboBoxSignatureAlgorithm.SelectedIndexChanged += new System.EventHandler(this.comboBoxSignatureAlgorithm_SelectedIndexChanged);
            // 
            // labelSignatureFormat
            // 
            this.labelSignatureFormat.AutoSize = true;
            this.labelSignatureFormat.Location = new System.Drawing.Point(20, 200);
            this.labelSignatureFormat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSignatureFormat.Name = "labelSignatureFormat";
            this.labelSignatureFormat.Size = new System.Drawing.Size(121, 17);
            this.labelSignatureFormat.TabIndex = 16;
            this.labelSignatureFormat.Text = "Signature Format:";
            // 
            // labelCSample
            // 
            this.labelCSample.AutoSize = true;
            this.labelCSample.Enabled = false;
            this.labelCSample.Location = new System.Drawing.Point(28, 290);
            this.labelCSample.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCSample.Name = "labelCSample";
            this.labelCSample.Size = new System.Drawing.Size(13, 17);
            this.labelCSample.TabIndex = 15;
            this.labelCSample.Text = "-";
            // 
            // comboBoxCanonicalization
            // 
            this.comboBoxCanonicalization.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCanonicalization.FormattingEnabled = true;
            this.comboBoxCanonicalization.Items.AddRange(new object[] {
            "Default",
            "Default with Comments",
            "Exclusive",
            "Exclusive with Comments"});
            this.comboBoxCanonicalization.Location = new System.Drawing.Point(149, 260);
            this.comboBoxCanonicalization.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxCanonicalization.Name = "comboBoxCanonicalization";
            this.comboBoxCanonicalization.Size = new System.Drawing.Size(351, 24);
            this.comboBoxCanonicalization.TabIndex = 14;
            this.comboBoxCanonicalization.SelectedIndexChanged += new System.EventHandler(this.comboBoxCanonicalization_SelectedIndexChanged);
            // 
            // labelCanonic
            // 
            this.labelCanonic.AutoSize = true;
            this.labelCanonic.Location = new System.Drawing.Point(25, 264);
            this.labelCanonic.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCanonic.Name = "labelCanonic";
            this.labelCanonic.Size = new System.Drawing.Size(115, 17);
            this.labelCanonic.TabIndex = 13;
            this.labelCanonic.Text = "Canonicalization:";
            // 
            // comboBoxHashAlg
            // 
            this.comboBoxHashAlg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHashAlg.FormattingEnabled = true;
            this.comboBoxHashAlg.Items.AddRange(new object[] {
            "SHA1",
            "SHA256",
            "SHA512"});
            this.comboBoxHashAlg.Location = new System.Drawing.Point(149, 228);
            this.comboBoxHashAlg.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxHashAlg.Name = "comboBoxHashAlg";
            this.comboBoxHashAlg.Size = new System.Drawing.Size(351, 24);
            this.comboBoxHashAlg.TabIndex = 12;
            // 
            // labelHashAlgorithm
            // 
            this.labelHashAlgorithm.AutoSize = true;
            this.labelHashAlgorithm.Location = new System.Drawing.Point(33, 232);
            this.labelHashAlgorithm.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHashAlgorithm.Name = "labelHashAlgorithm";
            this.labelHashAlgorithm.Size = new System.Drawing.Size(108, 17);
            this.labelHashAlgorithm.TabIndex = 11;
            this.labelHashAlgorithm.Text = "Hash Algorithm:";
            // 
            // labelDigitallySign
            // 
            this.labelDigitallySign.AutoSize = true;
            this.labelDigitallySign.Location = new System.Drawing.Point(8, 23);
            this.labelDigitallySign.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDigitallySign.Name = "labelDigitallySign";
            this.labelDigitallySign.Size = new System.Drawing.Size(91, 17);
            this.labelDigitallySign.TabIndex = 0;
            this.labelDigitallySign.Text = "Digitally sign:";
            // 
            // buttonSelectDestination
            // 
            this.buttonSelectDestination.Location = new System.Drawing.Point(7, 155);
            this.buttonSelectDestination.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSelectDestination.Name = "buttonSelectDestination";
            this.buttonSelectDestination.Size = new System.Drawing.Size(43, 25);
            this.buttonSelectDestination.TabIndex = 9;
            this.buttonSelectDestination.Text = "...";
            this.buttonSelectDestination.UseVisualStyleBackColor = true;
            this.buttonSelectDestination.Click += new System.EventHandler(this.buttonSelectDestination_Click);
            // 
            // labelDestination
            // 
            this.labelDestination.AutoSize = true;
            this.labelDestination.Location = new System.Drawing.Point(8, 134);
            this.labelDestination.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDestination.Name = "labelDestination";
            this.labelDestination.Size = new System.Drawing.Size(83, 17);
            this.labelDestination.TabIndex = 8;
            this.labelDestination.Text = "Destination:";
            // 
            // textBoxDestinationPath
            // 
            this.textBoxDestinationPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDestinationPath.Location = new System.Drawing.Point(57, 155);
            this.textBoxDestinationPath.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDestinationPath.Name = "textBoxDestinationPath";
            this.textBoxDestinationPath.Size = new System.Drawing.Size(443, 23);
            this.textBoxDestinationPath.TabIndex = 10;
            // 
            // radioButtonFolderWithDocuments
            // 
            this.radioButtonFolderWithDocuments.AutoSize = true;
            this.radioButtonFolderWithDocuments.Location = new System.Drawing.Point(213, 48);
            this.radioButtonFolderWithDocuments.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonFolderWithDocuments.Name = "radioButtonFolderWithDocuments";
            this.radioButtonFolderWithDocuments.Size = new System.Drawing.Size(211, 21);
            this.radioButtonFolderWithDocuments.TabIndex = 2;
            this.radioButtonFolderWithDocuments.Text = "A folder with XML documents";
            this.radioButtonFolderWithDocuments.UseVisualStyleBackColor = true;
            // 
            // labelSource
            // 
            this.labelSource.AutoSize = true;
            this.labelSource.Location = new System.Drawing.Point(8, 75);
            this.labelSource.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(57, 17);
            this.labelSource.TabIndex = 3;
            this.labelSource.Text = "Source:";
            // 
            // radioButtonSingleDocument
            // 
            this.radioButtonSingleDocument.AutoSize = true;
            this.radioButtonSingleDocument.Checked = true;
            this.radioButtonSingleDocument.Location = new System.Drawing.Point(12, 48);
            this.radioButtonSingleDocument.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonSingleDocument.Name = "radioButtonSingleDocument";
            this.radioButtonSingleDocument.Size = new System.Drawing.Size(177, 21);
            this.radioButtonSingleDocument.TabIndex = 1;
            this.radioButtonSingleDocument.TabStop = true;
            this.radioButtonSingleDocument.Text = "A single XML document";
            this.radioButtonSingleDocument.UseVisualStyleBackColor = true;
            this.radioButtonSingleDocument.CheckedChanged += new System.EventHandler(this.radioButtonSingleDocument_CheckedChanged);
            // 
            // buttonSelectSource
            // 
            this.buttonSelectSource.Location = new System.Drawing.Point(8, 96);
            this.buttonSelectSource.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSelectSource.Name = "buttonSelectSource";
            this.buttonSelectSource.Size = new System.Drawing.Size(43, 25);
            this.buttonSelectSource.TabIndex = 4;
            this.buttonSelectSource.Text = "...";
            this.buttonSelectSource.UseVisualStyleBackColor = true;
            this.buttonSelectSource.Click += new System.EventHandler(this.buttonSelectSource_Click);
            // 
            // textBoxSourcePath
            // 
            this.textBoxSourcePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSourcePath.Location = new System.Drawing.Point(59, 96);
            this.textBoxSourcePath.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSourcePath.Name = "textBoxSourcePath";
            this.textBoxSourcePath.Size = new System.Drawing.Size(441, 23);
            this.textBoxSourcePath.TabIndex = 5;
            // 
            // labelDigitalCertificateInfo
            // 
            this.labelDigitalCertificateInfo.Location = new System.Drawing.Point(12, 53);
            this.labelDigitalCertificateInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDigitalCertificateInfo.Name = "labelDigitalCertificateInfo";
            this.labelDigitalCertificateInfo.Size = new System.Drawing.Size(489, 81);
            this.labelDigitalCertificateInfo.TabIndex = 2;
            this.labelDigitalCertificateInfo.Text = "Digital certificate is not available. In order to add a signature on your documen" +
                "ts, select a digital certificate.";
            // 
            // buttonSelectDigitalCertificate
            // 
            this.buttonSelectDigitalCertificate.Location = new System.Drawing.Point(16, 17);
            this.buttonSelectDigitalCertificate.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSelectDigitalCertificate.Name = "buttonSelectDigitalCertificate";
            this.buttonSelectDigitalCertificate.Size = new System.Drawing.Size(223, 28);
            this.buttonSelectDigitalCertificate.TabIndex = 0;
            this.buttonSelectDigitalCertificate.Text = "Select the Digital Certificate...";
            this.buttonSelectDigitalCertificate.UseVisualStyleBackColor = true;
            this.buttonSelectDigitalCertificate.Click += new System.EventHandler(this.buttonSelectDigitalCertificate_Click);
            // 
            // groupBoxDigitalCertificate
            // 
            this.groupBoxDigitalCertificate.Controls.Add(this.buttonSelectDigitalCertificate);
            this.groupBoxDigitalCertificate.Controls.Add(this.labelDigitalCertificateInfo);
            this.groupBoxDigitalCertificate.Location = new System.Drawing.Point(16, 369);
            this.groupBoxDigitalCertificate.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxDigitalCertificate.Name = "groupBoxDigitalCertificate";
            this.groupBoxDigitalCertificate.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxDigitalCertificate.Size = new System.Drawing.Size(515, 146);
            this.groupBoxDigitalCertificate.TabIndex = 2;
            this.groupBoxDigitalCertificate.TabStop = false;
            // 
            // buttonApplyDigitalSignature
            // 
            this.buttonApplyDigitalSignature.Location = new System.Drawing.Point(244, 539);
            this.buttonApplyDigitalSignature.Margin = new System.Windows.Forms.Padding(4);
            this.buttonApplyDigitalSignature.Name = "buttonApplyDigitalSignature";
            this.buttonApplyDigitalSignature.Size = new System.Drawing.Size(187, 28);
            this.buttonApplyDigitalSignature.TabIndex = 6;
            this.buttonApplyDigitalSignature.Text = "Apply Digital Signature";
            this.buttonApplyDigitalSignature.UseVisualStyleBackColor = true;
            this.buttonApplyDigitalSignature.Click += new System.EventHandler(this.buttonApplyDigitalSignature_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Location = new System.Drawing.Point(439, 539);
            this.buttonExit.Margin = new System.Windows.Forms.Padding(4);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(79, 28);
            this.buttonExit.TabIndex = 7;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // menuStrip
            // 
            this.menuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.menuStrip.Size = new System.Drawing.Size(543, 28);
            this.menuStrip.TabIndex = 61;
            this.menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.applyDigitalSignatureToolStripMenuItem,
            this.toolStripSeparator,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.loadConfigurationToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(44, 24);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripMenuItem.Image")));
            this.openToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(260, 26);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.buttonSelectSource_Click);
            // 
            // applyDigitalSignatureToolStripMenuItem
            // 
            this.applyDigitalSignatureToolStripMenuItem.Name = "applyDigitalSignatureToolStripMenuItem";
            this.applyDigitalSignatureToolStripMenuItem.Size = new System.Drawing.Size(260, 26);
            this.applyDigitalSignatureToolStripMenuItem.Text = "Apply Digital Signature...";
            this.applyDigitalSignatureToolStripMenuItem.Click += new System.EventHandler(this.buttonApplyDigitalSignature_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(257, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripMenuItem.Image")));
            this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(260, 26);
            this.saveToolStripMenuItem.Text = "Save Configuration";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(260, 26);
            this.saveAsToolStripMenuItem.Text = "&Save Configuration As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // loadConfigurationToolStripMenuItem
            // 
            this.loadConfigurationToolStripMenuItem.Name = "loadConfigurationToolStripMenuItem";
            this.loadConfigurationToolStripMenuItem.Size = new System.Drawing.Size(260, 26);
            this.loadConfigurationToolStripMenuItem.Text = "Load Configuration...";
            this.loadConfigurationToolStripMenuItem.Click += new System.EventHandler(this.loadConfigurationToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(257, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(260, 26);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.customizeToolStripMenuItem,
            this.createDigitalCertificateToolStripMenuItem,
            this.toolStripMenuItem1,
            this.restoreDefaultsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(56, 24);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // customizeToolStripMenuItem
            // 
            this.customizeToolStripMenuItem.Name = "customizeToolStripMenuItem";
            this.customizeToolStripMenuItem.Size = new System.Drawing.Size(346, 26);
            this.customizeToolStripMenuItem.Text = "Select the Digital Certificate...";
            this.customizeToolStripMenuItem.Click += new System.EventHandler(this.buttonSelectDigitalCertificate_Click);
            // 
            // createDigitalCertificateToolStripMenuItem
            // 
            this.createDigitalCertificateToolStripMenuItem.Name = "createDigitalCertificateToolStripMenuItem";
            this.createDigitalCertificateToolStripMenuItem.Size = new System.Drawing.Size(346, 26);
            this.createDigitalCertificateToolStripMenuItem.Text = "Create a self-signed Digital Certificate...";
            this.createDigitalCertificateToolStripMenuItem.Click += new System.EventHandler(this.createDigitalCertificateToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(343, 6);
            // 
            // restoreDefaultsToolStripMenuItem
            // 
            this.restoreDefaultsToolStripMenuItem.Name = "restoreDefaultsToolStripMenuItem";
            this.restoreDefaultsToolStripMenuItem.Size = new System.Drawing.Size(346, 26);
            this.restoreDefaultsToolStripMenuItem.Text = "Restore Defaults";
            this.restoreDefaultsToolStripMenuItem.Click += new System.EventHandler(this.buttonRestoreDefaults_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.registerNowToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(182, 26);
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // registerNowToolStripMenuItem
            // 
            this.registerNowToolStripMenuItem.Name = "registerNowToolStripMenuItem";
            this.registerNowToolStripMenuItem.Size = new System.Drawing.Size(182, 26);
            this.registerNowToolStripMenuItem.Text = "Register Now...";
            this.registerNowToolStripMenuItem.Visible = false;
            this.registerNowToolStripMenuItem.Click += new System.EventHandler(this.buttonRegister_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBarSign});
            this.statusStrip.Location = new System.Drawing.Point(0, 593);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip.Size = new System.Drawing.Size(543, 25);
            this.statusStrip.TabIndex = 8;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(84, 20);
            this.toolStripStatusLabel.Text = "XML Signer";
            // 
            // toolStripProgressBarSign
            // 
            this.toolStripProgressBarSign.Minimum = 1;
            this.toolStripProgressBarSign.Name = "toolStripProgressBarSign";
            this.toolStripProgressBarSign.Size = new System.Drawing.Size(133, 20);
            this.toolStripProgressBarSign.Value = 1;
            this.toolStripProgressBarSign.Visible = false;
            // 
            // linkLabelBuy
            // 
            this.linkLabelBuy.AutoSize = true;
            this.linkLabelBuy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelBuy.Location = new System.Drawing.Point(20, 545);
            this.linkLabelBuy.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLabelBuy.Name = "linkLabelBuy";
            this.linkLabelBuy.Size = new System.Drawing.Size(74, 17);
            this.linkLabelBuy.TabIndex = 4;
            this.linkLabelBuy.TabStop = true;
            this.linkLabelBuy.Text = "Buy Now!";
            this.linkLabelBuy.Visible = false;
            this.linkLabelBuy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelBuy_LinkClicked);
            // 
            // buttonRegister
            // 
            this.buttonRegister.Location = new System.Drawing.Point(104, 539);
            this.buttonRegister.Margin = new System.Windows.Forms.Padding(4);
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.Size = new System.Drawing.Size(124, 28);
            this.buttonRegister.TabIndex = 5;
            this.buttonRegister.Text = "Register Now";
            this.buttonRegister.UseVisualStyleBackColor = true;
            this.buttonRegister.Visible = false;
            this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
            // 
            // FrmMain
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(543, 618);
            this.Controls.Add(this.buttonRegister);
            this.Controls.Add(this.linkLabelBuy);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonApplyDigitalSignature);
            this.Controls.Add(this.groupBoxDigitalCertificate);
            this.Controls.Add(this.groupBoxPath);
            this.Controls.Add(this.menuStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "XML Signer";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.Shown += new System.EventHandler(this.FrmMain_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FrmMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FrmMain_DragEnter);
            this.groupBoxPath.ResumeLayout(false);
            this.groupBoxPath.PerformLayout();
            this.groupBoxDigitalCertificate.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion             
        #endregion
    }
}
