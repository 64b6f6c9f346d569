/*
 * Builds the tables used to migrate a Domino mail database and extracts file attachments to disk.
 * createMailTable resets objMailTable and gives MailTable its column schema. getAttachment writes
 * each file named in a document's $FILE items into a per-folder directory and returns the saved
 * paths joined by semicolons. getContactTable rebuilds ContactTable and then walks the "($People)"
 * view of _serverDatabase one document at a time through addContactTableData; if there is no view
 * or no first document, it adds one placeholder row instead. Failures are written to m_objLogFile,
 * and the table or path methods return null.
 */
#region USED NAMESPACES

using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Domino;

#endregion

namespace PrinoVex.MailMigration
{
    internal partial class BulkNSFClass
    {
        /// <summary>
        /// Both objMailTable and MailTable are replaced with new empty tables, so rows built
        /// earlier are dropped. A row added to MailTable by position must follow the column order
        /// set here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void createMailTable()
        {
            try
            {
                objMailTable = new DataTable();
                MailTable = new DataTable();
                MailTable.Columns.Add("Parent_Id", typeof (int));
                MailTable.Columns.Add("Folder_Name", typeof (string));
                MailTable.Columns.Add("Folder_Path", typeof (string));
                MailTable.Columns.Add("Received", typeof (string));
                MailTable.Columns.Add("MIME_Version", typeof (string));
                MailTable.Columns.Add("In_Reply_To", typeof (string));
                MailTable.Columns.Add("References", typeof (string));
                MailTable.Columns.Add("DeliveredDate", typeof (DateTime));
                MailTable.Columns.Add("form", typeof (string));
                MailTable.Columns.Add("From", typeof (string));
                MailTable.Columns.Add("AltFrom", typeof (string));
                MailTable.Columns.Add("Logo", typeof (string));
                MailTable.Columns.Add("dLogo", typeof (string));
                MailTable.Columns.Add("UseApplet", typeof (string));
                MailTable.Columns.Add("DefaultMailSaveOptions", typeof(string));
                MailTable.Columns.Add("Query_String", typeof(string));
                MailTable.Columns.Add("ExpandPersonalGroup", typeof(string));
                MailTable.Columns.Add("SendTo", typeof(string));
                MailTable.Columns.Add("CopyTo", typeof(string));
                MailTable.Columns.Add("BlindCopyTo", typeof(string));
                MailTable.Columns.Add("ConfidentialString", typeof(string));
                MailTable.Columns.Add("Encrypt", typeof(string));
                MailTable.Columns.Add("Sign", typeof(string));
                MailTable.Columns.Add("EnterSendTo", typeof(string));
                MailTable.Columns.Add("EnterCopyTo", typeof(string));
                MailTable.Columns.Add("EnterBlindCopyTo", typeof(string));
                MailTable.Columns.Add("Subject", typeof (string));
                MailTable.Columns.Add("Body", typeof (string));
                MailTable.Columns.Add("bodyFormat", typeof (string));
                MailTable.Columns.Add("Size", typeof (string));
                MailTable.Columns.Add("Empty", typeof (string));
                MailTable.Columns.Add("Attachments", typeof (string));
                MailTable.Columns.Add("Verifier", typeof (string));
                MailTable.Columns.Add("UniversalID", typeof (string));
                MailTable.Columns.Add("Signer", typeof(string));
                MailTable.Columns.Add("NotesURL", typeof(string));
                MailTable.Columns.Add("NameOfProfile", typeof(string));
                MailTable.Columns.Add("Key", typeof(string));
                MailTable.Columns.Add("HttpURL", typeof(string));
                MailTable.Columns.Add("Author", typeof(string));
                MailTable.Columns.Add("EncryptionKey", typeof(string));
                MailTable.Columns.Add("IsProfile", typeof (bool));
                MailTable.Columns.Add("IsNewNote", typeof(bool));
                MailTable.Columns.Add("IsEncrypted", typeof(bool));
                MailTable.Columns.Add("IsDeleted", typeof(bool));
                MailTable.Columns.Add("IsSigned", typeof(bool));
                MailTable.Columns.Add("IsResponse", typeof(bool));
                MailTable.Columns.Add("HasEmbedded", typeof(bool));
                MailTable.Columns.Add("IsUIDocOpen", typeof (bool));
                MailTable.Columns.Add("IsValid", typeof(bool));
                MailTable.Columns.Add("SentByAgent", typeof(bool));
                MailTable.Columns.Add("SaveMessageOnSend", typeof(bool));
                MailTable.Columns.Add("SignOnSend", typeof(bool));
                MailTable.Columns.Add("FTSearchScore", typeof (int));
                MailTable.Columns.Add("DeliveryPriority", typeof(string));
                MailTable.Columns.Add("FlagStatus", typeof(int));
                MailTable.Columns.Add("ReturnReceiptStatus", typeof (bool));
            }
            catch (Exception ex)
            {
                // A failed column add, for example a repeated column name throwing
                // DuplicateNameException, is only logged, and MailTable keeps just the columns
                // added before the failure.
                m_objLogFile.Error("NSFClass  : createMailTable :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Returns full paths of the extracted files separated by ";". It returns null when nothing
        /// was extracted, when Items is not an object array or is empty, or when any step throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string getAttachment(NotesDocument docAttachment, string FolderName, string attachmentPath)
        {
            string attachments = null;
            string temp = null;
            string strAttachPaths = null;
            try
            {

                var contents = docAttachment.Items as object[];
                string[] filenames = null;
                if (contents != null)
                {
                    if (contents.Length > 0)
                    {
                        foreach (NotesItem item in contents)
                        {
                            // The match against "$FILE" is exact and case-sensitive, so an item
                            // with any other name is skipped.
                            if (item.Name == "$FILE")
                            {
                                // All attachments from this document go under
                                // attachmentPath\FolderName, and the directory is created only on
                                // the first $FILE item that needs it.
                                var newpath = Path.Combine(attachmentPath, FolderName);
                                if (!Directory.Exists(newpath))
                                {
                                    Directory.CreateDirectory(newpath);
                                }
                                NotesItem file = docAttachment.GetFirstItem("$File");

                                string fileName = (item.Values as object[])[0] as string;
                                foreach (var val in item.Values as object[])
                                {
                                    // Each value of the $FILE item is used as an attachment name.
                                    // If GetAttachment returns null for a name, that name is
                                    // skipped without a log entry.
                                    NotesEmbeddedObject att = docAttachment.GetAttachment(val.ToString());
                                    if (att != null)
                                    {
                                        string strAttachName = val.ToString();
                                        if (strAttachName != null && strAttachName != "")
                                        {
                                            // When a name contains commas, only the last segment
                                            // is kept, so "a,b,report.pdf" becomes "report.pdf".
                                            if (strAttachName.Contains(","))
                                            {
                                                filenames = strAttachName.Split(',');
                                                strAttachName = filenames[filenames.Length - 1];
                                            }
                                            // GetFileName drops any directory part, so "sub\x.txt"
                                            // is written as newpath\x.txt. Names that reduce to
                                            // "", "." or ".." are skipped.
                                            strAttachName = Path.GetFileName(strAttachName);
                                            if (strAttachName == "" || strAttachName == "." || strAttachName == "..")
                                            {
                                                continue;
                                            }
                                            var oFile = new FileInfo(Path.Combine(newpath, strAttachName));
                                            // On a name clash, the shared attachCnt counter is
                                            // increased and used to name a new subfolder. If
                                            // report.pdf already exists and attachCnt was 2, the
                                            // file goes to newpath\Dup_3\report.pdf. The counter
                                            // carries over between calls, so Dup numbers keep
                                            // rising across documents.
                                            if (oFile.Exists)
                                            {
                                                attachCnt++;
                                                String dupPath = Path.Combine(newpath, "Dup_" + attachCnt);
                                                Directory.CreateDirectory(dupPath);
                                                att.ExtractFile(Path.Combine(dupPath, strAttachName));
                                                temp = Path.Combine(dupPath, strAttachName);
                                                // strAttachPaths starts as null, and concatenation
                                                // treats null as empty, so the first path is added
                                                // without anything in front of it.
                                                strAttachPaths = strAttachPaths + temp + ";";
                                            }
                                            else
                                            {
                                                att.ExtractFile(Path.Combine(newpath, strAttachName));
                                                temp = Path.Combine(newpath, strAttachName);
                                                strAttachPaths = strAttachPaths + temp + ";";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (strAttachPaths != null && strAttachPaths != "")
                        {
                            // Removes the trailing separator, so "C:\m\x.txt;C:\m\y.txt;" becomes
                            // "C:\m\x.txt;C:\m\y.txt".
                            attachments =  strAttachPaths.Remove(strAttachPaths.Length-1);
                        }
                        else
                        {
                            attachments = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Files extracted before the failure stay on disk, but their paths are lost
                // because null is returned.
                m_objLogFile.Error("BulkNSFClass  : getAttachment :  On " + ex.StackTrace + ex.Message+"File Name: " );
                return null;
            }
            return attachments;
        }



        /// <summary>
        /// Returns ContactTable filled from the "($People)" view. It returns null if anything
        /// throws, and in that case _ContactsView and _ContactsDoc keep their last values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataTable getContactTable(NotesSession _lotusNotesServerSession)
        {
            int ContactsCount = 0;
            // createContactTable runs before the view is read, because both AddBlankContactTable
            // and the loop below write into ContactTable.
            createContactTable();
            try
            {
                _ContactsView = _serverDatabase.GetView("($People)");
                // A database without the view still yields a table, holding one placeholder row
                // instead of no rows.
                if (_ContactsView == null)
                {
                    AddBlankContactTable();
                }
                else
                {
                    _ContactsDoc = _ContactsView.GetFirstDocument();
                    if (_ContactsDoc == null)
                    {
                        AddBlankContactTable();
                    }
                    // _ContactsDoc is passed by ref, so addContactTableData may replace it.
                    // GetNextDocument then continues from whatever document that call leaves
                    // behind.
                    while (_ContactsDoc != null)
                    {
                        addContactTableData(_ContactsView, ref _ContactsDoc);
                        ContactsCount++;
                        _ContactsDoc = _ContactsView.GetNextDocument(_ContactsDoc);
                    }
                }
                // The view and document fields are cleared after a successful walk, so the
                // returned table is the only result kept.
                _ContactsDoc = null;
                _ContactsView = null;
                return ContactTable;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFClass class : getContactTable :  On " + ex.StackTrace + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds a placeholder row by position from a 167-element array. It sets position 0 to 0,
        /// position 1 to "Contact", positions 7 and 10 to DateTime.MinValue and position 166 to
        /// "True". All other positions are left null. The positions must line up with the columns
        /// created by createContactTable for Rows.Add to accept these values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddBlankContactTable()
        {
            var blankRow = new object[167];
            blankRow[0] = 0;
            blankRow[1] = "Contact";
            blankRow[7] = DateTime.MinValue;
            blankRow[10] = DateTime.MinValue;
            blankRow[166] = "True";
            ContactTable.Rows.Add(blankRow);
        }
    }
}
