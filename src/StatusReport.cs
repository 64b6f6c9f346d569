/*
 * Runs a mailbox migration on a background thread and shows its progress in two grids. One
 * constructor reads Migration.xml into a list of ThreadData, one per NSF element, and adds a
 * matching row to grdvwCurrent. The other takes a list of Domino server mailboxes and adds a row
 * for each. When the form is first shown, StatusReport_Shown starts a worker running runMigration
 * or runDominoMigration, depending on whether a mailbox list was given. Each converts its entries
 * one after another into PST files or Exchange mailboxes, as m_strOptionSelected says, then
 * marshals back to the UI thread to enable OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Step 4: runs the migration of every NSF file of Migration.xml and shows its progress:
    /// grdvwCurrent holds the NSF files in work, grdvwComplete the finished ones.
    /// </summary>
    public class StatusReport : Form
    {
        #region Local Variables
        /// <summary>
        /// Static, so every instance of the form writes through the same logger named
        /// "StatusReport".
        /// </summary>
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("StatusReport");
        private string m_strOptionSelected;
        private SerializeFilterObject m_objFilterState;
        private ExportFilterOptions m_objExportFilter;
        private ExchangeInfoClass m_objExchInfo;
        private bool m_bIsUnicode, m_bInlineImages, m_bAllDocuments, m_bInternetHeaders;
        /// <summary>
        /// Filled in manifest order by readMigrationXmlFile and walked in that same order by
        /// runMigration on a single worker thread.
        /// </summary>
        internal List<ThreadData> m_lstThreadData = new List<ThreadData>();
        private Thread m_objConversionThread;

        internal DataGridView grdvwCurrent;
        internal DataGridView grdvwComplete;
        internal DataGridView dataGridView1;
        /// <summary>
        /// Stays disabled until enableOk runs after the last entry has been processed.
        /// </summary>
        internal Button btnOk;
        private Label lblCurrent, lblComplete;
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the options before InitializeComponent, because InitializeComponent reads
        /// m_strOptionSelected to choose the columns of grdvwComplete.
        /// </summary>
        internal StatusReport(string p_strOptionSelected, SerializeFilterObject p_objFilterState, ExportFilterOptions p_objExportFilter,
            ExchangeInfoClass p_objExchInfo, bool p_bIsUnicode, bool p_bInlineImages, bool p_bAllDocuments, bool p_bInternetHeaders)
        {
            m_strOptionSelected = p_strOptionSelected;
            m_objFilterState = p_objFilterState;
            m_objExportFilter = p_objExportFilter;
            m_objExchInfo = p_objExchInfo;
            m_bIsUnicode = p_bIsUnicode;
            m_bInlineImages = p_bInlineImages;
            m_bAllDocuments = p_bAllDocuments;
            m_bInternetHeaders = p_bInternetHeaders;
            // Must come before readMigrationXmlFile, which adds rows to grdvwCurrent and would hit
            // a null grid otherwise.
            InitializeComponent();
            readMigrationXmlFile();
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = new Font("Verdana", 8.25f);
            this.ClientSize = new Size(800, 470);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "StatusReport";
            this.Text = MessageClass.strAppTitle + " - Status Report";
            this.lblCurrent = new Label();
            this.lblCurrent.AutoSize = true;
            this.lblCurrent.Location = new Point(10, 10);
            this.lblCurrent.Text = "NSF files in progress";
            this.lblComplete = new Label();
            this.lblComplete.AutoSize = true;
            this.lblComplete.Location = new Point(10, 200);
            this.lblComplete.Text = "Completed NSF files";
            this.grdvwCurrent = newGrid(30, "Name", "Mails", "Contacts", "Calendar", "Tasks", "Journal");
            if (m_strOptionSelected == "NsfToExchange")
                this.grdvwComplete = newGrid(220, "Name", "Mails", "Contacts", "Calendar", "Tasks", "Journal");
            else
                this.grdvwComplete = newGrid(220, "Name", "Mails", "Contacts", "Calendar", "Tasks", "Journal", "Size", "Time");
            this.dataGridView1 = new DataGridView();
            this.dataGridView1.Visible = false;
            this.btnOk = new Button();
            this.btnOk.Enabled = false;
            this.btnOk.Location = new Point(705, 435);
            this.btnOk.Size = new Size(85, 25);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.Controls.Add(this.lblCurrent);
            this.Controls.Add(this.grdvwCurrent);
            this.Controls.Add(this.lblComplete);
            this.Controls.Add(this.grdvwComplete);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.btnOk);
            this.Shown += new EventHandler(this.StatusReport_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Builds a read-only grid 780x160 at x=10 and the given y, with one column per name, using
        /// the name both as key and header.
        /// </summary>
        private DataGridView newGrid(int p_iY, params string[] p_arrColumns)
        {
            DataGridView objGrid = new DataGridView();
            // With no blank new-user row, Rows.Count equals the rows the code added, so row index
            // N matches the entry with ThreadIndex N+1.
            objGrid.AllowUserToAddRows = false;
            objGrid.ReadOnly = true;
            objGrid.RowHeadersVisible = false;
            objGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            objGrid.Location = new Point(10, p_iY);
            objGrid.Size = new Size(780, 160);
            foreach (string strColumn in p_arrColumns)
                objGrid.Columns.Add(strColumn, strColumn);
            return objGrid;
        }
        #endregion

        #region Migration
        //-----------------------------------------------------------------
        // Method Name : readMigrationXmlFile()
        // Description : one ThreadData and one row of grdvwCurrent for each NSF
        //               of the Migration.xml that BulkMigrationUsrCntrl writes
        //-----------------------------------------------------------------
        private void readMigrationXmlFile()
        {
            XmlDocument objManifest = new XmlDocument();
            // Migration.xml is looked up next to the executable. If it is missing or malformed,
            // XmlDocument.Load throws and the exception leaves the constructor.
            objManifest.Load(Path.Combine(Application.StartupPath, "Migration.xml"));
            // Only NSF elements directly under the root Migrator element are taken.
            foreach (XmlElement objNsfElement in objManifest.SelectNodes("/Migrator/NSF"))
            {
                ThreadData objThreadData = new ThreadData();
                objThreadData.NSFPath = objNsfElement.GetAttribute("Path");
                objThreadData.MailboxName = objNsfElement.GetAttribute("ExchangeMailbox");
                // Every NSF file gets the same Domino password from the filter state.
                objThreadData.NSFPassword = m_objFilterState.strDominoPassword;
                // One-based and taken before the Add below, so the first NSF gets 1, the second 2,
                // and so on.
                objThreadData.ThreadIndex = m_lstThreadData.Count + 1;
                objThreadData.DestFileType = m_strOptionSelected;
                if (m_strOptionSelected == "NsfToPst")
                {
                    // The PST is named after the NSF file in the destination folder, e.g.
                    // C:\Mail\sales.nsf with destination D:\Out gives D:\Out\sales.pst.
                    objThreadData.PstPath = Path.Combine(m_objFilterState.strDestinationPath, Path.GetFileNameWithoutExtension(objThreadData.NSFPath) + ".pst");
                    // PST mode labels the row with the NSF base name, Exchange mode with the
                    // target mailbox. Both start with zero counts.
                    grdvwCurrent.Rows.Add(Path.GetFileNameWithoutExtension(objThreadData.NSFPath), "0", "0", "0", "0", "0");
                }
                else
                    grdvwCurrent.Rows.Add(objThreadData.MailboxName, "0", "0", "0", "0", "0");
                m_lstThreadData.Add(objThreadData);
            }
        }

        private void StatusReport_Shown(object sender, EventArgs e)
        {
            // The second constructor is the only place that sets m_arrMailbox, so null means the
            // Migration.xml path. Starting here rather than in a constructor means the window
            // handle exists before the worker calls Invoke.
            m_objConversionThread = new Thread(m_arrMailbox == null ? new ThreadStart(this.runMigration) : new ThreadStart(this.runDominoMigration));
            // A background thread does not keep the process alive if the application exits while a
            // migration is still running.
            m_objConversionThread.IsBackground = true;
            m_objConversionThread.Start();
        }

        //-----------------------------------------------------------------
        // Method Name : runMigration()
        // Description : migrates the NSF files one after the other, then enables OK
        //-----------------------------------------------------------------
        internal void runMigration()
        {
            BulkNSFManager objBulkNsfManager = new BulkNSFManager();
            foreach (ThreadData objThreadData in m_lstThreadData)
            {
                try
                {
                    // The catch sits inside the loop, so a failing NSF is logged with its path and
                    // the remaining files are still migrated.
                    migrateNsf(objBulkNsfManager, objThreadData);
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("StatusReport class -> runMigration() : " + objThreadData.NSFPath + " : " + ex.Message + ex.StackTrace);
                }
            }
            // Reached after every entry, even if all of them failed.
            enableOk();
        }

        private void migrateNsf(BulkNSFManager p_objBulkNsfManager, ThreadData p_objThreadData)
        {
            if (m_strOptionSelected == "NsfToPst")
            {
                // When requested, encryption is removed from the NSF before it is converted.
                if (m_objFilterState.b_RemoveEncryption)
                    new NsfToPstConversion(m_objExportFilter, m_objFilterState.b_isDemoVer).RemoveEncryption(p_objThreadData.NSFPath, p_objThreadData.NSFPassword);
                // rdoSession and rdoMailStore are passed by ref, so the callee can replace the
                // values held on this ThreadData.
                p_objBulkNsfManager.ConvertToPST(ref p_objThreadData.rdoSession, ref p_objThreadData.rdoMailStore, p_objThreadData.NSFPath,
                    p_objThreadData.NSFPassword, m_objFilterState.strDestinationPath, m_objExportFilter, this, null, m_bIsUnicode,
                    p_objThreadData.PstPath, 0, m_objFilterState.b_isDemoVer, m_bInlineImages, p_objThreadData.ThreadIndex, m_bAllDocuments, m_bInternetHeaders);
            }
            else
            {
                if (m_objFilterState.b_RemoveEncryption)
                    new NsfToExchangeConversion(m_objExportFilter).RemoveEncryption(p_objThreadData.NSFPath, p_objThreadData.NSFPassword);
                // The Exchange user is created before the NSF is converted into that mailbox.
                p_objBulkNsfManager.createUserInExchangeServer(m_objExchInfo, p_objThreadData.MailboxName);
                p_objBulkNsfManager.convertToExchangeServer(p_objThreadData.NSFPath, p_objThreadData.NSFPassword, m_objExportFilter, this,
                    m_objExchInfo.m_strDomainName, m_objExchInfo.m_strServerName, p_objThreadData.MailboxName, null,
                    m_objExchInfo.m_strUserName, m_objExchInfo.m_strPassword);
            }
        }

        //-----------------------------------------------------------------
        // Method Name : enableOk()
        // Description : enables OK when the migration ends, unless the user has closed the window
        //-----------------------------------------------------------------
        private void enableOk()
        {
            try
            {
                // The worker thread may not touch controls, so Invoke runs the change on the UI
                // thread. If the form was closed and its handle destroyed, Invoke throws one of
                // the two exceptions caught below, and they are ignored.
                this.Invoke(new MethodInvoker(delegate { btnOk.Enabled = true; }));
            }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Domino server mailboxes
        private NSFManager m_objNSFManager;
        /// <summary>
        /// Non-null only when the Domino-server constructor was used, which is what
        /// StatusReport_Shown tests.
        /// </summary>
        private System.Collections.ArrayList m_arrMailbox;
        private string m_strDominoServerName, m_strDominoPwd, m_strPstPath;

        //-----------------------------------------------------------------
        // Method Name : StatusReport()
        // Description : one row of grdvwCurrent for each mailbox of the Domino server that
        //               LogonUserControl migrates (in place of the NSF files of Migration.xml)
        //-----------------------------------------------------------------
        internal StatusReport(string p_strOptionSelected, NSFManager p_objNSFManager, System.Collections.ArrayList p_arrMailbox, string p_strDominoServerName,
            string p_strDominoPwd, string p_strPstPath, ExchangeInfoClass p_objExchInfo, ExportFilterOptions p_objExportFilter)
        {
            m_strOptionSelected = p_strOptionSelected;
            m_objNSFManager = p_objNSFManager;
            m_arrMailbox = p_arrMailbox;
            m_strDominoServerName = p_strDominoServerName;
            m_strDominoPwd = p_strDominoPwd;
            m_strPstPath = p_strPstPath;
            m_objExchInfo = p_objExchInfo;
            m_objExportFilter = p_objExportFilter;
            // The grid must exist before the mailbox rows below are added.
            InitializeComponent();
            // Each ArrayList element is cast to string by the foreach.
            foreach (string strMailbox in m_arrMailbox)
                grdvwCurrent.Rows.Add(strMailbox, "0", "0", "0", "0", "0");
        }

        //-----------------------------------------------------------------
        // Method Name : runDominoMigration()
        // Description : exports the mailboxes to PST files or imports them into Exchange, then enables OK
        //-----------------------------------------------------------------
        internal void runDominoMigration()
        {
            // Each mailbox name plus ".nsf" is the database file on the server, e.g. "sales"
            // becomes "sales.nsf".
            foreach (string strMailbox in m_arrMailbox)
            {
                if (m_strOptionSelected == "NsfToPst")
                    m_objNSFManager.ConvertToPST(strMailbox + ".nsf", m_strDominoPwd, m_strDominoServerName, m_strPstPath, this, m_objExportFilter);
                else
                {
                    // As in migrateNsf, the mailbox user is created before the import.
                    m_objNSFManager.createMailboxUser(m_objExchInfo, strMailbox);
                    m_objNSFManager.importNsfToExchange(this, m_strDominoServerName, m_objExchInfo.m_strDomainName, strMailbox + ".nsf", m_strDominoPwd, m_objExchInfo.m_strServerName, m_objExportFilter);
                }
            }
            enableOk();
        }
        #endregion
    }
}
