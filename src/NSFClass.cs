/*
 * Reads one Domino mail database through the Domino interop and turns its mail, calendar, to-do,
 * contact and group documents into in-memory DataTables, extracting file attachments to disk along
 * the way. populateDataTable is the entry point: it opens the database, derives an attachment
 * folder, and then, driven by the ExportFilterOptions flags, calls the get*Table builders. Each
 * builder first creates its table's columns and then walks a named view document by document
 * through an add*TableData method, which reads items with GetItemValue and appends a row whose
 * values must follow the column order. In view mode the Inbox, calendar, to-do and contact walks
 * stop at 20 documents and nothing is extracted, while missing or empty folders get a placeholder
 * row whose Empty column is "True". The export methods hand this instance to the mediator, and
 * every catch logs through log4net and carries on, so a failed step leaves a table null or partly
 * filled instead of throwing.
 */
#region Using Directives

using System;
using System.Collections;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Domino;
using log4net;
using log4net.Appender;

#endregion

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Holds one database's handles, filter and result tables between calls. populateDataTable
    /// fills the public tables, and exportToPst, exportToExchange and createMailboxUsers hand this
    /// same instance to m_objMediator, so the tables they expose are only filled if
    /// populateDataTable has already run on this instance. A second populateDataTable call rebuilds
    /// each selected table from scratch, because every create*Table method allocates a new
    /// DataTable.
    /// </summary>
    class NSFClass : MigrationType
    {
        #region Variables

        /// <summary>
        /// Set from f_bViewNsf at the start of populateDataTable. When true, the Inbox, calendar,
        /// to-do and contact walks stop after 20 documents, getMailTable returns right after the
        /// Inbox, and attachmentPath is null so no attachment is written; the user-folder and group
        /// walks have no such cap.
        /// </summary>
        private bool m_bViewNsf;
        /// <summary>
        /// Written through the NSFName property, which has only a setter.
        /// </summary>
        public string strNSFName = null;
        public int iFolderCnt = 0;
        /// <summary>
        /// Root folder for extracted files: Application.StartupPath combined with the database file
        /// name minus its extension, created if absent. It is null in view mode, and getAttachment
        /// is then never reached because each caller checks m_bViewNsf first.
        /// </summary>
        public string attachmentPath = null;
        /// <summary>
        /// Results handed out to callers. populateDataTable assigns each one from the matching
        /// get*Table return value, so after a run they point at the same objects as the private
        /// tables below. A builder that catches an exception returns null here while its private
        /// table keeps the rows added so far, and a table whose filter flag is off keeps whatever
        /// it held before.
        /// </summary>
        public DataTable objMailTable, objContactsTable, objToDoTable, objCalenderTable, objGroupTable;

        /// <summary>
        /// Mail database opened by populateDataTable on the named server; every mail, calendar,
        /// to-do, group and user-folder read starts from it.
        /// </summary>
        public NotesDatabase _serverDatabase = null;
        /// <summary>
        /// Groups view and the group document currently being read; getGroupTable uses the pair as
        /// its cursor, so after a full walk _GroupDoc is null.
        /// </summary>
        public NotesView _GroupView = null;
        public NotesDocument _GroupDoc = null;


        public NotesViewEntryCollection notesViewCollection = null;
        /// <summary>
        /// Working database handle that each builder overwrites before use: the mail database for
        /// mail, to-do, calendar and user folders, but the server's names.nsf inside
        /// getContactTable. Because getOtherFolderTable resets it to the mail database, running it
        /// after getContactTable still reads the right views.
        /// </summary>
        private NotesDatabase _localDatabase = null;

        public NotesView _peopleView = null;
        public NotesView _contactView = null;

        /// <summary>
        /// Logon control passed to the two-argument constructor; the other constructors leave it
        /// null.
        /// </summary>
        public LogonUserControl m_objLogonUsrCntrl = null;

        /// <summary>
        /// Filter saved by populateDataTable and read by every add*TableData method for its date
        /// range and by getMailTable and getOtherFolderTable for folder choices. Those methods
        /// dereference it directly, so they must only run after populateDataTable has stored it.
        /// </summary>
        private ExportFilterOptions m_ExportFilter;

        /// <summary>
        /// Backing tables that the add*TableData and AddBlank* methods append to. Each is created
        /// by its create*Table method, and the value order in every row those methods build must
        /// match the column order defined there, because DataRowCollection.Add(object[]) fills
        /// columns by position.
        /// </summary>
        private DataTable mailTable;
        private DataTable toDoTable;
        private DataTable calenderTable;
        private DataTable contactTable;
        private DataTable GroupTable;
        /// <summary>
        /// Folder names to skip in getOtherFolderTable, upper-cased by getExcludedFolders. When
        /// exclusion is off it holds only the lower-case marker "arrayempty", which can never equal
        /// an upper-cased folder name, so the list is never empty yet excludes nothing.
        /// </summary>
        private ArrayList m_arrFolderList;

        /// <summary>
        /// Static logger shared by every instance; every catch block in this class writes to it and
        /// then carries on instead of rethrowing.
        /// </summary>
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("NSFClass class");
        /// <summary>
        /// Counter used to name Dup_N folders for attachment name clashes. It is static and each
        /// clash adds one, so the numbers keep rising across documents, folders and instances
        /// within the process; for example the third clash seen anywhere goes to Dup_3.
        /// </summary>
        public static int attachCnt = 0;

        #endregion

        #region "Constructor"
        /// <summary>
        /// Keeps the logon control and passes the mediator to the base class, which is where the
        /// m_objMediator used by the export methods comes from.
        /// </summary>
        public NSFClass(DominoExchangeMediator mediator, LogonUserControl p_objLogonUsrCntrl)
            :base(mediator)
        {
            m_objLogonUsrCntrl = p_objLogonUsrCntrl;
        }
        /// <summary>
        /// Keeps only the mediator; m_objLogonUsrCntrl stays null.
        /// </summary>
        public NSFClass(DominoExchangeMediator mediator)
            : base(mediator)
        {
        }
        /// <summary>
        /// Fields keep their declared defaults, including a null logon control.
        /// </summary>
        public NSFClass()
        {
        }
        #endregion

        #region Properties


        /// <summary>
        /// Write-only: stores the value in strNSFName and offers no getter.
        /// </summary>
        public string NSFName
        {
            set { strNSFName = value; }
        }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Delegates PST export to the mediator, passing this instance so it can reach the tables
        /// built by populateDataTable. Any exception is logged with its message only and swallowed,
        /// so the caller cannot tell failure from success.
        /// </summary>
        public void exportToPst(string p_strPstPath, StatusReport p_objStatusReport)
        {
            try
            {
                m_objMediator.exportToPstFile(p_strPstPath, this,p_objStatusReport);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass -> exportToPst() : " + ex.Message);

            }
        }

        /// <summary>
        /// Hands mailbox creation for p_strMailboxName to the mediator together with the Exchange
        /// settings and this instance; failures are logged and not rethrown.
        /// </summary>
        public void createMailboxUsers(ExchangeInfoClass p_objExchInfo, string p_strMailboxName)
        {
            try
            {
                m_objMediator.createMailboxUser(p_objExchInfo, p_strMailboxName, this);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass class -> createMailboxUsers() : " + ex.Message);
              
            }
        }

        /// <summary>
        /// Passes the Exchange server and domain names and this instance to the mediator's
        /// importNSFToExchnage; as with the other delegating methods, exceptions stop here after
        /// being logged.
        /// </summary>
        public void exportToExchange(string p_strExchServerName, string p_strExchDomainName, StatusReport p_objStatusReport)
        {
            try
            {
                m_objMediator.importNSFToExchnage(p_strExchServerName, p_strExchDomainName, this, p_objStatusReport);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass class -> exportToExchange() : " + ex.Message);
            }

        }

        /// <summary>
        /// Entry point that loads the selected content of one mail database. Order: store the view
        /// flag and filter, open mail//nsfName on ServerName, derive attachmentPath, build the
        /// mail, to-do, calendar and contact plus group tables for the flags that are set, then,
        /// when any content flag is set, scan user folders. A single try covers all of it, so an
        /// exception in any step is logged and every later step is skipped, while tables built
        /// before it stay assigned.
        /// </summary>
        public void populateDataTable(NotesSession _lotesNotesSession, string nsfName, string strPass, string ServerName,ExportFilterOptions p_ExportFilter, bool f_bViewNsf)
        {
            string fileName = null;

            try
            {
                m_bViewNsf = f_bViewNsf;
                m_ExportFilter = p_ExportFilter;
                // Opens the database at "mail//" plus nsfName relative to the server's data
                // directory; the false argument asks Domino not to create it when absent.
                _serverDatabase = _lotesNotesSession.GetDatabase(ServerName, "mail//" + nsfName, false);

                // A null handle ends the call before any table or attachment folder is touched, so
                // all tables keep their previous contents.
                if (_serverDatabase == null)
                {
                    return;
                }

                // Takes the part after the last backslash, then the second-to-last dot-separated
                // piece: "dept\box1.nsf" gives "box1", and "a.b.nsf" gives "b". A name with no dot
                // makes the index -1, which throws and ends populateDataTable through its catch
                // with nothing loaded.
                string[] tokens = nsfName.Split('\\');
                fileName = tokens[(tokens.Length) - 1];
                tokens = fileName.Split('.');

                fileName = tokens[tokens.Length - 2];

                // Outside view mode a folder named after the database is created under the
                // application's startup folder; getAttachment later writes each kind of content
                // into a subfolder of it named by its FolderName argument.
                if (!m_bViewNsf)
                {
                    attachmentPath = Path.Combine(Application.StartupPath, fileName);
                    if (Directory.Exists(attachmentPath) == false)
                    {
                        // Created once per database; files already inside are kept and take part
                        // in getAttachment's name-clash check.
                        Directory.CreateDirectory(attachmentPath);
                    }
                }
                else
                {
                    // View mode never writes attachments, so no folder is created and the path
                    // stays null.
                    attachmentPath = null;

                }

                // Each flag is tested on its own; any combination may be set, and a table whose
                // flag is off is not rebuilt on this run.
                if (m_ExportFilter.MailSelected)
                {
                    // getMailTable reads the standard Inbox, Sent, Drafts, Trash and JunkMail
                    // views; user folders are appended to the same table later by
                    // getOtherFolderTable.
                    objMailTable = getMailTable(_serverDatabase,attachmentPath);
                }
                if (m_ExportFilter.ToDoSelected)
                {
                    objToDoTable = getToDoTable(_serverDatabase,attachmentPath);
                }
                if (m_ExportFilter.CalendarSelected)
                {
                    objCalenderTable = getCalenderTable(_serverDatabase,attachmentPath);
                }
                // Contacts come from names.nsf on ServerName rather than from the mail database,
                // while groups come from the mail database's Groups view; both are loaded under
                // the one contacts flag.
                if (m_ExportFilter.ContactSelected)
                {
                    // A failure inside getContactTable is caught there and returns null, so the
                    // groups call below still runs.
                    objContactsTable = getContactTable(_lotesNotesSession, ServerName);
                    // getGroupTable has no try of its own, so an exception from it lands in this
                    // method's catch and skips the folder scan below.
                    objGroupTable = getGroupTable(_lotesNotesSession, _serverDatabase, nsfName);
                }
                // User folders are scanned whenever any of the four content flags is set, and only
                // after the standard tables exist, because the scan appends to the tables for the
                // selected kinds and AddBlankCalendarTable, AddBlankToDoTable and
                // AddBlankContactTable read their tables without a null check.
                if (m_ExportFilter.MailSelected || m_ExportFilter.CalendarSelected || m_ExportFilter.ContactSelected || m_ExportFilter.ToDoSelected)
                {
                    m_arrFolderList = new ArrayList();
                    // With exclusion on, the comma-separated names become an upper-case list;
                    // otherwise the list holds only "arrayempty", which matches nothing because
                    // folder names are compared after ToUpper.
                    if (m_ExportFilter.ExcludeFoldersSelected)
                    {
                        m_arrFolderList = getExcludedFolders(m_ExportFilter.ExcludeFolders);
                    }
                    else
                    {
                        m_arrFolderList.Add("arrayempty");
                    }
                   // Runs even when only contacts are selected; in that case each Memo document in
                   // a user folder adds one placeholder contact row.
                   getOtherFolderTable(_serverDatabase,attachmentPath,m_arrFolderList);
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; nothing is rethrown and callers get no result code.
                m_objLogFile.Error("NSFClass class : populateDataTable : " + ex.Message);
            }
        }

        /// <summary>
        /// Turns a comma-separated list into trimmed upper-case names, e.g. " Inbox ,Old Mail"
        /// gives "INBOX" and "OLD MAIL". An empty string yields one empty entry, and a null
        /// argument throws out to populateDataTable's catch, which then skips the folder scan.
        /// </summary>
        private ArrayList getExcludedFolders(string FolderNames)
        {
            ArrayList arrExludedFolderList = new ArrayList();
            string[] FolderList = null;
            string FolderName = null;
            FolderList = FolderNames.Split(',');
            // The loop variable hides the public field of the same name, which this method leaves
            // unchanged.
            for (int iFolderCnt = 0; iFolderCnt < FolderList.Length; iFolderCnt++)
            {
                // Entries are trimmed and upper-cased here because getOtherFolderTable and
                // checkChildOfExcludeFolder upper-case the folder names before comparing, so
                // "inbox" in the option still matches a folder named "Inbox".
                FolderName = FolderList[iFolderCnt].Trim().ToUpper();
                arrExludedFolderList.Add(FolderName);
            }
           
            return arrExludedFolderList;
        }

        private void populateGridViewTable(NotesSession _lotesNotesSession, string nsfName, string strPass, string ServerName)
        {

            try
            {

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass class : populateDataTable : " + ex.Message);
            }
        }

        /// <summary>
        /// Walks the calendar view from docCalendarDoc to its end, one addCalendarTableData call
        /// per document. addCalendarTableData catches its own errors, so a bad document only loses
        /// its row; an exception from GetNextDocument ends the walk through this method's catch
        /// with the rows added so far kept.
        /// </summary>
        private void insertCalendarData(NotesView calendarView, NotesDocument docCalendarDoc, string attachmentPath)
        {
           
            int cnt = 0;
            try
            {
                while (docCalendarDoc != null)
                {
                    // In view mode the count check runs before each document, so documents 0 to 19
                    // are added and the method returns when the 21st is reached.
                    if (m_bViewNsf && cnt == 20)
                        return;

                    // The document is passed by ref but addCalendarTableData does not replace it,
                    // so GetNextDocument then advances from the same document.
                    addCalendarTableData(calendarView, ref docCalendarDoc,attachmentPath);
                    cnt++;
                    // Without a view there is no way to advance, so only the first document is
                    // read.
                    if (calendarView != null)
                    {
                        docCalendarDoc = calendarView.GetNextDocument(docCalendarDoc);
                    }
                    else
                    {
                        docCalendarDoc = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows already added stay in calenderTable; getCalenderTable still returns it.
                m_objLogFile.Error("NSFClass class : insertCalendarData : " + ex.Message);
            }
        }
   
        /// <summary>
        /// Turns one document into a calenderTable row, but only when its Form is "Appointment";
        /// any other document adds nothing. Each item is read as the first entry of GetItemValue's
        /// array and converted with as string, so numbers and dates in these fields become null. An
        /// empty value array or a failed hard cast throws, and the catch drops the whole row after
        /// logging.
        /// </summary>
        private void addCalendarTableData(NotesView calendarView, ref NotesDocument docCalendarDoc, string attachmentPath)
        {
           
            try
            {
                // A non-Appointment document is skipped without a placeholder, so a calendar view
                // holding only other forms can leave calenderTable without any rows.
                if (((object[])docCalendarDoc.GetItemValue("Form"))[0].ToString() == "Appointment")
                {
                    #region Variables

                    // Body is taken as its first value's string and labelled "Plain Text" in
                    // bodyFormat; no formatting information is carried.
                    string Body = (((object[])docCalendarDoc.GetItemValue("Body"))[0] as string);
                    string bodyFormat = "Plain Text";
                    string AltChair = (((object[])docCalendarDoc.GetItemValue("AltChair"))[0] as string);
                    string AppointmentType = (((object[])docCalendarDoc.GetItemValue("AppointmentType"))[0] as string);
                    string ApptUNID = (((object[])docCalendarDoc.GetItemValue("ApptUNID"))[0] as string);
                    string BookFreeTime = (((object[])docCalendarDoc.GetItemValue("BookFreeTime"))[0] as string);
                    string Broadcast = (((object[])docCalendarDoc.GetItemValue("Broadcast"))[0] as string);
                    string CalenderDateTime = (((object[])docCalendarDoc.GetItemValue("AltChair"))[0] as string);
                    string Categories = null;
                    string CategoriesTable = null;
                    string CategoriesElements = null;
                    // Multi-valued Categories are joined with commas, skipping null and empty
                    // entries: ["Work","","Team"] gives "Work,Team", all-empty gives "", and no
                    // values at all gives "". When the first entry is not a string, the first
                    // entry's as-string result, null, is stored instead.
                    if (((object[])docCalendarDoc.GetItemValue("Categories")).Length > 0)
                    {
                        CategoriesTable = (((object[])docCalendarDoc.GetItemValue("Categories"))[0] as string);
                        if (CategoriesTable != null)
                        {
                            for (int i = 0; i < ((object[])docCalendarDoc.GetItemValue("Categories")).Length; i++)
                            {
                                CategoriesElements = (((object[])docCalendarDoc.GetItemValue("Categories"))[i] as string);
                                if (CategoriesElements != null && CategoriesElements != "")
                                {
                                    Categories = Categories + CategoriesElements + ",";

                                }
                            }

                            if (Categories != null && Categories != "")
                            {
                                Categories = Categories.Remove(Categories.Length - 1);
                            }
                            else
                            {
                                Categories = "";
                            }
                        }
                        else
                        {
                            Categories = (((object[])docCalendarDoc.GetItemValue("Categories"))[0] as string);
                        }
                    }
                    else
                    {
                        Categories = "";
                    }  
                    string Chair = (((object[])docCalendarDoc.GetItemValue("Chair"))[0] as string);
                    string Subject = (((object[])docCalendarDoc.GetItemValue("Subject"))[0] as string);
                    string ConferenceCallInfo = (((object[])docCalendarDoc.GetItemValue("ConferenceCallInfo"))[0] as string);
                    string dispAlarms = (((object[])docCalendarDoc.GetItemValue("dispAlarms"))[0] as string);
                    string dispAlarmsRd = (((object[])docCalendarDoc.GetItemValue("dispAlarmsRd"))[0] as string);
                    // This one is a hard cast, not as: a non-string dispAppointmentType throws
                    // InvalidCastException and the catch drops the appointment's row.
                    string dispAppointmentType = (string)((object[])docCalendarDoc.GetItemValue("dispAppointmentType"))[0];
                    string dispBodyDocLink = (((object[])docCalendarDoc.GetItemValue("dispBodyDocLink"))[0] as string);
                    string dispDuplicateEntry = (((object[])docCalendarDoc.GetItemValue("dispDuplicateEntry"))[0] as string);
                    string DispDuration = (((object[])docCalendarDoc.GetItemValue("DispDuration"))[0] as string);
                    string dispDuration_1 = (((object[])docCalendarDoc.GetItemValue("dispDuration_1"))[0] as string);
                    string dispMeetingPassword = (((object[])docCalendarDoc.GetItemValue("dispMeetingPassword"))[0] as string);
                    string dispMeetingPassword_1 = (((object[])docCalendarDoc.GetItemValue("dispMeetingPassword_1"))[0] as string);
                    string dispReadRepeatDateList = (((object[])docCalendarDoc.GetItemValue("dispReadRepeatDateList"))[0] as string);
                    string dispRepeatAdjust = (((object[])docCalendarDoc.GetItemValue("dispRepeatAdjust"))[0] as string);
                    string dispRepeatDateList = (((object[])docCalendarDoc.GetItemValue("dispRepeatDateList"))[0] as string);
                    string dispRepeateDates = (((object[])docCalendarDoc.GetItemValue("dispRepeateDates"))[0] as string);
                    string dispRepeateText = (((object[])docCalendarDoc.GetItemValue("dispRepeateText"))[0] as string);
                    string dispRestrictAttendence = (((object[])docCalendarDoc.GetItemValue("dispRestrictAttendence"))[0] as string);
                    string Encrypt = (((object[])docCalendarDoc.GetItemValue("Encrypt"))[0] as string);
                    string EndTimeZone = (((object[])docCalendarDoc.GetItemValue("EndTimeZone"))[0] as string);
                    string EnterBlindCopyTo = (((object[])docCalendarDoc.GetItemValue("EnterBlindCopyTo"))[0] as string);
                    string EnterCopyTo = (((object[])docCalendarDoc.GetItemValue("EnterCopyTo"))[0] as string);
                    string EnterSendTo = (((object[])docCalendarDoc.GetItemValue("EnterSendTo"))[0] as string);
                    string ExcludeFromView = (((object[])docCalendarDoc.GetItemValue("ExcludeFromView"))[0] as string);
                    string form = (((object[])docCalendarDoc.GetItemValue("Form"))[0] as string);
                    string From = (((object[])docCalendarDoc.GetItemValue("From"))[0] as string);
                    string ISBroadcast = (((object[])docCalendarDoc.GetItemValue("ISBroadcast"))[0] as string);
                    string LanguagePreference = (((object[])docCalendarDoc.GetItemValue("LanguagePreference"))[0] as string);
                    string LocalTimeZone = (((object[])docCalendarDoc.GetItemValue("LocalTimeZone"))[0] as string);
                    string Location = (((object[])docCalendarDoc.GetItemValue("Location"))[0] as string);
                    string Logo = (((object[])docCalendarDoc.GetItemValue("Logo"))[0] as string);
                    string MailOptions = (((object[])docCalendarDoc.GetItemValue("MailOptions"))[0] as string);
                    string NamePreference = (((object[])docCalendarDoc.GetItemValue("NamePreference"))[0] as string);
                    string Notes = (((object[])docCalendarDoc.GetItemValue("Notes"))[0] as string);
                    string OnlineLocation = (((object[])docCalendarDoc.GetItemValue("OnlineLocation"))[0] as string);
                    string OnlineMeeting = (((object[])docCalendarDoc.GetItemValue("OnlineMeeting"))[0] as string);
                    string OnlinePlace = (((object[])docCalendarDoc.GetItemValue("OnlinePlace"))[0] as string);
                    string OrgConfidential = (((object[])docCalendarDoc.GetItemValue("OrgConfidential"))[0] as string);
                    string OrgTable = (((object[])docCalendarDoc.GetItemValue("OrgTable"))[0] as string);
                    string PreventCounter = (((object[])docCalendarDoc.GetItemValue("PreventCounter"))[0] as string);
                    string PreventDelegate = (((object[])docCalendarDoc.GetItemValue("PreventDelegate"))[0] as string);
                    string Principal = (((object[])docCalendarDoc.GetItemValue("Principal"))[0] as string);
                    string R5track = (((object[])docCalendarDoc.GetItemValue("R5track"))[0] as string);
                    string ReadOnlineLocation = (((object[])docCalendarDoc.GetItemValue("ReadOnlineLocation"))[0] as string);
                    string Resources = (((object[])docCalendarDoc.GetItemValue("Resources"))[0] as string);
                    string ReturnReceipt = (((object[])docCalendarDoc.GetItemValue("ReturnReceipt"))[0] as string);
                    string RoomToReserve = (((object[])docCalendarDoc.GetItemValue("RoomToReserve"))[0] as string);
                    string SaveOptions = (((object[])docCalendarDoc.GetItemValue("SaveOptions"))[0] as string);
                    string SchedulerSwitcher = (((object[])docCalendarDoc.GetItemValue("SchedulerSwitcher"))[0] as string);
                    string Sign = (((object[])docCalendarDoc.GetItemValue("Sign"))[0] as string);
                    string StartTimeZone = (((object[])docCalendarDoc.GetItemValue("StartTimeZone"))[0] as string);
                    string ClientSupportsAltName = (((object[])docCalendarDoc.GetItemValue("ClientSupportsAltName"))[0] as string);
                    string tmpAdditionalInviteeButton = (((object[])docCalendarDoc.GetItemValue("tmpAdditionalInviteeButton"))[0] as string);
                    string tmpAdditionalRoomsButton = (((object[])docCalendarDoc.GetItemValue("tmpAdditionalRoomsButton"))[0] as string);
                    string tmpAppointmentType = (((object[])docCalendarDoc.GetItemValue("tmpAppointmentType"))[0] as string);
                    string tmpBroadcast = (((object[])docCalendarDoc.GetItemValue("tmpBroadcast"))[0] as string);
                    string tmpChair = (((object[])docCalendarDoc.GetItemValue("tmpChair"))[0] as string);
                    string tmpConfCallInfo = (((object[])docCalendarDoc.GetItemValue("tmpConfCallInfo"))[0] as string);
                    string tmpDefDuration = (((object[])docCalendarDoc.GetItemValue("tmpDefDuration"))[0] as string);
                    string tmpDelegee = (((object[])docCalendarDoc.GetItemValue("tmpDelegee"))[0] as string);
                    string tmpDuration = (((object[])docCalendarDoc.GetItemValue("tmpDuration"))[0] as string);
                    string tmpEndDate1 = (((object[])docCalendarDoc.GetItemValue("tmpEndDate1"))[0] as string);
                    string tmpEndDateTZText = (((object[])docCalendarDoc.GetItemValue("tmpEndDateTZText"))[0] as string);
                    string tmpEndTime1 = (((object[])docCalendarDoc.GetItemValue("tmpEndTime1"))[0] as string);
                    string tmpEndTimeTZTText = (((object[])docCalendarDoc.GetItemValue("tmpEndTimeTZTText"))[0] as string);
                    string tmpEndTime_Local = (((object[])docCalendarDoc.GetItemValue("tmpEndTime_Local"))[0] as string);
                    string tmpEventLabel = (((object[])docCalendarDoc.GetItemValue("tmpEventLabel"))[0] as string);
                    string tmpFYIAttendees = (((object[])docCalendarDoc.GetItemValue("tmpFYIAttendees"))[0] as string);
                    string tmpHideTimeZone = (((object[])docCalendarDoc.GetItemValue("tmpHideTimeZone"))[0] as string);
                    string tmpICALCompatibilityMode = (((object[])docCalendarDoc.GetItemValue("tmpICALCompatibilityMode"))[0] as string);
                    string tmpInviteeName = (((object[])docCalendarDoc.GetItemValue("tmpInviteeName"))[0] as string);
                    string tmpLocation = (((object[])docCalendarDoc.GetItemValue("tmpLocation"))[0] as string);
                    string tmpLocationOnly = (((object[])docCalendarDoc.GetItemValue("tmpLocationOnly"))[0] as string);
                    string tmpLongDayNames = (((object[])docCalendarDoc.GetItemValue("tmpLongDayNames"))[0] as string);
                    string tmpMonthsNames = (((object[])docCalendarDoc.GetItemValue("tmpMonthsNames"))[0] as string);
                    string tmpNoActionBar = (((object[])docCalendarDoc.GetItemValue("tmpNoActionBar"))[0] as string);
                    string tmpOEMClient = (((object[])docCalendarDoc.GetItemValue("tmpOEMClient"))[0] as string);
                    string tmpOptionalAttendees = (((object[])docCalendarDoc.GetItemValue("tmpOptionalAttendees"))[0] as string);
                    string tmpOwner = (((object[])docCalendarDoc.GetItemValue("tmpOwner"))[0] as string);
                    string tmpOwnerHW = (((object[])docCalendarDoc.GetItemValue("tmpOwnerHW"))[0] as string);
                    string tmpParticipantHW = (((object[])docCalendarDoc.GetItemValue("tmpParticipantHW"))[0] as string);
                    string tmpReadCategories = (((object[])docCalendarDoc.GetItemValue("tmpReadCategories"))[0] as string);

                    // FYI attendees are joined the same way as Categories, skipping null and empty
                    // names, e.g. ["A","B"] becomes "A,B", and no values gives "".
                    string tmpReadFYIAttendees = null;
                    string tmpReadFYIAttendeesTable = null;
                    string tmpReadFYIAttendeesElements = null;
                    if (((object[])docCalendarDoc.GetItemValue("tmpReadFYIAttendees")).Length > 0)
                    {
                        tmpReadFYIAttendeesTable = (((object[])docCalendarDoc.GetItemValue("tmpReadFYIAttendees"))[0] as string);
                        if (tmpReadFYIAttendeesTable != null)
                        {
                            for (int i = 0; i < ((object[])docCalendarDoc.GetItemValue("tmpReadFYIAttendees")).Length; i++)
                            {
                                tmpReadFYIAttendeesElements = (((object[])docCalendarDoc.GetItemValue("tmpReadFYIAttendees"))[i] as string);
                                if (tmpReadFYIAttendeesElements != null && tmpReadFYIAttendeesElements != "")
                                {
                                    tmpReadFYIAttendees = tmpReadFYIAttendees + tmpReadFYIAttendeesElements + ",";

                                }
                            }

                            if (tmpReadFYIAttendees != null && tmpReadFYIAttendees != "")
                            {
                                tmpReadFYIAttendees = tmpReadFYIAttendees.Remove(tmpReadFYIAttendees.Length - 1);
                            }
                            else
                            {
                                tmpReadFYIAttendees = "";
                            }
                        }
                        else
                        {
                            tmpReadFYIAttendees = (((object[])docCalendarDoc.GetItemValue("tmpReadFYIAttendees"))[0] as string);
                        }
                    }
                    else
                    {
                        tmpReadFYIAttendees = "";
                    }                   
                    // Optional attendees use the same join; an item with no values stores ""
                    // rather than null.
                    string tmpReadOptionalAttendees = null;
                    string tmpReadOptionalAttendeesTable = null;
                    string tmpReadOptionalAttendeesElements = null;
                    if (((object[])docCalendarDoc.GetItemValue("tmpReadOptionalAttendees")).Length > 0)
                    {
                        tmpReadOptionalAttendeesTable = (((object[])docCalendarDoc.GetItemValue("tmpReadOptionalAttendees"))[0] as string);
                        if (tmpReadOptionalAttendeesTable != null)
                        {
                            for (int i = 0; i < ((object[])docCalendarDoc.GetItemValue("tmpReadOptionalAttendees")).Length; i++)
                            {
                                tmpReadOptionalAttendeesElements = (((object[])docCalendarDoc.GetItemValue("tmpReadOptionalAttendees"))[i] as string);
                                if (tmpReadOptionalAttendeesElements != null && tmpReadOptionalAttendeesElements != "")
                                {
                                    tmpReadOptionalAttendees = tmpReadOptionalAttendees + tmpReadOptionalAttendeesElements + ",";

                                }
                            }

                            if (tmpReadOptionalAttendees != null && tmpReadOptionalAttendees != "")
                            {
                                tmpReadOptionalAttendees = tmpReadOptionalAttendees.Remove(tmpReadOptionalAttendees.Length - 1);
                            }
                            else
                            {
                                tmpReadOptionalAttendees = "";
                            }
                        }
                        else
                        {
                            tmpReadOptionalAttendees = (((object[])docCalendarDoc.GetItemValue("tmpReadOptionalAttendees"))[0] as string);
                        }
                    }
                    else
                    {
                        tmpReadOptionalAttendees = "";
                    }                   
                    // Required attendees use the same join, so all three attendee columns hold
                    // comma-separated names with no trailing comma.
                    string tmpReadRequiredAttendees = null;
                    string tmpReadRequiredAttendeesTable = null;
                    string tmpReadRequiredAttendeesElements = null;
                    if (((object[])docCalendarDoc.GetItemValue("tmpReadRequiredAttendees")).Length > 0)
                    {
                        tmpReadRequiredAttendeesTable = (((object[])docCalendarDoc.GetItemValue("tmpReadRequiredAttendees"))[0] as string);
                        if (tmpReadRequiredAttendeesTable != null)
                        {
                            for (int i = 0; i < ((object[])docCalendarDoc.GetItemValue("tmpReadRequiredAttendees")).Length; i++)
                            {
                                tmpReadRequiredAttendeesElements = (((object[])docCalendarDoc.GetItemValue("tmpReadRequiredAttendees"))[i] as string);
                                if (tmpReadRequiredAttendeesElements != null && tmpReadRequiredAttendeesElements != "")
                                {
                                    tmpReadRequiredAttendees = tmpReadRequiredAttendees + tmpReadRequiredAttendeesElements + ",";

                                }
                            }

                            if (tmpReadRequiredAttendees != null && tmpReadRequiredAttendees != "")
                            {
                                tmpReadRequiredAttendees = tmpReadRequiredAttendees.Remove(tmpReadRequiredAttendees.Length - 1);
                            }
                            else
                            {
                                tmpReadRequiredAttendees = "";
                            }
                        }
                        else
                        {
                            tmpReadRequiredAttendees = (((object[])docCalendarDoc.GetItemValue("tmpReadRequiredAttendees"))[0] as string);
                        }
                    }
                    else
                    {
                        tmpReadRequiredAttendees = "";
                    }                       
                    string tmpReadResources = (((object[])docCalendarDoc.GetItemValue("tmpReadResources"))[0] as string);
                    string tmpRepeatConflictDates = (((object[])docCalendarDoc.GetItemValue("tmpRepeatConflictDates"))[0] as string);
                    string tmpRepeatsText = (((object[])docCalendarDoc.GetItemValue("tmpRepeatsText"))[0] as string);
                    string tmpRequiredAttendees = (((object[])docCalendarDoc.GetItemValue("tmpRequiredAttendees"))[0] as string);
                    string tmpResources = (((object[])docCalendarDoc.GetItemValue("tmpResources"))[0] as string);
                    string tmpRID = (((object[])docCalendarDoc.GetItemValue("tmpRID"))[0] as string);
                    string tmpRIMDMP = (((object[])docCalendarDoc.GetItemValue("tmpRIMDMP"))[0] as string);
                    string tmpRIW = (((object[])docCalendarDoc.GetItemValue("tmpRIW"))[0] as string);
                    string tmpRIY = (((object[])docCalendarDoc.GetItemValue("tmpRIY"))[0] as string);
                    string tmpRoom = (((object[])docCalendarDoc.GetItemValue("tmpRoom"))[0] as string);
                    string tmpRoom1 = (((object[])docCalendarDoc.GetItemValue("tmpRoom1"))[0] as string);
                    string tmpRooms = (((object[])docCalendarDoc.GetItemValue("tmpRooms"))[0] as string);
                    string tmpRW = (((object[])docCalendarDoc.GetItemValue("tmpRW"))[0] as string);
                    string tmpScheduleSwitch = (((object[])docCalendarDoc.GetItemValue("tmpScheduleSwitch"))[0] as string);
                    string tmpSentBy = (((object[])docCalendarDoc.GetItemValue("tmpSentBy"))[0] as string);
                    string tmpSeperator = (((object[])docCalendarDoc.GetItemValue("tmpSeperator"))[0] as string);
                    string tmpShortDayNames = (((object[])docCalendarDoc.GetItemValue("tmpShortDayNames"))[0] as string);
                    string tmpStartDate1 = (((object[])docCalendarDoc.GetItemValue("tmpStartDate1"))[0] as string);
                    string tmpStartDateTZTText = (((object[])docCalendarDoc.GetItemValue("tmpStartDateTZTText"))[0] as string);
                    string tmpStartTime1 = (((object[])docCalendarDoc.GetItemValue("tmpStartTime1"))[0] as string);
                    string tmpStartTimeTZTText = (((object[])docCalendarDoc.GetItemValue("tmpStartTimeTZTText"))[0] as string);
                    string tmpStartTime_Local = (((object[])docCalendarDoc.GetItemValue("tmpStartTime_Local"))[0] as string);
                    string tmpSubEncrypt = (((object[])docCalendarDoc.GetItemValue("tmpSubEncrypt"))[0] as string);
                    string tmpSubSign = (((object[])docCalendarDoc.GetItemValue("tmpSubSign"))[0] as string);
                    string tmpTopicEdit = (((object[])docCalendarDoc.GetItemValue("tmpTopicEdit"))[0] as string);
                    string tmpTopicRead = (((object[])docCalendarDoc.GetItemValue("tmpTopicRead"))[0] as string);
                    string tmpTZText = (((object[])docCalendarDoc.GetItemValue("tmpTZText"))[0] as string);
                    string UpdateSeq = (((object[])docCalendarDoc.GetItemValue("UpdateSeq"))[0] as string); 
                    string WebDateTimeInit = (((object[])docCalendarDoc.GetItemValue("WebDateTimeInit"))[0] as string);
                    string WhiteBoardContent = (((object[])docCalendarDoc.GetItemValue("WhiteBoardContent"))[0] as string);
                    string AudioVideoFlags = (((object[])docCalendarDoc.GetItemValue("AudioVideoFlags"))[0] as string);
                    string BlindCopyTo = (((object[])docCalendarDoc.GetItemValue("BlindCopyTo"))[0] as string);
                    string CopyTo = (((object[])docCalendarDoc.GetItemValue("CopyTo"))[0] as string);
                    string DeliveryReport = (((object[])docCalendarDoc.GetItemValue("DeliveryReport"))[0] as string);
                    string dispRepeateDateList = (((object[])docCalendarDoc.GetItemValue("dispRepeateDateList"))[0] as string);
                    string dispNum = (((object[])docCalendarDoc.GetItemValue("dispNum"))[0] as string);
                    string INetBlindCopyTo = (((object[])docCalendarDoc.GetItemValue("INetBlindCopyTo"))[0] as string);
                    string INetCopyTo = (((object[])docCalendarDoc.GetItemValue("INetCopyTo"))[0] as string);
                    string INetSendTo = (((object[])docCalendarDoc.GetItemValue("INetSendTo"))[0] as string);
                    string IsExternal = (((object[])docCalendarDoc.GetItemValue("IsExternal"))[0] as string);
                    string MeetingPassword = (((object[])docCalendarDoc.GetItemValue("MeetingPassword"))[0] as string);
                    string MeetingType = (((object[])docCalendarDoc.GetItemValue("MeetingType"))[0] as string);
                    string Moderator = (((object[])docCalendarDoc.GetItemValue("Moderator"))[0] as string);
                    string OnlinePlaceToReserve = (((object[])docCalendarDoc.GetItemValue("OnlinePlaceToReserve"))[0] as string);
                    string OrgRepeat = (((object[])docCalendarDoc.GetItemValue("OrgRepeat"))[0] as string);
                    string Presenters = (((object[])docCalendarDoc.GetItemValue("Presenters"))[0] as string);
                    string RepeatForUnit = (((object[])docCalendarDoc.GetItemValue("RepeatForUnit"))[0] as string);
                    string RepeatHow = (((object[])docCalendarDoc.GetItemValue("RepeatHow"))[0] as string);
                    string RepeatInterval = (((object[])docCalendarDoc.GetItemValue("RepeatInterval"))[0] as string);
                    string Repeats = (((object[])docCalendarDoc.GetItemValue("Repeats"))[0] as string);
                    string RepeatUnit = (((object[])docCalendarDoc.GetItemValue("RepeatUnit"))[0] as string);
                    string RepeatWeekends = (((object[])docCalendarDoc.GetItemValue("RepeatWeekends"))[0] as string);
                    string RestrictAttendence = (((object[])docCalendarDoc.GetItemValue("RestrictAttendence"))[0] as string);
                    string RR2 = (((object[])docCalendarDoc.GetItemValue("RR2"))[0] as string);
                    string SametimeType = (((object[])docCalendarDoc.GetItemValue("SametimeType"))[0] as string);
                    string SendTo = (((object[])docCalendarDoc.GetItemValue("SendTo"))[0] as string);
                    string STPermissions = (((object[])docCalendarDoc.GetItemValue("STPermissions"))[0] as string);
                    string STPermPresent = (((object[])docCalendarDoc.GetItemValue("STPermPresent"))[0] as string);
                    string STRecordMeeting = (((object[])docCalendarDoc.GetItemValue("STRecordMeeting"))[0] as string);
                    string tmpappttype = (((object[])docCalendarDoc.GetItemValue("tmpappttype"))[0] as string);
                    string tmpWhichList = (((object[])docCalendarDoc.GetItemValue("tmpWhichList"))[0] as string);
                    string txtNum = (((object[])docCalendarDoc.GetItemValue("txtNum"))[0] as string);
                    string xMtg = (((object[])docCalendarDoc.GetItemValue("xMtg"))[0] as string);
                    string xToDo = (((object[])docCalendarDoc.GetItemValue("xToDo"))[0] as string);
                    // Real rows carry "False" in the Empty column; the AddBlank* placeholder rows
                    // carry "True", which lets consumers tell a folder marker from a document.
                    string Empty1 = "False";

                    #endregion
      
                    //RepeatUntil
                    System.DateTime RepeatUntil = new System.DateTime();
                    // Dates share one pattern: a DBNull first value leaves the local at new
                    // DateTime(), which equals DateTime.MinValue; empty text also gives MinValue;
                    // anything else is unboxed as DateTime. A date item arrives as a boxed
                    // DateTime, but a non-empty string or a number makes the cast throw and the
                    // row is lost, so every stored date is either real or MinValue.
                    if (!(((object[])docCalendarDoc.GetItemValue("RepeatUntil"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("RepeatUntil"))[0].ToString())))
                        {
                            RepeatUntil = (System.DateTime)((object[])docCalendarDoc.GetItemValue("RepeatUntil"))[0];
                        }
                        else if (((object[])docCalendarDoc.GetItemValue("RepeatUntil"))[0].ToString() == null)
                        {
                            RepeatUntil = System.DateTime.MinValue;
                        }
                        else
                        {
                            RepeatUntil = System.DateTime.MinValue;
                        }
                    }                    
                    //RepeatStartDate
                    System.DateTime RepeatStartDate = new System.DateTime();
                    // RepeatStartDate feeds the RepeatStartDate column and follows the same
                    // DBNull, empty and cast rules.
                    if (!(((object[])docCalendarDoc.GetItemValue("RepeatStartDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("RepeatStartDate"))[0].ToString())))
                        {
                            RepeatStartDate = (System.DateTime)((object[])docCalendarDoc.GetItemValue("RepeatStartDate"))[0];
                        }
                        else if (((object[])docCalendarDoc.GetItemValue("RepeatStartDate"))[0].ToString() == null)
                        {
                            RepeatStartDate = System.DateTime.MinValue;
                        }
                        else
                        {
                            RepeatStartDate = System.DateTime.MinValue;
                        }
                    }                    

                    //EndDate
                    System.DateTime EndDate = new System.DateTime();
                    // EndDate follows the same rules; its column is typed DateTime, so a missing
                    // value is stored as MinValue, not DBNull.
                    if (!(((object[])docCalendarDoc.GetItemValue("EndDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndDate"))[0].ToString())))
                        {
                            EndDate = (System.DateTime)((object[])docCalendarDoc.GetItemValue("EndDate"))[0];
                        }
                        else
                        {
                            EndDate = System.DateTime.MinValue;
                        }
                    }


                    //EndDateTime
                    System.DateTime EndDateTime = new System.DateTime();
                    // EndDateTime goes to its own DateTime column with the same fallbacks.
                    if (!(((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0].ToString())))
                        {
                            EndDateTime = (System.DateTime)((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0];
                        }
                        else
                        {
                            EndDateTime = System.DateTime.MinValue;
                        }
                    }


                    //StartDate
                    System.DateTime StartDate = new System.DateTime();
                    // StartDate is also the value the calendar date filter tests below, so an
                    // appointment with an empty StartDate carries MinValue and falls outside any
                    // From..To range that starts later.
                    if (!(((object[])docCalendarDoc.GetItemValue("StartDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("StartDate"))[0].ToString())))
                        {
                            StartDate = (System.DateTime)((object[])docCalendarDoc.GetItemValue("StartDate"))[0];
                        }
                        else
                        {
                            StartDate = System.DateTime.MinValue;
                        }
                    }

                    //STARTDATETIME
                    System.DateTime STARTDATETIME = new System.DateTime();
                    // STARTDATETIME is read separately from StartDate and stored in its own
                    // column; neither value is derived from the other.
                    if (!(((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0].ToString())))
                        {
                            STARTDATETIME = (System.DateTime)((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0];
                        }
                        else
                        {
                            STARTDATETIME = System.DateTime.MinValue;
                        }
                    }

                    //StartTime
                    System.DateTime StartTime = new System.DateTime();
                    if (!(((object[])docCalendarDoc.GetItemValue("StartTime"))[0].Equals(System.DBNull.Value)))
                    {
                        // StartTime adds a type test: when the first value's type is not
                        // System.DateTime it falls back to MinValue instead of throwing, so a text
                        // StartTime does not cost the row.
                        if (!(string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("StartTime"))[0].ToString())) && (((object[])docCalendarDoc.GetItemValue("StartTime"))[0].GetType().ToString().Equals("System.DateTime")))
                        {
                            StartTime = (System.DateTime)((object[])docCalendarDoc.GetItemValue("StartTime"))[0];
                        }
                        else
                        {
                            StartTime = System.DateTime.MinValue;
                        }
                    }

                    //EndTime
                    System.DateTime EndTime = new System.DateTime();
                    // EndTime has no type test, so a non-date, non-empty EndTime throws on the
                    // cast and drops the row.
                    if (!(((object[])docCalendarDoc.GetItemValue("EndTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndTime"))[0].ToString())))
                        {
                            EndTime = (System.DateTime)((object[])docCalendarDoc.GetItemValue("EndTime"))[0];
                        }
                        else
                        {
                            EndTime = System.DateTime.MinValue;
                        }
                    }
                                              
                    int Duration=0;
                    // RepeatFor becomes the int RepeatFor column: empty text gives 0, anything
                    // else goes through Convert.ToInt32, which rounds a double to the nearest
                    // integer with ties to even, e.g. 3.0 gives 3 and 2.5 gives 2; non-numeric
                    // text throws and drops the row.
                    if ((((object[])docCalendarDoc.GetItemValue("RepeatFor"))[0].ToString() == ""))
                    {
                        Duration = 0;
                    }
                    else
                    {
                        Duration = Convert.ToInt32(((object[])docCalendarDoc.GetItemValue("RepeatFor"))[0]);
                    }               
    
                    // The literal "Calendar" fills Folder_Name and Folder_Path of every calendar
                    // row, including rows from user folders, and names the attachment subfolder.
                    string tablename = "Calendar";
                    string fileArray=null;

                  
                    // Outside view mode attachments go to attachmentPath\Calendar and fileArray
                    // holds their semicolon-separated paths, or null when the document has none.
                    if (!m_bViewNsf)
                    {
                        fileArray = getAttachment(docCalendarDoc, tablename,attachmentPath);
                    }
                    
                    // With the calendar date filter on, only appointments whose StartDate falls
                    // within From..To by calendar day, both ends inclusive, get a data row; a
                    // StartDate at 15:00 on the To day still passes because only .Date is
                    // compared.
                    if (m_ExportFilter.CalendarDateFilter)
                    {

                        if (StartDate.Date >= m_ExportFilter.Calendar_CreatedOn_From.Date && StartDate.Date <= m_ExportFilter.Calendar_CreatedOn_To.Date)
                        {
                            // Values are positional: the entries must follow createCalendarTable's
                            // 172 columns in order, and a value the column type cannot take throws
                            // ArgumentException, which the catch turns into a lost row.
                            DataRowCollection drows = calenderTable.Rows;
                            drows.Add(new object[] { 0, tablename, tablename, AltChair, AppointmentType, ApptUNID, Body, bodyFormat,
                                    BookFreeTime, Broadcast, CalenderDateTime, Categories, Chair, Subject,
                                    ConferenceCallInfo, dispAlarms, dispAlarmsRd, dispAppointmentType, dispBodyDocLink,
                                    dispDuplicateEntry, DispDuration, dispDuration_1, dispMeetingPassword,
                                    dispMeetingPassword_1, dispReadRepeatDateList, dispRepeatAdjust,
                                    dispRepeatDateList, dispRepeateDates, dispRepeateText, dispRestrictAttendence,
                                    Encrypt, EndDate, EndDateTime, EndTimeZone, EnterBlindCopyTo, EnterCopyTo, EnterSendTo, ExcludeFromView,
                                    form, From, ISBroadcast, LanguagePreference, LocalTimeZone, Location, Logo,
                                    MailOptions, NamePreference, Notes, OnlineLocation, OnlineMeeting, OnlinePlace, OrgConfidential, OrgTable,
                                    PreventCounter, PreventDelegate, Principal, R5track, ReadOnlineLocation, Resources, ReturnReceipt,
                                    RoomToReserve, SaveOptions, SchedulerSwitcher, Sign, StartDate, STARTDATETIME, StartTime,
                                   StartTimeZone, ClientSupportsAltName, tmpAdditionalInviteeButton, tmpAdditionalRoomsButton,
                                    tmpAppointmentType, tmpBroadcast, tmpChair, tmpConfCallInfo, tmpDefDuration, tmpDelegee, tmpDuration,
                                    tmpEndDate1, tmpEndDateTZText, tmpEndTime1, tmpEndTimeTZTText, tmpEndTime_Local, tmpEventLabel, tmpFYIAttendees, tmpHideTimeZone,
                                    tmpICALCompatibilityMode, tmpInviteeName, tmpLocation, tmpLocationOnly, tmpLongDayNames,
                                    tmpMonthsNames, tmpNoActionBar, tmpOEMClient, tmpOptionalAttendees, tmpOwner, tmpOwnerHW,
                                    tmpParticipantHW, tmpReadCategories, tmpReadFYIAttendees, tmpReadOptionalAttendees,
                                    tmpReadRequiredAttendees, tmpReadResources, tmpRepeatConflictDates, tmpRepeatsText, tmpRequiredAttendees,
                                    tmpResources, tmpRID, tmpRIMDMP, tmpRIW, tmpRIY, tmpRoom, tmpRoom1, tmpRooms, tmpRW,
                                    tmpScheduleSwitch, tmpSentBy, tmpSeperator, tmpShortDayNames, tmpStartDate1,  tmpStartDateTZTText,
                                   tmpStartTime1, tmpStartTimeTZTText, tmpStartTime_Local, tmpSubEncrypt, tmpSubSign, tmpTopicEdit, tmpTopicRead,
                                    tmpTZText, UpdateSeq, WebDateTimeInit, WhiteBoardContent, AudioVideoFlags, BlindCopyTo, CopyTo,
                                    DeliveryReport, dispRepeateDateList, dispNum,EndTime, INetBlindCopyTo, INetCopyTo, INetSendTo,
                                    IsExternal, MeetingPassword, MeetingType, Moderator, OnlinePlaceToReserve, OrgRepeat, Presenters,
                                    Duration, RepeatForUnit, RepeatHow, RepeatInterval, Repeats, RepeatStartDate, RepeatUnit,
                                    RepeatUntil, RepeatWeekends, RestrictAttendence, RR2, SametimeType, SendTo, STPermissions,
                                    STPermPresent, STRecordMeeting, tmpappttype, tmpWhichList, txtNum, xMtg, xToDo,Empty1,fileArray});
                        }
                        else
                        {
                            // An appointment outside the date range still adds a row, a "True"
                            // placeholder for the Calendar folder, so the table grows by one row
                            // per appointment either way.
                            AddBlankCalendarTable(tablename);
                        }
                    }
                    else
                    {
                        // Without the date filter every appointment is added; this list mirrors
                        // the filtered branch value for value, so a column change must be made in
                        // both.
                        DataRowCollection drows = calenderTable.Rows;
                        drows.Add(new object[] { 0, tablename, tablename, AltChair, AppointmentType, ApptUNID, Body, bodyFormat,
                                    BookFreeTime, Broadcast, CalenderDateTime, Categories, Chair, Subject, ConferenceCallInfo, dispAlarms,
                                    dispAlarmsRd, dispAppointmentType, dispBodyDocLink, dispDuplicateEntry, DispDuration,dispDuration_1,
                                    dispMeetingPassword, dispMeetingPassword_1, dispReadRepeatDateList, dispRepeatAdjust,
                                    dispRepeatDateList, dispRepeateDates, dispRepeateText, dispRestrictAttendence,
                                    Encrypt, EndDate, EndDateTime, EndTimeZone, EnterBlindCopyTo, EnterCopyTo, EnterSendTo, ExcludeFromView,
                                    form, From, ISBroadcast, LanguagePreference, LocalTimeZone, Location, Logo,
                                    MailOptions, NamePreference, Notes, OnlineLocation, OnlineMeeting, OnlinePlace, OrgConfidential, OrgTable,
                                    PreventCounter, PreventDelegate, Principal, R5track, ReadOnlineLocation, Resources, ReturnReceipt,
                                    RoomToReserve, SaveOptions, SchedulerSwitcher, Sign, StartDate, STARTDATETIME, StartTime,
                                   StartTimeZone, ClientSupportsAltName, tmpAdditionalInviteeButton, tmpAdditionalRoomsButton,
                                    tmpAppointmentType, tmpBroadcast, tmpChair, tmpConfCallInfo, tmpDefDuration, tmpDelegee, tmpDuration,
                                    tmpEndDate1, tmpEndDateTZText, tmpEndTime1, tmpEndTimeTZTText, tmpEndTime_Local, tmpEventLabel, tmpFYIAttendees, tmpHideTimeZone,
                                    tmpICALCompatibilityMode, tmpInviteeName, tmpLocation, tmpLocationOnly, tmpLongDayNames,
                                    tmpMonthsNames, tmpNoActionBar, tmpOEMClient, tmpOptionalAttendees, tmpOwner, tmpOwnerHW,
                                    tmpParticipantHW, tmpReadCategories, tmpReadFYIAttendees, tmpReadOptionalAttendees,
                                    tmpReadRequiredAttendees, tmpReadResources, tmpRepeatConflictDates, tmpRepeatsText, tmpRequiredAttendees,
                                    tmpResources, tmpRID, tmpRIMDMP, tmpRIW, tmpRIY, tmpRoom, tmpRoom1, tmpRooms, tmpRW,
                                    tmpScheduleSwitch, tmpSentBy, tmpSeperator, tmpShortDayNames, tmpStartDate1, tmpStartDateTZTText,
                                    tmpStartTime1, tmpStartTimeTZTText, tmpStartTime_Local, tmpSubEncrypt, tmpSubSign, tmpTopicEdit, tmpTopicRead,
                                    tmpTZText, UpdateSeq, WebDateTimeInit, WhiteBoardContent, AudioVideoFlags, BlindCopyTo, CopyTo,
                                    DeliveryReport, dispRepeateDateList, dispNum,EndTime, INetBlindCopyTo, INetCopyTo, INetSendTo,
                                    IsExternal, MeetingPassword, MeetingType, Moderator, OnlinePlaceToReserve, OrgRepeat, Presenters,
                                    Duration, RepeatForUnit, RepeatHow, RepeatInterval, Repeats, RepeatStartDate, RepeatUnit,
                                    RepeatUntil, RepeatWeekends, RestrictAttendence, RR2, SametimeType, SendTo, STPermissions,
                                    STPermPresent, STRecordMeeting, tmpappttype, tmpWhichList, txtNum, xMtg, xToDo,Empty1,fileArray });

                    }
                
                }
            }
            catch (Exception ex)
            {
                // The catch keeps one bad document from stopping insertCalendarData or
                // getOtherFolderTable, which both continue with the next document.
                m_objLogFile.Error("NSFClass class : addCalendarTableData() : " + ex.Message);

            }
        }

        /// <summary>
        /// Same walk as insertCalendarData for to-do documents: capped at 20 in view mode, one
        /// addToDoTableData call per document, and an exception from GetNextDocument ends the walk
        /// with earlier rows kept.
        /// </summary>
        private void insertTodoData(NotesView toDoView, NotesDocument docTodoDoc,string attachmentPath)
        {
                    
            int cnt = 0;
            try
            {

                while (docTodoDoc != null)
                {

                    if (m_bViewNsf && cnt == 20)
                        return;



                    // addToDoTableData has no Form check, so every document the view yields
                    // becomes a data row or a placeholder.
                    addToDoTableData(toDoView, docTodoDoc,attachmentPath);
                    cnt++;
                    if (toDoView != null)
                    {
                        docTodoDoc = toDoView.GetNextDocument(docTodoDoc);
                    }
                    else
                    {
                        docTodoDoc = null;
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass class : insertTodoData : " + ex.Message);

            }
        }
        
        private void addToDoTableData(NotesView toDoView, NotesDocument docTodoDoc, string attachmentPath)
        {        
            
            try
            {

                #region Variables

                    string tablename = "ToDo";
                    // GetFirstItem yields null when the document has no Body item, and then Body
                    // and bodyFormat both stay null instead of throwing.
                    NotesItem nsfbodyItem = docTodoDoc.GetFirstItem("Body");
                    string bodyFormat  =  nsfbodyItem != null ? nsfbodyItem.type.ToString() : null;
                    string Body = nsfbodyItem != null ? nsfbodyItem.Text : null;
                    string Subject = (((object[])docTodoDoc.GetItemValue("Subject"))[0] as string);
                    string Alarms = (((object[])docTodoDoc.GetItemValue("Alarms"))[0] as string);
                    string AltChair = (((object[])docTodoDoc.GetItemValue("AltChair"))[0] as string);
                    string ApptUNID = (((object[])docTodoDoc.GetItemValue("ApptUNID"))[0] as string);
                    string BlindCopyTo = (((object[])docTodoDoc.GetItemValue("BlindCopyTo"))[0] as string);                    
                    string Categories = null;
                    string CategoriesTable = null;
                    string CategoriesElements = null;
                    // Categories are joined with commas, skipping null and empty entries, as on
                    // the calendar path: ["A","","B"] gives "A,B".
                    if (((object[])docTodoDoc.GetItemValue("Categories")).Length > 0)
                    {
                        CategoriesTable = (((object[])docTodoDoc.GetItemValue("Categories"))[0] as string);
                        if (CategoriesTable != null)
                        {
                            for (int i = 0; i < ((object[])docTodoDoc.GetItemValue("Categories")).Length; i++)
                            {
                                CategoriesElements = (((object[])docTodoDoc.GetItemValue("Categories"))[i] as string);
                                if (CategoriesElements != null && CategoriesElements != "")
                                {
                                    Categories = Categories + CategoriesElements + ",";

                                }
                            }

                            if (Categories != null && Categories != "")
                            {
                                Categories = Categories.Remove(Categories.Length - 1);
                            }
                            else
                            {
                                Categories = "";
                            }
                        }
                        else
                        {
                            Categories = (((object[])docTodoDoc.GetItemValue("Categories"))[0] as string);
                        }
                    }
                    else
                    {
                        Categories = "";
                    }
                    string Chair = (((object[])docTodoDoc.GetItemValue("Chair"))[0] as string);
                    string ClientSupportsAltName = (((object[])docTodoDoc.GetItemValue("ClientSupportsAltName"))[0] as string);
                    string CopyTo = (((object[])docTodoDoc.GetItemValue("CopyTo"))[0] as string);                    
                    string DefaultMailSaveOptions = (((object[])docTodoDoc.GetItemValue("DefaultMailSaveOptions"))[0] as string);
                    string dispDuplicateEntry = (((object[])docTodoDoc.GetItemValue("dispDuplicateEntry"))[0] as string);
                    string dispReadRepeatDateList = (((object[])docTodoDoc.GetItemValue("dispReadRepeatDateList"))[0] as string);
                    string dispRepeatAdjust = (((object[])docTodoDoc.GetItemValue("dispRepeatAdjust"))[0] as string);
                    string dispRepeatDateList = (((object[])docTodoDoc.GetItemValue("dispRepeatDateList"))[0] as string);
                    string dispRepeatText = (((object[])docTodoDoc.GetItemValue("dispRepeatText"))[0] as string);
                    string dspAlarmDays = (((object[])docTodoDoc.GetItemValue("dspAlarmDays"))[0] as string);
                    string dspGroupOwnership = (((object[])docTodoDoc.GetItemValue("dspGroupOwnership"))[0] as string);
                    string dspGroupOwnership_1 = (((object[])docTodoDoc.GetItemValue("dspGroupOwnership_1"))[0] as string);
                    string DspHistory = (((object[])docTodoDoc.GetItemValue("DspHistory"))[0] as string);
                    string dspOptions = (((object[])docTodoDoc.GetItemValue("dspOptions"))[0] as string);
                    string DueDate1 = (((object[])docTodoDoc.GetItemValue("DueDate1"))[0] as string);
                    string DueDate_1 = (((object[])docTodoDoc.GetItemValue("DueDate_1"))[0] as string);
                    string Encrypt = (((object[])docTodoDoc.GetItemValue("Encrypt"))[0] as string);
                    string EnterBlindCopyTo = (((object[])docTodoDoc.GetItemValue("EnterBlindCopyTo"))[0] as string);
                    string EnterCopyTo = (((object[])docTodoDoc.GetItemValue("EnterCopyTo"))[0] as string);
                    string EnterSendTo = (((object[])docTodoDoc.GetItemValue("EnterSendTo"))[0] as string);
                    string ExcludeFromView = (((object[])docTodoDoc.GetItemValue("ExcludeFromView"))[0] as string);
                    string form = (((object[])docTodoDoc.GetItemValue("Form"))[0] as string);
                    string From = (((object[])docTodoDoc.GetItemValue("From"))[0] as string);
                    string Importance = (((object[])docTodoDoc.GetItemValue("Importance"))[0] as string);
                    string Importance_1 = (((object[])docTodoDoc.GetItemValue("Importance_1"))[0] as string);
                    string InetBlindCopyTo = (((object[])docTodoDoc.GetItemValue("InetBlindCopyTo"))[0] as string);
                    string InetCopyTo = (((object[])docTodoDoc.GetItemValue("InetCopyTo"))[0] as string);
                    string InetSendTo = (((object[])docTodoDoc.GetItemValue("InetSendTo"))[0] as string);
                    string LanguagePreference = (((object[])docTodoDoc.GetItemValue("LanguagePreference"))[0] as string);
                    string MailOptions = (((object[])docTodoDoc.GetItemValue("MailOptions"))[0] as string);
                    string NamePreference = (((object[])docTodoDoc.GetItemValue("NamePreference"))[0] as string);
                    string SendTo = (((object[])docTodoDoc.GetItemValue("SendTo"))[0] as string);
                    string Sign = (((object[])docTodoDoc.GetItemValue("Sign"))[0] as string);
                    string SMTPKeepNotesItems = (((object[])docTodoDoc.GetItemValue("SMTPKeepNotesItems"))[0] as string);
                    string StartDate1 = (((object[])docTodoDoc.GetItemValue("StartDate1"))[0] as string);
                    string StartDate_1 = (((object[])docTodoDoc.GetItemValue("StartDate_1"))[0] as string);
                    string Subject1 = (((object[])docTodoDoc.GetItemValue("Subject"))[0] as string);
                    string TaskType = (((object[])docTodoDoc.GetItemValue("TaskType"))[0] as string);
                    string tmpActors = (((object[])docTodoDoc.GetItemValue("tmpActors"))[0] as string);
                    string tmpAppliesTo = (((object[])docTodoDoc.GetItemValue("tmpAppliesTo"))[0] as string);
                    string tmpAppliesTo_1 = (((object[])docTodoDoc.GetItemValue("tmpAppliesTo_1"))[0] as string);
                    string tmpDelegee = (((object[])docTodoDoc.GetItemValue("tmpDelegee"))[0] as string);
                    string tmpDelegee_1 = (((object[])docTodoDoc.GetItemValue("tmpDelegee_1"))[0] as string);
                    string tmpDspState = (((object[])docTodoDoc.GetItemValue("tmpDspState"))[0] as string);
                    string tmpFYI = (((object[])docTodoDoc.GetItemValue("tmpFYI"))[0] as string);
                    string tmpInviteeName = (((object[])docTodoDoc.GetItemValue("tmpInviteeName"))[0] as string);
                    string tmpMoreText = (((object[])docTodoDoc.GetItemValue("tmpMoreText"))[0] as string);
                    string tmpNoActionBar = (((object[])docTodoDoc.GetItemValue("tmpNoActionBar"))[0] as string);
                    string tmpOEMClient = (((object[])docTodoDoc.GetItemValue("tmpOEMClient"))[0] as string);
                    string tmpOptional = (((object[])docTodoDoc.GetItemValue("tmpOptional"))[0] as string);
                    string tmpOwner = (((object[])docTodoDoc.GetItemValue("tmpOwner"))[0] as string);
                    string tmpOwnerHW = (((object[])docTodoDoc.GetItemValue("tmpOwnerHW"))[0] as string);
                    string tmpReadCategories = (((object[])docTodoDoc.GetItemValue("tmpReadCategories"))[0] as string);
                    string tmpReadFYIAttendees = (((object[])docTodoDoc.GetItemValue("tmpReadFYIAttendees"))[0] as string);
                    string tmpReadOptionalAttendees = (((object[])docTodoDoc.GetItemValue("tmpReadOptionalAttendees"))[0] as string);
                    string tmpReadRequiredAttendees = (((object[])docTodoDoc.GetItemValue("tmpReadRequiredAttendees"))[0] as string);
                    string tmpRepeatAdjust = (((object[])docTodoDoc.GetItemValue("tmpRepeatAdjust"))[0] as string);
                    string tmpRepeatDates = (((object[])docTodoDoc.GetItemValue("tmpRepeatDates"))[0] as string);
                    string tmpRepeatExceptions = (((object[])docTodoDoc.GetItemValue("tmpRepeatExceptions"))[0] as string);
                    string tmpRepeatHow = (((object[])docTodoDoc.GetItemValue("tmpRepeatHow"))[0] as string);
                    string tmpRepeatInterval = (((object[])docTodoDoc.GetItemValue("tmpRepeatInterval"))[0] as string);
                    string tmpRepeatStart = (((object[])docTodoDoc.GetItemValue("tmpRepeatStart"))[0] as string);
                    string tmpRepeatsText = (((object[])docTodoDoc.GetItemValue("tmpRepeatsText"))[0] as string);
                    string tmpRepeatsText_1 = (((object[])docTodoDoc.GetItemValue("tmpRepeatsText_1"))[0] as string);
                    string tmpRepeatUnit = (((object[])docTodoDoc.GetItemValue("tmpRepeatUnit"))[0] as string);
                    string tmpRepeatUntil = (((object[])docTodoDoc.GetItemValue("tmpRepeatUntil"))[0] as string);
                    string tmpRepeatWeekends = (((object[])docTodoDoc.GetItemValue("tmpRepeatWeekends"))[0] as string);
                    string tmpRepeatRequired = (((object[])docTodoDoc.GetItemValue("tmpRepeatRequired"))[0] as string);
                    string tmpRequired = (((object[])docTodoDoc.GetItemValue("tmpRequired"))[0] as string);
                    string tmpReschedRepeatDatesList = (((object[])docTodoDoc.GetItemValue("tmpReschedRepeatDatesList"))[0] as string);
                    string tmpRescheduleWhich_Items = (((object[])docTodoDoc.GetItemValue("tmpRescheduleWhich_Items"))[0] as string);
                    string tmpRID = (((object[])docTodoDoc.GetItemValue("tmpRID"))[0] as string);
                    string tmpRIMDMP = (((object[])docTodoDoc.GetItemValue("tmpRIMDMP"))[0] as string);
                    string tmpRIW = (((object[])docTodoDoc.GetItemValue("tmpRIW"))[0] as string);
                    string tmpRIY = (((object[])docTodoDoc.GetItemValue("tmpRIY"))[0] as string);
                    string tmpRW = (((object[])docTodoDoc.GetItemValue("tmpRW"))[0] as string);
                    string tmpSubEncrypt = (((object[])docTodoDoc.GetItemValue("tmpSubEncrypt"))[0] as string);
                    string tmpSubSign = (((object[])docTodoDoc.GetItemValue("tmpSubSign"))[0] as string);
                    string tmpTopicRead = (((object[])docTodoDoc.GetItemValue("tmpTopicRead"))[0] as string);
                    string tmpTopicRead_1 = (((object[])docTodoDoc.GetItemValue("tmpTopicRead_1"))[0] as string);
                    string tmpRW_1 = (((object[])docTodoDoc.GetItemValue("tmpRW"))[0] as string);
                    string WebDateTimeInit = (((object[])docTodoDoc.GetItemValue("WebDateTimeInit"))[0] as string);
                    string UpdateSeq = (((object[])docTodoDoc.GetItemValue("UpdateSeq"))[0] as string); 
                    // Numeric items come back boxed as double; as double? keeps that value and ??
                    // 0 turns anything else, such as text or null, into 0, so these three reads
                    // never throw on type. _ViewIcon and SequenceNum go to the double columns.
                    double _ViewIcon = ((object[])docTodoDoc.GetItemValue("_ViewIcon"))[0] as double? ?? 0;
                    double DueState = ((object[])docTodoDoc.GetItemValue("DueState"))[0] as double? ?? 0;
                    double SequenceNum = ((object[])docTodoDoc.GetItemValue("SequenceNum"))[0] as double? ?? 0;
                    // Marks a real to-do row; placeholders from AddBlankToDoTable use "True".
                    string Empty = "False";

                #endregion

                    //DueDateTime
                    System.DateTime DueDateTime = new System.DateTime();
                    // DueDateTime, DueDate, AppendEndTime, EndDate, AppendStartTime, STARTDATETIME
                    // and StartDate all follow the calendar date pattern: DBNull or empty text
                    // gives DateTime.MinValue, a date item is unboxed, and other values throw and
                    // cost the row.
                    if (!(((object[])docTodoDoc.GetItemValue("DueDateTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("DueDateTime"))[0].ToString())))
                        {
                            DueDateTime = (System.DateTime)((object[])docTodoDoc.GetItemValue("DueDateTime"))[0];
                        }
                        else if (((object[])docTodoDoc.GetItemValue("DueDateTime"))[0].ToString() == null)
                        {
                            DueDateTime = System.DateTime.MinValue;
                        }
                        else
                        {
                            DueDateTime = System.DateTime.MinValue;
                        }
                    }

                    //DueDate
                    System.DateTime DueDate = new System.DateTime();
                    // DueDate feeds the DueDate column, which is typed DateTime, so MinValue
                    // stands for a missing due date.
                    if (!(((object[])docTodoDoc.GetItemValue("DueDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("DueDate"))[0].ToString())))
                        {
                            DueDate = (System.DateTime)((object[])docTodoDoc.GetItemValue("DueDate"))[0];
                        }
                        else if (((object[])docTodoDoc.GetItemValue("DueDate"))[0].ToString() == null)
                        {
                            DueDate = System.DateTime.MinValue;
                        }
                        else
                        {
                            DueDate = System.DateTime.MinValue;
                        }
                    }

                    //AppendEndTime
                    System.DateTime AppendEndTime = new System.DateTime();
                    // AppendEndTime goes to the DateTime column of the same name with the same
                    // fallbacks.
                    if (!(((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0].ToString())))
                        {
                            AppendEndTime = (System.DateTime)((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0];
                        }
                        else if (((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0].ToString() == null)
                        {
                            AppendEndTime = System.DateTime.MinValue;
                        }
                        else
                        {
                            AppendEndTime = System.DateTime.MinValue;
                        }
                    }

                    //EndDate
                    System.DateTime EndDate = new System.DateTime();
                    // EndDate uses the same fallbacks as on the calendar path.
                    if (!(((object[])docTodoDoc.GetItemValue("EndDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("EndDate"))[0].ToString())))
                        {
                            EndDate = (System.DateTime)((object[])docTodoDoc.GetItemValue("EndDate"))[0];
                        }
                        else if (((object[])docTodoDoc.GetItemValue("EndDate"))[0].ToString() == null)
                        {
                            EndDate = System.DateTime.MinValue;
                        }
                        else
                        {
                            EndDate = System.DateTime.MinValue;
                        }
                    }
                    

                    //AppendStartTime
                    System.DateTime AppendStartTime = new System.DateTime();
                    // AppendStartTime uses the same fallbacks and sits next to AppendEndTime in
                    // the row.
                    if (!(((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0].ToString())))
                        {
                            AppendStartTime = (System.DateTime)((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0];
                        }
                        else if (((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0].ToString() == null)
                        {
                            AppendStartTime = System.DateTime.MinValue;
                        }
                        else
                        {
                            AppendStartTime = System.DateTime.MinValue;
                        }
                    }                    
                    

                    //STARTDATETIME
                    System.DateTime STARTDATETIME = new System.DateTime();
                    // STARTDATETIME is read independently of StartDate and stored in its own
                    // column.
                    if (!(((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0].ToString())))
                        {
                            STARTDATETIME = (System.DateTime)((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0];
                        }
                        else if (((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0].ToString() == null)
                        {
                            STARTDATETIME = System.DateTime.MinValue;
                        }
                        else
                        {
                            STARTDATETIME = System.DateTime.MinValue;
                        }
                    }

                    //StartDate
                    System.DateTime StartDate = new System.DateTime();


                    // StartDate is the value the to-do date filter below compares, so an empty
                    // StartDate stored as MinValue only passes when the range reaches back to
                    // DateTime.MinValue.
                    if (!(((object[])docTodoDoc.GetItemValue("StartDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("StartDate"))[0].ToString())))
                        {
                            StartDate = (System.DateTime)((object[])docTodoDoc.GetItemValue("StartDate"))[0];
                        }
                        else if (((object[])docTodoDoc.GetItemValue("StartDate"))[0].ToString() == null)
                        {
                            StartDate = System.DateTime.MinValue;
                        }
                        else
                        {
                            StartDate = System.DateTime.MinValue;
                        }
                    }
                    
                   

                    string fileArray=null;
                    if (!m_bViewNsf)
                    {
                        fileArray = getAttachment(docTodoDoc, tablename, attachmentPath);
                    }

                    if (m_ExportFilter.ToDoDateFilter)
                    {
                        if (StartDate.Date >= m_ExportFilter.ToDo_CreatedOn_From.Date && StartDate.Date <= m_ExportFilter.ToDo_CreatedOn_To.Date)
                        {
                            // Entries are positional against createToDoTable's column list, so the
                            // order here must track it exactly.
                            DataRowCollection drows = toDoTable.Rows;
                            drows.Add(new object[] { 0, tablename, tablename, Alarms, AltChair, AppendEndTime, AppendStartTime, ApptUNID,
                                BlindCopyTo, Body, bodyFormat, Categories, Chair, ClientSupportsAltName, CopyTo, DefaultMailSaveOptions,
                                dispDuplicateEntry, dispReadRepeatDateList, dispRepeatAdjust, dispRepeatDateList, dispRepeatText, dspAlarmDays,
                                dspGroupOwnership, dspGroupOwnership_1, DspHistory, dspOptions, DueDate, DueDate1, DueDateTime, Encrypt, EndDate,
                                EnterBlindCopyTo, EnterCopyTo, EnterSendTo, ExcludeFromView, form, From, Importance, Importance_1, InetBlindCopyTo,
                                InetCopyTo, InetSendTo, LanguagePreference, MailOptions, NamePreference, SendTo, SequenceNum, Sign,
                                SMTPKeepNotesItems, StartDate, StartDate1, STARTDATETIME, Subject1, TaskType, tmpActors, tmpAppliesTo, tmpAppliesTo_1,
                                tmpDelegee, tmpDelegee_1, tmpDspState, tmpFYI, tmpInviteeName, tmpMoreText, tmpNoActionBar, tmpOEMClient, tmpOptional,
                                tmpOwner, tmpOwnerHW, tmpReadCategories, tmpReadFYIAttendees, tmpReadOptionalAttendees, tmpReadRequiredAttendees,
                                tmpRepeatAdjust, tmpRepeatDates, tmpRepeatExceptions, tmpRepeatHow, tmpRepeatInterval, tmpRepeatStart,
                                tmpRepeatsText, tmpRepeatsText_1, tmpRepeatUnit, tmpRepeatUntil, tmpRepeatWeekends,
                                tmpRepeatRequired, tmpRequired, tmpReschedRepeatDatesList, tmpRescheduleWhich_Items, tmpRID, tmpRIMDMP,
                                tmpRIW, tmpRIY, tmpRW, tmpSubEncrypt, tmpSubSign, tmpTopicRead, tmpTopicRead_1, tmpRW_1, UpdateSeq,
                                WebDateTimeInit,_ViewIcon,Empty,fileArray } );                           
                        }
                        else
                        {
                            AddBlankToDoTable(tablename);
                        }
                    }
                    else
                    {
                        // Unfiltered path: every task gets a data row built from the same values
                        // in the same order.
                        DataRowCollection drows = toDoTable.Rows;
                        drows.Add(new object[] { 0, tablename, tablename, Alarms, AltChair, AppendEndTime, AppendStartTime, ApptUNID,
                                BlindCopyTo, Body, bodyFormat, Categories, Chair, ClientSupportsAltName, CopyTo, DefaultMailSaveOptions,
                                dispDuplicateEntry, dispReadRepeatDateList, dispRepeatAdjust, dispRepeatDateList, dispRepeatText, dspAlarmDays,
                                dspGroupOwnership, dspGroupOwnership_1, DspHistory, dspOptions, DueDate, DueDate1, DueDateTime, Encrypt, EndDate,
                                EnterBlindCopyTo, EnterCopyTo, EnterSendTo, ExcludeFromView, form, From, Importance, Importance_1, InetBlindCopyTo,
                                InetCopyTo, InetSendTo, LanguagePreference, MailOptions, NamePreference, SendTo, SequenceNum, Sign,
                                SMTPKeepNotesItems, StartDate, StartDate1, STARTDATETIME, Subject, TaskType, tmpActors, tmpAppliesTo, tmpAppliesTo_1,
                                tmpDelegee, tmpDelegee_1, tmpDspState, tmpFYI, tmpInviteeName, tmpMoreText, tmpNoActionBar, tmpOEMClient, tmpOptional,
                                tmpOwner, tmpOwnerHW, tmpReadCategories, tmpReadFYIAttendees, tmpReadOptionalAttendees, tmpReadRequiredAttendees,
                                tmpRepeatAdjust, tmpRepeatDates, tmpRepeatExceptions, tmpRepeatHow, tmpRepeatInterval, tmpRepeatStart,
                                tmpRepeatsText, tmpRepeatsText_1, tmpRepeatUnit, tmpRepeatUntil, tmpRepeatWeekends,
                                tmpRepeatRequired, tmpRequired, tmpReschedRepeatDatesList, tmpRescheduleWhich_Items, tmpRID, tmpRIMDMP,
                                tmpRIW, tmpRIY, tmpRW, tmpSubEncrypt, tmpSubSign, tmpTopicRead, tmpTopicRead_1, tmpRW_1, UpdateSeq,
                                WebDateTimeInit,_ViewIcon,Empty,fileArray });
                    }       
            }
            catch (Exception ex)
            {
                // A failure loses only this task's row; insertTodoData and getOtherFolderTable
                // carry on with the next document.
                m_objLogFile.Error("NSFClass class : addTodoTableData() : " + ex.Message);
            }
        }

        /// <summary>
        /// Builds mailTable from the standard mail views in a fixed order: Inbox, Sent, Drafts,
        /// Trash, JunkMail. A view that is missing or has no documents adds one placeholder row for
        /// that folder, and Sent and Trash are skipped entirely when their filter flags are set.
        /// Rows for user folders are appended afterwards by getOtherFolderTable.
        /// </summary>
        private DataTable getMailTable(NotesDatabase _serverDatabase, string attachmentPath)
        {
            try
            {
                // The caller's handle, which populateDataTable passes as _serverDatabase, becomes
                // the working database for the view lookups.
                _localDatabase = _serverDatabase;

                string FolderName = null;
                string FolderPath = null;
                int parentId = 0;
                // Recreates mailTable, so rows from an earlier run are dropped before any folder
                // is read.
                createMailTable();
                // Domino hidden view names are wrapped in parentheses; GetView returns null when
                // the database has no such view.
                NotesView inboxView = _localDatabase.GetView("($Inbox)");

                // Standard folders use parentId 0 and the same text for name and path.
                FolderName = "Inbox";
                FolderPath = FolderName;

                // cnt is compared with 20 only in the Inbox loop, which is the one loop view mode
                // reaches.
                int cnt = 0;
                if (inboxView == null)
                {
                    // A database without ($Inbox) still gets an Inbox row, so the folder exists in
                    // the output.
                    this.addIntoBlankMailTable(parentId, FolderName, FolderName);
                }
                else
                {
                    NotesDocument docInboxDoc = inboxView.GetFirstDocument();
                    if (docInboxDoc == null)
                    {
                        this.addIntoBlankMailTable(parentId, FolderName, FolderName);
                    }
                    while (docInboxDoc != null)
                    {
                        // View mode returns after 20 Inbox rows, before any other folder, so a
                        // preview shows Inbox mail only.
                        if (m_bViewNsf && cnt == 20)
                            return mailTable;

                        // Passes the document by ref, but addMailTableData does not replace it, so
                        // GetNextDocument advances from the same document.
                        addMailTableData(attachmentPath,inboxView, ref docInboxDoc, parentId, FolderName, FolderPath);

                        cnt++;
                        // GetNextDocument returns null after the last document, which ends the
                        // loop.
                        docInboxDoc = inboxView.GetNextDocument(docInboxDoc);
                    }
                }
                

                // View mode stops after the Inbox even when it held fewer than 20 documents.
                if (m_bViewNsf)
                    return mailTable;

                // The flag is negated: Email_SentItems set means the Sent view is left out, with
                // no placeholder row either.
                if (!m_ExportFilter.Email_SentItems)
                {
                    NotesView sentbox = _localDatabase.GetView("($Sent)");

                    FolderName = "Sent";
                    FolderPath = FolderName;

                    if (sentbox == null)
                    {
                        this.addIntoBlankMailTable(parentId, FolderName, FolderName);
                    }
                    else
                    {
                        NotesDocument docSentDoc = sentbox.GetFirstDocument();
                        if (docSentDoc == null)
                        {
                            this.addIntoBlankMailTable(parentId, FolderName, FolderName);
                        }
                        while (docSentDoc != null)
                        {                     
                            addMailTableData(attachmentPath,sentbox, ref docSentDoc, parentId, FolderName, FolderPath);                        
                            cnt++;
                            docSentDoc = sentbox.GetNextDocument(docSentDoc);
                        }
                    }
                }
                // Drafts are always read; no filter flag governs them.
                NotesView draftbox = _localDatabase.GetView("($Drafts)");

                FolderName = "Drafts";
                FolderPath = FolderName;

                if (draftbox == null)
                {
                    this.addIntoBlankMailTable(parentId, FolderName, FolderName);
                }
                else
                {
                    NotesDocument docDraftDoc = draftbox.GetFirstDocument();
                
                    if (docDraftDoc == null)
                    {
                        this.addIntoBlankMailTable(parentId, FolderName, FolderName);
                    }

                    while (docDraftDoc != null)
                    {
                        addMailTableData(attachmentPath,draftbox, ref docDraftDoc, parentId, FolderName, FolderPath);                  
                        cnt++;     
                        docDraftDoc = draftbox.GetNextDocument(docDraftDoc);
                    }
                }

                

                // Like Sent, Trash is read only when Email_DeletedItems is not set.
                if (!m_ExportFilter.Email_DeletedItems)
                {
                    NotesView trashbox = _localDatabase.GetView("($Trash)");

                    FolderName = "Trash";
                    FolderPath = FolderName;

                    if (trashbox == null)
                    {
                        this.addIntoBlankMailTable(parentId, FolderName, FolderName);
                    }
                    else
                    {
                        NotesDocument docTrashDoc = trashbox.GetFirstDocument();
                        if (docTrashDoc == null)
                        {
                            this.addIntoBlankMailTable(parentId, FolderName, FolderName);
                        }

                        while (docTrashDoc != null)
                        {
                            addMailTableData(attachmentPath,trashbox, ref docTrashDoc, parentId, FolderName, FolderPath);
                            cnt++;                                      
                            docTrashDoc = trashbox.GetNextDocument(docTrashDoc);
                        }
                    }

                }




                // Junk mail is always read and stored under the folder name "JunkMail".
                NotesView junkMails = _localDatabase.GetView("($JunkMail)");

                FolderName = "JunkMail";
                FolderPath = FolderName;

                if (junkMails == null)
                {
                    this.addIntoBlankMailTable(parentId, FolderName, FolderName);
                }
                else
                {
                    NotesDocument docJunkDoc = junkMails.GetFirstDocument();
                    if (docJunkDoc == null)
                    {
                        this.addIntoBlankMailTable(parentId, FolderName, FolderName);
                    }


                    while (docJunkDoc != null)
                    {
                        addMailTableData(attachmentPath,junkMails, ref docJunkDoc, parentId, FolderName, FolderPath);
                        cnt++;
                        docJunkDoc = junkMails.GetNextDocument(docJunkDoc);                  
                    }
                }
                // Returns the private table, which populateDataTable stores in objMailTable.
                return mailTable;
            }
            catch (Exception ex)
            {
                // A failure returns null, so objMailTable is null even though mailTable may
                // already hold rows and getOtherFolderTable will keep appending to it.
                m_objLogFile.Error("NSFClass class : getMailTable : " + ex.Message);
                return null;
            }          
        }

        /// <summary>
        /// Adds one placeholder mail row for a folder: the given id, name and path,
        /// DateTime.MinValue for DeliveredDate, "True" in Empty, false flags and zero numbers. It
        /// returns quietly when mailTable is null, which happens when getOtherFolderTable meets an
        /// Appointment or Task document while mail was never selected and createMailTable never
        /// ran.
        /// </summary>
        private void addIntoBlankMailTable(int ParentId, string FolderName, string FolderPath)
        {
            if (mailTable == null)
                return;
            DataRowCollection drows = mailTable.Rows;
            // Exactly 58 values, matching the 58 columns from createMailTable; "True" is the 31st
            // value, landing in Empty right after Size. Adding or removing a mail column requires
            // changing this list at the same position.
            drows.Add(new object[] { ParentId, FolderName, FolderPath, 
                     null,null,null,null,
                     DateTime.MinValue,null, null, null, null,null,
                     null, null,null,null, null,null, null,null,
                     null, null,null, null,null,null,
                     null, null, null,"True",null,null,
                     null, null,null,null,null, 
                     null, null,null,null,
                     false,false,false,false,false,false,false,false,false,false,
                     false,false,0,0,0,false 
                      });
        }

        /// <summary>
        /// Builds one mailTable row from a mail document and appends it unless the date filter
        /// rejects it, in which case a placeholder for the folder is added instead. It reads header
        /// items, document properties and recipient lists, extracts attachments outside view mode,
        /// and maps priority, follow-up and receipt codes to numbers. Any exception drops this
        /// document's row after logging, and the caller moves on to the next document.
        /// </summary>
        private void addMailTableData(string attachmentPath, NotesView inbox, ref NotesDocument docInbox, int parentId, string FolderName, string FolderPath)
        {            
            try
            {
                    // Keeps the part of Received after the last ';' and then, when it contains
                    // '-', the second-to-last '-' piece: "p;q-r-s" gives "r", while "p;q" gives
                    // "q". A Received value that is not a string is null here, null != "" holds,
                    // and Split then throws, costing the row.
                    string received = (((object[])docInbox.GetItemValue("Received"))[0] as string);
                    string rec = null;
                    if (received != "")
                    {
                        string[] temp = received.Split(';');
                        string final = temp[temp.Length - 1];
                        string[] temp2 = final.Split('-');
                        rec = temp2.Length > 1 ? temp2[temp2.Length - 2] : final;
                    }
                    else
                    {
                        rec = received;
                    }

                    string authors = null;
                    string encryptionKeys = null;
                    // Authors comes back as an object array. A null first entry stores "";
                    // otherwise each entry overwrites authors in turn, so the column ends up
                    // holding the last author's text only.
                    object[] Authors = (docInbox.Authors) as object[];
                    if (Authors[0] == null)
                    {
                        authors = "";
                    }
                    else
                    {
                        foreach (Object aauthors in Authors)
                        {
                            authors = aauthors.ToString();
                        }
                    }

                    // EncryptionKeys is handled the same way: "" when the first entry is null,
                    // otherwise the text of the last entry.
                    object[] EncryptionKeys = (docInbox.EncryptionKeys) as object[];
                    if (EncryptionKeys[0] == null)
                    {
                        encryptionKeys = "";
                    }
                    else
                    {
                        foreach (Object eencryptionKeys in EncryptionKeys)
                        {
                            encryptionKeys = eencryptionKeys.ToString();
                        }
                    }

                    // Document properties arrive boxed through the interop and are unboxed with
                    // direct casts; a property of another type would throw and drop the row.
                    int FTSearchScore = (int)docInbox.FTSearchScore;
                    bool HasEmbedded = (bool)docInbox.HasEmbedded;
                    String HttpURL = (String)docInbox.HttpURL;
                    bool IsDeleted = (bool)docInbox.IsDeleted;
                    bool IsEncrypted = (bool)docInbox.IsEncrypted;
                    bool IsNewNote = (bool)docInbox.IsNewNote;
                    bool IsProfile = (bool)docInbox.IsProfile;
                    bool IsResponse = (bool)docInbox.IsResponse;
                    bool IsSigned = (bool)docInbox.IsSigned;
                    bool IsUIDocOpen = (bool)docInbox.IsUIDocOpen;
                    bool IsValid = (bool)docInbox.IsValid;

                    string Key = (string)docInbox.Key;

                    string NameOfProfile = (string)docInbox.NameOfProfile;
                    string NoteID = (string)docInbox.NoteID;
                    string NotesURL = (string)docInbox.NotesURL;
                    bool SaveMessageOnSend = (bool)docInbox.SaveMessageOnSend;
                    bool SentByAgent = (bool)docInbox.SentByAgent;
                    string Signer = (string)docInbox.Signer;
                    bool SignOnSend = (bool)docInbox.SignOnSend;
                    string UniversalID = (string)docInbox.UniversalID;
                    string Verifier = (string)docInbox.Verifier;
                    string DKIM_Signature = (((object[])docInbox.GetItemValue("DKIM_Signature"))[0] as string);
                    string DomainKey_Signature = (((object[])docInbox.GetItemValue("DomainKey_Signature"))[0] as string);
                    string MIME_Version = (((object[])docInbox.GetItemValue("MIME_Version"))[0] as string);
                    string In_Reply_To = (((object[])docInbox.GetItemValue("In_Reply_To"))[0] as string);
                    string References = (((object[])docInbox.GetItemValue("References"))[0] as string);
                    string MailPop3UIDL = (((object[])docInbox.GetItemValue("MailPop3UIDL"))[0] as string);
                    string form = (((object[])docInbox.GetItemValue("Form"))[0] as string);
                    string From = (((object[])docInbox.GetItemValue("From"))[0] as string);

                    string INetFrom = (((object[])docInbox.GetItemValue("INetFrom"))[0] as string);
                    // INetFrom replaces From whenever it differs from both "" and ".", so a "."
                    // INetFrom keeps the Notes From value.
                    if (INetFrom != "" && INetFrom != ".")
                    {
                        From = INetFrom;
                    }
                    string AltFrom = (((object[])docInbox.GetItemValue("AltFrom"))[0] as string);
                    string Logo = (((object[])docInbox.GetItemValue("Logo"))[0] as string);
                    string dLogo = (((object[])docInbox.GetItemValue("dLogo"))[0] as string);
                    string UseApplet = (((object[])docInbox.GetItemValue("UseApplet"))[0] as string);
                    string DefaultMailSaveOptions = (((object[])docInbox.GetItemValue("DefaultMailSaveOptions"))[0] as string);
                    string Query_String = (((object[])docInbox.GetItemValue("Query_String"))[0] as string);
                    string ExpandPersonalGroup = (((object[])docInbox.GetItemValue("ExpandPersonalGroup"))[0] as string);

                    // The loop leaves checkSendTo holding the last InetSendTo entry as a string.
                    // If that is a string, even "", the Internet list is used; only when it is
                    // null or the item has no values does the code fall back to the Notes SendTo
                    // item.
                    string checkSendTo = null;
                    for (int j = 0; j < ((object[])docInbox.GetItemValue("InetSendTo")).Length; j++)
                    {
                        checkSendTo = (((object[])docInbox.GetItemValue("InetSendTo"))[j] as string);
                    }
                    string SendTo = null;
                    string SendToTable = null;
                    string SendToElements = null;
                    if (checkSendTo != null)
                    {
                        // Internet recipients are joined with commas, skipping null, "" and ".":
                        // ["A",".","B"] gives "A,B", and a list of only "." gives "".
                        if (((object[])docInbox.GetItemValue("InetSendTo")).Length > 0)
                        {
                            SendToTable = (((object[])docInbox.GetItemValue("InetSendTo"))[0] as string);
                            if (SendToTable != null)
                            {
                                for (int i = 0; i < ((object[])docInbox.GetItemValue("InetSendTo")).Length; i++)
                                {
                                    SendToElements = (((object[])docInbox.GetItemValue("InetSendTo"))[i] as string);
                                    if (SendToElements != null && SendToElements != "" && SendToElements!=".")
                                    {
                                        SendTo = SendTo + SendToElements + ",";

                                    }
                                }

                                if (SendTo != null && SendTo != "")
                                {
                                    // Drops the trailing comma the loop leaves after the last kept
                                    // name.
                                    SendTo = SendTo.Remove(SendTo.Length - 1);
                                }
                                else
                                {
                                    SendTo = "";
                                }
                            }
                            else
                            {
                                SendTo = (((object[])docInbox.GetItemValue("InetSendTo"))[0] as string);
                            }

                        }
                        else
                        {
                            SendTo = "";
                        }



                      
                    }
                    else
                    {
                        // The Notes SendTo fallback skips only null entries, so "" and "."
                        // survive: ["A","","B"] gives "A,,B". When the first entry is null or "",
                        // SendTo becomes that first value as a string instead.
                        if (((object[])docInbox.GetItemValue("SendTo")).Length > 0)
                        {
                            SendToTable = (((object[])docInbox.GetItemValue("SendTo"))[0] as string);
                            if (SendToTable != null&&SendToTable !="")
                            {
                                for (int i = 0; i < ((object[])docInbox.GetItemValue("SendTo")).Length; i++)
                                {
                                    SendToElements = (((object[])docInbox.GetItemValue("SendTo"))[i] as string);
                                    if (SendToElements != null)
                                    {
                                        SendTo = SendTo + SendToElements + ",";

                                    }
                                }

                                if (SendTo != null && SendTo != "")
                                {
                                    SendTo = SendTo.Remove(SendTo.Length - 1);
                                }
                                else
                                {
                                    SendTo = "";
                                }
                            }
                            else
                            {
                                SendTo = (((object[])docInbox.GetItemValue("SendTo"))[0] as string);
                            }

                        }
                        else
                        {
                            SendTo = "";
                        }
                        

                    }

                    // CopyTo repeats the SendTo rule: the last InetCopyTo entry decides between
                    // the Internet list, joined without null, "" or ".", and the Notes CopyTo
                    // item, joined with only nulls skipped.
                    string checkCopyTo = null;
                    for (int j = 0; j < ((object[])docInbox.GetItemValue("InetCopyTo")).Length; j++)
                    {
                        checkCopyTo = (((object[])docInbox.GetItemValue("InetCopyTo"))[j] as string);
                    }
                    string CopyTo = null;
                    string CopyToTable = null;
                    string CopyToElements = null;
                    if (checkCopyTo != null)
                    {
                        if (((object[])docInbox.GetItemValue("InetCopyTo")).Length > 0)
                        {
                            CopyToTable = (((object[])docInbox.GetItemValue("InetCopyTo"))[0] as string);
                            if (CopyToTable != null)
                            {
                                for (int i = 0; i < ((object[])docInbox.GetItemValue("InetCopyTo")).Length; i++)
                                {
                                    CopyToElements = (((object[])docInbox.GetItemValue("InetCopyTo"))[i] as string);
                                    if (CopyToElements != null && CopyToElements != "" && CopyToElements != ".")
                                    {
                                        CopyTo = CopyTo + CopyToElements + ",";

                                    }
                                }
                                if (CopyTo != null && CopyTo != "")
                                {
                                    CopyTo = CopyTo.Remove(CopyTo.Length - 1);
                                }
                                else
                                {
                                    CopyTo = "";
                                }
                            }
                            else
                            {
                                CopyTo = (((object[])docInbox.GetItemValue("InetCopyTo"))[0] as string);
                            }

                        }
                        else
                        {
                            CopyTo = "";
                        }

                      
                    }
                    else
                    {
                        // Notes CopyTo fallback, used when the last InetCopyTo entry is null or
                        // the item has no values.
                        if (((object[])docInbox.GetItemValue("CopyTo")).Length > 0)
                        {
                            CopyToTable = (((object[])docInbox.GetItemValue("CopyTo"))[0] as string);
                            if (CopyToTable != null&&CopyToTable!="")
                            {
                                for (int i = 0; i < ((object[])docInbox.GetItemValue("CopyTo")).Length; i++)
                                {
                                    CopyToElements = (((object[])docInbox.GetItemValue("CopyTo"))[i] as string);
                                    if (CopyToElements != null)
                                    {
                                        CopyTo = CopyTo + CopyToElements + ",";

                                    }
                                }
                                if (CopyTo != null && CopyTo != "")
                                {
                                    CopyTo = CopyTo.Remove(CopyTo.Length - 1);
                                }
                                else
                                {
                                    CopyTo = "";
                                }
                            }
                            else
                            {
                                CopyTo = (((object[])docInbox.GetItemValue("CopyTo"))[0] as string);
                            }

                        }
                        else
                        {
                            CopyTo = "";
                        }
                        

                    }


                    // Blind copies have no Internet variant here: BlindCopyTo entries are joined
                    // with commas, skipping null, "" and ".", and an item with no values gives "".
                    string checkBlindCopyTo = null;
                    string BlindCopyTo = null;
                    string BlindCopyToTable = null;
                    string BlindCopyToElements = null;
                    for (int j = 0; j < ((object[])docInbox.GetItemValue("BlindCopyTo")).Length; j++)
                    {
                        checkBlindCopyTo = (((object[])docInbox.GetItemValue("BlindCopyTo"))[j] as string);
                    }
                    if (((object[])docInbox.GetItemValue("BlindCopyTo")).Length > 0)
                    {
                        BlindCopyToTable = (((object[])docInbox.GetItemValue("BlindCopyTo"))[0] as string);
                        if (BlindCopyToTable != null)
                        {
                            for (int i = 0; i < ((object[])docInbox.GetItemValue("BlindCopyTo")).Length; i++)
                            {
                                BlindCopyToElements = (((object[])docInbox.GetItemValue("BlindCopyTo"))[i] as string);
                                if (BlindCopyToElements != null && BlindCopyToElements != "" && BlindCopyToElements != ".")
                                {
                                    BlindCopyTo = BlindCopyTo + BlindCopyToElements + ",";

                                }
                            }
                            if (BlindCopyTo != null && BlindCopyTo != "")
                            {
                                BlindCopyTo = BlindCopyTo.Remove(BlindCopyTo.Length - 1);
                            }
                            else
                            {
                                BlindCopyTo = "";
                            }
                        }
                        else
                        {
                            BlindCopyTo = (((object[])docInbox.GetItemValue("BlindCopyTo"))[0] as string);
                        }

                    }
                    else
                    {
                        BlindCopyTo = "";
                    }

              



                    // The ConfidentialString item fills the ConfidentialString column.
                    string Confidential = (((object[])docInbox.GetItemValue("ConfidentialString"))[0] as string);
                    string Classification = (((object[])docInbox.GetItemValue("Classification"))[0] as string);
                    string Encrypt = (((object[])docInbox.GetItemValue("Encrypt"))[0] as string);
                    string Sign = (((object[])docInbox.GetItemValue("Sign"))[0] as string);
                    string EnterSendTo = (((object[])docInbox.GetItemValue("EnterSendTo"))[0] as string);
                    string EnterCopyTo = (((object[])docInbox.GetItemValue("EnterCopyTo"))[0] as string);
                    string EnterBlindCopyTo = (((object[])docInbox.GetItemValue("EnterBlindCopyTo"))[0] as string);
                    string FoxToList = (((object[])docInbox.GetItemValue("FoxToList"))[0] as string);
                    string Subject = (((object[])docInbox.GetItemValue("Subject"))[0] as string);
                    string Empty = "False";



                    // DeliveredDate is the value the mail date filter compares. DBNull or empty
                    // text gives DateTime.MinValue, a date is unboxed, and any other value throws
                    // and drops the row.
                    DateTime DeliveredDate = new DateTime();
                    if (!(((object[])docInbox.GetItemValue("DeliveredDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!(string.IsNullOrEmpty(((object[])docInbox.GetItemValue("DeliveredDate"))[0].ToString())))
                        {
                            DeliveredDate = (DateTime)((object[])docInbox.GetItemValue("DeliveredDate"))[0];
                        }
                        else
                        {
                            DeliveredDate = DateTime.MinValue;
                        }
                    }

              
                    // Defaults: priority 0, flag 0, no receipt; the code lookups below overwrite
                    // them when the items hold known codes.
                    int DeliveryPriority = 0;
                    int FlagStatus = 0;
                    bool ReturnReceiptStatus = false;

                    // Body is its first value as string, and bodyFormat is the fixed label
                    // "RICHTEXT".
                    string body = (((object[])docInbox.GetItemValue("Body"))[0] as string);
                    string bodyFormat = "RICHTEXT";
                    string Attachments = null;
                    // Size is the document's Size value as text with " KB" appended, e.g. 2048
                    // becomes "2048 KB".
                    string Size = docInbox.Size.ToString() + " KB";



                    // Attachments go to attachmentPath\FolderName, so each folder keeps its own
                    // extracted files; the result is the semicolon-separated list of written
                    // paths, or null.
                    if (!m_bViewNsf)
                    {
                        Attachments = getAttachment(docInbox, FolderName, attachmentPath);
                    }
                    

                    // A null DeliveryPriority value makes getDeliveryPriority throw on ToUpper,
                    // which drops the row.
                    string messagePriority = (((object[])docInbox.GetItemValue("DeliveryPriority"))[0] as string);

                    DeliveryPriority = getDeliveryPriority(DeliveryPriority, messagePriority);

                    string FollowUpStatus = (((object[])docInbox.GetItemValue("FollowUpStatus"))[0] as string);

                    // Maps FollowUpStatus "0", "1" and "2" to the same numbers; any other value,
                    // including null, leaves FlagStatus at 0.
                    switch (FollowUpStatus)
                    {
                        case "0":
                            FlagStatus = 0;   //(olNoFlag)
                            break;
                        case "1":
                            FlagStatus = 1;   //(olFlagComplete)
                            break;
                        case "2":
                            FlagStatus = 2;  //(olFlagMarked)
                            break;
                    }

                    string ReturnReceipt = (((object[])docInbox.GetItemValue("ReturnReceipt"))[0] as string);

                    // Only "1" sets ReturnReceiptStatus; every other value leaves it false.
                    switch (ReturnReceipt)
                    {
                        case "0":
                            ReturnReceiptStatus = false;
                            break;
                        case "1":
                            ReturnReceiptStatus = true;
                            break;
                    }

                   
                    // With the mail date filter on, DeliveredDate's calendar day must lie within
                    // Email_ReceivedOn_From..Email_ReceivedOn_To, both inclusive; a document
                    // outside gets a placeholder for its folder, so the folder still appears.
                    if (m_ExportFilter.EmailDateFilter)
                    {
                        if (DeliveredDate.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && DeliveredDate.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                        {
                            // Positional row: the 58 values follow createMailTable's column order,
                            // and a value the column type cannot take throws and drops the row.
                            DataRowCollection drows = mailTable.Rows;
                            drows.Add(new object[] { parentId, FolderName, FolderPath, 
                                rec, MIME_Version,In_Reply_To, References,DeliveredDate, form, 
                                From,AltFrom, Logo,dLogo,UseApplet, DefaultMailSaveOptions, 
                                Query_String, ExpandPersonalGroup, SendTo,CopyTo, BlindCopyTo,
                                Confidential, Encrypt, Sign, EnterSendTo, EnterCopyTo, 
                                EnterBlindCopyTo,Subject ,body, bodyFormat, Size,Empty, Attachments, Verifier, 
                                UniversalID, Signer, NotesURL, NoteID, NameOfProfile, Key, HttpURL,
                                authors, encryptionKeys, IsProfile, IsNewNote, IsEncrypted, IsDeleted, IsSigned,
                                IsResponse, HasEmbedded, IsValid, IsUIDocOpen, SentByAgent, SaveMessageOnSend,
                                SignOnSend, FTSearchScore,DeliveryPriority,FlagStatus,ReturnReceiptStatus });                            
                        }
                        else
                        {
                            addIntoBlankMailTable(parentId, FolderName, FolderPath);
                        }
                    }
                    else
                    {
                        // Unfiltered path: the same 58 values in the same order, so a column
                        // change must be made in both lists.
                        DataRowCollection drows = mailTable.Rows;
                        drows.Add(new object[] { parentId, FolderName, FolderPath, 
                                rec, MIME_Version,In_Reply_To, References,DeliveredDate, form, 
                                From,AltFrom, Logo,dLogo,UseApplet, DefaultMailSaveOptions, 
                                Query_String, ExpandPersonalGroup, SendTo,CopyTo, BlindCopyTo,
                                Confidential, Encrypt, Sign, EnterSendTo, EnterCopyTo, 
                                EnterBlindCopyTo,Subject ,body, bodyFormat, Size,Empty, Attachments, Verifier, 
                                UniversalID, Signer, NotesURL, NoteID, NameOfProfile, Key, HttpURL,
                                authors, encryptionKeys, IsProfile, IsNewNote, IsEncrypted, IsDeleted, IsSigned,
                                IsResponse, HasEmbedded, IsValid, IsUIDocOpen, SentByAgent, SaveMessageOnSend,
                                SignOnSend, FTSearchScore,DeliveryPriority,FlagStatus,ReturnReceiptStatus });
                    }

                
        }
        catch (Exception ex)
        {
            // Errors stop only this document; every folder walk calls GetNextDocument after this
            // returns.
            m_objLogFile.Error("NSFClass class : addMailTableData() : " + ex.Message);
        }
    }
 
        /// <summary>
        /// Maps a Notes priority letter to a number, case-insensitively: "H" gives 2, "L" gives 0,
        /// "N" and anything else give 1, e.g. "h" gives 2 and "x" gives 1. The incoming
        /// DeliveryPriority argument is always overwritten, and a null letter throws
        /// NullReferenceException.
        /// </summary>
        private static int getDeliveryPriority(int DeliveryPriority, string Delivery)
        {
            // ToUpper makes the match case-insensitive; the switch then compares the upper-cased
            // text exactly.
            switch (Delivery.ToUpper())
            {
                case "N":
                    DeliveryPriority = 1;   //(olImportanceNormal)
                    break;
                case "L":
                    DeliveryPriority = 0;   //(olImportanceLow)
                    break;
                case "H":
                    DeliveryPriority = 2;
                    break;
                default:
                    DeliveryPriority = 1;
                    break;
            }
            return DeliveryPriority;

        }
        
        #endregion
    
        #region Methods

        /// <summary>
        /// Creates a fresh mailTable with 58 columns in the order the mail rows use, and a new
        /// empty objMailTable that populateDataTable then replaces with the returned mailTable. Any
        /// change to this list must be mirrored in addMailTableData and addIntoBlankMailTable at
        /// the same position.
        /// </summary>
        public void createMailTable()
        {
            try
            {
                mailTable = null;
                objMailTable = new System.Data.DataTable();
                mailTable = new System.Data.DataTable();

                mailTable.Columns.Add("Parent_Id", typeof(int));
                mailTable.Columns.Add("Folder_Name", typeof(string));
                mailTable.Columns.Add("Folder_Path", typeof(string));
                mailTable.Columns.Add("Received", typeof(string));
                mailTable.Columns.Add("MIME_Version", typeof(string));
                mailTable.Columns.Add("In_Reply_To", typeof(string));
                mailTable.Columns.Add("References", typeof(string));
                // DeliveredDate is the only DateTime column; placeholders put DateTime.MinValue
                // here.
                mailTable.Columns.Add("DeliveredDate", typeof(System.DateTime));
                mailTable.Columns.Add("form", typeof(string));
                mailTable.Columns.Add("From", typeof(string));
                mailTable.Columns.Add("AltFrom", typeof(string));
                mailTable.Columns.Add("Logo", typeof(string));
                mailTable.Columns.Add("dLogo", typeof(string));
                mailTable.Columns.Add("UseApplet", typeof(string));
                mailTable.Columns.Add("DefaultMailSaveOptions", typeof(string));
                mailTable.Columns.Add("Query_String", typeof(string));
                mailTable.Columns.Add("ExpandPersonalGroup", typeof(string));
                mailTable.Columns.Add("SendTo", typeof(string));
                mailTable.Columns.Add("CopyTo", typeof(string));
                mailTable.Columns.Add("BlindCopyTo", typeof(string));
                mailTable.Columns.Add("ConfidentialString", typeof(string));
                mailTable.Columns.Add("Encrypt", typeof(string));
                mailTable.Columns.Add("Sign", typeof(string));
                mailTable.Columns.Add("EnterSendTo", typeof(string));
                mailTable.Columns.Add("EnterCopyTo", typeof(string));
                mailTable.Columns.Add("EnterBlindCopyTo", typeof(string));
                mailTable.Columns.Add("Subject", typeof(string));
                mailTable.Columns.Add("Body", typeof(string));
                mailTable.Columns.Add("bodyFormat", typeof(string));
                mailTable.Columns.Add("Size", typeof(string));
                // Empty holds "False" for document rows and "True" for folder placeholders.
                mailTable.Columns.Add("Empty", typeof(string));
                mailTable.Columns.Add("Attachments", typeof(string));
                mailTable.Columns.Add("Verifier", typeof(string));
                mailTable.Columns.Add("UniversalID", typeof(string));
                mailTable.Columns.Add("Signer", typeof(string));
                mailTable.Columns.Add("NotesURL", typeof(string));
                mailTable.Columns.Add("NoteID", typeof(string));
                mailTable.Columns.Add("NameOfProfile", typeof(string));
                mailTable.Columns.Add("Key", typeof(string));
                mailTable.Columns.Add("HttpURL", typeof(string));

                // Author and EncryptionKey receive the single texts addMailTableData takes from
                // the Authors and EncryptionKeys arrays.
                mailTable.Columns.Add("Author", typeof(string));
                mailTable.Columns.Add("EncryptionKey", typeof(string));
                // Twelve bool columns follow, then FTSearchScore, DeliveryPriority, FlagStatus and
                // ReturnReceiptStatus, which the rows fill in that order.
                mailTable.Columns.Add("IsProfile", typeof(bool));
                mailTable.Columns.Add("IsNewNote", typeof(bool));
                mailTable.Columns.Add("IsEncrypted", typeof(bool));
                mailTable.Columns.Add("IsDeleted", typeof(bool));
                mailTable.Columns.Add("IsSigned", typeof(bool));
                mailTable.Columns.Add("IsResponse", typeof(bool));
                mailTable.Columns.Add("HasEmbedded", typeof(bool));
                mailTable.Columns.Add("IsUIDocOpen", typeof(bool));
                mailTable.Columns.Add("IsValid", typeof(bool));
                mailTable.Columns.Add("SentByAgent", typeof(bool));
                mailTable.Columns.Add("SaveMessageOnSend", typeof(bool));
                mailTable.Columns.Add("SignOnSend", typeof(bool));
                mailTable.Columns.Add("FTSearchScore", typeof(int));
                mailTable.Columns.Add("DeliveryPriority", typeof(string));
                mailTable.Columns.Add("FlagStatus", typeof(int));
                mailTable.Columns.Add("ReturnReceiptStatus", typeof(bool));

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass class : createMailTable() : " + ex.Message);
            }

        }

        /// <summary>
        /// Extracts every file attachment of a document into attachmentPath\FolderName and returns
        /// the full paths joined with ';' without a trailing separator, or null when nothing was
        /// written. Names come from the values of $FILE items, and each goes through GetAttachment
        /// and ExtractFile. A name that already exists on disk is written into a new Dup_N folder
        /// instead, so no earlier file is overwritten.
        /// </summary>
        private static string getAttachment(NotesDocument docAttachment, string FolderName, string attachmentPath)
        {
            string strfilePath = null;
            string strcompletefilepath = null;
            string fname = null;
            string[] temp = null;

            // All items are scanned because a document can hold several $FILE items, one per
            // attached file.
            object[] ItemName = (object[])docAttachment.Items;
            foreach (NotesItem ItemFieldNames in ItemName)           // getting all item 
            {
                // The item name comparison is exact and case-sensitive.
                if (ItemFieldNames.Name == "$FILE")               // check if item is File
                {          
                    // The folder is created whenever a $FILE item is seen, even if no file ends up
                    // written; CreateDirectory does nothing when the folder already exists.
                    string sdir =Path.Combine(attachmentPath, FolderName );
                    Directory.CreateDirectory(sdir);
                    NotesItem filenameItem = docAttachment.GetFirstItem("$File");
                    string strFN = ((object[])ItemFieldNames.Values)[0].ToString();
                    foreach (Object file in (object[])ItemFieldNames.Values)
                    {
                        // GetAttachment returns null when no attachment by that name exists, and
                        // such names are skipped.
                        NotesEmbeddedObject eo = docAttachment.GetAttachment(file.ToString());
                        if (eo != null)
                        {
                            string s1 = file.ToString();
                            // When the value holds commas only the text after the last one is
                            // kept, e.g. "x,report.pdf" gives "report.pdf".
                            if (s1.Contains(","))
                            {
                                temp = s1.Split(',');
                                s1 = temp[temp.Length - 1];
                            }                       

                            // GetFileName keeps only the final path segment, so "..\..\a.txt"
                            // becomes "a.txt". Names that end up empty, or whose full path would
                            // resolve outside sdir, such as a bare "..", are skipped without
                            // extraction.
                            s1 = Path.GetFileName(s1);
                            if (string.IsNullOrEmpty(s1) || !isInsideFolder(sdir, Path.Combine(sdir, s1)))
                            {
                                continue;
                            }

                            // On a clash the shared attachCnt counter is raised and the file goes
                            // into sdir\Dup_N: a second "a.txt" in Inbox with the counter at 0 is
                            // written to Inbox\Dup_1\a.txt. The test also sees files left by
                            // earlier documents and runs, since nothing here clears the folder.
                            FileInfo fInfo = new FileInfo(Path.Combine(sdir,s1));
                            if (fInfo.Exists == true)
                            {
                                attachCnt = attachCnt + 1;
                                string sdir1 = Path.Combine(sdir, "Dup_" + attachCnt);
                                Directory.CreateDirectory(sdir1);
                                eo.ExtractFile(Path.Combine(sdir1, s1));
                                fname = Path.Combine(sdir1, s1);
                                strfilePath = strfilePath + fname + ";";
                            }
                            else
                            {
                                // No clash: the file is written directly into sdir and its path
                                // recorded.
                                eo.ExtractFile(Path.Combine(sdir, s1));
                                fname = Path.Combine(sdir, s1);
                                strfilePath = strfilePath + fname + ";";
                            }
                        }
                    }
                }
            }

            // Removes the trailing ';': "A;B;" becomes "A;B".
            if (strfilePath != null)
            {
                strcompletefilepath = strfilePath.Remove(strfilePath.Length - 1);
            }
            else
            {
                strcompletefilepath = null;
            }
            return strcompletefilepath;
        }

        /// <summary>
        /// Tells whether path resolves inside folder. Both go through Path.GetFullPath, and folder
        /// gets exactly one trailing separator, so with folder "C:\out\Inbox" the path
        /// "C:\out\Inbox\a.txt" passes while "C:\out\Inbox2\a.txt" and "C:\out\a.txt" fail. The
        /// prefix test ignores case.
        /// </summary>
        private static bool isInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds contactTable from the ($People) view of names.nsf on the Domino server, not from
        /// the mail database. createContactTable runs before the try and resets contactTable; a
        /// missing or empty view adds one placeholder row. In view mode the walk stops after 20
        /// people.
        /// </summary>
        private DataTable getContactTable(NotesSession _lotusNotesServerSession, string f_strDominoServerName)
        {
            int cnt = 0;
            createContactTable();           
            try
            {
                // This reassigns _localDatabase to names.nsf; a null result makes GetView throw,
                // and the catch returns null.
                _localDatabase = _lotusNotesServerSession.GetDatabase(f_strDominoServerName, "names.nsf", false);
                NotesView contacts = _localDatabase.GetView("($People)");
                if (contacts == null)
                {
                    AddBlankContactTable();
                }
                else
                {
                    NotesDocument Contactsdoc = contacts.GetFirstDocument();
                    if (Contactsdoc == null)
                    {
                        AddBlankContactTable();
                    }
                    while (Contactsdoc != null)
                    {
                        if (m_bViewNsf && cnt == 20)
                            return contactTable;
                    
                        // Contactsdoc is passed by ref but not replaced, so the walk continues
                        // from it.
                        addContactTableData(contacts, ref Contactsdoc);
                        cnt++;
                        Contactsdoc = contacts.GetNextDocument(Contactsdoc);
                    }
                }

                return contactTable;
            }
            catch (Exception ex)
            {
                // On failure the method returns null while contactTable keeps any rows already
                // added.
                m_objLogFile.Error("NSFClass class : getContactTable : " + ex.Message);
                return null;
            }
        }

        
        /// <summary>
        /// Builds one contactTable row from a person document. Text items take their first value as
        /// string; Anniversary and Birthday go through Convert.ToDateTime, which accepts a date or
        /// parsable text and throws on anything else, dropping the row. Folder_Name is always
        /// "Contact".
        /// </summary>
        private void addContactTableData(NotesView contacts, ref NotesDocument contactsDoc)
        {
            try
            {
                string ADMD = (((object[])contactsDoc.GetItemValue("ADMD"))[0] as string);
                string AltFullName = (((object[])contactsDoc.GetItemValue("AltFullName"))[0] as string);
                string AltFullNameLanguage = (((object[])contactsDoc.GetItemValue("AltFullNameLanguage"))[0] as string);
                string AltFullNameLanguageDisplay_1 = (((object[])contactsDoc.GetItemValue("AltFullNameLanguageDisplay_1"))[0] as string);
                string AltFullNameSort = (((object[])contactsDoc.GetItemValue("AltFullNameSort"))[0] as string);
                System.DateTime Anniversary = System.DateTime.MinValue;
                // DBNull leaves DateTime.MinValue, and empty text gives MinValue too.
                if (!(((object[])contactsDoc.GetItemValue("Anniversary"))[0].Equals(System.DBNull.Value)))
                {
                    if (!(string.IsNullOrEmpty(((object[])contactsDoc.GetItemValue("Anniversary"))[0].ToString())))
                    {
                        Anniversary = Convert.ToDateTime(((object[])contactsDoc.GetItemValue("Anniversary"))[0]);
                    }
                    else
                    {
                        Anniversary = System.DateTime.MinValue;
                    }
                }
                
                string AreaCodeFromLoc = (((object[])contactsDoc.GetItemValue("AreaCodeFromLoc"))[0] as string);
                string Assistant = (((object[])contactsDoc.GetItemValue("Assistant"))[0] as string);
                System.DateTime Birthday = System.DateTime.MinValue;
                if (!(((object[])contactsDoc.GetItemValue("Birthday"))[0].Equals(System.DBNull.Value)))
                {
                    if (!(string.IsNullOrEmpty(((object[])contactsDoc.GetItemValue("Birthday"))[0].ToString())))
                    {
                        Birthday = Convert.ToDateTime(((object[])contactsDoc.GetItemValue("Birthday"))[0]);
                    }
                    else
                    {
                        Birthday = System.DateTime.MinValue;
                    }
                }
                
                string Blogsite = (((object[])contactsDoc.GetItemValue("Blogsite"))[0] as string);
                string Briefcase = (((object[])contactsDoc.GetItemValue("Briefcase"))[0] as string);
                string BusinessAddress = (((object[])contactsDoc.GetItemValue("BusinessAddress"))[0] as string);
                string C = (((object[])contactsDoc.GetItemValue("C"))[0] as string);

                string Categories = null;
                string CategoriesTable = null;
                string CategoriesElements = null;
                // Unlike the other paths, Categories here tests the first value's text length and
                // skips only null entries, so ["A","","B"] gives "A,,B". A null first entry makes
                // ToString throw, losing the row.
                if (((((object[])contactsDoc.GetItemValue("Categories"))[0]).ToString()).Length > 0)
                {
                    CategoriesTable = (((object[])contactsDoc.GetItemValue("Categories"))[0] as string);
                    if (CategoriesTable != null)
                    {
                        for (int i = 0; i < ((object[])contactsDoc.GetItemValue("Categories")).Length; i++)
                        {
                            CategoriesElements = (((object[])contactsDoc.GetItemValue("Categories"))[i] as string);
                            if (CategoriesElements != null)
                            {
                                Categories = Categories + CategoriesElements + ",";

                            }
                        }

                        if (Categories != null)
                        {
                            // Removes the trailing comma added by the loop.
                            Categories = Categories.Remove(Categories.Length - 1);
                        }
                        else
                        {
                            Categories = "";
                        }
                    }
                    else
                    {
                        Categories = (((object[])contactsDoc.GetItemValue("Categories"))[0] as string);
                    }
                }
                else
                {
                    Categories = "";
                }
                string CellPhoneName = (((object[])contactsDoc.GetItemValue("CellPhoneName"))[0] as string);
                string Certificate = (((object[])contactsDoc.GetItemValue("Certificate"))[0] as string);
                string Children = (((object[])contactsDoc.GetItemValue("Children"))[0] as string);
                string City = (((object[])contactsDoc.GetItemValue("City"))[0] as string);
                string Comment = (((object[])contactsDoc.GetItemValue("Comment"))[0] as string);
                string CompanyName = (((object[])contactsDoc.GetItemValue("CompanyName"))[0] as string);
                string Country = (((object[])contactsDoc.GetItemValue("Country"))[0] as string);
                string Custom1 = (((object[])contactsDoc.GetItemValue("Custom1"))[0] as string);
                string Custom2 = (((object[])contactsDoc.GetItemValue("Custom2"))[0] as string);
                string Custom3 = (((object[])contactsDoc.GetItemValue("Custom3"))[0] as string);
                string DDA1 = (((object[])contactsDoc.GetItemValue("DDA1"))[0] as string);
                string DDA2 = (((object[])contactsDoc.GetItemValue("DDA2"))[0] as string);
                string DDA3 = (((object[])contactsDoc.GetItemValue("DDA3"))[0] as string);
                string DDA4 = (((object[])contactsDoc.GetItemValue("DDA4"))[0] as string);
                string DefaultELabelList = (((object[])contactsDoc.GetItemValue("DefaultELabelList"))[0] as string);
                string Department = (((object[])contactsDoc.GetItemValue("Department"))[0] as string);
                string DocumentAccess = (((object[])contactsDoc.GetItemValue("DocumentAccess"))[0] as string);
                string dspAltName = (((object[])contactsDoc.GetItemValue("dspAltName"))[0] as string);
                string dspAnniversary = (((object[])contactsDoc.GetItemValue("dspAnniversary"))[0] as string);
                string dspAssistant = (((object[])contactsDoc.GetItemValue("dspAssistant"))[0] as string);
                string dspBirthday = (((object[])contactsDoc.GetItemValue("dspBirthday"))[0] as string);
                string dspBlogsite = (((object[])contactsDoc.GetItemValue("dspBlogsite"))[0] as string);
                string dspCategories = (((object[])contactsDoc.GetItemValue("dspCategories"))[0] as string);
                string dspCertificate = (((object[])contactsDoc.GetItemValue("dspCertificate"))[0] as string);
                string dspChildren = (((object[])contactsDoc.GetItemValue("dspChildren"))[0] as string);
                string dspCompany = (((object[])contactsDoc.GetItemValue("dspCompany"))[0] as string);
                string dspCustom1 = (((object[])contactsDoc.GetItemValue("dspCustom1"))[0] as string);
                string dspCustom2 = (((object[])contactsDoc.GetItemValue("dspCustom2"))[0] as string);
                string dspCustom3 = (((object[])contactsDoc.GetItemValue("dspCustom3"))[0] as string);
                string dspDefaultPhone10 = (((object[])contactsDoc.GetItemValue("dspDefaultPhone10"))[0] as string);
                string dspDefaultPhone2 = (((object[])contactsDoc.GetItemValue("dspDefaultPhone2"))[0] as string);
                string dspDefaultPhone3 = (((object[])contactsDoc.GetItemValue("dspDefaultPhone3"))[0] as string);
                string dspDefaultPhone4 = (((object[])contactsDoc.GetItemValue("dspDefaultPhone4"))[0] as string);
                string dspDefaultPhone5 = (((object[])contactsDoc.GetItemValue("dspDefaultPhone5"))[0] as string);
                string dspDefaultPhone6 = (((object[])contactsDoc.GetItemValue("dspDefaultPhone6"))[0] as string);
                string dspDefaultPhone7 = (((object[])contactsDoc.GetItemValue("dspDefaultPhone7"))[0] as string);
                string dspDefaultPhone8 = (((object[])contactsDoc.GetItemValue("dspDefaultPhone8"))[0] as string);
                string dspDefaultPhone9 = (((object[])contactsDoc.GetItemValue("dspDefaultPhone9"))[0] as string);
                string dspDepartment = (((object[])contactsDoc.GetItemValue("dspDepartment"))[0] as string);
                string dspEmail1 = (((object[])contactsDoc.GetItemValue("dspEmail1"))[0] as string);
                string dspEmail2 = (((object[])contactsDoc.GetItemValue("dspEmail2"))[0] as string);
                string dspEmail3 = (((object[])contactsDoc.GetItemValue("dspEmail3"))[0] as string);
                string dspEmail4 = (((object[])contactsDoc.GetItemValue("dspEmail4"))[0] as string);
                string dspEmail5 = (((object[])contactsDoc.GetItemValue("dspEmail5"))[0] as string);
                string dspFullName = (((object[])contactsDoc.GetItemValue("dspFullName"))[0] as string);
                string dspFullNameAdv = (((object[])contactsDoc.GetItemValue("dspFullNameAdv"))[0] as string);
                string dspJobTitle = (((object[])contactsDoc.GetItemValue("dspJobTitle"))[0] as string);
                string dspLocation = (((object[])contactsDoc.GetItemValue("dspLocation"))[0] as string);
                string dspMailDomain = (((object[])contactsDoc.GetItemValue("dspMailDomain"))[0] as string);
                string dspManager = (((object[])contactsDoc.GetItemValue("dspManager"))[0] as string);
                string dspNameDisplayPref = (((object[])contactsDoc.GetItemValue("dspNameDisplayPref"))[0] as string);
                string dspOfficePhone = (((object[])contactsDoc.GetItemValue("dspOfficePhone"))[0] as string);
                string dspPublicKey = (((object[])contactsDoc.GetItemValue("dspPublicKey"))[0] as string);
                string dspSametimeLogin = (((object[])contactsDoc.GetItemValue("dspSametimeLogin"))[0] as string);
                string dspShortName = (((object[])contactsDoc.GetItemValue("dspShortName"))[0] as string);
                string dspSpouse = (((object[])contactsDoc.GetItemValue("dspSpouse"))[0] as string);
                string dspUserCert = (((object[])contactsDoc.GetItemValue("dspUserCert"))[0] as string);
                string dspWebSite = (((object[])contactsDoc.GetItemValue("dspWebSite"))[0] as string);
                string dspX509 = (((object[])contactsDoc.GetItemValue("dspX509"))[0] as string);
                string ELabel1 = (((object[])contactsDoc.GetItemValue("ELabel1"))[0] as string);
                string ELabel2 = (((object[])contactsDoc.GetItemValue("ELabel2"))[0] as string);
                string ELabel3 = (((object[])contactsDoc.GetItemValue("ELabel3"))[0] as string);
                string ELabel4 = (((object[])contactsDoc.GetItemValue("ELabel4"))[0] as string);
                string Elabel5 = (((object[])contactsDoc.GetItemValue("Elabel5"))[0] as string);
                string email_1 = (((object[])contactsDoc.GetItemValue("email_1"))[0] as string);
                string email_5 = (((object[])contactsDoc.GetItemValue("email_5"))[0] as string);
                string FirstName = (((object[])contactsDoc.GetItemValue("FirstName"))[0] as string);
                string form = (((object[])contactsDoc.GetItemValue("Form"))[0] as string);
                string FullName = (((object[])contactsDoc.GetItemValue("FullName"))[0] as string);
                string FullNameInput = (((object[])contactsDoc.GetItemValue("FullNameInput"))[0] as string);
                string HomeAddress = (((object[])contactsDoc.GetItemValue("HomeAddress"))[0] as string);
                string HomeFaxPhoneNumber = (((object[])contactsDoc.GetItemValue("HomeFaxPhoneNumber"))[0] as string);
                string InternetAddress = (((object[])contactsDoc.GetItemValue("InternetAddress"))[0] as string);
                string InternetAddress1 = (((object[])contactsDoc.GetItemValue("InternetAddress1"))[0] as string);
                string JobTitle = (((object[])contactsDoc.GetItemValue("JobTitle"))[0] as string);
                string LastName = (((object[])contactsDoc.GetItemValue("LastName"))[0] as string);
                string Location = (((object[])contactsDoc.GetItemValue("Location"))[0] as string);
                string Logo = (((object[])contactsDoc.GetItemValue("Logo"))[0] as string);
                string MailAddress = (((object[])contactsDoc.GetItemValue("MailAddress"))[0] as string);
                string MailDomain = (((object[])contactsDoc.GetItemValue("MailDomain"))[0] as string);
                string MailSystem = (((object[])contactsDoc.GetItemValue("MailSystem"))[0] as string);
                string Manager = (((object[])contactsDoc.GetItemValue("Manager"))[0] as string);
                string MiddleInitial = (((object[])contactsDoc.GetItemValue("MiddleInitial"))[0] as string);
                string miscPhone1 = (((object[])contactsDoc.GetItemValue("miscPhone1"))[0] as string);
                string miscPhone2 = (((object[])contactsDoc.GetItemValue("miscPhone2"))[0] as string);
                string miscPhone3 = (((object[])contactsDoc.GetItemValue("miscPhone3"))[0] as string);
                string MS_email_1 = (((object[])contactsDoc.GetItemValue("MS_email_1"))[0] as string);
                string MS_email_5 = (((object[])contactsDoc.GetItemValue("MS_email_5"))[0] as string);
                string MS_miscphone1 = (((object[])contactsDoc.GetItemValue("MS_miscphone1"))[0] as string);
                string MS_miscphone2 = (((object[])contactsDoc.GetItemValue("MS_miscphone2"))[0] as string);
                string MS_miscphone3 = (((object[])contactsDoc.GetItemValue("MS_miscphone3"))[0] as string);
                string NameDisplayPref = (((object[])contactsDoc.GetItemValue("NameDisplayPref"))[0] as string);
                string NameHelperInput = (((object[])contactsDoc.GetItemValue("NameHelperInput"))[0] as string);
                string O = (((object[])contactsDoc.GetItemValue("O"))[0] as string);
                string OfficeCity = (((object[])contactsDoc.GetItemValue("OfficeCity"))[0] as string);
                string OfficeCountry = (((object[])contactsDoc.GetItemValue("OfficeCountry"))[0] as string);
                string OfficeFAXPhoneNumber = (((object[])contactsDoc.GetItemValue("OfficeFAXPhoneNumber"))[0] as string);
                string OfficePhoneNumber = (((object[])contactsDoc.GetItemValue("OfficePhoneNumber"))[0] as string);
                string OfficeState = (((object[])contactsDoc.GetItemValue("OfficeState"))[0] as string);
                string OfficeStreetAddress = (((object[])contactsDoc.GetItemValue("OfficeStreetAddress"))[0] as string);
                string OfficeZip = (((object[])contactsDoc.GetItemValue("OfficeZip"))[0] as string);
                string OtherCity = (((object[])contactsDoc.GetItemValue("OtherCity"))[0] as string);
                string OtherCountry = (((object[])contactsDoc.GetItemValue("OtherCountry"))[0] as string);
                string OtherState = (((object[])contactsDoc.GetItemValue("OtherState"))[0] as string);
                string OtherStreetAddress = (((object[])contactsDoc.GetItemValue("OtherStreetAddress"))[0] as string);
                string OtherZip = (((object[])contactsDoc.GetItemValue("OtherZip"))[0] as string);
                string OU1 = (((object[])contactsDoc.GetItemValue("OU1"))[0] as string);
                string OU2 = (((object[])contactsDoc.GetItemValue("OU2"))[0] as string);
                string OU3 = (((object[])contactsDoc.GetItemValue("OU3"))[0] as string);
                string OU4 = (((object[])contactsDoc.GetItemValue("OU4"))[0] as string);
                string PersPager = (((object[])contactsDoc.GetItemValue("PersPager"))[0] as string);
                string phone_1 = (((object[])contactsDoc.GetItemValue("phone_1"))[0] as string);
                string phone_2 = (((object[])contactsDoc.GetItemValue("phone_2"))[0] as string);
                string phone_3 = (((object[])contactsDoc.GetItemValue("phone_3"))[0] as string);
                string phone_4 = (((object[])contactsDoc.GetItemValue("phone_4"))[0] as string);
                string phone_5 = (((object[])contactsDoc.GetItemValue("phone_5"))[0] as string);
                string phone_6a = (((object[])contactsDoc.GetItemValue("phone_6a"))[0] as string);
                string phone_7 = (((object[])contactsDoc.GetItemValue("phone_7"))[0] as string);
                string phone_8 = (((object[])contactsDoc.GetItemValue("phone_8"))[0] as string);
                string phone_9 = (((object[])contactsDoc.GetItemValue("phone_9"))[0] as string);
                string phone_10 = (((object[])contactsDoc.GetItemValue("phone_10"))[0] as string);
                string PhoneNumber = (((object[])contactsDoc.GetItemValue("PhoneNumber"))[0] as string);
                string PhoneNumber_10 = (((object[])contactsDoc.GetItemValue("PhoneNumber_10"))[0] as string);
                string PhoneNumber_6 = (((object[])contactsDoc.GetItemValue("PhoneNumber_6"))[0] as string);
                string PhoneNumber_8 = (((object[])contactsDoc.GetItemValue("PhoneNumber_8"))[0] as string);
                string PhoneNumber_9 = (((object[])contactsDoc.GetItemValue("PhoneNumber_9"))[0] as string);
                string Photo = (((object[])contactsDoc.GetItemValue("Photo"))[0] as string);
                string PhotoURL = (((object[])contactsDoc.GetItemValue("PhotoURL"))[0] as string);
                string primaryAddress = (((object[])contactsDoc.GetItemValue("primaryAddress"))[0] as string);
                string primaryPhoneNumber = (((object[])contactsDoc.GetItemValue("primaryPhoneNumber"))[0] as string);
                string PrimaryPick = (((object[])contactsDoc.GetItemValue("PrimaryPick"))[0] as string);
                string PRMD = (((object[])contactsDoc.GetItemValue("PRMD"))[0] as string);
                string PublicKey = (((object[])contactsDoc.GetItemValue("PublicKey"))[0] as string);
                string SametimeLogin = (((object[])contactsDoc.GetItemValue("SametimeLogin"))[0] as string);
                string SavedUpdate = (((object[])contactsDoc.GetItemValue("SavedUpdate"))[0] as string);
                string setField = (((object[])contactsDoc.GetItemValue("setField"))[0] as string);
                string ShimmerFields = (((object[])contactsDoc.GetItemValue("ShimmerFields"))[0] as string);
                string ShortName = (((object[])contactsDoc.GetItemValue("ShortName"))[0] as string);
                string Spouse = (((object[])contactsDoc.GetItemValue("Spouse"))[0] as string);
                string State = (((object[])contactsDoc.GetItemValue("State"))[0] as string);
                string StreetAddress = (((object[])contactsDoc.GetItemValue("StreetAddress"))[0] as string);
                string Suffix = (((object[])contactsDoc.GetItemValue("Suffix"))[0] as string);
                string Title = (((object[])contactsDoc.GetItemValue("Title"))[0] as string);
                string Type = (((object[])contactsDoc.GetItemValue("Type"))[0] as string);
                string UnmappedData = (((object[])contactsDoc.GetItemValue("UnmappedData"))[0] as string);
                string userCertificateDisplay = (((object[])contactsDoc.GetItemValue("userCertificateDisplay"))[0] as string);
                string Website = (((object[])contactsDoc.GetItemValue("Website"))[0] as string);
                string X121 = (((object[])contactsDoc.GetItemValue("X121"))[0] as string);
                string X509Issuers = (((object[])contactsDoc.GetItemValue("X509Issuers"))[0] as string);
                string Zip = (((object[])contactsDoc.GetItemValue("Zip"))[0] as string);
                // Marks a real contact row; AddBlankContactTable writes "True".
                string Empty = "False";



                // Values are positional and must follow createContactTable: Parent_Id 0,
                // Folder_Name "Contact", then the items, with the phone_1..phone_10 group and
                // Empty at the end as in the column list.
                DataRowCollection drows = contactTable.Rows;
                drows.Add(new object[] {
                    0,"Contact",ADMD, AltFullName, AltFullNameLanguage,AltFullNameLanguageDisplay_1,AltFullNameSort, 
                    Anniversary, AreaCodeFromLoc, Assistant, Birthday,
                    Blogsite, Briefcase, BusinessAddress, C, Categories, 
                    CellPhoneName, Certificate,Children, City, Comment, 
                    CompanyName, Country, Custom1,Custom2, Custom3, DDA1, DDA2, 
                    DDA3, DDA4, DefaultELabelList, Department, DocumentAccess, 
                    dspAltName, dspAnniversary, dspAssistant, dspBirthday, dspBlogsite, 
                    dspCategories, dspCertificate, dspChildren, dspCompany, dspCustom1,
                    dspCustom2, dspCustom3, dspDefaultPhone10, dspDefaultPhone2, dspDefaultPhone3, 
                    dspDefaultPhone4, dspDefaultPhone5, dspDefaultPhone6, dspDefaultPhone7, 
                    dspDefaultPhone8, dspDefaultPhone9, dspDepartment, dspEmail1, dspEmail2,
                    dspEmail3, dspEmail4, dspEmail5, dspFullName, dspFullNameAdv, dspJobTitle, 
                    dspLocation, dspMailDomain, dspManager, dspNameDisplayPref, dspOfficePhone,
                    dspPublicKey, dspSametimeLogin, dspShortName, dspSpouse,
                    dspUserCert, dspWebSite, dspX509, ELabel1, ELabel2, ELabel3,ELabel4, Elabel5, 
                    email_1, email_5, FirstName, form, FullName, FullNameInput, HomeAddress, 
                    HomeFaxPhoneNumber, InternetAddress, InternetAddress1, JobTitle, 
                    LastName, Location, Logo,MailAddress, MailDomain, MailSystem, Manager,
                    MiddleInitial, miscPhone1, miscPhone2, miscPhone3, MS_email_1, MS_email_5, 
                    MS_miscphone1,MS_miscphone2, MS_miscphone3, NameDisplayPref, NameHelperInput,
                    O, OfficeCity, OfficeCountry,OfficeFAXPhoneNumber, OfficePhoneNumber, 
                    OfficeState, OfficeStreetAddress, OfficeZip, OtherCity,OtherCountry,
                    OtherState, OtherStreetAddress, OtherZip, OU1, OU2, OU3,OU4, 
                    PersPager, PhoneNumber, PhoneNumber_10, 
                    PhoneNumber_6, PhoneNumber_8, PhoneNumber_9, 
                    Photo ,PhotoURL, primaryAddress, primaryPhoneNumber,PrimaryPick,
                    PRMD, PublicKey, SametimeLogin, SavedUpdate, setField,
                    ShimmerFields,ShortName, Spouse, State, StreetAddress, Suffix, 
                    Title, Type, UnmappedData, userCertificateDisplay,Website,
                    X121, X509Issuers, Zip, 
                    phone_1, phone_2, phone_3, phone_4,phone_5, phone_6a, 
                    phone_7, phone_8, phone_9, phone_10,Empty  
                });
            }
            catch (Exception ex)
            {
                // A failing person loses only its row; getContactTable moves on to the next.
                m_objLogFile.Error("NSFClass class : addContactTableData() : " + ex.Message);
            }        
        }

        /// <summary>
        /// Creates contactTable with 167 columns: Parent_Id, Folder_Name, the person items with
        /// Anniversary and Birthday typed DateTime, then phone_1 to phone_10 and Empty. It has no
        /// Folder_Path column, unlike the mail, calendar and to-do tables.
        /// </summary>
        private void createContactTable()
        {
            try
            {
                // objContactsTable gets a new empty table, which populateDataTable replaces with
                // the result of getContactTable.
                objContactsTable = new System.Data.DataTable();
                contactTable = new System.Data.DataTable();
                contactTable.Columns.Add("Parent_Id", typeof(int));
                contactTable.Columns.Add("Folder_Name", typeof(string));
                contactTable.Columns.Add("ADMD", typeof(string));
                contactTable.Columns.Add("AltFullName", typeof(string));
                contactTable.Columns.Add("AltFullNameLanguage", typeof(string));
                contactTable.Columns.Add("AltFullNameLanguageDisplay_1", typeof(string));
                contactTable.Columns.Add("AltFullNameSort", typeof(string));
                contactTable.Columns.Add("Anniversary", typeof(System.DateTime));
                contactTable.Columns.Add("AreaCodeFromLoc", typeof(string));
                contactTable.Columns.Add("Assistant", typeof(string));
                contactTable.Columns.Add("Birthday", typeof(System.DateTime));
                contactTable.Columns.Add("Blogsite", typeof(string));
                contactTable.Columns.Add("Briefcase", typeof(string));
                contactTable.Columns.Add("BusinessAddress", typeof(string));
                contactTable.Columns.Add("C", typeof(string));
                contactTable.Columns.Add("Categories", typeof(string));
                contactTable.Columns.Add("CellPhoneName", typeof(string));
                contactTable.Columns.Add("Certificate", typeof(string));
                contactTable.Columns.Add("Children", typeof(string));
                contactTable.Columns.Add("City", typeof(string));
                contactTable.Columns.Add("Comment", typeof(string));
                contactTable.Columns.Add("CompanyName", typeof(string));
                contactTable.Columns.Add("Country", typeof(string));
                contactTable.Columns.Add("Custom1", typeof(string));
                contactTable.Columns.Add("Custom2", typeof(string));
                contactTable.Columns.Add("Custom3", typeof(string));
                contactTable.Columns.Add("DDA1", typeof(string));
                contactTable.Columns.Add("DDA2", typeof(string));
                contactTable.Columns.Add("DDA3", typeof(string));
                contactTable.Columns.Add("DDA4", typeof(string));
                contactTable.Columns.Add("DefaultELabelList", typeof(string));
                contactTable.Columns.Add("Department", typeof(string));
                contactTable.Columns.Add("DocumentAccess", typeof(string));
                contactTable.Columns.Add("dspAltName", typeof(string));
                contactTable.Columns.Add("dspAnniversary", typeof(string));
                contactTable.Columns.Add("dspAssistant", typeof(string));
                contactTable.Columns.Add("dspBirthday", typeof(string));
                contactTable.Columns.Add("dspBlogsite", typeof(string));
                contactTable.Columns.Add("dspCategories", typeof(string));
                contactTable.Columns.Add("dspCertificate", typeof(string));
                contactTable.Columns.Add("dspChildren", typeof(string));
                contactTable.Columns.Add("dspCompany", typeof(string));
                contactTable.Columns.Add("dspCustom1", typeof(string));
                contactTable.Columns.Add("dspCustom2", typeof(string));
                contactTable.Columns.Add("dspCustom3", typeof(string));
                contactTable.Columns.Add("dspDefaultPhone10", typeof(string));
                contactTable.Columns.Add("dspDefaultPhone2", typeof(string));
                contactTable.Columns.Add("dspDefaultPhone3", typeof(string));
                contactTable.Columns.Add("dspDefaultPhone4", typeof(string));
                contactTable.Columns.Add("dspDefaultPhone5", typeof(string));
                contactTable.Columns.Add("dspDefaultPhone6", typeof(string));
                contactTable.Columns.Add("dspDefaultPhone7", typeof(string));
                contactTable.Columns.Add("dspDefaultPhone8", typeof(string));
                contactTable.Columns.Add("dspDefaultPhone9", typeof(string));
                contactTable.Columns.Add("dspDepartment", typeof(string));
                contactTable.Columns.Add("dspEmail1", typeof(string));
                contactTable.Columns.Add("dspEmail2", typeof(string));
                contactTable.Columns.Add("dspEmail3", typeof(string));
                contactTable.Columns.Add("dspEmail4", typeof(string));
                contactTable.Columns.Add("dspEmail5", typeof(string));
                contactTable.Columns.Add("dspFullName", typeof(string));
                contactTable.Columns.Add("dspFullNameAdv", typeof(string));
                contactTable.Columns.Add("dspJobTitle", typeof(string));
                contactTable.Columns.Add("dspLocation", typeof(string));
                contactTable.Columns.Add("dspMailDomain", typeof(string));
                contactTable.Columns.Add("dspManager", typeof(string));
                contactTable.Columns.Add("dspNameDisplayPref", typeof(string));
                contactTable.Columns.Add("dspOfficePhone", typeof(string));
                contactTable.Columns.Add("dspPublicKey", typeof(string));
                contactTable.Columns.Add("dspSametimeLogin", typeof(string));
                contactTable.Columns.Add("dspShortName", typeof(string));
                contactTable.Columns.Add("dspSpouse", typeof(string));
                contactTable.Columns.Add("dspUserCert", typeof(string));
                contactTable.Columns.Add("dspWebSite", typeof(string));
                contactTable.Columns.Add("dspX509", typeof(string));
                contactTable.Columns.Add("ELabel1", typeof(string));
                contactTable.Columns.Add("ELabel2", typeof(string));
                contactTable.Columns.Add("ELabel3", typeof(string));
                contactTable.Columns.Add("ELabel4", typeof(string));
                contactTable.Columns.Add("Elabel5", typeof(string));
                contactTable.Columns.Add("email_1", typeof(string));
                contactTable.Columns.Add("email_5", typeof(string));
                contactTable.Columns.Add("FirstName", typeof(string));
                contactTable.Columns.Add("Form", typeof(string));
                contactTable.Columns.Add("FullName", typeof(string));
                contactTable.Columns.Add("FullNameInput", typeof(string));
                contactTable.Columns.Add("HomeAddress", typeof(string));
                contactTable.Columns.Add("HomeFaxPhoneNumber", typeof(string));
                contactTable.Columns.Add("InternetAddress", typeof(string));
                contactTable.Columns.Add("InternetAddress1", typeof(string));
                contactTable.Columns.Add("JobTitle", typeof(string));
                contactTable.Columns.Add("LastName", typeof(string));
                contactTable.Columns.Add("Location", typeof(string));
                contactTable.Columns.Add("Logo", typeof(string));
                contactTable.Columns.Add("MailAddress", typeof(string));
                contactTable.Columns.Add("MailDomain", typeof(string));
                contactTable.Columns.Add("MailSystem", typeof(string));
                contactTable.Columns.Add("Manager", typeof(string));
                contactTable.Columns.Add("MiddleInitial", typeof(string));
                contactTable.Columns.Add("miscPhone1", typeof(string));
                contactTable.Columns.Add("miscPhone2", typeof(string));
                contactTable.Columns.Add("miscPhone3", typeof(string));
                contactTable.Columns.Add("MS_email_1", typeof(string));
                contactTable.Columns.Add("MS_email_5", typeof(string));
                contactTable.Columns.Add("MS_miscphone1", typeof(string));
                contactTable.Columns.Add("MS_miscphone2", typeof(string));
                contactTable.Columns.Add("MS_miscphone3", typeof(string));
                contactTable.Columns.Add("NameDisplayPref", typeof(string));
                contactTable.Columns.Add("NameHelperInput", typeof(string));
                contactTable.Columns.Add("O", typeof(string));
                contactTable.Columns.Add("OfficeCity", typeof(string));
                contactTable.Columns.Add("OfficeCountry", typeof(string));
                contactTable.Columns.Add("OfficeFAXPhoneNumber", typeof(string));
                contactTable.Columns.Add("OfficePhoneNumber", typeof(string));
                contactTable.Columns.Add("OfficeState", typeof(string));
                contactTable.Columns.Add("OfficeStreetAddress", typeof(string));
                contactTable.Columns.Add("OfficeZip", typeof(string));
                contactTable.Columns.Add("OtherCity", typeof(string));
                contactTable.Columns.Add("OtherCountry", typeof(string));
                contactTable.Columns.Add("OtherState", typeof(string));
                contactTable.Columns.Add("OtherStreetAddress", typeof(string));
                contactTable.Columns.Add("OtherZip", typeof(string));
                contactTable.Columns.Add("OU1", typeof(string));
                contactTable.Columns.Add("OU2", typeof(string));
                contactTable.Columns.Add("OU3", typeof(string));
                contactTable.Columns.Add("OU4", typeof(string));
                contactTable.Columns.Add("PersPager", typeof(string));
                contactTable.Columns.Add("PhoneNumber", typeof(string));
                contactTable.Columns.Add("PhoneNumber_10", typeof(string));
                contactTable.Columns.Add("PhoneNumber_6", typeof(string));
                contactTable.Columns.Add("PhoneNumber_8", typeof(string));
                contactTable.Columns.Add("PhoneNumber_9", typeof(string));
                contactTable.Columns.Add("Photo", typeof(string));
                contactTable.Columns.Add("PhotoURL", typeof(string));
                contactTable.Columns.Add("primaryAddress", typeof(string));
                contactTable.Columns.Add("primaryPhoneNumber", typeof(string));
                contactTable.Columns.Add("PrimaryPick", typeof(string));
                contactTable.Columns.Add("PRMD", typeof(string));
                contactTable.Columns.Add("PublicKey", typeof(string));
                contactTable.Columns.Add("SametimeLogin", typeof(string));
                contactTable.Columns.Add("SavedUpdate", typeof(string));
                contactTable.Columns.Add("setField", typeof(string));
                contactTable.Columns.Add("ShimmerFields", typeof(string));
                contactTable.Columns.Add("ShortName", typeof(string));
                contactTable.Columns.Add("Spouse", typeof(string));
                contactTable.Columns.Add("State", typeof(string));
                contactTable.Columns.Add("StreetAddress", typeof(string));
                contactTable.Columns.Add("Suffix", typeof(string));
                contactTable.Columns.Add("Title", typeof(string));
                contactTable.Columns.Add("Type", typeof(string));
                contactTable.Columns.Add("UnmappedData", typeof(string));
                contactTable.Columns.Add("userCertificateDisplay", typeof(string));
                contactTable.Columns.Add("Website", typeof(string));
                contactTable.Columns.Add("X121", typeof(string));
                contactTable.Columns.Add("X509Issuers", typeof(string));
                contactTable.Columns.Add("Zip", typeof(string));
                contactTable.Columns.Add("phone_1", typeof(string));
                contactTable.Columns.Add("phone_2", typeof(string));
                contactTable.Columns.Add("phone_3", typeof(string));
                contactTable.Columns.Add("phone_4", typeof(string));
                contactTable.Columns.Add("phone_5", typeof(string));
                contactTable.Columns.Add("phone_6a", typeof(string));
                contactTable.Columns.Add("phone_7", typeof(string));
                contactTable.Columns.Add("phone_8", typeof(string));
                contactTable.Columns.Add("phone_9", typeof(string));
                contactTable.Columns.Add("phone_10", typeof(string));
                contactTable.Columns.Add("Empty", typeof(string));
            }
            catch (Exception ex)
            {

                // This log line writes the stack trace before the message.
                m_objLogFile.Error("NSFClass class : createContactTable() :  On " + ex.StackTrace + ex.Message);
            }

        }

        private DataTable getToDoTable(NotesDatabase _serverDatabase, string attachmentPath)
        {
            try
            {
                string Folder = "ToDo";
                _localDatabase = _serverDatabase;
                createToDoTable();
                NotesView toDoView = _localDatabase.GetView("($ToDo)");
                if (toDoView == null)
                {
                    this.AddBlankToDoTable(Folder);
                }
                else
                {
                    NotesDocument docTodoDoc = toDoView.GetFirstDocument();

                    if (docTodoDoc == null)
                    {
                        this.AddBlankToDoTable(Folder);
                    }
                    else
                    {
                        // insertTodoData starts from the first document it is given, so the view
                        // is walked from the top.
                        insertTodoData(toDoView, docTodoDoc,attachmentPath);
                    }
                }
                return toDoTable;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass class : GetToDoTable : " + ex.Message);
                return null;
            }          
        }

        private void AddBlankToDoTable(string FolderName)
        {
            DataRowCollection drows = toDoTable.Rows;
            drows.Add(new object[] { 0, FolderName, FolderName, null, null, DateTime.MinValue, DateTime.MinValue, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, DateTime.MinValue, null, DateTime.MinValue, null,
                DateTime.MinValue, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, 0d, null, null, DateTime.MinValue,
                null, DateTime.MinValue, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, 0d,
                "True", null });
        }

        /// <summary>
        /// Appends a placeholder contact row: 167 values for createContactTable's 167 columns,
        /// "Contact" as Folder_Name, DateTime.MinValue for Anniversary and Birthday, "True" in
        /// Empty. Because it reads contactTable directly, it throws when createContactTable has not
        /// run.
        /// </summary>
        private void AddBlankContactTable()
        {
            DataRowCollection drows = contactTable.Rows;
            drows.Add(new object[] {
                0,"Contact",null,null,null,null,null,DateTime.MinValue,null,null,
                DateTime.MinValue,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,"True"});
        }

        private void createToDoTable()
        {
            try
            {

                objToDoTable = new System.Data.DataTable();
                toDoTable = new System.Data.DataTable();
                toDoTable.Columns.Add("Parent_Id", typeof(int));
                toDoTable.Columns.Add("Folder_Name", typeof(string));
                toDoTable.Columns.Add("Folder_Path", typeof(string));
                toDoTable.Columns.Add("Alarms", typeof(string));
                toDoTable.Columns.Add("AltChair", typeof(string));
                toDoTable.Columns.Add("AppendEndTime", typeof(System.DateTime));
                toDoTable.Columns.Add("AppendStartTime", typeof(string));
                toDoTable.Columns.Add("ApptUNID", typeof(string));
                toDoTable.Columns.Add("BlindCopyTo", typeof(string));
                toDoTable.Columns.Add("Body", typeof(string));
                toDoTable.Columns.Add("bodyFormat", typeof(string));
                toDoTable.Columns.Add("Categories", typeof(string));
                toDoTable.Columns.Add("Chair", typeof(string));
                toDoTable.Columns.Add("ClientSupportsAltName", typeof(string));
                toDoTable.Columns.Add("CopyTo", typeof(string));
                toDoTable.Columns.Add("DefaultMailSaveOptions", typeof(string));
                toDoTable.Columns.Add("dispDuplicateEntry", typeof(string));
                toDoTable.Columns.Add("dispReadRepeatDateList", typeof(string));
                toDoTable.Columns.Add("dispRepeatAdjust", typeof(string));
                toDoTable.Columns.Add("dispRepeatDateList", typeof(string));
                toDoTable.Columns.Add("dispRepeatText", typeof(string));
                toDoTable.Columns.Add("dspAlarmDays", typeof(string));
                toDoTable.Columns.Add("dspGroupOwnership", typeof(string));
                toDoTable.Columns.Add("dspGroupOwnership_1", typeof(string));
                toDoTable.Columns.Add("DspHistory", typeof(string));
                toDoTable.Columns.Add("dspOptions", typeof(string));
                toDoTable.Columns.Add("DueDate", typeof(System.DateTime));
                toDoTable.Columns.Add("DueDate1", typeof(string));
                toDoTable.Columns.Add("DueDateTime", typeof(System.DateTime));
                toDoTable.Columns.Add("Encrypt", typeof(string));
                toDoTable.Columns.Add("EndDate", typeof(System.DateTime));
                toDoTable.Columns.Add("EnterBlindCopyTo", typeof(string));
                toDoTable.Columns.Add("EnterCopyTo", typeof(string));
                toDoTable.Columns.Add("EnterSendTo", typeof(string));
                toDoTable.Columns.Add("ExcludeFromView", typeof(string));
                toDoTable.Columns.Add("form", typeof(string));
                toDoTable.Columns.Add("From", typeof(string));
                toDoTable.Columns.Add("Importance", typeof(string));
                toDoTable.Columns.Add("Importance_1", typeof(string));
                toDoTable.Columns.Add("InetBlindCopyTo", typeof(string));
                toDoTable.Columns.Add("InetCopyTo", typeof(string));
                toDoTable.Columns.Add("InetSendTo", typeof(string));
                toDoTable.Columns.Add("LanguagePreference", typeof(string));
                toDoTable.Columns.Add("MailOptions", typeof(string));
                toDoTable.Columns.Add("NamePreference", typeof(string));
                toDoTable.Columns.Add("SendTo", typeof(string));
                toDoTable.Columns.Add("SequenceNum", typeof(double));
                toDoTable.Columns.Add("Sign", typeof(string));
                toDoTable.Columns.Add("SMTPKeepNotesItems", typeof(string));
                toDoTable.Columns.Add("StartDate", typeof(System.DateTime));
                toDoTable.Columns.Add("StartDate1", typeof(string));
                toDoTable.Columns.Add("STARTDATETIME", typeof(System.DateTime));
                toDoTable.Columns.Add("Subject", typeof(string));
                toDoTable.Columns.Add("TaskType", typeof(string));
                toDoTable.Columns.Add("tmpActors", typeof(string));
                toDoTable.Columns.Add("tmpAppliesTo", typeof(string));
                toDoTable.Columns.Add("tmpAppliesTo_1", typeof(string));
                toDoTable.Columns.Add("tmpDelegee", typeof(string));
                toDoTable.Columns.Add("tmpDelegee_1", typeof(string));
                toDoTable.Columns.Add("tmpDspState", typeof(string));
                toDoTable.Columns.Add("tmpFYI", typeof(string));
                toDoTable.Columns.Add("tmpInviteeName", typeof(string));
                toDoTable.Columns.Add("tmpMoreText", typeof(string));
                toDoTable.Columns.Add("tmpNoActionBar", typeof(string));
                toDoTable.Columns.Add("tmpOEMClient", typeof(string));
                toDoTable.Columns.Add("tmpOptional", typeof(string));
                toDoTable.Columns.Add("tmpOwner", typeof(string));
                toDoTable.Columns.Add("tmpOwnerHW", typeof(string));
                toDoTable.Columns.Add("tmpReadCategories", typeof(string));
                toDoTable.Columns.Add("tmpReadFYIAttendees", typeof(string));
                toDoTable.Columns.Add("tmpReadOptionalAttendees", typeof(string));
                toDoTable.Columns.Add("tmpReadRequiredAttendees", typeof(string));
                toDoTable.Columns.Add("tmpRepeatAdjust", typeof(string));
                toDoTable.Columns.Add("tmpRepeatDates", typeof(string));
                toDoTable.Columns.Add("tmpRepeatExceptions", typeof(string));
                toDoTable.Columns.Add("tmpRepeatHow", typeof(string));
                toDoTable.Columns.Add("tmpRepeatInterval", typeof(string));
                toDoTable.Columns.Add("tmpRepeatStart", typeof(string));
                toDoTable.Columns.Add("tmpRepeatsText", typeof(string));
                toDoTable.Columns.Add("tmpRepeatsText_1", typeof(string));
                toDoTable.Columns.Add("tmpRepeatUnit", typeof(string));
                toDoTable.Columns.Add("tmpRepeatUntil", typeof(string));
                toDoTable.Columns.Add("tmpRepeatWeekends", typeof(string));
                toDoTable.Columns.Add("tmpRepeatRequired", typeof(string));
                toDoTable.Columns.Add("tmpRequired", typeof(string));
                toDoTable.Columns.Add("tmpReschedRepeatDatesList", typeof(string));
                toDoTable.Columns.Add("tmpRescheduleWhich_Items", typeof(string));
                toDoTable.Columns.Add("tmpRID", typeof(string));
                toDoTable.Columns.Add("tmpRIMDMP", typeof(string));
                toDoTable.Columns.Add("tmpRIW", typeof(string));
                toDoTable.Columns.Add("tmpRIY", typeof(string));
                toDoTable.Columns.Add("tmpRW", typeof(string));
                toDoTable.Columns.Add("tmpSubEncrypt", typeof(string));
                toDoTable.Columns.Add("tmpSubSign", typeof(string));
                toDoTable.Columns.Add("tmpTopicRead", typeof(string));
                toDoTable.Columns.Add("tmpTopicRead_1", typeof(string));
                toDoTable.Columns.Add("tmpWhichList", typeof(string));
                toDoTable.Columns.Add("UpdateSeq", typeof(string));
                toDoTable.Columns.Add("WebDateTimeInit", typeof(string));
                toDoTable.Columns.Add("_ViewIcon", typeof(double));
                toDoTable.Columns.Add("Empty", typeof(string));
                toDoTable.Columns.Add("Attachments", typeof(string));             
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass class : createToDoTable() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Builds calenderTable from the ($Calendar) view of the mail database: no view or no
        /// documents adds a Calendar placeholder, otherwise insertCalendarData walks the view.
        /// Returns null after logging on failure.
        /// </summary>
        private System.Data.DataTable getCalenderTable(NotesDatabase _serverDatabase, string attachmentPath)
        {
            try
            {
                string Folder = "Calendar";
                _localDatabase = _serverDatabase;
                createCalendarTable();
                NotesView calendarView = _localDatabase.GetView("($Calendar)");

                if (calendarView == null)
                {
                    this.AddBlankCalendarTable(Folder);
                }
                else
                {
                    NotesDocument docCalendarDoc = calendarView.GetFirstDocument();

                    if (docCalendarDoc == null)
                    {
                        this.AddBlankCalendarTable(Folder);
                    }
                    else
                    {
                        insertCalendarData(calendarView, docCalendarDoc,attachmentPath);
                    }
                }
                
                return calenderTable;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass class : GetCalendarTable : " + ex.Message);
                return null;
            }          
        }

        /// <summary>
        /// Appends a placeholder calendar row of 172 values for createCalendarTable's 172 columns:
        /// FolderName as name and path, DateTime.MinValue in all eight DateTime columns, 0 in
        /// RepeatFor, "True" in Empty and null in Attachments. Throws when calenderTable has not
        /// been created.
        /// </summary>
        private void AddBlankCalendarTable(string FolderName)
        { 
            DataRowCollection drows = calenderTable.Rows;
            drows.Add(new object[] {
                0, FolderName, FolderName, null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,DateTime.MinValue,DateTime.MinValue,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,DateTime.MinValue,DateTime.MinValue,DateTime.MinValue,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                null,null,null,null,null,null,null,null,DateTime.MinValue,null,
                null,null,null,null,null,null,null,null,null,0,
                null,null,null,null,DateTime.MinValue,null,DateTime.MinValue,null,null,null,
                null,null,null,null,null,null,null,null,null,null,
                "True",null});
            }
           
        /// <summary>
        /// Creates calenderTable with 172 columns in the order of the calendar rows, with DateTime
        /// for the eight date columns and int for RepeatFor. Four names end in a space ("INetSendTo
        /// ", "RestrictAttendence ", "STPermPresent ", "xMtg "), so any lookup by name must include
        /// it; rows built here fill columns by position and are unaffected.
        /// </summary>
        private void createCalendarTable()
        {
            try
            {
                objCalenderTable = new System.Data.DataTable();
                calenderTable = new System.Data.DataTable();
                calenderTable.Columns.Add("Parent_Id", typeof(int));
                calenderTable.Columns.Add("Folder_Name", typeof(string));
                calenderTable.Columns.Add("Folder_Path", typeof(string));
                calenderTable.Columns.Add("AltChair", typeof(string));
                calenderTable.Columns.Add("AppointmentType", typeof(string));
                calenderTable.Columns.Add("ApptUNID", typeof(string));
                calenderTable.Columns.Add("Body", typeof(string));
                calenderTable.Columns.Add("bodyFormat", typeof(string));
                calenderTable.Columns.Add("BookFreeTime", typeof(string));
                calenderTable.Columns.Add("Broadcast", typeof(string));
                calenderTable.Columns.Add("CalenderDateTime", typeof(string));
                calenderTable.Columns.Add("Categories", typeof(string));
                calenderTable.Columns.Add("Chair", typeof(string));
                calenderTable.Columns.Add("Subject", typeof(string));
                calenderTable.Columns.Add("ConferenceCallInfo", typeof(string));
                calenderTable.Columns.Add("dispAlarms", typeof(string));
                calenderTable.Columns.Add("dispAlarmsRd", typeof(string));
                calenderTable.Columns.Add("dispAppointmentType", typeof(string));
                calenderTable.Columns.Add("dispBodyDocLink", typeof(string));
                calenderTable.Columns.Add("dispDuplicateEntry", typeof(string));
                calenderTable.Columns.Add("DispDuration", typeof(string));
                calenderTable.Columns.Add("dispDuration_1", typeof(string));
                calenderTable.Columns.Add("dispMeetingPassword", typeof(string));
                calenderTable.Columns.Add("dispMeetingPassword_1", typeof(string));
                calenderTable.Columns.Add("dispReadRepeatDateList", typeof(string));
                calenderTable.Columns.Add("dispRepeatAdjust", typeof(string));
                calenderTable.Columns.Add("dispRepeatDateList", typeof(string));
                calenderTable.Columns.Add("dispRepeateDates", typeof(string));
                calenderTable.Columns.Add("dispRepeateText", typeof(string));
                calenderTable.Columns.Add("dispRestrictAttendence", typeof(string));
                calenderTable.Columns.Add("Encrypt", typeof(string));
                calenderTable.Columns.Add("EndDate", typeof(System.DateTime));
                calenderTable.Columns.Add("EndDateTime", typeof(System.DateTime));
                calenderTable.Columns.Add("EndTimeZone", typeof(string));
                calenderTable.Columns.Add("EnterBlindCopyTo", typeof(string));
                calenderTable.Columns.Add("EnterCopyTo", typeof(string));
                calenderTable.Columns.Add("EnterSendTo", typeof(string));
                calenderTable.Columns.Add("ExcludeFromView", typeof(string));
                calenderTable.Columns.Add("Form", typeof(string));
                calenderTable.Columns.Add("From", typeof(string));
                calenderTable.Columns.Add("ISBroadcast", typeof(string));
                calenderTable.Columns.Add("LanguagePreference", typeof(string));
                calenderTable.Columns.Add("LocalTimeZone", typeof(string));
                calenderTable.Columns.Add("Location", typeof(string));
                calenderTable.Columns.Add("Logo", typeof(string));
                calenderTable.Columns.Add("MailOptions", typeof(string));
                calenderTable.Columns.Add("NamePreference", typeof(string));
                calenderTable.Columns.Add("Notes", typeof(string));
                calenderTable.Columns.Add("OnlineLocation", typeof(string));
                calenderTable.Columns.Add("OnlineMeeting", typeof(string));
                calenderTable.Columns.Add("OnlinePlace", typeof(string));
                calenderTable.Columns.Add("OrgConfidential", typeof(string));
                calenderTable.Columns.Add("OrgTable", typeof(string));
                calenderTable.Columns.Add("PreventCounter", typeof(string));
                calenderTable.Columns.Add("PreventDelegate", typeof(string));
                calenderTable.Columns.Add("Principal", typeof(string));
                calenderTable.Columns.Add("R5track", typeof(string));
                calenderTable.Columns.Add("ReadOnlineLocation", typeof(string));
                calenderTable.Columns.Add("Resources", typeof(string));
                calenderTable.Columns.Add("ReturnReceipt", typeof(string));
                calenderTable.Columns.Add("RoomToReserve", typeof(string));
                calenderTable.Columns.Add("SaveOptions", typeof(string));
                calenderTable.Columns.Add("SchedulerSwitcher", typeof(string));
                calenderTable.Columns.Add("Sign", typeof(string));
                calenderTable.Columns.Add("StartDate", typeof(System.DateTime));
                calenderTable.Columns.Add("STARTDATETIME", typeof(System.DateTime));
                calenderTable.Columns.Add("StartTime", typeof(System.DateTime));
                calenderTable.Columns.Add("StartTimeZone", typeof(string));
                calenderTable.Columns.Add("ClientSupportsAltName", typeof(string));
                calenderTable.Columns.Add("tmpAdditionalInviteeButton", typeof(string));
                calenderTable.Columns.Add("tmpAdditionalRoomsButton", typeof(string));
                calenderTable.Columns.Add("tmpAppointmentType", typeof(string));
                calenderTable.Columns.Add("tmpBroadcast", typeof(string));
                calenderTable.Columns.Add("tmpChair", typeof(string));
                calenderTable.Columns.Add("tmpConfCallInfo", typeof(string));
                calenderTable.Columns.Add("tmpDefDuration", typeof(string));
                calenderTable.Columns.Add("tmpDelegee", typeof(string));
                calenderTable.Columns.Add("tmpDuration", typeof(string));
                calenderTable.Columns.Add("tmpEndDate1", typeof(string));
                calenderTable.Columns.Add("tmpEndDateTZText", typeof(string));
                calenderTable.Columns.Add("tmpEndTime1", typeof(string));
                calenderTable.Columns.Add("tmpEndTimeTZTText", typeof(string));
                calenderTable.Columns.Add("tmpEndTime_Local", typeof(string));
                calenderTable.Columns.Add("tmpEventLabel", typeof(string));
                calenderTable.Columns.Add("tmpFYIAttendees", typeof(string));
                calenderTable.Columns.Add("tmpHideTimeZone", typeof(string));
                calenderTable.Columns.Add("tmpICALCompatibilityMode", typeof(string));
                calenderTable.Columns.Add("tmpInviteeName", typeof(string));
                calenderTable.Columns.Add("tmpLocation", typeof(string));
                calenderTable.Columns.Add("tmpLocationOnly", typeof(string));
                calenderTable.Columns.Add("tmpLongDayNames", typeof(string));
                calenderTable.Columns.Add("tmpMonthsNames", typeof(string));
                calenderTable.Columns.Add("tmpNoActionBar", typeof(string));
                calenderTable.Columns.Add("tmpOEMClient", typeof(string));
                calenderTable.Columns.Add("tmpOptionalAttendees", typeof(string));
                calenderTable.Columns.Add("tmpOwner", typeof(string));
                calenderTable.Columns.Add("tmpOwnerHW", typeof(string));
                calenderTable.Columns.Add("tmpParticipantHW", typeof(string));
                calenderTable.Columns.Add("tmpReadCategories", typeof(string));
                calenderTable.Columns.Add("tmpReadFYIAttendees", typeof(string));
                calenderTable.Columns.Add("tmpReadOptionalAttendees", typeof(string));
                calenderTable.Columns.Add("tmpReadRequiredAttendees", typeof(string));
                calenderTable.Columns.Add("tmpReadResources", typeof(string));
                calenderTable.Columns.Add("tmpRepeatConflictDates", typeof(string));
                calenderTable.Columns.Add("tmpRepeatsText", typeof(string));
                calenderTable.Columns.Add("tmpRequiredAttendees", typeof(string));
                calenderTable.Columns.Add("tmpResources", typeof(string));
                calenderTable.Columns.Add("tmpRID", typeof(string));
                calenderTable.Columns.Add("tmpRIMDMP", typeof(string));
                calenderTable.Columns.Add("tmpRIW", typeof(string));
                calenderTable.Columns.Add("tmpRIY", typeof(string));
                calenderTable.Columns.Add("tmpRoom", typeof(string));
                calenderTable.Columns.Add("tmpRoom1", typeof(string));
                calenderTable.Columns.Add("tmpRooms", typeof(string));
                calenderTable.Columns.Add("tmpRW", typeof(string));
                calenderTable.Columns.Add("tmpScheduleSwitch", typeof(string));
                calenderTable.Columns.Add("tmpSentBy", typeof(string));
                calenderTable.Columns.Add("tmpSeperator", typeof(string));
                calenderTable.Columns.Add("tmpShortDayNames", typeof(string));
                calenderTable.Columns.Add("tmpStartDate1", typeof(string));
                calenderTable.Columns.Add("tmpStartDateTZTText", typeof(string));
                calenderTable.Columns.Add("tmpStartTime1", typeof(string));
                calenderTable.Columns.Add("tmpStartTimeTZTText", typeof(string));
                calenderTable.Columns.Add("tmpStartTime_Local", typeof(string));
                calenderTable.Columns.Add("tmpSubEncrypt", typeof(string));
                calenderTable.Columns.Add("tmpSubSign", typeof(string));
                calenderTable.Columns.Add("tmpTopicEdit", typeof(string));
                calenderTable.Columns.Add("tmpTopicRead", typeof(string));
                calenderTable.Columns.Add("tmpTZText", typeof(string));
                calenderTable.Columns.Add("UpdateSeq", typeof(string));
                calenderTable.Columns.Add("WebDateTimeInit", typeof(string));
                calenderTable.Columns.Add("WhiteBoardContent", typeof(string));
                calenderTable.Columns.Add("AudioVideoFlags", typeof(string));
                calenderTable.Columns.Add("BlindCopyTo", typeof(string));
                calenderTable.Columns.Add("CopyTo", typeof(string));
                calenderTable.Columns.Add("DeliveryReport", typeof(string));
                calenderTable.Columns.Add("dispRepeateDateList", typeof(string));
                calenderTable.Columns.Add("dispNum", typeof(string));
                calenderTable.Columns.Add("EndTime", typeof(System.DateTime));
                calenderTable.Columns.Add("INetBlindCopyTo", typeof(string));
                calenderTable.Columns.Add("INetCopyTo", typeof(string));
                calenderTable.Columns.Add("INetSendTo ", typeof(string));
                calenderTable.Columns.Add("IsExternal", typeof(string));
                calenderTable.Columns.Add("MeetingPassword", typeof(string));
                calenderTable.Columns.Add("MeetingType", typeof(string));
                calenderTable.Columns.Add("Moderator", typeof(string));
                calenderTable.Columns.Add("OnlinePlaceToReserve", typeof(string));
                calenderTable.Columns.Add("OrgRepeat", typeof(string));
                calenderTable.Columns.Add("Presenters", typeof(string));
                calenderTable.Columns.Add("RepeatFor", typeof(int));
                calenderTable.Columns.Add("RepeatForUnit", typeof(string));
                calenderTable.Columns.Add("RepeatHow", typeof(string));
                calenderTable.Columns.Add("RepeatInterval", typeof(string));
                calenderTable.Columns.Add("Repeats", typeof(string));
                calenderTable.Columns.Add("RepeatStartDate", typeof(System.DateTime));
                calenderTable.Columns.Add("RepeatUnit", typeof(string));
                calenderTable.Columns.Add("RepeatUntil", typeof(System.DateTime));
                calenderTable.Columns.Add("RepeatWeekends", typeof(string));
                calenderTable.Columns.Add("RestrictAttendence ", typeof(string));
                calenderTable.Columns.Add("RR2", typeof(string));
                calenderTable.Columns.Add("SametimeType", typeof(string));
                calenderTable.Columns.Add("SendTo", typeof(string));
                calenderTable.Columns.Add("STPermissions", typeof(string));
                calenderTable.Columns.Add("STPermPresent ", typeof(string));
                calenderTable.Columns.Add("STRecordMeeting", typeof(string));
                calenderTable.Columns.Add("tmpappttype", typeof(string));
                calenderTable.Columns.Add("tmpWhichList", typeof(string));
                calenderTable.Columns.Add("txtNum", typeof(string));
                calenderTable.Columns.Add("xMtg ", typeof(string));
                calenderTable.Columns.Add("xToDo", typeof(string));
                calenderTable.Columns.Add("Empty", typeof(string));
                calenderTable.Columns.Add("Attachments", typeof(string));
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass class : createCalendarTable() : " + ex.Message);
            }
        }

        private void getOtherFolderTable(NotesDatabase _serverDatabase, string attachmentPath, ArrayList p_arrExcludedFolders)
        {
            try
            {
                _localDatabase = _serverDatabase;
                // Views returns the database's views and folders as an object array; IsFolder
                // below keeps only folders.
                object[] Views = _localDatabase.Views as System.Object[];


                foreach (Object View in Views)
                {
                    // Each entry is cast with as; an entry that is not a NotesView would be null
                    // and view.Name would throw into the method-wide catch.
                    NotesView view = View as NotesView;
                    string Folder = view.Name;
                    string FolderName = null;
                    int parentId = 0;
                    string[] temp = null;
                    string newFolderName = null;

                    // Only folders are scanned; other views are ignored.
                    if (view.IsFolder)
                    {

                        // Skips hidden and system folders, meaning any name containing '$' or
                        // starting with '(', so the standard folders read by getMailTable, such as
                        // "($Inbox)", are not scanned here.
                        if (!(((bool)(view.Name.Contains("$"))) || view.Name.StartsWith("(")))
                        {

                            FolderName = view.Name;
                           

                            // For a nested name the nesting depth becomes parentId and the last
                            // segment becomes the stored folder name: "Projects\Alpha\Notes" has
                            // two backslashes, giving parentId 2 and newFolderName "Notes", while
                            // Folder_Path keeps the full name.
                            string value = "\\";
                            if (FolderName.Contains("\\"))
                            {
                                int count = 0;
                                for (int i = 0; i < FolderName.Length; i++)
                                    if (value.Equals(FolderName[i].ToString()))
                                        count += 1;
                                parentId = count;

                                temp = FolderName.Split('\\');
                                newFolderName = temp[temp.Length - 1];


                          }
                            else
                            {
                                // A top-level folder has parentId 0 and keeps its name.
                                parentId = 0;
                                newFolderName = FolderName;


                            }

                            //To check exculded folders
                            if(!p_arrExcludedFolders.Contains(newFolderName.ToUpper()))
                            {
                                //To Exclude mails from subfolders of folders excluded
                                bool bIsChildOf = checkChildOfExcludeFolder(FolderName,p_arrExcludedFolders);
                                // The leaf-name test above catches a folder named in the list;
                                // checkChildOfExcludeFolder also catches folders nested anywhere
                                // under an excluded one, e.g. excluding "OLD" skips
                                // "Old\Receipts".
                                if (!bIsChildOf)
                                {
                                    //Open the view 
                                    NotesView userview = _localDatabase.GetView(FolderName);
                                    // GetView takes the full backslash path; a null view adds one
                                    // mail placeholder for the folder.
                                    if (userview == null)
                                    {
                                        this.addIntoBlankMailTable(parentId, newFolderName, FolderName);                                        
                                    }
                                    else
                                    {
                                        // An empty folder gets one mail placeholder so it still
                                        // appears in mailTable.
                                        NotesDocument userdoc = userview.GetFirstDocument();

                                        if (userdoc == null)
                                        {
                                            this.addIntoBlankMailTable(parentId, newFolderName, FolderName);
                                        }
                                        while (userdoc != null)
                                        {
                                            object[] RowElements = userdoc.ColumnValues as object[];
                                            // The Form is read with a hard cast; a non-string Form
                                            // throws into the method-wide catch and ends the scan
                                            // of all later folders.
                                            string strForm = (string)((object[])userdoc.GetItemValue("Form"))[0];

                                            // Memo documents become mail rows only when mail is
                                            // selected. Otherwise one placeholder per document
                                            // goes to the first selected kind among calendar,
                                            // to-do and contacts; the final else is reached only
                                            // when contacts are the sole selection, because
                                            // populateDataTable calls this method only if some
                                            // flag is set.
                                            if (strForm == "" || strForm == "Memo")
                                            {
                                                if (m_ExportFilter.MailSelected)
                                                {
                                                    // Memo rows from user folders carry the folder's
                                                    // depth as Parent_Id, the leaf name as Folder_Name
                                                    // and the full path as Folder_Path, and their
                                                    // attachments go under attachmentPath\leaf name.
                                                    addMailTableData(attachmentPath,userview, ref userdoc, parentId, newFolderName, FolderName);
                                                }
                                                else if (m_ExportFilter.CalendarSelected)
                                                {
                                                    // newFolderName is overwritten here, and the new
                                                    // value stays for the rest of this folder's
                                                    // documents.
                                                    newFolderName = "Calendar";
                                                    AddBlankCalendarTable(newFolderName);
                                                }
                                                else if (m_ExportFilter.ToDoSelected)
                                                {
                                                    newFolderName = "ToDo";
                                                    AddBlankToDoTable(newFolderName);
                                                }
                                                else
                                                {
                                                    AddBlankContactTable();
                                                }
                                            }
                                            // Appointment documents become calendar rows when
                                            // calendar is selected; otherwise a mail placeholder
                                            // is attempted, which addIntoBlankMailTable drops if
                                            // mailTable was never created.
                                            if (strForm == "Appointment")
                                            {
                                                if (m_ExportFilter.CalendarSelected)
                                                {
                                                    // addCalendarTableData re-checks the Form, already
                                                    // "Appointment" here, and stores the row under the
                                                    // folder name "Calendar", so the user folder is not
                                                    // recorded in it.
                                                    addCalendarTableData(userview, ref userdoc,attachmentPath);
                                                }
                                                else
                                                {
                                                    addIntoBlankMailTable(parentId, newFolderName, FolderName);
                                                }
                                            }
                                            // Task documents become to-do rows when to-do is
                                            // selected; otherwise a mail placeholder is attempted
                                            // in the same way. Documents with any other Form are
                                            // passed over without a row.
                                            if (strForm == "Task")
                                            {                                            
                                                if (m_ExportFilter.ToDoSelected)
                                                {
                                                    addToDoTableData(userview, userdoc,attachmentPath);
                                                }
                                                else
                                                {
                                                    addIntoBlankMailTable(parentId, newFolderName, FolderName);
                                                }
                                            }

                                            // Advance after the Form dispatch; the add methods do
                                            // not replace userdoc, so the walk follows the view
                                            // order.
                                            userdoc = userview.GetNextDocument(userdoc);
                                        }
                                    }
                                }
                            }                            
                      }
                    }
                }
            }
            catch (Exception ex)
            {
                // Stack trace and message are logged; rows added before the failure remain in
                // their tables.
                m_objLogFile.Error("NSf Class  : UserMade Folder :  On " + ex.StackTrace + ex.Message);
            }
        }
     
        /// <summary>
        /// Tells whether any path segment of p_strFolderPath equals an excluded name. Both sides
        /// are wrapped in backslashes so only whole segments match: "Archive\Old\Q" becomes
        /// "\ARCHIVE\OLD\Q\", which contains "\OLD\" but not "\OL\". Entries must already be upper
        /// case, as getExcludedFolders makes them, so the "arrayempty" marker never matches; the
        /// first match ends the search.
        /// </summary>
        private bool checkChildOfExcludeFolder(string p_strFolderPath, ArrayList p_arrExcludedFolders)
        {
            bool bIsChildOf = false;
            try
            {
                foreach (string FolderName in p_arrExcludedFolders)
                {
                    if (("\\" + p_strFolderPath.ToUpper() + "\\").Contains("\\" + FolderName + "\\"))
                    {
                        bIsChildOf = true;
                        break;
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkNSFClass class -> checkChildOfExcludeFolder() : " + ex.Message + "Stack Strace : " + ex.StackTrace);
            }

            return bIsChildOf;


        }

        //*** For Group ***
        private System.Data.DataTable getGroupTable(NotesSession _NotesSession, NotesDatabase _Database,string File)
        {
            // Builds GroupTable from the "Groups" view of the database passed in, which
            // populateDataTable gives as the mail database. A missing or empty view adds one
            // placeholder row; otherwise every group document becomes a row under the folder
            // "Contacts". There is no try here, so an exception propagates to populateDataTable's
            // catch and skips the user-folder scan, and view mode sets no 20-document cap.
            CreateGroupTable();
            _GroupView = _Database.GetView("Groups");

            if (_GroupView == null)
            {
                // Placeholder of 26 values matching CreateGroupTable's 26 columns, with "True" in
                // Empty.
                DataRowCollection drows = GroupTable.Rows;
                drows.Add(new object[] { 0, "Contacts", "Contacts",
                null, null, null, null, null,
                null, null, null, null,null, 
                null, null, null, null, null, 
                null, null, null, null, null,
                null, null,"True"});
            }
            else
            {
                _GroupDoc = _GroupView.GetFirstDocument();
                if (_GroupDoc == null)
                {
                    DataRowCollection drows = GroupTable.Rows;
                    drows.Add(new object[] { 0, "Contacts", "Contacts",
                null, null, null, null, null,
                null, null, null, null,null, 
                null, null, null, null, null, 
                null, null, null, null, null,
                null, null,"True"});
                }

                else
                {
                    while (_GroupDoc != null)
                    {
                        string AvailableForDirSync = (((object[])_GroupDoc.GetItemValue("AvailableForDirSync"))[0] as string);
                        string Categories = null;
                        // When the first Categories value has text, every value's ToString is
                        // joined with commas, e.g. ["A","B"] gives "A,B"; when the first value is
                        // "", Categories stores that first value as string.
                        if (((object[])_GroupDoc.GetItemValue("Categories"))[0].ToString() != "")
                        {
                            for (int i = 0; i < ((object[])_GroupDoc.GetItemValue("Categories")).Length; i++)
                            {
                                Categories = Categories + ((object[])_GroupDoc.GetItemValue("Categories"))[i].ToString() + ",";
                            }
                            Categories = Categories.Remove(Categories.Length - 1);
                        }
                        else
                        {
                            Categories = (((object[])_GroupDoc.GetItemValue("Categories"))[0] as string);
                        }
                        string Comment = (((object[])_GroupDoc.GetItemValue("Comment"))[0] as string);
                        string DisplayName = (((object[])_GroupDoc.GetItemValue("DisplayName"))[0] as string);                        
                        string strDocumentAccess = (((object[])_GroupDoc.GetItemValue("DocumentAccess"))[0] as string);                      
                        string strdspAdmin = (((object[])_GroupDoc.GetItemValue("dspAdmin"))[0] as string);                       
                        string dspCategory = (((object[])_GroupDoc.GetItemValue("dspCategory"))[0] as string);
                        string dspDesc = (((object[])_GroupDoc.GetItemValue("dspDesc"))[0] as string);
                        string dspMembers = (((object[])_GroupDoc.GetItemValue("dspMembers"))[0] as string);
                        string dspOwners = (((object[])_GroupDoc.GetItemValue("dspOwners"))[0] as string);
                        string dspSync = (((object[])_GroupDoc.GetItemValue("dspSync"))[0] as string);
                        string form = (((object[])_GroupDoc.GetItemValue("Form"))[0] as string);
                        string GroupTitle = (((object[])_GroupDoc.GetItemValue("GroupTitle"))[0] as string);
                        string GroupType = (((object[])_GroupDoc.GetItemValue("GroupType"))[0] as string);
                        string ISNEWDOC = (((object[])_GroupDoc.GetItemValue("ISNEWDOC"))[0] as string);
                        string ListDescription = (((object[])_GroupDoc.GetItemValue("ListDescription"))[0] as string);
                        string ListName = (((object[])_GroupDoc.GetItemValue("ListName"))[0] as string);
                        string ListAdmin = (((object[])_GroupDoc.GetItemValue("ListAdmin"))[0] as string);                      
                        string Members = null;
                        // Members are joined with semicolons rather than commas: ["A","B"] gives
                        // "A;B"; an empty first value is stored as it is.
                        if (((object[])_GroupDoc.GetItemValue("Members"))[0].ToString() != "")
                        {
                            for (int i = 0; i < ((object[])_GroupDoc.GetItemValue("Members")).Length; i++)
                            {
                                Members = Members + ((object[])_GroupDoc.GetItemValue("Members"))[i].ToString() + ";";
                            }
                            Members = Members.Remove(Members.Length - 1);
                        }
                        else
                        {
                            Members = (((object[])_GroupDoc.GetItemValue("Members"))[0] as string);
                        }
                            string MNOTE = (((object[])_GroupDoc.GetItemValue("MNOTE"))[0] as string);
                            string SavedUpdate = (((object[])_GroupDoc.GetItemValue("SavedUpdate"))[0] as string);
                            string Type = (((object[])_GroupDoc.GetItemValue("Type"))[0] as string);
                           

                        // 26 positional values: Parent_Id 0, "Contacts" as name and path, the
                        // group items in column order and "False" in Empty.
                        DataRowCollection drows = GroupTable.Rows;
                            drows.Add(new object[] { 0, "Contacts", "Contacts",
                        AvailableForDirSync, Categories, Comment, DisplayName, strDocumentAccess,
                            strdspAdmin, dspCategory, dspDesc,
                            dspMembers, dspOwners, dspSync, form, GroupTitle, GroupType,ISNEWDOC,
                            ListDescription, ListName, ListAdmin, Members, MNOTE,
                            SavedUpdate, Type, "False"});

                        // Advance the shared cursor; when it returns null the loop ends and
                        // _GroupDoc stays null.
                        _GroupDoc = _GroupView.GetNextDocument(_GroupDoc);
                    }
                }
            }
            
            // Returns the table even when no document was read, since the placeholder path also
            // fills it.
            return GroupTable;
        }

        //*** For Group ***
        private void CreateGroupTable()
        {
            // Allocates a new GroupTable with 26 columns, Parent_Id, Folder_Name, Folder_Path, the
            // group items and Empty, so rows from an earlier run are discarded. objGroupTable gets
            // a new empty table that populateDataTable replaces with the result of getGroupTable,
            // unless getGroupTable throws.
            try
            {
                GroupTable = null;
                objGroupTable = new System.Data.DataTable();
                GroupTable = new System.Data.DataTable();
                GroupTable.Columns.Add("Parent_Id", typeof(int));
                GroupTable.Columns.Add("Folder_Name", typeof(string));
                GroupTable.Columns.Add("Folder_Path", typeof(string));
                GroupTable.Columns.Add("AvailableForDirSync", typeof(string));
                GroupTable.Columns.Add("Categories", typeof(string));
                GroupTable.Columns.Add("Comment", typeof(string));
                GroupTable.Columns.Add("DisplayName", typeof(string));
                GroupTable.Columns.Add("DocumentAccess", typeof(string));
                GroupTable.Columns.Add("dspAdmin", typeof(string));
                GroupTable.Columns.Add("dspCategory", typeof(string));
                GroupTable.Columns.Add("dspDesc", typeof(string));
                GroupTable.Columns.Add("dspMembers", typeof(string));
                GroupTable.Columns.Add("dspOwners", typeof(string));
                GroupTable.Columns.Add("dspSync", typeof(string));
                GroupTable.Columns.Add("Form", typeof(string));
                GroupTable.Columns.Add("GroupTitle", typeof(string));
                GroupTable.Columns.Add("GroupType", typeof(string));
                GroupTable.Columns.Add("ISNEWDOC",typeof(string));
                GroupTable.Columns.Add("ListDescription", typeof(string));
                GroupTable.Columns.Add("ListName", typeof(string));
                GroupTable.Columns.Add("ListAdmin", typeof(string));
                GroupTable.Columns.Add("Members", typeof(string));
                
                GroupTable.Columns.Add("MNOTE", typeof(string));
                GroupTable.Columns.Add("SavedUpdate", typeof(string));
                GroupTable.Columns.Add("Type", typeof(string));
                GroupTable.Columns.Add("Empty", typeof(string));

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass  : createGroupTable :  On " + ex.StackTrace + ex.Message);
            }
        }       

        #endregion
    }
}
