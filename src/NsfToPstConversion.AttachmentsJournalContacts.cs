/*
 * Moves data from a Notes database into PST output. It defines the MailTable columns, saves
 * document attachments to a folder on disk, and migrates journal and contact documents. The three
 * attachment methods share the counter m_siAttachCnt. When a cleaned file name already exists in
 * the target folder, each of them saves the new copy in a fresh Dup_N subfolder. The journal and
 * contact methods work in two passes over a view. The first pass collects NoteIDs. The second pass
 * fetches each document by ID, calls checkMergePSTFileSize, then hands the document to an add
 * method, and finally appends one summary row to FolderListDataTable. The view and document fields
 * are released and cleared before each method returns, so a later call starts from null fields.
 */
namespace PrinoVex.MailMigration
{
    #region Directives
    using System;
    using System.Collections.Generic;
    using Domino;
    using PrinoVex.MailMigration;
    using PrinoVex.Gadgets;
    using System.Data.SqlClient;
    using System.Data;
    using System.IO;
    using System.Configuration;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;    
    using PDFView;
    using System.Collections;
    using log4net;
    using Redemption;
    #endregion

    internal partial class NsfToPstConversion
    {
        #region Mail Migration

        /// <summary>
        /// To create Mail table to store the coresponding fields
        /// before creating a msg file in temp directory
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void createMailTable()
        {
            // Only the schema is built here; no rows are added. Any exception is logged and
            // swallowed, for example a DuplicateNameException from adding a column name twice.
            // MailTable then keeps only the columns added before the failure.
            try
            {
                // A new DataTable replaces whatever MailTable referenced before, so rows held by
                // an earlier instance are not carried into the new one.
                MailTable = new DataTable();

                // Columns take ordinals in the order of these Add calls: Parent_Id is 0,
                // Folder_Name 1, Folder_Path 2, and so on. Inserting or reordering a column shifts
                // every later ordinal for code that fills rows by index.
                MailTable.Columns.Add("Parent_Id", typeof(int));
                MailTable.Columns.Add("Folder_Name", typeof(string));
                MailTable.Columns.Add("Folder_Path", typeof(string));

                MailTable.Columns.Add("Received", typeof(string));
                MailTable.Columns.Add("MIME_Version", typeof(string));
                MailTable.Columns.Add("In_Reply_To", typeof(string));
                MailTable.Columns.Add("References", typeof(string));
                // DeliveredDate is the only DateTime column. A value stored into it must convert
                // to DateTime or be DBNull, otherwise the DataRow setter throws ArgumentException.
                MailTable.Columns.Add("DeliveredDate", typeof(DateTime));
                // "form" and "From" are spelled differently, not just cased differently, so they
                // are two separate columns.
                MailTable.Columns.Add("form", typeof(string));
                MailTable.Columns.Add("From", typeof(string));
                MailTable.Columns.Add("AltFrom", typeof(string));
                
                MailTable.Columns.Add("Logo", typeof(string));
                MailTable.Columns.Add("dLogo", typeof(string));
                
                MailTable.Columns.Add("UseApplet", typeof(string));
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
                
                MailTable.Columns.Add("Subject", typeof(string));                
                MailTable.Columns.Add("Body", typeof(string));
                MailTable.Columns.Add("bodyFormat", typeof(string));
                
                MailTable.Columns.Add("Size", typeof(string));                
                MailTable.Columns.Add("Empty", typeof(string));
                MailTable.Columns.Add("Attachments", typeof(string));
                                
                MailTable.Columns.Add("Verifier", typeof(string));
                MailTable.Columns.Add("UniversalID", typeof(string));
                MailTable.Columns.Add("Signer", typeof(string));
                MailTable.Columns.Add("NotesURL", typeof(string));
                MailTable.Columns.Add("NameOfProfile", typeof(string));
                MailTable.Columns.Add("Key", typeof(string));
                MailTable.Columns.Add("HttpURL", typeof(string));
                
                MailTable.Columns.Add("Author", typeof(string));
                MailTable.Columns.Add("EncryptionKey", typeof(string));
                                
                // The flag columns from here on are typed bool, so values set into them must
                // convert to a boolean or be DBNull.
                MailTable.Columns.Add("IsProfile", typeof(bool));
                MailTable.Columns.Add("IsNewNote", typeof(bool));
                MailTable.Columns.Add("IsEncrypted", typeof(bool));
                MailTable.Columns.Add("IsDeleted", typeof(bool));
                MailTable.Columns.Add("IsSigned", typeof(bool));
                MailTable.Columns.Add("IsResponse", typeof(bool));
                MailTable.Columns.Add("HasEmbedded", typeof(bool));
                MailTable.Columns.Add("IsUIDocOpen", typeof(bool));
                MailTable.Columns.Add("IsValid", typeof(bool));
                MailTable.Columns.Add("SentByAgent", typeof(bool));
                MailTable.Columns.Add("SaveMessageOnSend", typeof(bool));
                MailTable.Columns.Add("SignOnSend", typeof(bool));
                
                // FTSearchScore and FlagStatus are int columns, DeliveryPriority stays a string,
                // and ReturnReceiptStatus is bool.
                MailTable.Columns.Add("FTSearchScore", typeof(int));
                MailTable.Columns.Add("DeliveryPriority", typeof(string));
                MailTable.Columns.Add("FlagStatus", typeof(int));
                MailTable.Columns.Add("ReturnReceiptStatus", typeof(bool)); 
            }
            catch (Exception e)
            {
                // The exception is only logged. The caller is not told that the schema may be
                // incomplete.
                m_objLogFile.Error("NsfToPstConversion  -> createMailTable() :  On " + e.StackTrace + e.Message);
            }
        }

