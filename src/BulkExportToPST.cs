/*
 * Copies the mail, contact, calendar and task rows held by a BulkNSFClass into a new PST store
 * opened through a Redemption RDO session, rebuilding each row's folder under the store's IPM root
 * before it writes the item. exportToPSTFile creates the store, runs createFolders and then logs
 * the session off. createFolders handles the four categories in a fixed order and reports each
 * stage to the StatusReport grids through Invoke. Within each category, folders are found or
 * created by name, with the parent found by a depth-first search, and the names are cached in
 * m_objFolderList, which all categories share. Apart from the constructor, each method with a body
 * catches and logs its own exceptions, so a failing row or stage never stops the rest of the
 * export.
 */
namespace PrinoVex.MailMigration
{    
    using System;
    using System.Collections;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using log4net;
    using Redemption;

    /// <summary>
    /// Each instance owns one RDO session, logged on in the constructor and logged off at the end
    /// of exportToPSTFile, so one instance serves one export run.
    /// </summary>
    internal class BulkExportToPST
    {
        /// <summary>
        /// Count of items per category shown in the completed grid, computed after each category as
        /// its table's row count minus the matching empty counter.
        /// </summary>
        int m_iMailCnt;
        int m_iCalenderCnt;
        int m_iContactCnt;
        int m_iTasksCnt;
        /// <summary>
        /// Rows skipped because their Empty column is not "False". For mail this also counts items
        /// whose creation threw, so failed mails are taken out of m_iMailCnt too. These counters
        /// are set to zero only in the constructor.
        /// </summary>
        int m_iEmptyMailCnt;
        int m_iEmptyContactCnt;
        int m_iEmptyCalenderCnt;
        int m_iEmptyTaskCnt;

        System.Threading.ManualResetEvent[] m_EventsControl;
        /// <summary>
        /// Source of every table that is exported; set per call by exportToPSTFile and read by all
        /// the folder and item methods.
        /// </summary>
        BulkNSFClass m_objNSFClass;
        /// <summary>
        /// Form whose grdvwCurrent and grdvwComplete grids receive the per-stage progress images
        /// and the final counts.
        /// </summary>
        StatusReport m_objStatusReport;
        Redemption.RDOSession m_objRDOSession;
        /// <summary>
        /// PST store created by createNewPST; every folder lookup and creation starts at its
        /// IPMRootFolder.
        /// </summary>
        Redemption.RDOPstStore m_objDestPstStore;
        /// <summary>
        /// Written as a side effect whenever getExistingFolderInstance finds a direct match.
        /// </summary>
        Redemption.RDOFolder m_objDestFolder;
        /// <summary>
        /// Output slot for getParentFolderInstance. Callers set it to null before each search and
        /// fall back to the root folder when it is still null afterwards.
        /// </summary>
        Redemption.RDOFolder m_objParentFolder;
        /// <summary>
        /// One static log4net logger is shared by all instances; every catch block writes the
        /// method name, stack trace and message to it at Error level.
        /// </summary>
        public static ILog m_objLogFile = LogManager.GetLogger("BulkExportToPST class");
        /// <summary>
        /// Names of folders already created or found during this export, across all four
        /// categories. Only the name is stored, so a name seen in one category sends later rows of
        /// any category with that name to the lookup branch.
        /// </summary>
        ArrayList m_objFolderList;

        /// <summary>
        /// Starts every counter at zero and opens the RDO session that all later store operations
        /// use. Logon is called here, outside any try block, so a logon failure surfaces to whoever
        /// constructs the object.
        /// </summary>
        public BulkExportToPST()
        {
            m_iMailCnt = 0;
            m_iCalenderCnt = 0;
            m_iContactCnt = 0;
            m_iTasksCnt = 0;
            m_iEmptyMailCnt = 0;
            m_iEmptyContactCnt = 0;
            m_iEmptyCalenderCnt = 0;
            m_iEmptyTaskCnt = 0;
            m_objStatusReport = null;
            m_objRDOSession = null;
            m_objDestPstStore = null;
            m_objDestFolder = null;
            m_objParentFolder = null;
            m_objFolderList = new ArrayList();

            m_objRDOSession = new Redemption.RDOSessionClass();
            m_objRDOSession.Logon(null, null, null, null, null, null);
        }

