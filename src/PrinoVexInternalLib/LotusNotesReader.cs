/*
 * Reads documents from a Notes database through the Domino COM classes and writes each one as a
 * MIME .eml file, for a caller that drives it step by step. The caller calls Initialize, then
 * ReadView or ReadOtherFolderView to position on a view's first document, then calls Read
 * repeatedly until isEOView is 1, picking up EmlPath, isMailRead and MailSensitivity after each
 * call. InitialiseOtherFolder and ReadOtherFolder list the user folders the same way, until
 * isEOFolder is 1. Each public method clears ErrorMsg when it starts, and most failures are
 * recorded through setError rather than thrown. writeEml assembles the headers, a text and HTML
 * body taken from the rich text's DXL, inline pictures and attachments into nested multiparts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

using log4net;

//Using Notes Classes
using Domino;

namespace PrinoVexInternalLib
{
    /// <summary>
    /// Reads the mails of an NSF database view by view and writes each as an RFC 822 (.eml) file.
    /// Numeric flags are 1 (yes) or 0 (no).
    /// </summary>
    public interface LotusNotesReader
    {
        /// <summary>Opens the database (server null or "" for a local file); failures go to ErrorMsg.</summary>
        void Initialize(string p_strServer, string p_strNsfPath, string p_strPassword);
        /// <summary>Drops the database, view and session.</summary>
        void CloseDBConnection();
        /// <summary>Folder the .eml files are written to (the system temp folder when empty).</summary>
        string TempFolderPath { get; set; }
        /// <summary>Text of the last error of the last call; empty when it went well.</summary>
        string ErrorMsg { get; }

        /// <summary>Positions on the first document of a view or folder of the database.</summary>
        void ReadView(string p_strViewName);
        /// <summary>Positions on the first document of a user folder (index from otherFolderIndex).</summary>
        void ReadOtherFolderView(string p_strFolderName, short p_siFolderIndex);
        /// <summary>Writes the current document as .eml (EmlPath; empty when skipped) and moves on.</summary>
        void Read();
        /// <summary>1 once the last document of the view has been read.</summary>
        int isEOView { get; }
        /// <summary>1: Read() skips mails whose date is not between BSTRDTFrom and BSTRDTTo.</summary>
        int IsDTFiltersApplied { get; set; }
        /// <summary>Start of the date filter, "MM/dd/yyyy HH:mm:ss".</summary>
        string BSTRDTFrom { get; set; }
        /// <summary>End of the date filter (excluded), "MM/dd/yyyy HH:mm:ss".</summary>
        string BSTRDTTo { get; set; }
        /// <summary>1: the caller resolves the addresses through LDAP; the reader writes them as stored.</summary>
        int LDAPCheck { get; set; }

        /// <summary>Writes the document of that note ID as .eml (EmlPath), with its body and attachments.</summary>
        void AddBodyNAttachments(int p_iNoteId);
        /// <summary>The .eml file of the last document read; empty when none was written.</summary>
        string EmlPath { get; }
        /// <summary>1 when the last document is read (the database keeps no unread marks: always 1).</summary>
        int isMailRead { get; }
        /// <summary>Outlook sensitivity of the last document: 2 (private) when marked confidential, else 0.</summary>
        int MailSensitivity { get; }

        /// <summary>Lists the database's user folders (not the system ones).</summary>
        void InitialiseOtherFolder();
        /// <summary>Takes the next user folder: OtherFolderName, otherFolderIndex.</summary>
        void ReadOtherFolder();
        /// <summary>1 once the last user folder has been taken (or when there is none).</summary>
        int isEOFolder { get; }
        /// <summary>Name of the folder ReadOtherFolder took; empty when there is none.</summary>
        string OtherFolderName { get; }
        /// <summary>Position of that folder among the database's views.</summary>
        short otherFolderIndex { get; }
    }

    /// <summary>
    /// The LotusNotesReader of PrinoVex: reads the NSF through the Notes API (Domino).
    /// </summary>
    public class LotusNotesReaderClass : LotusNotesReader
    {
        #region Private/Public Variable Declaration
        /// <summary>
        /// One logger is shared by all instances; setError writes every recorded error here with
        /// the name of the method that failed.
        /// </summary>
        public static ILog m_objLogFile = LogManager.GetLogger("LotusNotesReader class");

        /// <summary>
        /// BSTRDTFrom and BSTRDTTo must match this pattern. parseFilterDate accepts '/' as the
        /// invariant culture writes it, or the current culture's date separator in its place.
        /// </summary>
        private const string DATE_FILTER_FORMAT = "MM/dd/yyyy HH:mm:ss";

        //Folders of the mail template that are not the user's own
        private static readonly string[] m_strSystemFolders = { "($Inbox)", "($Sent)", "($Drafts)", "($Trash)", "($JunkMail)",
            "($All)", "($Alarms)", "($Calendar)", "($Meetings)", "($ToDo)", "($Journal)", "($Follow-Up)", "($Rules)",
            "($Stationery)", "($SoftDeletions)", "($Contacts)", "($People)", "($Groups)" };

        /// <summary>
        /// The session is also passed to the DXL export in readRichBody. CloseDBConnection drops
        /// this reference together with the database, the view and the current document.
        /// </summary>
        private NotesSession m_objSession;
        private NotesDatabase m_objDatabase;
        /// <summary>
        /// openView sets this view, and Read walks it with GetNextDocument.
        /// </summary>
        private NotesView m_objView;
        /// <summary>
        /// This is a look-ahead: the document the next Read will write. Read takes it and advances
        /// to the following document before writing, so isEOView already tells whether another
        /// document remains.
        /// </summary>
        private NotesDocument m_objCurrentDoc;

        /// <summary>
        /// These two lists run in parallel and share one index: a folder's name here and its
        /// position in Database.Views in m_siOtherFolderIndexes. InitialiseOtherFolder fills both.
        /// </summary>
        private List<string> m_strOtherFolders = new List<string>();
        private List<short> m_siOtherFolderIndexes = new List<short>();
        /// <summary>
        /// Index into the two lists of the next folder that ReadOtherFolder hands out.
        /// </summary>
        private int m_iNextFolder;
        /// <summary>
        /// Counter added to every .eml file name, so writing the same note twice in one instance
        /// gives two different paths. CloseDBConnection does not reset it.
        /// </summary>
        private int m_iEmlCount;

        /// <summary>
        /// An empty value makes writeEml fall back to Path.GetTempPath().
        /// </summary>
        private string m_strTempFolderPath = "";
        private string m_strErrorMsg = "";
        private string m_strEmlPath = "";
        private string m_strOtherFolderName = "";
        private string m_strDTFrom = "";
        private string m_strDTTo = "";
        /// <summary>
        /// Starts at 1, so a Read loop that runs before any ReadView ends at once.
        /// </summary>
        private int m_iIsEOView = 1;
        /// <summary>
        /// Starts at 1 for the same reason: a folder loop before InitialiseOtherFolder runs zero
        /// times.
        /// </summary>
        private int m_iIsEOFolder = 1;
        private int m_iIsDTFiltersApplied;
        private int m_iLDAPCheck;
        private int m_iIsMailRead;
        private int m_iMailSensitivity;
        /// <summary>
        /// -1 means no folder is taken; ReadOtherFolder sets it back to -1 once it is past the end.
        /// </summary>
        private short m_siOtherFolderIndex = -1;
        #endregion

        #region Properties
        public string TempFolderPath
        {
            get { return m_strTempFolderPath; }
            // A null value is stored as "", because writeEml compares with "" when it picks the
            // output folder.
            set { m_strTempFolderPath = value ?? ""; }
        }

        public string ErrorMsg
        {
            get { return m_strErrorMsg; }
        }

        public string EmlPath
        {
            get { return m_strEmlPath; }
        }

        public int isMailRead
        {
            // This is 1 after every document that writeEml wrote, and 0 after a skip or a failure.
            get { return m_iIsMailRead; }
        }

        public int MailSensitivity
        {
            // 2 for a document whose ConfidentialString marks it confidential, otherwise 0; reset
            // to 0 at the start of Read and AddBodyNAttachments.
            get { return m_iMailSensitivity; }
        }

        public int isEOView
        {
            get { return m_iIsEOView; }
        }

        public int isEOFolder
        {
            get { return m_iIsEOFolder; }
        }

        public string OtherFolderName
        {
            get { return m_strOtherFolderName; }
        }

        public short otherFolderIndex
        {
            get { return m_siOtherFolderIndex; }
        }

        /// <summary>
        /// Only the exact value 1 turns the filter on, because Read compares with == 1; any other
        /// value leaves every mail in.
        /// </summary>
        public int IsDTFiltersApplied
        {
            get { return m_iIsDTFiltersApplied; }
            set { m_iIsDTFiltersApplied = value; }
        }

        public string BSTRDTFrom
        {
            get { return m_strDTFrom; }
            // A null value becomes "". parseFilterDate rejects "", so with the filter on, each
            // Read records an error and keeps the mail.
            set { m_strDTFrom = value ?? ""; }
        }

        public string BSTRDTTo
        {
            get { return m_strDTTo; }
            set { m_strDTTo = value ?? ""; }
        }

        public int LDAPCheck
        {
            get { return m_iLDAPCheck; }
            set { m_iLDAPCheck = value; }
        }
        #endregion

        #region method "Initialize" and "CloseDBConnection" of LotusNotesReaderClass
        //--------------------------------------------------------------------------------
        // Method Name : Initialize()
        // Argument    :
        //                 p_strServer   : Domino server; null or "" for a local database
        //                 p_strNsfPath  : path of the NSF file
        //                 p_strPassword : Notes ID password; null for none
        // Return Type : None.
        // Description : Starts a Notes session and opens the database. On failure ErrorMsg
        //               tells why, and every later read ends at once.
        //--------------------------------------------------------------------------------
        public void Initialize(string p_strServer, string p_strNsfPath, string p_strPassword)
        {
            // Cleared first so that a message left by an earlier failed call does not remain.
            m_strErrorMsg = "";
            try
            {
                // NotesSessionClass is the COM class behind NotesSession; the session must be
                // initialized before GetDatabase can be used.
                m_objSession = new NotesSessionClass();
                // A null password is passed as "", which initializes the session with no password
                // argument.
                m_objSession.Initialize(p_strPassword ?? "");
                // An empty server name opens a local database. The false argument tells
                // GetDatabase not to create the database when the file is missing.
                m_objDatabase = m_objSession.GetDatabase(p_strServer ?? "", p_strNsfPath, false);
                // On a null result m_objDatabase stays null, so checkDatabase stops every later
                // ReadView, ReadOtherFolderView, AddBodyNAttachments and InitialiseOtherFolder
                // with an error.
                if (m_objDatabase == null)
                    setError("Initialize()", "unable to open the database " + p_strNsfPath);
            }
            catch (Exception ex)
            {
                // Clears any database left by an earlier Initialize, so a failed reopen cannot go
                // on reading the old file.
                m_objDatabase = null;
                setError("Initialize()", "unable to open the database " + p_strNsfPath + " : " + ex.Message);
            }
        }

        //--------------------------------------------------------------------------------
        // Method Name : CloseDBConnection()
        // Return Type : None.
        // Description : Lets go of the document, view, database and session.
        //--------------------------------------------------------------------------------
        public void CloseDBConnection()
        {
            m_strErrorMsg = "";
            m_objCurrentDoc = null;
            m_objView = null;
            m_objDatabase = null;
            m_objSession = null;
            // Both end flags are set to 1 so that the caller's loops stop after closing. The
            // folder lists and m_iEmlCount are kept.
            m_iIsEOView = 1;
            m_iIsEOFolder = 1;
        }
        #endregion

        #region Reading of views
        //--------------------------------------------------------------------------------
        // Method Name : ReadView()
        // Argument    : p_strViewName - name or alias of the view, e.g. "($Inbox)"
        // Return Type : None.
        // Description : Positions on the first document of the view; isEOView is 1 when the
        //               view is empty or missing (then ErrorMsg tells so).
        //--------------------------------------------------------------------------------
        public void ReadView(string p_strViewName)
        {
            m_strErrorMsg = "";
            NotesView l_objView = null;
            try
            {
                if (checkDatabase("ReadView()"))
                {
                    // GetView accepts either the view's name or its alias, as in "($Inbox)".
                    l_objView = m_objDatabase.GetView(p_strViewName);
                    // A missing view is recorded as an error, and openView still runs with null,
                    // so isEOView becomes 1.
                    if (l_objView == null)
                        setError("ReadView()", "view " + p_strViewName + " not found");
                }
            }
            catch (Exception ex)
            {
                setError("ReadView()", p_strViewName + " : " + ex.Message);
            }
            // This runs even after an error, so the position in a previous view never survives a
            // failed ReadView.
            openView(l_objView, p_strViewName);
        }

        //--------------------------------------------------------------------------------
        // Method Name : ReadOtherFolderView()
        // Argument    :
        //                 p_strFolderName : name of the user folder
        //                 p_siFolderIndex : its otherFolderIndex (position among the views)
        // Return Type : None.
        // Description : As ReadView() for a user folder; the index tells apart folders that
        //               share a name, the name is looked up when the index does not match it.
        //--------------------------------------------------------------------------------
        public void ReadOtherFolderView(string p_strFolderName, short p_siFolderIndex)
        {
            m_strErrorMsg = "";
            NotesView l_objView = null;
            try
            {
                if (checkDatabase("ReadOtherFolderView()"))
                {
                    // Views comes back from COM as an object. When it is not an object array, the
                    // index check is skipped and only the lookup by name is used.
                    object[] l_objViews = m_objDatabase.Views as object[];
                    // An index out of range, such as the -1 that ReadOtherFolder gives past the
                    // end, falls through to the lookup by name.
                    if (l_objViews != null && p_siFolderIndex >= 0 && p_siFolderIndex < l_objViews.Length)
                    {
                        NotesView l_objCandidate = l_objViews[p_siFolderIndex] as NotesView;
                        // The name is compared ignoring case. A mismatch means the views at that
                        // position changed after InitialiseOtherFolder ran, and then GetView finds
                        // the folder by its name.
                        if (l_objCandidate != null && l_objCandidate.Name.Equals(p_strFolderName, StringComparison.OrdinalIgnoreCase))
                            l_objView = l_objCandidate;
                    }
                    if (l_objView == null)
                        l_objView = m_objDatabase.GetView(p_strFolderName);
                    if (l_objView == null)
                        setError("ReadOtherFolderView()", "folder " + p_strFolderName + " not found");
                }
            }
            catch (Exception ex)
            {
                setError("ReadOtherFolderView()", p_strFolderName + " : " + ex.Message);
            }
            openView(l_objView, p_strFolderName);
        }

        /// <summary>
        /// This is the common last step of ReadView and ReadOtherFolderView. It resets the current
        /// document and EmlPath before positioning, so a null view leaves isEOView at 1.
        /// </summary>
        private void openView(NotesView p_objView, string p_strViewName)
        {
            m_objView = p_objView;
            m_objCurrentDoc = null;
            m_strEmlPath = "";
            try
            {
                if (m_objView != null)
                    m_objCurrentDoc = m_objView.GetFirstDocument();
            }
            catch (Exception ex)
            {
                // The message is tagged "ReadView()" for ReadOtherFolderView as well.
                setError("ReadView()", p_strViewName + " : " + ex.Message);
            }
            m_iIsEOView = m_objCurrentDoc == null ? 1 : 0;
        }

        //--------------------------------------------------------------------------------
        // Method Name : Read()
        // Return Type : None.
        // Description : Takes the current document of the view and moves to the next one
        //               (isEOView becomes 1 after the last). The document is written as .eml
        //               to EmlPath, unless the date filter leaves it out or it is no message
        //               (a contact or group): then EmlPath is empty.
        //--------------------------------------------------------------------------------
        public void Read()
        {
            m_strErrorMsg = "";
            m_strEmlPath = "";
            // The outputs are reset so that a skipped or failed document reports 0 and an empty
            // EmlPath.
            m_iIsMailRead = 0;
            m_iMailSensitivity = 0;
            NotesDocument l_objDocument = m_objCurrentDoc;
            // There is no current document, because the view is at its end or none is open.
            // isEOView is set to 1 and no error is recorded.
            if (l_objDocument == null)
            {
                m_iIsEOView = 1;
                return;
            }

            try
            {
                // The view advances before this document is processed, so a document that fails to
                // write is not read again on the next call.
                m_objCurrentDoc = m_objView.GetNextDocument(l_objDocument);
            }
            catch (Exception ex)
            {
                // A failure to advance is treated as the end of the view, but the document already
                // taken is still written below.
                m_objCurrentDoc = null;
                setError("Read()", "GetNextDocument : " + ex.Message);
            }
            m_iIsEOView = m_objCurrentDoc == null ? 1 : 0;

            try
            {
                // Documents whose Form is Person or Group are contacts and groups. They are
                // skipped with an empty EmlPath and no error.
                string l_strForm = getText(l_objDocument, "Form");
                if (l_strForm.Equals("Person", StringComparison.OrdinalIgnoreCase) || l_strForm.Equals("Group", StringComparison.OrdinalIgnoreCase))
                    return;
                // The date filter runs only when IsDTFiltersApplied is 1; a mail outside the range
                // returns here with an empty EmlPath.
                if (m_iIsDTFiltersApplied == 1 && !isInDateRange(l_objDocument))
                    return;
                writeEml(l_objDocument);
            }
            catch (Exception ex)
            {
                // A failure anywhere in the write leaves EmlPath empty, so the caller can treat an
                // empty path as nothing to import; ErrorMsg names the note.
                m_strEmlPath = "";
                setError("Read()", "note " + noteIdOf(l_objDocument) + " : " + ex.Message);
            }
        }

        //--------------------------------------------------------------------------------
        // Method Name : AddBodyNAttachments()
        // Argument    : p_iNoteId - note ID of the document (the hexadecimal NoteID as number)
        // Return Type : None.
        // Description : Writes that document as .eml to EmlPath (headers, body with its
        //               pictures and links, attachments), and sets isMailRead, MailSensitivity.
        //               No date filter is applied.
        //--------------------------------------------------------------------------------
        public void AddBodyNAttachments(int p_iNoteId)
        {
            m_strErrorMsg = "";
            m_strEmlPath = "";
            m_iIsMailRead = 0;
            m_iMailSensitivity = 0;
            // The note ID is written as uppercase hexadecimal with no leading zeros, the form
            // GetDocumentByID takes: 2294 becomes "8F6".
            string l_strNoteId = p_iNoteId.ToString("X", CultureInfo.InvariantCulture);
            try
            {
                if (!checkDatabase("AddBodyNAttachments()"))
                    return;
                NotesDocument l_objDocument = m_objDatabase.GetDocumentByID(l_strNoteId);
                if (l_objDocument == null)
                {
                    setError("AddBodyNAttachments()", "note " + l_strNoteId + " not found");
                    return;
                }
                // Unlike Read, no Form check and no date filter run here: any document found is
                // written.
                writeEml(l_objDocument);
            }
            catch (Exception ex)
            {
                m_strEmlPath = "";
                setError("AddBodyNAttachments()", "note " + l_strNoteId + " : " + ex.Message);
            }
        }
        #endregion

        #region Reading of user folders
        //--------------------------------------------------------------------------------
        // Method Name : InitialiseOtherFolder()
        // Return Type : None.
        // Description : Lists the folders of the database that are the user's own: not the
        //               hidden ones in parentheses such as ($Inbox) ($Sent) ($Drafts) ($Trash)
        //               ($JunkMail) ($All). isEOFolder is 1 when there is none.
        //--------------------------------------------------------------------------------
        public void InitialiseOtherFolder()
        {
            m_strErrorMsg = "";
            // All folder state is reset, so calling this again restarts the folder enumeration
            // from the first folder.
            m_strOtherFolders.Clear();
            m_siOtherFolderIndexes.Clear();
            m_iNextFolder = 0;
            m_strOtherFolderName = "";
            m_siOtherFolderIndex = -1;
            try
            {
                if (checkDatabase("InitialiseOtherFolder()"))
                {
                    object[] l_objViews = m_objDatabase.Views as object[];
                    // The null check sits in the loop condition, so a Views value that is not an
                    // array gives an empty list and isEOFolder 1.
                    for (int l_iIndex = 0; l_objViews != null && l_iIndex < l_objViews.Length; l_iIndex++)
                    {
                        NotesView l_objView = l_objViews[l_iIndex] as NotesView;
                        // Only folders count, not plain views, and names that isSystemFolder
                        // rejects are left out.
                        if (l_objView == null || !l_objView.IsFolder || isSystemFolder(l_objView.Name))
                            continue;
                        m_strOtherFolders.Add(l_objView.Name);
                        // The position in the Views array is stored as a short;
                        // ReadOtherFolderView uses it to tell apart folders that share a name.
                        m_siOtherFolderIndexes.Add((short)l_iIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                setError("InitialiseOtherFolder()", ex.Message);
            }
            // With no user folder, isEOFolder is 1 straight away, so a folder loop runs zero
            // times.
            m_iIsEOFolder = m_strOtherFolders.Count == 0 ? 1 : 0;
        }

        //--------------------------------------------------------------------------------
        // Method Name : ReadOtherFolder()
        // Return Type : None.
        // Description : Takes the next user folder into OtherFolderName and otherFolderIndex;
        //               isEOFolder becomes 1 with the last. Past the end the name is empty.
        //--------------------------------------------------------------------------------
        public void ReadOtherFolder()
        {
            m_strErrorMsg = "";
            // Past the end, the name is cleared and the index set to -1, so a late call yields no
            // folder.
            if (m_iNextFolder >= m_strOtherFolders.Count)
            {
                m_strOtherFolderName = "";
                m_siOtherFolderIndex = -1;
                m_iIsEOFolder = 1;
                return;
            }
            m_strOtherFolderName = m_strOtherFolders[m_iNextFolder];
            m_siOtherFolderIndex = m_siOtherFolderIndexes[m_iNextFolder];
            m_iNextFolder++;
            // The flag turns to 1 as the last folder is taken. With two folders: the first call
            // takes index 0 and leaves the flag at 0; the second takes index 1 and sets it to 1,
            // so a caller that checks the flag before each call still processes both.
            m_iIsEOFolder = m_iNextFolder >= m_strOtherFolders.Count ? 1 : 0;
        }

        private static bool isSystemFolder(string p_strName)
        {
            string l_strName = (p_strName ?? "").Trim();
            // An empty name, or any name starting with '(', counts as a hidden folder, such as
            // "($Inbox)" or "(Rules)".
            if (l_strName == "" || l_strName.StartsWith("("))
                return true;
            foreach (string l_strSystem in m_strSystemFolders)
            {
                if (l_strSystem.Equals(l_strName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
        #endregion

        #region Date filter
        //The mail's received date (DeliveredDate, else PostedDate, else created) is in [BSTRDTFrom, BSTRDTTo)
        private bool isInDateRange(NotesDocument p_objDocument)
        {
            DateTime l_dtFrom, l_dtTo;
            // Both limits must parse. When either fails, the error is recorded and true is
            // returned, so a bad filter lets every mail through and sets ErrorMsg on each Read.
            if (!parseFilterDate(m_strDTFrom, out l_dtFrom) || !parseFilterDate(m_strDTTo, out l_dtTo))
            {
                setError("Read()", "date filter not applied: dates '" + m_strDTFrom + "' and '" + m_strDTTo + "' are not " + DATE_FILTER_FORMAT);
                return true;
            }
            // The received date is taken from DeliveredDate, then PostedDate, then the creation
            // time. getDate and createdOf return DateTime.MinValue for a missing value.
            DateTime l_dtMail = getDate(p_objDocument, "DeliveredDate");
            if (l_dtMail == DateTime.MinValue)
                l_dtMail = getDate(p_objDocument, "PostedDate");
            if (l_dtMail == DateTime.MinValue)
                l_dtMail = createdOf(p_objDocument);
            // The range is half-open: From is included and To is excluded, so a To of 00:00:00
            // leaves out all mail of that day.
            return l_dtMail >= l_dtFrom && l_dtMail < l_dtTo;
        }

        //"MM/dd/yyyy HH:mm:ss" with '/' as written by the invariant or by the current culture
        private static bool parseFilterDate(string p_strDate, out DateTime p_dtDate)
        {
            // The invariant culture is tried first. Under the current culture the '/' in the
            // pattern stands for that culture's date separator, so where that separator is '.',
            // month.day.year with dots is accepted; the order stays month, day, year.
            return DateTime.TryParseExact(p_strDate, DATE_FILTER_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out p_dtDate)
                || DateTime.TryParseExact(p_strDate, DATE_FILTER_FORMAT, CultureInfo.CurrentCulture, DateTimeStyles.None, out p_dtDate);
        }
        #endregion

        #region EML writing
        //An inline picture of the body
        private class InlineImage
        {
            /// <summary>
            /// The HTML's cid: reference and the related part's Content-ID header both use this
            /// value, which links the image tag to its part.
            /// </summary>
            public string ContentId;
            public string FileName;
            public string MediaType;
            public byte[] Data;
        }

        //--------------------------------------------------------------------------------
        // Method Name : writeEml()
        // Argument    : p_objDocument - the document to write
        // Return Type : None.
        // Description : Writes the document as an RFC 822 message under TempFolderPath:
        //               From, To, Cc, Bcc, Subject, Date; the body as text (and as HTML with
        //               its pictures as related parts when the rich text has pictures or doc
        //               links); each attachment as a base64 part. Sets EmlPath, isMailRead,
        //               MailSensitivity.
        //--------------------------------------------------------------------------------
        private void writeEml(NotesDocument p_objDocument)
        {
            // Headers are written in this order; appendHeader skips any header whose value is
            // empty.
            StringBuilder l_sbMessage = new StringBuilder();
            appendHeader(l_sbMessage, "From", getFrom(p_objDocument));
            // SendTo is paired by position with INetSendTo; getAddresses uses the Internet address
            // when one is there.
            appendHeader(l_sbMessage, "To", getAddresses(p_objDocument, "SendTo", "INetSendTo"));
            appendHeader(l_sbMessage, "Cc", getAddresses(p_objDocument, "CopyTo", "INetCopyTo"));
            appendHeader(l_sbMessage, "Bcc", getAddresses(p_objDocument, "BlindCopyTo", "INetBlindCopyTo"));
            // Subject is encoded as RFC 2047 words only when it holds characters outside printable
            // ASCII.
            appendHeader(l_sbMessage, "Subject", encodeWords(getText(p_objDocument, "Subject")));
            // The Date header prefers PostedDate, then DeliveredDate, then the creation time: the
            // first two in the opposite order to the date filter.
            DateTime l_dtSent = getDate(p_objDocument, "PostedDate");
            if (l_dtSent == DateTime.MinValue)
                l_dtSent = getDate(p_objDocument, "DeliveredDate");
            if (l_dtSent == DateTime.MinValue)
                l_dtSent = createdOf(p_objDocument);
            // When no date is found, the message gets no Date header.
            if (l_dtSent != DateTime.MinValue)
                appendHeader(l_sbMessage, "Date", formatDate(l_dtSent));
            l_sbMessage.Append("MIME-Version: 1.0\r\n");

            //Body: plain text, and HTML with pictures when the rich text holds pictures or links
            string l_strPlain = null;
            string l_strHtml = null;
            List<InlineImage> l_lstImages = new List<InlineImage>();
            // The DXL route runs only when Body is a rich text item; otherwise the item's plain
            // values are used.
            if (p_objDocument.GetFirstItem("Body") is NotesRichTextItem)
                readRichBody(p_objDocument, out l_strPlain, out l_strHtml, l_lstImages);
            // The fallback is used when Body is not rich text or readRichBody produced nothing.
            // The values are joined with CRLF, and $Body is tried when Body is empty.
            if (l_strPlain == null)
            {
                l_strPlain = getText(p_objDocument, "Body", "\r\n");
                if (l_strPlain == "")
                    l_strPlain = getText(p_objDocument, "$Body", "\r\n");
            }

            // A text/plain part is always present; the other parts wrap around it.
            string l_strEntity = textPart("plain", l_strPlain);
            // An HTML alternative is added only when the walk found links or pictures.
            if (l_strHtml != null)
                l_strEntity = multipart("alternative", "", new List<string> { l_strEntity, textPart("html", l_strHtml) });
            // With pictures the nesting becomes related(alternative(plain, html), image parts...);
            // the type parameter names the first part's type.
            if (l_lstImages.Count > 0)
            {
                List<string> l_lstRelated = new List<string> { l_strEntity };
                foreach (InlineImage l_objImage in l_lstImages)
                    l_lstRelated.Add(binaryPart(l_objImage.MediaType, "inline", l_objImage.FileName, l_objImage.ContentId, l_objImage.Data));
                l_strEntity = multipart("related", "; type=\"multipart/alternative\"", l_lstRelated);
            }
            // Attachments wrap everything in multipart/mixed with the body first, e.g.
            // mixed(related(...), file1, file2).
            List<string> l_lstAttachments = readAttachments(p_objDocument);
            if (l_lstAttachments.Count > 0)
            {
                l_lstAttachments.Insert(0, l_strEntity);
                l_strEntity = multipart("mixed", "", l_lstAttachments);
            }
            l_sbMessage.Append(l_strEntity);

            // The folder is created when it is missing; Directory.CreateDirectory also creates any
            // missing parent folders.
            string l_strFolder = m_strTempFolderPath == "" ? Path.GetTempPath() : m_strTempFolderPath;
            if (!Directory.Exists(l_strFolder))
                Directory.CreateDirectory(l_strFolder);
            m_iEmlCount++;
            // The name is the NoteID, then the running counter: note "8F6" written third becomes
            // "8F6_3.eml".
            string l_strPath = Path.Combine(l_strFolder, noteIdOf(p_objDocument) + "_" + m_iEmlCount + ".eml");
            // UTF8Encoding(false) writes no byte order mark, so the file starts directly with the
            // first header.
            File.WriteAllText(l_strPath, l_sbMessage.ToString(), new UTF8Encoding(false));

            m_strEmlPath = l_strPath;
            m_iIsMailRead = 1;
            string l_strConfidential = getText(p_objDocument, "ConfidentialString");
            // Sensitivity is 2 when ConfidentialString equals "Confidential" ignoring case, or
            // exactly "Vertraulich"; any other value gives 0.
            m_iMailSensitivity = l_strConfidential.Equals("Confidential", StringComparison.OrdinalIgnoreCase) || l_strConfidential == "Vertraulich" ? 2 : 0;
        }

        //Every file attachment ($FILE item) as a MIME part
        private List<string> readAttachments(NotesDocument p_objDocument)
        {
            List<string> l_lstParts = new List<string>();
            List<string> l_lstNames = new List<string>();
            // Items comes back from COM as an object; when it is not an array, the mail gets no
            // attachment parts.
            object[] l_objItems = p_objDocument.Items as object[];
            if (l_objItems == null)
                return l_lstParts;
            foreach (object l_objItem in l_objItems)
            {
                NotesItem l_objNotesItem = l_objItem as NotesItem;
                // Only items named $FILE describe file attachments; every other item is passed
                // over.
                if (l_objNotesItem == null || !l_objNotesItem.Name.Equals("$FILE", StringComparison.OrdinalIgnoreCase))
                    continue;
                object[] l_objValues = l_objNotesItem.Values as object[];
                // The first value of a $FILE item is taken as the file name.
                string l_strName = l_objValues != null && l_objValues.Length > 0 ? Convert.ToString(l_objValues[0]) : "";
                // A name already seen is skipped, so one file listed in two $FILE items gives one
                // part.
                if (l_strName == "" || l_lstNames.Contains(l_strName))
                    continue;
                l_lstNames.Add(l_strName);

                NotesEmbeddedObject l_objAttachment = p_objDocument.GetAttachment(l_strName);
                if (l_objAttachment == null)
                    continue;
                // ExtractFile writes to disk, so each attachment goes to a temp file with a GUID
                // in its name, is read back, and is deleted in finally even when reading fails.
                string l_strTempFile = Path.Combine(Path.GetTempPath(), "PrinoVex_" + Guid.NewGuid().ToString("N") + ".att");
                try
                {
                    l_objAttachment.ExtractFile(l_strTempFile);
                    l_lstParts.Add(binaryPart("application/octet-stream", "attachment", l_strName, null, File.ReadAllBytes(l_strTempFile)));
                }
                catch (Exception ex)
                {
                    // A failed attachment is logged and left out; the other attachments and the
                    // mail itself are still written.
                    setError("writeEml()", "attachment " + l_strName + " of note " + noteIdOf(p_objDocument) + " : " + ex.Message);
                }
                finally
                {
                    if (File.Exists(l_strTempFile))
                        File.Delete(l_strTempFile);
                }
            }
            return l_lstParts;
        }

        //The Body rich text through its DXL: paragraphs, doc links and pictures
        private void readRichBody(NotesDocument p_objDocument, out string p_strPlain, out string p_strHtml, List<InlineImage> p_lstImages)
        {
            p_strPlain = null;
            p_strHtml = null;
            try
            {
                // The document's DXL from ReadDXLClass is searched for the rich text of Body. When
                // no session is held, a new one is created for this call.
                XmlElement l_objRichText = ReadDXLClass.FindRichText(ReadDXLClass.ExportDocument(m_objSession ?? new NotesSessionClass(), p_objDocument), "Body");
                // With no Body rich text, both outputs stay null and writeEml falls back to the
                // item's text.
                if (l_objRichText == null)
                    return;
                StringBuilder l_sbPlain = new StringBuilder();
                StringBuilder l_sbHtml = new StringBuilder();
                bool l_bRich = false;
                walkRichText(l_objRichText, false, l_sbPlain, l_sbHtml, p_lstImages, noteIdOf(p_objDocument), ref l_bRich);
                // Each paragraph ends in CRLF, so trailing line breaks are trimmed from the plain
                // text.
                p_strPlain = l_sbPlain.ToString().TrimEnd('\r', '\n');
                // An HTML version is produced only when the walk set l_bRich through a doc link, a
                // URL link or a picture.
                if (l_bRich)
                    p_strHtml = "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head><body>\r\n"
                        + l_sbHtml.ToString() + "</body></html>";
            }
            catch (Exception ex)
            {
                // The image list is cleared so that a walk that stopped halfway adds no orphan
                // image parts. The outputs stay null, and writeEml uses the item's text.
                p_lstImages.Clear();
                setError("writeEml()", "rich text of note " + noteIdOf(p_objDocument) + " : " + ex.Message);
            }
        }

        /// <summary>
        /// This recurses over the DXL tree and appends to both builders at once. p_bInPar is true
        /// inside a par element, and only text there counts.
        /// </summary>
        private void walkRichText(XmlNode p_objNode, bool p_bInPar, StringBuilder p_sbPlain, StringBuilder p_sbHtml,
            List<InlineImage> p_lstImages, string p_strNoteId, ref bool p_bRich)
        {
            foreach (XmlNode l_objChild in p_objNode.ChildNodes)
            {
                // XmlCharacterData covers text, CDATA and whitespace nodes; comments are excluded.
                if (l_objChild is XmlCharacterData && !(l_objChild is XmlComment))
                {
                    //text of a paragraph; line breaks that only indent the DXL are no text
                    if (p_bInPar && !(l_objChild is XmlWhitespace && l_objChild.Value.IndexOfAny(new char[] { '\r', '\n' }) >= 0))
                    {
                        p_sbPlain.Append(l_objChild.Value);
                        p_sbHtml.Append(htmlEncode(l_objChild.Value));
                    }
                    continue;
                }
                XmlElement l_objElement = l_objChild as XmlElement;
                if (l_objElement == null)
                    continue;
                switch (l_objElement.LocalName)
                {
                    // Each paragraph becomes a div in the HTML and a line in the plain text.
                    case "par":
                        p_sbHtml.Append("<div>");
                        // The HTML length before the paragraph's content tells whether the
                        // paragraph added anything.
                        int l_iLength = p_sbHtml.Length;
                        walkRichText(l_objElement, true, p_sbPlain, p_sbHtml, p_lstImages, p_strNoteId, ref p_bRich);
                        // An empty paragraph gets a <br> so that a blank line keeps its height in
                        // the HTML.
                        if (p_sbHtml.Length == l_iLength)
                            p_sbHtml.Append("<br>");
                        p_sbHtml.Append("</div>\r\n");
                        p_sbPlain.Append("\r\n");
                        break;
                    case "break":
                        p_sbPlain.Append("\r\n");
                        p_sbHtml.Append("<br>");
                        break;
                    case "doclink":
                        {
                            // The link text is the element's own text, or its description
                            // attribute when the text is empty.
                            string l_strText = l_objElement.InnerText.Trim();
                            if (l_strText == "")
                                l_strText = l_objElement.GetAttribute("description");
                            string l_strView = l_objElement.GetAttribute("view");
                            string l_strUrl = "notes://" + l_objElement.GetAttribute("server") + "/" + l_objElement.GetAttribute("database")
                                + "/" + (l_strView == "" ? "0" : l_strView) + "/" + l_objElement.GetAttribute("document");
                            p_sbPlain.Append(l_strText + " <" + l_strUrl + ">");
                            p_sbHtml.Append("<a href=\"" + htmlEncode(l_strUrl) + "\">" + htmlEncode(l_strText) + "</a>");
                            p_bRich = true;
                        }
                        break;
                    // A URL link wraps its inner content in an anchor. The plain text gets only
                    // the link text, without the URL.
                    case "urllink":
                        p_sbHtml.Append("<a href=\"" + htmlEncode(l_objElement.GetAttribute("href")) + "\">");
                        walkRichText(l_objElement, p_bInPar, p_sbPlain, p_sbHtml, p_lstImages, p_strNoteId, ref p_bRich);
                        p_sbHtml.Append("</a>");
                        p_bRich = true;
                        break;
                    case "picture":
                        addPicture(l_objElement, p_sbPlain, p_sbHtml, p_lstImages, p_strNoteId, ref p_bRich);
                        break;
                    // Paragraph definitions, attachment references and font tables carry no text;
                    // they are dropped with all their children.
                    case "pardef":
                    case "attachmentref":
                    case "fonttable":
                        break;
                    default:
                        // Any other element, such as a run inside a paragraph, is walked with the
                        // same p_bInPar, so its text is kept.
                        walkRichText(l_objElement, p_bInPar, p_sbPlain, p_sbHtml, p_lstImages, p_strNoteId, ref p_bRich);
                        break;
                }
            }
        }

        private void addPicture(XmlElement p_objPicture, StringBuilder p_sbPlain, StringBuilder p_sbHtml,
            List<InlineImage> p_lstImages, string p_strNoteId, ref bool p_bRich)
        {
            // Only the first child in a supported format is used, and the method returns after it,
            // so one picture always yields at most one image.
            foreach (XmlNode l_objNode in p_objPicture.ChildNodes)
            {
                XmlElement l_objData = l_objNode as XmlElement;
                if (l_objData == null)
                    continue;
                string l_strFormat = l_objData.LocalName;
                if (l_strFormat != "gif" && l_strFormat != "jpeg" && l_strFormat != "png" && l_strFormat != "bmp")
                    continue;
                InlineImage l_objImage = new InlineImage();
                // Base64 that does not decode throws. The exception reaches readRichBody's catch,
                // which drops the whole HTML body and its images.
                l_objImage.Data = Convert.FromBase64String(l_objData.InnerText.Trim());
                // Images are numbered in the order they appear: image1.gif, image2.jpg; the jpeg
                // format gets a .jpg extension.
                l_objImage.FileName = "image" + (p_lstImages.Count + 1) + "." + (l_strFormat == "jpeg" ? "jpg" : l_strFormat);
                l_objImage.MediaType = "image/" + l_strFormat;
                // The Content-ID is the file name, "@", the NoteID, ".", and 8 hex digits of a new
                // GUID, so two images in one message do not share an ID.
                l_objImage.ContentId = l_objImage.FileName + "@" + p_strNoteId + "." + Guid.NewGuid().ToString("N").Substring(0, 8);
                p_lstImages.Add(l_objImage);
                p_sbPlain.Append("[" + l_objImage.FileName + "]");
                p_sbHtml.Append("<img src=\"cid:" + l_objImage.ContentId + "\" alt=\"" + l_objImage.FileName + "\">");
                p_bRich = true;
                return;
            }
        }
        #endregion

        #region MIME helpers
        private static void appendHeader(StringBuilder p_sbMessage, string p_strName, string p_strValue)
        {
            // A null or empty value writes no header line at all.
            if (!string.IsNullOrEmpty(p_strValue))
                p_sbMessage.Append(p_strName + ": " + p_strValue + "\r\n");
        }

        private static string textPart(string p_strSubType, string p_strText)
        {
            // Text parts are always UTF-8 with quoted-printable, so any characters survive in a
            // 7-bit message.
            return "Content-Type: text/" + p_strSubType + "; charset=utf-8\r\n"
                + "Content-Transfer-Encoding: quoted-printable\r\n\r\n"
                + quotedPrintable(p_strText) + "\r\n";
        }

        private static string binaryPart(string p_strMediaType, string p_strDisposition, string p_strFileName, string p_strContentId, byte[] p_bytData)
        {
            StringBuilder l_sbPart = new StringBuilder();
            l_sbPart.Append("Content-Type: " + p_strMediaType + fileNameParameter("name", p_strFileName) + "\r\n");
            l_sbPart.Append("Content-Transfer-Encoding: base64\r\n");
            l_sbPart.Append("Content-Disposition: " + p_strDisposition + fileNameParameter("filename", p_strFileName) + "\r\n");
            // Only inline images pass a Content-ID; attachments pass null and get none.
            if (p_strContentId != null)
                l_sbPart.Append("Content-ID: <" + p_strContentId + ">\r\n");
            l_sbPart.Append("\r\n");
            string l_strBase64 = Convert.ToBase64String(p_bytData);
            // Base64 is cut into lines of at most 76 characters: 200 characters give lines of 76,
            // 76 and 48.
            for (int l_iPos = 0; l_iPos < l_strBase64.Length; l_iPos += 76)
                l_sbPart.Append(l_strBase64.Substring(l_iPos, Math.Min(76, l_strBase64.Length - l_iPos)) + "\r\n");
            return l_sbPart.ToString();
        }

        private static string multipart(string p_strSubType, string p_strParameters, List<string> p_lstParts)
        {
            // The boundary holds "=_" and a new GUID. Base64 has no '_', and in quoted-printable
            // '=' is followed only by hex digits or a line break, so neither kind of body can
            // contain this boundary.
            string l_strBoundary = "----=_PrinoVex_" + Guid.NewGuid().ToString("N");
            StringBuilder l_sbPart = new StringBuilder();
            // p_strParameters is added after the boundary, as with the type parameter that
            // writeEml passes for multipart/related.
            l_sbPart.Append("Content-Type: multipart/" + p_strSubType + "; boundary=\"" + l_strBoundary + "\"" + p_strParameters + "\r\n\r\n");
            foreach (string l_strPart in p_lstParts)
                l_sbPart.Append("--" + l_strBoundary + "\r\n" + l_strPart + "\r\n");
            // The closing delimiter ends with "--" after the last part.
            l_sbPart.Append("--" + l_strBoundary + "--\r\n");
            return l_sbPart.ToString();
        }

        //; name="file.txt" for an ASCII name, ; name*=utf-8''%.. (RFC 2231) otherwise
        private static string fileNameParameter(string p_strParameter, string p_strFileName)
        {
            if (string.IsNullOrEmpty(p_strFileName))
                return "";
            // An ASCII name is quoted with backslash escapes for '\' and '"'.
            if (isPlainAscii(p_strFileName))
                return "; " + p_strParameter + "=\"" + p_strFileName.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            StringBuilder l_sbValue = new StringBuilder();
            // Any other name is written as RFC 2231 percent-encoded UTF-8: "ä.txt" becomes
            // "%C3%A4.txt".
            foreach (byte l_byte in Encoding.UTF8.GetBytes(p_strFileName))
            {
                char l_ch = (char)l_byte;
                if ((l_ch >= 'a' && l_ch <= 'z') || (l_ch >= 'A' && l_ch <= 'Z') || (l_ch >= '0' && l_ch <= '9') || "!#$&+-.^_`|~".IndexOf(l_ch) >= 0)
                    l_sbValue.Append(l_ch);
                else
                    l_sbValue.Append("%" + l_byte.ToString("X2"));
            }
            return "; " + p_strParameter + "*=utf-8''" + l_sbValue;
        }

        //Quoted-printable (RFC 2045) of the UTF-8 text, lines ending in CRLF
        private static string quotedPrintable(string p_strText)
        {
            StringBuilder l_sbResult = new StringBuilder();
            // CRLF and a single CR are both turned into LF before splitting; the lines are joined
            // again with CRLF.
            string[] l_strLines = (p_strText ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int l_iLine = 0; l_iLine < l_strLines.Length; l_iLine++)
            {
                byte[] l_bytLine = Encoding.UTF8.GetBytes(l_strLines[l_iLine]);
                int l_iColumn = 0;
                for (int l_iPos = 0; l_iPos < l_bytLine.Length; l_iPos++)
                {
                    byte l_byte = l_bytLine[l_iPos];
                    bool l_bLast = l_iPos == l_bytLine.Length - 1;
                    string l_strToken;
                    // Printable ASCII except '=' is kept as it is. Space and tab are kept unless
                    // they are the last byte of the line, so "a " becomes "a=20".
                    if ((l_byte >= 33 && l_byte <= 126 && l_byte != (byte)'=') || ((l_byte == (byte)' ' || l_byte == (byte)'\t') && !l_bLast))
                        l_strToken = ((char)l_byte).ToString();
                    else
                        l_strToken = "=" + l_byte.ToString("X2");
                    // A soft break "=\r\n" is inserted before a token that would pass 75
                    // characters, leaving room for the '='; a three-character token such as "=C3"
                    // is never split.
                    if (l_iColumn + l_strToken.Length > 75)
                    {
                        l_sbResult.Append("=\r\n");
                        l_iColumn = 0;
                    }
                    l_sbResult.Append(l_strToken);
                    l_iColumn += l_strToken.Length;
                }
                if (l_iLine < l_strLines.Length - 1)
                    l_sbResult.Append("\r\n");
            }
            return l_sbResult.ToString();
        }

        //The text as it is when plain ASCII, else RFC 2047 encoded words (UTF-8, base64)
        private static string encodeWords(string p_strText)
        {
            if (string.IsNullOrEmpty(p_strText))
                return "";
            // Line breaks become spaces so that the header value stays on one logical line.
            p_strText = p_strText.Replace("\r", " ").Replace("\n", " ");
            if (isPlainAscii(p_strText))
                return p_strText;
            List<string> l_lstWords = new List<string>();
            int l_iStart = 0;
            while (l_iStart < p_strText.Length)
            {
                // The text is cut into chunks of 15 UTF-16 characters. A high surrogate at the cut
                // takes its low surrogate along, so no pair is split across two words.
                int l_iLength = Math.Min(15, p_strText.Length - l_iStart);
                if (char.IsHighSurrogate(p_strText[l_iStart + l_iLength - 1]) && l_iStart + l_iLength < p_strText.Length)
                    l_iLength++;
                l_lstWords.Add("=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(p_strText.Substring(l_iStart, l_iLength))) + "?=");
                l_iStart += l_iLength;
            }
            // The words are folded onto continuation lines; decoders drop the whitespace between
            // adjacent encoded words.
            return string.Join("\r\n ", l_lstWords.ToArray());
        }

        private static bool isPlainAscii(string p_strText)
        {
            foreach (char l_ch in p_strText)
            {
                // Control characters, including tab, also count as non-plain, so they lead to
                // encoding.
                if (l_ch < 32 || l_ch > 126)
                    return false;
            }
            return true;
        }

        private static string htmlEncode(string p_strText)
        {
            // The '&' is replaced first, so the entities added afterwards are not encoded a second
            // time.
            return (p_strText ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        //RFC 822 date in the local time zone: "Fri, 05 Jan 2024 09:00:00 +0100"
        private static string formatDate(DateTime p_dtDate)
        {
            // The offset is the local time zone's offset at that date, so daylight saving time is
            // taken into account.
            TimeSpan l_tsOffset = TimeZoneInfo.Local.GetUtcOffset(p_dtDate);
            string l_strSign = l_tsOffset < TimeSpan.Zero ? "-" : "+";
            // Duration makes the offset positive, so the sign is written only once: an offset of
            // -5:30 gives "-0530".
            l_tsOffset = l_tsOffset.Duration();
            // The invariant culture gives English day and month names whatever the machine's
            // language.
            return p_dtDate.ToString("ddd, dd MMM yyyy HH:mm:ss", CultureInfo.InvariantCulture) + " " + l_strSign
                + l_tsOffset.Hours.ToString("00") + l_tsOffset.Minutes.ToString("00");
        }
        #endregion

        #region Addresses
        //From: the Internet address (INetFrom) with the name of From, else the Notes name
        private string getFrom(NotesDocument p_objDocument)
        {
            string l_strFrom = getText(p_objDocument, "From");
            string l_strInetFrom = getText(p_objDocument, "INetFrom");
            // INetFrom is used when it looks like a single address. The display name is the From
            // name in abbreviated form, unless From is itself an address.
            if (l_strInetFrom.Contains("@") && !l_strInetFrom.Contains(" "))
                return formatAddress(l_strFrom.Contains("@") ? "" : abbreviate(l_strFrom), l_strInetFrom);
            // Otherwise the Notes name in From is turned into an address by formatValue.
            return formatValue(l_strFrom);
        }

        //A recipient list: each Notes name, or the Internet address at the same place of the INet item
        private string getAddresses(NotesDocument p_objDocument, string p_strItem, string p_strInetItem)
        {
            List<string> l_lstNames = getValues(p_objDocument, p_strItem);
            List<string> l_lstInet = getValues(p_objDocument, p_strInetItem);
            List<string> l_lstAddresses = new List<string>();
            // The two lists are paired by position; where the INet list is shorter, the Notes name
            // is used alone.
            for (int l_iIndex = 0; l_iIndex < l_lstNames.Count; l_iIndex++)
            {
                string l_strName = l_lstNames[l_iIndex];
                string l_strInet = l_iIndex < l_lstInet.Count ? l_lstInet[l_iIndex] : "";
                string l_strAddress;
                // The Internet address is used only when it contains '@' and no space, and the
                // Notes name is not already an address.
                if (l_strInet.Contains("@") && !l_strInet.Contains(" ") && !l_strName.Contains("@"))
                    l_strAddress = formatAddress(abbreviate(l_strName), l_strInet);
                else
                    l_strAddress = formatValue(l_strName);
                if (l_strAddress != "")
                    l_lstAddresses.Add(l_strAddress);
            }
            // The addresses are separated by commas and folded onto continuation lines.
            return string.Join(",\r\n ", l_lstAddresses.ToArray());
        }

        //"Name <a@b.c>" or "a@b.c" as given; a Notes name "CN=Bo Holm/O=Acme" as
        //"Bo Holm/Acme" <Bo_Holm/Acme@Acme> (its organisation taken as the Notes domain)
        private static string formatValue(string p_strValue)
        {
            string l_strValue = (p_strValue ?? "").Trim();
            if (l_strValue == "")
                return "";
            // The last '<' and '>' pick the address out of a "Name <address>" form.
            int l_iOpen = l_strValue.LastIndexOf('<');
            int l_iClose = l_strValue.LastIndexOf('>');
            if (l_iOpen >= 0 && l_iClose > l_iOpen)
            {
                string l_strAddress = l_strValue.Substring(l_iOpen + 1, l_iClose - l_iOpen - 1).Trim();
                // The part in brackets counts only when it contains '@' and no space; otherwise
                // the whole value goes on as a Notes name.
                if (l_strAddress.Contains("@") && !l_strAddress.Contains(" "))
                    return formatAddress(unquote(l_strValue.Substring(0, l_iOpen).Trim()), l_strAddress);
            }
            if (l_strValue.Contains("@") && !l_strValue.Contains(" "))
                return l_strValue;

            // For "CN=User One/O=Org": abbreviated to "User One/Org", the domain is the last
            // segment "Org", and the local part is "User_One/Org", giving "User One/Org"
            // <User_One/Org@Org>. A name ending in "@Dom" uses Dom as the domain.
            string l_strNotesName = abbreviate(l_strValue);
            int l_iAt = l_strNotesName.IndexOf('@');
            string l_strDomain = l_iAt >= 0 ? l_strNotesName.Substring(l_iAt + 1).Trim() : "";
            string l_strName = l_iAt >= 0 ? l_strNotesName.Substring(0, l_iAt).Trim() : l_strNotesName;
            if (l_strDomain == "")
            {
                int l_iSlash = l_strName.LastIndexOf('/');
                l_strDomain = l_iSlash >= 0 ? l_strName.Substring(l_iSlash + 1) : "";
            }
            string l_strLocal = addressAtoms(l_strName);
            l_strDomain = addressAtoms(l_strDomain);
            // Without any domain, the local part alone is used as the address.
            return formatAddress(l_strName, l_strDomain == "" ? l_strLocal : l_strLocal + "@" + l_strDomain);
        }

        private static string formatAddress(string p_strDisplayName, string p_strAddress)
        {
            if (string.IsNullOrEmpty(p_strDisplayName))
                return p_strAddress;
            // An ASCII display name is quoted with escapes; a non-ASCII one becomes RFC 2047
            // words.
            string l_strPhrase = isPlainAscii(p_strDisplayName)
                ? "\"" + p_strDisplayName.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""
                : encodeWords(p_strDisplayName);
            return l_strPhrase + " <" + p_strAddress + ">";
        }

        //"Eva \"E\" Ek" -> Eva "E" Ek
        private static string unquote(string p_strPhrase)
        {
            // Only a phrase that is wrapped in double quotes is changed; anything else is returned
            // as it is.
            if (p_strPhrase.Length < 2 || !p_strPhrase.StartsWith("\"") || !p_strPhrase.EndsWith("\""))
                return p_strPhrase;
            StringBuilder l_sbText = new StringBuilder();
            for (int l_iPos = 1; l_iPos < p_strPhrase.Length - 1; l_iPos++)
            {
                // A backslash escapes the next character. A backslash just before the closing
                // quote is kept as it is.
                if (p_strPhrase[l_iPos] == '\\' && l_iPos < p_strPhrase.Length - 2)
                    l_iPos++;
                l_sbText.Append(p_strPhrase[l_iPos]);
            }
            return l_sbText.ToString();
        }

        //Characters allowed in an address (RFC 5322 atext, dots); others become '_'
        private static string addressAtoms(string p_strText)
        {
            StringBuilder l_sbAtoms = new StringBuilder();
            foreach (char l_ch in p_strText)
            {
                // '/' and '=' are atext, so the Notes hierarchy separators stay; spaces and other
                // characters become '_'.
                bool l_bAtext = (l_ch >= 'a' && l_ch <= 'z') || (l_ch >= 'A' && l_ch <= 'Z') || (l_ch >= '0' && l_ch <= '9')
                    || "!#$%&'*+-/=?^_`{|}~.".IndexOf(l_ch) >= 0;
                l_sbAtoms.Append(l_bAtext ? l_ch : '_');
            }
            // Leading and trailing dots are removed; a dot may not start or end a local part.
            return l_sbAtoms.ToString().Trim('.');
        }

        //"CN=Bo Holm/OU=Sales/O=Acme" -> "Bo Holm/Sales/Acme"
        private static string abbreviate(string p_strName)
        {
            string[] l_strParts = (p_strName ?? "").Trim().Split('/');
            for (int l_iIndex = 0; l_iIndex < l_strParts.Length; l_iIndex++)
            {
                int l_iEquals = l_strParts[l_iIndex].IndexOf('=');
                // An '=' at position 1 or 2 marks a component prefix such as CN=, O=, OU= or C=,
                // which is removed: "CN=A/OU=B/O=C" becomes "A/B/C".
                if (l_iEquals > 0 && l_iEquals <= 2)
                    l_strParts[l_iIndex] = l_strParts[l_iIndex].Substring(l_iEquals + 1);
            }
            return string.Join("/", l_strParts);
        }
        #endregion

        #region Item helpers
        private static List<string> getValues(NotesDocument p_objDocument, string p_strItem)
        {
            List<string> l_lstValues = new List<string>();
            // GetItemValue returns an array for an existing item; any other result gives an empty
            // list.
            object[] l_objValues = p_objDocument.GetItemValue(p_strItem) as object[];
            if (l_objValues == null)
                return l_lstValues;
            foreach (object l_objValue in l_objValues)
            {
                // Null and DBNull become empty, values are converted with the invariant culture
                // and trimmed, and empties are dropped, so getAddresses pairs only the non-empty
                // values.
                string l_strValue = l_objValue == null || l_objValue is DBNull ? "" : Convert.ToString(l_objValue, CultureInfo.InvariantCulture).Trim();
                if (l_strValue != "")
                    l_lstValues.Add(l_strValue);
            }
            return l_lstValues;
        }

        private static string getText(NotesDocument p_objDocument, string p_strItem)
        {
            // Values of several-valued items are joined with ", ".
            return getText(p_objDocument, p_strItem, ", ");
        }

        private static string getText(NotesDocument p_objDocument, string p_strItem, string p_strSeparator)
        {
            return string.Join(p_strSeparator, getValues(p_objDocument, p_strItem).ToArray());
        }

        //The first value of a date item; DateTime.MinValue when there is none
        private static DateTime getDate(NotesDocument p_objDocument, string p_strItem)
        {
            object[] l_objValues = p_objDocument.GetItemValue(p_strItem) as object[];
            if (l_objValues == null || l_objValues.Length == 0 || l_objValues[0] == null)
                return DateTime.MinValue;
            // A value that COM returns as DateTime is used directly; a string value is parsed with
            // the invariant culture.
            if (l_objValues[0] is DateTime)
                return (DateTime)l_objValues[0];
            DateTime l_dtValue;
            string l_strValue = Convert.ToString(l_objValues[0], CultureInfo.InvariantCulture);
            if (l_strValue != "" && DateTime.TryParse(l_strValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out l_dtValue))
                return l_dtValue;
            // DateTime.MinValue stands for no date; writeEml and isInDateRange test for it to move
            // on to the next source.
            return DateTime.MinValue;
        }

        private static DateTime createdOf(NotesDocument p_objDocument)
        {
            object l_objCreated = p_objDocument.Created;
            // Anything other than a DateTime gives DateTime.MinValue, the same as a missing date.
            return l_objCreated is DateTime ? (DateTime)l_objCreated : DateTime.MinValue;
        }

        private static string noteIdOf(NotesDocument p_objDocument)
        {
            try
            {
                // Any exception while reading NoteID gives "?", which then appears in error
                // messages and .eml file names.
                return p_objDocument.NoteID;
            }
            catch
            {
                return "?";
            }
        }

        private bool checkDatabase(string p_strMethod)
        {
            if (m_objDatabase != null)
                return true;
            // Records the error under the calling method's name, so callers can return at once.
            setError(p_strMethod, "no database is open (Initialize first)");
            return false;
        }

        private void setError(string p_strMethod, string p_strMessage)
        {
            // Each error overwrites the one before, so ErrorMsg holds only the last failure of a
            // call; the log keeps every one.
            m_strErrorMsg = p_strMessage;
            m_objLogFile.Error("LotusNotesReader class -> " + p_strMethod + " : " + p_strMessage);
        }
        #endregion
    }
}
