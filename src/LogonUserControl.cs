/*
 * Builds the Domino-server logon screen in code, reusing FilterUsrCntrl's static layout helpers
 * and its Exchange check. Mailbox names live in a three-column DataTable that the NSFManager fills
 * on Connect. The grid is bound to that table, so ticking Select writes straight to the rows that
 * getSelectedMailboxes reads. Server, password and the whole table, ticks included, are serialized
 * on Convert and on Previous and merged back in the constructor. Convert checks the choices, saves
 * them and runs a StatusReport built by newStatusReport.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Step 2 of the Domino server way: log on to the Lotus Domino server, list its mailboxes
    /// (m_objDominoDataTable, filled by NSFManager.getMailboxNsf), choose some and export them to
    /// PST files or import them into Exchange Server mailboxes; Convert opens the StatusReport.
    /// </summary>
    public class LogonUserControl : UserControl
    {
        #region Local Variables
        private MainForm m_objMainForm;
        private bool m_bIsDemoVersion;
        /// <summary>
        /// Created with a reference to this control and reused for every connect and for the
        /// report.
        /// </summary>
        private NSFManager m_objNSFManager;
        /// <summary>
        /// The single mailbox list: the grid shows it, getSelectedMailboxes reads its Select column
        /// and saveDominoState stores it whole.
        /// </summary>
        public DataTable m_objDominoDataTable;
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("LogonUserControl");
        /// <summary>
        /// Saved-state file beside the executable, separate from the filter screen's file.
        /// </summary>
        internal const string m_strDominoDataFile = "MaintainDominoData.lnf";
        /// <summary>
        /// Fixed mode of this screen, handed back to OptionUsrControls by Previous.
        /// </summary>
        internal const string m_strOptionSelected = "DominoServer";

        internal TextBox txtDominoServer, txtDominoPassword, txtDestination;
        internal TextBox txtExchServer, txtExchDomain, txtExchStore, txtExchUser, txtExchPassword;
        internal DataGridView grdvwMailbox;
        internal RadioButton rdbPst, rdbExchange;
        internal Button btnConnect, btnBrowse, btnPrevious, btnConvert, btnCancel;
        private Label lblLogonHeader;
        #endregion

        #region Constructor
        public LogonUserControl(MainForm p_objMainForm, bool p_bIsDemo)
        {
            m_objMainForm = p_objMainForm;
            m_bIsDemoVersion = p_bIsDemo;
            // The columns must exist before InitializeComponent binds the grid and before
            // restoreDominoState merges saved rows into them.
            m_objDominoDataTable = new DataTable();
            m_objDominoDataTable.Columns.Add("No.", typeof(int));
            m_objDominoDataTable.Columns.Add("Select", typeof(bool));
            m_objDominoDataTable.Columns.Add("Mailbox", typeof(string));
            m_objNSFManager = new NSFManager(this);
            InitializeComponent();
            // Runs after layout because it writes into the server and password boxes.
            restoreDominoState();
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// All destination controls are always created; the two radio buttons share one parent, so
        /// checking one clears the other, and PST starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = new Font("Verdana", 8.25f);
            this.Name = "LogonUserControl";
            this.Size = new Size(805, 467);
            this.lblLogonHeader = new Label();
            this.lblLogonHeader.AutoSize = true;
            this.lblLogonHeader.Font = new Font("Verdana", 9.75f, FontStyle.Bold);
            this.lblLogonHeader.ForeColor = Color.MidnightBlue;
            this.lblLogonHeader.Location = new Point(20, 10);
            this.lblLogonHeader.Text = "Step 2: Log on to the Lotus Domino server and select the mailboxes.";
            this.Controls.Add(this.lblLogonHeader);

            FilterUsrCntrl.addLabel(this, "Domino Server", 20, 42);
            txtDominoServer = FilterUsrCntrl.addTextBox(this, 160, 40, 200, false);
            FilterUsrCntrl.addLabel(this, "Password", 400, 42);
            txtDominoPassword = FilterUsrCntrl.addTextBox(this, 500, 40, 150, true);
            btnConnect = FilterUsrCntrl.addButton(this, "Connect", 670, 38, new EventHandler(this.btnConnect_Click));
            btnConnect.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            grdvwMailbox = new DataGridView();
            grdvwMailbox.Name = "grdvwMailbox";
            grdvwMailbox.AllowUserToAddRows = false;
            grdvwMailbox.RowHeadersVisible = false;
            grdvwMailbox.AutoGenerateColumns = false;
            grdvwMailbox.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdvwMailbox.Location = new Point(20, 75);
            grdvwMailbox.Size = new Size(765, 150);
            grdvwMailbox.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "No.", HeaderText = "No.", ReadOnly = true, FillWeight = 15 });
            grdvwMailbox.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Select", HeaderText = "Select", FillWeight = 15 });
            grdvwMailbox.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Mailbox", HeaderText = "Mailbox", ReadOnly = true });
            grdvwMailbox.CurrentCellDirtyStateChanged += delegate { grdvwMailbox.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            grdvwMailbox.DataSource = m_objDominoDataTable;
            this.Controls.Add(grdvwMailbox);

            rdbPst = new RadioButton();
            rdbPst.AutoSize = true;
            rdbPst.Location = new Point(20, 235);
            rdbPst.Text = "Export to Microsoft Outlook PST files";
            rdbPst.Checked = true;
            this.Controls.Add(rdbPst);
            FilterUsrCntrl.addLabel(this, "Destination folder", 40, 262);
            txtDestination = FilterUsrCntrl.addTextBox(this, 160, 260, 440, false);
            btnBrowse = FilterUsrCntrl.addButton(this, "Browse...", 610, 258, new EventHandler(this.btnBrowse_Click));
            btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            rdbExchange = new RadioButton();
            rdbExchange.AutoSize = true;
            rdbExchange.Location = new Point(20, 292);
            rdbExchange.Text = "Import into Microsoft Exchange Server mailboxes";
            this.Controls.Add(rdbExchange);
            FilterUsrCntrl.addLabel(this, "Exchange Server", 40, 322);
            txtExchServer = FilterUsrCntrl.addTextBox(this, 160, 320, 200, false);
            FilterUsrCntrl.addLabel(this, "Domain", 400, 322);
            txtExchDomain = FilterUsrCntrl.addTextBox(this, 500, 320, 200, false);
            FilterUsrCntrl.addLabel(this, "Mail Store", 40, 352);
            txtExchStore = FilterUsrCntrl.addTextBox(this, 160, 350, 200, false);
            FilterUsrCntrl.addLabel(this, "User Name", 40, 382);
            txtExchUser = FilterUsrCntrl.addTextBox(this, 160, 380, 200, false);
            FilterUsrCntrl.addLabel(this, "Password", 400, 382);
            txtExchPassword = FilterUsrCntrl.addTextBox(this, 500, 380, 200, true);

            btnPrevious = FilterUsrCntrl.addButton(this, "< Previous", 515, 420, new EventHandler(this.btnPrevious_Click));
            btnConvert = FilterUsrCntrl.addButton(this, "Convert", 610, 420, new EventHandler(this.btnConvert_Click));
            btnCancel = FilterUsrCntrl.addButton(this, "Cancel", 705, 420, new EventHandler(this.btnCancel_Click));
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Domino state
        //-----------------------------------------------------------------
        // Method Name : saveDominoState()
        // Description : keeps the server, password, mailbox list and choice in MaintainDominoData.lnf
        //-----------------------------------------------------------------
        private void saveDominoState()
        {
            // The object is filled before the try, so only the file write is guarded.
            SerializeDominoDataClass objDominoData = new SerializeDominoDataClass();
            objDominoData.b_isDemoVer = m_bIsDemoVersion;
            objDominoData.strDominoServerName = txtDominoServer.Text.Trim();
            objDominoData.strDominoPwd = txtDominoPassword.Text;
            // The table itself is stored, so every listed mailbox and its Select tick come back
            // next time.
            objDominoData.objDominoMailboxTable = m_objDominoDataTable;
            objDominoData.objArrMailbox = getSelectedMailboxes();
            objDominoData.i_SelMailboxCnt = objDominoData.objArrMailbox.Count;
            try
            {
                // FileMode.Create replaces the previous file each time.
                using (Stream objStream = File.Open(Path.Combine(Application.StartupPath, m_strDominoDataFile), FileMode.Create))
                {
                    new BinaryFormatter().Serialize(objStream, objDominoData);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("LogonUserControl class -> saveDominoState() : " + ex.Message);
            }
        }

        //-----------------------------------------------------------------
        // Method Name : restoreDominoState()
        // Description : shows again what saveDominoState() kept, when the user comes back
        //-----------------------------------------------------------------
        private void restoreDominoState()
        {
            try
            {
                string strPath = Path.Combine(Application.StartupPath, m_strDominoDataFile);
                // With no file, the screen opens empty.
                if (!File.Exists(strPath))
                    return;
                SerializeDominoDataClass objDominoData;
                using (Stream objStream = File.Open(strPath, FileMode.Open))
                {
                    objDominoData = (SerializeDominoDataClass)new BinaryFormatter { Binder = new StateFileBinder() }.Deserialize(objStream);
                }
                txtDominoServer.Text = objDominoData.strDominoServerName;
                txtDominoPassword.Text = objDominoData.strDominoPwd;
                // Merge appends the saved rows into the empty table built in the constructor, and
                // the already-bound grid shows them at once.
                m_objDominoDataTable.Merge(objDominoData.objDominoMailboxTable);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("LogonUserControl class -> restoreDominoState() : " + ex.Message);
            }
        }

        //-----------------------------------------------------------------
        // Method Name : getSelectedMailboxes()
        // Return Type : ArrayList of the names of the checked mailboxes
        //-----------------------------------------------------------------
        internal ArrayList getSelectedMailboxes()
        {
            ArrayList arrMailbox = new ArrayList();
            foreach (DataRow objRow in m_objDominoDataTable.Rows)
            {
                // Only rows whose Select is true count, and the names come back in table order.
                if ((bool)objRow["Select"])
                    arrMailbox.Add(objRow["Mailbox"].ToString());
            }
            return arrMailbox;
        }
        #endregion

        #region Events
        //-----------------------------------------------------------------
        // Method Name : btnConnect_Click()
        // Description : logs on to the Domino server and lists its mailboxes
        //-----------------------------------------------------------------
        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Old rows are cleared first, so the grid lists only the mailboxes of the server
                // just contacted and stays empty when the connection fails.
                m_objDominoDataTable.Rows.Clear();
                m_objNSFManager.connectToDomino(txtDominoPassword.Text, txtDominoServer.Text.Trim());
                // A false result shows one message covering both server and password problems.
                if (!m_objNSFManager.getMailboxNsf(txtDominoPassword.Text, txtDominoServer.Text.Trim()))
                {
                    MessageBox.Show("Unable to connect to the Lotus Domino server. Please check the server name and the password.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("LogonUserControl class -> btnConnect_Click() : " + ex.Message + ex.StackTrace);
            }
            finally
            {
                // The wait cursor is reset even when the connect throws.
                this.Cursor = Cursors.Default;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog objFolderDialog = new FolderBrowserDialog();
            if (objFolderDialog.ShowDialog(this) == DialogResult.OK)
                txtDestination.Text = objFolderDialog.SelectedPath;
        }

        //-----------------------------------------------------------------
        // Method Name : btnConvert_Click()
        // Description : checks the choices, keeps them and opens the StatusReport for the chosen mailboxes
        //-----------------------------------------------------------------
        private void btnConvert_Click(object sender, EventArgs e)
        {
            try
            {
                ArrayList arrMailbox = getSelectedMailboxes();
                // Nothing else is checked until at least one mailbox is ticked.
                if (arrMailbox.Count == 0)
                {
                    MessageBox.Show("Please select mailbox(es) to proceed further", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                ExchangeInfoClass objExchInfo = null;
                // The radio choice decides the destination, so the Exchange entries are ignored in
                // PST mode and the folder is ignored in Exchange mode.
                if (rdbExchange.Checked)
                {
                    objExchInfo = checkExchangeServer();
                    if (objExchInfo == null)
                        return;
                }
                else if (txtDestination.Text.Trim() == "" || !Directory.Exists(txtDestination.Text.Trim()))
                {
                    MessageBox.Show("Please select an existing destination folder for the PST files.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Saved only after the checks pass and before the report runs.
                saveDominoState();
                using (StatusReport objStatusReport = newStatusReport(arrMailbox, objExchInfo))
                    objStatusReport.ShowDialog(this);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("LogonUserControl class -> btnConvert_Click() : " + ex.Message + ex.StackTrace);
            }
        }

        //-----------------------------------------------------------------
        // Method Name : newStatusReport()
        // Return Type : StatusReport that migrates the mailboxes with every item kind
        //-----------------------------------------------------------------
        internal StatusReport newStatusReport(ArrayList p_arrMailbox, ExchangeInfoClass p_objExchInfo)
        {
            // the sessions of a list restored from MaintainDominoData.lnf
            m_objNSFManager.connectToDomino(txtDominoPassword.Text, txtDominoServer.Text.Trim());
            // Mail, contacts, calendar and To Do are switched on; every other option keeps the
            // value a new ExportFilterOptions has, as this screen has no filter controls.
            ExportFilterOptions objFilterOptions = new ExportFilterOptions();
            objFilterOptions.MailSelected = true;
            objFilterOptions.ContactSelected = true;
            objFilterOptions.CalendarSelected = true;
            objFilterOptions.ToDoSelected = true;
            // A non-null Exchange result gives "NsfToExchange" and null gives "NsfToPst"; the
            // destination text is passed in both cases.
            return new StatusReport(p_objExchInfo != null ? "NsfToExchange" : "NsfToPst", m_objNSFManager, p_arrMailbox,
                txtDominoServer.Text.Trim(), txtDominoPassword.Text, txtDestination.Text.Trim(), p_objExchInfo, objFilterOptions);
        }

        //-----------------------------------------------------------------
        // Method Name : checkExchangeServer()
        // Return Type : ExchangeInfoClass, null when the server does not answer as it should
        // Description : the check of the filter screen (FilterUsrCntrl.checkExchangeServer) on these entries
        //-----------------------------------------------------------------
        internal ExchangeInfoClass checkExchangeServer()
        {
            // Runs the filter screen's checks and messages on this screen's Exchange boxes, which
            // always exist here.
            return FilterUsrCntrl.checkExchangeServer(txtExchServer.Text.Trim(), txtExchDomain.Text.Trim(), txtExchStore.Text.Trim(), txtExchUser.Text.Trim(), txtExchPassword.Text);
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // Unlike FilterUsrCntrl, this screen saves its state when going back, so the mailbox
            // list is there again on return.
            saveDominoState();
            m_objMainForm.pnlMainBody.Controls.Clear();
            OptionUsrControls objOptionCntrl = new OptionUsrControls(m_objMainForm, m_bIsDemoVersion, m_strOptionSelected);
            objOptionCntrl.Dock = DockStyle.Fill;
            m_objMainForm.pnlMainBody.Controls.Add(objOptionCntrl);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the main window; this path does not save.
            m_objMainForm.Close();
        }
        #endregion
    }
}
