/*
 * Copies converted items into Redemption (RDO) folders of a destination PST, finds or builds
 * folder paths there, and keeps a per-mailbox progress grid and CSV reports up to date. Item
 * creators such as createJournalItem add and save an item in m_objDestFolder, raise a per-type
 * counter and call the matching update*Status method. That method adds to one cell of the
 * grdvwCurrent row whose first cell equals the mailbox name. Folder lookups walk the folder tree
 * recursively and return their hits through the shared fields m_objCurrFolder and
 * m_objParentFolder, so createFolders clears m_objCurrFolder before each lookup. When a mailbox is
 * done, removeRowStatus moves its row to grdvwComplete and may send a notice mail, and
 * createMigrationLogFile must open m_objCsvWriter before updateMigrationLogFile writes any row.
 */
namespace PrinoVex.MailMigration
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Net.Mail;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    using Domino;

    using log4net;

    using Microsoft.Win32;

    using Redemption;

    using PrinoVex.AppSettings;
    using PrinoVex.PreventMultipleInstances;

    /// <summary>
    /// Summary description for NsfToPstConversion.
    /// </summary>
    internal partial class NsfToPstConversion
    {
        /// <summary>
        /// Signature matches removeRowStatus: mailbox name, source NSF path and elapsed seconds.
        /// </summary>
        public delegate void RemoveRowDelegate(string strMailboxName, string strSourceNsfPath, Int64 TotalTimeElapsed);

        /// <summary>
        /// This and the four delegates below share one shape, matching the update*Status methods: a
        /// count string and the mailbox name that keys the grid row.
        /// </summary>
        public delegate void UpdateCalenderDelegate(string strStatus, string strMailboxName);

        public delegate void UpdateContactDelegate(string strStatus, string strMailboxName);

        public delegate void UpdateJournalDelegate(string strStatus, string strMailboxName);

        public delegate void UpdateMailDelegate(string strStatus, string strMailboxName);

        public delegate void UpdateTasksDelegate(string strStatus, string strMailboxName);

        #region Critical Report Writing

        /// <summary>
        /// This function is used to write the Journal Item.
        /// </summary>
        /// <param name="p_strSubject"></param>
        /// <param name="p_strBody"></param>
        /// <param name="p_dtTimeCreated"></param>
        /// <param name="p_dtDiaryDate"></param>
        /// <param name="p_strCategories"></param>
        /// <param name="f_arrLstOfAttachments"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createJournalItem(string p_strSubject, string p_strBody, DateTime p_dtTimeCreated, DateTime p_dtDiaryDate, string p_strCategories, ArrayList f_arrLstOfAttachments)
        {
            RDOJournalItem objJournalItem = null;
            try
            {
                // The item is created with the destination folder's default item type and then
                // cast to RDOJournalItem, so m_objDestFolder must be a journal folder; otherwise
                // the cast throws and the outer catch logs the failure without saving anything.
                objJournalItem = (RDOJournalItem)this.m_objDestFolder.Items.Add(this.m_objDestFolder.DefaultItemType);
                objJournalItem.Subject = p_strSubject;
                objJournalItem.Body = p_strBody;

                // DateTime.MinValue marks a missing date: the creation time wins, the diary date
                // is the fallback, and with neither set Start keeps the new item's default.
                if (p_dtTimeCreated != DateTime.MinValue)
                {
                    objJournalItem.Start = p_dtTimeCreated;
                }
                else
                    if (p_dtDiaryDate != DateTime.MinValue)
                    {
                        objJournalItem.Start = p_dtDiaryDate;
                    }
                objJournalItem.Categories = p_strCategories;
                if (f_arrLstOfAttachments != null)
                {
                    RDOAttachments objAttachments = objJournalItem.Attachments;
                    for (int i = 0; i < f_arrLstOfAttachments.Count; i++)
                    {
                        // Each attachment is added by value from its file path at position i + 1;
                        // a failing path is logged with the subject and skipped, and the item is
                        // still saved with the remaining attachments.
                        try
                        {
                            objAttachments.Add(f_arrLstOfAttachments[i].ToString(), (int)Redemption.rdoAttachmentType.olByValue, (i + 1), "");
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error(" createJournalItem()[objAttachments.Add(Attachment Path)] :: " + ex.Message);
                            m_objLogFile.Error(" Subject Name    :: " + p_strSubject.ToString());
                            m_objLogFile.Error(" Attachment Name :: " + f_arrLstOfAttachments[i].ToString());
                        }
                    }
                }
                objJournalItem.Save();
                // The counter and the grid's journal column (cell 5) move only after Save
                // succeeds; status "1" adds one to the cell of the row named by
                // MessageClass.strFileName.
                this.m_iJournalCnt = this.m_iJournalCnt + 1;
                updateJournalStatus("1", MessageClass.strFileName);
            }
            catch (Exception ex)
            {
                // A failed item goes to the migration CSV (written only when that log is enabled)
                // with its diary date, and to the application log with its stack trace.
                updateMigrationLogFile(m_strNsfFolderPath, p_strSubject, "", p_dtDiaryDate.ToString(), "createTaskItem() : " + ex.Message, "");
                m_objLogFile.Error("NsfToExchangeConversion class -> createJournalItem() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                // Releasing the runtime callable wrapper here frees the RDO item right away, on
                // success and on failure, instead of waiting for garbage collection.
                if (objJournalItem != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objJournalItem);
                }
                objJournalItem = null;
            }
        }

        /// <summary>
        /// Split the users list and return them
        /// </summary>
        /// <param name="p_strMembers"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string[] getMemberList(string p_strMembers)
        {
            string[] arrMembers = null;
            try
            {
                // Empty entries are kept, so "a;b;" gives three entries with the last one empty; a
                // null input throws inside the try, is logged, and null is returned.
                arrMembers = p_strMembers.Split(new char[] { ';' });
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getMemberList() :  On " + ex.StackTrace + ex.Message);
            }
            return arrMembers;
        }

        /// <summary>
        /// Depth-first search below p_objFolder for a folder whose name matches case-insensitively
        /// and whose DefaultItemType equals p_iFolderType. Each folder is checked before its
        /// children and a hit ends the loop at every level, so the result is the first match in
        /// tree order; null when nothing matches or when an exception is logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private RDOFolder getExistingFolderInstance(RDOFolder p_objFolder, string p_strFolderToAssign, int p_iFolderType)
        {
			RDOFolder objCurFolder = null;
            try
            {
                foreach (RDOFolder objFolder in p_objFolder.Folders)
                {
                    if ((objFolder.Name).Equals(p_strFolderToAssign, StringComparison.OrdinalIgnoreCase) 
                        && (objFolder.DefaultItemType == p_iFolderType))
                    {
						objCurFolder = objFolder;
                        break;
                    }
                    if (objFolder.Folders.Count > 0)
                    {
                        objCurFolder = getExistingFolderInstance(objFolder, p_strFolderToAssign, p_iFolderType);
                        if (objCurFolder != null)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getExistingFolderInstance() :  On " + ex.StackTrace + ex.Message);
            }
            return objCurFolder;
        }

        /// <summary>
        /// Getting Folder Instance from destination pst
        /// </summary>
        /// <param name="p_objFolder"></param>
        /// <param name="f_strFolderToSearch"></param>
        /// <param name="f_strFolderPath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void getFolderInstance(RDOFolder p_objFolder, string f_strFolderToSearch, string f_strFolderPath)
        {
            // Recursive search under p_objFolder for a folder whose name and whole path both match
            // case-insensitively. The hit is stored in m_objCurrFolder rather than returned, and
            // the field is left untouched when nothing matches, so callers clear it first, as
            // createFolders does.
            try
            {
                // The loop indexes Folders from 1 to Count inclusive.
                for (int iCount = p_objFolder.Folders.Count, iPos = 1; iPos <= iCount; iPos++)
                {
                    RDOFolder2 objFolder = (RDOFolder2)p_objFolder.Folders[iPos];
                    // The path is brought into the form createFolders builds: every occurrence of
                    // the store name is removed and an encoded "%2F" becomes "/" again. For a
                    // store named Store, \\Store\Inbox\Sub becomes \\\Inbox\Sub.
                    string strFolderPath = objFolder.FolderPath;
                    strFolderPath = strFolderPath.Replace(this.m_objDestPstStore.Name, "");
                    strFolderPath = strFolderPath.Replace("%2F","/");

                    if (objFolder.Name.Equals(f_strFolderToSearch, StringComparison.OrdinalIgnoreCase)
                        && strFolderPath.Equals(f_strFolderPath, StringComparison.OrdinalIgnoreCase))
                    {
                        this.m_objCurrFolder = (RDOFolder)objFolder;
                        break;
                    }
                    // The break above only leaves the current level; a match found inside a
                    // recursive call stays in the field while this loop goes on with the remaining
                    // siblings.
                    if (objFolder.Folders.Count > 0)
                    {
                        getFolderInstance((RDOFolder)objFolder, f_strFolderToSearch, f_strFolderPath);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" NsfToPstConversion -> getFolderInstance() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Depth-first search by name alone, case-insensitive, storing the hit in
        /// m_objParentFolder; p_iFolderType is passed down but never compared. The field is not
        /// cleared here, so with no match it keeps whatever it held before.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void getParentFolderInstance(RDOFolder p_objFolder, string p_strParentFoldToAssign, int p_iFolderType)
        {
            try
            {
                foreach (RDOFolder objFolder in p_objFolder.Folders)
                {
                    if ((objFolder.Name).Equals(p_strParentFoldToAssign, StringComparison.OrdinalIgnoreCase))
                    {
                        this.m_objParentFolder = objFolder;
                        break;
                    }

                    if (objFolder.Folders.Count > 0)
                    {
                        getParentFolderInstance(objFolder, p_strParentFoldToAssign, p_iFolderType);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getParentFolderInstance() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Creating folders in destination pst
        /// </summary>
        /// <param name="p_objRootFolder"></param>
        /// <param name="p_strFolderPath"></param>
        /// <param name="p_iFolderType"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private RDOFolder createFolders(RDOFolder p_objRootFolder, string p_strFolderPath, int p_iFolderType)
        {
            // Walks p_strFolderPath one backslash-separated segment at a time, reusing each
            // existing folder and creating missing ones under the folder reached so far, and
            // returns the deepest folder.
            RDOFolder objRootFolder = null;
            string[] arrStrings = null;
            // strPath starts as two backslashes and gains a backslash plus one segment per step,
            // so "Inbox\Sub" is looked up as \\\Inbox and then \\\Inbox\Sub, the same shape
            // getFolderInstance makes from FolderPath once the store name is removed.
            string strPath = @"\\";
            try
            {
                objRootFolder = p_objRootFolder;
                // An empty p_strFolderPath still splits into one empty segment, so one lookup and
                // possibly one Add run with an empty name.
                arrStrings = p_strFolderPath.Split(new char[] { '\\' });

                for (int i = 0; i < arrStrings.Length; i++)
                {
                    this.m_objCurrFolder = null;
                    string strFolderCode = arrStrings[i].ToString();
                    strPath = strPath + "\\" + strFolderCode;
                    // The lookup always starts at the original root because it compares the full
                    // path, not just the name under the current parent.
                    getFolderInstance(p_objRootFolder, strFolderCode, strPath);
                    if (this.m_objCurrFolder == null)
                    {
                        try
                        {
                            // If Add throws, the folder is fetched through the session by the
                            // built path instead, and that result becomes the parent for the next
                            // segment.
                            this.m_objCurrFolder = objRootFolder.Folders.Add(strFolderCode, p_iFolderType);
                        }
                        catch
                        {
                            this.m_objCurrFolder = this.m_objRDOSession.GetFolderFromPath(strPath);
                        }
                    }
                    objRootFolder = this.m_objCurrFolder;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createFolders() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            // After an exception in the outer try, the folder reached before it is returned, which
            // may be the root or null.
            return objRootFolder;
        }

        /// <summary>
        /// Returns the second-to-last backslash segment, so "Mail\Projects\Done" gives "Projects".
        /// A path with no backslash makes the index -1, which throws, is logged, and leaves the
        /// result null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string getParentFolderName(string p_strFolderPath)
        {
            string strParentFolderName = null;
            try
            {
                string[] strPathAr = p_strFolderPath.Split(new char[] { '\\' });
                string[] strSubject;
                strSubject = p_strFolderPath.Split(new char[] { '\\' });
                strParentFolderName = strSubject[strSubject.Length - 2];
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getParentFolderName() :  On " + ex.StackTrace + ex.Message);
            }
            return strParentFolderName;
        }

        /// <summary>
        /// Returns the list of attachment paths
        /// </summary>
        /// <param name="p_strAttachPaths"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string[] getAttachmentPaths(string p_strAttachPaths)
        {
            string[] strAttachmentPathArr = null;
            try
            {
                // Same rules as getMemberList: empty entries are kept, and a null input is logged
                // and answered with null.
                strAttachmentPathArr = p_strAttachPaths.Split(new char[] { ';' });
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getAttachmentPaths() :  On " + ex.StackTrace + ex.Message);
                strAttachmentPathArr = null;
                return null;
            }
            return strAttachmentPathArr;
        }

        /// <summary>
        /// Updates cell 1 (mails) of every grdvwCurrent row whose first cell equals the mailbox
        /// name. Status "0" resets the cell; any other value is parsed and added, so a cell holding
        /// "7" with status "1" becomes "8". An empty cell counts as 0 because Convert.ToInt32 maps
        /// a null object to 0, while a non-numeric status or a row with a null first cell throws
        /// and is only logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateMailsStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                // DoEvents before, during and after the update lets the window process pending
                // messages, so the grid repaints between items.
                Application.DoEvents();
                foreach (DataGridViewRow dr in this.m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dr.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        if (p_strStatus == "0")
                            dr.Cells[1].Value = p_strStatus;
                        else
                            dr.Cells[1].Value = ((Convert.ToInt32(dr.Cells[1].Value) + Convert.ToInt32(p_strStatus)).ToString());
                        Application.DoEvents();
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> updateMailsStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern as updateMailsStatus, applied to cell 2 (contacts).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateContactsStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow dr in this.m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dr.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        if (p_strStatus == "0")
                            dr.Cells[2].Value = p_strStatus;
                        else
                            dr.Cells[2].Value = ((Convert.ToInt32(dr.Cells[2].Value) + Convert.ToInt32(p_strStatus)).ToString());
                        Application.DoEvents();
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> updateContactsStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern, applied to cell 3 (calendar); the reset writes the literal "0", which
        /// equals the status passed in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateCalenderStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow dr in this.m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dr.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        if (p_strStatus == "0")
                            dr.Cells[3].Value = "0";
                        else
                            dr.Cells[3].Value = ((Convert.ToInt32(dr.Cells[3].Value) + Convert.ToInt32(p_strStatus)).ToString());
                        Application.DoEvents();
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> updateCalenderStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern, applied to cell 4 (tasks).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateTasksStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow dr in this.m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dr.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        if (p_strStatus == "0")
                            dr.Cells[4].Value = p_strStatus;
                        else
                            dr.Cells[4].Value = ((Convert.ToInt32(dr.Cells[4].Value) + Convert.ToInt32(p_strStatus)).ToString());
                        Application.DoEvents();
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> updateTasksStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern, applied to cell 5 (journal), which createJournalItem raises by one per
        /// saved item.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateJournalStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow dr in this.m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dr.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        if (p_strStatus == "0")
                            dr.Cells[5].Value = p_strStatus;
                        else
                            dr.Cells[5].Value = ((Convert.ToInt32(dr.Cells[5].Value) + Convert.ToInt32(p_strStatus)).ToString());
                        Application.DoEvents();
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> updateJournalStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Moves a finished mailbox from grdvwCurrent to grdvwComplete, copying its five counts and
        /// appending the NSF size and elapsed time as text such as "5.5 Mb" and "120 sec".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void removeRowStatus(string p_strMailboxName, string p_strSourceNsfPath, Int64 Seconds)
        {
            string strMsg = null;
            float fsize = 0;
            try
            {
                Application.DoEvents();
                // The size is read once before the loop; if the file cannot be read, getNsfSize
                // logs the error and reports 0.
                getNsfSize(p_strSourceNsfPath, out fsize);
                foreach (DataGridViewRow dr in this.m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dr.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        this.m_objStatusReport.grdvwComplete.Rows.Add(p_strMailboxName, dr.Cells[1].Value.ToString(),
                            dr.Cells[2].Value.ToString(), dr.Cells[3].Value.ToString(),
                            dr.Cells[4].Value.ToString(), dr.Cells[5].Value.ToString(),
                            fsize.ToString() + " Mb", Seconds.ToString() + " sec");
                        this.m_objStatusReport.grdvwCurrent.Rows.Remove(dr);
                        // The notice address is read from app settings each time a row moves; an
                        // empty or missing EmailAddress key means no mail, and a send failure is
                        // only logged inside sendMail.
                        m_strEmailID = ConfigurationManager.AppSettings["EmailAddress"];
                        if (m_strEmailID == "") m_strEmailID = null;
                        if (m_strEmailID != null)
                        {
                            strMsg = "The NSF File having Name : " + p_strSourceNsfPath + " is migrated successfully";
                            sendMail(m_strEmailID, "Migration Successfull", strMsg);
                        }
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> removeRowStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="p_strNsfPath"></param>
        /// <param name="SizeInMb"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void getNsfSize(string p_strNsfPath, out float SizeInMb)
        {
            // Setting the out value first keeps it defined as 0 when FileInfo throws.
            SizeInMb = 0;
            long nBytes = 0;
            try
            {
                FileInfo objInfo = new FileInfo(p_strNsfPath);
                nBytes = objInfo.Length;
                // The first division is on long integers, so bytes below a whole KB are dropped
                // before the float step: 5,767,168 bytes gives 5632 KB, then 5.5 MB.
                SizeInMb = Convert.ToSingle((nBytes / 1024) / 1024f); 
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> getNsfSize() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void addToCSVFile(string p_strMailboxName, string p_strSourceNsfPath)
        {
            try
            {
                // One line is written to <NSF name>_Report.csv in the application folder, holding
                // the source path and then the mail, contact, calendar, task and journal counts.
                string path = Path.Combine(Application.StartupPath, m_strNSFName + "_Report.csv");
                // StreamWriter(path) overwrites an existing file, so the file holds only the line
                // from the latest call.
                TextWriter tw = new StreamWriter(path);
                tw.WriteLine(p_strSourceNsfPath + "," + m_iMailCnt.ToString() + "," + m_iContactCnt.ToString() + "," + m_iCalenderCnt.ToString()
                    + "," + m_iTasksCnt.ToString() + "," + m_iJournalCnt.ToString());
                tw.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> addToCSVFile() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sending an Email To a User
        /// </summary>
        /// <param name="toEmailAddress"></param>
        /// <param name="subject"></param>
        /// <param name="emailContent"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void sendMail(string toEmailAddress, string subject, string emailContent)
        {
            // Builds a plain-text UTF-8 message from a fixed sender and sends it over SMTP on port
            // 587 with SSL, logging in with the sender address and the SmtpPassword app setting.
            // An invalid recipient throws in the MailAddress constructor and, like any send error,
            // is only logged, so migration carries on.
            try
            {
                MailAddress to = new MailAddress(toEmailAddress);
                MailAddress from = new MailAddress("migration.notifier@mailer.example", "Migration Agent");
                MailMessage message = new MailMessage(from, to);
                message.Subject = subject;
                message.IsBodyHtml = false;
                message.Body = emailContent;
                message.BodyEncoding = Encoding.UTF8;

                string host = "smtp.gmail.com";
                SmtpClient smtpClient = new SmtpClient();
                smtpClient.Port = 587;
                smtpClient.EnableSsl = true;
                smtpClient.UseDefaultCredentials = false;
                smtpClient.Credentials = new NetworkCredential("migration.notifier@mailer.example", ConfigurationManager.AppSettings["SmtpPassword"]);
                smtpClient.Host = host;
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtpClient.Timeout = Int32.MaxValue;
                smtpClient.Send(message);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> sendMail() : " + ex.Message);
            }
        }

        #endregion 'Critical Report Writing

        #region Report Writing

        /// <summary>
        /// Logs each view name in _serverDatabase at debug level, with an extra line for views that
        /// are folders; entries that are not NotesView are skipped, and any exception is rethrown
        /// to the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void iterateNsfViews()
        {
            try
            {
                NotesView objView;
                foreach (object objNotesObj in _serverDatabase.Views as object[])
                {
                    objView = null;
                    objView = objNotesObj as NotesView;
                    if (objView != null)
                    {
                        m_objLogFile.Debug("View Name -> : " + objView.Name.ToString());
                        if (objView.IsFolder)
                        {
                            m_objLogFile.Debug("Folder Name : " + objView.Name.ToString() + " : Is Folder.");
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Function to create a migration log file in
        /// CSV format to be used for viewing the transfer results
        /// </summary>
        /// <param name="p_PathToSave">Folder in which the log file is created</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createMigrationLogFile(string p_PathToSave)
        {
            // Opens m_objCsvWriter in append mode under p_PathToSave and writes the column header;
            // the writer stays open for later updateMigrationLogFile calls.
            try
            {
                string csvFilePath = null;
                string FileName = null;
                // Name parts are not zero-padded, so nine minutes past the hour shows as "9" and
                // names vary in length; a name repeated within the same second appends a second
                // header to the same file.
                FileName = m_strNSFName + "_" + DateTime.Now.Day.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Hour.ToString() + "-" + DateTime.Now.Minute.ToString() + "-" + DateTime.Now.Second.ToString();
                csvFilePath = Path.Combine(p_PathToSave, FileName + ".csv");
                this.m_objCsvWriter = new StreamWriter(csvFilePath, true);
                this.m_objCsvWriter.WriteLine("Folder Name, Subject, Sender EmailAddress, Date, Reason, Notes Document ID");
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createMigrationLogFile() : " + ex.Message);
                m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// This function writes the data into the CSV format file.
        /// </summary>
        /// <param name="FolderName"></param>
        /// <param name="Subject"></param>
        /// <param name="EmailAddress"></param>
        /// <param name="Date"></param>
        /// <param name="Reason"></param>
        /// <param name="NotesDocId"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateMigrationLogFile(string FolderName, string Subject, string EmailAddress, string Date,
                                                                            string Reason, string NotesDocId)
        {
            // Writes only when m_strEnableMigrationLog is "yes" in any letter case, joining the
            // fields with commas as given, with no quoting, in the header's column order. If
            // createMigrationLogFile has not opened the writer first, the failed write is just
            // logged.
            try
            {
                if (m_strEnableMigrationLog.ToUpper() == "YES")
                {
                    this.m_objCsvWriter.WriteLine(FolderName + "," + Subject + "," + EmailAddress + "," +
                    Date + "," + Reason + "," + NotesDocId);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> updateMigrationLogFile() : " + ex.Message);
                m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
            }
        }

        #endregion 'Report Writing
    }
}
