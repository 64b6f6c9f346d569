/*
 * Turns the mail views of a Notes database into rows and journal items through other members of
 * this partial class, and can strip encryption items from an NSF file. getMailTable handles up to
 * five system views in a fixed order: Inbox, Sent Items, Drafts, Deleted Items and Junk E-mail.
 * For each view it first adds a folder entry through createMailTypeFolders. It then collects note
 * IDs while walking the view, and reopens each document by ID from _serverDatabase before handing
 * it to addMailTableData. addJournalTableData reads one journal document's fields into plain
 * values for createJournalItem. RemoveEncryption opens its own session and works on separate
 * fields from the mail path. Every method logs failures to m_objLogFile instead of rethrowing
 * them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Domino;
using Interop.PrinoVexInternalLib;
using PrinoVex.Utility;

using log4net;

namespace PrinoVex.MailMigration
{
	partial class NsfToExchangeConversion
	{
        ///<summary>
        /// Creats journal data.
        ///</summary> 
        ///<param name='docJournal'> Notes Docuement </param>
        private void addJournalTableData(NotesDocument docJournal)
        {
            // Each item is read by casting the GetItemValue result to object[] and taking element
            // 0. An empty array, a cast failure or any other exception lands in the catch, which
            // logs the NSF name and stack trace. In that case the document produces no journal
            // item, and the caller is not told.
            try
            {
                string strForm = ((object[])docJournal.GetItemValue("Form"))[0] as string;
                string strSubject = ((object[])docJournal.GetItemValue("Subject"))[0] as string;
                // The 'as string' conversions yield null instead of throwing when the first value
                // is not a string, so Subject or Body can reach createJournalItem as null.
                string strBody = ((object[])docJournal.GetItemValue("Body"))[0] as string;
                // A new DateTime equals DateTime.MinValue. So a DBNull item, which skips the block
                // below, leaves the same value as the explicit MinValue branches inside it.
                DateTime dtDate = new DateTime();
                DateTime dtStartDate = new DateTime();
                // The item is fetched again for every test. When the first value is not DBNull and
                // its text is not empty, it is unboxed as DateTime. A value of any other type
                // throws InvalidCastException here, which abandons the whole document.
                if (!((object[])docJournal.GetItemValue("DiaryDate"))[0].Equals(DBNull.Value))
                {
                    if (!(string.IsNullOrEmpty(((object[])docJournal.GetItemValue("DiaryDate"))[0].ToString())))
                    {
                        dtDate = (DateTime)((object[])docJournal.GetItemValue("DiaryDate"))[0];
                    }
                    else if (((object[])docJournal.GetItemValue("DiaryDate"))[0].ToString() == null)
                    {
                        // Both fallback branches assign DateTime.MinValue, so an empty-text value
                        // ends the same way a DBNull value does.
                        dtDate = DateTime.MinValue;
                    }
                    else
                    {
                        dtDate = DateTime.MinValue;
                    }
                }
                // TimeCreated goes through the same three cases and becomes the start date, which
                // is passed to createJournalItem before the DiaryDate value.
                if (!(((object[])docJournal.GetItemValue("TimeCreated"))[0].Equals(DBNull.Value)))
                {
                    if (!(string.IsNullOrEmpty(((object[])docJournal.GetItemValue("TimeCreated"))[0].ToString())))
                    {
                        dtStartDate = (DateTime)((object[])docJournal.GetItemValue("TimeCreated"))[0];
                    }
                    else if (((object[])docJournal.GetItemValue("TimeCreated"))[0].ToString() == null)
                    {
                        // As with DiaryDate, either fallback leaves the start date at
                        // DateTime.MinValue.
                        dtStartDate = DateTime.MinValue;
                    }
                    else
                    {
                        dtStartDate = DateTime.MinValue;
                    }
                }
                // These three locals let the category list be built as one comma-separated string,
                // because createJournalItem takes categories as a single string.
                string strCategories = null;
                string Cat = null;
                string strCategory = null;
                // Cat holds the first category, or "" when the Categories array is empty. It
                // becomes null only when the first element exists but is not a string, which
                // selects the else branch below.
                Cat = (((object[])docJournal.GetItemValue("Categories")).Length > 0) ? ((object[])docJournal.GetItemValue("Categories"))[0] as string : "";
                if (Cat != null)
                {
                    // Appends each non-empty string category followed by a comma. For example,
                    // {"Work", "", "Home"} builds "Work,Home,", skipping the empty entry, before
                    // the last comma is trimmed.
                    for (int iCategory = 0; (iCategory < ((object[])docJournal.GetItemValue("Categories")).Length); iCategory++)
                    {
                        strCategory = ((object[])docJournal.GetItemValue("Categories"))[iCategory] as string;
                        if (((strCategory != null) && (strCategory != "")))
                        {
                            strCategories = (strCategories + (strCategory + ","));
                        }
                    }
                    // The trim removes exactly one trailing character, turning "Work,Home," into
                    // "Work,Home". If no category had text, strCategories is still null and is set
                    // to "" instead.
                    if (((strCategories != null) 
                                && (strCategories != "")))
                    {
                        strCategories = strCategories.Remove((strCategories.Length - 1));
                    }
                    else
                    {
                        strCategories = "";
                    }
                }
                else
                {
                    // Reached only when the first Categories element is not a string. The same 'as
                    // string' conversion then gives null, so createJournalItem receives null
                    // rather than "".
                    strCategories = ((object[])docJournal.GetItemValue("Categories"))[0] as string;
                }
                // All values have been extracted by now, so the only remaining COM use of
                // docJournal is its release in the finally block.
                createJournalItem(strSubject, strBody, dtStartDate, dtDate, strCategories);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> addJournalTableData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            finally
            {
                if (docJournal != null)
                {
                    // The finally block releases the COM wrapper whether or not extraction
                    // succeeded, so callers must not use the document after this call. Nulling the
                    // parameter only clears this method's local copy.
                    Marshal.ReleaseComObject(docJournal);
                }
                docJournal = null;
            }
        }

        ///<summary>
        /// Removes the Encryption applied on NSF file
        ///</summary> 
        ///<param name='nsfPath'> File Path </param>
        ///<param name='nsfPassword'> Password to open the Encrypted nsf </param>
        public void RemoveEncryption(string nsfPath,string nsfPassword)
        {
            // Uses its own session, database, view and document fields, all prefixed _E, rather
            // than _serverDatabase. This lets it run against a file path independently of the mail
            // export.
            try
            {


                _EncryptionNotesSession = (NotesSession)new NotesSessionClass();
                // The password initializes the new session. A wrong password or a missing Notes
                // client throws here and is reported by the catch below.
                _EncryptionNotesSession.Initialize(nsfPassword);

                // An empty server name makes GetDatabase open nsfPath as a local database.
                _EncryptionDatabase = _EncryptionNotesSession.GetDatabase("", nsfPath, false);
            
               // If the Inbox view does not exist, the method returns at once. The Sent view is
               // then never visited, so its documents keep their encryption.
               _EInboxView = _EncryptionDatabase.GetView("($Inbox)");
                if (_EInboxView == null)
                {
                    return;
                }
                // Documents are visited in view order, and the same view is used to step to the
                // next one after each possible save.
                _EDocInbox = _EInboxView.GetFirstDocument();
                while (_EDocInbox != null)
                {
                    // Only documents reporting IsEncrypted are changed. The four sealing and
                    // encryption items are removed, then the document is saved with its first
                    // argument set to force the write.
                    if (_EDocInbox.IsEncrypted)
                    {
                        _EDocInbox.RemoveItem("$Seal");
                        _EDocInbox.RemoveItem("$SealData");
                        _EDocInbox.RemoveItem("SecretEncryptionKeys");
                        _EDocInbox.RemoveItem("Encrypt");
                        _EDocInbox.Save(true, false,false);
                    }

                    // The view advances from the document just saved. Unlike the mail loops in
                    // getMailTable, no earlier document is released while walking here.
                    _EDocInbox = _EInboxView.GetNextDocument((NotesDocument)_EDocInbox);
                }

                _ESentView = _EncryptionDatabase.GetView("($Sent)");
                if (_ESentView == null)
                {
                    // A database without a Sent view also ends the method early, though the Inbox
                    // changes have already been saved.
                    return;
                }
                _EDocSent = _ESentView.GetFirstDocument();
                while (_EDocSent != null)
                {
                    // This applies the same four-item removal and forced save as the Inbox loop,
                    // to the Sent view.
                    if (_EDocSent.IsEncrypted)
                    {
                        _EDocSent.RemoveItem("$Seal");
                        _EDocSent.RemoveItem("$SealData");
                        _EDocSent.RemoveItem("SecretEncryptionKeys");
                        _EDocSent.RemoveItem("Encrypt");
                        _EDocSent.Save(true, false,false);

                    }

                    _EDocSent = _ESentView.GetNextDocument(_EDocSent);
                }

                // These references are only set to null, not passed to ReleaseComObject, and
                // _EncryptionDatabase stays assigned after the method returns.
                _EncryptionNotesSession = null;

                _EDocSent = null;
                _ESentView = null;
                _EDocInbox = null;
                _EInboxView = null;
            }
            catch (Exception ex)
            {
                // Any exception shows a message box with the stack trace and logs it together with
                // the file path. The method then returns normally, so callers cannot tell that it
                // failed.
                System.Windows.Forms.MessageBox.Show("NSF Class: RemoveEncryption()  :" + ex.StackTrace.ToString());
                m_objLogFile.Error(" NSF Class: RemoveEncryption()  :" + ex.StackTrace.ToString()+"File "+nsfPath);
            }
        }

        /// <summary>
        /// Gets all Inbox and sent mails
        /// </summary>
        /// <param name="_lotusNotesServerSession"></param>
        /// <param name="attachmentPath"></param>
        private void getMailTable(NotesSession _lotusNotesServerSession, string attachmentPath)
        {
            // parentID stays 0 for every folder, so all five system folders are top-level.
            // FolderPath is always set equal to FolderName.
            int parentID = 0;
            string FolderName = null;
            string FolderPath = null;
            //Call inbox mails.
            try
            {
                // Each folder sits in its own try block. A failure in one view is logged and
                // processing moves on to the next folder in the fixed order.
                int icnt = 0;
                FolderName = null;
                FolderPath = null;
                try
                {
                    // A missing view yields null, and the whole folder is skipped, including its
                    // folder entry.
                    _InboxView = _serverDatabase.GetView("($Inbox)");


                    FolderName = "Inbox";
                    FolderPath = FolderName;
                    if (_InboxView != null)
                    {
                        // The folder entry is created before any document is read, so it exists
                        // even when the view turns out to be empty.
                        createMailTypeFolders(parentID,FolderName,FolderPath);

                        _DocInbox = _InboxView.GetFirstDocument();

                        if (_DocInbox != null)
                        {
                            int icntInbox = 0, icntInboxEnd = 0, iNull=0;
                            ArrayList arrData = null;
                            // AllEntries.Count sets the most IDs collected. The walk stops at that
                            // count or when GetNextDocument returns null, whichever comes first.
                            if (_InboxView.AllEntries.Count > 0)
                            {
                                icntInbox = _InboxView.AllEntries.Count;
                                arrData = new ArrayList();
                                try
                                {
                                    // Phase one records each note ID before advancing. The
                                    // previous document is released only after GetNextDocument has
                                    // used it as the cursor, because releasing it earlier would
                                    // leave nothing to advance from.
                                    while (icntInboxEnd < icntInbox)
                                    {
                                        arrData.Add(_DocInbox.NoteID);
                                        NotesDocument tmpIB = _DocInbox;
                                        _DocInbox = _InboxView.GetNextDocument(_DocInbox);
                                        if (_DocInbox == null)
                                        {
                                            break;
                                        }
                                        // icntInboxEnd counts released steps, so with three
                                        // entries the loop stops after three advances unless the
                                        // view runs out first.
                                        Marshal.ReleaseComObject(tmpIB);

                                        icntInboxEnd++;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("[Inbox While Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                }
                                //Release the object after getting doc ids only.
                                if (_DocInbox != null)
                                {
                                    // This releases the document the walk stopped on when the
                                    // count limit was reached before the view ended.
                                    Marshal.ReleaseComObject(_DocInbox);
                                }
                                _DocInbox = null;
                                try
                                {
                                    // Phase two reopens each recorded ID with GetDocumentByID, so
                                    // processing no longer depends on the view's cursor. Each
                                    // document is released once it has been handled.
                                    for (int ib = 0; ib < arrData.Count; ib++)
                                    {
                                        _DocInbox = _serverDatabase.GetDocumentByID(arrData[ib].ToString());
                                        // Unlike the other four folders, addMailTableData is
                                        // called here before any null check, so it can receive a
                                        // null document when an ID no longer resolves.
                                        addMailTableData(attachmentPath,_DocInbox, parentID, FolderName,FolderPath);
                                        icnt++;
                                        if(_DocInbox==null)
                                        {
                                            iNull++;
                                        }
                                        if (_DocInbox != null)
                                        {
                                            Marshal.ReleaseComObject(_DocInbox);
                                        }
                                        _DocInbox = null;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An exception stops the rest of this folder's documents.
                                    // Later folders still run because they are outside this try
                                    // block.
                                    m_objLogFile.Error("[Inbox For Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("[Get Inbox Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }
                try
                {
                    //Call Sent Items mails.
                    if (m_ExportFilter.Email_SentItems == false)
                    {


                        _SentView = _serverDatabase.GetView("($Sent)");


                        FolderName = "Sent Items";
                        FolderPath = FolderName;
                        if (_SentView != null)
                        {
                            createMailTypeFolders(parentID, FolderName, FolderPath);


                            _DocSent = _SentView.GetFirstDocument();

                            if (_DocSent != null)
                            {
                                // iNull counts IDs that no longer resolve to a document. Those IDs
                                // are skipped, while icnt still counts them.
                                int icntSent = 0, icntSentEnd = 0,iNull=0;
                                ArrayList arrData = null;
                                if (_SentView.AllEntries.Count > 0)
                                {
                                    icntSent = _SentView.AllEntries.Count;
                                    arrData = new ArrayList();
                                    try
                                    {
                                        // This uses the same two-phase collection as Inbox: it
                                        // gathers IDs up to AllEntries.Count, releasing each
                                        // document after stepping past it.
                                        while (icntSentEnd < icntSent)
                                        {
                                            arrData.Add(_DocSent.NoteID);
                                            NotesDocument tmpObj = _DocSent;
                                            _DocSent = _SentView.GetNextDocument(_DocSent);
                                            if (_DocSent == null)
                                            {
                                                break;
                                            }
                                            Marshal.ReleaseComObject(tmpObj);
                                            icntSentEnd++;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("[Sent While Loop] ::" + ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    }

                                    //Release the object after getting doc ids only.
                                    if (_DocSent != null)
                                    {
                                        Marshal.ReleaseComObject(_DocSent);
                                    }
                                    _DocSent = null;
                                    try
                                    {
                                        for (int icntSentNew = 0; icntSentNew < arrData.Count; icntSentNew++)
                                        {
                                            // The note ID is converted back to text for
                                            // GetDocumentByID. Only non-null results are passed on
                                            // and released.
                                            _DocSent = _serverDatabase.GetDocumentByID(arrData[icntSentNew].ToString());
                                            if(_DocSent==null)
                                            {
                                                iNull++;
                                            }
                                            if (_DocSent != null)
                                            {
                                                addMailTableData(attachmentPath, _DocSent, parentID, FolderName, FolderPath);
                                            }

                                            icnt++;
                                            if (_DocSent != null)
                                            {
                                                Marshal.ReleaseComObject(_DocSent);
                                            }
                                            _DocSent = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("[Sent For Loop] ::" + ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("[Get Sent Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }
                try
                {
                    //Calling Drafts mails
                    _DraftsView = _serverDatabase.GetView("($Drafts)");


                    FolderName = "Drafts";
                    FolderPath = FolderName;
                    if (_DraftsView != null)
                    {
                        createMailTypeFolders(parentID, FolderName, FolderPath);


                        _DocDrafts = _DraftsView.GetFirstDocument();

                        if (_DocDrafts != null)
                        {
                            int icntDrafts = 0, icntDraftsEnd = 0;
                            ArrayList arrData = null;
                            if (_DraftsView.AllEntries.Count > 0)
                            {
                                icntDrafts = _DraftsView.AllEntries.Count;
                                arrData = new ArrayList();
                                try
                                {
                                    // This uses the same ID collection, capped by the Drafts
                                    // view's entry count.
                                    while (icntDraftsEnd < icntDrafts)
                                    {
                                        arrData.Add(_DocDrafts.NoteID);
                                        NotesDocument tmpDft = _DocDrafts;
                                        _DocDrafts = _DraftsView.GetNextDocument(_DocDrafts);
                                        if (_DocDrafts == null)
                                        {
                                            break;
                                        }
                                        Marshal.ReleaseComObject(tmpDft);
                                        icntDraftsEnd++;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("[Drafts While Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                }
                                //Release the object after getting doc ids only.
                                if (_DocDrafts != null)
                                {
                                    Marshal.ReleaseComObject(_DocDrafts);
                                }
                                _DocDrafts = null;
                                try
                                {
                                    // The loop variable name is shared with the Sent loop, but it
                                    // indexes this folder's own arrData list.
                                    for (int icntSentNew = 0; icntSentNew < arrData.Count; icntSentNew++)
                                    {
                                        _DocDrafts = _serverDatabase.GetDocumentByID(arrData[icntSentNew].ToString());
                                        // The null check means an ID that has vanished since
                                        // collection adds nothing for Drafts.
                                        if (_DocDrafts!=null)
                                        {
                                            addMailTableData(attachmentPath, _DocDrafts, parentID, FolderName, FolderPath);
                                        }
                                        icnt++;
                                        if (_DocDrafts != null)
                                        {
                                            Marshal.ReleaseComObject(_DocDrafts);
                                        }
                                        _DocDrafts = null;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("[Drafts For Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("[Get Draft Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }
                
                try
                {
                    //Call Deleted Items mails.
                    if (m_ExportFilter.Email_DeletedItems == false)
                    {


                        _TrashView = _serverDatabase.GetView("($Trash)");


                        FolderName = "Deleted Items";
                        FolderPath = FolderName;
                        if (_TrashView != null)
                        {
                            createMailTypeFolders(parentID, FolderName, FolderPath);


                            _DocTrash = _TrashView.GetFirstDocument();

                            if (_DocTrash != null)
                            {
                                int icntTrash = 0, icntTrashEnd = 0;
                                ArrayList arrData = null;
                                if (_TrashView.AllEntries.Count > 0)
                                {
                                    icntTrash = _TrashView.AllEntries.Count;
                                    arrData = new ArrayList();
                                    try
                                    {
                                        // This is the same capped ID walk, using the Trash view's
                                        // entry count as its limit.
                                        while (icntTrashEnd < icntTrash)
                                        {
                                            arrData.Add(_DocTrash.NoteID);
                                            NotesDocument tmpTrsh = _DocTrash;
                                            _DocTrash = _TrashView.GetNextDocument(_DocTrash);
                                            if (_DocTrash == null)
                                            {
                                                break;
                                            }
                                            Marshal.ReleaseComObject(tmpTrsh);
                                            icntTrashEnd++;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("[Trash While Loop] ::" + ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    }
                                    //Release the object after getting doc ids only.
                                    if (_DocTrash != null)
                                    {
                                        Marshal.ReleaseComObject(_DocTrash);
                                    }
                                    _DocTrash = null;
                                    try
                                    {
                                        for (int icntSentNew = 0; icntSentNew < arrData.Count; icntSentNew++)
                                        {
                                            // Each trash document is reopened by ID, processed
                                            // under "Deleted Items" and released.
                                            _DocTrash = _serverDatabase.GetDocumentByID(arrData[icntSentNew].ToString());
                                            if (_DocTrash!=null)
                                            {
                                                addMailTableData(attachmentPath, _DocTrash, parentID, FolderName, FolderPath);
                                            }
                                            icnt++;
                                            if (_DocTrash != null)
                                            {
                                                Marshal.ReleaseComObject(_DocTrash);
                                            }
                                            _DocTrash = null;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("[Trash For Loop] ::" + ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("[Get Trash Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }
                
                try
                {
                    //Call Junk E-mail mails.
                    _JunkMailsView = _serverDatabase.GetView("($JunkMail)");


                    FolderName = "Junk E-mail";
                    FolderPath = FolderName;
                    if (_JunkMailsView != null)
                    {
                        createMailTypeFolders(parentID, FolderName, FolderPath);


                        _DocJunk = _JunkMailsView.GetFirstDocument();

                        if (_DocJunk != null)
                        {
                            int icntJunk = 0, icntJunkEnd = 0;
                            ArrayList arrData = null;
                            if (_JunkMailsView.AllEntries.Count > 0)
                            {
                                icntJunk = _JunkMailsView.AllEntries.Count;
                                arrData = new ArrayList();
                                try
                                {
                                    // This is the same capped ID walk over the Junk view.
                                    while (icntJunkEnd < icntJunk)
                                    {
                                        arrData.Add(_DocJunk.NoteID);
                                        NotesDocument tmpJnk = _DocJunk;
                                        _DocJunk = _JunkMailsView.GetNextDocument(_DocJunk);
                                        if (_DocJunk == null)
                                        {
                                            break;
                                        }
                                        Marshal.ReleaseComObject(tmpJnk);
                                        icntJunkEnd++;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("[Junk While Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                }
                                //Release the object after getting doc ids only.
                                if (_DocJunk != null)
                                {
                                    Marshal.ReleaseComObject(_DocJunk);
                                }
                                _DocJunk = null;
                                try
                                {
                                    for (int icntSentNew = 0; icntSentNew < arrData.Count; icntSentNew++)
                                    {
                                        // Each junk document is reopened by ID, processed under
                                        // "Junk E-mail" and released.
                                        _DocJunk = _serverDatabase.GetDocumentByID(arrData[icntSentNew].ToString());
                                        if (_DocJunk!=null)
                                        {
                                            addMailTableData(attachmentPath, _DocJunk, parentID, FolderName, FolderPath);
                                        }
                                        icnt++;
                                        if (_DocJunk != null)
                                        {
                                            Marshal.ReleaseComObject(_DocJunk);
                                        }
                                        _DocJunk = null;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error("[Junk For Loop] ::" + ex.Message);
                                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("[Get Junk Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }


                // On a normal run every document field is already null here. These releases cover
                // a field left set when an exception interrupted one of the loops.
                if (_DocInbox != null)
                {
                    Marshal.ReleaseComObject(_DocInbox);
                }
                if (_DocSent != null)
                {
                    Marshal.ReleaseComObject(_DocSent);
                }
                if (_DocDrafts != null)
                {
                    Marshal.ReleaseComObject(_DocDrafts);
                }
                if (_DocTrash != null)
                {
                    Marshal.ReleaseComObject(_DocTrash);
                }
                if (_DocJunk != null)
                {
                    Marshal.ReleaseComObject(_DocJunk);
                }
                _DocInbox = null;
                _DocSent = null;
                _DocDrafts = null;
                _DocTrash = null;
                _DocJunk = null;

                // Views stay open until all five folders are done. Each one is released here and
                // its field cleared, so nothing holds them after getMailTable returns.
                if (_InboxView != null)
                {
                    Marshal.ReleaseComObject(_InboxView);
                }
                if (_SentView != null)
                {
                    Marshal.ReleaseComObject(_SentView);
                }
                if (_DraftsView != null)
                {
                    Marshal.ReleaseComObject(_DraftsView);
                }
                if (_TrashView != null)
                {
                    Marshal.ReleaseComObject(_TrashView);
                }
                if (_JunkMailsView != null)
                {
                    Marshal.ReleaseComObject(_JunkMailsView);
                }
                _InboxView = null;
                _SentView = null;
                _DraftsView = null;
                _TrashView = null;
                _JunkMailsView = null;
            }
            catch (Exception ex)
            {
                // This outer catch reports only failures outside the per-folder blocks, such as in
                // the final release steps.
                m_objLogFile.Error("NsfToExchangeConversion class -> getMailTable() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds a blank row for the folder into the mail table.
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="FolderName"></param>
        /// <param name="FolderPath"></param>
        private void addIntoBlankMailTable(int parentID, string FolderName, string FolderPath)
        {

            // Values are matched to MailTable columns by position: 57 in all. They are parent ID,
            // name and path, then DateTime.MinValue fifth after the path. The string "True" comes
            // at position 31, twelve false flags at positions 42 to 53, three zeros, and a final
            // false. DataRowCollection.Add throws if more values are supplied than the table has
            // columns, so any column change needs this list kept in the same order.
            MailTable.Rows.Add(parentID, FolderName, FolderPath, null, null, null, null, DateTime.MinValue,
                null, null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null, null,
                "True", null, null, null, null, null, null, null, null, null, null,
                false, false, false, false, false, false, false, false, false, false, false, false, 0, 0, 0, false);
        }
    }
}
