/*
 * Reads mail documents from five system views of the Domino database in _serverDatabase (Inbox,
 * Sent, Drafts, Trash, JunkMail) and flattens each one into a row of the shared MailTable.
 * getMailTable walks each view in turn. It calls addMailTableData for every document and
 * addIntoBlankMailTable when a view is missing or empty, then releases the COM references it holds
 * and returns MailTable, or null on error. addMailTableData reads document properties and items,
 * builds comma-joined recipient lists, body text, a received token, priority, follow-up and
 * receipt values, and applies the optional delivered-date filter before adding a row. Both row
 * builders must list their values in the same column order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Data;
using Domino;
using System.Collections.Generic;
using System.Diagnostics;
using PrinoVex.MailMigratorData;


namespace PrinoVex.MailMigration
{
    partial class BulkNSFClass
    {
        
        #region Get Mail Table
        /// <summary>
        /// Get Mail Table Function
        /// </summary>
        /// <param name="_lotusNotesServerSession"></param>
        /// <param name="attachmentPath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataTable getMailTable(NotesSession _lotusNotesServerSession, string attachmentPath)
        {
            // Any exception during the walk lands in the catch below, which logs it and returns
            // null instead of the table, so callers must check for null.
            try
            {
                // parentID stays 0 for every placeholder row; cnt also stays 0 and is passed as
                // the parentId of every mail row, so all rows written here carry 0 in their first
                // column.
                int parentID = 0;
                string FolderName = null;
                string FolderPath = null;
                int cnt = 0;
                // Runs before any view is read, so the table setup is in place before rows are
                // added; addIntoBlankMailTable adds nothing while MailTable is null.
                createMailTable();

                //Inbox Mails
                _InboxView = _serverDatabase.GetView("($Inbox)");
                FolderName = "Inbox";
                // For these top-level system folders the path is just the folder name, and the
                // placeholder calls pass FolderName for both arguments.
                FolderPath = FolderName;

                // A missing view still produces one placeholder row, so the folder appears in the
                // output even when it holds no mail.
                if (_InboxView == null)
                {
                    addIntoBlankMailTable(parentID, FolderName, FolderName);
                }
                else
                {
                    // A view with no first document gets a single placeholder row and skips both
                    // passes below.
                    _DocInbox = _InboxView.GetFirstDocument();

                    if (_DocInbox == null)
                    {
                        addIntoBlankMailTable(parentID, FolderName, FolderName);
                    }
                    else
                    {
                        // The Inbox is read in two passes: the first walks the view and records
                        // each NoteID, the second reopens each document by that ID and turns it
                        // into a row.
                        int count = 0;
                        int index = 0;
                        string[] noteid = null;

                        // The ID array is sized from AllEntries.Count, so the first pass reads
                        // exactly that many documents along the view; a count of 0 adds no Inbox
                        // row at all.
                        if (_InboxView.AllEntries.Count > 0)
                        {
                            count = _InboxView.AllEntries.Count;
                            noteid = new string[count];
                            // Example: with 3 entries the loop stores the NoteIDs of the first,
                            // second and third documents and leaves _DocInbox on whatever
                            // GetNextDocument returned after the third.
                            while (index < noteid.Length)
                            {
                                noteid[index] = _DocInbox.NoteID;
                                _DocInbox = _InboxView.GetNextDocument(_DocInbox);
                                index += 1;
                            }

                            // The document left over from the first pass is released before the
                            // second pass reuses the same field.
                            if (_DocInbox != null)
                            {
                                Marshal.ReleaseComObject(_DocInbox);
                            }
                            _DocInbox = null;

                            // Each reopened document is released right after its row is added, so
                            // this loop holds only one Inbox document at a time.
                            for (int i = 0; i < noteid.Length; i += 1)
                            {
                                _DocInbox = _serverDatabase.GetDocumentByID(noteid[i]);
                                addMailTableData(attachmentPath, _InboxView, _DocInbox, cnt, FolderName, FolderPath);

                                if (_DocInbox != null)
                                {
                                    Marshal.ReleaseComObject(_DocInbox);
                                }
                                _DocInbox = null;
                            }

                        }
                    }
                }

                //Sent Mails
                if (!m_ExportFilter.Email_SentItems)
                {
                    // Sent mail is read only when m_ExportFilter.Email_SentItems is false; a true
                    // flag leaves Sent out of the table entirely, without even a placeholder row.
                    _SentView = _serverDatabase.GetView("($Sent)");
                    FolderName = "Sent";
                    FolderPath = FolderName;

                    if (_SentView == null)
                    {
                        addIntoBlankMailTable(parentID, FolderName, FolderName);
                    }
                    else
                    {
                        // Unlike the Inbox, this folder is walked in one pass, handing the current
                        // document to GetNextDocument to reach the next one.
                        _DocSent = _SentView.GetFirstDocument();
                        if (_DocSent == null)
                        {
                            addIntoBlankMailTable(parentID, FolderName, FolderName);
                        }

                        // When GetFirstDocument returned null the loop body never runs, so the
                        // placeholder added above is the only Sent row.
                        while (_DocSent != null)
                        {

                            addMailTableData(attachmentPath, _SentView, _DocSent, cnt, FolderName, FolderPath);
                            // The loop ends when GetNextDocument returns null, which leaves
                            // _DocSent null for the release step further down.
                            _DocSent = _SentView.GetNextDocument(_DocSent);
                        }

                    }
                }

                //Drafts Mails
                _DraftsView = _serverDatabase.GetView("($Drafts)");
                // Drafts is always read; no export filter flag applies to it.
                FolderName = "Drafts";
                FolderPath = FolderName;

                if (_DraftsView == null)
                {
                    addIntoBlankMailTable(parentID, FolderName, FolderName);
                }
                else
                {
                    _DocDrafts = _DraftsView.GetFirstDocument();

                    if (_DocDrafts == null)
                    {
                        addIntoBlankMailTable(parentID, FolderName, FolderName);
                    }

                    while (_DocDrafts != null)
                    {
                        // Each Drafts document becomes one row, or a placeholder row if the date
                        // filter in addMailTableData rejects it.
                        addMailTableData(attachmentPath, _DraftsView, _DocDrafts, cnt, FolderName, FolderPath);
                        _DocDrafts = _DraftsView.GetNextDocument(_DocDrafts);
                    }
                }

                //Trash Mails
                if (!m_ExportFilter.Email_DeletedItems)
                {
                    // Trash is read only when m_ExportFilter.Email_DeletedItems is false, the same
                    // rule the Sent folder follows with its own flag.
                    _TrashView = _serverDatabase.GetView("($Trash)");
                    FolderName = "Trash";
                    FolderPath = FolderName;
                    if (_TrashView == null)
                    {
                        addIntoBlankMailTable(parentID, FolderName, FolderName);
                    }
                    else
                    {
                        _DocTrash = _TrashView.GetFirstDocument();
                        if (_DocTrash == null)
                        {
                            addIntoBlankMailTable(parentID, FolderName, FolderName);
                        }

                        while (_DocTrash != null)
                        {
                            addMailTableData(attachmentPath, _TrashView, _DocTrash, cnt, FolderName, FolderPath);
                            _DocTrash = _TrashView.GetNextDocument(_DocTrash);
                        }

                    }
                }

                //Junk Mails
                _JunkMailsView = _serverDatabase.GetView("($JunkMail)");
                // The view "($JunkMail)" is recorded under the folder name "JunkMail" and, like
                // Drafts, is always read.
                FolderName = "JunkMail";
                FolderPath = FolderName;

                if (_JunkMailsView == null)
                {
                    addIntoBlankMailTable(parentID, FolderName, FolderName);
                }
                else
                {
                    _DocJunk = _JunkMailsView.GetFirstDocument();

                    if (_DocJunk == null)
                    {
                        addIntoBlankMailTable(parentID, FolderName, FolderName);
                    }

                    while (_DocJunk != null)
                    {
                        addMailTableData(attachmentPath, _JunkMailsView, _DocJunk, cnt, FolderName, FolderPath);
                        _DocJunk = _JunkMailsView.GetNextDocument(_DocJunk);
                    }
                }
                // The walks above end with their document fields null, so these releases act only
                // on a field that still holds a reference; all five fields are then cleared.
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

                // The view objects are released and cleared in the same way, and a view for which
                // GetView returned null is skipped.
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

                // The return value is the MailTable field itself, holding rows for every folder
                // read above in Inbox, Sent, Drafts, Trash, JunkMail order.
                return MailTable;
            }
            catch (Exception ex)
            {
               // Only the message and stack trace are logged; the caller gets null even though
               // MailTable may already hold rows from folders read before the failure.
               m_objLogFile.Error("NSFClass class -> getMailTable() : " +  ex.Message + " Stack Strace : " + ex.StackTrace);
               return null;
            }
        }
        #endregion

        #region Add Data Into BlankMailTabel
        /// <summary>
        /// Adds a placeholder row that carries only the parent ID and folder fields,
        /// DateTime.MinValue as the date, "True" in the column that mail rows fill from
        /// HasAttachment2, and nulls, false flags and zeros everywhere else. Its 57 values follow
        /// the same column order as the Rows.Add calls in addMailTableData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addIntoBlankMailTable(int parentID, string FolderName, string FolderPath)
        {
            // Without a table there is nowhere to add the row, so the call simply returns.
            if (MailTable == null)
                return;
            // The positions match the mail row: the eighth value is the date column, and the 31st
            // value is the one that mail rows set to "False".
            DataRowCollection Rows = MailTable.Rows;
            Rows.Add(parentID, FolderName, FolderPath, null, null, null, null, DateTime.MinValue,
                     null, null, null, null, null, null, null, null, null, null, null,
                     null, null, null, null, null, null, null, null, null, null, null,
                     "True", null, null, null, null, null, null, null, null, null, null,
                     false, false, false, false, false, false, false, false, false, false, false, false,
                     0, 0, 0, false);
        }
        #endregion

        #region Add Data Into MailTabel
        /// <summary>
        /// Turns one Notes document into one MailTable row, or into a placeholder row when the date
        /// filter rejects it. Exceptions are caught and logged here, so the document is skipped and
        /// getMailTable carries on with the next one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addMailTableData(string attachmentPath, NotesView inbox, NotesDocument CurDocInbox, int parentId, string FolderName, string FolderPath)
        {
            // Because every failure is caught inside this method, one unreadable document never
            // stops the folder walk in getMailTable.
            try
            {
                string Authors = null;
                string EncryptionKeys = null;
                // Authors comes back as an object array. When its first element is null the column
                // gets the literal text "null"; otherwise the loop keeps the last non-null entry,
                // so ["A","B"] yields "B".
                object[] val = (object[])CurDocInbox.Authors;
                if (val[0] == null)
                {
                    Authors = "null";
                }
                else
                {
                    foreach (object a in val)
                    {
                        if(a != null)
                            Authors = a.ToString();
                    }
                }
                // EncryptionKeys uses the same rule as Authors, except that the loop does not skip
                // null entries; the last element is the one kept.
                object[] enc = (object[])CurDocInbox.EncryptionKeys;
                if (enc[0] == null)
                {
                    EncryptionKeys = "null";
                }
                else
                {
                    foreach (object a in enc)
                    {
                        EncryptionKeys = a.ToString();
                    }
                }
                // These document properties are copied as read into locals that go straight into
                // the row.
                int FTSearchScore = CurDocInbox.FTSearchScore;
                bool HasEmbedded = CurDocInbox.HasEmbedded;
                string HttpURL = CurDocInbox.HttpURL;
                bool IsDeleted = CurDocInbox.IsDeleted;
                bool IsEncrypted = CurDocInbox.IsEncrypted;
                bool IsNewNote= CurDocInbox.IsNewNote;
                bool IsProfile = CurDocInbox.IsProfile;
                bool IsResponse = CurDocInbox.IsResponse;
                bool IsSigned = CurDocInbox.IsSigned;
                bool IsUIDocOpen= CurDocInbox.IsUIDocOpen;
                bool IsValid = CurDocInbox.IsValid;                   
                string Key = CurDocInbox.Key;
                string NameOfProfile = CurDocInbox.NameOfProfile;
                string NoteID = CurDocInbox.NoteID;
                bool SaveMessageOnSend = CurDocInbox.SaveMessageOnSend;
                bool SentByAgent = CurDocInbox.SentByAgent;
                string Signer = CurDocInbox.Signer;
                bool SignOnSend = CurDocInbox.SignOnSend;
                string UniversalID = CurDocInbox.UniversalID;
                string Verifier = CurDocInbox.Verifier;
                // GetItemValue returns an array for each item; these single-value items take
                // element 0, and the as-cast turns any non-string value into null.
                string DKIM_Signature = ((object[])CurDocInbox.GetItemValue("DKIM_Signature"))[0] as string;
                string DomainKey_Signature = ((object[])CurDocInbox.GetItemValue("DomainKey_Signature"))[0] as string;
                string MIME_Version = ((object[])CurDocInbox.GetItemValue("MIME_Version"))[0] as string;
                string In_Reply_To = ((object[])CurDocInbox.GetItemValue("In_Reply_To"))[0] as string;
                string References = ((object[])CurDocInbox.GetItemValue("References"))[0] as string;
                string MailPop3UIDL = ((object[])CurDocInbox.GetItemValue("MailPop3UIDL"))[0] as string;
                string Form = ((object[])CurDocInbox.GetItemValue("Form"))[0] as string;
                string From = ((object[])CurDocInbox.GetItemValue("From"))[0] as string;
                string INetFrom = ((object[])CurDocInbox.GetItemValue("INetFrom"))[0] as string;
                // The Internet address replaces the Notes From value unless INetFrom is "" or ".";
                // for example, an INetFrom of "." keeps the From item.
                if (INetFrom != "" && INetFrom != ".")
                    From = INetFrom;
                string AltFrom = ((object[])CurDocInbox.GetItemValue("AltFrom"))[0] as string;
                string Logo = ((object[])CurDocInbox.GetItemValue("Logo"))[0] as string;
                string dLogo = ((object[])CurDocInbox.GetItemValue("dLogo"))[0] as string;
                string UseApplet = ((object[])CurDocInbox.GetItemValue("UseApplet"))[0] as string;
                string DefaultMailSaveOptions = ((object[])CurDocInbox.GetItemValue("DefaultMailSaveOptions"))[0] as string;
                string Query_String = ((object[])CurDocInbox.GetItemValue("Query_String"))[0] as string;
                string ExpandPersonalGroup = ((object[])CurDocInbox.GetItemValue("ExpandPersonalGroup"))[0] as string;

                //Email To
                string EmailTo = null;
                // EmailTo ends up holding the last element of InetSendTo, and it is used only to
                // choose between InetSendTo and the Notes SendTo item below; each pass reads the
                // item again.
                for (int i = 0; i < (((object[])CurDocInbox.GetItemValue("InetSendTo")).Length); i++)
                {
                    EmailTo = (((object[])CurDocInbox.GetItemValue("InetSendTo"))[i]) as string;
                }

                string EmailToSemiColon = null;
                string first_EmailSemiColon=null;
                string EmailToSemiColon_temp = null;

                // A non-null last InetSendTo element selects the Internet list; otherwise the To
                // column is built from SendTo.
                if (EmailTo != null)
                {
                    #region inetSentTo
                    if (((object[])CurDocInbox.GetItemValue("InetSendTo")).Length > 0)
                    {
                        // When the first element is non-null, entries that are null, "" or "." are
                        // skipped and the rest are joined with commas; ["a@x", ".", "b@y"] builds
                        // "a@x,b@y," and the trailing comma is then removed.
                        first_EmailSemiColon = ((object[])CurDocInbox.GetItemValue("InetSendTo"))[0] as string;
                        if (first_EmailSemiColon != null)
                        {
                            for (int i = 0; i < (((object[])CurDocInbox.GetItemValue("InetSendTo")).Length); i++)
                            {
                                EmailToSemiColon_temp = (((object[])CurDocInbox.GetItemValue("InetSendTo"))[i]) as string;
                                if (EmailToSemiColon_temp != null && EmailToSemiColon_temp!="" && EmailToSemiColon_temp!=".")
                                {
                                    EmailToSemiColon = EmailToSemiColon + EmailToSemiColon_temp + ",";
                                }
                            }
                            // If every entry was skipped the list is still null and becomes "", so
                            // the column never receives a lone comma.
                            if(EmailToSemiColon != null && EmailToSemiColon != "")
                                EmailToSemiColon = EmailToSemiColon.Remove(EmailToSemiColon.Length - 1);
                            else
                                EmailToSemiColon = "";
                        } 
                        else
                        {
                             // When the first element is null, the column takes that first element
                             // as it is, which is null.
                             EmailToSemiColon = (((object[])CurDocInbox.GetItemValue("InetSendTo"))[0]) as string;
                            
                        }
                    }
                    else
                    {
                        EmailToSemiColon = "";
                    }

                    #endregion inetSentTo
                }
                else
                {
                    #region sendTo
                    // The SendTo path skips only null entries, so "" and "." are kept; ["b", "",
                    // "c"] builds "b,,c," and is trimmed to "b,,c".
                    if (((object[])CurDocInbox.GetItemValue("SendTo")).Length > 0)
                    {
                        first_EmailSemiColon = ((object[])CurDocInbox.GetItemValue("SendTo"))[0] as string;
                        // A first entry that is null or "" makes the column take that first entry
                        // itself, so ["", "c"] yields "".
                        if (first_EmailSemiColon != null && first_EmailSemiColon !="")
                        {
                            for (int i = 0; i < (((object[])CurDocInbox.GetItemValue("SendTo")).Length); i++)
                            {
                                EmailToSemiColon_temp = (((object[])CurDocInbox.GetItemValue("SendTo"))[i]) as string;
                                if (EmailToSemiColon_temp != null)
                                {
                                    EmailToSemiColon = EmailToSemiColon + EmailToSemiColon_temp + ",";
                                }
                            }
                            if(EmailToSemiColon != null && EmailToSemiColon != "")
                                EmailToSemiColon = EmailToSemiColon.Remove(EmailToSemiColon.Length - 1);
                            else
                                EmailToSemiColon = "";
                        }
                        else
                        {
                            EmailToSemiColon = (((object[])CurDocInbox.GetItemValue("SendTo"))[0]) as string;

                        }
                    }
                    else
                    {
                        EmailToSemiColon = "";
                    }
                    #endregion sendTo
                }
                
                //CC
                string EmailCC = null;
                // CC follows the To logic: a non-null last InetCopyTo element picks InetCopyTo
                // over CopyTo, and both branches join and trim the entries exactly as the To
                // branches do.
                for (int i = 0; i < (((object[])CurDocInbox.GetItemValue("InetCopyTo")).Length); i++)
                {
                    EmailCC = (((object[])CurDocInbox.GetItemValue("InetCopyTo"))[i]) as string;
                }
                string cc_EmailSemiColon = null;
                string first_CCSemiColon = null;
                string cc_EmailSemiColon_temp = null;
                if (EmailCC != null)
                {
                    #region InetCopyTo
                    if (((object[])CurDocInbox.GetItemValue("InetCopyTo")).Length > 0)
                    {
                        first_CCSemiColon = ((object[])CurDocInbox.GetItemValue("InetCopyTo"))[0] as string;
                        if (first_CCSemiColon != null)
                        {
                            for (int i = 0; i < (((object[])CurDocInbox.GetItemValue("InetCopyTo")).Length); i++)
                            {
                                cc_EmailSemiColon_temp = (((object[])CurDocInbox.GetItemValue("InetCopyTo"))[i]) as string;
                                if (cc_EmailSemiColon_temp != null && cc_EmailSemiColon_temp!="" && cc_EmailSemiColon_temp != ".")
                                {
                                    cc_EmailSemiColon = cc_EmailSemiColon + cc_EmailSemiColon_temp + ",";
                                }
                            }
                            if(cc_EmailSemiColon != null && cc_EmailSemiColon != "")
                                cc_EmailSemiColon = cc_EmailSemiColon.Remove(cc_EmailSemiColon.Length - 1);
                            else
                                cc_EmailSemiColon = "";
                        }
                        else
                        {
                            cc_EmailSemiColon = (((object[])CurDocInbox.GetItemValue("InetCopyTo"))[0]) as string;

                        }
                    }
                    else
                    {
                        cc_EmailSemiColon = "";
                    }
                    #endregion InetCopyTo
                }   
                else
                {
                    #region CopyTo
                    // CopyTo, like SendTo, skips only null entries and keeps "" and "." entries in
                    // the joined list.
                    if (((object[])CurDocInbox.GetItemValue("CopyTo")).Length > 0)
                    {

                        first_CCSemiColon = ((object[])CurDocInbox.GetItemValue("CopyTo"))[0] as string;
                        if (first_CCSemiColon != null && first_CCSemiColon !="")
                        {
                            for (int i = 0; i < (((object[])CurDocInbox.GetItemValue("CopyTo")).Length); i++)
                            {
                                cc_EmailSemiColon_temp = (((object[])CurDocInbox.GetItemValue("CopyTo"))[i]) as string;
                                if (cc_EmailSemiColon_temp != null)
                                {
                                    cc_EmailSemiColon = cc_EmailSemiColon + cc_EmailSemiColon_temp + ",";
                                }
                            }
                            if(cc_EmailSemiColon != null && cc_EmailSemiColon != "")
                                cc_EmailSemiColon = cc_EmailSemiColon.Remove(cc_EmailSemiColon.Length - 1);
                            else
                                cc_EmailSemiColon = "";
                        }
                        else
                        {
                            cc_EmailSemiColon = (((object[])CurDocInbox.GetItemValue("CopyTo"))[0]) as string;
                        }
                    }
                    else
                    {
                        cc_EmailSemiColon = "";
                    }
                    #endregion CopyTo
                }

                //BCC
                string BCC = null;
                // BCC has no Notes-name alternative: only BlindCopyTo is joined, skipping null, ""
                // and "." entries, and an empty item gives "".
                for (int i = 0; i < (((object[])CurDocInbox.GetItemValue("BlindCopyTo")).Length); i++)
                {
                    BCC = (((object[])CurDocInbox.GetItemValue("BlindCopyTo"))[i]) as string;
                }
                string BCC_EmailSemiColon = null;
                string first_BCCSemiColon = null;
                string BCC_EmailSemiColon_temp = null;
                if (((object[])CurDocInbox.GetItemValue("BlindCopyTo")).Length > 0)
                {
                    first_BCCSemiColon = ((object[])CurDocInbox.GetItemValue("BlindCopyTo"))[0] as string;
                    if (first_BCCSemiColon != null)
                    {
                        for (int i = 0; i < (((object[])CurDocInbox.GetItemValue("BlindCopyTo")).Length); i++)
                        {
                            BCC_EmailSemiColon_temp = (((object[])CurDocInbox.GetItemValue("BlindCopyTo"))[i]) as string;
                            if (BCC_EmailSemiColon_temp != null && BCC_EmailSemiColon_temp!="" && BCC_EmailSemiColon_temp!=".")
                                BCC_EmailSemiColon = BCC_EmailSemiColon + BCC_EmailSemiColon_temp + ",";
                        }
                        if(BCC_EmailSemiColon != null && BCC_EmailSemiColon != "")
                            BCC_EmailSemiColon = BCC_EmailSemiColon.Remove(BCC_EmailSemiColon.Length - 1);
                        else
                            BCC_EmailSemiColon = "";
                    }
                    else
                    {
                        BCC_EmailSemiColon = (((object[])CurDocInbox.GetItemValue("BlindCopyTo"))[0]) as string;
                    }
                }
                else
                {
                    BCC_EmailSemiColon = "";
                }

                // These single-value items go unchanged into the row; Classification,
                // EnterSendTo's neighbours and FoxToList are read the same way as the earlier
                // items.
                string ConfidentialString = ((object[])CurDocInbox.GetItemValue("ConfidentialString"))[0] as string;
                string Classification = ((object[])CurDocInbox.GetItemValue("Classification"))[0] as string;
                string Encrypt = ((object[])CurDocInbox.GetItemValue("Encrypt"))[0] as string;
                string Sign = ((object[])CurDocInbox.GetItemValue("Sign"))[0] as string;
                string EnterSendTo = ((object[])CurDocInbox.GetItemValue("EnterSendTo"))[0] as string;
                string EnterCopyTo = ((object[])CurDocInbox.GetItemValue("EnterCopyTo"))[0] as string;
                string EnterBlindCopyTo = ((object[])CurDocInbox.GetItemValue("EnterBlindCopyTo"))[0] as string;
                string FoxToList = ((object[])CurDocInbox.GetItemValue("FoxToList"))[0] as string;
                string Subject = ((object[])CurDocInbox.GetItemValue("Subject"))[0] as string;

                // Mail rows always carry "False" in this column, while placeholder rows carry
                // "True".
                string HasAttachment2 = "False";

                // Date1 stays DateTime.MinValue unless DeliveredDate holds a value; with the date
                // filter on, such mail falls outside any range whose From date is later than
                // MinValue.
                DateTime Date1 = DateTime.MinValue;
                
                // The DBNull check and the empty-text check both guard the cast below; only when
                // both pass is element 0 cast to DateTime.
                if (!((object[])CurDocInbox.GetItemValue("DeliveredDate"))[0].Equals(DBNull.Value))
                {
                    if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("DeliveredDate"))[0].ToString()))
                    {
                        Date1 = (DateTime)(((object[])CurDocInbox.GetItemValue("DeliveredDate"))[0]);
                    }
                    else
                    {
                        Date1 = DateTime.MinValue;
                    }
                }

                int DeliveryPriority = 0;
                int FollowUpStatus = 0;
                bool ReturnReciept = false;

                string strEmailBody = null;
                string strEmailBodyType = null;

                NotesRichTextItem curDocBodyRichTextItem = null;

                #region Get Body and Body Type
                // A missing Body item and a Body that is not a rich text item both leave the body
                // and its type as empty strings.
                if (CurDocInbox.GetFirstItem("Body") == null)
                {
                    strEmailBody = "";
                    strEmailBodyType = "";
                }
                else
                {
                    curDocBodyRichTextItem = CurDocInbox.GetFirstItem("Body") as NotesRichTextItem;

                    if (curDocBodyRichTextItem != null)
                    {
                        
                        // GetFormattedText(true, 0) renders the rich text as plain text; it is
                        // called once to test for null and again to take the value.
                        if (curDocBodyRichTextItem.GetFormattedText(true, 0) == null)
                            strEmailBody = "";
                        else
                            strEmailBody = curDocBodyRichTextItem.GetFormattedText(true, 0);

                        // The item type enum's name is stored as text in the body type column.
                        if (curDocBodyRichTextItem.type.ToString() == null)
                            strEmailBodyType = "";
                        else
                            strEmailBodyType = curDocBodyRichTextItem.type.ToString();
                    }
                    else
                    {
                        strEmailBody = "";
                        strEmailBodyType = "";
                        
                    }
                }

                #endregion Get Body and Body Type

                #region Update MailTable
                        
                        String[] arr_Received;

                        // Received is reduced to a token: the text after the last ';' is taken,
                        // then split on '-' keeping the second-to-last piece, or else split on '+'
                        // keeping the first piece. For example, "a;b-c-d" gives "c" and "a;b+c"
                        // gives "b".
                        String received = ((object[])CurDocInbox.GetItemValue("Received"))[0] as string;
                        String number_received_Final = null;
                        if (received != "")
                        {
                            arr_Received = received.Split(';');
                            String number_received = arr_Received[arr_Received.Length - 1];

                            if (number_received.Contains("-"))
                            {
                                arr_Received = number_received.Split('-');
                                number_received_Final = arr_Received[arr_Received.Length - 2];
                            }
                            else
                            {
                                arr_Received = number_received.Split('+');
                                number_received_Final = arr_Received[0];
                            }
                        }
                        else
                        {
                            // An empty Received string goes into the column as "".
                            number_received_Final = received;
                        }

                        // The column holds the document Size number followed by the text " KB".
                        String size = CurDocInbox.Size.ToString() + " KB";
                        // getAttachment receives the document, folder name and attachment path,
                        // and the string it returns fills the attachment location column.
                        String AttachmentLocation = getAttachment(CurDocInbox, FolderName, attachmentPath);
                        String Delivery = ((object[])CurDocInbox.GetItemValue("DeliveryPriority"))[0] as string;
                        // The DeliveryPriority item letter is mapped to 0, 1 or 2 by
                        // getDeliveryPriority.
                        DeliveryPriority = getDeliveryPriority(DeliveryPriority, Delivery);
                        String flagStatus = ((object[])CurDocInbox.GetItemValue("FollowUpStatus"))[0] as string;
                        // Only "0", "1" and "2" change FollowUpStatus; any other text, including
                        // null, leaves it at 0.
                        switch (flagStatus)
                        {
                            case "0": FollowUpStatus = 0; break;
                            case "1": FollowUpStatus = 1; break;
                            case "2": FollowUpStatus = 2; break;
                        }
                        String returnReceipt = ((object[])CurDocInbox.GetItemValue("ReturnReceipt"))[0] as string;
                        // ReturnReceipt "1" sets true, and anything else leaves it false.
                        switch (returnReceipt)
                        {
                            case "0": ReturnReciept = false; break;
                            case "1": ReturnReciept = true; break;
                        }


                        // With the date filter on, a mail is kept only when the calendar date of
                        // Date1 lies between Email_ReceivedOn_From and Email_ReceivedOn_To
                        // inclusive. Times are dropped, so a mail sent late on the To day still
                        // counts.
                        if (m_ExportFilter.EmailDateFilter)
                        {
                            if (Date1.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && Date1.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                            {
                                DataRowCollection Rows = MailTable.Rows;
                                // These 57 values must follow MailTable's column order, and the
                                // same list appears again in the unfiltered branch below, so a
                                // column change has to be made in both calls and in
                                // addIntoBlankMailTable.
                                Rows.Add(parentId, FolderName, FolderPath, number_received_Final, MIME_Version,
                                            In_Reply_To, References, Date1, Form, From, AltFrom,
                                            Logo, dLogo, UseApplet, DefaultMailSaveOptions, Query_String,
                                            ExpandPersonalGroup, EmailToSemiColon, cc_EmailSemiColon, BCC_EmailSemiColon,
                                            ConfidentialString, Encrypt, Sign,
                                            EnterSendTo, EnterCopyTo, EnterBlindCopyTo, Subject, strEmailBody,
                                            strEmailBodyType, size, HasAttachment2, AttachmentLocation, Verifier, UniversalID,
                                            Signer, NoteID, NameOfProfile, Key, HttpURL, Authors, EncryptionKeys, IsProfile, IsNewNote, IsEncrypted, IsDeleted, IsSigned, IsResponse,
                                            HasEmbedded, IsValid, IsUIDocOpen, SentByAgent, SaveMessageOnSend, SignOnSend, FTSearchScore, DeliveryPriority, FollowUpStatus,
                                            ReturnReciept);
                            }
                            else
                            {
                                // A filtered-out mail still adds a placeholder row for its folder,
                                // so a folder whose mail all fall outside the range gets one
                                // placeholder per mail.
                                addIntoBlankMailTable(parentId, FolderName, FolderPath);
                            }
                        }
                        else
                        {
                            // With no date filter, every mail that reaches this point is written.
                            DataRowCollection Rows = MailTable.Rows;
                            Rows.Add(parentId, FolderName, FolderPath, number_received_Final, MIME_Version,
                                        In_Reply_To, References, Date1, Form, From, AltFrom,
                                        Logo, dLogo, UseApplet, DefaultMailSaveOptions, Query_String,
                                        ExpandPersonalGroup, EmailToSemiColon, cc_EmailSemiColon, BCC_EmailSemiColon,
                                        ConfidentialString, Encrypt, Sign,
                                        EnterSendTo, EnterCopyTo, EnterBlindCopyTo, Subject, strEmailBody,
                                        strEmailBodyType, size, HasAttachment2, AttachmentLocation, Verifier, UniversalID,
                                        Signer, NoteID, NameOfProfile, Key, HttpURL, Authors, EncryptionKeys, IsProfile, IsNewNote, IsEncrypted, IsDeleted, IsSigned, IsResponse,
                                        HasEmbedded, IsValid, IsUIDocOpen, SentByAgent, SaveMessageOnSend, SignOnSend, FTSearchScore, DeliveryPriority, FollowUpStatus,
                                        ReturnReciept);
                    }
                # endregion
            }
            catch (Exception ex)
            {
               // The log entry names the method but not the document, and no row is added for this
               // document.
               m_objLogFile.Error("NSFClass  : addMailTableData :  On " + ex.StackTrace + ex.Message);
            }
        }
        #endregion 

        #region Get Delivery Priority
        /// <summary>
        /// Maps the DeliveryPriority letter, ignoring case, to an integer: "L" gives 0, "N" gives
        /// 1, "H" gives 2 and anything else gives 1. The incoming DeliveryPriority argument is
        /// overwritten on every path, so only Delivery decides the result; for example "h" is
        /// upper-cased to "H" and returns 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int getDeliveryPriority(int DeliveryPriority, string Delivery)
        {
            switch (Delivery.ToUpper())
            {
                case "N": DeliveryPriority = 1;
                    break;
                case "L": DeliveryPriority = 0;
                    break;
                case "H": DeliveryPriority = 2;
                    break;
                // Unknown letters get the same value as "N".
                default: DeliveryPriority = 1;
                    break;
            }
            return DeliveryPriority;
        }
        #endregion
    }
}