        /// <summary>
        /// To replace any of the invalid file name chars in the file path with '_'.
        /// </summary>
        /// <param name="p_strFilePath">Complete file path to validate</param>
        /// <returns>Validated file path</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string replaceInvalidChars(string p_strFilePath)
        {
            // Stays null if the input is null: the first Replace throws NullReferenceException,
            // the catch logs it, and null is returned.
            string l_strNewFilePath = null;
            try
            {
                l_strNewFilePath = p_strFilePath;

                //Invalid File Characters Are [:, \, /,?, < >, |, *,  "]
                char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                

                // Each invalid character is replaced in turn. On Windows the list includes '\\',
                // '/' and ':', so a whole path loses its separators: C:\Temp\a?b.txt becomes
                // C__Temp_a_b.txt.
                foreach (char c in invalidFileNameChars)
                {
                    l_strNewFilePath = l_strNewFilePath.Replace(c, '_');
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> replaceInvalidChars() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return l_strNewFilePath;
        }

        /// <summary>
        /// To save all the attachments of the document in the specific
        /// attachment folder. If any attachment file name is already present the attachment
        /// is saved in a Dup_[index] folder.
        /// </summary>
        /// <param name="docAttachment">Current document</param>
        /// <param name="FolderName">Current folder name</param>
        /// <param name="p_strAttachmentPath">Attachment save path</param>
        /// <returns>Return semicolon separated list of attachment paths saved in the 
        /// attachment path</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string getAttachment(NotesDocument docAttachment, string FolderName, string p_strAttachmentPath)
        {
            // Stays null unless at least one file is extracted. Callers therefore get null, never
            // an empty string, when nothing is saved.
            string returnTabDelVal = null;
            // Collects each extracted full path followed by ';'; the last separator is trimmed
            // before returning.
            string attachTab = null;
            string strAttachName = null;
            try
            {
                // The COM Items property is read as an object array. If the cast yields null, the
                // method returns null before anything is written to disk.
                object[] items = docAttachment.Items as object[];
                string[] arrNameParts = null;
                if (items == null)
                    return returnTabDelVal;

                if (items.Length > 0)
                {
                    // Every item named $FILE is visited, so a document with several $FILE items
                    // has all of their values processed. No list of names already seen is kept
                    // here, so a name repeated across items is extracted again into a Dup_N
                    // folder.
                    foreach (NotesItem itm in items)
                    {
                        if (itm.Name == "$FILE")
                        {
                            string fileName = (itm.Values as object[])[0] as string;
                            foreach (object objAttachName in (itm.Values as object[]))
                            {
                                // A null value ends this item's loop, so any values after it in
                                // the same item are not processed.
                                if (objAttachName == null)
                                    break;

                                // The raw item value is used as the attachment name. If
                                // GetAttachment returns null, nothing is saved for this value and
                                // the loop moves on.
                                NotesEmbeddedObject f_objNotesEmbAttachfile = docAttachment.GetAttachment(objAttachName.ToString());

                                if (f_objNotesEmbAttachfile != null)
                                {
                                    string attachName = objAttachName.ToString();
                                    if (attachName != null && attachName != "")
                                    {
                                        // Only the text after the last comma is kept; for example,
                                        // "x,y,report.pdf" becomes "report.pdf".
                                        if (attachName.Contains(","))
                                        {
                                            arrNameParts = attachName.Split(new char[]{','});
                                            attachName = arrNameParts[arrNameParts.Length - 1];
                                        }

                                        //Repalace Invalid Characters
                                        //Invalid File Characters Are [:, \, /,?, < >, |, *,  "]
                                        char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                                        
                                        foreach (char c in invalidFileNameChars)
                                        {
                                            attachName = attachName.Replace(c, '_');
                                        }

                                        // The collision check looks only at the top-level
                                        // attachment folder, not inside earlier Dup_ folders.
                                        FileInfo f1 = new FileInfo(Path.Combine(p_strAttachmentPath, attachName));
                                        if (f1.Exists)
                                        {
                                            // m_siAttachCnt and m_objLogFile must be static
                                            // because this method is static. The counter is shared
                                            // with the other attachment methods and is only
                                            // incremented here, so every collision gets a new
                                            // folder: with the counter at 3, a second report.pdf
                                            // is saved as Dup_4\report.pdf.
                                            m_siAttachCnt++;
                                            String path = Path.Combine(p_strAttachmentPath, "Dup_" + m_siAttachCnt);
                                            Directory.CreateDirectory(path);

                                            strAttachName = Path.Combine(path, attachName);
                                            try
                                            {
                                                // A failed extraction is logged with the folder and
                                                // attachment names, and its path is left out of the
                                                // result. The loop then continues with the next
                                                // value.
                                                f_objNotesEmbAttachfile.ExtractFile(strAttachName);
                                                attachTab = attachTab + strAttachName + ';';
                                            }
                                            catch (Exception subEx)
                                            {
                                                m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile() in Dup Folder] :: " + subEx.Message);
                                                m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                m_objLogFile.Error(" Attachment Name :: " + attachName);
                                            }
                                        }
                                        else
                                        {
                                            strAttachName = Path.Combine(p_strAttachmentPath, attachName);
                                            try
                                            {
                                                f_objNotesEmbAttachfile.ExtractFile(strAttachName);
                                                attachTab = attachTab + strAttachName + ';';
                                            }
                                            catch (Exception subEx)
                                            {
                                                m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile()] :: " + subEx.Message);
                                                m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                m_objLogFile.Error(" Attachment Name :: " + attachName);
                                            }
                                        }
                                    }
                                }
                                // Each embedded object is released right after its value is
                                // handled, whether or not extraction succeeded. This keeps COM
                                // references from building up over many attachments.
                                if (f_objNotesEmbAttachfile != null)
                                    Marshal.ReleaseComObject(f_objNotesEmbAttachfile);
                                f_objNotesEmbAttachfile = null;
                            }
                        }
                    }
                    // The trailing ';' is removed, so two saved files give
                    // "<p_strAttachmentPath>\a.txt;<p_strAttachmentPath>\b.pdf". When nothing was
                    // saved, the result stays null.
                    if (attachTab != null && attachTab != "")
                        returnTabDelVal = attachTab.Remove(attachTab.Length - 1);
                    else
                        returnTabDelVal = null;
                }
            }
            catch (Exception e)
            {
                // An unexpected error returns null and discards the paths gathered so far. Files
                // already extracted remain on disk.
                m_objLogFile.Error("NsfToExchangeConversion  -> getAttachment() : " + e.Message);
                m_objLogFile.Error(" Stack Strace : "+ e.StackTrace);
                return null;
            }
            return returnTabDelVal;
        }

