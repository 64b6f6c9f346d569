/*
 * First wizard step: three radio buttons choose the migration, and Next replaces the contents of
 * the main form's pnlMainBody with the following step. The Domino server choice leads to
 * LogonUserControl. The two NSF choices lead to BulkMigrationUsrCntrl with "NsfToExchange" or
 * "NsfToPst". The demo flag is passed on in both cases.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Step 1: the choice of the migration, shown first in MainForm.pnlMainBody.
    /// </summary>
    public class OptionUsrControls : UserControl
    {
        #region Local Variables
        private MainForm m_objMainForm;
        private bool m_bIsDemoVersion;
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("OptionUsrControls");

        private Label lblOptionHeader;
        internal RadioButton rdbNsfToPst;
        internal RadioButton rdbNsfToExchange;
        internal RadioButton rdbDominoServer;
        internal Button btnNext;
        private Button btnCancel;
        #endregion

        #region Constructor
        /// <summary>
        /// p_strOptionSelected restores an earlier choice: "NsfToExchange" or "DominoServer" checks
        /// that button, and any other value, null included, checks NSF to PST. For "DominoServer",
        /// PST is checked first and then cleared by WinForms when the Domino button in the same
        /// container is checked.
        /// </summary>
        public OptionUsrControls(MainForm p_objMainForm, bool p_bIsDemo, string p_strOptionSelected)
        {
            InitializeComponent();
            m_objMainForm = p_objMainForm;
            m_bIsDemoVersion = p_bIsDemo;
            m_objMainForm.checkLogFileToolStripMenuItem.Enabled = true;
            rdbNsfToExchange.Checked = (p_strOptionSelected == "NsfToExchange");
            rdbNsfToPst.Checked = !rdbNsfToExchange.Checked;
            rdbDominoServer.Checked = (p_strOptionSelected == "DominoServer");
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.lblOptionHeader = new Label();
            this.rdbNsfToPst = new RadioButton();
            this.rdbNsfToExchange = new RadioButton();
            this.rdbDominoServer = new RadioButton();
            this.btnNext = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblOptionHeader.AutoSize = true;
            this.lblOptionHeader.Font = new Font("Verdana", 9.75f, FontStyle.Bold);
            this.lblOptionHeader.ForeColor = Color.MidnightBlue;
            this.lblOptionHeader.Location = new Point(20, 20);
            this.lblOptionHeader.Text = "Step 1: Select the migration option.";
            this.rdbNsfToPst.AutoSize = true;
            this.rdbNsfToPst.Location = new Point(40, 70);
            this.rdbNsfToPst.Name = "rdbNsfToPst";
            this.rdbNsfToPst.Text = "Lotus Notes NSF files to Microsoft Outlook PST files";
            this.rdbNsfToExchange.AutoSize = true;
            this.rdbNsfToExchange.Location = new Point(40, 100);
            this.rdbNsfToExchange.Name = "rdbNsfToExchange";
            this.rdbNsfToExchange.Text = "Lotus Notes NSF files to Microsoft Exchange Server mailboxes";
            this.rdbDominoServer.AutoSize = true;
            this.rdbDominoServer.Location = new Point(40, 130);
            this.rdbDominoServer.Name = "rdbDominoServer";
            this.rdbDominoServer.Text = "Lotus Domino server mailboxes to PST files or Exchange Server mailboxes";
            this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNext.Location = new Point(610, 420);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(85, 25);
            this.btnNext.Text = "Next >";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(705, 420);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.Controls.Add(this.lblOptionHeader);
            this.Controls.Add(this.rdbNsfToPst);
            this.Controls.Add(this.rdbNsfToExchange);
            this.Controls.Add(this.rdbDominoServer);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Verdana", 8.25f);
            this.Name = "OptionUsrControls";
            this.Size = new Size(805, 467);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Events
        //-----------------------------------------------------------------
        // Method Name : btnNext_Click()
        // Description : opens the file list (step 2) for the chosen migration
        //-----------------------------------------------------------------
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Computed before the Domino test; the Domino path does not use it.
                string strOptionSelected = rdbNsfToExchange.Checked ? "NsfToExchange" : "NsfToPst";
                // The panel is cleared before the next step is built, so if that step's
                // constructor throws, the panel stays empty and only the log shows why.
                m_objMainForm.pnlMainBody.Controls.Clear();
                if (rdbDominoServer.Checked)
                {
                    LogonUserControl objLogonCntrl = new LogonUserControl(m_objMainForm, m_bIsDemoVersion);
                    objLogonCntrl.Dock = DockStyle.Fill;
                    m_objMainForm.pnlMainBody.Controls.Add(objLogonCntrl);
                    return;
                }
                BulkMigrationUsrCntrl objBulkCntrl = new BulkMigrationUsrCntrl(m_objMainForm, m_bIsDemoVersion, strOptionSelected);
                objBulkCntrl.Dock = DockStyle.Fill;
                m_objMainForm.pnlMainBody.Controls.Add(objBulkCntrl);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("OptionUsrControls class -> btnNext_Click() : " + ex.Message + ex.StackTrace);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_objMainForm.Close();
        }
        #endregion
    }
}
