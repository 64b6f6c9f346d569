using System ;
using System.IO ;
using System.Diagnostics ;
using System.Runtime.InteropServices ;
using System.Collections ;
using System.Windows.Forms;
using log4net;
namespace PrinoVex.MailMigration
{
    internal class ExchangeClass :MigrationType
    {
        NSFClass m_objNSFClass = null;
        ExportToPST m_objExportPst = null;
        ExportToExchangeMailBox m_objExportToExchange=null;
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("NSFClass \n");
        /// <summary>
        /// The Constructor of the Exchange class in which the DominoExchangeMediator constructer is called.
        /// </summary>
        /// <param name="mediator">DominoExchangeMediator object</param>
        public ExchangeClass(DominoExchangeMediator mediator):base(mediator)
        {
            // Reads the log4net configuration from the application config each time an instance is
            // built.
            log4net.Config.XmlConfigurator.Configure();
        }
        /// <summary>
        /// Calls DominoExchangeMediator exportToPstFile function to write the data to pst file.
        /// </summary>
        /// <param name="message">message which has to be written into pst file.</param>
        public void Send(string message, StatusReport p_objStatusReport)
        {
            // Passes this instance to the mediator so the mediator can call back into it while
            // writing the PST file.
            m_objMediator.exportToPstFile(message, this, p_objStatusReport);
        }
        /// <summary>
        /// The function is called to set the NSFClass object of the class.
        /// </summary>
        /// <param name="p_objNSFClass">NSFClass object which contains the data of the NSF file.</param>
        public void Notify(string strMsgSend, NSFClass p_objNSFClass)
        {
            try
            {
                m_objNSFClass = p_objNSFClass;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Notify" + ex.Message);
            }
        }


        /// <summary>
        /// The function is called to export all the mails present in the NSFClass object to a single pst file .
        /// </summary>
        /// <param name="p_objNSFClass">NSFClass object which contains the data of the NSF file.</param>
        ///<param name="p_strPstPath">the path of the pst file in which the mails should be exported</param>
        public void importNSFToPST(NSFClass p_objNSFClass, string p_strPstPath, StatusReport p_objStatusReport)
        {
            try
            {
                m_objNSFClass = p_objNSFClass;
                // A new exporter is created on every call. Errors are only logged, so the caller
                // is never told the export failed.
                m_objExportPst = new ExportToPST();
                m_objExportPst.exportToPSTFile(p_strPstPath, m_objNSFClass,p_objStatusReport);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExchangeClass -> importNSFToPST() : " + ex.Message);
            }
        }

        /// <summary>
        /// The function is called to create the user and mail enabling him in the active directory
        /// </summary>
        /// <param name="p_objExchInfo">ExchangeInfoClass object containing the various information</param>
        /// <param name="p_strMailBoxName"> Name of the mail box</param>
        public void createUserMailbox(ExchangeInfoClass p_objExchInfo, string p_strMailBoxName)
        {
            try
            {
                // The Active Directory user is created by a fresh exporter, and any failure is
                // logged instead of thrown.
                m_objExportToExchange = new ExportToExchangeMailBox();
                m_objExportToExchange.createActiveDirUser(p_objExchInfo, p_strMailBoxName);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExchangeClass -> createUserMailbox() : " + ex.Message);
            }
        }
        /// <summary>
        /// The fucntion is  called to export all the mails in the NSFClass object into the exchange server.
        /// </summary>
        /// <param name="p_objNSFClass">NSFClass object which contains the info of the NSF Files.</param>
        /// <param name="p_strExchServerName">the name of the exchange server to which the export has to take place.</param>
        /// <param name="p_strDomainName">the name of the exchange domain to which the export has to take place.</param>
        public void importNSFToExchange(NSFClass p_objNSFClass, string p_strExchServerName,
         string p_strDomainName,StatusReport p_objStatusReport)
        {
            try
            {
                m_objNSFClass = p_objNSFClass;
                // Each import uses its own exporter, and exceptions end up in the log and not with
                // the caller.
                m_objExportToExchange = new ExportToExchangeMailBox();
                m_objExportToExchange.importNSFToMailbox(p_objNSFClass, p_strExchServerName, p_strDomainName, p_objStatusReport);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExchangeClass -> importNSFToExchange() : " + ex.Message);
            }
        }
    }

    /// <summary>
    /// Strips Notes encryption from a mail database so its documents can be read during migration.
    /// </summary>
    class RemoveEncryption
    {
        public Domino.NotesDatabase _EncryptionDatabase;
        public Domino.NotesSession _EncryptionNotesSession;
        public Domino.NotesView _EInboxView, _ESentView;
        public Domino.NotesDocument _EDocInbox, _EDocSent, _EFolderDoc;
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("RemoveEncryption class");

        public RemoveEncryption()
        {
            _EncryptionDatabase = null;
            _EInboxView = null;
            _ESentView = null;
            _EDocInbox = null;
            _EDocSent = null;
            _EFolderDoc = null;

        }

