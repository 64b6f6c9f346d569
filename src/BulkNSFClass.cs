/*
 * Reads a Lotus Notes NSF database through a NotesSession and fills DataTables with its mail,
 * to-do, calendar, contact and group data, according to an export filter. PopulateDataTable is the
 * entry point. It opens the database, creates an attachment folder named after the file beside the
 * application, calls one getter per selected category and stores each result in a public obj…Table
 * field. Group rows come from walking the database's "Groups" view, with multi-value items
 * flattened into delimited strings. The getters share the private working tables and the view and
 * document cursor fields, which are cleared when population succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Domino;
using System.Data;
using System.Windows.Forms;
using PrinoVex.LibEDBOST;
using com.IBM.LNI.nitADO;
using System.DirectoryServices;
using DotNetInterface;
using NotesFields;
using NotesConstants;
namespace PrinoVex.MailMigration
{
    partial class BulkNSFClass
    {
        public string strNSFName = null;
        public int iFolderCnt = 0;
        /// <summary>
        /// Result tables that callers read after PopulateDataTable. Each is set only when its
        /// category is selected in m_ExportFilter, so an unselected category leaves its field null.
        /// </summary>
        public DataTable objMailTable = null;
        public DataTable objContactsTable = null;
        public DataTable objToDoTable = null;
        public DataTable objCalenderTable = null;
        public DataTable objGroupTable = null;
        /// <summary>
        /// Set by PopulateDataTable to the startup folder plus the NSF name without extension. For
        /// example, "C:\App" and "D:\mail\archive.nsf" give "C:\App\archive".
        /// </summary>
        public string attachmentPath = null;
        public ExportFilterOptions m_ExportFilter;
        /// <summary>
        /// Static, so every instance writes to the same logger.
        /// </summary>
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("BulkNSFClass class");
        public static int attachCnt = 0;
        public int CountSelection = 0;
        /// <summary>
        /// Holds the NSF file name without extension, the same value used for the last segment of
        /// attachmentPath.
        /// </summary>
        public string FileName = null;

        #region Private Member
        /// <summary>
        /// Working tables built by the getters. ReleaseAllResources nulls them, but the public
        /// obj…Table fields keep their own references to whatever the getters returned.
        /// </summary>
        private DataTable MailTable = null;
        private DataTable ToDoTable = null;
        private DataTable CalendarTable = null;
        private DataTable ContactTable = null;
        private DataTable GroupTable = null;
        /// <summary>
        /// Opened in PopulateDataTable and passed to getGroupTable, which reads the "Groups" view
        /// from it.
        /// </summary>
        private NotesDatabase _serverDatabase = null;
        // Folder pointers and objects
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
        #endregion Private Member
        /// <summary>
        /// Either the uppercased, trimmed folder names to exclude or a single "arrayempty" entry,
        /// passed to getOtherFolderTable. It is null again after ReleaseAllResources.
        /// </summary>
        ArrayList m_arrFolderList;
        /// <summary>         
        /// Default Constructer.
        /// </summary>
        public BulkNSFClass()
        {
            // These assignments repeat the field initializers, so a new instance starts with no
            // database, view or document open. m_ExportFilter keeps its default value here, and
            // PopulateDataTable reads its category choices from that value.
            strNSFName = null;
            iFolderCnt = 0;
            attachmentPath = null;
            CountSelection = 0;
            _DocInbox = null;
            _DocSent = null;
            _DocDrafts = null;
            _DocTrash = null;
            _DocJunk = null;
            _InboxView = null;
            _SentView = null;
            _DraftsView = null;
            _TrashView = null;
            _JunkMailsView = null;
            _ToDoView = null;
            _DocToDo = null;
            _CalendarView = null;
            _DocCalendar = null;
            _ContactsView = null;
            _ContactsDoc = null;
            _FolderDoc = null;
            _FolderView = null;
            _EDocInbox = null;
            _EDocSent = null;
            _EInboxView = null;
            _ESentView = null;
            _GroupView = null;
            _GroupDoc = null;
            _EncryptionDatabase = null;
        }

        /// <summary>         
        /// Parameterized Constructer.
        /// </summary>
        public BulkNSFClass(ExportFilterOptions ExportFilter)
        {
            strNSFName = null;
            iFolderCnt = 0;
            attachmentPath = null;
            CountSelection = 0;
            _DocInbox = null;
            _DocSent = null;
            _DocDrafts = null;
            _DocTrash = null;
            _DocJunk = null;
            _InboxView = null;
            _SentView = null;
            _DraftsView = null;
            _TrashView = null;
            _JunkMailsView = null;
            _ToDoView = null;
            _DocToDo = null;
            _CalendarView = null;
            _DocCalendar = null;
            _ContactsView = null;
            _ContactsDoc = null;
            _FolderDoc = null;
            _FolderView = null;
            _EDocInbox = null;
            _EDocSent = null;
            _EInboxView = null;
            _ESentView = null;
            _GroupView = null;
            _GroupDoc = null;
            _EncryptionDatabase = null;
            // The filter decides which tables PopulateDataTable builds and whether folders are
            // excluded.
            m_ExportFilter = ExportFilter;

        }

       

        /// <summary>
        /// Populate DataTables for selected NSF File.
        /// </summary>
        /// <param name="nsfPath">nsfPath</param>
        /// <param name="_lotesNotesSession">_lotesNotesSession</param>
        public void PopulateDataTable(NotesSession _lotesNotesSession, string nsfPath)
        {
            string strNSFFileName = null;
            try
            {
                // A null session is only logged and execution continues. The GetDatabase call
                // below then throws, the catch logs it, and no table is filled.
                if (_lotesNotesSession == null)
                {
                    m_objLogFile.Error("The Server Session is null.");
                }
               
                // An empty server name opens the path as a local database, and false asks Notes
                // not to create it when it is missing.
                _serverDatabase = _lotesNotesSession.GetDatabase("", nsfPath,false);
              
                if (_serverDatabase == null)
                {
                    m_objLogFile.Error("The Server Database object is null.");
                    m_objLogFile.Error("File Name : " + nsfPath);
                    return;
                }

                strNSFFileName = System.IO.Path.GetFileNameWithoutExtension(nsfPath);
                
                // Attachment files for this NSF go under the application's startup folder, in a
                // subfolder named after the file.
                attachmentPath = System.IO.Path.Combine(Application.StartupPath, strNSFFileName);
                FileName = strNSFFileName.ToString();
                if (!System.IO.Directory.Exists(attachmentPath))
                {
                    System.IO.Directory.CreateDirectory(attachmentPath);
                }
                // The mail, to-do and calendar getters receive the attachment folder, while the
                // contact and group getters do not. Each category runs only when selected, in this
                // fixed order.
                if (m_ExportFilter.MailSelected)
                {
                    objMailTable = getMailTable(_lotesNotesSession, attachmentPath);
                }
                if (m_ExportFilter.ToDoSelected)
                {
                    objToDoTable = getToDoTable(_lotesNotesSession, attachmentPath);
                }
                if (m_ExportFilter.CalendarSelected)
                {
                    objCalenderTable = getCalenderTable(_lotesNotesSession, attachmentPath);
                }
                if (m_ExportFilter.ContactSelected)
                {
                    // Selecting contacts also builds the group table from the already opened
                    // database, with every group row placed under the "Contacts" folder.
                    objContactsTable = getContactTable(_lotesNotesSession);
                    objGroupTable = getGroupTable(_lotesNotesSession, _serverDatabase,nsfPath);
                }
                // The folder list is built only when at least one folder-based category (mail,
                // calendar or to-do) is selected.
                if (m_ExportFilter.MailSelected || m_ExportFilter.CalendarSelected || m_ExportFilter.ToDoSelected)
                {
                    m_arrFolderList = new ArrayList();
                    // With exclusion on, the list comes from the comma-separated ExcludeFolders
                    // text. Otherwise it holds one "arrayempty" entry instead of being left empty.
                    if (m_ExportFilter.ExcludeFoldersSelected)
                        m_arrFolderList = getExcludedFolders(m_ExportFilter.ExcludeFolders);
                    else
                        m_arrFolderList.Add("arrayempty");
                    getOtherFolderTable(_lotesNotesSession, attachmentPath, m_arrFolderList);
                }

                // Reached only when nothing above threw. After an exception the working tables and
                // the folder list are not cleared.
                ReleaseAllResources();
            }
            catch (Exception exp)
            {
                // Exceptions are logged and not rethrown, so tables assigned before the failure
                // keep their values and later categories are skipped.
                m_objLogFile.Error("NSFClass class : populateDataTable :  On " + exp.StackTrace + exp.Message);
            }
        }

        private ArrayList getExcludedFolders(string FolderNames)
        {
            ArrayList arrExcludedFolders = new ArrayList();
            string[] arrFolderNames = null;
            string strFolderName = null;
            // Splits on commas, then trims and uppercases each part. For example, " Inbox , Old
            // Mail" gives "INBOX" and "OLD MAIL", while "A,,B" keeps an empty middle entry. A null
            // argument throws, and the caller's catch logs it.
            arrFolderNames = (FolderNames).Split(new char[] { ',' });
            for (int i = 0; i < arrFolderNames.Length; i++)
            {
                strFolderName = arrFolderNames[i].Trim().ToUpper();
                arrExcludedFolders.Add(strFolderName);
            }
            return arrExcludedFolders;

        }

        /// <summary>
        /// Release Allocated Memory Resources.
        /// </summary>
        private void ReleaseAllResources()
        {
          
           // Only references are dropped here. Results already copied to the public obj…Table
           // fields stay reachable through those fields.
           MailTable = null;
           ToDoTable = null;
           CalendarTable = null;
           ContactTable = null;
           GroupTable = null;
            m_arrFolderList = null;         
        }


        /// <summary>
        ///  Function to populate Group Table 
        /// </summary>
        private DataTable getGroupTable(NotesSession _NotesSession, NotesDatabase _Database, string File)
        {
            // Builds the group table by walking the "Groups" view in view order and adding one row
            // per document, each with Parent_Id 0, folder "Contacts" and Empty "False". A missing
            // view or an empty view yields one placeholder row instead. Any exception makes the
            // whole method return null.
            try
            {
                string strAvailableForDirSync=null;
                string strCategories = null;
                string strComment = null;
                string strDisplayName = null;
                string strDocumentAccess = null;
                string strdspAdmin = null;
                string strdspCategory = null;
                string strdspDesc = null;
                string strdspMembers = null;
                string strdspOwners = null;
                string strdspSync = null;
                string strForm = null;
                string strGroupTitle = null;
                string strGroupType = null;
                string strISNEWDOC = null;
                string strListDescription = null;
                string strListName = null;
                string strListAdmin = null;
                string strMembers = null;
                string strMNOTE = null;
                string strSavedUpdate = null;
                string strType = null;
                

                CreateGroupTable();

                _GroupView = _Database.GetView("Groups");
                if (_GroupView == null)
                {
                    // The placeholder row carries only the parent and folder values and Empty
                    // "True". Its values line up by position with the 26 columns made in
                    // CreateGroupTable, so changing the columns means updating both placeholder
                    // calls and the row built below.
                    GroupTable.Rows.Add(0, "Contacts", "Contacts", null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, "True");
                }
                else
                {
                    _GroupDoc = _GroupView.GetFirstDocument();
                    if (_GroupDoc == null)
                    {
                        GroupTable.Rows.Add(0, "Contacts", "Contacts", null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, "True");
                    }
                    else
                    {
                        while (_GroupDoc != null)
                        {
                            // GetItemValue returns an array. These single-value reads take element
                            // [0] with no length check, so an item whose array is empty throws,
                            // and the catch then returns null. The "as string" cast gives null for
                            // any value that is not a string.
                            strAvailableForDirSync = ((object[])_GroupDoc.GetItemValue("AvailableForDirSync"))[0] as string;
                            strCategories = null;
                            string Categories = null;
                            string strCategory = null;
                            // Categories are flattened by joining the non-empty strings with
                            // commas and removing the trailing comma. For example, ["Sales", "",
                            // "Ops"] gives "Sales,Ops". If every entry is empty the result is "",
                            // and if the first value is not a string the result is null.
                            if (((object[])_GroupDoc.GetItemValue("Categories")).Length > 0)
                            {
                                Categories = ((object[])_GroupDoc.GetItemValue("Categories"))[0] as string;
                                if (Categories != null)
                                {
                                    for (int iCategory = 0; iCategory < ((object[])_GroupDoc.GetItemValue("Categories")).Length; iCategory++)
                                    {
                                        strCategory = ((object[])_GroupDoc.GetItemValue("Categories"))[iCategory] as string;
                                        if (strCategory != null && strCategory != "")
                                        {
                                            strCategories += strCategory + ",";
                                        }
                                    }
                                    if (strCategories != null && strCategories != "")
                                    {
                                        strCategories = strCategories.Remove(strCategories.Length - 1);
                                    }
                                    else
                                    {
                                        strCategories = "";
                                    }
                                }
                                else
                                {
                                    strCategories = ((object[])_GroupDoc.GetItemValue("Categories"))[0] as string;
                                }
                            }
                            else
                            {
                                strCategories = "";
                            }
                            strComment = ((object[])_GroupDoc.GetItemValue("Comment"))[0] as string;
                            strDisplayName = ((object[])_GroupDoc.GetItemValue("DisplayName"))[0] as string;
                            strDocumentAccess = ((object[])_GroupDoc.GetItemValue("DocumentAccess"))[0] as string;
                            strdspAdmin = ((object[])_GroupDoc.GetItemValue("dspAdmin"))[0] as string;
                            strdspCategory = ((object[])_GroupDoc.GetItemValue("dspCategory"))[0] as string;
                            strdspDesc = ((object[])_GroupDoc.GetItemValue("dspDesc"))[0] as string;
                            strdspMembers = ((object[])_GroupDoc.GetItemValue("dspMembers"))[0] as string;
                            strdspOwners = ((object[])_GroupDoc.GetItemValue("dspOwners"))[0] as string;
                            strdspSync = ((object[])_GroupDoc.GetItemValue("dspSync"))[0] as string;
                            strForm = ((object[])_GroupDoc.GetItemValue("Form"))[0] as string;
                            strGroupTitle = ((object[])_GroupDoc.GetItemValue("GroupTitle"))[0] as string;
                            strGroupType = ((object[])_GroupDoc.GetItemValue("GroupType"))[0] as string;
                            strISNEWDOC = ((object[])_GroupDoc.GetItemValue("ISNEWDOC"))[0] as string;
                            strListDescription = ((object[])_GroupDoc.GetItemValue("ListDescription"))[0] as string;
                            strListName = ((object[])_GroupDoc.GetItemValue("ListName"))[0] as string;
                            strListAdmin = ((object[])_GroupDoc.GetItemValue("ListAdmin"))[0] as string;
                            strMembers = null;
                            string Member = null;
                              string strMmember = null;
                             // Members are flattened the same way but joined with semicolons. For
                             // example, ["Team A", "", "Team B"] gives "Team A;Team B", and an
                             // item with no values gives "".
                             if (((object[])_GroupDoc.GetItemValue("Members")).Length > 0)
                             {
                            Member = ((object[])_GroupDoc.GetItemValue("Members"))[0] as string;
                            if (Member != null)
                            {
                                
                                for (int iMember = 0; iMember < ((object[])_GroupDoc.GetItemValue("Members")).Length; iMember++)
                                {
                                    strMmember = ((object[])_GroupDoc.GetItemValue("Members"))[iMember] as string;
                                    if (strMmember != null && strMmember != "")
                                    {
                                        strMembers += strMmember + ";";
                                    }
                                }
                                if (strMembers != null && strMembers != "")
                                {
                                    strMembers = strMembers.Remove(strMembers.Length - 1);
                                }
                                else
                                {
                                    strMembers = "";
                                }
                            }
                            else
                            {
                                strMembers = ((object[])_GroupDoc.GetItemValue("Members"))[0] as string;
                            }
                            }
                             else
                             {
                                 strMembers = "";
                             }
                              strMNOTE = ((object[])_GroupDoc.GetItemValue("MNOTE"))[0] as string;
                            strSavedUpdate = ((object[])_GroupDoc.GetItemValue("SavedUpdate"))[0] as string;
                            strType = ((object[])_GroupDoc.GetItemValue("Type"))[0] as string;
                            
                            // Values are given in the column order of CreateGroupTable, with Empty
                            // "False" marking a real group document rather than the placeholder.
                            GroupTable.Rows.Add(0, "Contacts", "Contacts",strAvailableForDirSync, strCategories, strComment, strDisplayName,
                             strDocumentAccess, strdspAdmin, strdspCategory, strdspDesc, strdspMembers, strdspOwners, strdspSync,
                               strForm, strGroupTitle, strGroupType, strISNEWDOC, strListDescription, strListName, strListAdmin,
                               strMembers, strMNOTE, strSavedUpdate, strType,"False");
                            // Advances the cursor. The loop ends when the view returns null after
                            // its last document.
                            _GroupDoc = _GroupView.GetNextDocument(_GroupDoc);
                            
                        }
                    }
                }
                // Clears the shared cursor fields so they don't keep Notes objects alive after the
                // table is returned.
                _GroupView = null;
                _GroupDoc = null;
                return GroupTable;
            }
            catch (Exception exp)
            {
                m_objLogFile.Error("NSFClass class : getGroupTable :  On " + exp.StackTrace + exp.Message);
                return null;
            }
        }

        /// <summary> 
        ///Function to create Group Table
        /// </summary> 
        private void CreateGroupTable()
        {
            // Recreates the working table on every call and also replaces objGroupTable with a new
            // empty table. PopulateDataTable then overwrites objGroupTable with getGroupTable's
            // result, which is null if that method fails. Most column names match the Notes items
            // read in getGroupTable, while Parent_Id, Folder_Name, Folder_Path and Empty are added
            // by this class.
            try
            {
                objGroupTable = new DataTable();
                GroupTable = new DataTable();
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
                GroupTable.Columns.Add("ISNEWDOC", typeof(string));
                GroupTable.Columns.Add("ListDescription", typeof(string));
                GroupTable.Columns.Add("ListName", typeof(string));
                GroupTable.Columns.Add("ListAdmin", typeof(string));
                GroupTable.Columns.Add("Members", typeof(string));
                GroupTable.Columns.Add("MNOTE", typeof(string));
                GroupTable.Columns.Add("SavedUpdate", typeof(string));
                GroupTable.Columns.Add("Type", typeof(string));
                GroupTable.Columns.Add("Empty", typeof(string));
            }
            catch (Exception exp)
            {
                // A failure is shown in a message box as well as logged, and GroupTable may be
                // left with only some of its columns.
                MessageBox.Show(" NSFClass    : createGroupTable  On " + exp.StackTrace + exp.Message);
                m_objLogFile.Error("NSFClass  : createGroupTable :  On " + exp.StackTrace + exp.Message);
            }
        }
      

        /// <summary>
        /// This function fetches all calendar entries appointments,meeting,announcements,etc.
        /// </summary>
        /// <param name="calendarView"></param>
        /// <param name="docCalendarDoc"></param>
        /// <param name="attachmentPath"></param>
        private void insertCalendarData(NotesView calendarView, NotesDocument docCalendarDoc, string attachmentPath)
        {
            // Walks the calendar view from the given document to the end. addCalendarTableData
            // receives the document by ref, so the next document is fetched from whatever it
            // leaves in docCalendarDoc. An exception stops the walk, and rows added before it
            // remain.
            try
            {
                int i = 0;
                while (docCalendarDoc != null)
                {
                    addCalendarTableData(calendarView, ref docCalendarDoc, attachmentPath);
                    docCalendarDoc = calendarView.GetNextDocument(docCalendarDoc);
                    i++;
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.Error("NSFClass class : insertCalendarData :  On " + exp.StackTrace + exp.Message);

            }
        }
    }
}
