/*
 * Copies the documents of a Notes view into a PST store through Redemption, and rolls over to a
 * new PST file when the current one grows too large. OtherFolderExec first walks the view from the
 * shared cursor _FolderDoc and collects NoteIDs. It then reopens each document by ID and routes it
 * by its Form item: mail goes through createMailTypeFolders, checkMergePSTFileSize and
 * m_objNSFUtil.AddMailTableData; contacts get a contact folder and addContactTableData; calendar,
 * task and journal entries are only logged and counted. checkMergePSTFileSize uses getNewPstName
 * and createNewPST to replace m_objRDOSession, m_objDestPstStore, m_StrPstPath and m_StrPstName,
 * then rebuilds m_objDestFolder in the new store. createMailItem writes into whatever
 * m_objDestFolder holds and saves to a "_Mails" directory of .msg files when the store save fails;
 * importMSGFiles later pulls those files into m_objDestFolder and removes the directory.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;
using log4net;
using log4net.Config;
using System.Security.Cryptography;
using PrinoVex.Gadgets;
using PrinoVex.MailMigration;
using System.Data.SqlClient;
using System.Runtime;
using System.Diagnostics;
using Redemption;
using lotus =  PrinoVexInternalLib;
using System.Data;
using Domino;
using System.Runtime.InteropServices;
using NSFPropertyReader;
using System.Net.Mime;
using Microsoft.Win32;
using PrinoVexInternalLib;
using System.Collections;
using System.Collections.Concurrent;
using System.IO.Pipes;


namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        #region Migration

        /// <summary>
        /// Works in two passes. The first pass starts at whatever document _FolderDoc already
        /// holds, advances with view.GetNextDocument and collects NoteIDs. The second pass reopens
        /// each ID with GetDocumentByID. A row is added to FolderListDataTable only when the view
        /// has entries and the second pass's outer try completes. perfWatch is started here but
        /// stopped only on that same path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OtherFolderExec(string attachmentPath, string FolderPath, int parentId, string currentFoldName, Stopwatch perfWatch, NotesView view)
        {
            try
            {
                // count is checked before it is incremented, so without the full version the first
                // pass visits 16 documents. At count 0 through 15 the document is taken, and at 16
                // the loop breaks.
                int count = 0;
                perfWatch.Start();
                int ttl = 0;
                int i = 0;
                // docColl is created only when the view has entries; the second pass lives inside
                // that same branch, so it never sees a null list.
                ArrayList docColl = null;

                DataRow dr = FolderListDataTable.NewRow();
                string strReportFolderPath = "";
                // Commas, line feeds and carriage returns become underscores. For example,
                // "Inbox,Old\r\n" is stored as "Inbox_Old__".
                strReportFolderPath = FolderPath.Replace(",", "_");
                strReportFolderPath = strReportFolderPath.Replace("\n", "_");
                strReportFolderPath = strReportFolderPath.Replace("\r", "_");
                dr[0] = strReportFolderPath;
                // Column 1 holds the view's entry count and column 2, set later, the number of
                // collected IDs; the two differ when the date filter or the trial limit drops
                // documents.
                dr[1] = view.AllEntries.Count;

                if (view.AllEntries.Count > 0)
                {
                    ttl = view.AllEntries.Count;
                    docColl = new ArrayList();
                    try
                    {
                        // ttl caps the walk at the view's entry count; the walk also ends early
                        // when GetNextDocument returns null.
                        while (i < ttl)
                        {
                            if (_FolderDoc != null)
                            {
                                if (!Util.IsFullVersion() && count > 15)
                                {
                                    break;
                                }
                                count++;
                                // The filter reads the first DeliveredDate value and compares
                                // dates only, inclusive at both ends, so a document delivered late
                                // on the To day still passes. A DBNull or empty value leaves
                                // tempDt at MinValue, which fails any range whose From date is
                                // later than MinValue.
                                if (m_ExportFilter.EmailDateFilter)
                                {
                                    DateTime tempDt = DateTime.MinValue;
                                    if (((System.Array)_FolderDoc.GetItemValue("DeliveredDate"))
                                        .GetValue(0) != DBNull.Value)
                                        if (!string.IsNullOrEmpty(((System.Array)_FolderDoc.GetItemValue("DeliveredDate")).GetValue(0).ToString()))
                                            tempDt = (System.DateTime)((System.Array)_FolderDoc.GetItemValue("DeliveredDate"))
                                                .GetValue(0);
                                        else
                                            tempDt = DateTime.MinValue;
                                    if (tempDt.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && tempDt.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                                    {
                                        docColl.Add(_FolderDoc.NoteID);
                                    }
                                }
                                else
                                {
                                    docColl.Add(_FolderDoc.NoteID);
                                }
                            }
                            // The current document is kept in doc because GetNextDocument needs it
                            // as its argument; it can only be released after the cursor has moved
                            // on.
                            Domino.NotesDocument doc = _FolderDoc;
                            _FolderDoc = view.GetNextDocument(_FolderDoc);
                            i++;
                            if (_FolderDoc == null)
                            {
                                break;
                            }
                            Marshal.ReleaseComObject(doc);
                        }
                    } catch (Exception ex)
                    {
                        // A failure in the first pass is only logged; the IDs collected before it
                        // are still processed by the second pass below.
                        m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                        m_objLogFile.Error("NsfToPST Conversion -> getOtherFolder[Whileloop-NoteId]" + ex.Message);
                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                    }

                    // Whatever the cursor still holds is released and cleared, because the same
                    // field is reused to hold each reopened document in the second pass.
                    if (_FolderDoc != null)
                        Marshal.ReleaseComObject(_FolderDoc);
                    _FolderDoc = null;
                    try
                    {
                        // Both flags are set in the loop below but are not read anywhere in this
                        // method.
                        bool isContactDoc = false;
                        bool mailfoldercreated = false;
                        for (int k = 0; k < docColl.Count; k++)
                        {
                            try
                            {
                                // The field is cleared first so that a failed GetDocumentByID
                                // cannot leave the previous document in place.
                                _FolderDoc = null;
                                // The NoteID is passed as its string form. A null result is logged
                                // with its index and adds one to m_iOtherContact.
                                _FolderDoc = _serverDatabase.GetDocumentByID(docColl[k].ToString());
                                if (_FolderDoc == null)
                                {
                                    m_iOtherContact += 1;
                                    m_objLogFile.Debug("-> FolderDoc Found Null For Index : " + k.ToString());
                                }
                                if (_FolderDoc != null)
                                {
                                    // Only the first Form value is used. Mail forms are matched
                                    // case-insensitively through ToUpper, and an empty form counts
                                    // as mail. The calendar, task, contact and journal checks
                                    // further down are exact, case-sensitive matches.
                                    string docFormAsString = ((object[])_FolderDoc.GetItemValue("Form"))[0] as string;
                                    if (docFormAsString == "" ||
                                        docFormAsString.ToUpper() == "MEMO" ||
                                        docFormAsString.ToUpper() == "REPLY" ||
                                        docFormAsString.ToUpper() == "RETURN RECEIPT" ||
                                        docFormAsString.ToUpper() == "PERSONAL STATIONERY" ||
                                        docFormAsString.ToUpper() == "BOOKMARK" ||
                                        docFormAsString.ToUpper() == "NONDELIVERY REPORT")
                                    {
                                        if (m_ExportFilter.MailSelected)
                                        {
                                            // Here the trial limit breaks out of the whole second
                                            // pass once the index passes 15, so at most 16 mail
                                            // documents reach the PST.
                                            if (!Util.IsFullVersion())
                                                if (k > 15)
                                                {
                                                    break;
                                                }
                                            // The folder is created before the size check. If
                                            // checkMergePSTFileSize rolls over, it is called with
                                            // isOtherFolder true and item type 0, so it rebuilds
                                            // the mail folder in the new store and
                                            // AddMailTableData writes into that folder.
                                            createMailTypeFolders(parentId, currentFoldName, FolderPath);
                                            mailfoldercreated = true;
                                            checkMergePSTFileSize(parentId, currentFoldName, FolderPath, rdoDefaultFolders.olFolderInbox, true, 0);
                                            // Only a true result from AddMailTableData counts the
                                            // mail and reports status "1" for this NSF.
                                            if (m_objNSFUtil.AddMailTableData(attachmentPath,
                                                    _FolderDoc, currentFoldName, FolderPath, m_lotesNotesSession, null,
                                                     m_strNSFName, m_objDestFolder, false, m_inlineImages, m_objCsvWriter,
                                                     m_strNsfFolderPath, m_strEnableMigrationLog, m_inetHeader, m_notesReader))
                                            {
                                                m_iMailCnt++;
                                                updateMailsStatus("1", m_strNSFName);
                                            }
                                        }
                                    } else
                                    {
                                        // A non-mail form is logged with its subject; it still
                                        // goes on to the type checks below, which are the only
                                        // ones it can match.
                                        m_objLogFile.Debug("");
                                        m_objLogFile.Debug("[getOtherFolderTable]-> SForm   : " + docFormAsString);
                                        string strSubject = ((object[])_FolderDoc.GetItemValue("Subject"))[0] as string;
                                        m_objLogFile.Debug("-> Subject : " + strSubject);
                                    }

                                    /////////////////// ADDING CONTENT [CALENDER/TASK/ContactDetails/Journel] ////////////////////////

                                    /////////////////////////// CALENDER ENTRIES [CALENDER] ////////////////////////////////

                                    if (docFormAsString == "Appointment" || docFormAsString == "Notice")
                                    {
                                        // Calendar entries are not written to the PST here. They
                                        // are only recorded in the migration log and counted in
                                        // m_iOtherCalender.
                                        string strContent = ((object[])_FolderDoc.GetItemValue("Subject"))[0] as string;
                                        string receivedFrom = ((object[])_FolderDoc.GetItemValue("From"))[0] as string;
                                        DateTime tempDt = DateTime.MinValue;
                                        DateTime tempDt1 = DateTime.MinValue;
                                        if (((System.Array)_FolderDoc.GetItemValue("STARTDATETIME"))
                                            .GetValue(0) != DBNull.Value)
                                            if (!string.IsNullOrEmpty(((System.Array)_FolderDoc.GetItemValue("STARTDATETIME")).GetValue(0).ToString()))
                                                tempDt = (System.DateTime)((System.Array)_FolderDoc.GetItemValue("STARTDATETIME"))
                                                    .GetValue(0);
                                            else
                                                tempDt = DateTime.MinValue;
                                        // This overwrites tempDt, so the logged date is
                                        // DeliveredDate when that item holds a value.
                                        // STARTDATETIME survives only when DeliveredDate is
                                        // DBNull, and an empty DeliveredDate resets the date to
                                        // MinValue.
                                        if (((System.Array)_FolderDoc.GetItemValue("DeliveredDate"))
                                            .GetValue(0) != DBNull.Value)
                                            if (!string.IsNullOrEmpty(((System.Array)_FolderDoc.GetItemValue("DeliveredDate")).GetValue(0).ToString()))
                                                tempDt = (System.DateTime)((System.Array)_FolderDoc.GetItemValue("DeliveredDate"))
                                                    .GetValue(0);
                                            else
                                                tempDt = DateTime.MinValue;

                                        // tempDt1 is still MinValue at this point, so it always
                                        // takes the value of tempDt.
                                        if (tempDt1 == DateTime.MinValue)
                                        {
                                            tempDt1 = tempDt;
                                        }
                                        m_objLogFile.Debug("");
                                        m_objLogFile.Debug("[getOtherFolderTable]-> CalenderEntryFound");
                                        updateMigrationLogFile(m_strNsfFolderPath, strContent, receivedFrom,
                                            tempDt1.ToString(), "CalenderEntryFound", _FolderDoc.NoteID.ToString());
                                        m_iOtherCalender++;
                                    }

                                    /////////////////////////// CALENDER ENTRIES END ////////////////////////////////

                                    ////////////////////////// TASK ENTRIES (TODO)  /////////////////////////////////
                                    if (docFormAsString == "Task")
                                    {
                                        // Task entries are only logged and counted. A DBNull
                                        // STARTDATETIME leaves default(DateTime), which equals
                                        // MinValue, the same value both inner fallbacks assign.
                                        m_objLogFile.Debug("");
                                        m_objLogFile.Debug("[getOtherFolderTable]-> TODOEntryFound");
                                        string strContent = "";
                                        string receivedFrom = "";
                                        DateTime tempDt;
                                        tempDt = default(DateTime);
                                        strContent = ((object[])_FolderDoc.GetItemValue("Subject"))[0] as string;
                                        receivedFrom = ((object[])_FolderDoc.GetItemValue("From"))[0] as string;
                                        if (((System.Array)_FolderDoc.GetItemValue("STARTDATETIME"))
                                           .GetValue(0) != DBNull.Value)
                                        {
                                            if (!string.IsNullOrEmpty(((System.Array)_FolderDoc.GetItemValue("STARTDATETIME")).GetValue(0).ToString()))
                                            {
                                                tempDt = (System.DateTime)((System.Array)_FolderDoc.GetItemValue("STARTDATETIME"))
                                                .GetValue(0);
                                            }
                                            else if (((System.Array)_FolderDoc.GetItemValue("STARTDATETIME"))
                                            .GetValue(0).ToString() == null)
                                            {
                                                tempDt = DateTime.MinValue;
                                            }
                                            else
                                            {
                                                tempDt = DateTime.MinValue;
                                            }
                                        }
                                        updateMigrationLogFile(m_strNsfFolderPath, strContent, receivedFrom,
                                        tempDt.ToString(), "TODOEntryFound", _FolderDoc.NoteID.ToString());
                                        m_iOtherTask++;
                                    }

                                    ////////////////////////////// TODO END /////////////////////////////////

                                    ////////////////////////// CONTACT     //////////////////////////////////
                                    if (docFormAsString == "Person" || docFormAsString == "DPABperson")
                                    {
                                        // Only the first FullName and InternetAddress values are
                                        // logged; the whole document is handed to
                                        // addContactTableData below.
                                        string strFullName = (((System.Array)_FolderDoc.GetItemValue("FullName"))
                                            .GetValue(0) as string);
                                        string strEmailId = (((System.Array)_FolderDoc.GetItemValue("InternetAddress"))
                                            .GetValue(0) as string);
                                        m_iOtherContact++;
                                        updateMigrationLogFile(m_strNsfFolderPath, strFullName, strEmailId, "",
                                        "ContactEntryFound", _FolderDoc.NoteID.ToString());
                                        // An empty or missing "Contact" app setting falls back to
                                        // "Contacts". For a view named "Friends",
                                        // "Contacts\Friends" is then used as both the folder name
                                        // and the folder path.
                                        string parentContactFolderName = ConfigurationManager.AppSettings.Get("Contact");
                                        if (parentContactFolderName == "" || parentContactFolderName == null)
                                        {
                                            parentContactFolderName = "Contacts";
                                        }
                                        string folderConPath = parentContactFolderName + "\\" + view.Name;
                                        createContactTypeFolders(parentId, parentContactFolderName + "\\" + view.Name, folderConPath);
                                        isContactDoc = true;                                 
                                        addContactTableData(_FolderDoc);
                                        m_iOtherContact++;
                                    }
                                    ///////////////////// CONTACT END /////////////////////////////

                                    ///////////////////// JOURNEL ENTURY /////////////////////////
                                    if (docFormAsString == "Journal")
                                    {
                                        // Journal entries are only logged with their first
                                        // DiaryDate and counted; a DBNull or empty DiaryDate is
                                        // logged as MinValue.
                                        m_objLogFile.Debug("");
                                        m_objLogFile.Debug("[getOtherFolderTable]-> JournalEntryFound");
                                        m_iOtherJournal++;
                                        string Jsubject = ((object[])_FolderDoc.GetItemValue("Subject"))[0] as string;
                                        DateTime dDate;
                                        dDate = default(DateTime);
                                        if (((System.Array)_FolderDoc.GetItemValue("DiaryDate"))
                                            .GetValue(0) != DBNull.Value)
                                        {
                                            if (!string.IsNullOrEmpty(((System.Array)_FolderDoc.GetItemValue("DiaryDate")).GetValue(0).ToString()))
                                            {
                                                dDate = (System.DateTime)((System.Array)_FolderDoc.GetItemValue("DiaryDate"))
                                                    .GetValue(0);
                                            }
                                            else if (((System.Array)_FolderDoc.GetItemValue("DiaryDate"))
                                            .GetValue(0).ToString() == null)
                                            {
                                                dDate = DateTime.MinValue;
                                            }
                                            else
                                            {
                                                dDate = DateTime.MinValue;
                                            }
                                        }
                                        updateMigrationLogFile(m_strNsfFolderPath, Jsubject, "", dDate.ToString(),
                                            "JournalEntryFound", _FolderDoc.NoteID.ToString());
                                    }
                                    ////////////////// JOURNAL END  //////////////////////////////

                                    if (_FolderDoc != null)
                                        Marshal.ReleaseComObject(_FolderDoc);
                                    // Clearing the field after the release keeps the next
                                    // iteration and the cleanup code from releasing the same COM
                                    // object twice.
                                    _FolderDoc = null;
                                }
                            } catch (Exception excp)
                            {
                                // A failure on one document is logged with the view name and
                                // index, and the loop continues with the next ID.
                                m_objLogFile.Error("View Name : " + view.Name.ToString() + " Mail Index -> " + k.ToString());
                                m_objLogFile.Error("NsfToPST Conversion -> getOtherFolder[Inside ForLoop-GetDocId]" + excp.Message);
                                m_objLogFile.Error("Stack Strace ::" + excp.StackTrace);
                            }
                        }
                        // Column 2 receives the number of collected IDs, not the number actually
                        // written, since skipped forms and failed documents are still counted.
                        dr[2] = docColl.Count;
                        FolderListDataTable.Rows.Add(dr);
                        perfWatch.Stop();
                    } catch (Exception ex)
                    {
                        m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                        m_objLogFile.Error("NsfToPST Conversion -> getOtherFolder[ForLoop-GetDocId]" + ex.Message);
                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                    }

                }
                // The list is dropped whether or not the view had entries.
                docColl = null;
            } catch (Exception exOther)
            {
                m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                m_objLogFile.Error("NsfToPST Conversion -> getOtherFolder[ForLoop-GetDocId]" + exOther.Message);
                m_objLogFile.Error("Stack Strace ::" + exOther.StackTrace);
            }
        }
        #endregion Migration

        #region Foldetr & PST Creation

        /// <summary>
        /// Function to check mail table the created pst size is crossing the max pst limit 
        /// if crossed ,will be creating new pst and switching
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void checkMergePSTFileSize(int f_iParentId, string f_strFolderName, string f_strFolderPath,
                                            rdoDefaultFolders rdoFolderType, bool isOtherFolder, int defaultItemType)
        {
            // Does nothing when the current PST file does not exist or is not over the limit.
            // Otherwise it opens a new PST and rebuilds m_objDestFolder so that later writes go to
            // the new file.
            try
            {
                if (System.IO.File.Exists(m_StrPstPath))
                {
                    FileInfo destPstfile = new FileInfo(m_StrPstPath);
                    // Integer division gives whole MiB, so a 1,572,864,000-byte file reads as
                    // 1500. The comparison is strict, so a file exactly at m_PstMaxSize does not
                    // roll over.
                    long destpstsize = (destPstfile.Length / (1024 * 1024));

                    if (destpstsize > m_PstMaxSize)
                    {
                        // The new base name is the current name plus "_20GB", and getNewPstName
                        // adds "(n)". For example, "Mail" becomes "Mail_20GB(1).pst". Because
                        // createNewPST then stores "Mail_20GB(1)" as the current name, the next
                        // rollover builds on "Mail_20GB(1)_20GB".
                        string newpstName = getNewPstName(m_strDestFoldPath, m_StrPstName + "_20GB");
                        newpstName = Path.Combine(m_strDestFoldPath, newpstName + ".pst");
                        // The new RDOSession must be in place before createNewPST, which logs on
                        // through m_objRDOSession and sets m_objDestPstStore, m_StrPstPath and
                        // m_StrPstName.
                        m_objRDOSession = new RDOSession();
                        createNewPST(newpstName, this.m_strNSFName, m_IsUnicode, 0);
                        m_objDestFolder = null;
                        // For other folders m_objDestFolder stays null here, so the switch below
                        // always runs for them.
                        if (!isOtherFolder)
                            m_objDestFolder = m_objDestPstStore.GetDefaultFolder(rdoFolderType);

                        if (m_objDestFolder == null)
                        {
                            // Item type 1 maps to calendar, 2 to contact, 3 to task and 4 to
                            // journal; any other value, including the 0 passed from
                            // OtherFolderExec, recreates a mail folder.
                            switch (defaultItemType)
                            {
                                case 1:
                                    createCalenderTypeFolders(f_iParentId, f_strFolderName, f_strFolderPath);
                                    break;
                                case 2:
                                    createContactTypeFolders(f_iParentId, f_strFolderName, f_strFolderPath);
                                    break;
                                case 3:
                                    createTaskTypeFolders(f_iParentId, f_strFolderName, f_strFolderPath);
                                    break;
                                case 4:
                                    createJournalTypeFolders(f_iParentId, f_strFolderName, f_strFolderPath);
                                    break;
                                default:
                                    createMailTypeFolders(f_iParentId, f_strFolderName, f_strFolderPath);
                                    break;
                            }
                        }

                    }

                }
            } catch (Exception excp)
            {
                m_objLogFile.Error(@"NsfToPstConversion class -> getMailTable() : " + excp.Message);
                m_objLogFile.Error(@" Stack Strace : " + excp.StackTrace);
            }
        }

        /// <summary>
        /// Function to check if current node present in the excluded node list
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool checkChildOfExcludeFolder(string p_strFolderPath, ArrayList p_arrExcludedFolders)
        {
            // The path is upper-cased and wrapped in backslashes so that matches fall on whole
            // segments. "Inbox\Old" becomes "\INBOX\OLD\": the entry "OLD" matches, "OL" does not.
            // Entries are compared as stored, so an entry matches only when written in upper case;
            // an entry containing backslashes can match several segments.
            bool isChildNode = false;
            try
            {
                foreach (string currentNode in p_arrExcludedFolders)
                {
                    if (("\\" + p_strFolderPath.ToUpper() + "\\").Contains("\\" + currentNode + "\\"))
                    {
                        isChildNode = true;
                        break;
                    }
                }
            } catch (Exception excp)
            {
                // Any exception, such as a non-string entry or a null path, is logged, and the
                // result found so far is returned; that is false unless a match was already seen.
                m_objLogFile.Error(@"NsfToPstConversion class -> checkChildOfExcludeFolder() : " + excp.Message + "Stack Strace : " + excp.StackTrace);
            }
            return isChildNode;
        }


        /// <summary>
        /// Creates new destination PST file on the secondary log on
        /// </summary>
        /// <param name="p_strPSTPath">Complete Path of the PST file</param>
        /// <param name="p_strNSFName">NSF Name</param>
        /// <param name="p_bIsUnicode">True if the destination PST is Unicode false otherwise</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createNewPST(string p_strPSTPath, string p_strNSFName, bool p_bIsUnicode, int PstCount)
        {
            try
            {
                // The value 3 is passed for a non-Unicode store and 2 for a Unicode one; the
                // initial 1 is always replaced.
                int iPSTType = 1;
                if (p_bIsUnicode == false)
                {
                    iPSTType = 3;
                } else
                {
                    iPSTType = 2;
                }
                string strPSTName = Path.GetFileNameWithoutExtension(p_strPSTPath);
                // The path and name are recorded before logon, so they point at the new file even
                // when both logon attempts fail.
                m_StrPstPath = p_strPSTPath;
                m_StrPstName = strPSTName;

                try
                {
                    m_objDestPstStore = m_objRDOSession.LogonPstStore(p_strPSTPath, iPSTType, strPSTName);
                } catch
                {
                    // If LogonPstStore throws, the session is logged on with null arguments and
                    // the file is added through Stores.AddPSTStore with type 2, whatever
                    // p_bIsUnicode says.
                    m_objRDOSession.Logon(null, null, null, null, null, null);
                    m_objDestPstStore = m_objRDOSession.Stores.AddPSTStore(p_strPSTPath, 2);
                }

                if (m_isFirst) {
                    m_isFirst = false;
                }
            }
            catch (Exception excp)
            {
                m_objLogFile.Error(@"NsfToPstConversion class -> createNewPST():  On " + excp.StackTrace + excp.Message);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string getNewPstName(string p_strDestPath, string p_strPstName)
        {
            // Tries the suffixes "(1)" through "(99)" and returns the first name whose ".pst" file
            // does not exist in p_strDestPath, without the extension. If all 99 exist, it returns
            // the "(99)" name even though that file exists.
            string strDestMailPath = null;
            try
            {
                for (int i = 1; i < 100; i++)
                {
                    strDestMailPath = null;
                    strDestMailPath = p_strPstName + "(" + i + ")";
                    if (!System.IO.File.Exists(Path.Combine(p_strDestPath, strDestMailPath + ".pst")))
                    {
                        break;
                    }
                }
            }
            catch (Exception excp)
            {
                m_objLogFile.Error(@"NsfToPstConversion class -> getNewPstName():  On " + excp.StackTrace + excp.Message);
            }
            return strDestMailPath;
        }


        #endregion Foldetr & PST Creation

        #region Folder Create

        /// <summary>
        /// Creates the mail type folders in the destination PST file
        /// </summary>
        /// <param name="p_strFolderName">Folder name</param>
        /// <param name="p_strFolderPath">Folder path</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createMailTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                // Only a folder named exactly "Trash" is shown as "Deleted Items". In a path the
                // substring is replaced anywhere, so "Trash2\x" becomes "Deleted Items2\x".
                string displayName = p_strFolderName;

                if (displayName == "Trash")
                {
                    displayName = "Deleted Items";
                }

                // m_objDestFolder is cleared here, so the null check below always passes and a
                // folder is always looked up or created again. A negative parent ID leaves it
                // null.
                m_objDestFolder = null;
                if (m_objDestFolder == null)
                {
                    //Block is first time for PST
                    if (p_iParentId == 0)
                    {
                        // A top-level folder is first looked up or created through createFolders;
                        // Folders.Add is only the fallback when that returns null.
                        m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, displayName, (int)rdoDefaultFolders.olFolderInbox);
                        if (m_objDestFolder == null)
                        {
                            m_objDestFolder = m_objDestPstStore.IPMRootFolder.Folders.
                                Add(displayName, rdoDefaultFolders.olFolderInbox);
                        }
                    }
                    else if (p_iParentId > 0)
                    {
                        // Nested folders are resolved from the full path under IPMRootFolder, with
                        // no Folders.Add fallback, so a null from createFolders leaves
                        // m_objDestFolder null.
                        string strTempFoldPath = null;
                        m_objParentFolder = null;
                        strTempFoldPath = p_strFolderPath;
                        if (strTempFoldPath.Contains("Trash"))
                        {
                            strTempFoldPath = strTempFoldPath.Replace("Trash", "Deleted Items");
                        }
                        m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strTempFoldPath,
                         (int)rdoDefaultFolders.olFolderInbox);
                    }

                }
            }
            catch (Exception excp)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createMailTypeFolders() :  On "  + excp.StackTrace + excp.Message);
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createMailItem(string Received, DateTime DeliveredDate, string form, string From,
            string SendTo, string CopyTo, string BlindCopyTo, string Subject, string Body, string bodyFormat,
            bool IsDeleted,
            ArrayList f_arrLstOfAttachments, String Empty, int DeliveryPriority,
            int FlagStatus, bool ReturnReceiptStatus,
            DateTime PostedDate, DateTime FollowUpDate, DateTime FollowUpTime,
            DateTime ForwardedDate, DateTime OriginalModTime, DateTime SentToRepositoryDate,
            DateTime RevisionsDate, DateTime DisplayDate, DateTime DocCreatedDate, String ConfidentialString)
        {


            // Writes one message into the current m_objDestFolder, so a folder must already be
            // created or selected. The three COM objects are released in the finally block whether
            // or not the item was saved.
            RDOMail objMail = null;
            RDOItems objItems = null;
            RDOAttachments objAttachments = null;

            try
            {
                objItems = m_objDestFolder.Items;
                objMail = objItems.Add(m_objDestFolder.DefaultItemType);

                // SentOn takes the first date that is not MinValue, checked in this order:
                // DeliveredDate, PostedDate, OriginalModTime, ForwardedDate, SentToRepositoryDate,
                // DisplayDate, DocCreatedDate, RevisionsDate. For example, with DeliveredDate and
                // PostedDate empty, OriginalModTime is used. If all are empty, SentOn gets
                // MinValue.
                if (DeliveredDate != DateTime.MinValue)
                {
                    objMail.SentOn = DeliveredDate;
                }
                else if (PostedDate != DateTime.MinValue)
                {
                    objMail.SentOn = PostedDate;
                }
                else if (OriginalModTime != DateTime.MinValue)
                {
                    objMail.SentOn = OriginalModTime;
                }
                else if (ForwardedDate != DateTime.MinValue)
                {
                    objMail.SentOn = ForwardedDate;
                }
                else if (SentToRepositoryDate != DateTime.MinValue)
                {
                    objMail.SentOn = SentToRepositoryDate;
                }
                else if (DisplayDate != DateTime.MinValue)
                {
                    objMail.SentOn = DisplayDate;
                }
                else if (DocCreatedDate != DateTime.MinValue)
                {
                    objMail.SentOn = DocCreatedDate;
                }
                else if (RevisionsDate != DateTime.MinValue)
                {
                    objMail.SentOn = RevisionsDate;
                }
                else
                {
                    objMail.SentOn = DeliveredDate;
                }

                // The received time always mirrors the chosen sent time.
                objMail.ReceivedTime = objMail.SentOn;

                objMail.ReceivedByName = Received;
                objMail.SenderEmailAddress = From;
                objMail.To = SendTo;
                objMail.CC = CopyTo;
                objMail.BCC = BlindCopyTo;
                objMail.Subject = Subject;
                objMail.DeleteAfterSubmit = IsDeleted;

                // Any positive status marks the flag. Values 1, 2 and 3 select a red, green or
                // blue icon, and other positive values keep the default icon.
                if (FlagStatus > 0)
                {
                    objMail.FlagStatus = (int)rdoFlagStatus.olFlagMarked;

                    switch (FlagStatus)
                    {
                        case 1:
                            objMail.FlagIcon = (int)rdoFlagIcon.olRedFlagIcon;
                            break;
                        case 2:
                            objMail.FlagIcon = (int)rdoFlagIcon.olGreenFlagIcon;
                            break;
                        case 3:
                            objMail.FlagIcon = (int)rdoFlagIcon.olBlueFlagIcon;
                            break;
                    }

                    // A follow-up date and time are merged into one value: the date's day with the
                    // time's hour, minute and second. A date alone gives midnight, and a time
                    // without a date is ignored, so FlagDueBy stays unset.
                    DateTime fUpTime = new DateTime();

                    if (FollowUpDate != DateTime.MinValue && FollowUpTime != DateTime.MinValue)
                    {
                        fUpTime = new DateTime(FollowUpDate.Year, FollowUpDate.Month, FollowUpDate.Day,
                            FollowUpTime.Hour, FollowUpTime.Minute, FollowUpTime.Second);
                    } else if (FollowUpDate != DateTime.MinValue)
                    {
                        fUpTime = new DateTime(FollowUpDate.Year, FollowUpDate.Month, FollowUpDate.Day);
                    }

                    if (fUpTime != DateTime.MinValue)
                    {
                        objMail.FlagDueBy = fUpTime;
                    }

                }

                // DeliveryPriority is passed to Importance unchanged, so the caller must supply a
                // value in Outlook's importance range.
                objMail.Importance = DeliveryPriority;
                objMail.ReadReceiptRequested = ReturnReceiptStatus;

                objMail.SenderName = From;
                // The whole To string is added as a single recipient entry.
                objMail.Recipients.Add(objMail.To);
                objMail.SentOnBehalfOfName = From;
                objMail.OriginatorDeliveryReportRequested = ReturnReceiptStatus;
                // RICHTEXT bodies are stored as plain text and HTML bodies as HTMLBody. PLAINTEXT
                // sets Body without changing the format, and any other value leaves the body
                // empty.
                switch (bodyFormat)
                {
                    case "RICHTEXT":
                        objMail.DownloadPictures = true;
                        objMail.BodyFormat = (int)rdoBodyFormat.olFormatPlain;
                        objMail.Body = Body;
                        break;
                    case "HTML":
                        objMail.DownloadPictures = true;
                        objMail.BodyFormat = (int)rdoBodyFormat.olFormatHTML;
                        objMail.HTMLBody = Body;
                        break;
                    case "PLAINTEXT":
                        objMail.Body = Body;
                        break;
                }
                if (f_arrLstOfAttachments != null)
                {
                    objAttachments = objMail.Attachments;

                    // Each attachment is added by value from its file path at position iAttn+1. A
                    // failing file is logged with folder, subject and name and then skipped.
                    for (int iAttn = 0; iAttn < f_arrLstOfAttachments.Count; iAttn++)
                    {
                        try
                        {
                            objAttachments.Add(f_arrLstOfAttachments[iAttn].ToString(), (int)Redemption.rdoAttachmentType.olByValue, iAttn + 1);
                        }
                        catch (Exception excp)
                        {
                            m_objLogFile.Error(@" createMailItem()[objAttachments.Add(Attachment Path)] :: " + excp.Message);
                            m_objLogFile.Error(@" Folder Name     :: " + m_objDestFolder.Name.ToString());
                            m_objLogFile.Error(@" Subject Name    :: " + Subject.ToString());
                            m_objLogFile.Error(@" Attachment Name :: " + f_arrLstOfAttachments[iAttn].ToString());
                        }
                    }
                }

                // The item is marked as sent before saving so that it appears as a delivered
                // message rather than a draft.
                objMail.Sent = true;

                // Sensitivity becomes private for "Confidential" in any letter case or for exactly
                // "Vertraulich"; all other values leave the default.
                if (!ConfidentialString.Equals(DBNull.Value) && ConfidentialString != "")
                {
                    if (ConfidentialString.Equals("Confidential", StringComparison.OrdinalIgnoreCase) || ConfidentialString == "Vertraulich")
                    {
                        objMail.Sensitivity = (int)rdoSensitivity.olPrivate;
                    }                    
                }
                // When saving into the store fails, the message is written instead to
                // "<m_strDestFoldPath>\<NSF name>_Mails\<folder>_<m_iMailCnt>.msg", and the
                // directory is created on demand. importMSGFiles reads that directory later.
                try
                {
                    objMail.Save();
                } catch
                {
                    try
                    {
                        string folderPath = System.IO.Path.Combine(m_strDestFoldPath, m_strNSFName + "_Mails");
                        if(!System.IO.Directory.Exists(folderPath))
                        {
                            System.IO.Directory.CreateDirectory(folderPath);
                        }
                       
                        string mailPath = System.IO.Path.Combine(folderPath,
                            m_objDestFolder.Name + "_" + m_iMailCnt + ".msg");
                        objMail.SaveAs(mailPath, rdoSaveAsType.olMSG);
                        m_objLogFile.Debug("msg Path:" + mailPath);
                        m_objLogFile.Error("Saved the mail as MSG in the Destination Folder.");
                    }
                    catch (Exception excp2)
                    {
                        m_objLogFile.Error(@"createMailItem()[objMail.SaveAs(MSG File)] :: " + excp2.Message);
                        m_objLogFile.Error(@"Stack Strace : " + excp2.StackTrace);
                    }
                }
                 // The counter is advanced whether the item went into the store or into an .msg
                 // file, which keeps the fallback file names distinct.
                 m_iMailCnt++;
            }
            catch (Exception excp)
            {
                m_objLogFile.Error("-------------------- " + m_strNSFName + "----------------------");
                m_objLogFile.Error("NsfToPstConversion class -> createMailItem() : " + excp.Message);
                m_objLogFile.Error("Stack Strace : " + excp.StackTrace);
                m_objLogFile.Error("");
                m_objLogFile.Error(@"Folder Name   :: " + m_objDestFolder.Name.ToString());
                m_objLogFile.Error(@" Subject Name :: " + Subject.ToString());
            }
            finally
            {
                // The COM objects are released in reverse order of acquisition and each variable
                // is cleared.
                if (objAttachments != null)
                    Marshal.ReleaseComObject(objAttachments);
                objAttachments = null;
                if (objMail != null)
                    Marshal.ReleaseComObject(objMail);
                objMail = null;
                if (objItems != null)
                    Marshal.ReleaseComObject(objItems);
                objItems = null;
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void importMSGFiles() {
            try
            {
                // Every .msg file in the NSF's "_Mails" directory is imported into the current
                // m_objDestFolder, and then the directory is deleted with its contents. A missing
                // directory makes GetFiles throw, so nothing is imported.
                DirectoryInfo dirInfo = new DirectoryInfo(
                    System.IO.Path.Combine(m_strDestFoldPath, m_strNSFName + "_Mails"));
                FileInfo[] fileList = dirInfo.GetFiles("*.msg");

                foreach (FileInfo File in fileList)
                {
                    RDOMail objMail = null;
                    RDOItems objItems = null;
                    objItems = m_objDestFolder.Items;
                    objMail = objItems.Add(m_objDestFolder.DefaultItemType);
                    // If any import or save throws, the loop stops and the directory is kept. The
                    // files already imported stay in the folder, so a later call would import them
                    // again.
                    objMail.Import(File.FullName, rdoSaveAsType.olMSG);
                    objMail.Save();
                    if (objMail != null)
                        Marshal.ReleaseComObject(objMail);
                    objMail = null;
                    if (objItems != null)
                        Marshal.ReleaseComObject(objItems);
                    objItems = null;

                }
                fileList = null;
                dirInfo = null;

                Directory.Delete(
                    System.IO.Path.Combine(m_strDestFoldPath, m_strNSFName + "_Mails"), true);
            }
            catch (Exception excp)
            {
                m_objLogFile.Error(@"NsfToPstConversion class -> importMSGFiles() : " + excp.Message);
                m_objLogFile.Error(@"Stack Strace : " + excp.StackTrace);
            }
        }


        /// <summary>
        /// Creates the task type folders in the destination PST file
        /// </summary>
        /// <param name="p_strFolderName">Folder name</param>
        /// <param name="p_strFolderPath">Folder path</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createTaskTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                string displayName = p_strFolderName;
                if (displayName == "ToDo") {
                    displayName = "Tasks";
                }

                // The display name is looked up or created first; the parent-based creation below
                // runs only when this returns null.
                m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, displayName,
                       (int)rdoDefaultFolders.olFolderTasks);
                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = m_objDestPstStore.IPMRootFolder.Folders.Add(displayName, rdoDefaultFolders.olFolderTasks);
                        
                    }
                    else if (p_iParentId > 0)
                    {
                        // For a nested task folder the full path is used with "Trash" replaced by
                        // "Deleted Items", and m_objParentFolder is cleared as in the mail case.
                        string strTempFoldPath = null;
                        m_objParentFolder = null;
                        strTempFoldPath = p_strFolderPath;
                        if (strTempFoldPath.Contains("Trash"))
                        {
                            strTempFoldPath = strTempFoldPath.Replace("Trash", "Deleted Items");
                        }
                        
                        m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strTempFoldPath,
                               (int)rdoDefaultFolders.olFolderTasks);
                    }
                }
                // The path is logged even when m_objDestFolder ends up null, such as for a
                // negative parent ID.
                m_objLogFile.Debug("Create Task Type Folder Path::" + p_strFolderPath);
            }
            catch (Exception excp)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createTaskTypeFolders() :  On " + excp.StackTrace + excp.Message);
            }
        }

        #endregion Folder Create

    }
}
