/*
 * Imports a folder of Outlook .MSG files into a chosen PST store, sorting each message into a
 * folder named by its file name. The user picks a folder and a PST file, and the Import button
 * then runs loadPstFile, importMSGFiles and updateProgress in order on the UI thread.
 * importMSGFiles keeps the current destination folder in m_objDestFolder, which getFolderInstance
 * sets as a side effect, and reuses it while consecutive files name the same folder. readMSG opens
 * each file as an OLE compound file and fills the recipient, subject and body fields read by
 * importMSGFiles, mainly for a fallback copy when saving the imported item throws.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using PrinoVex.ExportNotes;
using Redemption;
using PrinoVex.MailMigration;
using STGM = PrinoVex.MailMigration.STGM;

namespace PrinoVex.MailMigration
{
    public class MailImportForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnBrowseFolder;
        private System.Windows.Forms.TextBox txtMsgFolderPath;
        private System.Windows.Forms.Label lblSelectMsgFolder;
        private System.Windows.Forms.Label lblDestPstPath;
        private System.Windows.Forms.TextBox txtDestPstPath;
        private System.Windows.Forms.Button btnSelectPst;
        public System.Windows.Forms.FolderBrowserDialog selectDestMsgFolder;
        private System.Windows.Forms.OpenFileDialog openPSTFileDialog;
        private System.Windows.Forms.Button btnImport;
        private Panel panel1;
        private Button btnCancel;
        private Button btnOk;
        private Label lblMsgFileCnt;
        private Label lblCountOfMsg;
        private ProgressBar prgbarMailImport;
        /// <summary>
        /// Set only by btnBrowseFolder_Click, after it confirms the folder holds at least one .MSG
        /// file; importMSGFiles enumerates it again at import time.
        /// </summary>
        private string m_strMSGFolderPath;
        private string m_strDestPstPath;
        /// <summary>
        /// To, Cc, Bcc, body and subject text written by readMSG and read by importMSGFiles for the
        /// current file; To, Cc and Bcc are cleared before each read.
        /// </summary>
        private string m_strToValue;
        private string m_strCcValue;
        private string m_strBCcValue;
        private string m_strBodyValue;
        private string m_strSubjectValue;
        /// <summary>
        /// Total files found and per-file failures for the current import; updateProgress divides
        /// by the total, and btnImport_Click reports both counts.
        /// </summary>
        private int m_iTotalMsgCount;
        private int m_iFailedMsgCount;
        /// <summary>
        /// Redemption session and opened PST store from loadPstFile; btnImport_Click treats a null
        /// store as a failed open.
        /// </summary>
        private Redemption.RDOSession m_objDstRdoSession;
        private Redemption.RDOPstStore m_objDstRdoPstStr;
        /// <summary>
        /// Cached destination folder for the current file group; getFolderInstance assigns it
        /// during its search, so callers set it to null first to detect a miss.
        /// </summary>
        private Redemption.RDOFolder m_objDestFolder;
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("MainForm class");

        /// <summary>
        /// Returns 0 when the path is an OLE structured storage file; readMSG skips any file for
        /// which it returns anything else.
        /// </summary>
        [DllImport("ole32.dll")]
        private static extern int StgIsStorageFile(
            [MarshalAs(UnmanagedType.LPWStr)] string pwcsName);

        /// <summary>
        /// Opens the compound file root storage; readMSG treats a return of 0 as success and only
        /// then walks the elements.
        /// </summary>
        [DllImport("ole32.dll")]
        private static extern int StgOpenStorage(
            [MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgPriority,
            STGM grfMode, IntPtr snbExclude, uint reserved, out IStorage ppstgOpen);

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed dispose passes release the designer container; the base call runs in
            // both cases.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailImportForm));
            this.btnBrowseFolder = new System.Windows.Forms.Button();
            this.txtMsgFolderPath = new System.Windows.Forms.TextBox();
            this.lblSelectMsgFolder = new System.Windows.Forms.Label();
            this.lblDestPstPath = new System.Windows.Forms.Label();
            this.txtDestPstPath = new System.Windows.Forms.TextBox();
            this.btnSelectPst = new System.Windows.Forms.Button();
            this.selectDestMsgFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.openPSTFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.btnImport = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblMsgFileCnt = new System.Windows.Forms.Label();
            this.lblCountOfMsg = new System.Windows.Forms.Label();
            this.prgbarMailImport = new System.Windows.Forms.ProgressBar();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBrowseFolder
            // 
            this.btnBrowseFolder.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnBrowseFolder.BackColor = System.Drawing.Color.White;
            this.btnBrowseFolder.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnBrowseFolder.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnBrowseFolder.Location = new System.Drawing.Point(501, 34);
            this.btnBrowseFolder.Name = "btnBrowseFolder";
            this.btnBrowseFolder.Size = new System.Drawing.Size(106, 26);
            this.btnBrowseFolder.TabIndex = 6;
            this.btnBrowseFolder.Text = "Browse";
            this.btnBrowseFolder.UseVisualStyleBackColor = false;
            this.btnBrowseFolder.Click += new System.EventHandler(this.btnBrowseFolder_Click);
            // 
            // txtMsgFolderPath
            // 
            this.txtMsgFolderPath.BackColor = System.Drawing.Color.White;
            this.txtMsgFolderPath.Location = new System.Drawing.Point(14, 37);
            this.txtMsgFolderPath.Name = "txtMsgFolderPath";
            this.txtMsgFolderPath.ReadOnly = true;
            this.txtMsgFolderPath.Size = new System.Drawing.Size(478, 21);
            this.txtMsgFolderPath.TabIndex = 7;
            // 
            // lblSelectMsgFolder
            // 
            this.lblSelectMsgFolder.AutoSize = true;
            this.lblSelectMsgFolder.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectMsgFolder.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSelectMsgFolder.Location = new System.Drawing.Point(11, 21);
            this.lblSelectMsgFolder.Name = "lblSelectMsgFolder";
            this.lblSelectMsgFolder.Size = new System.Drawing.Size(166, 13);
            this.lblSelectMsgFolder.TabIndex = 8;
            this.lblSelectMsgFolder.Text = "Select .MSG folder Path :";
            // 
            // lblDestPstPath
            // 
            this.lblDestPstPath.AutoSize = true;
            this.lblDestPstPath.BackColor = System.Drawing.Color.Transparent;
            this.lblDestPstPath.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblDestPstPath.Location = new System.Drawing.Point(12, 85);
            this.lblDestPstPath.Name = "lblDestPstPath";
            this.lblDestPstPath.Size = new System.Drawing.Size(111, 13);
            this.lblDestPstPath.TabIndex = 11;
            this.lblDestPstPath.Text = "Select PST File :";
            // 
            // txtDestPstPath
            // 
            this.txtDestPstPath.BackColor = System.Drawing.Color.White;
            this.txtDestPstPath.Location = new System.Drawing.Point(15, 101);
            this.txtDestPstPath.Name = "txtDestPstPath";
            this.txtDestPstPath.ReadOnly = true;
            this.txtDestPstPath.Size = new System.Drawing.Size(478, 21);
            this.txtDestPstPath.TabIndex = 10;
            // 
            // btnSelectPst
            // 
            this.btnSelectPst.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnSelectPst.BackColor = System.Drawing.Color.White;
            this.btnSelectPst.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnSelectPst.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnSelectPst.Location = new System.Drawing.Point(502, 97);
            this.btnSelectPst.Name = "btnSelectPst";
            this.btnSelectPst.Size = new System.Drawing.Size(106, 26);
            this.btnSelectPst.TabIndex = 9;
            this.btnSelectPst.Text = "Select";
            this.btnSelectPst.UseVisualStyleBackColor = false;
            this.btnSelectPst.Click += new System.EventHandler(this.btnSelectPst_Click);
            // 
            // openPSTFileDialog
            // 
            this.openPSTFileDialog.FileName = "openFileDialog1";
            // 
            // btnImport
            // 
            this.btnImport.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnImport.BackColor = System.Drawing.Color.White;
            this.btnImport.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnImport.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnImport.Location = new System.Drawing.Point(181, 16);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(106, 26);
            this.btnImport.TabIndex = 12;
            this.btnImport.Text = "Import >";
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = global::PrinoVex.ExportNotes.Properties.Resources.back3;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnImport);
            this.panel1.Location = new System.Drawing.Point(0, 197);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(622, 52);
            this.panel1.TabIndex = 13;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.BackColor = System.Drawing.Color.White;
            this.btnOk.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnOk.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnOk.Location = new System.Drawing.Point(181, 16);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(106, 26);
            this.btnOk.TabIndex = 14;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(293, 16);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(106, 26);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblMsgFileCnt
            // 
            this.lblMsgFileCnt.AutoSize = true;
            this.lblMsgFileCnt.BackColor = System.Drawing.Color.Transparent;
            this.lblMsgFileCnt.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblMsgFileCnt.Location = new System.Drawing.Point(12, 149);
            this.lblMsgFileCnt.Name = "lblMsgFileCnt";
            this.lblMsgFileCnt.Size = new System.Drawing.Size(111, 13);
            this.lblMsgFileCnt.TabIndex = 14;
            this.lblMsgFileCnt.Text = "MSG File Count :";
            // 
            // lblCountOfMsg
            // 
            this.lblCountOfMsg.AutoSize = true;
            this.lblCountOfMsg.BackColor = System.Drawing.Color.Transparent;
            this.lblCountOfMsg.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCountOfMsg.Location = new System.Drawing.Point(129, 149);
            this.lblCountOfMsg.Name = "lblCountOfMsg";
            this.lblCountOfMsg.Size = new System.Drawing.Size(14, 13);
            this.lblCountOfMsg.TabIndex = 15;
            this.lblCountOfMsg.Text = "1";
            // 
            // prgbarMailImport
            // 
            this.prgbarMailImport.Location = new System.Drawing.Point(15, 164);
            this.prgbarMailImport.Name = "prgbarMailImport";
            this.prgbarMailImport.Size = new System.Drawing.Size(592, 17);
            this.prgbarMailImport.TabIndex = 16;
            // 
            // MailImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::PrinoVex.ExportNotes.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(619, 250);
            this.Controls.Add(this.prgbarMailImport);
            this.Controls.Add(this.lblCountOfMsg);
            this.Controls.Add(this.lblMsgFileCnt);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblDestPstPath);
            this.Controls.Add(this.txtDestPstPath);
            this.Controls.Add(this.btnSelectPst);
            this.Controls.Add(this.lblSelectMsgFolder);
            this.Controls.Add(this.txtMsgFolderPath);
            this.Controls.Add(this.btnBrowseFolder);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MailImportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrinoVex Mail Import";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.MailImportForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Fields start empty so the first file in an import always triggers a folder search, and
        /// the log4net configuration is loaded once when the form is created.
        /// </summary>
        public MailImportForm()
        {
            components = null;
            m_strMSGFolderPath = null;
            m_strDestPstPath = null;
            m_strToValue = "";
            m_strCcValue = "";
            m_strBCcValue = "";
            m_strBodyValue = "";
            m_strSubjectValue = "";
            m_iTotalMsgCount = 0;
            m_objDstRdoSession = null;
            m_objDstRdoPstStr = null;
            m_objDestFolder = null;
            // Builds the controls before the Load handler runs, which then hides the progress
            // controls and the OK button.
            InitializeComponent();
            log4net.Config.XmlConfigurator.Configure();
        }

        private void btnBrowseFolder_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Cancel leaves the previously chosen folder and text box unchanged.
                if (selectDestMsgFolder.ShowDialog() == DialogResult.Cancel)
                { return; }
                // The pattern is matched by the file system, so on Windows it is case-insensitive
                // and also matches files named with a lowercase .msg extension.
                string[] strFileName = System.IO.Directory.GetFiles(selectDestMsgFolder.SelectedPath, @"*.MSG");
                int iFileCount = strFileName.Length;
                // An empty folder is rejected here, so m_strMSGFolderPath only ever holds a folder
                // that had at least one .MSG file when chosen.
                if (iFileCount == 0)
                {
                    System.Windows.Forms.MessageBox.Show("The selected folder does not contain .MSG file(s).", "SysTool Mail Migration 2010", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                m_strMSGFolderPath = selectDestMsgFolder.SelectedPath.ToString();
                txtMsgFolderPath.Text = m_strMSGFolderPath;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> btnBrowseFolder_Click() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs the import loop for every .MSG file; failures inside one file are counted and
        /// logged so the loop continues, and progress is updated after every file whether it
        /// succeeded or not.
        /// </summary>
        private void importMSGFiles()
        {
            try
            {
                // The file list is read again here rather than reused from the browse step, so
                // files added or removed since then are reflected in the counts.
                string[] strFileName = System.IO.Directory.GetFiles(m_strMSGFolderPath, @"*.MSG");
                m_iTotalMsgCount = strFileName.Length;
                m_iFailedMsgCount = 0;
                for (int i = 0; i < strFileName.Length; i++)
                {
                    try
                    {
                        string strFile = strFileName[i].ToString();
                        string filename = Path.GetFileName(strFile);
                        // The text before the first underscore names the destination folder:
                        // "Projects_0042.msg" goes to "Projects", while a name with no underscore
                        // such as "note.msg" uses the whole name "note.msg".
                        string[] strFilearray = filename.Split('_');
                        string strFolderToSearch = strFilearray[0];
                        string strFolderPath = "\\" + strFolderToSearch;
                        // A fresh search through the store's top-of-information folder runs for
                        // the first file, and again whenever the cached folder's name differs from
                        // the wanted one by an exact, case-sensitive comparison.
                        if (m_objDestFolder == null)
                        {
                            getFolderInstance(((Redemption.IRDOPstStore)m_objDstRdoPstStr).IPMRootFolder, strFolderToSearch, strFolderPath);
                        }
                        else
                        {
                            if (((Redemption.IRDOFolder)m_objDestFolder).Name != strFolderToSearch)
                            {
                                // Cleared before searching because getFolderInstance only assigns
                                // on a match, so a null afterwards means no folder of that name
                                // exists.
                                m_objDestFolder = null;
                                getFolderInstance(((Redemption.IRDOPstStore)m_objDstRdoPstStr).IPMRootFolder, strFolderToSearch, strFolderPath);
                            }
                        }
                        // When no folder matched, a new mail folder with that name is created
                        // directly under the root folder and cached for following files.
                        if (m_objDestFolder == null)
                        {
                            m_objDestFolder = ((Redemption.IRDOFolders)((Redemption.IRDOFolder)((Redemption.IRDOPstStore)m_objDstRdoPstStr).IPMRootFolder).Folders).Add(strFolderToSearch, (int)Redemption.rdoDefaultFolders.olFolderInbox);
                        }
                        // Recipient fields are cleared so values from the previous file do not
                        // carry over when readMSG finds no matching stream.
                        m_strToValue = "";
                        m_strCcValue = "";
                        m_strBCcValue = "";

                        readMSG(strFile);
                        // Comma separators become semicolons before the values are set on the
                        // item, so "Ann, Bob" is stored as "Ann; Bob".
                        m_strToValue = m_strToValue.Replace(",", ";");
                        m_strCcValue = m_strCcValue.Replace(",", ";");
                        m_strBCcValue = m_strBCcValue.Replace(",", ";");
                        Redemption.RDOMail objMail = null;
                        Redemption.RDOItems objRdoItems = null;

                        // A new item of the folder's default type is created, then the .MSG
                        // content is imported into it, after which To and CC are overwritten with
                        // the values read by readMSG.
                        objRdoItems = ((Redemption.IRDOFolder)m_objDestFolder).Items;
                        objMail = ((Redemption.IRDOItems)objRdoItems).Add(((Redemption.IRDOFolder)m_objDestFolder).DefaultItemType);

                        ((Redemption.IRDOMail)objMail).Import(strFileName[i].ToString(), (int)Redemption.rdoSaveAsType.olMSG);
                        ((Redemption.IRDOMail)objMail).To = m_strToValue;
                        ((Redemption.IRDOMail)objMail).CC = m_strCcValue;

                        // If saving the imported item throws, a second item is built from the
                        // stream values read by readMSG and the imported item's attachments, and
                        // that item is saved instead.
                        try
                        {
                            ((Redemption.IRDOMail)objMail).Save();
                        }
                        catch (Exception ex)
                        {
                            Redemption.RDOMail objAttachedMail = null;
                            objAttachedMail = ((Redemption.IRDOItems)objRdoItems).Add(((Redemption.IRDOFolder)m_objDestFolder).DefaultItemType);
                            ((Redemption.IRDOMail)objAttachedMail).To = m_strToValue;
                            ((Redemption.IRDOMail)objAttachedMail).CC = m_strCcValue;
                            ((Redemption.IRDOMail)objAttachedMail).Subject = m_strSubjectValue;
                            ((Redemption.IRDOMail)objAttachedMail).Body = m_strBodyValue;
                            // Attachments are copied by value with a 1-based position that rises
                            // by one for each attachment, so three attachments get positions 1, 2
                            // and 3.
                            Redemption.RDOAttachments objAttachments = ((Redemption.IRDOMail)objAttachedMail).Attachments;
                            int iIndex = 0;
                            foreach (Redemption.RDOAttachment objAttach in ((Redemption.IRDOAttachments)((Redemption.IRDOMail)objMail).Attachments))
                            {
                                iIndex++;
                                ((Redemption.IRDOAttachments)objAttachments).Add(objAttach,(int)Redemption.rdoAttachmentType.olByValue,iIndex,"");
                            }
                            ((Redemption.IRDOMail)objAttachedMail).Save();
                        }                        
                    }
                    catch (Exception ex)
                    {
                        // Any exception for one file, including from the fallback save, counts as
                        // a failure without stopping the loop.
                        m_iFailedMsgCount++;
                        m_objLogFile.Error("MailImportForm Class -> importMSGFiles() [ForLoop] :: " + ex.Message);
                        m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                    }
                    // Called with the 1-based number of files processed so far, so the label and
                    // bar reach the total after the last file.
                    updateProgress((i + 1));
                }                
            }
            catch (Exception ex)
            {
                // Reached when the folder cannot be enumerated; the failure count then stays zero
                // and the user is shown the success message.
                m_objLogFile.Error("MailImportForm Class -> importMSGFiles() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }            
        }

        private void btnSelectPst_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The filter limits the dialog to .pst files; Cancel keeps any earlier choice.
                openPSTFileDialog.Filter = "PST files .pst|*.pst";
                if (openPSTFileDialog.ShowDialog(this) == DialogResult.Cancel) return;
                txtDestPstPath.Text = openPSTFileDialog.FileName.ToString();
                m_strDestPstPath = txtDestPstPath.Text;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> btnSelectPst_Click() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Opens the selected PST through a new Redemption session, first by a direct PST logon
        /// and, if that throws, by logging on to the session and adding the file as a store.
        /// </summary>
        private void loadPstFile()
        {
            try
            {
                m_objDstRdoSession = new Redemption.RDOSessionClass();
                try
                {
                    m_objDstRdoPstStr = ((Redemption.IRDOSession)m_objDstRdoSession).LogonPstStore(m_strDestPstPath, 1, null, null, null);
                }
                catch
                {
                    ((Redemption.IRDOSession)m_objDstRdoSession).Logon(null, null, null, null, null, null);
                    // If this second attempt also throws, the outer handler logs it and the store
                    // stays as it was, which btnImport_Click checks for null.
                    m_objDstRdoPstStr = ((Redemption.iRDOStores)((Redemption.IRDOSession)m_objDstRdoSession).Stores).AddPSTStore(m_strDestPstPath, 2, "");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> loadPstFile() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void btnImport_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Both paths are checked through their read-only text boxes, which only the browse
                // and select handlers fill.
                if (txtMsgFolderPath.Text == "")
                {
                    System.Windows.Forms.MessageBox.Show("Please select the folder having .MSG file(s).", "PrinoVex Mail Migration 2010", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (txtDestPstPath.Text == "")
                {
                    System.Windows.Forms.MessageBox.Show("Please select the MS Outlook (.pst) file to import the .MSG file(s).", "PrinoVex Mail Migration 2010", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Import is disabled before the long synchronous run so another click cannot start
                // a second import while DoEvents processes messages.
                btnImport.Enabled = false;
                makeControlsVisible();
                loadPstFile();
                // Stops here when loadPstFile could not open the PST, re-enabling Import so the
                // user can choose another file.
                if (m_objDstRdoPstStr == null)
                {
                    System.Windows.Forms.MessageBox.Show("The selected MS Outlook (.pst) file could not be opened.", "PrinoVex Mail Migration 2010", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnImport.Enabled = true;
                    return;
                }
                importMSGFiles();
                // For example, 2 failures out of 10 files gives the message "2 of 10 file(s) could
                // not be imported."
                if (m_iFailedMsgCount > 0)
                    System.Windows.Forms.MessageBox.Show(m_iFailedMsgCount.ToString() + " of " + m_iTotalMsgCount.ToString() + " file(s) could not be imported.", "PrinoVex Mail Migration 2010", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    System.Windows.Forms.MessageBox.Show("File(s) imported successfully.", "PrinoVex Mail Migration 2010", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // OK and Import share the same position in the button panel, so this swaps the
                // visible button, and Cancel is disabled once an import has finished.
                btnImport.Visible = false;
                btnOk.Visible = true;
                btnCancel.Enabled = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> btnImport_Click() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Closes the form without releasing the Redemption session.
            this.Close();
        }

        /// <summary>
        /// Walks the top-level elements of a .MSG compound file and fills the Cc, To, Subject and
        /// Body fields from specific named streams; files that are not structured storage, or that
        /// fail to open, are left unread with no exception.
        /// </summary>
        private void readMSG(string p_strMsgPath)
        {
            try
            {
                if (StgIsStorageFile(p_strMsgPath) == 0)
                {
                    IStorage objStorage = null;
                    // Opened in exclusive share mode, so another process holding the file open
                    // makes the call return non-zero and the file is skipped.
                    if (StgOpenStorage(p_strMsgPath, null, STGM.SHARE_EXCLUSIVE, System.IntPtr.Zero, 0, out objStorage) == 0)
                    {
                        System.Runtime.InteropServices.ComTypes.STATSTG objStreamProp;
                        objStorage.Stat(out objStreamProp, 0);
                        IEnumSTATSTG objOStatEnum = null;
                        objStorage.EnumElements(0, System.IntPtr.Zero, 0, out objOStatEnum);
                        // A one-element buffer is reused for every Next call, and each returned
                        // element is copied out of slot 0.
                        System.Runtime.InteropServices.ComTypes.STATSTG[] OStatArray = new System.Runtime.InteropServices.ComTypes.STATSTG[] { objStreamProp };
                        uint iFetched = 0;
                        // Next returns 0 while an element was returned and 1 once the enumeration
                        // is exhausted; the loop below runs until it sees 1.
                        uint iReturn = objOStatEnum.Next(1, OStatArray, out iFetched);
                        objStreamProp = OStatArray[0];
                        if (iReturn == 0)
                        {
                            while (iReturn != 1)
                            {
                                string strName = objStreamProp.pwcsName;
                                bool bFlag = false;
                                // Only elements whose names appear in this list are opened; all
                                // others are passed over.
                                if (strName == "__substg1.0_1000001E" || strName == "__substg1.0_0E03001E" || strName == "__substg1.0_0E04001E" || strName == "__substg1.0_0E1D001E" || 
                                    strName == "__substg1.0_1000001E" || strName == "__substg1.0_1013001E")
                                {
                                    bFlag = true;
                                }
                                if (bFlag)
                                {
                                    // STATSTG type 1 is a storage and type 2 is a stream,
                                    // following the structured storage element types.
                                    switch (objStreamProp.type)
                                    {
                                        case 1:
                                            // A matching sub-storage is opened and released again
                                            // without being read.
                                            IStorage objRetStorage = null;
                                            objStorage.OpenStorage(
                                                    objStreamProp.pwcsName,
                                                    null,
                                                    (uint)STGM.SHARE_EXCLUSIVE,
                                                    System.IntPtr.Zero,
                                                    Convert.ToUInt32(0),
                                                    out objRetStorage
                                                );
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objRetStorage);
                                            break;
                                        case 2:
                                            System.Runtime.InteropServices.ComTypes.IStream objStream;
                                            objStorage.OpenStream(objStreamProp.pwcsName, System.IntPtr.Zero, (uint)STGM.SHARE_EXCLUSIVE, 0, out objStream);
                                            // The whole stream is read into a buffer sized from
                                            // the element's reported size and decoded as ASCII,
                                            // one character per byte.
                                            byte[] bytArr = new byte[objStreamProp.cbSize];
                                            objStream.Read(bytArr, bytArr.Length, System.IntPtr.Zero);
                                            switch (strName)
                                            {
                                                case "__substg1.0_0E03001E":
                                                    m_strCcValue = System.Text.Encoding.ASCII.GetString(bytArr);
                                                    break;
                                                case "__substg1.0_0E04001E":
                                                    m_strToValue = System.Text.Encoding.ASCII.GetString(bytArr);
                                                    break;
                                                case "__substg1.0_0E1D001E":
                                                    m_strSubjectValue = System.Text.Encoding.ASCII.GetString(bytArr);
                                                    break;
                                                case "__substg1.0_1000001E":
                                                    m_strBodyValue = System.Text.Encoding.ASCII.GetString(bytArr);
                                                    break;
                                            }
                                            // Each stream and the enumerator and root storage are
                                            // released explicitly so the exclusive file handle is
                                            // not held until garbage collection.
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objStream);
                                            break;
                                    }
                                }
                                // Advances the enumerator; a result of 1 ends the while loop
                                // without copying, so the last element is not processed twice.
                                if (((iReturn = objOStatEnum.Next(1, OStatArray, out iFetched)) != 1))
                                {
                                    objStreamProp = (System.Runtime.InteropServices.ComTypes.STATSTG)OStatArray[0];
                                }
                            }
                        }
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objOStatEnum);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objStorage);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> readMSG() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Depth-first search below p_objFolder for a subfolder whose name matches
        /// f_strFolderToSearch ignoring case, storing a match in m_objDestFolder; nothing is
        /// returned and nothing is assigned when no folder matches.
        /// </summary>
        public void getFolderInstance(Redemption.RDOFolder p_objFolder, string f_strFolderToSearch, string f_strFolderPath)
        {
            try
            {
                int icount = ((Redemption.IRDOFolders)((Redemption.IRDOFolder)p_objFolder).Folders).Count;

                // Redemption folder collections are indexed from 1, so the loop runs from 1
                // through Count inclusive.
                for (int i = 1; i <= icount; i++)
                {
                    Redemption.RDOFolder2 objfolder2 = (Redemption.RDOFolder2)((Redemption.IRDOFolders)((Redemption.IRDOFolder)p_objFolder).Folders)[i];

                    string strFolderPath = ((Redemption.IRDOFolder2)objfolder2).FolderPath;
                    strFolderPath = strFolderPath.Replace(((Redemption.IRDOPstStore)m_objDstRdoPstStr).Name, "");

                    if (((Redemption.IRDOFolder2)objfolder2).Name.Equals(f_strFolderToSearch, StringComparison.OrdinalIgnoreCase))
                    {
                        m_objDestFolder = (Redemption.RDOFolder)objfolder2;
                        // This break ends only the loop at the current level; a caller higher in
                        // the recursion keeps looping over its remaining siblings.
                        break;
                    }
                    else
                    {
                        // Only folders that have children are searched recursively, which avoids
                        // the call for leaf folders.
                        if (((Redemption.IRDOFolders)((Redemption.IRDOFolder2)objfolder2).Folders).Count > 0)
                        {
                            getFolderInstance((Redemption.RDOFolder)objfolder2, f_strFolderToSearch, f_strFolderPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error at any level is logged and ends only that level's search, leaving
                // m_objDestFolder as it was.
                m_objLogFile.Error("MailImportForm Class -> getFolderInstance() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows the running file count and sets the bar to the whole-number percentage of files
        /// processed, pumping window messages so the form repaints during the synchronous import.
        /// </summary>
        private void updateProgress(int p_iMsgCount)
        {
            float fltProcessPercent = 0.0F;
            int iProcessPercent = 0;
            try
            {
                System.Windows.Forms.Application.DoEvents();
                lblCountOfMsg.Text = p_iMsgCount.ToString();
                System.Windows.Forms.Application.DoEvents();

                // For example, file 3 of 8 gives 0.375, then 37.5, truncated to 37 for the bar.
                fltProcessPercent = (float)p_iMsgCount / (float)m_iTotalMsgCount;
                fltProcessPercent = fltProcessPercent * 100;
                iProcessPercent = (int)fltProcessPercent;
                // Values above 100 are capped at 100, matching the progress bar's default maximum
                // of 100.
                if (iProcessPercent <= 100)
                {
                    prgbarMailImport.Value = iProcessPercent;
                }
                else if (iProcessPercent > 100)
                {
                    prgbarMailImport.Value = 100;
                }
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> updateProgress() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets the starting state: progress label, count and bar hidden, Import shown and OK
        /// hidden until an import completes.
        /// </summary>
        private void MailImportForm_Load(object sender, EventArgs e)
        {
            try
            {
                lblMsgFileCnt.Visible = false;
                lblCountOfMsg.Visible = false;
                prgbarMailImport.Visible = false;
                btnOk.Visible = false;
                btnImport.Visible = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> MailImportForm_Load() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reveals the progress controls hidden at load, just before the PST is opened.
        /// </summary>
        private void makeControlsVisible()
        {
            try
            {
                lblMsgFileCnt.Visible = true;
                lblCountOfMsg.Visible = true;
                prgbarMailImport.Visible = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MailImportForm Class -> makeControlsVisible() :: " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Closes the form after a finished import, like Cancel, which is disabled by then.
            this.Close();
        }
    }
}
