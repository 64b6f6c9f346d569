/*
 * Builds the third wizard screen in code, collects the item, date and folder filters plus either
 * an Exchange log-on or a PST destination, and starts the migration. The constructor stores the
 * chosen mode before building controls, because InitializeComponent creates only one of the two
 * destination groups. restoreFilterState then fills the controls from the file that an earlier
 * Convert wrote. On Convert the choices are checked, turned into a serializable object by
 * getFilterState, saved, mapped to the conversion's filter set by getExportFilterOptions and
 * handed to a modal StatusReport together with any checked Exchange details. The static add
 * helpers and the static checkExchangeServer are also called by LogonUserControl.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using PrinoVex.Gadgets;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Step 3: the filters, the destination (PST folder or Exchange server) and the
    /// conversion options; Convert opens the StatusReport that runs the migration.
    /// </summary>
    public class FilterUsrCntrl : UserControl
    {
        #region Local Variables
        /// <summary>
        /// Main window whose body panel the Previous button swaps and whose Close the Cancel button
        /// calls.
        /// </summary>
        private MainForm m_objMainForm;
        private bool m_bIsDemoVersion;
        private bool m_bIsBulk;
        /// <summary>
        /// Migration mode passed in by the caller. "NsfToExchange" switches the screen to the
        /// Exchange fields and any other value to the PST fields. It is also stored with the saved
        /// filters, so a file saved in one mode is not applied in the other.
        /// </summary>
        private string m_strOptionSelected;
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("FilterUsrCntrl");
        /// <summary>
        /// Name of the saved-filter file, kept in Application.StartupPath beside the executable; it
        /// is overwritten each time Convert passes its checks.
        /// </summary>
        internal const string m_strFilterDataFile = "MaintainFilterData.lnf";

        internal CheckBox chkMail, chkContacts, chkCalendar, chkToDo, chkJournal;
        internal CheckBox chkSkipSentItems, chkSkipDeletedItems, chkExcludeFolders, chkRemoveEncryption;
        internal CheckBox chkMailDate, chkCalendarDate, chkToDoDate;
        internal DateTimePicker dtpMailFrom, dtpMailTo, dtpCalendarFrom, dtpCalendarTo, dtpToDoFrom, dtpToDoTo;
        /// <summary>
        /// txtDestination exists only in PST mode and the Exchange boxes below only in Exchange
        /// mode; the other group stays null, which is why later code tests for null.
        /// </summary>
        internal TextBox txtExcludeFolders, txtNotesPassword, txtDestination;
        internal CheckBox chkUnicode, chkInlineImages, chkAllDocuments, chkInternetHeaders;
        internal TextBox txtExchServer, txtExchDomain, txtExchStore, txtExchUser, txtExchPassword;
        internal Button btnBrowse, btnPrevious, btnConvert, btnCancel;
        private Label lblFilterHeader;
        #endregion

        #region Constructor
        public FilterUsrCntrl(bool p_bIsDemo, string p_strOptionSelected, MainForm p_objMainForm, bool p_bIsBulk)
        {
            m_bIsDemoVersion = p_bIsDemo;
            m_strOptionSelected = p_strOptionSelected;
            m_objMainForm = p_objMainForm;
            m_bIsBulk = p_bIsBulk;
            // The fields above must be set first, because InitializeComponent reads
            // m_strOptionSelected both for the header text and to decide which destination group
            // to build.
            InitializeComponent();
            // Runs last because it writes into the controls that InitializeComponent has just
            // created.
            restoreFilterState();
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Lays out every control at fixed pixel positions on an 805 by 467 surface; only the five
        /// item-type boxes and Unicode PST start checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = new Font("Verdana", 8.25f);
            this.Name = "FilterUsrCntrl";
            this.Size = new Size(805, 467);
            this.lblFilterHeader = new Label();
            this.lblFilterHeader.AutoSize = true;
            this.lblFilterHeader.Font = new Font("Verdana", 9.75f, FontStyle.Bold);
            this.lblFilterHeader.ForeColor = Color.MidnightBlue;
            this.lblFilterHeader.Location = new Point(20, 10);
            this.lblFilterHeader.Text = m_strOptionSelected == "NsfToExchange" ? "Step 3: Filters and Exchange Server." : "Step 3: Filters and destination of the PST files.";
            this.Controls.Add(this.lblFilterHeader);

            chkMail = addCheckBox(this, "Mails", 20, 40, true);
            chkContacts = addCheckBox(this, "Contacts", 110, 40, true);
            chkCalendar = addCheckBox(this, "Calendar", 220, 40, true);
            chkToDo = addCheckBox(this, "To Do", 330, 40, true);
            chkJournal = addCheckBox(this, "Journal", 420, 40, true);

            chkSkipSentItems = addCheckBox(this, "Skip Sent Items", 20, 70, false);
            chkSkipDeletedItems = addCheckBox(this, "Skip Deleted Items", 200, 70, false);
            chkMailDate = addCheckBox(this, "Mails received from", 20, 100, false);
            dtpMailFrom = addDatePicker(this, 200, 98);
            dtpMailTo = addDatePicker(this, 340, 98);
            chkCalendarDate = addCheckBox(this, "Calendar created from", 20, 130, false);
            dtpCalendarFrom = addDatePicker(this, 200, 128);
            dtpCalendarTo = addDatePicker(this, 340, 128);
            chkToDoDate = addCheckBox(this, "To Do created from", 20, 160, false);
            dtpToDoFrom = addDatePicker(this, 200, 158);
            dtpToDoTo = addDatePicker(this, 340, 158);
            chkExcludeFolders = addCheckBox(this, "Exclude folders (comma-separated)", 20, 190, false);
            txtExcludeFolders = addTextBox(this, 300, 188, 300, false);
            chkRemoveEncryption = addCheckBox(this, "Remove encryption; Lotus Notes password", 20, 220, false);
            txtNotesPassword = addTextBox(this, 340, 218, 200, true);

            if (m_strOptionSelected == "NsfToExchange")
            {
                addLabel(this, "Exchange Server", 20, 262);
                txtExchServer = addTextBox(this, 160, 260, 200, false);
                addLabel(this, "Domain", 400, 262);
                txtExchDomain = addTextBox(this, 500, 260, 200, false);
                addLabel(this, "Mail Store", 20, 292);
                txtExchStore = addTextBox(this, 160, 290, 200, false);
                addLabel(this, "User Name", 20, 322);
                txtExchUser = addTextBox(this, 160, 320, 200, false);
                addLabel(this, "Password", 400, 322);
                txtExchPassword = addTextBox(this, 500, 320, 200, true);
            }
            else
            {
                addLabel(this, "Destination folder", 20, 262);
                txtDestination = addTextBox(this, 160, 260, 440, false);
                btnBrowse = addButton(this, "Browse...", 610, 258, new EventHandler(this.btnBrowse_Click));
                btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                chkUnicode = addCheckBox(this, "Unicode PST", 20, 292, true);
                chkInlineImages = addCheckBox(this, "Inline images", 160, 292, false);
                chkAllDocuments = addCheckBox(this, "All documents", 300, 292, false);
                chkInternetHeaders = addCheckBox(this, "Internet headers", 440, 292, false);
            }

            btnPrevious = addButton(this, "< Previous", 515, 420, new EventHandler(this.btnPrevious_Click));
            btnPrevious.Name = "btnPrevious";
            btnConvert = addButton(this, "Convert", 610, 420, new EventHandler(this.btnConvert_Click));
            btnCancel = addButton(this, "Cancel", 705, 420, new EventHandler(this.btnCancel_Click));
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Creates a check box sized to its text at the given point, adds it to the parent and
        /// returns it so the caller can keep a reference.
        /// </summary>
        internal static CheckBox addCheckBox(Control p_objParent, string p_strText, int p_iX, int p_iY, bool p_bChecked)
        {
            CheckBox objCheckBox = new CheckBox();
            objCheckBox.AutoSize = true;
            objCheckBox.Location = new Point(p_iX, p_iY);
            objCheckBox.Text = p_strText;
            objCheckBox.Checked = p_bChecked;
            p_objParent.Controls.Add(objCheckBox);
            return objCheckBox;
        }

        internal static DateTimePicker addDatePicker(Control p_objParent, int p_iX, int p_iY)
        {
            DateTimePicker objPicker = new DateTimePicker();
            // Short format shows the day only, and getFilterState also drops the time part of the
            // value.
            objPicker.Format = DateTimePickerFormat.Short;
            objPicker.Location = new Point(p_iX, p_iY);
            objPicker.Size = new Size(120, 20);
            p_objParent.Controls.Add(objPicker);
            return objPicker;
        }

        internal static TextBox addTextBox(Control p_objParent, int p_iX, int p_iY, int p_iWidth, bool p_bPassword)
        {
            TextBox objTextBox = new TextBox();
            objTextBox.Location = new Point(p_iX, p_iY);
            objTextBox.Size = new Size(p_iWidth, 20);
            // Masks each typed character with an asterisk.
            if (p_bPassword)
                objTextBox.PasswordChar = '*';
            p_objParent.Controls.Add(objTextBox);
            return objTextBox;
        }

        internal static void addLabel(Control p_objParent, string p_strText, int p_iX, int p_iY)
        {
            Label objLabel = new Label();
            objLabel.AutoSize = true;
            objLabel.Location = new Point(p_iX, p_iY);
            objLabel.Text = p_strText;
            p_objParent.Controls.Add(objLabel);
        }

        internal static Button addButton(Control p_objParent, string p_strText, int p_iX, int p_iY, EventHandler p_objHandler)
        {
            Button objButton = new Button();
            // Buttons anchor bottom-right by default, so the navigation row follows the lower
            // right corner when the control is resized; callers reset Anchor for buttons placed
            // beside a text box, such as Browse.
            objButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            objButton.Location = new Point(p_iX, p_iY);
            objButton.Size = new Size(85, 25);
            objButton.Text = p_strText;
            // The handler is wired here, so each caller passes in its own screen's click method.
            objButton.Click += p_objHandler;
            p_objParent.Controls.Add(objButton);
            return objButton;
        }
        #endregion

        #region Filter state
        //-----------------------------------------------------------------
        // Method Name : getFilterState()
        // Return Type : SerializeFilterObject
        // Description : the choices of the screen, as they are saved
        //-----------------------------------------------------------------
        internal SerializeFilterObject getFilterState()
        {
            // Only the filters, the mode, the demo flag and the PST destination go in; the
            // Unicode, image, document and header options and the Exchange log-on are not part of
            // the saved object.
            SerializeFilterObject objFilter = new SerializeFilterObject();
            objFilter.b_isDemoVer = m_bIsDemoVersion;
            objFilter.strMigrationOptionSel = m_strOptionSelected;
            // In Exchange mode there is no destination box, so the path is saved as null.
            objFilter.strDestinationPath = txtDestination != null ? txtDestination.Text.Trim() : null;
            objFilter.b_MailSelected = chkMail.Checked;
            objFilter.b_ContactSelected = chkContacts.Checked;
            objFilter.b_CalendarSelected = chkCalendar.Checked;
            objFilter.b_ToDoSelected = chkToDo.Checked;
            objFilter.b_JournalSelected = chkJournal.Checked;
            objFilter.b_Email_SentItems = chkSkipSentItems.Checked;
            objFilter.b_Email_DeletedItems = chkSkipDeletedItems.Checked;
            objFilter.b_EmailDateFilter = chkMailDate.Checked;
            // Value.Date keeps the day and drops the time, so a value picked at 14:30 is saved as
            // midnight of the same day.
            objFilter.dt_Email_ReceivedOn_From = dtpMailFrom.Value.Date;
            objFilter.dt_Email_ReceivedOn_To = dtpMailTo.Value.Date;
            objFilter.b_CalendarDateFilter = chkCalendarDate.Checked;
            objFilter.dt_Calendar_CreatedOn_From = dtpCalendarFrom.Value.Date;
            objFilter.dt_Calendar_CreatedOn_To = dtpCalendarTo.Value.Date;
            objFilter.b_ToDoDateFilter = chkToDoDate.Checked;
            objFilter.dt_ToDo_CreatedOn_From = dtpToDoFrom.Value.Date;
            objFilter.dt_ToDo_CreatedOn_To = dtpToDoTo.Value.Date;
            objFilter.b_ExcludeFolders = chkExcludeFolders.Checked;
            // Stored as typed; the comma-separated list is neither split nor trimmed here.
            objFilter.str_ExcludeFolders = txtExcludeFolders.Text;
            objFilter.b_RemoveEncryption = chkRemoveEncryption.Checked;
            // The Lotus Notes password goes into the saved object, but restoreFilterState does not
            // put it back into its box.
            objFilter.strDominoPassword = txtNotesPassword.Text;
            return objFilter;
        }

        //-----------------------------------------------------------------
        // Method Name : getExportFilterOptions()
        // Return Type : ExportFilterOptions
        // Description : the filters that the conversion applies
        //-----------------------------------------------------------------
        internal static ExportFilterOptions getExportFilterOptions(SerializeFilterObject p_objFilter)
        {
            // Copies the item, date and folder filters one to one; the demo flag, mode,
            // destination, encryption choice and password stay only in the saved object.
            ExportFilterOptions objOptions = new ExportFilterOptions();
            objOptions.MailSelected = p_objFilter.b_MailSelected;
            objOptions.ContactSelected = p_objFilter.b_ContactSelected;
            objOptions.CalendarSelected = p_objFilter.b_CalendarSelected;
            objOptions.ToDoSelected = p_objFilter.b_ToDoSelected;
            objOptions.JournalSelected = p_objFilter.b_JournalSelected;
            objOptions.Email_SentItems = p_objFilter.b_Email_SentItems;
            objOptions.Email_DeletedItems = p_objFilter.b_Email_DeletedItems;
            objOptions.EmailDateFilter = p_objFilter.b_EmailDateFilter;
            objOptions.Email_ReceivedOn_From = p_objFilter.dt_Email_ReceivedOn_From;
            objOptions.Email_ReceivedOn_To = p_objFilter.dt_Email_ReceivedOn_To;
            objOptions.CalendarDateFilter = p_objFilter.b_CalendarDateFilter;
            objOptions.Calendar_CreatedOn_From = p_objFilter.dt_Calendar_CreatedOn_From;
            objOptions.Calendar_CreatedOn_To = p_objFilter.dt_Calendar_CreatedOn_To;
            objOptions.ToDoDateFilter = p_objFilter.b_ToDoDateFilter;
            objOptions.ToDo_CreatedOn_From = p_objFilter.dt_ToDo_CreatedOn_From;
            objOptions.ToDo_CreatedOn_To = p_objFilter.dt_ToDo_CreatedOn_To;
            objOptions.ExcludeFoldersSelected = p_objFilter.b_ExcludeFolders;
            objOptions.ExcludeFolders = p_objFilter.str_ExcludeFolders;
            return objOptions;
        }

        private void saveFilterState(SerializeFilterObject p_objFilter)
        {
            try
            {
                // FileMode.Create replaces any earlier file, so only the state from the last
                // successful Convert is kept.
                using (Stream objStream = File.Open(Path.Combine(Application.StartupPath, m_strFilterDataFile), FileMode.Create))
                {
                    new BinaryFormatter().Serialize(objStream, p_objFilter);
                }
            }
            catch (Exception ex)
            {
                // A failed write is only logged, and the conversion still goes ahead without a
                // saved state.
                m_objLogFile.Error("FilterUsrCntrl class -> saveFilterState() : " + ex.Message);
            }
        }

        private void restoreFilterState()
        {
            try
            {
                string strPath = Path.Combine(Application.StartupPath, m_strFilterDataFile);
                // On a first run there is no file, and the controls keep the defaults from
                // InitializeComponent.
                if (!File.Exists(strPath))
                    return;
                SerializeFilterObject objFilter;
                using (Stream objStream = File.Open(strPath, FileMode.Open))
                {
                    // The stream is read with StateFileBinder set as the formatter's binder.
                    objFilter = (SerializeFilterObject)new BinaryFormatter { Binder = new StateFileBinder() }.Deserialize(objStream);
                }
                // A file saved in the other mode is ignored entirely, so Exchange choices never
                // carry into a PST run or the reverse.
                if (objFilter.strMigrationOptionSel != m_strOptionSelected)
                    return;
                // Only in PST mode; in Exchange mode the box is null.
                if (txtDestination != null)
                    txtDestination.Text = objFilter.strDestinationPath;
                chkMail.Checked = objFilter.b_MailSelected;
                chkContacts.Checked = objFilter.b_ContactSelected;
                chkCalendar.Checked = objFilter.b_CalendarSelected;
                chkToDo.Checked = objFilter.b_ToDoSelected;
                chkJournal.Checked = objFilter.b_JournalSelected;
                chkSkipSentItems.Checked = objFilter.b_Email_SentItems;
                chkSkipDeletedItems.Checked = objFilter.b_Email_DeletedItems;
                chkMailDate.Checked = objFilter.b_EmailDateFilter;
                // If a stored date is outside the picker's allowed range, the assignment throws.
                // The catch then leaves the controls set before this point with their restored
                // values and the rest with their defaults.
                dtpMailFrom.Value = objFilter.dt_Email_ReceivedOn_From;
                dtpMailTo.Value = objFilter.dt_Email_ReceivedOn_To;
                chkCalendarDate.Checked = objFilter.b_CalendarDateFilter;
                dtpCalendarFrom.Value = objFilter.dt_Calendar_CreatedOn_From;
                dtpCalendarTo.Value = objFilter.dt_Calendar_CreatedOn_To;
                chkToDoDate.Checked = objFilter.b_ToDoDateFilter;
                dtpToDoFrom.Value = objFilter.dt_ToDo_CreatedOn_From;
                dtpToDoTo.Value = objFilter.dt_ToDo_CreatedOn_To;
                chkExcludeFolders.Checked = objFilter.b_ExcludeFolders;
                txtExcludeFolders.Text = objFilter.str_ExcludeFolders;
                chkRemoveEncryption.Checked = objFilter.b_RemoveEncryption;
            }
            catch (Exception ex)
            {
                // Any failure, such as an unreadable file, is only logged, so the screen still
                // opens.
                m_objLogFile.Error("FilterUsrCntrl class -> restoreFilterState() : " + ex.Message);
            }
        }
        #endregion

        #region Events
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog objFolderDialog = new FolderBrowserDialog();
            // A cancelled dialog leaves the current path unchanged.
            if (objFolderDialog.ShowDialog(this) == DialogResult.OK)
                txtDestination.Text = objFolderDialog.SelectedPath;
        }

        //-----------------------------------------------------------------
        // Method Name : btnConvert_Click()
        // Description : checks the choices, keeps them and opens the StatusReport
        //-----------------------------------------------------------------
        private void btnConvert_Click(object sender, EventArgs e)
        {
            try
            {
                // Each check stops at its first message, so nothing is saved or started until all
                // pass: an item type, then a folder list when exclusion is on, then the
                // destination.
                if (!(chkMail.Checked || chkContacts.Checked || chkCalendar.Checked || chkToDo.Checked || chkJournal.Checked))
                {
                    MessageBox.Show("Please select at least one item type to export.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // A list of only spaces counts as empty.
                if (chkExcludeFolders.Checked && txtExcludeFolders.Text.Trim() == "")
                {
                    MessageBox.Show("Please enter the names of the folders to exclude.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                ExchangeInfoClass objExchInfo = null;
                if (m_strOptionSelected == "NsfToExchange")
                {
                    // A null result means checkExchangeServer has already shown the user its
                    // message.
                    objExchInfo = checkExchangeServer();
                    if (objExchInfo == null)
                        return;
                }
                else if (txtDestination.Text.Trim() == "" || !Directory.Exists(txtDestination.Text.Trim()))
                {
                    // Shown for an empty path and for a folder that does not exist; this screen
                    // never creates the folder.
                    MessageBox.Show("Please select an existing destination folder for the PST files.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The state is saved only after every check passes and before the report opens, so
                // it is kept even if the migration itself fails.
                SerializeFilterObject objFilter = getFilterState();
                saveFilterState(objFilter);

                // The four output options exist only in PST mode; in Exchange mode their null
                // boxes make each of these arguments false.
                StatusReport objStatusReport = new StatusReport(m_strOptionSelected, objFilter, getExportFilterOptions(objFilter), objExchInfo,
                    chkUnicode != null && chkUnicode.Checked, chkInlineImages != null && chkInlineImages.Checked,
                    chkAllDocuments != null && chkAllDocuments.Checked, chkInternetHeaders != null && chkInternetHeaders.Checked);
                // ShowDialog blocks until the report closes, and the using block then disposes it.
                using (objStatusReport)
                    objStatusReport.ShowDialog(this);
            }
            catch (Exception ex)
            {
                // Any exception from the checks or the report is logged with its stack trace, and
                // the screen stays open.
                m_objLogFile.Error("FilterUsrCntrl class -> btnConvert_Click() : " + ex.Message + ex.StackTrace);
            }
        }

        //-----------------------------------------------------------------
        // Method Name : checkExchangeServer()
        // Return Type : ExchangeInfoClass, null when the server does not answer as it should
        // Description : checks the Exchange server, domain, mail store and log-on in the directory
        //-----------------------------------------------------------------
        internal ExchangeInfoClass checkExchangeServer()
        {
            // Trims every entry except the password, so spaces typed around a name do not fail the
            // check while a password keeps its spaces. These boxes exist only in Exchange mode,
            // which is the only mode btnConvert_Click calls this in.
            return checkExchangeServer(txtExchServer.Text.Trim(), txtExchDomain.Text.Trim(), txtExchStore.Text.Trim(), txtExchUser.Text.Trim(), txtExchPassword.Text);
        }

        //-----------------------------------------------------------------
        // Method Name : checkExchangeServer()
        // Return Type : ExchangeInfoClass, null when the server does not answer as it should
        // Description : the check on these values; the Domino screen calls it with its own entries
        //-----------------------------------------------------------------
        internal static ExchangeInfoClass checkExchangeServer(string p_strServer, string p_strDomain, string p_strStore, string p_strUser, string p_strPassword)
        {
            // The password may be empty; the other four entries are required, and both callers
            // trim them first.
            if (p_strServer == "" || p_strDomain == "" || p_strStore == "" || p_strUser == "")
            {
                MessageBox.Show("Please enter the Exchange server, domain, mail store and user name.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            CheckExchangeValidation objValidation = new CheckExchangeValidation();
            // connectToExchange returns a status code string, which the switch turns into a
            // message for each known failure.
            string strResult = objValidation.connectToExchange(p_strServer, p_strDomain, p_strStore, p_strUser, p_strPassword);
            string strMessage = null;
            switch (strResult)
            {
                // Only this code leaves strMessage null and lets the method build a result.
                case "NO_ERROR":
                    break;
                case "SERVER_NAME_NOT_FOUND":
                    strMessage = "The Exchange server is not found. Please check the server name.";
                    break;
                case "LOG_ON_FAILURE":
                    strMessage = "Logon failure: unknown user name or bad password.";
                    break;
                case "DOMAIN_NAME_INVALID":
                    strMessage = "The domain name is not valid.";
                    break;
                case "MAILSTORE_NAME_NOT_FOUND":
                    strMessage = "The mail store is not found on the Exchange server.";
                    break;
                // Any other code, null included, ends up here, so an unexpected answer is treated
                // as a failure.
                default:
                    strMessage = "Unable to connect to the Exchange server.";
                    break;
            }
            if (strMessage != null)
            {
                MessageBox.Show(strMessage, MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            // Besides the typed entries, the result carries m_strHomeMDBPath, m_strHomeMTAPath and
            // m_strExchHomeServerName as the validation object left them after connectToExchange.
            ExchangeInfoClass objExchInfo = new ExchangeInfoClass();
            objExchInfo.m_strServerName = p_strServer;
            objExchInfo.m_strDomainName = p_strDomain;
            objExchInfo.m_strMailStoreName = p_strStore;
            objExchInfo.m_strUserName = p_strUser;
            objExchInfo.m_strPassword = p_strPassword;
            objExchInfo.m_strHomeMDBPath = objValidation.m_strHomeMDBPath;
            objExchInfo.m_strHomeMTAPath = objValidation.m_strHomeMTAPath;
            objExchInfo.m_strExchHomeServerName = objValidation.m_strExchHomeServerName;
            return objExchInfo;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // The previous step is rebuilt from scratch and this control is removed from the
            // panel; its choices are saved only on Convert, not on the way back.
            m_objMainForm.pnlMainBody.Controls.Clear();
            BulkMigrationUsrCntrl objBulkCntrl = new BulkMigrationUsrCntrl(m_objMainForm, m_strOptionSelected);
            objBulkCntrl.Dock = DockStyle.Fill;
            m_objMainForm.pnlMainBody.Controls.Add(objBulkCntrl);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing the main form ends the wizard without saving this screen's choices.
            m_objMainForm.Close();
        }
        #endregion
    }
}
