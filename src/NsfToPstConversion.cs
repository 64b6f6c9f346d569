/*
 * Converts one Notes database into Outlook PST content. The Domino API is used for database
 * access, Redemption for PST writing, and an internal Notes reader for exporting mail as EML
 * files. convertNsfToPst is the entry point: it opens the database and either reuses the caller's
 * RDO session and PST store or creates new ones. It then fills each category the
 * ExportFilterOptions selects, saves the store, reports progress through StatusReport, and writes
 * a per-folder count CSV. ReadView and AddEMLtoPST handle mail. Each view's items are exported one
 * at a time to an EML file, imported into m_objDestFolder, and the temporary file is deleted. The
 * static busy counter is decremented as each conversion ends, and doneEvent is signalled when it
 * reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Domino;
using System.IO;
using System.Net.NetworkInformation;
using Redemption;
using System.Data;
using PrinoVex.Gadgets;
using System.Windows.Forms;
using System.Diagnostics;
using NSFPropertyReader;
using System.Configuration;
using log4net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// This class will write the Notes Mail , Contacts or Tasks from the NSF to the PST
    /// It uses the Redemption Dll to write the Mails , Contacts and Tasks
    /// Write the Calender Entry and Journals in the Microsoft CDO PST
    /// </summary>
    partial class NsfToPstConversion
    {
        #region Class data

        //strings
        private string m_strEmailID;
        /// <summary>
        /// Working folder named after the NSF under the application startup folder. It is created
        /// before any category is read and deleted recursively once the PST has been saved.
        /// </summary>
        public string m_strAttachmentPath;
        private string m_strNSFName;
        private string m_strDestFoldPath;
        private bool m_bIsDemoVer = false;
        private int m_InlineImgCnt = 0;
        /// <summary>
        /// Index of the non-standard folder currently being read. ReadDocumentCPP copies it from
        /// the reader before calling ReadView, which passes it to ReadOtherFolderView, so it must
        /// be set before that call.
        /// </summary>
        private int m_OtherFolderIndex;
        private bool m_inlineImages;
        private bool m_inetHeader;
        private bool m_allDoc;
        private string m_StrPstName = "";
        private string m_StrPstPath = "";
        private bool m_IsUnicode = true;
        /// <summary>
        /// Assigned a fixed value at the start of every convertNsfToPst call, before any folder is
        /// written.
        /// </summary>
        long m_PstMaxSize;

        /// <summary>
        /// Reader created only when inline images are requested. It is initialised on the source
        /// NSF in convertNsfToPst and its connection is closed after every category has been read.
        /// </summary>
        PrinoVexInternalLib.LotusNotesReader m_notesReader = null;
        private string m_ConfigContactCNValue = null;
        public ExportFilterOptions m_ExportFilter = null;

        //To log
        public static ILog m_objLogFile = LogManager.GetLogger(typeof(NsfToPstConversion));
        /// <summary>
        /// Static, so one value is shared by every conversion instance in the process.
        /// </summary>
        public static int m_siAttachCnt = 0;

        //streawriter
        private StreamWriter m_objCsvWriter = null;
        private string m_strNsfFolderPath = null;
        private string m_strEnableMigrationLog = null;

        //array list
        ArrayList m_objListOfAppt = null;
        /// <summary>
        /// Created fresh only when tasks are selected; stays null otherwise.
        /// </summary>
        ArrayList m_objListOfToDoUNID = null;

        //Data tabel holding data
        private System.Data.DataTable MailTable = null;
        private System.Data.DataTable ToDoTable = null;
        private System.Data.DataTable CalendarTable = null;
        private System.Data.DataTable ContactTable = null;
        private System.Data.DataTable GroupTable = null;

        //Notes DataBase
        private Domino.NotesDatabase _serverDatabase = null;

        //NOtes Session
        private Domino.NotesSession m_lotesNotesSession = null;

        //Notes Document
        public Domino.NotesDocument _DocInbox = null;
        public Domino.NotesDocument _DocSent = null;
        public Domino.NotesDocument _DocDrafts = null;
        public Domino.NotesDocument _DocTrash = null;
        public Domino.NotesDocument _DocJunk = null;

        //Notes View
        public Domino.NotesView _InboxView = null;
        public Domino.NotesView _SentView = null;
        public Domino.NotesView _DraftsView = null;
        public Domino.NotesView _TrashView = null;
        public Domino.NotesView _JunkMailsView = null;

        //Notes View Tasks
        public Domino.NotesView _ToDoView = null;

        //Notes Document Tasks
        public Domino.NotesDocument _DocToDo = null;

        //Notes View Appointments
        public Domino.NotesView _CalendarView = null;

        //Notes Document Appointments
        public Domino.NotesDocument _DocCalendar = null;

        //Notes View Contacts
        public Domino.NotesView _ContactsView = null;

        //Notes Document Contacts
        public Domino.NotesDocument _ContactsDoc = null;

        //Notes View Journals
        public Domino.NotesView _JournalView = null;

        //Notes Document Journals
        public Domino.NotesDocument _JournalDoc = null;

        //Notes Document Folder
        public Domino.NotesDocument _FolderDoc = null;

        //Notes Document and Notes Views For Encrypted mails
        public Domino.NotesDocument _EDocInbox = null;
        public Domino.NotesDocument _EDocSent = null;
        public Domino.NotesView _EInboxView = null;
        public Domino.NotesView _ESentView = null;

        public Domino.NotesView _GroupView = null;
        public Domino.NotesDocument _GroupDoc = null;

        //Array List
        private ArrayList m_arrExcludedFolders;


        //for the count
        private int m_iMailCnt = 0;
        private int m_iCalenderCnt = 0;
        private int m_iContactCnt = 0;
        private int m_iTasksCnt = 0;
        private int m_iJournalCnt = 0;
        private int m_iOtherCalender = 0;
        private int m_iOtherTask = 0;
        private int m_iOtherJournal = 0;
        private int m_iOtherContact = 0;
        private int m_iEncryptedCalendar = 0;

        private BulkNSFClass m_objNSFClass = null;
        private StatusReport m_objStatusReport = null;

        //For PST
        private Redemption.RDOSession m_objRDOSession = null;
        /// <summary>
        /// Either the store handed in by the caller or one created by createNewPST. It is saved
        /// once at the end of convertNsfToPst.
        /// </summary>
        private Redemption.RDOPstStore m_objDestPstStore = null;
        private Redemption.RDOFolder m_objDestFolder = null;
        private Redemption.RDOFolder m_objParentFolder = null;
        private Redemption.RDOFolder m_objCurrFolder = null;

        //for encryption
        public Domino.NotesDatabase _EncryptionDatabase = null;
        public Domino.NotesSession _EncryptionNotesSession = null;

        NSFPropertyReader.NSFUtil m_objNSFUtil = new NSFUtil();

        //Datatable
        DataTable FolderListDataTable = new DataTable();

        /// <summary>
        /// True only when convertNsfToPst is called with index 1; false for every other index.
        /// </summary>
        bool m_isFirst = true;

        /// <summary>
        /// Static count of conversions still running, shared by all instances. Each convertNsfToPst
        /// call decrements it once in its finally block.
        /// </summary>
        private static int m_siNumBusy;
        /// <summary>
        /// Signalled by whichever call brings m_siNumBusy to zero, so a thread waiting on it
        /// resumes only after every counted conversion has ended.
        /// </summary>
        private static System.Threading.ManualResetEvent doneEvent;
        #endregion


        #region Constructor & Conversion function
        /// <summary>
        /// Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public NsfToPstConversion(ExportFilterOptions ExportFilter, bool p_bIsDemoVer)
        {
            m_ExportFilter = ExportFilter;
            m_bIsDemoVer = p_bIsDemoVer;
            try
            {
                // Every instance adds its own handler, so one unhandled exception is logged once
                // per instance constructed. The empty catch keeps construction going if
                // subscription fails.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(WorkerThreadHandler);
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WorkerThreadHandler(object sender, UnhandledExceptionEventArgs args)
        {
            // Thread aborts are not logged. When ExceptionObject is not an Exception, the cast
            // yields null.
            if (!(args.ExceptionObject is System.Threading.ThreadAbortException))
            {
                Exception e = args.ExceptionObject as Exception;
                m_objLogFile.Error("WorkerThreadHandler " + e.Message);
                m_objLogFile.Error("WorkerThreadHandler " + e.StackTrace);
            }
        }

        /// <summary>
        /// This function will insert all mails, contacts & tasks from that NSF
        /// </summary>
        /// <param name="p_strSourceNsfPath"> source NSF path</param>
        /// <param name="p_strPathToSave"> path to save PST</param>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void convertNsfToPst(ref Redemption.RDOSession rdoSession, ref Redemption.RDOPstStore rdoMailStore, Domino.NotesSession _lotesNotesSession, string p_strSourceNsfPath, string p_strPathToSave, StatusReport p_objStatusReport, bool p_bIsUnicode, string p_strPSTPath, int PstCount, bool inlineImg, int index, bool allDoc, bool p_inetHeader)
        {
            long lRemainder = 0;
            long l_liElapsedTime = 0;
            Stopwatch l_swL = new Stopwatch();
            try
            {   
                m_strDestFoldPath = p_strPathToSave;
                m_inlineImages = inlineImg;
                m_allDoc = allDoc;
                // Set before anything else so that checkMergePSTFileSize sees the same limit for
                // every NSF.
                m_PstMaxSize = 20480;

                m_inetHeader = p_inetHeader;

                if (_lotesNotesSession == null)
                {
                    m_objLogFile.Error("[NsfToPstConversion Class] -> The Server Session is null.");
                    return;
                }

                // Only the first conversion in a batch (index 1) is flagged as first.
                if (index == 1)
                    m_isFirst = true;
                else
                    m_isFirst = false;

                m_lotesNotesSession = _lotesNotesSession;


                _serverDatabase = m_lotesNotesSession.GetDatabase("", p_strSourceNsfPath, false);

                if (_serverDatabase == null)
                {
                    m_objLogFile.Error("[NsfToPstConversion Class] -> The Server Database object is null.");
                    return;
                }


                m_strNSFName = Path.GetFileNameWithoutExtension(p_strSourceNsfPath);
                MessageClass.strFileName = m_strNSFName;
                m_strAttachmentPath = Path.Combine(Application.StartupPath, m_strNSFName);
                l_swL.Start();
                m_objStatusReport = p_objStatusReport;

                #region PST
                // A session passed in means an earlier call already created the PST, so it is
                // reused and items from this NSF go into the same store.
                if (rdoSession != null)
                {
                    m_objRDOSession = rdoSession;
                    m_objDestPstStore = rdoMailStore;
                }
                else
                {
                    // Creating RDOSession
                    m_objRDOSession = new RDOSession();
                    // Creating RDOPSTStore
                    createNewPST(p_strPSTPath, m_strNSFName, p_bIsUnicode, PstCount);

                    // Hands the newly created session and store back through the ref parameters,
                    // so the caller can pass them into the next conversion.
                    rdoSession = m_objRDOSession;
                    rdoMailStore = m_objDestPstStore;
                }
                #endregion
                
                // The "EnableMigrationLog" setting is compared case-insensitively, so "yes" or
                // "Yes" also turns on the migration CSV log in the output folder.
                m_strEnableMigrationLog = ConfigurationManager.AppSettings["EnableMigrationLog"].ToString();

                if (m_strEnableMigrationLog.ToUpper() == "YES")
                    createMigrationLogFile(p_strPathToSave);

                // The attachment working folder must exist before any getter extracts attachments
                // into it.
                if(!Directory.Exists(m_strAttachmentPath))
                {
                    Directory.CreateDirectory(m_strAttachmentPath);
                }


                Application.DoEvents();
                // Each status counter for this NSF is reset to "0" on the UI thread through
                // Invoke, before any item is counted.
                m_objStatusReport.Invoke(new UpdateMailDelegate(this.updateMailsStatus), "0", m_strNSFName);
                m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), "0", m_strNSFName);
                m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), "0", m_strNSFName);
                m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), "0", m_strNSFName);
                m_objStatusReport.Invoke(new UpdateJournalDelegate(updateJournalStatus), "0", m_strNSFName);
                Application.DoEvents();

                // Columns of the per-folder report. Rows are added while folders are written and
                // saved as NSF-name_Report.csv in the finally block.
                FolderListDataTable.Columns.Add("Folder Path", typeof(string));
                FolderListDataTable.Columns.Add("NSF Count", typeof(string));
                FolderListDataTable.Columns.Add("PST Count", typeof(string));

               
                Application.DoEvents();

                
                // The inline-image reader gets its own working folder and an "Attachments"
                // subfolder. A failure here is logged and the conversion continues without the
                // reader.
                if (m_inlineImages)
                {
                    try
                    {
                        m_notesReader = new PrinoVexInternalLib.LotusNotesReaderClass();
                        m_objLogFile.Info("Before Initialize");
                        m_notesReader.Initialize(null, p_strSourceNsfPath, null);
                        m_objLogFile.Info("End Initialize");

                        string tmpName = Path.GetFileNameWithoutExtension(p_strSourceNsfPath);
                        MessageClass.strFileName = tmpName;
                        string nsfWorkFolder = Path.Combine(Application.StartupPath, tmpName);
                        if (!Directory.Exists(nsfWorkFolder))
                            Directory.CreateDirectory(nsfWorkFolder);

                        m_notesReader.TempFolderPath = nsfWorkFolder;
                        string attachmentFolder = Path.Combine(nsfWorkFolder, "Attachments");
                        if (!Directory.Exists(attachmentFolder))
                            Directory.CreateDirectory(attachmentFolder);

                        // The reader reports problems through ErrorMsg rather than exceptions, so
                        // the message is checked after each call.
                        if (m_notesReader.ErrorMsg != null && m_notesReader.ErrorMsg != "")
                            m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + m_notesReader.ErrorMsg);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("NsfToPstConversion class -> convertNsfToPst()[m_inlineImages] : " + ex.Message);
                    }
                }


                // ContactCNValue is read only when mail is exported, just before the mail table is
                // built.
                if ((m_ExportFilter.MailSelected))
                {
                    m_ConfigContactCNValue = ConfigurationManager.AppSettings["ContactCNValue"].ToString();
                    getMailTable(m_strAttachmentPath);
                }

                if ((m_ExportFilter.ContactSelected))
                {

                    // Categories are filled in a fixed order: mail table, contacts and groups,
                    // calendar, tasks, journals, and finally the remaining mail folders.
                    m_strNsfFolderPath = "Contacts";
                    getContactTable();
                    getGroupTable(_serverDatabase);
                }

                if ((m_ExportFilter.CalendarSelected))
                {
                    m_strNsfFolderPath = "Calendars";
                    m_objListOfAppt = new ArrayList();
                    getCalenderTable(m_strAttachmentPath);

                    getScheduleCalender();
                    
                }

                if ((m_ExportFilter.ToDoSelected))
                {
                    m_strNsfFolderPath = "ToDo";
                    m_objListOfToDoUNID = new ArrayList();

                    getToDoTable(m_strAttachmentPath);

                }

                if ((m_ExportFilter.JournalSelected))
                {
                    m_strNsfFolderPath = "Journals";
                    getJournalTable(m_strAttachmentPath);
                }

                // The list is never empty when getOtherFolderTable runs. It holds either the
                // upper-cased names from the filter or the single sentinel "arrayempty".
                if (m_ExportFilter.MailSelected)
                {
                    m_arrExcludedFolders = new ArrayList();
                    if (m_ExportFilter.ExcludeFoldersSelected)
                    {
                        m_arrExcludedFolders = getExcludedFolders(m_ExportFilter.ExcludeFolders);
                    }
                    else
                    {
                        // Sentinel entry used when no folders are excluded.
                        m_arrExcludedFolders.Add("arrayempty");
                    }
                    getOtherFolderTable(m_strAttachmentPath, m_arrExcludedFolders, allDoc);
                }

                // The shared reader is closed only after every category has been read, because the
                // getters above may still use it.
                if (m_inlineImages)
                {
                    m_notesReader.CloseDBConnection();

                }

                // Drops the tables and exclusion list only after all reading is done, since
                // getOtherFolderTable still needs the exclusion list.
                ReleaseAllResources();
                l_swL.Stop();
                lRemainder = l_swL.ElapsedMilliseconds;
                // Integer division truncates to whole seconds; for example, 2500 ms is reported as
                // 2.
                l_liElapsedTime = lRemainder / 1000;
                try
                {
                    // A failed save is logged but does not stop the status update or the cleanup
                    // of the working folder.
                    m_objDestPstStore.Save();
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("NsfToPstConversion class -> convertNsfToPst()[Unable to Remove PST from Outlook] : " + ex.Message);
                }

                Application.DoEvents();
                // Removes this NSF's row from the status display and passes the elapsed seconds to
                // it.
                m_objStatusReport.Invoke(new RemoveRowDelegate(this.removeRowStatus), m_strNSFName, p_strSourceNsfPath, l_liElapsedTime);
                Application.DoEvents();


                // Deletes extracted attachments and temporary files together with their
                // subfolders. A failure here is only logged.
                if (m_strAttachmentPath != null)
                {
                    try
                    {
                        if (Directory.Exists(m_strAttachmentPath))
                        {
                            Directory.Delete(m_strAttachmentPath,true);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("NsfToPstConversion class -> convertNsfToPst()[Delete Attachment Folder] :: " + ex.Message);
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Error("NsfToPstConversion class : convertNsfToPst() : " + e.Message);
                m_objLogFile.Error("Stack Strace :: " + e.StackTrace);
            }
            finally
            {
                // The finally block runs on success, on early returns and after logged exceptions.
                // The CSV report is written and the busy counter decremented in every case.
                if (m_objCsvWriter != null)
                    m_objCsvWriter.Close();

                // This method will generate CSV report for folder count and corresponding PST count
                Util.CreateCSVFile(FolderListDataTable, p_strPathToSave + "\\" + m_strNSFName + "_Report.csv", false);

                // The shared counter is decremented atomically because several conversions may
                // finish on different threads.
                GC.Collect();
                if (System.Threading.Interlocked.Decrement(ref m_siNumBusy) == 0)
                {
                    doneEvent.Set();
                }
            }
        }
        #endregion


        #region Read Document functions
        /// <summary>
        /// This method will iterate through all inbox sent and other documents
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        private void ReadDocumentCPP(string p_strSourceNsfPath, bool p_AllDocc)
        {
            // strViewname is the destination folder name in the PST; viewName is the Notes view
            // that is read.
            string strViewname = "";
            string viewName = "";
            string strFolderName = "";
            try
            {
                // This method uses a local reader rather than m_notesReader, and closes it before
                // returning.
                PrinoVexInternalLib.LotusNotesReader notesReader = new PrinoVexInternalLib.LotusNotesReaderClass();

                m_objLogFile.Info("Before Initialize");
                notesReader.Initialize(null,p_strSourceNsfPath,null);
                m_objLogFile.Info("End Initialize");
                string tmpName = Path.GetFileNameWithoutExtension(p_strSourceNsfPath);
                MessageClass.strFileName = tmpName;
                string nsfWorkFolder = Path.Combine(Application.StartupPath, tmpName);
                if (!Directory.Exists(nsfWorkFolder))
                    Directory.CreateDirectory(nsfWorkFolder);
                
                
                notesReader.TempFolderPath = nsfWorkFolder;
                string attachmentFolder = Path.Combine(nsfWorkFolder, "Attachments");
                if (!Directory.Exists(attachmentFolder))
                    Directory.CreateDirectory(attachmentFolder);


                
                if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                    m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + notesReader.ErrorMsg);

                // Each standard folder name can be overridden by an appSettings key with the same
                // default name. A missing or empty setting falls back to that default.
                strFolderName = System.Configuration.ConfigurationManager.AppSettings["Inbox"];
                if (!string.IsNullOrEmpty(strFolderName))
                    strViewname = strFolderName;
                else
                    strViewname = "Inbox";
                // Standard folders are read in a fixed order: Inbox, Sent, Drafts, Trash, Junk,
                // then the optional ($All) view.
                viewName = "($Inbox)";

                ReadView(strViewname, viewName, notesReader);

                strFolderName = "";
                strFolderName = System.Configuration.ConfigurationManager.AppSettings["Sent Items"];
                if (!string.IsNullOrEmpty(strFolderName))
                    strViewname = strFolderName;
                else
                    strViewname = "Sent Items";
                viewName = "($Sent)";
                ReadView(strViewname, viewName, notesReader);

                strFolderName = "";
                strFolderName = System.Configuration.ConfigurationManager.AppSettings["Drafts"];
                if (!string.IsNullOrEmpty(strFolderName))
                    strViewname = strFolderName;
                else
                    strViewname = "Drafts";
                viewName = "($Drafts)";
                ReadView(strViewname, viewName, notesReader);

                strFolderName = "";
                strFolderName = System.Configuration.ConfigurationManager.AppSettings["Deleted Items"];
                if (!string.IsNullOrEmpty(strFolderName))
                    strViewname = strFolderName;
                else
                    strViewname = "Deleted Items";
                viewName = "($Trash)";
                ReadView(strViewname, viewName, notesReader);

                strFolderName = "";
                strFolderName = System.Configuration.ConfigurationManager.AppSettings["Junk E-mail"];
                if (!string.IsNullOrEmpty(strFolderName))
                    strViewname = strFolderName;
                else
                    strViewname = "Junk E-mail";
                viewName = "($JunkMail)";
                ReadView(strViewname, viewName, notesReader);
                m_objLogFile.Info("Before All Doc");
                // The ($All) view is read only when every document is requested, into a PST folder
                // named "All".
                if (p_AllDocc)
                {
                    viewName = "($All)";
                    strViewname = "All";
                    ReadView(strViewname, viewName, notesReader);
                }
                m_objLogFile.Info("After All Doc");

                // Folder enumeration continues until the reader sets isEOFolder to 1. A folder
                // with an empty name is skipped but still advances the loop.
                notesReader.InitialiseOtherFolder();

                while (notesReader.isEOFolder != 1)
                {
                    
                    notesReader.ReadOtherFolder();
                    // Must be stored before ReadView, which reads this field to open the matching
                    // folder view.
                    m_OtherFolderIndex = notesReader.otherFolderIndex;

                    viewName = notesReader.OtherFolderName;
                    if (viewName != "")
                    {
                        strViewname = notesReader.OtherFolderName;
                        ReadView(strViewname, viewName, notesReader);
                    }
                    
                    if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                        m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + notesReader.ErrorMsg);
                }

                if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                    m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + notesReader.ErrorMsg);

                // ErrorMsg is checked again after closing because CloseDBConnection can also set
                // it.
                notesReader.CloseDBConnection();

                if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                    m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + notesReader.ErrorMsg);

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP() " + ex.Message + ex.StackTrace );
            }
        }

        /// <summary>
        /// This method will write all the mails in the View to the PST
        /// </summary>
        /// <param name="viewName"> view name from which you want to write the mails to the PST </param>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        private string ReadView(string folderName, string viewName, PrinoVexInternalLib.LotusNotesReader notesReader)
        {
            int iIsRead;
            
            int iSensitivity = 0;

            int isItemCount = 0;

            string strEmlPath = "";

            try
            {
                // The date filter is handed to the reader as the flag 1 or 0. The From and To
                // bounds are set only when the flag is 1.
                if (m_ExportFilter.EmailDateFilter)
                    notesReader.IsDTFiltersApplied = 1;
                else
                    notesReader.IsDTFiltersApplied = 0;

                if (notesReader.IsDTFiltersApplied.ToString() == "1")
                {
                    try
                    {
                        
                        // One day is added before taking the date part, so the upper bound is
                        // midnight at the start of the day after To. Every mail received on the To
                        // day therefore falls inside the range.
                        DateTime dtTo = m_ExportFilter.Email_ReceivedOn_To.AddDays(1);
                        
                        DateTime dtFrom = m_ExportFilter.Email_ReceivedOn_From.Date;
                        DateTime crntDate = dtTo.Date;

                        // Declare the format I wish the BSTR values to be parsed in...
                        string parsingFormat;


                        // Set dateformat OR use i.e. myDateTime.GetDateTimeFormats()[5]
                        parsingFormat = "MM/dd/yyyy HH:mm:ss";


                        // Now parse the DateTime values with the custom DateTime format (don't forget to declare the IntPtr)


                        IntPtr pBstrFrom = Marshal.StringToBSTR(dtFrom.ToString(parsingFormat));
                        // In this custom format, "/" is replaced by the current culture's date
                        // separator, so the text passed to the reader follows the machine's
                        // regional settings.
                        IntPtr pBstrTo = Marshal.StringToBSTR(crntDate.ToString(parsingFormat));

                        // The values are round-tripped through BSTRs and freed right away. The
                        // reader receives ordinary managed strings.
                        notesReader.BSTRDTFrom = Marshal.PtrToStringBSTR(pBstrFrom);
                        notesReader.BSTRDTTo = Marshal.PtrToStringBSTR(pBstrTo);

                        // Clear the BSTRs
                        Marshal.FreeBSTR(pBstrFrom);
                        Marshal.FreeBSTR(pBstrTo);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("NsfToPstConversion->ReadView::");
                        m_objLogFile.Error("Exception in date time interval processing::.");
                        m_objLogFile.Error(ex.StackTrace + ex.Message);
                    }
                }
                // The destination folder for this view is prepared before the view is opened.
                // AddEMLtoPST writes every item into m_objDestFolder.
                createMailTypeFolders(0, folderName, folderName);

                // View names are compared case-insensitively. The five standard views and ($All)
                // go through ReadView; any other name is opened as a user folder using
                // m_OtherFolderIndex.
                if (viewName.ToUpper() == "($Inbox)".ToUpper() || viewName.ToUpper() == "($Sent)".ToUpper() || viewName.ToUpper() == "($Drafts)".ToUpper() || viewName.ToUpper() == "($Trash)".ToUpper() || viewName.ToUpper() == "($JunkMail)".ToUpper() || viewName.ToUpper() == "($All)".ToUpper())
                    notesReader.ReadView(viewName);
                else
                    notesReader.ReadOtherFolderView(viewName, (short)m_OtherFolderIndex);

                notesReader.LDAPCheck = 0;
                

                // One document is processed per pass until the reader sets isEOView to 1.
                while (notesReader.isEOView != 1)
                {
                    // The PST size check runs before each item is read, so a limit reached partway
                    // through a view is handled before the next item is written.
                    checkMergePSTFileSize(0, folderName, folderName, Redemption.rdoDefaultFolders.olFolderInbox, false, 0);

                    if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                        m_objLogFile.Error("NsfToPstConversion class -> ReadView()-> " + notesReader.ErrorMsg);
                    iSensitivity = 0;
                    notesReader.Read();
                    strEmlPath = notesReader.EmlPath;
                    // An empty EML path means the reader produced no file for this document, so it
                    // is skipped without counting.
                    if (!string.IsNullOrEmpty(strEmlPath))
                    {
                        iIsRead = notesReader.isMailRead;
                        iSensitivity = notesReader.MailSensitivity;
                        isItemCount = AddEMLtoPST(strEmlPath, iIsRead, iSensitivity, isItemCount);
                    }
                    if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                        m_objLogFile.Error("NsfToPstConversion class  -> ReadView()-> " + notesReader.ErrorMsg);
                }
                if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                    m_objLogFile.Error("NsfToPstConversion class -> ReadView()-> " + notesReader.ErrorMsg);
                    
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> ReadView() " + ex.Message + ex.StackTrace);
            }
            // Returns the EML path of the last document read, which is empty if the view had no
            // items or the last one produced no file.
            return strEmlPath;
        }


        [MethodImpl(MethodImplOptions.NoInlining)] 
        private int AddEMLtoPST(string emlPath, int mailRead, int isSensitive, int p_iItemCount)
        {
            try
            {
                RDOMail _MailDoc;
                RDOItems items;

                m_objLogFile.Info("EML Path::" + emlPath);
                
                // The new item takes the destination folder's default item type and is filled from
                // the EML file.
                items = this.m_objDestFolder.Items;
                _MailDoc = items.Add(this.m_objDestFolder.DefaultItemType);
                
                try
                {
                    // check if the file exists before pro-seeding
                    if (File.Exists(emlPath))
                    {
                        
                        // Sent is set before Import and Save so the item is stored as a received
                        // or sent message rather than an unsent draft.
                        _MailDoc.Sent = true;
                        
                        _MailDoc.Import(emlPath, (int)Redemption.rdoSaveAsType.olRFC822);
                        m_objLogFile.Info("After import");
                        // Only the value 1 marks the item as read; any other value leaves it
                        // unread.
                        if (mailRead == 1)
                            _MailDoc.UnRead = false;
                        else
                            _MailDoc.UnRead = true;

                        _MailDoc.Sensitivity = isSensitive;
                        

                        // Counters and the status display are updated only after Save succeeds. A
                        // failed import leaves p_iItemCount unchanged.
                        _MailDoc.Save();

                        RDOFolder2 folderName = (RDOFolder2)this.m_objDestFolder;

                        m_objLogFile.Info("View Name::" + folderName.FolderPath + Environment.NewLine);
                        m_iMailCnt++;
                        p_iItemCount++;
                        updateMailsStatus("1", MessageClass.strFileName);
                        // The temporary EML file is deleted only after a successful save, so a
                        // file whose import failed remains in the working folder.
                        File.Delete(emlPath);
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("unable to save the mail in PST-Destination Folder.");
                    m_objLogFile.Error(ex.StackTrace + ex.Message);
                    if (emlPath != null)
                        m_objLogFile.Error("EMLPath" + emlPath);
                }

            }
            catch (Exception exc)
            {
                m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP() " + exc.Message + exc.StackTrace );
            }
            return p_iItemCount;

        }

       
        [MethodImpl(MethodImplOptions.NoInlining)] 
        private string checkforLDAPAddress(string EmailAddresses)
        {
            string EmailAddress = "";
            try
            {
                // Each semicolon-separated entry is handled separately. Entries without "CN=" are
                // copied through unchanged, and the result is rejoined with ';'.
                string[] arrEmailAddresses = EmailAddresses.Split(';');

                for (int j = 0; j < arrEmailAddresses.Length; j++)
                {
                    if (arrEmailAddresses[j].Contains("CN="))
                    {
                        int indexCN = arrEmailAddresses[j].IndexOf("CN=");
                        int indexOU = arrEmailAddresses[j].IndexOf("/OU=");

                        // The common name lies between "CN=" and "/OU=". For "CN=First Last/OU=X",
                        // indexCN is 0 and indexOU is 13, so Substring(3, 10) gives "First Last",
                        // which becomes "First.Last" plus the fixed suffix.
                        string val = arrEmailAddresses[j].Substring(indexCN + 3, indexOU - indexCN - 3);

                        if (val != null && val != "")
                        {
                            // Spaces become dots to form the local part of the address. An empty
                            // common name, as in "CN=/OU=", keeps the original entry instead.
                            val = val.Replace(" ", ".");
                            val += "@company.example";

                            EmailAddress = EmailAddress + val + ';';
                        }
                        else
                            EmailAddress = EmailAddress + arrEmailAddresses[j] + ';';
                    }
                    else
                    {
                        EmailAddress = EmailAddress + arrEmailAddresses[j] + ';';
                    }
                }

                // Removes the separator added after the last entry.
                EmailAddress = EmailAddress.TrimEnd(';');


            }
            catch (Exception ex)
            {
                // An entry containing "CN=" but no "/OU=" gives a negative Substring length, which
                // throws here. The whole input is then returned unchanged.
                m_objLogFile.Error("NsfToPstConversion class -> checkforLDAPAddress() " + ex.Message + ex.StackTrace);
                return EmailAddresses;
            }

            return EmailAddress;
        }

        #endregion
  

        /// <summary>
        /// This method splits the comma separated list of excluded folders
        /// </summary>
        /// <returns> ArrayList containing all the excluded folders </returns>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        private ArrayList getExcludedFolders(string FolderNames)
        {
            ArrayList arrExcludedFolders = new ArrayList();
            string[] arrFolderNames = null;
            string FolderName = null;

            // Names are trimmed and upper-cased for case-insensitive matching; for example, "
            // Archive, Old " becomes "ARCHIVE" and "OLD". An empty input yields one empty entry.
            arrFolderNames = FolderNames.Split(',');
            for (int i = 0; i < arrFolderNames.Length; i++)
            {
                FolderName = arrFolderNames[i].Trim().ToUpper();
                arrExcludedFolders.Add(FolderName);
            }

            return arrExcludedFolders;
        }

        #region Dispose method
        /// <summary>
        /// Release the references
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        private void ReleaseAllResources()
        {
            // Only references are dropped here. The stores, sessions and Notes objects are not
            // touched, and the final GC.Collect in convertNsfToPst can then reclaim the tables.
            if (MailTable != null)
                MailTable = null;
            if (ToDoTable != null)
                ToDoTable = null;
            if (CalendarTable != null)
                CalendarTable = null;
            if (ContactTable != null)
                ContactTable = null;
            if (GroupTable != null)
                GroupTable = null;

            if (m_arrExcludedFolders != null)
                m_arrExcludedFolders = null;
        }
        #endregion Dispose method
    }
}