        /// <summary>
        /// Removes encryption from documents in the Inbox, the Sent view and every user folder of
        /// the given NSF. Failures are logged and not thrown, so the first error stops the pass
        /// while documents already saved stay decrypted.
        /// </summary>
        public void removeEncryption(string nsfPath, string nsfPassword)
        {
            try
            {
                // The session has to be assigned by the caller before each call, since it is
                // cleared again at the end of a run.
                if (_EncryptionNotesSession == null)
                {
                    m_objLogFile.Error("The Server object is null for the RemoveEncryption copy in the Application path. File Name : " + nsfPath);
                    return;
                }

                // An empty server name opens the database locally by file path, and false means it
                // is not created if missing.
                _EncryptionDatabase = _EncryptionNotesSession.GetDatabase("", nsfPath, false);
                if (_EncryptionDatabase == null)
                {
                    m_objLogFile.Error("The Server Database object is null for the RemoveEncryption copy in the Application path. File Name : " + nsfPath);
                    return;
                }

                _EInboxView = _EncryptionDatabase.GetView("($Inbox)");
                if (_EInboxView != null)
                {
                    _EDocInbox = _EInboxView.GetFirstDocument();

                    while (_EDocInbox != null)
                    {
                        // Encrypted documents lose their seal items, secret keys and Encrypt
                        // field, and are saved again without encryption. Documents that are not
                        // encrypted are left untouched.
                        if (_EDocInbox.IsEncrypted)
                        {
                            _EDocInbox.RemoveItem("$Seal");
                            _EDocInbox.RemoveItem("$SealData");
                            _EDocInbox.RemoveItem("SecretEncryptionKeys");
                            _EDocInbox.RemoveItem("Encrypt");

                            // Save(true, false, false) forces the save even if the document
                            // changed elsewhere, creates no response document and leaves read
                            // marks as they are.
                            _EDocInbox.Save(true, false, false);
                        }
                        _EDocInbox = _EInboxView.GetNextDocument(_EDocInbox);
                    }
                }

                _ESentView = _EncryptionDatabase.GetView("($Sent)");
                if (_ESentView != null)
                {
                    _EDocSent = _ESentView.GetFirstDocument();

                    while (_EDocSent != null)
                    {
                        if (_EDocSent.IsEncrypted)
                        {
                            _EDocSent.RemoveItem("$Seal");
                            _EDocSent.RemoveItem("$SealData");
                            _EDocSent.RemoveItem("SecretEncryptionKeys");
                            _EDocSent.RemoveItem("Encrypt");

                            _EDocSent.Save(true, false, false);
                        }
                        _EDocSent = _ESentView.GetNextDocument(_EDocSent);
                    }
                }

                // Views comes back from the COM interface as an object array and each entry is
                // cast to NotesView.
                object[] w_objViews = _EncryptionDatabase.Views as object[];
                foreach (object w_objView in w_objViews)
                {
                    Domino.NotesView w_objFolderView = w_objView as Domino.NotesView;
                    // Only user folders are walked: view names containing "$" or starting with "("
                    // are skipped, which keeps out the hidden system views. The Inbox and Sent
                    // views are handled separately above.
                    if (w_objFolderView != null && w_objFolderView.IsFolder
                        && !w_objFolderView.Name.Contains("$") && !w_objFolderView.Name.StartsWith("("))
                    {
                        _EFolderDoc = w_objFolderView.GetFirstDocument();

                        while (_EFolderDoc != null)
                        {
                            if (_EFolderDoc.IsEncrypted)
                            {
                                _EFolderDoc.RemoveItem("$Seal");
                                _EFolderDoc.RemoveItem("$SealData");
                                _EFolderDoc.RemoveItem("SecretEncryptionKeys");
                                _EFolderDoc.RemoveItem("Encrypt");

                                _EFolderDoc.Save(true, false, false);
                            }

                            // The current document is kept until the next one is fetched, because
                            // GetNextDocument takes it as the position to move on from; releasing
                            // it first would leave nothing to step from.
                            Domino.NotesDocument w_objPreviousDoc = _EFolderDoc;
                            _EFolderDoc = w_objFolderView.GetNextDocument(_EFolderDoc);
                            if (_EFolderDoc == null)
                                break;
                            Marshal.ReleaseComObject(w_objPreviousDoc);
                        }
                    }
                }

                if (_EDocInbox != null)
                {
                    Marshal.ReleaseComObject(_EDocInbox);
                }

                if (_EDocSent != null)
                {
                    Marshal.ReleaseComObject(_EDocSent);
                }

                if (_EFolderDoc != null)
                {
                    Marshal.ReleaseComObject(_EFolderDoc);
                }
                _EDocSent = null;
                _EDocInbox = null;
                _EFolderDoc = null;

                if (_EInboxView != null)
                {
                    Marshal.ReleaseComObject(_EInboxView);
                }
                if (_ESentView != null)
                {
                    Marshal.ReleaseComObject(_ESentView);
                }
                _ESentView = null;
                _EInboxView = null;
                _EncryptionDatabase = null;
                // Clearing the session and database means a later call logs an error and returns
                // until a new session is assigned.
                _EncryptionNotesSession = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" NSF Name :: " + nsfPath);
                m_objLogFile.Error("RemoveEncryption class -> removeEncryption()  :" + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }


    }

    internal class ExchangeThreadData
    {
        public string strMailboxName;
        public int ThreadIndex;
        /// <summary>
        /// The constructor of the exchange thread class which  stores the thread details of the class.
        /// </summary>
        /// <param name="p_strMailboxName">Name of the mailbox</param>
        public ExchangeThreadData(string p_strMailboxName)
        {
            // A new thread entry always starts at index 0, whatever the mailbox.
            ThreadIndex = 0;
            strMailboxName = p_strMailboxName;
        }
    }

}