        /// <summary>
        /// Entry point. strPstPath is used as a directory: createNewPST combines it with the NSF
        /// file's base name to build the PST file path. Errors in any step are logged and
        /// swallowed, so the caller gets no signal of failure.
        /// </summary>
        public void exportToPSTFile(string strPstPath, BulkNSFClass p_objNSFClass, StatusReport p_objStatusReport)
        {

            try
            {
                m_objStatusReport = p_objStatusReport;
                m_objFolderList.Clear();
                m_objNSFClass = p_objNSFClass;

                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(strPstPath);
                string strAttachmentPath = p_objNSFClass.attachmentPath;
                object objLockMail = new object();

                // The store has to exist before createFolders runs, because every folder operation
                // reads m_objDestPstStore.IPMRootFolder.
                createNewPST(strPstPath, p_objNSFClass.strNSFName);
                createFolders();
                // Logging off after the folders are written ends this instance's session. The
                // constructor is the only place that logs on, so a second export on the same
                // instance would start with no active logon.
                m_objRDOSession.Logoff();

                // Attachments are added by value, so their data is copied into the items. After
                // that the extracted files in this directory are no longer needed, and the
                // directory is deleted recursively.
                if (strAttachmentPath != null)
                {
                    Directory.Delete(strAttachmentPath, true);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : exportToPSTFile :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Adds a new PST store to the session at p_strDestPstPath\&lt;base name&gt;.pst and gives
        /// it that base name as its display name.
        /// </summary>
        private void createNewPST(string p_strDestPstPath, string p_strNSFName)
        {
            try
            {                
                string strNSFName = null;
                strNSFName = Path.GetFileName(p_strNSFName);
                string nameOfPST = strNSFName.Replace(".nsf", "");
                m_objDestPstStore = m_objRDOSession.Stores.AddPSTStore(Path.Combine(p_strDestPstPath, nameOfPST + ".pst"), 1, nameOfPST);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : createNewPST :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Splits a semicolon-separated attachment list into file paths. "a.pdf;b.doc" gives two
        /// paths. On failure it logs the error and returns null.
        /// </summary>
        private string[] getAttachmentPaths(string p_strAttachPaths)
        {
            string[] strAttachPath = null;

            try
            {
                strAttachPath = p_strAttachPaths.Split(';');
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : getAttachmentPaths :  On " + ex.StackTrace + ex.Message);
            }

            return strAttachPath;
        }

        /// <summary>
        /// Drives the export of one database: mail, contacts, calendar, then tasks. Each category
        /// is bracketed by a "Processing" and a "Completed" status update, and the row is moved to
        /// the completed grid at the end. A category whose table is null is skipped, but it still
        /// gets both status updates.
        /// </summary>
        private void createFolders()
        {

            try
            {
                string[] strParts = null;
                string strNSFName = null;
                strParts = m_objNSFClass.strNSFName.Split('\\');
                strNSFName = strParts[strParts.Length - 1];
                // dbName is the key for the status grid: the update methods match it against the
                // first cell of each grdvwCurrent row.
                string dbName = Path.GetFileNameWithoutExtension(m_objNSFClass.strNSFName);
                m_EventsControl = new System.Threading.ManualResetEvent[m_objNSFClass.CountSelection];


                // DoEvents processes pending window messages so the grid repaints during this
                // long-running loop. Each Invoke call is wrapped by DoEvents calls for the same
                // reason.
                Application.DoEvents();
                // Invoke is handed the delegate and its arguments, so the grid change goes through
                // the status form rather than being made directly from here.
                this.m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), "Processing", dbName);
                Application.DoEvents();

                if (m_objNSFClass.objMailTable != null)
                {
                    // Sorting by Parent_Id ascending puts top-level folders (Parent_Id 0) before
                    // their children. Parents are then created before any child row searches for
                    // them. createMailTypeFolders reads this sort string back.
                    m_objNSFClass.objMailTable.DefaultView.Sort = "Parent_Id ASC";
                    createMailTypeFolders();
                    // The empty counter is read only after createMailTypeFolders has finished. For
                    // example, with 10 rows, 2 flagged empty and 1 failing creation, the count is
                    // 10 − 3 = 7.
                    m_iMailCnt = m_objNSFClass.objMailTable.Rows.Count - m_iEmptyMailCnt;
                }

                Application.DoEvents();
                this.m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), "Completed", dbName);
                Application.DoEvents();
                Application.DoEvents();

                this.m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), "Processing", dbName);
                Application.DoEvents();

                if (m_objNSFClass.objContactsTable != null)
                {
                    createContactTypeFolders();
                    // Only rows flagged empty are subtracted here; createContactItem does not add
                    // to the empty count when a save fails.
                    m_iContactCnt = m_objNSFClass.objContactsTable.Rows.Count - m_iEmptyContactCnt;
                }

                Application.DoEvents();
                this.m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), "Completed", dbName);
                Application.DoEvents();
                Application.DoEvents();

