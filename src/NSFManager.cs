/*
 * Connects to a Lotus Domino server through the Domino COM classes and moves its mailboxes to PST
 * files or to Exchange. Each constructor builds a mediator that links an NSFClass and an
 * ExchangeClass, which are then used for export. connectToDomino must succeed first, because it
 * creates the two Notes sessions that every later call uses. getMailboxNsf lists the mail
 * databases into the logon control's table, and ReadNsf, ConvertToPST and importNsfToExchange load
 * one mailbox with NSFClass.populateDataTable before they export it. Exceptions are logged through
 * log4net and become false, null or a quiet return.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Domino;
using PrinoVex.Lic;
using log4net;
using PrinoVex.MailMigration;

namespace PrinoVex.MailMigration
{
    class NSFManager
    {
        #region "Declarations"

        NSFClass m_objNSFClass = null;
        ExchangeClass m_objExchClass = null;
        /// <summary>
        /// Shared by m_objNSFClass and m_objExchClass, and the mediator holds a reference back to
        /// each of them.
        /// </summary>
        ConcreateMediator m_objConcMediator = null;
        LogonUserControl m_objLogonUsrCntrl = null;

        public Domino.NotesViewEntryCollection notesViewCollection = null;

        public Domino.NotesSession _lotusNotesServerSession = null;
        public Domino.NotesDatabase _serverDatabase = null;
        /// <summary>
        /// ReadNsf and getMailboxNsf use this session, while ConvertToPST and importNsfToExchange
        /// use _lotusNotesServerSession.
        /// </summary>
        public Domino.NotesSession _lotesNotesSession = null;
        public Domino.NotesDatabase _localDatabase = null;
        public Domino.NotesDbDirectory dir = null;
        public string _lotusCientPassword = null;
        public string _lotusnotesserverName = null;
        public string m_strPstPath = @"D:\PST Output_Export";

        ArrayList arrMailBox = new ArrayList();

        //*************START LOG FILE BLOCK******************//
        public static ILog m_objLogFile = LogManager.GetLogger("NSFManager class \n");
        //*************END LOG FILE BLOCK******************//

        #endregion
        #region "METHODS"

        public NSFManager(LogonUserControl p_objLogonUsCntrl)
        {
            // The mediator is created first so that both classes receive it, and only then is it
            // given references to them, so the links run both ways before any export.
            m_objConcMediator = new ConcreateMediator();
            m_objNSFClass = new NSFClass(m_objConcMediator, p_objLogonUsCntrl);
            m_objExchClass = new ExchangeClass(m_objConcMediator);
            m_objConcMediator.objNSFClass = m_objNSFClass;
            m_objConcMediator.objExchClass = m_objExchClass;
            m_objLogonUsrCntrl = p_objLogonUsCntrl;
            // Loads the log4net settings from the application configuration each time a manager is
            // built.
            log4net.Config.XmlConfigurator.Configure();
        }

        /// <summary>
        /// m_objLogonUsrCntrl stays null here, so getMailboxNsf fails at the first mail database it
        /// tries to add, and logs the error and returns false.
        /// </summary>
        public NSFManager()
        {
            m_objConcMediator = new ConcreateMediator();
            m_objNSFClass = new NSFClass(m_objConcMediator);
            m_objExchClass = new ExchangeClass(m_objConcMediator);
            m_objConcMediator.objNSFClass = m_objNSFClass;
            m_objConcMediator.objExchClass = m_objExchClass;
            log4net.Config.XmlConfigurator.Configure();
        }

        /// <summary>
        /// Returns true only when a directory object comes back for the server. A bad password or
        /// an unreachable server throws, which is logged and returns false.
        /// </summary>
        public bool connectToDomino(string NotesPassword, string strDominoServerName)
        {
            try
            {
                Domino.NotesDbDirectory dir = null;
                // The sessions are created and initialized only once, so later calls reuse them
                // and their password argument has no effect.
                if (this._lotesNotesSession == null)
                {
                    this._lotesNotesSession = new Domino.NotesSessionClass();
                    this._lotusNotesServerSession = new Domino.NotesSessionClass();
                    object obj = Activator.CreateInstance(Type.GetTypeFromProgID("Notes.NotesSession"));

                    this._lotusNotesServerSession.Initialize(NotesPassword);
                    this._lotesNotesSession.Initialize(NotesPassword);
                }
                dir = _lotesNotesSession.GetDbDirectory(strDominoServerName);
                if (dir == null)
                {
                    return false;
                }
                return true;
                
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFManager class -> connectToDomino() : " + ex.Message);
                return false;
            }
        }
        
        /// <summary>
        /// Needs a successful connectToDomino, because otherwise _lotesNotesSession is null, the
        /// call throws, and the method returns false.
        /// </summary>
        public bool getMailboxNsf(string password, string serverName)
        {
            bool blnFlag;
            try
            {
                // DoEvents is called throughout the loop so the form keeps painting while the slow
                // COM enumeration runs.
                Application.DoEvents();
                string nameNSF = null;
                string pathNSF = null;
                int count = 0;
                dir = this._lotesNotesSession.GetDbDirectory(serverName);


                // The public field _localDatabase serves as the loop cursor and is left null when
                // the loop ends.
                _localDatabase = dir.GetFirstDatabase(Domino.DB_TYPES.DATABASE);

                string uname = _localDatabase.Parent.CommonUserName;
                while (_localDatabase != null)
                {
                    // Removes every ".nsf" in the name, case-sensitively, so "jdoe.nsf" becomes
                    // "jdoe" and "JDOE.NSF" stays as it is.
                    nameNSF = _localDatabase.FileName.Replace(".nsf", "");
                    pathNSF = _localDatabase.FilePath;
                    // This substring test is case-sensitive, so "mail\jdoe.nsf" is listed but
                    // "Mail\jdoe.nsf" is not.
                    if (pathNSF.Contains("mail"))
                    {
                        Application.DoEvents();
                        count = count + 1;
                        // Each row holds a running 1-based number, an unticked selection flag and
                        // the mailbox name.
                        m_objLogonUsrCntrl.m_objDominoDataTable.Rows.Add(count, false, nameNSF);
                        Application.DoEvents();
                    }

                    _localDatabase = dir.GetNextDatabase();
                    Application.DoEvents();
                }

                blnFlag = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFManager class -> getMailboxNsf() : " + ex.Message);
                blnFlag = false;
            }
            return blnFlag;
        }
        /// <summary>
        /// Reads one mailbox into a new NSFClass that is not linked to the mediator. It selects all
        /// four item kinds, applies no date, sent or deleted filters, and passes true where the
        /// export paths pass false. Returns null on error.
        /// </summary>
        public NSFClass ReadNsf(string mailbox, string password, string serverName)
        {
            try
            {
                bool blnFlag = true;
                NSFClass objNsfClassTemp = new NSFClass();
                objNsfClassTemp.NSFName = mailbox;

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
                objNsfClassTemp.populateDataTable(this._lotesNotesSession, mailbox, password, serverName, objFilterOptions, blnFlag);
                return objNsfClassTemp;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFManager class -> ReadNsf() : " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Reuses the shared m_objNSFClass, so each call replaces the previous mailbox's name and
        /// data.
        /// </summary>
        public void ConvertToPST(string mailbox, string password, string serverName, string p_strPstPath, StatusReport p_objStatusReport, ExportFilterOptions p_objFilterOptions)
        {
            try
            {
                bool blnFlag = false;
                m_objNSFClass.NSFName = mailbox;
              
                m_objNSFClass.populateDataTable(_lotusNotesServerSession, mailbox, password, serverName, p_objFilterOptions, blnFlag);
               // The export runs only if populateDataTable opened the server database, and
               // otherwise the call ends quietly.
               if (m_objNSFClass._serverDatabase != null)
                {
                    m_objNSFClass.exportToPst(p_strPstPath, p_objStatusReport);
                }
                
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFManager class -> ConvertToPST() : " + ex.Message);
            }
        }

        public void createMailboxUser(ExchangeInfoClass p_objExchInfo, string p_strMailboxName)
        {
            try
            {
                m_objNSFClass.createMailboxUsers(p_objExchInfo, p_strMailboxName);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFManager class -> createMailboxUser() : " + ex.Message);
            }
        }

        public void importNsfToExchange(StatusReport p_objStatusReport, string p_strDominoServerName, string p_strExchDomainName, string p_strDominoMailboxName, string p_strDominoPwd, string p_strExchServerName, ExportFilterOptions p_objFilterOptions)
        {
            try
            {
                bool blnFlag = false;                
                m_objNSFClass.NSFName = p_strDominoMailboxName;
                // The mailbox is loaded the same way as in ConvertToPST, and then sent to Exchange
                // instead of to a PST file.
                m_objNSFClass.populateDataTable(_lotusNotesServerSession, p_strDominoMailboxName, p_strDominoPwd, p_strDominoServerName, p_objFilterOptions, blnFlag);
                if (m_objNSFClass._serverDatabase != null)
                {
                    m_objNSFClass.exportToExchange(p_strExchServerName, p_strExchDomainName, p_objStatusReport);
                }
                
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFManager class -> importNsfToExchange() : " + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the other methods this call has no try/catch, so any exception from Send reaches
        /// the caller.
        /// </summary>
        public void sendTestMessageToNSFClass(string p_strMsg, StatusReport p_objStatusReport)
        {
            m_objExchClass.Send(p_strMsg, p_objStatusReport);
        }
        #endregion "METHODS"
    }
}
