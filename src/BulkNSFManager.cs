using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using System.IO;
using System.Diagnostics;
using Redemption;
using System.Collections;
using Domino;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Concrete Controller class of MVC.
    /// this class is used to drive all Mods/Tasks with
    /// the help of Models.
    /// </summary>
    class BulkNSFManager
    {
        #region VAriable and Data Member declaration
        private BulkNSFClass m_objNSFClass;
        private BulkExportToPST m_objBulkExportToPST;
        private NsfToPstConversion m_objNsfToPstConversion;
        
        public Domino.NotesViewEntryCollection notesViewCollection;
        public Domino.NotesSession _lotusNotesServerSession;
        public Domino.NotesDatabase _serverDatabase;
        public Domino.NotesSession _lotesNotesSession;
        public Domino.NotesDatabase _localDatabase;
        public Domino.NotesDbDirectory dir;
        public string _lotusCientPassword;
        public string _lotusnotesserverName;
        #endregion
        public static ILog m_objLogFile = log4net.LogManager.GetLogger("BulkNSFManager class");  //Log File
        private System.Collections.ArrayList arrMailBox;
        #region  Constructor
        public BulkNSFManager()
        {
            m_objNSFClass = null;
            m_objBulkExportToPST = null;
            m_objNsfToPstConversion = null;
            notesViewCollection = null;
            _lotusNotesServerSession = null;
            _serverDatabase = null;
            _lotesNotesSession = null;
            _localDatabase = null;
            dir = null;
            _lotusCientPassword = null;
            _lotusnotesserverName = null;
            arrMailBox = new System.Collections.ArrayList();
        }
        public BulkNSFManager(BulkMigrationUsrCntrl p_objBulkMigUsrCntrl)
        {
            m_objNSFClass = null;
            m_objBulkExportToPST = null;
            m_objNsfToPstConversion = null;
            notesViewCollection = null;
            _lotusNotesServerSession = null;
            _serverDatabase = null;
            _lotesNotesSession = null;
            _localDatabase = null;
            dir = null;
            _lotusCientPassword = null;
            _lotusnotesserverName = null;
            arrMailBox = new System.Collections.ArrayList();
        }

        #endregion
        #region method "readNsf" of BulkNSFManager class
        //-----------------------------------------------------------------
        // Method Name : ReadNsf() 
        // Argument    : file path as string in parameter.
        // Return Type : BulkNSFClass
        // Creation Date : 02Jul2007 
        // Description : This function will read the NSF file from the given path
        //-----------------------------------------------------------------
        public BulkNSFClass ReadNsf(string p_strNsfPath)
        {
            // Any failure here, including a failed Notes initialisation or a bad path, is logged
            // and turns into a null return, so callers must check for null.
            try
            {                
                // These defaults match AssignVaueToFilter: all four item kinds on, deleted and
                // sent mail off, and no date filters.
                ExportFilterOptions objFilterOptions = new ExportFilterOptions();
                objFilterOptions.CalendarSelected = true;
                objFilterOptions.ContactSelected = true;
                objFilterOptions.MailSelected = true;
                objFilterOptions.ToDoSelected = true;
                objFilterOptions.Email_DeletedItems = false;
                objFilterOptions.Email_SentItems = false;
                objFilterOptions.EmailDateFilter = false;
                objFilterOptions.CalendarDateFilter = false;
                objFilterOptions.ToDoDateFilter = false;
                m_objNSFClass = new BulkNSFClass(objFilterOptions);
 
                m_objBulkExportToPST = new BulkExportToPST();
                
               
                // This always replaces any existing session. ConvertToPST and
                // convertToExchangeServer then reuse it, so a later nsfPassword has no effect
                // after this has run.
                _lotesNotesSession = new NotesSessionClass();
                // The session is started with a null password, unlike the conversion methods,
                // which pass nsfPassword.
                _lotesNotesSession.Initialize(null); 
                
                 // The table is filled through the session just created, so this step must come
                 // after Initialize.
                 m_objNSFClass.PopulateDataTable(_lotesNotesSession, p_strNsfPath);
                return m_objNSFClass;
                
            }
            catch (Exception readNsfExc)
            {
                m_objLogFile.Error("BulkNSFManager class : ReadNsf() :  On " + readNsfExc.StackTrace + readNsfExc.Message);
                return null;
            }
        }
        #endregion /// readNsf of BulkNSFManager class
        
        
        #region method "AssignValueToFilter" of BulkNSFManager class
        //-----------------------------------------------------------------
        // Method Name : AssignVaueToFilter() 
        // Argument    : file path as string in parameter.
        // Return Type : none
        // Creation Date : 02Jul2007 
        // Description : This function will Assign default Values to ExportFilterOptions.
        //-----------------------------------------------------------------
        public void AssignVaueToFilter(object p_objFilterOptions)
        {
            // When the argument is null or not an ExportFilterOptions, the exception is logged and
            // no option is changed.
            try
            {
                ExportFilterOptions objFilterOptions = (ExportFilterOptions)p_objFilterOptions;
                objFilterOptions.MailSelected = true;
                objFilterOptions.CalendarSelected = true;
                objFilterOptions.ContactSelected = true;
                objFilterOptions.ToDoSelected = true;
                objFilterOptions.Email_DeletedItems = false;
                objFilterOptions.Email_SentItems = false;
                objFilterOptions.EmailDateFilter = false;
                objFilterOptions.CalendarDateFilter = false;
                objFilterOptions.ToDoDateFilter = false;

            }
            catch (Exception excep)
            {
                m_objLogFile.Error("BulkNSFManager class -> AssignVaueToFilter() :  On " + excep.StackTrace + excep.Message);

            }
        }
        #endregion ///////////////////// AssignVaueToFilter() of BulkNSFManager Class   ////////////////////////
        #region method "ConvertToPST" of BulkNSFManager class
        //-----------------------------------------------------------------
        // Method Name : ConvertToPST() 
        // Argument    : 
        //     p_strSourceNsfPath: string of the file path of source NSF file
        //     nsfPassword       : Login password
        //     p_strSavePstPath  : Path at which store the PST file 
        //     p_bIsUnicode      : To know ANSI or Unicode
        //     p_strLotusNotesVer: version of the LOTUS Notes
        //    p_objExportFilter  : ExportFilterOptions  
        //     p_objStatusReport : StatusReport
        //     p_strPSTPath      : PST path name 
        //     PstCount          : number of PST generated
        //     p_bIsDemoVer      : to know demo or actual version
        // Return Type : none.
        // Creation Date : 02Jul2007 
        // Description : method to convert from NSF to PST file
        //-----------------------------------------------------------------
        public void ConvertToPST(ref RDOSession rdoSession, ref RDOPstStore rdoMailStore, string p_strSourceNsfPath,
            string nsfPassword, string p_strSavePstPath, ExportFilterOptions p_objExportFilter, StatusReport p_objStatusReport
            , string p_strLotusNotesVer, bool p_bIsUnicode, string p_strPSTPath, int PstCount, bool p_bIsDemoVer, 
            bool inlineImg,int index,bool allDoc,bool p_inetHeader)
        {
            // Exceptions are logged and not rethrown, so the caller cannot tell a failed
            // conversion from a successful one.
            try
            {
                // The session is created only once per manager, and nsfPassword is used only by
                // the first call that creates it. Later calls with another password reuse the
                // first session.
                if (_lotesNotesSession == null)
                {
                    _lotesNotesSession = new NotesSessionClass();
                    _lotesNotesSession.Initialize(nsfPassword);
                }
                // A new converter is built on every call, so filter and demo settings from an
                // earlier call never carry over.
                m_objNsfToPstConversion = new NsfToPstConversion(p_objExportFilter, p_bIsDemoVer);
                // The session and store are passed by ref, so any replacement made by the
                // converter reaches this method's caller.
                m_objNsfToPstConversion.convertNsfToPst(ref rdoSession,ref rdoMailStore,
                   _lotesNotesSession, p_strSourceNsfPath, p_strSavePstPath
                   , p_objStatusReport, p_bIsUnicode, p_strPSTPath, PstCount, inlineImg,
                   index,allDoc,p_inetHeader);
            }

            catch (Exception convertToPSTException)
            {
                m_objLogFile.Error("BulkNSFManager class -> ConvertToPST() :  Stack Strace : " + convertToPSTException.StackTrace + " Exception : " + convertToPSTException.Message);
            }

        }


        #endregion convertToPST


        #region method "createUserInExchangeServer" of BulkNSFManager class

        //-----------------------------------------------------------------
        // Method Name : createUserInExchangeServer() 
        // Argument    : 
        //             p_objExchInfo      : Exchange server information
        //             p_strMailboxName   : Mailbox Name to be created
        // Return Type : none
        // Creation Date : 02Jul2007 
        // Description : Method to create user in exchange server     
        //-----------------------------------------------------------------
        public void createUserInExchangeServer(ExchangeInfoClass p_objExchInfo,string p_strMailboxName)
        {
            try
            {
                // A new CreateMailbox is used on every call, so the connection and credential
                // fields are never shared between mailboxes.
                CreateMailbox updatActDir = new CreateMailbox();
                updatActDir.createActiveDirUser(p_objExchInfo, p_strMailboxName);
            }
            catch (Exception createNewUserException)
            {
                m_objLogFile.Error("BulkNSFManager class  -> createUserInExchangeServer() : " + createNewUserException.Message);
            }
        }

        #endregion createUserInExchangeServer


        #region method "convertToExchangeServer" of BulkNSFManager class

        //-----------------------------------------------------------------
        // Method Name : convertToExchangeServer() 
        // Argument    : 
        //          nsfPassword         : nsf Password
        //          p_objExportFilter : ExportFilterOptions
        //          p_objStatusReport : StatusReport
        //          p_strExchDomainName :Active Directory Domain Name
        //          p_strExchServerName : Exchange Server Name
        //          p_strMailboxName    : Mail boxname to
        //          p_strSourceNsfPath  : Source NSF File Path
        //          p_strLotusNotesVer  : verison of the user
        // Return Type : none
        // Creation Date : 02Jul2007 
        // Description : Method to convert from NSF to Exchange server
        //-----------------------------------------------------------------

        public void convertToExchangeServer( string p_strSourceNsfPath,
            string nsfPassword, ExportFilterOptions p_objExportFilter, StatusReport p_objStatusReport
            , string p_strExchDomainName, string p_strExchServerName,
            string p_strMailboxName, string p_strLotusNotesVer , string p_ExchUsrName , string p_ExchPwd)
        {
            // Failures are logged only, as in ConvertToPST. The caller gets no signal that the
            // mailbox was not filled.
            try
            {
                // This is the same lazy session rule as ConvertToPST. The password only matters
                // when no session exists yet.
                if (_lotesNotesSession == null)
                {
                    _lotesNotesSession = new NotesSessionClass();
                    _lotesNotesSession.Initialize(nsfPassword);
                }
                // The converter is local to this call, so nothing from an earlier conversion is
                // kept on the manager.
                NsfToExchangeConversion m_objNsfToExchangeConversionClass = new NsfToExchangeConversion(p_objExportFilter);
                m_objNsfToExchangeConversionClass.convertNsfToExchange(
                     _lotesNotesSession,p_strSourceNsfPath, p_strExchServerName, p_strExchDomainName,
                     p_strMailboxName, p_objStatusReport,  p_ExchUsrName , p_ExchPwd);
                
            }

            catch (Exception convertException)
            {
                m_objLogFile.Error("BulkNSFManager class -> convertToExchangeServer() :  Stack Trace: " + convertException.StackTrace + " Exception : " + convertException.Message);
            }
        }

        #endregion ConvertToExchangeServer

    }
}