                this.m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), "Processing", dbName);
                Application.DoEvents();

                if (m_objNSFClass.objCalenderTable != null)
                {
                    createCalenderTypeFolders();
                    // Same rule as for contacts: the count is rows minus rows flagged empty.
                    m_iCalenderCnt = m_objNSFClass.objCalenderTable.Rows.Count - m_iEmptyCalenderCnt;
                }

                Application.DoEvents();
                this.m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), "Completed", dbName);
                Application.DoEvents();
                Application.DoEvents();

                this.m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), "Processing", dbName);
                Application.DoEvents();

                if (m_objNSFClass.objToDoTable != null)
                {
                    createTaskTypeFolders();
                    // Tasks follow the same rule: rows minus rows flagged empty.
                    m_iTasksCnt = m_objNSFClass.objToDoTable.Rows.Count - m_iEmptyTaskCnt;
                }

                Application.DoEvents();
                this.m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), "Completed", dbName);
                Application.DoEvents();
                Application.DoEvents();

                // This must run after all four counts are set, because removeRowStatus copies them
                // into the completed grid.
                this.m_objStatusReport.Invoke(new RemoveRowDelegate(removeRowStatus), dbName);
                Application.DoEvents();

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ExportToPST class : createFolders() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// For each mail row, resolves a destination folder (cached name, existing folder, or a new
        /// one under its parent or the root) and then writes the row as an item. Folders are
        /// created with the inbox default so that they hold mail items.
        /// </summary>
        private void createMailTypeFolders()
        {
            Redemption.RDOFolder destFol = null;
            try
            {
                // Select with an empty filter returns every row, ordered by the "Parent_Id ASC"
                // sort that createFolders set.
                foreach (DataRow drItems in m_objNSFClass.objMailTable.Select("", m_objNSFClass.objMailTable.DefaultView.Sort))
                {
                    string strDestFolderName = drItems["Folder_Name"].ToString();
                    // The source "Trash" folder is mapped onto the standard "Deleted Items" name,
                    // so the lookup below can match or create it under that name.
                    if (strDestFolderName == "Trash")
                    {
                        strDestFolderName = "Deleted Items";
                    }
                    // A name not seen yet is looked up in the store first. Only if that fails is a
                    // folder created, and in both cases the name is then cached.
                    if (!m_objFolderList.Contains(strDestFolderName))
                    {
                        destFol = null;
                        // The type code 0 is the one this mail pass uses; the lookup matches only
                        // folders whose DefaultItemType equals it.
                        destFol = getExistingFolderInstance(m_objDestPstStore.IPMRootFolder, strDestFolderName, 0);
                        if (destFol == null)
                        {
                            // Parent_Id 0 means a top-level folder under the IPM root. A negative
                            // Parent_Id fits neither branch, so destFol stays null; createMailItem
                            // then throws on the null folder, and that row is logged and counted
                            // as empty.
                            if ((int)drItems["Parent_Id"] == 0)
                            {
                                destFol = m_objDestPstStore.IPMRootFolder.Folders.Add(strDestFolderName, rdoDefaultFolders.olFolderInbox);
                                m_objFolderList.Add(strDestFolderName);
                            }
                            else if ((int)drItems["Parent_Id"] > 0)
                            {
                                string strFolderPath = null;
                                string strParentFolderName = null;
                                m_objParentFolder = null;
                                
                                // Folder_Path is a backslash-separated path whose second-to-last
                                // segment names the parent. getParentFolderName extracts that
                                // segment.
                                strFolderPath = drItems["Folder_Path"].ToString();
                                // Replace changes every occurrence of "Trash" in the path. For
                                // example, "Trash\Old" becomes "Deleted Items\Old", so the parent
                                // resolves to the renamed folder.
                                if (strFolderPath.Contains("Trash"))
                                {
                                    strFolderPath = strFolderPath.Replace("Trash", "Deleted Items");
                                }
                                strParentFolderName = getParentFolderName(strFolderPath);
                                // The result comes back through m_objParentFolder, not a return
                                // value. If no folder of that name exists, it stays null and the
                                // new folder is created under the root.
                                getParentFolderInstance(m_objDestPstStore.IPMRootFolder, strParentFolderName, 0);
                                destFol = (m_objParentFolder ?? m_objDestPstStore.IPMRootFolder).Folders.Add(strDestFolderName, rdoDefaultFolders.olFolderInbox);
                                m_objFolderList.Add(strDestFolderName);
                            }
                        }
                        else
                        {
                            // The folder already existed in the store (for example, a default
                            // folder), so only its name is cached.
                            m_objFolderList.Add(strDestFolderName);
                        }
                    }
                    else
                    {
                        // A cached name still needs the folder object for this row, so the store
                        // is searched again by name and type. If the match fails, destFol is null
                        // and item creation fails for the row.
                        destFol = getExistingFolderInstance(m_objDestPstStore.IPMRootFolder, strDestFolderName, 0);
                    }
                    // The comparison is exact and case-sensitive: only the string "False" counts
                    // as non-empty. Any other value, including "false", is treated as empty.
                    if (drItems["Empty"].ToString() == "False")
                    {
                        createMailItem(destFol, drItems);
                    }
                    else
                    {
                        m_iEmptyMailCnt += 1;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : createMailTypeFolders :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Builds one message in the destination folder from a mail row, marks it as sent, attaches
        /// files, and saves it. Any failure, including a null folder or a cast error on a column,
        /// is logged and counted in m_iEmptyMailCnt.
        /// </summary>
        private void createMailItem(Redemption.RDOFolder p_objDestFolder, DataRow p_objDataRow)
        {
            try
            {
                // The new item takes the folder's DefaultItemType, which is mail for the folders
                // created by createMailTypeFolders.
                Redemption.RDOMail objMailItem = p_objDestFolder.Items.Add(p_objDestFolder.DefaultItemType);
                // The casts require DeliveredDate to hold a DateTime, FlagStatus an int and
                // ReturnReceiptStatus a bool. A DBNull in any of them throws and sends the row to
                // the catch block.
                objMailItem.SentOn = (DateTime)p_objDataRow["DeliveredDate"];
                // ReceivedTime is copied from SentOn, so both dates come from DeliveredDate.
                objMailItem.ReceivedTime = objMailItem.SentOn;
                objMailItem.ReceivedByName = p_objDataRow["Received"].ToString();
                objMailItem.SenderEmailAddress = p_objDataRow["From"].ToString();
                objMailItem.To = p_objDataRow["SendTo"].ToString();
                objMailItem.CC = p_objDataRow["CopyTo"].ToString();
                objMailItem.BCC = p_objDataRow["BlindCopyTo"].ToString();
                objMailItem.Subject = p_objDataRow["Subject"].ToString();
                objMailItem.DeleteAfterSubmit = Convert.ToBoolean(p_objDataRow["IsDeleted"].ToString());
                objMailItem.FlagStatus = (int)p_objDataRow["FlagStatus"];
                // DeliveryPriority is parsed as a 16-bit integer and then used as the Importance
                // value. Text that is not numeric throws.
                objMailItem.Importance = (int)Convert.ToInt16(p_objDataRow["DeliveryPriority"].ToString());
                objMailItem.ReadReceiptRequested = (bool)p_objDataRow["ReturnReceiptStatus"];

                string strfrom = p_objDataRow["From"].ToString();
                string[] strarr = null;
                string strFrom = null;
                if (strfrom.Contains(@"\"))
                {
                    strarr = strfrom.Split('<');
                }
                else if (strfrom.Contains(@"<"))
                {
                    strarr = strfrom.Split('<');
                }
                else
                {
                    strarr = strfrom.Split('@');
                }
                strFrom = strarr[strarr.Length - 1];
                objMailItem.SenderName = p_objDataRow["From"].ToString();
                objMailItem.Sent = true;
                // The whole To string is passed as a single recipient entry, not split into
                // separate addresses.
                objMailItem.Recipients.Add(objMailItem.To);
                objMailItem.SentOnBehalfOfName = p_objDataRow["From"].ToString();
                objMailItem.OriginatorDeliveryReportRequested = (bool)p_objDataRow["ReturnReceiptStatus"];
                // Selects how the Body column is stored. HTML goes to HTMLBody with HTML format;
                // RICHTEXT and PLAINTEXT go to Body. Any other bodyFormat value leaves the item
                // without a body.
                switch (p_objDataRow["bodyFormat"].ToString())
                {
                    case "RICHTEXT":
                        objMailItem.DownloadPictures = true;
                        objMailItem.BodyFormat = (int)rdoBodyFormat.olFormatPlain;
                        objMailItem.Body = p_objDataRow["Body"].ToString();
                        break;
                    case "HTML":
                        objMailItem.DownloadPictures = true;
                        objMailItem.BodyFormat = (int)rdoBodyFormat.olFormatHTML;
                        objMailItem.HTMLBody = p_objDataRow["Body"].ToString();
                        break;
                    case "PLAINTEXT":
                        objMailItem.Body = p_objDataRow["Body"].ToString();
                        break;
                }
                // Attachments holds semicolon-separated file paths. Each path is attached by value
                // at position index + 1; for example, "a.pdf;b.doc" is attached at positions 1 and
                // 2.
                if (p_objDataRow["Attachments"].ToString() != "")
                {
                    string[] strAttchPaths = getAttachmentPaths(p_objDataRow["Attachments"].ToString());
                    for (int iIndex = 0; iIndex < strAttchPaths.Length; iIndex++)
                    {
                        objMailItem.Attachments.Add(strAttchPaths[iIndex], rdoAttachType.olByValue, (iIndex + 1), "");
                    }
                }
                objMailItem.Sent = true;
                // Nothing is written to the PST until Save. An exception before this line leaves
                // the row without a saved item.
                objMailItem.Save();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : createMailItem :  On " + ex.StackTrace + ex.Message);
                m_iEmptyMailCnt += 1;
            }
        }

        /// <summary>
        /// Does the same folder resolution as the mail pass, using type code 2 and folders with the
        /// contacts default. After the contacts, it writes every non-empty row of objGroupTable as
        /// a distribution list into the folder named "Contact".
        /// </summary>
        private void createContactTypeFolders()
        {
            Redemption.RDOFolder destFol = null;
            try
            {                
                foreach (DataRow drItems in m_objNSFClass.objContactsTable.Rows)
                {
                    string strDestFolderName = drItems["Folder_Name"].ToString();
                    if (!m_objFolderList.Contains(strDestFolderName))
                    {
                        destFol = null;
                        destFol = getExistingFolderInstance(m_objDestPstStore.IPMRootFolder, strDestFolderName, 2);
                        if (destFol == null)
                        {
                            if ((int)drItems["Parent_Id"] == 0)
                            {
                                destFol = m_objDestPstStore.IPMRootFolder.Folders.Add(strDestFolderName, rdoDefaultFolders.olFolderContacts);
                                m_objFolderList.Add(strDestFolderName);
                            }
                            else if ((int)drItems["Parent_Id"] > 0)
                            {
                                string strFolderPath = null;
                                string strParentFolderName = null;
                                m_objParentFolder = null;
                                strFolderPath = drItems["Folder_Path"].ToString();
                                strParentFolderName = getParentFolderName(strFolderPath);                                
                                getParentFolderInstance(m_objDestPstStore.IPMRootFolder, strParentFolderName, 2);                                
                                destFol = (m_objParentFolder ?? m_objDestPstStore.IPMRootFolder).Folders.Add(strDestFolderName, rdoDefaultFolders.olFolderContacts);
                                m_objFolderList.Add(strDestFolderName);
                            }
                        }
                        else
                        {
                            m_objFolderList.Add(strDestFolderName);
                        }
                    }
                    else
                    {
                        destFol = getExistingFolderInstance(m_objDestPstStore.IPMRootFolder, strDestFolderName, 2);
                    }
                    if (drItems["Empty"].ToString() == "False")
                    {
                        createContactItem(destFol, drItems);
                    }
                    else
                    {
                        m_iEmptyContactCnt += 1;
                    }
                }
                // Distribution lists go only into a contacts-type folder named "Contact" (matched
                // case-insensitively), found anywhere in the tree. If none exists, destFol is
                // null, and each createDistributionItem call fails and is logged.
                destFol = getExistingFolderInstance(m_objDestPstStore.IPMRootFolder, "Contact", 2);

                // objGroupTable is not checked for null. A null table throws here, and the outer
                // catch logs it after the contacts are already saved.
                foreach (DataRow drItems in m_objNSFClass.objGroupTable.Rows)
                {
                    // Unlike the other passes, this Empty test ignores case, so "false" and
                    // "FALSE" also count as non-empty.
                    if (drItems["Empty"].ToString().Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        createDistributionItem(destFol, drItems);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : createContactTypeFolders :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Maps one contact row onto a new contact item, copying each column as text. DateTime
        /// casts on Anniversary and Birthday throw on a DBNull, and a failed row is only logged.
        /// </summary>
        private void createContactItem(Redemption.RDOFolder p_objDestFolder, DataRow p_objDataRow)
        {
            try
            {
                // The cast to a contact item relies on the folder's default item type being
                // contacts, as set when the contacts pass creates the folder.
                Redemption.RDOContactItem rdoContact = (Redemption.RDOContactItem)p_objDestFolder.Items.Add(p_objDestFolder.DefaultItemType);

                rdoContact.FirstName = p_objDataRow["FirstName"].ToString();
                rdoContact.MiddleName = p_objDataRow["MiddleInitial"].ToString();
                rdoContact.LastName = p_objDataRow["LastName"].ToString();
                rdoContact.Email1Address = p_objDataRow["InternetAddress"].ToString();
                // DateTime.MinValue marks a missing anniversary, so the property is left unset in
                // that case. Birthday has no such guard and is always assigned.
                if (DateTime.MinValue != (DateTime)p_objDataRow["Anniversary"])
                {
                    rdoContact.Anniversary = (DateTime)p_objDataRow["Anniversary"];
                }
                rdoContact.Birthday = (DateTime)p_objDataRow["Birthday"];
                rdoContact.Spouse = p_objDataRow["Spouse"].ToString();
                rdoContact.AssistantName = p_objDataRow["Assistant"].ToString();
                rdoContact.ManagerName = p_objDataRow["Manager"].ToString();
                rdoContact.Children = p_objDataRow["Children"].ToString();
                rdoContact.WebPage = p_objDataRow["WebSite"].ToString();
                rdoContact.Department = p_objDataRow["Department"].ToString();
                rdoContact.MobileTelephoneNumber = p_objDataRow["phone_3"].ToString();
                rdoContact.Home2TelephoneNumber = p_objDataRow["PhoneNumber_10"].ToString();
                rdoContact.HomeAddressCity = p_objDataRow["City"].ToString();
                rdoContact.HomeAddressCountry = p_objDataRow["Country"].ToString();
                rdoContact.HomeAddressPostalCode = p_objDataRow["Zip"].ToString();
                rdoContact.HomeAddressState = p_objDataRow["State"].ToString();
                rdoContact.HomeAddressStreet = p_objDataRow["StreetAddress"].ToString();
                rdoContact.HomeFaxNumber = p_objDataRow["HomeFaxPhoneNumber"].ToString();
                rdoContact.HomeTelephoneNumber = p_objDataRow["phone_5"].ToString();
                rdoContact.Business2TelephoneNumber = p_objDataRow["phone_9"].ToString();
                rdoContact.BusinessAddressCity = p_objDataRow["OfficeCity"].ToString();
                rdoContact.BusinessAddressCountry = p_objDataRow["OfficeCountry"].ToString();
                rdoContact.BusinessAddressPostalCode = p_objDataRow["OfficeZip"].ToString();
                rdoContact.BusinessAddressState = p_objDataRow["OfficeState"].ToString();
                rdoContact.BusinessAddressStreet = p_objDataRow["OfficeStreetAddress"].ToString();
                rdoContact.BusinessFaxNumber = p_objDataRow["OfficeFAXPhoneNumber"].ToString();
                rdoContact.BusinessTelephoneNumber = p_objDataRow["phone_1"].ToString();
                rdoContact.OtherAddress = p_objDataRow["phone_1"].ToString();
                rdoContact.OtherAddressCity = p_objDataRow["OtherCity"].ToString();
                rdoContact.OtherAddressCountry = p_objDataRow["OtherCountry"].ToString();
                rdoContact.OtherAddressPostalCode = p_objDataRow["OtherZip"].ToString();
                rdoContact.OtherAddressState = p_objDataRow["OtherState"].ToString();
                rdoContact.OtherAddressStreet = p_objDataRow["OtherStreetAddress"].ToString();
                rdoContact.PagerNumber = p_objDataRow["phone_4"].ToString();
                rdoContact.PrimaryTelephoneNumber = p_objDataRow["primaryPhoneNumber"].ToString();
                rdoContact.Suffix = p_objDataRow["Suffix"].ToString();
                rdoContact.CompanyName = p_objDataRow["CompanyName"].ToString();
                rdoContact.NickName = p_objDataRow["AltFullName"].ToString();
                rdoContact.Save();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : createContactItem :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Creates a distribution list from a group row and adds each semicolon-separated member as
        /// a separate entry. An empty Members string yields a list with no members.
        /// </summary>
        private void createDistributionItem(Redemption.RDOFolder p_objDestFolder, DataRow p_objDataRow)
        {
            try
            {
                // The item is added with the explicit message class "IPM.DistList" rather than the
                // folder default, because the "Contact" folder's default item is a contact.
                Redemption.RDODistListItem objDistributionList = (Redemption.RDODistListItem)p_objDestFolder.Items.Add("IPM.DistList");
                objDistributionList.Body = p_objDataRow["Comment"].ToString();
                objDistributionList.Categories = p_objDataRow["Categories"].ToString();
                objDistributionList.DLName = p_objDataRow["ListName"].ToString();
                string strMemberList = p_objDataRow["Members"].ToString();
                // Without this guard, an empty string would split into one empty member.
                if (strMemberList != "")
                {
                    string[] strMemList = getMemberList(strMemberList);
                    for (int iIndex = 0; iIndex < strMemList.Length; iIndex++)
                    {
                        objDistributionList.AddMember(strMemList[iIndex]);
                    }
                }
                objDistributionList.Save();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : createDistributionItem() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Splits a semicolon-separated member string; "a@x;b@y" gives two entries. It returns null
        /// only if Split throws.
        /// </summary>
        private string[] getMemberList(string p_strMembers)
        {
            string[] strMembers = null;

            try
            {
                strMembers = p_strMembers.Split(';');
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : getMemberList :  On " + ex.StackTrace + ex.Message);
            }

            return strMembers;
        }

        /// <summary>
        /// Does the same folder resolution as the mail pass for calendar rows, with type code 1 and
        /// folders that default to calendar items. No sort is applied to this table.
        /// </summary>
        private void createCalenderTypeFolders()
        {
            Redemption.RDOFolder destFol = null;
            try
            {
                foreach (DataRow drItems in m_objNSFClass.objCalenderTable.Rows)
                {
                    string strDestFolderName = drItems["Folder_Name"].ToString();
                    if (!m_objFolderList.Contains(strDestFolderName))
                    {
                        destFol = null;
                        destFol = getExistingFolderInstance(m_objDestPstStore.IPMRootFolder, strDestFolderName, 1);
                        if (destFol == null)
                        {
                            if ((int)drItems["Parent_Id"] == 0)
                            {
                                destFol = m_objDestPstStore.IPMRootFolder.Folders.Add(strDestFolderName, rdoDefaultFolders.olFolderCalendar);
                                m_objFolderList.Add(strDestFolderName);
                            }
                            else if ((int)drItems["Parent_Id"] > 0)
                            {
                                string strFolderPath = null;
                                string strParentFolderName = null;
                                m_objParentFolder = null;
                                strFolderPath = drItems["Folder_Path"].ToString();
                                strParentFolderName = getParentFolderName(strFolderPath);
                                getParentFolderInstance(m_objDestPstStore.IPMRootFolder, strParentFolderName, 1);                                
                                destFol = (m_objParentFolder ?? m_objDestPstStore.IPMRootFolder).Folders.Add(strDestFolderName, rdoDefaultFolders.olFolderCalendar);
                                m_objFolderList.Add(strDestFolderName);
                            }
                        }
                        else
                        {
                            m_objFolderList.Add(strDestFolderName);
                        }
                    }
                    else
                    {
                        destFol = getExistingFolderInstance(m_objDestPstStore.IPMRootFolder, strDestFolderName, 1);
                    }
                    // Exact "False" check; any other value counts the row as empty and skips it.
                    if (drItems["Empty"].ToString() == "False")
                    {
                        createCalenderItem(destFol, drItems);
                    }
                    else
                    {
                        m_iEmptyCalenderCnt += 1; ;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : createCalenderTypeFolders :  On " + ex.StackTrace + ex.Message);
            }
        }        

        /// <summary>
        /// Creates an appointment from a calendar row and, when Repeats is "1", fills in its
        /// recurrence pattern. It then attaches files and saves. Failures are logged and not
        /// counted.
        /// </summary>
        private void createCalenderItem(Redemption.RDOFolder p_objDestFolder, DataRow p_objDataRow)
        {
            try
            {
                string strIsRecurring = null;
                Redemption.RDOAppointmentItem p_objAppointItem = (Redemption.RDOAppointmentItem)p_objDestFolder.Items.Add(p_objDestFolder.DefaultItemType);
                p_objAppointItem.OptionalAttendees = p_objDataRow["tmpReadOptionalAttendees"].ToString();
                p_objAppointItem.RequiredAttendees = p_objDataRow["tmpReadRequiredAttendees"].ToString();
                p_objAppointItem.Body = p_objDataRow["Body"].ToString();
                p_objAppointItem.Subject = p_objDataRow["Subject"].ToString();
                p_objAppointItem.Categories = p_objDataRow["Categories"].ToString();
                p_objAppointItem.SenderName = p_objDataRow["From"].ToString();
                p_objAppointItem.To = p_objDataRow["SendTo"].ToString();
                // STARTDATETIME and EndDateTime must hold DateTime values; a DBNull throws and the
                // appointment is not saved.
                p_objAppointItem.Start = (DateTime)p_objDataRow["STARTDATETIME"];
                p_objAppointItem.End = (DateTime)p_objDataRow["EndDateTime"];
                p_objAppointItem.Location = p_objDataRow["Location"].ToString();
                p_objAppointItem.Resources = p_objDataRow["Resources"].ToString();
                strIsRecurring = p_objDataRow["Repeats"].ToString();
                // Only the exact string "1" turns on recurrence; any other Repeats value saves a
                // single appointment.
                if (strIsRecurring == "1")
                {
                    Redemption.RDORecurrencePattern objRDORecurrencePattern = p_objAppointItem.GetRecurrencePattern();
                    // RepeatForUnit picks daily, weekly, monthly or yearly. An unknown unit leaves
                    // the pattern at its defaults, and only the RepeatFor step after the switch
                    // applies.
                    switch (p_objDataRow["RepeatForUnit"].ToString())
                    {
                        case "D":
                            objRDORecurrencePattern.RecurrenceType = rdoRecurrenceType.olRecursDaily;
                            // The (string) cast requires RepeatInterval to be a string column. An
                            // empty value keeps the pattern's default interval.
                            if (!string.IsNullOrEmpty((string)p_objDataRow["RepeatInterval"]))
                            {
                                objRDORecurrencePattern.Interval = Convert.ToInt32((string)p_objDataRow["RepeatInterval"]);
                            }

                            objRDORecurrencePattern.Occurrences = (int)p_objDataRow["RepeatFor"];
                            objRDORecurrencePattern.PatternStartDate = (DateTime)p_objDataRow["RepeatStartDate"];
                            objRDORecurrencePattern.PatternEndDate = (DateTime)p_objDataRow["RepeatUntil"];
                            break;
                        case "W":
                            objRDORecurrencePattern.RecurrenceType = rdoRecurrenceType.olRecursWeekly;
                            if (!string.IsNullOrEmpty((string)p_objDataRow["RepeatInterval"]))
                            {
                                objRDORecurrencePattern.Interval = Convert.ToInt32((string)p_objDataRow["RepeatInterval"]);
                            }
                            objRDORecurrencePattern.Occurrences = (int)p_objDataRow["RepeatFor"];
                            objRDORecurrencePattern.PatternStartDate = (DateTime)p_objDataRow["RepeatStartDate"];
                            objRDORecurrencePattern.PatternEndDate = (DateTime)p_objDataRow["RepeatUntil"];
                            break;
                        case "M":
                            objRDORecurrencePattern.RecurrenceType = rdoRecurrenceType.olRecursMonthly;
                            objRDORecurrencePattern.Occurrences = (int)p_objDataRow["RepeatFor"];
                            objRDORecurrencePattern.PatternStartDate = (DateTime)p_objDataRow["RepeatStartDate"];
                            objRDORecurrencePattern.PatternEndDate = (DateTime)p_objDataRow["RepeatUntil"];
                            break;
                        case "Y":
                            objRDORecurrencePattern.RecurrenceType = rdoRecurrenceType.olRecursYearly;
                            objRDORecurrencePattern.PatternStartDate = (DateTime)p_objDataRow["RepeatStartDate"];
                            objRDORecurrencePattern.PatternEndDate = (DateTime)p_objDataRow["RepeatUntil"];
                            objRDORecurrencePattern.Occurrences = (int)p_objDataRow["RepeatFor"];
                            break;
                    }
                    // Writing Occurrences again after the switch makes the positive RepeatFor
                    // count the last limit applied to the pattern, after any PatternEndDate set
                    // inside the case.
                    if ((int)p_objDataRow["RepeatFor"] > 0)
                    {
                        objRDORecurrencePattern.Occurrences = (int)p_objDataRow["RepeatFor"];
                    }
                }
                // Same semicolon-separated, by-value attachment handling as for mail, with
                // positions starting at 1.
                if (p_objDataRow["Attachments"].ToString() != "")
                {
                    string[] strAttchPaths = getAttachmentPaths(p_objDataRow["Attachments"].ToString());
                    for (int iIndex = 0; iIndex < strAttchPaths.Length; iIndex++)
                    {
                        p_objAppointItem.Attachments.Add(strAttchPaths[iIndex], rdoAttachType.olByValue, (iIndex + 1), "");
                    }
                }
                p_objAppointItem.Save();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : createCalenderItem :  On " + ex.StackTrace + ex.Message);
            }
        }

        private void createNoteItem(Redemption.RDOFolder p_objDestFolder, DataRow p_objDataRow)
        {
            try
            {
                Redemption.RDONoteItem p_objNoteItem = (Redemption.RDONoteItem)p_objDestFolder.Items.Add(p_objDestFolder.DefaultItemType);
                p_objNoteItem.Subject = p_objDataRow["Subject"].ToString();
                p_objNoteItem.Body = p_objDataRow["Body"].ToString();
                p_objNoteItem.Categories = p_objDataRow["Categories"].ToString();
                p_objNoteItem.Save();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : createNoteItem :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Does the same folder resolution for to-do rows, with type code 3 and folders that
        /// default to tasks.
        /// </summary>
        private void createTaskTypeFolders()
        {
            Redemption.RDOFolder destFol = null;
            try
            {                                
                foreach (DataRow drItems in m_objNSFClass.objToDoTable.Rows)
                {
                    string strDestFolderName = drItems["Folder_Name"].ToString();
                    if (strDestFolderName == "ToDo")
                    {
                        strDestFolderName = "Tasks";
                    }
                    if (!m_objFolderList.Contains(strDestFolderName))
                    {
                        destFol = null;
                        destFol = getExistingFolderInstance(m_objDestPstStore.IPMRootFolder, strDestFolderName, 3);
                        if (destFol == null)
                        {
                            if ((int)drItems["Parent_Id"] == 0)
                            {
                                destFol = m_objDestPstStore.IPMRootFolder.Folders.Add(strDestFolderName, rdoDefaultFolders.olFolderTasks);
                                m_objFolderList.Add(strDestFolderName);
                            }
                            else if ((int)drItems["Parent_Id"] > 0)
                            {
                                string strFolderPath = null;
                                string strParentFolderName = null;
                                m_objParentFolder = null;
                                strFolderPath = drItems["Folder_Path"].ToString();
                                if (strFolderPath.Contains("ToDo"))
                                {
                                    strFolderPath = strFolderPath.Replace("ToDo", "Tasks");
                                }
                                strParentFolderName = getParentFolderName(strFolderPath);
                                getParentFolderInstance(m_objDestPstStore.IPMRootFolder, strParentFolderName, 3);
                                destFol = (m_objParentFolder ?? m_objDestPstStore.IPMRootFolder).Folders.Add(strDestFolderName, rdoDefaultFolders.olFolderTasks);
                                m_objFolderList.Add(strDestFolderName);
                            }
                        }
                        else
                        {
                            m_objFolderList.Add(strDestFolderName);
                        }
                    }
                    else
                    {
                        destFol = getExistingFolderInstance(m_objDestPstStore.IPMRootFolder, strDestFolderName, 3);
                    }
                    // Exact "False" check; other values are counted as empty and skipped.
                    if (drItems["Empty"].ToString() == "False")
                    {
                        createTaskItem(destFol, drItems);
                    }
                    else
                    {
                        m_iEmptyTaskCnt += 1;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : createTaskTypeFolders :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Creates a task item from a to-do row and saves it. StartDate, EndDate and DueDate must
        /// be DateTime values, or the row is logged and skipped.
        /// </summary>
        private void createTaskItem(Redemption.RDOFolder p_objDestFolder, DataRow p_objDataRow)
        {
            try
            {
                Redemption.RDOTaskItem p_objTaskItem = (Redemption.RDOTaskItem)p_objDestFolder.Items.Add(p_objDestFolder.DefaultItemType);
                p_objTaskItem.Subject = p_objDataRow["Subject"].ToString();
                p_objTaskItem.Body = p_objDataRow["Body"].ToString();
                p_objTaskItem.Categories = p_objDataRow["Categories"].ToString();
                p_objTaskItem.StartDate = (DateTime)p_objDataRow["StartDate"];
                p_objTaskItem.DateCompleted = (DateTime)p_objDataRow["EndDate"];
                p_objTaskItem.DueDate = (DateTime)p_objDataRow["DueDate"];
                p_objTaskItem.To = p_objDataRow["SendTo"].ToString();
                p_objTaskItem.CC = p_objDataRow["CopyTo"].ToString();
                p_objTaskItem.BCC = p_objDataRow["BlindCopyTo"].ToString();
                p_objTaskItem.SenderName = p_objDataRow["From"].ToString();
                if (p_objDataRow["Attachments"].ToString() != "")
                {
                    string[] strAttchPaths = getAttachmentPaths(p_objDataRow["Attachments"].ToString());
                    for (int iIndex = 0; iIndex < strAttchPaths.Length; iIndex++)
                    {
                        p_objTaskItem.Attachments.Add(strAttchPaths[iIndex], rdoAttachType.olByValue, (iIndex + 1), "");
                    }
                }
                p_objTaskItem.Save();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : createTaskItem :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Depth-first search below p_objFolder for the first folder whose name matches
        /// case-insensitively and whose DefaultItemType equals p_iFolderType. It returns null when
        /// nothing matches or the search throws.
        /// </summary>
        private Redemption.RDOFolder getExistingFolderInstance(Redemption.RDOFolder p_objFolder, string p_strFolderToAssign, int p_iFolderType)
        {
            Redemption.RDOFolder p_objExistingFolder = null;
            try
            {
               
                foreach (Redemption.RDOFolder objFolder in p_objFolder.Folders)
                {
                    // A folder with the right name but a different item type is not a match. The
                    // search still descends into that folder's subfolders.
                    if (objFolder.Name.Equals(p_strFolderToAssign, StringComparison.OrdinalIgnoreCase) && objFolder.DefaultItemType == p_iFolderType)
                    {
                        m_objDestFolder = objFolder;
                        p_objExistingFolder = objFolder;
                        break;
                    }
                    else if (objFolder.Folders.Count > 0)
                    {
                        // The recursive result is returned as soon as it is non-null. Otherwise
                        // the scan moves on to the next sibling.
                        p_objExistingFolder = getExistingFolderInstance(objFolder, p_strFolderToAssign, p_iFolderType);
                        if (p_objExistingFolder != null)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : getExistingFolderInstance :  On " + ex.StackTrace + ex.Message);
            }
            return p_objExistingFolder;
        }

        /// <summary>
        /// Searches the subtree for a folder with the given name, compared case-insensitively with
        /// no item-type check. The result is written to m_objParentFolder, which keeps its earlier
        /// value (null, as callers set it) when nothing matches.
        /// </summary>
        private void getParentFolderInstance(Redemption.RDOFolder p_objFolder, string p_strParentFoldToAssign, int p_iFolderType)
        {
            try
            {
                foreach (Redemption.RDOFolder objFolder in p_objFolder.Folders)
                {
                    if (objFolder.Name.Equals(p_strParentFoldToAssign, StringComparison.OrdinalIgnoreCase))
                    {
                        m_objParentFolder = objFolder;
                        break;
                    }
                    else if (objFolder.Folders.Count > 0)
                    {
                        // The recursive call reports only through m_objParentFolder, so this loop
                        // does not stop after a match found deeper in the tree.
                        getParentFolderInstance(objFolder, p_strParentFoldToAssign, p_iFolderType);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : getParentFolderInstance :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Returns the second-to-last backslash segment of a folder path, which is the parent's
        /// name.
        /// </summary>
        private string getParentFolderName(string p_strFolderPath)
        {
            string strName = null;

            try
            {
                string[] strarr = p_strFolderPath.Split('\\');
                strarr = p_strFolderPath.Split('\\');
                // For example, "Inbox\Projects\2020" gives "Projects". A path with no backslash
                // has only one segment, so the index is −1; that throws, and the method logs it
                // and returns null. getParentFolderInstance then finds nothing, and the folder is
                // created under the root.
                strName = strarr[strarr.Length - 2];
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class : getParentFolderName :  On " + ex.StackTrace + ex.Message);
            }

            return strName;
        }

        /// <summary>
        /// Sets the mail column (cell 1) of the grdvwCurrent row whose first cell equals the
        /// database name, showing the processing image or the completion image. Status strings
        /// other than "Processing" and "Completed" change nothing.
        /// </summary>
        private void updateMailsStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow drVw in m_objStatusReport.grdvwCurrent.Rows)
                {
                    // Cell 0 holds the database name that createFolders passes as dbName. A row
                    // whose cell 0 is null throws here, and the error is logged.
                    if (drVw.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                drVw.Cells[1].Value = PrinoVex.ExportNotes.Properties.Resources.Processing_bar;
                                break;
                            case "Completed":
                                drVw.Cells[1].Value = PrinoVex.ExportNotes.Properties.Resources.Complete;
                                break;
                        }
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class -> updateMailsStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Same as updateMailsStatus, but for the contacts column (cell 2).
        /// </summary>
        private void updateContactsStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow drVw in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (drVw.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                drVw.Cells[2].Value = PrinoVex.ExportNotes.Properties.Resources.Processing_bar;
                                break;
                            case "Completed":
                                drVw.Cells[2].Value = PrinoVex.ExportNotes.Properties.Resources.Complete;
                                break;
                        }
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class -> updateContactsStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Same as updateMailsStatus, but for the calendar column (cell 3).
        /// </summary>
        private void updateCalenderStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow drVw in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (drVw.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                drVw.Cells[3].Value = PrinoVex.ExportNotes.Properties.Resources.Processing_bar;
                                break;
                            case "Completed":
                                drVw.Cells[3].Value = PrinoVex.ExportNotes.Properties.Resources.Complete;
                                break;
                        }
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class -> updateCalenderStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Same as updateMailsStatus, but for the tasks column (cell 4).
        /// </summary>
        private void updateTasksStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow drVw in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (drVw.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                drVw.Cells[4].Value = PrinoVex.ExportNotes.Properties.Resources.Processing_bar;
                                break;
                            case "Completed":
                                drVw.Cells[4].Value = PrinoVex.ExportNotes.Properties.Resources.Complete;
                                break;
                        }
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class -> updateTasksStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Moves the database's row from the in-progress grid to the completed grid, filling in the
        /// four item counts computed by createFolders.
        /// </summary>
        private void removeRowStatus(string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow drVw in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (drVw.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                       // The completed row's columns are the name followed by the mail, contact,
                       // calendar and task counts, in that order.
                       m_objStatusReport.grdvwComplete.Rows.Add(p_strMailboxName, m_iMailCnt.ToString(), m_iContactCnt.ToString(), m_iCalenderCnt.ToString(), m_iTasksCnt.ToString());
                       m_objStatusReport.grdvwCurrent.Rows.Remove(drVw);
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToPST class -> removeRowStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// These signatures match the status methods above, so createFolders can wrap them in
        /// delegates for Invoke; the string arguments are passed in order as status and then name.
        /// </summary>
        public delegate void UpdateMailDelegate(String strStatus, String strMailboxName);
        public delegate void UpdateContactDelegate(String strStatus, String strMailboxName);
        public delegate void UpdateCalenderDelegate(String strStatus, String strMailboxName);
        public delegate void UpdateTasksDelegate(String strStatus, String strMailboxName);
        public delegate void RemoveRowDelegate(String strMailboxName);
    }
}
