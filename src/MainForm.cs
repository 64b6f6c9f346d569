/*
 * Hosts the wizard: the designer part builds the menu, the header picture and pnlMainBody, and
 * each step is a UserControl docked alone in that panel, either by showStep or by the steps
 * themselves. The constructor configures log4net, registers the form in MessageClass.objMailForm
 * and reads demo mode once from Util.IsFullVersion; that flag goes to each step it creates. Menu
 * items either swap the step, open a modal form, or show a message through Util.ShowAlert.
 */
using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using PrinoVex.Gadgets;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Main window of the application: menu, header and the body panel
    /// that shows the steps of the migration.
    /// </summary>
    public partial class MainForm : Form
    {
        #region Private/Public Variable Declaration
        public static ILog m_objLogFile = LogManager.GetLogger("MainForm class");
        private bool m_bIsDemoVersion;
        #endregion

        #region Constructor
        public MainForm()
        {
            InitializeComponent();
            // Configures log4net from the application config so that the Info call in
            // MainForm_Load and the step loggers write where that config says.
            log4net.Config.XmlConfigurator.Configure();
            MessageClass.objMailForm = this;
            // Demo mode is read once here; in demo mode the title becomes strAppTitle plus a demo
            // suffix, and a full version keeps the designer text.
            m_bIsDemoVersion = !Util.IsFullVersion();
            if (m_bIsDemoVersion)
                this.Text = MessageClass.strAppTitle + " (Demo Version)";
        }
        #endregion

        #region Events
        private void MainForm_Load(object sender, EventArgs e)
        {
            m_objLogFile.Info("MainForm -> MainForm_Load() : " + MessageClass.strAppTitle + " started");
            showStep(new OptionUsrControls(this, m_bIsDemoVersion, "NsfToPst"));
        }

        private void homeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showStep(new OptionUsrControls(this, m_bIsDemoVersion, "NsfToPst"));
        }

        private void exportToPstToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showStep(new BulkMigrationUsrCntrl(this, m_bIsDemoVersion, "NsfToPst"));
        }

        private void importMsgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The import form is modal and disposed when it closes; the body panel keeps its
            // current step.
            using (MailImportForm objImportForm = new MailImportForm())
                objImportForm.ShowDialog(this);
        }

        //-----------------------------------------------------------------
        // Method Name : showStep()
        // Description : shows one step of the migration in the body panel
        //-----------------------------------------------------------------
        private void showStep(UserControl p_objStep)
        {
            // Clearing first keeps only one step in the panel, and Dock Fill makes the step take
            // the whole area below the header.
            pnlMainBody.Controls.Clear();
            p_objStep.Dock = DockStyle.Fill;
            pnlMainBody.Controls.Add(p_objStep);
        }

        //-----------------------------------------------------------------
        // Method Name : checkLogFileToolStripMenuItem_Click()
        // Description : Shows the log file that log4net writes (app.config sets where)
        //-----------------------------------------------------------------
        private void checkLogFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strLogFilePath = null;
            // Every appender is checked and the last FileAppender found wins, so with two file
            // appenders the second one's path is shown; no file appender, or a path to a missing
            // file, gives the alert instead.
            foreach (IAppender objAppender in LogManager.GetRepository().GetAppenders())
            {
                if (objAppender is FileAppender)
                    strLogFilePath = ((FileAppender)objAppender).File;
            }
            if (strLogFilePath == null || !File.Exists(strLogFilePath))
            {
                Util.ShowAlert(MessageClass.strAppTitle, "The log file is not found.", Choice.OK);
                return;
            }
            Form objLogForm = new Form();
            objLogForm.Text = strLogFilePath;
            objLogForm.Size = new System.Drawing.Size(800, 500);
            TextBox txtLog = new TextBox();
            txtLog.Multiline = true;
            txtLog.ReadOnly = true;
            txtLog.ScrollBars = ScrollBars.Both;
            txtLog.Dock = DockStyle.Fill;
            // FileShare.ReadWrite lets the file open while log4net still holds it for writing, and
            // the whole file is read into the text box at once.
            using (FileStream objStream = new FileStream(strLogFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader objReader = new StreamReader(objStream))
            {
                txtLog.Text = objReader.ReadToEnd();
            }
            objLogForm.Controls.Add(txtLog);
            // The using disposes the viewer form, with its text box, after the modal dialog
            // closes.
            using (objLogForm)
                objLogForm.ShowDialog(this);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void helpContentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Util.ShowAlert(MessageClass.strAppTitle, MessageClass.firstLinkText + ": choose the migration, add the NSF files, choose the filters and the destination, then convert.", Choice.OK);
        }

        private void preRequisiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Util.ShowAlert(MessageClass.strAppTitle, "Lotus Notes and Microsoft Outlook (or an Exchange Server) are needed for the migration.", Choice.OK);
        }

        private void registeredComponentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Util.ShowAlert(MessageClass.strAppTitle, "Lotus Domino objects (Domino), Redemption, log4net.", Choice.OK);
        }

        private void supportOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Util.ShowAlert(MessageClass.strAppTitle, "Please contact " + MessageClass.CompanyName + " support.", Choice.OK);
        }

        private void activateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The licence is queried again here, and the answer changes neither m_bIsDemoVersion
            // nor the title set in the constructor.
            if (Util.IsFullVersion())
                Util.ShowAlert(MessageClass.strAppTitle, "The full version is activated.", Choice.OK);
            else
                Util.ShowAlert(MessageClass.strAppTitle, "The licence server did not activate this copy: the demo version runs.", Choice.OK);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Util.ShowAlert(MessageClass.strAppTitle, MessageClass.strAppTitle + Environment.NewLine + MessageClass.CompanyName, Choice.OK);
        }
        #endregion
    }
}