        /// <summary>
        /// To save all the attachments of the document in the specific
        /// attachment folder. If any attachment file name is already present the attachment
        /// is saved in a Dup_[index] folder.
        /// </summary>
        /// <param name="docAttachment">Current document</param>
        /// <param name="FolderName">Current folder name</param>
        /// <param name="p_strAttachmentPath">Attachment save path</param>        
        /// <returns>Return list of attachment paths saved in the 
        /// attachment path</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArrayList getMailAttachments(NotesDocument docAttachment, string FolderName, string p_strAttachmentPath,string subjectName)
        {
            string strAttachName = null;
            // returnVal is assigned first inside the try, before anything can throw. The method
            // therefore returns a list, possibly empty, and never null.
            ArrayList returnVal = null;
            ArrayList arlstAttachList=null;
            string embedAttachTmpName = null;
            
            try
            {

                returnVal = new ArrayList();
                // arlstAttachList holds the embedded object names already handled for this
                // document, so a file named more than once in $FILE values is extracted only once.
                arlstAttachList = new ArrayList();

                object[] items = docAttachment.Items as object[];
                string[] arrNameParts = null;

                // If Items is not an object array, items is null and reading Length throws. The
                // outer catch logs this, and the empty list is returned.
                if (items.Length > 0)
                {
                    for (int j = 0; j < items.Length; j++)
                    {
                        // Each item has its own try, so an error on one item is logged with its
                        // stack trace and the remaining items are still read.
                        try
                        {
                            NotesItem itm = items[j] as NotesItem;
                            if (itm.Name == "$FILE")
                            {
                                foreach (object objAttachName in (itm.Values as object[]))
                                {
                                    // A second try per value keeps one bad attachment from
                                    // stopping the other values of the same $FILE item.
                                    try
                                    {
                                        if (objAttachName == null)
                                            break;

                                        NotesEmbeddedObject f_objNotesEmbAttachfile = docAttachment.GetAttachment(objAttachName.ToString());

                                        if (f_objNotesEmbAttachfile != null)
                                        {
                                            // Unlike getAttachment, the file name comes from the
                                            // embedded object's Name rather than from the raw item
                                            // value.
                                            string attachName = f_objNotesEmbAttachfile.Name;
                                            // Names are compared before comma splitting and
                                            // character replacement. Two names that differ only
                                            // there are both extracted, and the Dup_N folder logic
                                            // keeps them apart on disk.
                                            if (!arlstAttachList.Contains(attachName))
                                            {
                                                arlstAttachList.Add(attachName);

                                                if (attachName != null && attachName != "")
                                                {
                                                    if (attachName.Contains(","))
                                                    {
                                                        arrNameParts = attachName.Split(new char[] { ',' });
                                                        attachName = arrNameParts[arrNameParts.Length - 1];
                                                    }

                                                    //Repalace Invalid Characters
                                                    //Invalid File Characters Are [:, \, /,?, < >, |, *,  "]
                                                    char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

                                                    foreach (char c in invalidFileNameChars)
                                                    {
                                                        attachName = attachName.Replace(c, '_');
                                                    }

                                                    // If the cleaned name already exists directly under
                                                    // p_strAttachmentPath, the file goes into a new
                                                    // Dup_N subfolder numbered by the shared counter.
                                                    // Otherwise it is written straight into
                                                    // p_strAttachmentPath.
                                                    FileInfo f1 = new FileInfo(Path.Combine(p_strAttachmentPath, attachName));
                                                    if (f1.Exists)
                                                    {
                                                        m_siAttachCnt++;
                                                        String path = Path.Combine(p_strAttachmentPath, "Dup_" + m_siAttachCnt);
                                                        Directory.CreateDirectory(path);

                                                        embedAttachTmpName = Path.Combine(path, attachName);
                                                        try
                                                        {
                                                            f_objNotesEmbAttachfile.ExtractFile(embedAttachTmpName);
                                                            // Only successful extractions are listed, so the
                                                            // result can be shorter than the number of $FILE
                                                            // values.
                                                            returnVal.Add(embedAttachTmpName);
                                                        }
                                                        catch (Exception subEx)
                                                        {
                                                            m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile() in Dup Folder] :: " + subEx.Message);
                                                            m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                            m_objLogFile.Error(" Attachment Name :: " + attachName);
                                                            m_objLogFile.Error("Subject Name : " + subjectName);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        embedAttachTmpName = Path.Combine(p_strAttachmentPath, attachName);
                                                        try
                                                        {
                                                            f_objNotesEmbAttachfile.ExtractFile(embedAttachTmpName);
                                                            returnVal.Add(embedAttachTmpName);
                                                        }
                                                        catch (Exception subEx)
                                                        {
                                                            m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile()] :: " + subEx.Message);
                                                            m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                            m_objLogFile.Error(" Attachment Name :: " + attachName);
                                                            m_objLogFile.Error(" Subject Name : " + subjectName);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // The embedded object is released on every path through
                                        // this value except when an exception skips to the catch
                                        // below.
                                        if (f_objNotesEmbAttachfile != null)
                                            Marshal.ReleaseComObject(f_objNotesEmbAttachfile);

                                        f_objNotesEmbAttachfile = null;
                                    }
                                    catch (Exception InneEx)
                                    {
                                        m_objLogFile.Error("NsfToPstConversion  -> getMailAttachment[Inner Attachment For-Loop]() : " + InneEx.Message);
                                        m_objLogFile.Error(" Stack Strace : " + InneEx.StackTrace);
                                    }
                                }
                            }
                        }
                        catch (Exception subEx)
                        {
                            m_objLogFile.Error("NsfToPstConversion  -> getMailAttachment[Item For-Loop]() : " + subEx.Message);
                            m_objLogFile.Error(" Stack Strace : " + subEx.StackTrace);
                        }
                    }


                }
            }
            catch (Exception e)
            {
                // On an outer failure the list built so far is returned rather than dropped,
                // unlike getAttachment, which returns null. The subject is logged to identify the
                // document.
                m_objLogFile.Error("NsfToPstConversion  -> getMailAttachment() : " + e.Message);
                m_objLogFile.Error(" Stack Strace : " + e.StackTrace);
                m_objLogFile.Error("Subject Name : " + subjectName);
            }
            return returnVal;
        }

        /// <summary>
        /// To save all the attachments listed in the $FILE item of the document in the specific
        /// attachment folder. If any attachment file name is already present the attachment
        /// is saved in a Dup_[index] folder.
        /// </summary>
        /// <param name="docAttachment">Current document</param>
        /// <param name="FolderName">Current folder name</param>
        /// <param name="p_strAttachmentPath">Attachment save path</param>        
        /// <returns>Return list of attachment paths saved in the 
        /// attachment path</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArrayList tempAttachments(NotesDocument docAttachment, string FolderName, string p_strAttachmentPath, string subjectName)
        {
            string strAttachName = null;
            ArrayList returnVal = null;
            ArrayList arlstAttachList = null;
            string embedAttachTmpName = null;
            try
            {
                // The list is created before anything can throw, so callers always receive a
                // non-null list.
                returnVal = new ArrayList();
                arlstAttachList = new ArrayList();
                object[] items = docAttachment.Items as object[];
                string[] arrNameParts = null;

                // The check counts all of the document's items, but only the values of the $FILE
                // item are processed below.
                if (items.Length > 0)
                {
                    strAttachName = string.Empty;
                    for (int i = 0; i < ((object[])docAttachment.GetItemValue("$FILE")).Length; i++)
                    {
                        string attchName = (((object[])docAttachment.GetItemValue("$FILE")))[i] as string;
                        strAttachName += attchName + ";";
                    }
                    var f_objAttcahments = (object[])docAttachment.GetItemValue("$FILE");
                    // When $FILE has no values, indexing [0] throws. The outer catch logs it, and
                    // the list, still empty at this point, is returned.
                    var str =  ((object[])docAttachment.GetItemValue("$FILE"))[0] as string;
                    
                    if (str != "" && str != null && f_objAttcahments.Length > 1)
                    {
                    var str2 = ((object[])docAttachment.GetItemValue("$FILE"))[1] as string;
                    }


                    // Values are walked in order, and a null value ends the loop. There is no
                    // per-value try, so an exception at any step, such as folder creation, also
                    // ends the loop, and the paths collected so far are returned.
                    foreach (var objAttachName in f_objAttcahments)
                    {
                        if (objAttachName == null)
                            break;

                        NotesEmbeddedObject f_objNotesEmbAttachfile = docAttachment.GetAttachment(objAttachName.ToString());

                        if (f_objNotesEmbAttachfile != null)
                        {
                            string attachName = f_objNotesEmbAttachfile.Name;
                            // The same per-document name list as in getMailAttachments keeps a
                            // repeated attachment name from being extracted twice.
                            if (!arlstAttachList.Contains(attachName))
                            {
                                arlstAttachList.Add(attachName);

                                if (attachName != null && attachName != "")
                                {
                                    if (attachName.Contains(","))
                                    {
                                        arrNameParts = attachName.Split(new char[] { ',' });
                                        attachName = arrNameParts[arrNameParts.Length - 1];
                                    }

                                    //Repalace Invalid Characters
                                    //Invalid File Characters Are [:, \, /,?, < >, |, *,  "]
                                    char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                                    foreach (char c in invalidFileNameChars)
                                    {
                                        attachName = attachName.Replace(c, '_');
                                    }

                                    FileInfo f1 = new FileInfo(Path.Combine(p_strAttachmentPath, attachName));
                                    // A clash with an existing file increments the shared counter
                                    // and writes into a new Dup_N folder; for example, with the
                                    // counter at 7, the file lands in Dup_8.
                                    if (f1.Exists)
                                    {
                                        m_siAttachCnt++;
                                        String path = Path.Combine(p_strAttachmentPath, "Dup_" +
                                            m_siAttachCnt);
                                        Directory.CreateDirectory(path);

                                        embedAttachTmpName = Path.Combine(path, attachName);
                                        try
                                        {
                                            f_objNotesEmbAttachfile.ExtractFile(embedAttachTmpName);
                                            returnVal.Add(embedAttachTmpName);
                                        }
                                        catch (Exception subEx)
                                        {
                                            m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile() in Dup Folder] :: " + subEx.Message);
                                            m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                            m_objLogFile.Error(" Attachment Name :: " + attachName);
                                            m_objLogFile.Error("Subject Name : " + subjectName);

                                        }
                                    }
                                    else
                                    {
                                        embedAttachTmpName = Path.Combine(p_strAttachmentPath, attachName);
                                        try
                                        {
                                            f_objNotesEmbAttachfile.ExtractFile(embedAttachTmpName);
                                            // Only files that extracted without error are added to
                                            // the returned list.
                                            returnVal.Add(embedAttachTmpName);
                                        }
                                        catch (Exception subEx)
                                        {
                                            m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile()] :: " + subEx.Message);
                                            m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                            m_objLogFile.Error(" Attachment Name :: " + attachName);
                                            m_objLogFile.Error(" Subject Name : " + subjectName);
                                        }
                                    }
                                }
                            }
                        }
                        // Releases the COM reference for this value before the next GetAttachment
                        // call.
                        if (f_objNotesEmbAttachfile != null)
                            Marshal.ReleaseComObject(f_objNotesEmbAttachfile);
                        f_objNotesEmbAttachfile = null;
                    }
                }

            }
            catch (Exception e)
            {
                m_objLogFile.Error("NsfToPstConversion  -> getMailAttachment() : " + e.Message);
                m_objLogFile.Error(" Stack Strace : " + e.StackTrace);
                // The subject is logged so the failing document can be located.
                m_objLogFile.Error("Subject Name : " + subjectName);
            }
            return returnVal;
        }

        /// <summary>
        /// To migrate Journal in notes to the PST
        /// </summary>
        /// <param name="attachPath">Temp attachment path</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getJournalTable(string attachPath)
        {
            int i = 0;
            // Counts NoteIDs gathered in the first pass. When Util.IsFullVersion() is false, this
            // counter limits how many are gathered.
            int totalSeqCount = 0;

            try
            {
                int iParentId = 0;
                string strFolderName = "Journal";
                // The PST folder name comes from the Journal app setting, and a missing or empty
                // value falls back to "Journal". The same string is used as the folder path, with
                // parent id 0.
                strFolderName = ConfigurationManager.AppSettings.Get("Journal");
                if (strFolderName == "" || strFolderName == null)
                    strFolderName = "Journal";
                string strFolderPath = strFolderName;

                // ($Journal) is tried first, and ($All) is the fallback. The fallback can contain
                // any kind of document, which is why each document's Form is checked in the second
                // pass.
                _JournalView = _serverDatabase.GetView("($Journal)");
                if (_JournalView == null)
                {
                    _JournalView = _serverDatabase.GetView("($All)");      
                }
                // Called before the view is checked, so the folder is requested even when neither
                // view was found.
                createJournalTypeFolders(iParentId, strFolderName, strFolderPath);

                if (_JournalView != null)
                {
                    //Get the first document in the Journal view
                    _JournalDoc = _JournalView.GetFirstDocument();

                    if (_JournalDoc != null)
                    {
                        int noOfJournalEntries = 0;
                        int cntr = 0;

                        
                        ArrayList arlstJournalDoc = null;

                        // AllEntries.Count bounds the first pass. An empty view skips both passes,
                        // and no FolderListDataTable row is added.
                        if (_JournalView.AllEntries.Count > 0)
                        {
                            noOfJournalEntries = _JournalView.AllEntries.Count;

                            arlstJournalDoc = new ArrayList();

                            try
                            {
                                // First pass: only NoteIDs are collected, walking the view with
                                // GetNextDocument. The documents are fetched again by ID in the
                                // second pass, so this walk holds only one or two documents at a
                                // time.
                                while (cntr < noOfJournalEntries)
                                {
                                    // The check runs before the increment, so totalSeqCount values
                                    // 0 through 15 pass and 16 breaks. At most 16 IDs are
                                    // collected when Util.IsFullVersion() is false.
                                    if (!Util.IsFullVersion())
                                        if (totalSeqCount > 15)
                                            break;
                                    totalSeqCount = totalSeqCount + 1;


                                    arlstJournalDoc.Add(_JournalDoc.NoteID);                           
                                

                                    // The current document is kept aside because GetNextDocument
                                    // needs it as its starting point. It is released only after
                                    // the next document has been obtained.
                                    NotesDocument _docTmpJrlDoc = _JournalDoc;
                                    _JournalDoc = _JournalView.GetNextDocument(_JournalDoc);
                                    if (_JournalDoc == null)
                                        break;
                                    Marshal.ReleaseComObject(_docTmpJrlDoc);
                                    //Increment the counter
                                    cntr++;
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.Error("[Journal While Loop] ::" + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" +  ex.StackTrace);
                            }

                            // Releases the document the first pass was still holding, including
                            // when the loop ended by exception, before the second pass reuses the
                            // field.
                            if (_JournalDoc != null)
                                Marshal.ReleaseComObject(_JournalDoc);
                            _JournalDoc = null;

                            try
                            {

                                // Second pass: the cap matches the first, because m > 15 breaks,
                                // so at most indices 0 to 15 are processed when
                                // Util.IsFullVersion() is false.
                                for (int m = 0; m < arlstJournalDoc.Count; m++)
                                {
                                    if (!Util.IsFullVersion())
                                        if (m > 15)
                                            break;

                                    try
                                    {
                                    // Each document is fetched again by the NoteID stored in the
                                    // first pass.
                                    _JournalDoc = _serverDatabase.GetDocumentByID(arlstJournalDoc[m].ToString());
                                    //Get Message Type.. only JournalEntry documents are exported 
                                    string strForm = ((object[])_JournalDoc.GetItemValue("Form"))[0] as string;

                                    // Documents whose first Form value is not JournalEntry are
                                    // skipped without logging. This filters out mail and other
                                    // documents when the ($All) view is used.
                                    if (strForm == "JournalEntry")
                                    {

                                        // Runs before each entry is added, so addJournalTableData
                                        // always follows that check. It receives the same parent
                                        // id, name and path used to create the folder above,
                                        // together with olFolderJournal.
                                        checkMergePSTFileSize(iParentId, strFolderName, strFolderPath, Redemption.rdoDefaultFolders.olFolderJournal, false, 4);
                                        
                                        addJournalTableData(_JournalDoc, attachPath, strFolderPath);
                                    }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The failing index is logged, and the loop continues with
                                        // the next NoteID.
                                        m_objLogFile.Error("View Name : Journal Journal Index -> " + m.ToString());
                                        m_objLogFile.Error("NsfToPST Conversion -> getJournalTable[Inside ForLoop-GetJournalId]"
                                            + ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    }
                                    i = i + 1;
                                    
                                    // The document is released after every index, whether it was
                                    // exported, skipped or failed.
                                    if (_JournalDoc != null)
                                        Marshal.ReleaseComObject(_JournalDoc);
                                    _JournalDoc = null;
                                }

                                
                                // One summary row is added after the second pass: column 0 the
                                // folder path, column 1 m_iJournalCnt, column 2 the item count of
                                // m_objDestFolder at this point. If an exception leaves the for
                                // loop, this row is not added.
                                DataRow drFolder = FolderListDataTable.NewRow();
                                drFolder[0] = strFolderPath;
                                drFolder[1] = m_iJournalCnt;
                                drFolder[2] = m_objDestFolder.Items.Count;
                                FolderListDataTable.Rows.Add(drFolder);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.Error("[Journal For Loop] ::" + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" +  ex.StackTrace);
                            }
                        }
                    }
                }


            }
            catch (Exception er)
            {
                m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                m_objLogFile.Error("NsfToPstConversion class -> getJournalTable() : " + er.Message);
                m_objLogFile.Error("Stack Strace :: " + er.StackTrace);
            }
            // Final cleanup runs on every path that reaches here. It releases the view and any
            // document still held and clears both fields.
            if (_JournalDoc != null)
                Marshal.ReleaseComObject(_JournalDoc);
            _JournalDoc = null;
            if (_JournalView != null)
                Marshal.ReleaseComObject(_JournalView);
            _JournalView = null;            
        }

        /// <summary>
        /// To migrate all Contacts in NSF to the PST
        /// </summary>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getContactTable()
        {
            int i = 0;
            int totalSeqCount = 0;

            // createContactTable runs before the try, so an exception thrown by it is not caught
            // by this method.
            createContactTable();

            try
            {
                int iParentId = 0;
                // The folder name comes from the Contact app setting and falls back to "Contacts"
                // when the setting is missing or empty. The same string is used as the path.
                string strFolderName = ConfigurationManager.AppSettings.Get("Contact");
                if (strFolderName == "" || strFolderName == null)
                {
                    strFolderName = "Contacts";
                }
                string strFolderPath = strFolderName;

                // ($People) is preferred and ($Contacts) is the fallback. Unlike the journal pass,
                // no Form filter is applied later, so every document reached in the chosen view is
                // migrated.
                _ContactsView = _serverDatabase.GetView("($People)");
                if (_ContactsView == null)
                {
                    _ContactsView = _serverDatabase.GetView("($Contacts)");
                }
                // Called before the view is checked, so the folder is requested even when neither
                // view was found.
                createContactTypeFolders(iParentId, strFolderName, strFolderPath);
                if (_ContactsView != null)
                {
                    //Get the first document in the Contacts view
                    _ContactsDoc = _ContactsView.GetFirstDocument();

                    if (_ContactsDoc != null)
                    {
                        int noOfContactEntries = 0;
                        int cntr = 0;

                        // The summary row is started before the passes. Column 1 is the view's
                        // full entry count, not the number migrated, so with the 16-document cap
                        // it can exceed what was exported.
                        DataRow drFolder = FolderListDataTable.NewRow();

                        drFolder[0] = strFolderPath;
                        drFolder[1] = _ContactsView.AllEntries.Count;

                        ArrayList arlstContactDoc = null;

                        if (_ContactsView.AllEntries.Count > 0)
                        {
                            noOfContactEntries = _ContactsView.AllEntries.Count;

                            arlstContactDoc = new ArrayList();

                            try
                            {
                                //Collect the note ids of the contact documents
                                while (cntr < noOfContactEntries)
                                {
                                    // Same cap as the journal pass: totalSeqCount values 0 to 15
                                    // pass, so at most 16 NoteIDs are collected when
                                    // Util.IsFullVersion() is false.
                                    if (!Util.IsFullVersion())
                                        if (totalSeqCount > 15)
                                            break;
                                    totalSeqCount = totalSeqCount + 1;
                               

                                arlstContactDoc.Add(_ContactsDoc.NoteID);

                                // The current document is held until GetNextDocument has returned
                                // the next one, and only then released.
                                NotesDocument _docTmpCntDoc = _ContactsDoc;
                                _ContactsDoc = _ContactsView.GetNextDocument(_ContactsDoc);
                                if (_ContactsDoc == null)
                                    break;

                                Marshal.ReleaseComObject(_docTmpCntDoc);
                                //Increment the counter
                                cntr++;
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.Error("[Contacts While Loop] ::" + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" +  ex.StackTrace);
                            }

                            // Releases the document left from the first pass before the field is
                            // reused.
                            if (_ContactsDoc != null)
                                Marshal.ReleaseComObject(_ContactsDoc);
                            _ContactsDoc = null;

                            try
                            {                        
                                for (int m = 0; m < arlstContactDoc.Count; m++)
                                {
                                    try
                                    {
                                        // The cap check sits inside the per-index try; m > 15
                                        // breaks the loop.
                                        if (!Util.IsFullVersion())
                                            if (m > 15 )
                                                break;


                                        _ContactsDoc = _serverDatabase.GetDocumentByID(arlstContactDoc[m].ToString());

                                            // Runs before each contact is added, with the same
                                            // folder identity used to create the folder and
                                            // olFolderContacts.
                                            checkMergePSTFileSize(iParentId, strFolderName, strFolderPath, Redemption.rdoDefaultFolders.olFolderContacts, false, 2);
                                            addContactTableData(_ContactsDoc);


                                        i = i + 1;
                                        // Released on the normal path after each contact is added.
                                        if (_ContactsDoc != null)
                                            Marshal.ReleaseComObject(_ContactsDoc);
                                        _ContactsDoc = null;
                                    }
                                    catch (Exception ex)
                                    {
                                        // The failing index is logged, and the next NoteID is
                                        // still processed.
                                        m_objLogFile.Error("View Name : Contact Contact Index -> " + m.ToString());
                                        m_objLogFile.Error("NsfToPST Conversion -> getContactTable[Inside ForLoop-GetContactId]"
                                            + ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    }
                                }
                                
                                // Column 2 takes the item count of m_objDestFolder after all
                                // contacts are handled. The row is added only if the for loop
                                // completes without an escaping exception.
                                drFolder[2] = m_objDestFolder.Items.Count;
                                FolderListDataTable.Rows.Add(drFolder);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.Error("[Contacts For Loop] ::" + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" +  ex.StackTrace);
                            }
                            
                        }                
                    }
                }

            }
            catch (Exception er)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> getContactTable() : " + er.Message);
                m_objLogFile.Error("Stack Strace :: " + er.StackTrace);
            }
            // Final cleanup releases the view and any document still held and clears both fields.
            if (_ContactsDoc != null)
                Marshal.ReleaseComObject(_ContactsDoc);
            _ContactsDoc = null;
            if (_ContactsView != null)
                Marshal.ReleaseComObject(_ContactsView);
            _ContactsView = null;            
        }

        /// <summary>
        /// If contact fols are not present in DB.. create blank folder for Every NSF file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddBlankContactTable()
        {
            // Builds one ContactTable row from a 167-slot array; every slot not set below stays
            // null. Rows.Add throws ArgumentException if the array is longer than the table's
            // column count.
            object[] rowValues = new object[167];
            rowValues[0] = 0;
            rowValues[1] = "Contact";
            // Slots 7 and 10 get DateTime.MinValue rather than null, while slot 0 is 0 and slot 1
            // is the text "Contact".
            rowValues[7] = DateTime.MinValue;
            rowValues[10] = DateTime.MinValue;
            rowValues[166] = "True";
            // No exception is caught here, so a null ContactTable or a value that does not fit its
            // column type reaches the caller.
            ContactTable.Rows.Add(rowValues);
        }
		#endregion
    }
}
