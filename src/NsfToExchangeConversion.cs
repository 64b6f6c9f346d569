/*
 * Copies the contents of a Notes database into an Exchange mailbox. convertNsfToExchange opens the
 * source database, logs on to the mailbox and, only when m_bExchLogon is then true, runs the
 * selected categories in a fixed order: mail, contacts and groups, calendar, to-do, journal, then
 * the remaining mail folders. Around each step it sends a Processing or Completed status through
 * the StatusReport's Invoke, so that display stays current. The steps share state through instance
 * fields: the attachment folder, the export filter, the current Notes view and document used as a
 * cursor, the per-category DataTables and the Exchange session. Groups are read one document at a
 * time into a one-row table whose row is handed to createDistributionItem and then removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;
using Domino;
using log4net;
using Redemption;
using swf = System.Windows.Forms;
using ExportNotes;
using System.IO.Compression;
using System.Globalization;
namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        private string m_strEmailID = null;
        /// <summary>
        /// Set to the startup folder joined with the NSF file name without extension, for example a
        /// source of "D:\in\box1.nsf" gives "&lt;startup&gt;\box1". It is created before extraction
        /// and deleted recursively after logoff.
        /// </summary>
        public string m_strAttachmentPath = null;
        private string m_strNSFName = null;
        private string m_strDestFoldPath = null;
        /// <summary>
        /// Its Selected flags decide which category steps convertNsfToExchange runs. Its
        /// ExcludeFolders string feeds getExcludedFolders.
        /// </summary>
        public ExportFilterOptions m_ExportFilter;
        /// <summary>
        /// Static, so every instance writes to the same logger.
        /// </summary>
        public static ILog m_objLogFile = LogManager.GetLogger(typeof(NsfToExchangeConversion));
        public static int m_siAttachCnt;
        /// <summary>
        /// A new list is created only when calendar export is selected, just before
        /// getCalenderTable and getScheduleCalender run.
        /// </summary>
        ArrayList m_objListOfAppt = null;

        /// <summary>
        /// Per-category working tables. GroupTable gets its schema from CreateGroupTable, and
        /// ReleaseAllResources sets all of them to null.
        /// </summary>
        private System.Data.DataTable MailTable = null;
        private System.Data.DataTable ToDoTable = null;
        private System.Data.DataTable CalendarTable = null;
        private System.Data.DataTable ContactTable = null;
        private System.Data.DataTable GroupTable = null;
        /// <summary>
        /// Opened from the source path in convertNsfToExchange and passed to getGroupTable.
        /// </summary>
        private NotesDatabase _serverDatabase = null;
        /// <summary>
        /// View and document pairs act as cursors while a view is walked. getGroupTable sets
        /// _GroupView and _GroupDoc and resets both to null when the walk ends.
        /// </summary>
        public NotesDocument _DocInbox = null;
        public NotesDocument _DocSent = null;
        public NotesDocument _DocDrafts = null;
        public NotesDocument _DocTrash = null;
        public NotesDocument _DocJunk = null;
        public NotesView _InboxView = null;
        public NotesView _SentView = null;
        public NotesView _DraftsView = null;
        public NotesView _TrashView = null;
        public NotesView _JunkMailsView = null;
        public NotesView _ToDoView = null;
        public NotesDocument _DocToDo = null;
        public NotesView _CalendarView = null;
        public NotesDocument _DocCalendar = null;
        public NotesView _ContactsView = null;
        public NotesDocument _ContactsDoc = null;
        public NotesView _JournalView = null;
        public NotesDocument _JournalDoc = null;
        public NotesDocument _FolderDoc = null;
        public NotesView _FolderView = null;
        public NotesDocument _EDocInbox = null;
        public NotesDocument _EDocSent = null;
        public NotesView _EInboxView = null;
        public NotesView _ESentView = null;
        public NotesView _GroupView = null;
        public NotesDocument _GroupDoc = null;
        public NotesDatabase _EncryptionDatabase = null;
        public NotesSession _EncryptionNotesSession = null;
        /// <summary>
        /// Holds trimmed, upper-cased folder names, or the single entry "arrayempty" when exclusion
        /// is off, so the list handed to getOtherFolderTable always has at least one element.
        /// </summary>
        ArrayList m_arrExcludedFolders = null;
        StatusReport m_objStatusReport = null;
        /// <summary>
        /// Logged off once every category step has run, before the attachment folder is deleted.
        /// </summary>
        private RDOSession m_objExchSession = null;
        private RDOExchangeMailboxStore m_objExchMailBox = null;
        private RDOFolder m_objDestFolder = null;
        private RDOFolder m_objParentFolder = null;
        private RDOFolder m_objCurrFolder = null;
        private int m_iMailCnt = 0, m_iCalenderCnt = 0, m_iContactCnt = 0, m_iTasksCnt = 0, m_iJournalCnt = 0;
        private int m_iOtherCalender = 0, m_iOtherTask = 0, m_iOtherJournal = 0, m_iOtherContact = 0;
        private int m_iEncryptedCalendar = 0;
        //Exchange Crenedtilas
        private string m_strServerName = null;
        private string m_strDomainName = null;
        private string m_strExchUserName = null;
        private string m_strExchPassword = null;
        /// <summary>
        /// Read right after logOnToExchMailBox, and gates all export work. When it is false, the
        /// run skips straight to releasing tables and removing the status row.
        /// </summary>
        private bool m_bExchLogon = false;
        /// <summary>
        /// Stores only the filter. Paths, credentials and the status report are set later, when
        /// convertNsfToExchange runs.
        /// </summary>
        public NsfToExchangeConversion(ExportFilterOptions ExportFilter)
        {
            m_ExportFilter = ExportFilter;
        }

        /// <summary>
        /// Runs one whole database-to-mailbox migration. It returns early, without any status
        /// update, when the session or database is null. Any exception from a step that does not
        /// catch its own errors ends the run in the outer catch, which logs it and does not
        /// rethrow.
        /// </summary>
        public void convertNsfToExchange(NotesSession _lotesNotesSession, string p_strSourceNsfPath, string p_strServerName, string p_strDomainName, string p_strMailboxName, StatusReport p_objStatusReport, string p_ExchUsrName, string p_ExchPwd)
        {
            try
            {
                // m_strDestFoldPath is set to the startup folder.
                m_strDestFoldPath = Application.StartupPath;
                if (_lotesNotesSession == null)
                {
                    m_objLogFile.Error("The Server Session is null.");
                    return;
                }
                // The false argument tells Notes not to create the database if it is missing, so
                // the null check below catches a wrong path.
                _serverDatabase = _lotesNotesSession.GetDatabase("", p_strSourceNsfPath, false);
                if (_serverDatabase == null)
                {
                    m_objLogFile.Error("The Server Database object is null.");
                    return;
                }
                // Only the base name is kept, and it names both the attachment folder and the
                // journal status key.
                m_strNSFName = Path.GetFileNameWithoutExtension(p_strSourceNsfPath);
                m_strAttachmentPath = Path.Combine(Application.StartupPath, m_strNSFName);
                string destinationMailboxPath = null;
                m_strServerName = p_strServerName;
                m_strDomainName = p_strDomainName;
                m_objStatusReport = p_objStatusReport;
                destinationMailboxPath = p_strMailboxName;
                m_strExchUserName = p_ExchUsrName;
                m_strExchPassword = p_ExchPwd;
                // The credentials and server fields must be assigned first, because the logon
                // works from them.
                logOnToExchMailBox(destinationMailboxPath);
                if (m_bExchLogon)
                {
                    // Extraction steps receive this path, so the folder must exist before any of
                    // them runs.
                    if (!Directory.Exists(m_strAttachmentPath))
                    {
                        Directory.CreateDirectory(m_strAttachmentPath);
                    }
                    // DoEvents lets pending window messages be handled between long steps. Each
                    // status Invoke is bracketed this way.
                    Application.DoEvents();
                    // Mail status becomes Completed only at the end, because mail covers both
                    // getMailTable and the later getOtherFolderTable pass.
                    m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { "Processing", p_strMailboxName });
                    Application.DoEvents();
                    if (m_ExportFilter.MailSelected)
                    {
                        getMailTable(_lotesNotesSession, m_strAttachmentPath);
                    }
                    Application.DoEvents();
                    // Contacts, calendar, tasks and journal each get a Processing status and then
                    // a Completed status even when their category is not selected, so their status
                    // rows still finish.
                    m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), new object[] { "Processing", p_strMailboxName });
                    Application.DoEvents();
                    if (m_ExportFilter.ContactSelected)
                    {
                        getContactTable(_lotesNotesSession);
                        // Groups are exported only with contacts, and they read from the same open
                        // database.
                        getGroupTable(_lotesNotesSession, _serverDatabase, p_strSourceNsfPath);
                    }
                    Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), new object[] { "Completed", p_strMailboxName });
                    Application.DoEvents();
                    Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), new object[] { "Processing", p_strMailboxName });
                    Application.DoEvents();
                    if (m_ExportFilter.CalendarSelected)
                    {
                        m_objListOfAppt = new ArrayList();
                        getCalenderTable(_lotesNotesSession, m_strAttachmentPath);
                        // Runs after getCalenderTable, using the appointment list created just
                        // above.
                        getScheduleCalender(_lotesNotesSession);
                    }
                    Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), new object[] { "Completed", p_strMailboxName });
                    Application.DoEvents();
                    Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), new object[] { "Processing", p_strMailboxName });
                    Application.DoEvents();
                    if (m_ExportFilter.ToDoSelected)
                    {
                        getToDoTable(_lotesNotesSession, m_strAttachmentPath);
                    }
                    Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), new object[] { "Completed", p_strMailboxName });
                    Application.DoEvents();
                    Application.DoEvents();
                    // The journal status is keyed by the NSF base name, not by the mailbox name
                    // used for the other categories.
                    m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), new object[] { "Processing", m_strNSFName });
                    Application.DoEvents();
                    if (m_ExportFilter.JournalSelected)
                    {
                        getJournalTable(_lotesNotesSession);
                    }
                    Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), new object[] { "Completed", m_strNSFName });
                    Application.DoEvents();
                    if (m_ExportFilter.MailSelected)
                    {
                        m_arrExcludedFolders = new ArrayList();
                        if (m_ExportFilter.ExcludeFoldersSelected)
                        {
                            // For example, " Inbox, old " becomes ["INBOX", "OLD"].
                            m_arrExcludedFolders = getExcludedFolders(m_ExportFilter.ExcludeFolders);
                        }
                        else
                        {
                            // A placeholder entry stands in for "nothing excluded", so the list is
                            // never passed empty.
                            m_arrExcludedFolders.Add("arrayempty");
                        }
                        getOtherFolderTable(_lotesNotesSession, m_strAttachmentPath, m_arrExcludedFolders);
                    }
                    Application.DoEvents();
                    m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { "Completed", p_strMailboxName });
                    Application.DoEvents();
                    // Logoff happens before cleanup. A failure to delete the folder is only
                    // logged, and the run still goes on to release the tables.
                    m_objExchSession.Logoff();
                    if (m_strAttachmentPath != null)
                    {
                        try
                        {
                            if (Directory.Exists(m_strAttachmentPath))
                            {
                                Directory.Delete(m_strAttachmentPath, true);
                            }
                        }
                        catch (Exception InnerExp)
                        {
                            m_objLogFile.Error("NsfToExchangeConversion class -> convertNsfToExchange()[Delete Attachment Folder] :: " + InnerExp.Message);
                        }
                    }

                }
                // Runs whether or not the logon succeeded, but it is skipped when an exception
                // reaches the outer catch. The status row then stays.
                ReleaseAllResources();
                Application.DoEvents();
                m_objStatusReport.Invoke(new RemoveRowDelegate(removeRowStatus), new object[] { p_strMailboxName, p_strSourceNsfPath });
                Application.DoEvents();
            }
            catch (Exception e)
            {
                // Both the message and the stack trace are logged. The caller gets no signal that
                // the run failed.
                m_objLogFile.Error("NsfToExchangeConversion class -> convertNsfToExchange() : " + e.Message);
                m_objLogFile.Error("Stack Strace :: " + e.StackTrace);
            }
        }
        /// <summary>
        /// Splits on commas, then trims and upper-cases each piece. Order and duplicates are kept,
        /// and "a,,b" yields an empty entry between "A" and "B". Split always returns at least one
        /// element, so a non-null input never gives an empty list.
        /// </summary>
        private ArrayList getExcludedFolders(string FolderNames)
        {
            ArrayList Excluded_Folders = new ArrayList();
            string[] foldersSplitArray = null;
            string templateMatch = null;
            foldersSplitArray = FolderNames.Split(new char[] { ',' });
            for (int folderloop = 0; folderloop < foldersSplitArray.Length; folderloop++)
            {
                templateMatch = foldersSplitArray[folderloop].Trim().ToUpper();
                Excluded_Folders.Add(templateMatch);
            }
            return Excluded_Folders;
        }
        /// <summary>
        /// Drops only the tables and the exclusion list. Views, documents and the Exchange session
        /// fields keep their values.
        /// </summary>
        private void ReleaseAllResources()
        {
            MailTable = null;
            ToDoTable = null;
            CalendarTable = null;
            ContactTable = null;
            GroupTable = null;
            m_arrExcludedFolders = null;
        }
        #region --------getGroupTable--------
        /// <summary>
        /// Walks the "Groups" view of _Database. For each document it flattens the item values into
        /// strings, adds one row, converts it with createDistributionItem and removes it.
        /// _NotesSession and File are not read.
        /// </summary>
        private void getGroupTable(NotesSession _NotesSession, NotesDatabase _Database, string File)
        {
            try
            {
                // A fresh table is built on every call, so no rows from an earlier run remain.
                CreateGroupTable();
                _GroupView = _Database.GetView("Groups");
                if (_GroupView == null)
                {
                    _GroupDoc = null;
                    return;
                }
                _GroupDoc = _GroupView.GetFirstDocument();
                if (_GroupDoc == null)
                {
                    _GroupView = null;
                    return;
                }
                // Each document is handled inside its own try block, so a failure on one document
                // is logged and the walk goes on to the next.
                while (_GroupDoc != null)
                {
                    try
                    {
                    // Indexing [0] assumes the item returns at least one value. A missing value
                    // throws, and the error lands in the per-document catch.
                    string AvailableForDirSync = ((object[])_GroupDoc.GetItemValue("AvailableForDirSync"))[0] as string;
                    string Categories = null;

                    #region Catagories
                    string Categorieslist = null;
                    string Catagory = null;
                    // Non-empty category values are joined with commas and the trailing comma is
                    // dropped, for example ["Team", "", "Ops"] gives "Team,Ops". When the first
                    // value is not a string, the else branch leaves Categories null.
                    if (((object[])_GroupDoc.GetItemValue("Categories")).Length > 0)
                    {
                        Catagory = ((object[])_GroupDoc.GetItemValue("Categories"))[0] as string;
                        if (Catagory != null)
                        {
                            for (int iCategorieslistIndex = 0; iCategorieslistIndex < ((object[])_GroupDoc.GetItemValue("Categories")).Length; iCategorieslistIndex++)
                            {
                                Categorieslist = ((object[])_GroupDoc.GetItemValue("Categories"))[iCategorieslistIndex] as string;
                                if (Categorieslist != null && Categorieslist != "")
                                { Categories = Categories + Categorieslist + ","; }
                            }
                            if (Categories != null && Categories != "")
                            { Categories = Categories.Remove(Categories.Length - 1); }
                            else
                            { Categories = ""; }

                        }
                        else
                        {
                            Categories = ((object[])_GroupDoc.GetItemValue("Categories"))[0] as string;
                        }
                    }
                    else
                    {
                        Categories = "";
                    }
                    #endregion
                    string Comment = ((object[])_GroupDoc.GetItemValue("Comment"))[0] as string;
                    string DisplayName = ((object[])_GroupDoc.GetItemValue("DisplayName"))[0] as string;
                    string DocumentAccess = ((object[])_GroupDoc.GetItemValue("DocumentAccess"))[0] as string;
                    string dspAdmin = ((object[])_GroupDoc.GetItemValue("dspAdmin"))[0] as string;
                    string dspCategory = ((object[])_GroupDoc.GetItemValue("dspCategory"))[0] as string;
                    string dspDesc = ((object[])_GroupDoc.GetItemValue("dspDesc"))[0] as string;
                    string dspMembers = ((object[])_GroupDoc.GetItemValue("dspMembers"))[0] as string;
                    string dspOwners = ((object[])_GroupDoc.GetItemValue("dspOwners"))[0] as string;
                    string dspSync = ((object[])_GroupDoc.GetItemValue("dspSync"))[0] as string;
                    string Form = ((object[])_GroupDoc.GetItemValue("Form"))[0] as string;
                    string GroupTitle = ((object[])_GroupDoc.GetItemValue("GroupTitle"))[0] as string;
                    string GroupType = ((object[])_GroupDoc.GetItemValue("GroupType"))[0] as string;
                    string ISNEWDOC = ((object[])_GroupDoc.GetItemValue("ISNEWDOC"))[0] as string;
                    string ListDescription = ((object[])_GroupDoc.GetItemValue("ListDescription"))[0] as string;
                    string ListName = ((object[])_GroupDoc.GetItemValue("ListName"))[0] as string;
                    // Every "CN=" and "O=" is removed wherever it appears, for example
                    // "CN=Sales/O=Org" becomes "Sales/Org".
                    ListName = ListName.Replace("CN=", "");
                    ListName = ListName.Replace("O=", "");
                    string ListAdmin = ((object[])_GroupDoc.GetItemValue("ListAdmin"))[0] as string;

                    #region Members
                    string Members = null;
                    string Memberslist = null;
                    string Memberslistcontact = null;
                    // Each member is cut at the first '/', and "CN=" is stripped from that part.
                    // The results are joined with ';', so "CN=Member1/O=Org" and "Member2" give
                    // "Member1;Member2".
                    if (((object[])_GroupDoc.GetItemValue("Members")).Length > 0)
                    {
                        Memberslist = ((object[])_GroupDoc.GetItemValue("Members"))[0] as string;
                        if (Memberslist != null)
                        {
                            for (int iMemberslistIndex = 0; iMemberslistIndex < ((object[])_GroupDoc.GetItemValue("Members")).Length; iMemberslistIndex++)
                            {
                                Memberslistcontact = ((object[])_GroupDoc.GetItemValue("Members"))[iMemberslistIndex] as string;
                                if (Memberslistcontact != null && Memberslistcontact != "")
                                {
                                    string[] strSplitMemberslist = Memberslistcontact.Split(new char[] { '/' });
                                    string strMemberslist = strSplitMemberslist[0];
                                    strMemberslist = strMemberslist.Replace("CN=", "");
                                    Members = Members + strMemberslist + ";";
                                }
                            }
                            if (Members != null && Members != "")
                            { Members = Members.Remove(Members.Length - 1); }
                            else
                            { Members = ""; }
                        }
                        else
                        {
                            Members = ((object[])_GroupDoc.GetItemValue("Members"))[0] as string;
                        }
                    }
                    else
                    {
                        Members = "";
                    }
                    #endregion
                    string MNOTE = ((object[])_GroupDoc.GetItemValue("MNOTE"))[0] as string;
                    string SavedUpdate = ((object[])_GroupDoc.GetItemValue("SavedUpdate"))[0] as string;
                    string Type = ((object[])_GroupDoc.GetItemValue("Type"))[0] as string;

                    // Values are positional and must follow CreateGroupTable's 26 columns in
                    // order. Parent_Id is 0, both folder columns are "Contacts", and Empty is
                    // "False".
                    GroupTable.Rows.Add(0, "Contacts", "Contacts", AvailableForDirSync, Categories, Comment, DisplayName, DocumentAccess,
                                        dspAdmin, dspCategory, dspDesc, dspMembers, dspOwners, dspSync, Form, GroupTitle, GroupType, ISNEWDOC, ListDescription,
                                        ListName, ListAdmin, Members, MNOTE, SavedUpdate, Type, "False");

                    // Index 0 is the row just added, because the table is emptied after every
                    // document, either by Remove below or by Clear on error.
                    var row = GroupTable.Rows[0];
                    if (row != null)
                    {
                        this.createDistributionItem(row);
                        GroupTable.Rows.Remove(row);
                    }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("NsfToExchangeConversion class -> getGroupTable()[Group Document] : " + ex.Message);
                        // Clearing keeps the next document's row at index 0 after a failure.
                        GroupTable.Rows.Clear();
                    }
                    // The advance sits outside the per-document try, so a bad document does not
                    // stop the walk. A failure here goes to the outer catch instead.
                    _GroupDoc = _GroupView.GetNextDocument(_GroupDoc);
                }
                // Both cursors are reset so that no stale group document stays referenced.
                _GroupDoc = null;
                _GroupView = null;


            }
            catch (Exception e)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> getGroupTable() : " + e.Message);
                m_objLogFile.Error(" Stack Strace :: " + e.StackTrace);
            }
        }


        /// <summary>
        /// Defines the group schema. Column order matters, because getGroupTable adds rows by
        /// position. A failure here is only logged, and GroupTable keeps whatever columns were
        /// added.
        /// </summary>
        private void CreateGroupTable()
        {
            try
            {
                GroupTable = new System.Data.DataTable();
                GroupTable.Columns.Add("Parent_Id", typeof(System.Int32));
                GroupTable.Columns.Add("Folder_Name", typeof(System.String));
                GroupTable.Columns.Add("Folder_Path", typeof(System.String));
                GroupTable.Columns.Add("AvailableForDirSync", typeof(System.String));
                GroupTable.Columns.Add("Categories", typeof(System.String));
                GroupTable.Columns.Add("Comment", typeof(System.String));
                GroupTable.Columns.Add("DisplayName", typeof(System.String));
                GroupTable.Columns.Add("DocumentAccess", typeof(System.String));
                GroupTable.Columns.Add("dspAdmin", typeof(System.String));
                GroupTable.Columns.Add("dspCategory", typeof(System.String));
                GroupTable.Columns.Add("dspDesc", typeof(System.String));
                GroupTable.Columns.Add("dspMembers", typeof(System.String));
                GroupTable.Columns.Add("dspOwners", typeof(System.String));
                GroupTable.Columns.Add("dspSync", typeof(System.String));
                GroupTable.Columns.Add("Form", typeof(System.String));
                GroupTable.Columns.Add("GroupTitle", typeof(System.String));
                GroupTable.Columns.Add("GroupType", typeof(System.String));
                GroupTable.Columns.Add("ISNEWDOC", typeof(System.String));
                GroupTable.Columns.Add("ListDescription", typeof(System.String));
                GroupTable.Columns.Add("ListName", typeof(System.String));
                GroupTable.Columns.Add("ListAdmin", typeof(System.String));
                GroupTable.Columns.Add("Members", typeof(System.String));
                GroupTable.Columns.Add("MNOTE", typeof(System.String));
                GroupTable.Columns.Add("SavedUpdate", typeof(System.String));
                GroupTable.Columns.Add("Type", typeof(System.String));
                GroupTable.Columns.Add("Empty", typeof(System.String));
            }
            catch (Exception e)
            {
                m_objLogFile.Error("NsfToExchangeConversion  -> createGroupTable() :  On " + e.StackTrace + e.Message);
            }
        }
        #endregion

        #region --------Save Calendar Mail-------------

        /// <summary>
        /// Walks calendarView from docCalendarDoc to the end with GetNextDocument, counting the
        /// documents in a local variable. Nothing is written, stored or returned, and
        /// attachmentPath is not read.
        /// </summary>
        private void insertCalendarData(NotesView calendarView, NotesDocument docCalendarDoc, string attachmentPath)
        {
            try
            {
                int count = 0;
                while (docCalendarDoc != null)
                {
                    count++;
                    docCalendarDoc = calendarView.GetNextDocument(docCalendarDoc);
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> insertCalendarData() :  On " + e.StackTrace + e.Message);
            }
        }
        #endregion

    }

}
