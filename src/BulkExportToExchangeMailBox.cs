/*
 * Copies mailbox data that sits in DataTables on a BulkNSFClass into an Exchange mailbox through
 * Redemption, and first creates an Active Directory user when no user has the mailbox's mail
 * nickname. createActiveDirUser stores the server, domain, store paths and credentials in fields
 * that the later LDAP calls reuse, so calling it first on the same instance is what gives the
 * import's user lookup those credentials. The import logs on, then walks the mail, contact,
 * calendar and task tables in that order, finding or creating a folder per row and writing one
 * item into it. Progress and counts go to a StatusReport grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;
using Redemption;
using PrinoVex.ExportNotes.Properties;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Every method body is wrapped in a try/catch that logs ex.Message through m_objLogFile and
    /// carries on. A failing step therefore leaves its output unset (null, false or a partly filled
    /// folder) instead of throwing to the caller. The constructor's log setup sits outside any such
    /// block.
    /// </summary>
    class BulkExportToExchangeMailBox
    {
        //****************************
        #region Declarations
        //****************************
        BulkNSFClass m_objNSFClass = null;
        /// <summary>
        /// Holds the progress grids. Status methods run through its Invoke and read and write its
        /// grdvwCurrent and grdvwComplete rows.
        /// </summary>
        StatusReport m_objStatusReport = null;

        /// <summary>
        /// Signatures for the status callbacks passed to m_objStatusReport.Invoke. Each takes the
        /// status word "Processing" or "Completed" and the NSF name, from which the callback
        /// derives the grid row key.
        /// </summary>
        public delegate void UpdateMailDelegate(String strStatus, String strMailboxName);
        public delegate void UpdateContactDelegate(String strStatus, String strMailboxName);
        public delegate void UpdateCalenderDelegate(String strStatus, String strMailboxName);
        public delegate void UpdateTasksDelegate(String strStatus, String strMailboxName);
        /// <summary>
        /// Signature for removeRowStatus, which needs only the NSF name because it moves the whole
        /// row rather than one cell.
        /// </summary>
        public delegate void RemoveRowDelegate(String strMailboxName);

        // Item types as reported by a folder's default item type
        private enum ItemTypes
        {
            /// <summary>
            /// Values for Items.Add and for comparing against RDOFolder.DefaultItemType in the
            /// folder search, so a mail folder and a contact folder with the same name stay
            /// distinct there.
            /// </summary>
            olMailItem = 0,
            olAppointmentItem = 1,
            olContactItem = 2,
            olTaskItem = 3
        }

        /// <summary>
        /// Passed as Int32 to RDOMail.BodyFormat; RICHTEXT bodies are written with the plain value.
        /// </summary>
        private enum BodyFormats
        {
            olFormatPlain = 1,
            olFormatHTML = 2
        }

        /// <summary>
        /// The only attachment type used, passed as the second argument of each Attachments.Add
        /// call.
        /// </summary>
        private enum AttachmentTypes
        {
            olByValue = 1
        }

        /// <summary>
        /// Session created in logOnToExchMailBox and logged off in importNSFToMailbox once folders
        /// are written; m_objExchMailBox is the store picked from its Stores.
        /// </summary>
        Redemption.RDOSession m_objExchSession = null;
        Redemption.RDOExchangeMailboxStore m_objExchMailBox = null;
        /// <summary>
        /// Current target folder for item writes. It is set by getExistingFolderInstance or by
        /// Folders.Add in the folder loops and read by the item methods, so it must hold the folder
        /// for the current row before an item call.
        /// </summary>
        Redemption.RDOFolder m_objDestFolder = null;
        /// <summary>
        /// Output slot of getParentFolderInstance. The loops clear it before each search, so a null
        /// afterwards means no parent was found and the IPM root is used instead.
        /// </summary>
        Redemption.RDOFolder m_objParentFolder = null;
        /// <summary>
        /// Items written per kind, computed in createFolders as table rows minus the matching empty
        /// counter, then copied into the completed grid.
        /// </summary>
        int m_iMailCnt = 0;
        int m_iCalenderCnt = 0;
        int m_iContactCnt = 0;
        int m_iTasksCnt = 0;
        /// <summary>
        /// Rows skipped because their Empty column was not "False", plus, for mail, rows whose
        /// createMailItem threw. Only the constructor resets these, so an instance used for a
        /// second mailbox carries them into that mailbox's counts.
        /// </summary>
        int m_iEmptyMailCnt = 0;
        int m_iEmptyContactCnt = 0;
        int m_iEmptyCalenderCnt = 0;
        int m_iEmptyTaskCnt = 0;
        /// <summary>
        /// Connection settings. createActiveDirUser sets all eight, while importNSFToMailbox
        /// overwrites only server and domain, so user name and password come from the earlier call.
        /// </summary>
        String m_strServerName = null;
        String m_strDomainName = null;
        String m_strUserName = null;
        String m_strPassword = null;
        String m_strMailStoreName = null;
        String m_strHomeMDBPath = null;
        String m_strHomeMTAPath = null;
        String m_strExchHomeServerName = null;
        /// <summary>
        /// Set true by logOnToExchMailBox only after a store other than public folders has been
        /// cast to a mailbox store; importNSFToMailbox writes folders only when it is true.
        /// </summary>
        Boolean m_bExchLogon = false;
        /// <summary>
        /// Result of the user lookup in createActiveDirUser; decides whether createMailBoxUser
        /// runs.
        /// </summary>
        Boolean m_bUserExist = false;

        /// <summary>
        /// Folder names already resolved on this instance, shared by all four item kinds and kept
        /// across calls. A name in the list skips the existence check and triggers a lookup by name
        /// and type only when m_objDestFolder is not already that folder.
        /// </summary>
        ArrayList m_objFolderList = new ArrayList();
        /// <summary>
        /// Filled by searchCurrUser from GetDomainList.
        /// </summary>
        ArrayList arrDomainLst;

        /// <summary>
        /// Class-wide logger; each catch block writes the method name and exception message to it.
        /// </summary>
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("BulkExportToExchangeMailBox \n");

        #endregion


        //****************************
        #region Constructor
        //****************************

        public BulkExportToExchangeMailBox()
        {
            // Resets fields to the values their declarations already give; m_objFolderList is not
            // touched and starts as the empty list from its initializer.
            m_objNSFClass = null;
            m_objStatusReport = null;

            m_objExchSession = null;
            m_objExchMailBox = null;
            m_objDestFolder = null;
            m_objParentFolder = null;
            m_iMailCnt = 0;
            m_iCalenderCnt = 0;
            m_iContactCnt = 0;
            m_iTasksCnt = 0;
            m_iEmptyMailCnt = 0;
            m_iEmptyContactCnt = 0;
            m_iEmptyCalenderCnt = 0;
            m_iEmptyTaskCnt = 0;
            m_strServerName = null;
            m_strDomainName = null;
            m_strUserName = null;
            m_strPassword = null;
            m_strMailStoreName = null;
            m_strHomeMDBPath = null;
            m_strHomeMTAPath = null;
            m_strExchHomeServerName = null;
            m_bExchLogon = false;
            m_bUserExist = false;

            // Configure the log file 
            log4net.Config.XmlConfigurator.Configure();
        }

        #endregion

        
        //******************************************
        #region Create user in Active Directory
        //******************************************

        public void createActiveDirUser(
                ExchangeInfoClass p_objExchInfo, 
                String p_strMailboxName)
        {
            try
            {
                String strMailBox = null;

                // The settings are copied into fields first because searchUser and
                // createMailBoxUser read them from fields, not parameters.
                m_strDomainName = p_objExchInfo.m_strDomainName;
                m_strServerName = p_objExchInfo.m_strServerName;
                m_strMailStoreName = p_objExchInfo.m_strMailStoreName;
                m_strHomeMDBPath = p_objExchInfo.m_strHomeMDBPath;
                m_strHomeMTAPath = p_objExchInfo.m_strHomeMTAPath;
                m_strExchHomeServerName = p_objExchInfo.m_strExchHomeServerName;
                m_strUserName = p_objExchInfo.m_strUserName;
                m_strPassword = p_objExchInfo.m_strPassword;

                //Find User on server
                m_bUserExist = searchUser(p_strMailboxName);

                //if username doesn't exist then create user on server
                if (!m_bUserExist)
                {
                    // Runs only when the search found no user with this nickname. A search that
                    // threw also returns false, so an LDAP error here leads to a creation attempt.
                    strMailBox = createMailBoxUser(p_strMailboxName);
                }
                else
                {
                    strMailBox = p_strMailboxName;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class createActiveDirUser() : " + ex.Message);
            }

        }//*************** End  - createActiveDirUser() ****************/

        #endregion


        //*************************************
        #region Find user on Active Directory
        //*************************************

        private Boolean searchUser(String p_strMailboxName)
        {
            Boolean bUserExist = false;

            try
            {
                // Pumps the UI message loop between LDAP steps so the status window keeps
                // repainting; the import path also calls this method.
                Application.DoEvents();

                //Start LDAP search for looking up whether user already exist or not
                DirectoryEntry entry = new DirectoryEntry("LDAP://" + m_strServerName, m_strUserName, m_strPassword, AuthenticationTypes.Secure);
                // Searches from the root of m_strServerName with the credentials stored by
                // createActiveDirUser.
                DirectorySearcher mySearcher = new DirectorySearcher(entry);
                // A non-zero PageSize makes FindAll page through results, so a directory with more
                // users than the server returns per query is still scanned in full.
                mySearcher.PageSize = 1000;
                // Only user objects of category person come back; the mailbox match is done on
                // this side below.
                mySearcher.Filter = "(&(objectClass=user)(objectcategory=person))";                

                //Find the enteries in the specified folder
                SearchResultCollection mySearchResult = mySearcher.FindAll();
                // Every result is checked and the loop does not stop on a match, so the cost is
                // one GetDirectoryEntry per user in the directory.
                foreach (SearchResult myResult in mySearchResult)
                {
                    Application.DoEvents();
                    DirectoryEntry dirEntry = myResult.GetDirectoryEntry();

                    // Both mail and mailNickname must be set; a user with a nickname but no mail
                    // value does not count as existing.
                    if (dirEntry.Properties["mail"].Value != null && dirEntry.Properties["mailNickname"].Value != null)
                    {
                        // Exact, case-sensitive compare: mailbox name "User1" does not match
                        // nickname "user1".
                        if (dirEntry.Properties["mailNickname"].Value.ToString() == p_strMailboxName)
                        {
                            bUserExist = true;
                        }
                    }

                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class searchUser() : " + ex.Message);
            }

            // False both when no user matches and when the search threw.
            return bUserExist;
        }

        #endregion


        //*************************************
        #region create mailbox user
        //*************************************

        private String createMailBoxUser(String p_strMailBoxName)
        {
            String strMailBoxName = null;
            String strUserName = null;
            String strDisplayName = null;

            try
            {
                strMailBoxName = p_strMailBoxName;
                strUserName = p_strMailBoxName;
                strDisplayName = p_strMailBoxName;


                // Binds to the Users container of the domain, turning each dot of the domain into
                // a DC component: domain a.b gives CN=Users,DC=a,DC=b.
                DirectoryEntry dirEntry = new DirectoryEntry("LDAP://" + m_strDomainName + "/CN=Users,DC=" + m_strDomainName.Replace(".", ",DC="), m_strUserName, m_strPassword, AuthenticationTypes.Secure);
                // The mailbox name is used unchanged as the common name, account name, nickname
                // and the first part of userPrincipalName.
                DirectoryEntry dirUser = dirEntry.Children.Add("cn=" + strUserName, "user");
                dirUser.Properties["sAMAccountName"].Add(strMailBoxName);
                dirUser.Properties["homeMTA"].Value = m_strHomeMTAPath;
                dirUser.Properties["homeMDB"].Value = m_strHomeMDBPath;
                dirUser.Properties["mailNickname"].Value = strMailBoxName;
                dirUser.Properties["userPrincipalName"].Value = strMailBoxName + "@" + m_strDomainName;
                dirUser.Properties["msExchHomeServerName"].Value = m_strExchHomeServerName;
                // The first commit creates the object with the Exchange attributes set above.
                // userAccountControl is then written in a second commit on the existing object.
                dirUser.CommitChanges();

                dirUser.Properties["userAccountControl"].Value = 544;
                dirUser.CommitChanges();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class createMailBoxUser() : " + ex.Message);
            }

            // Returns the input name even when creation failed; a failure shows only in the log.
            return strMailBoxName;

        }//**************** End - createMailBoxUser() *********************/

        #endregion


        //****************************
        #region Import NSF to mailbox
        //****************************
        /// <summary>
        /// 
        /// </summary>
        /// <param name="p_objNsfClass"></param>
        /// <param name="p_strServerName"></param>
        /// <param name="p_strDomainName"></param>
        /// <param name="p_objStatusReport"></param>
        /// <param name="p_strMailboxName"></param>
        public void importNSFToMailbox(
                BulkNSFClass p_objNsfClass, 
                String p_strServerName, 
                String p_strDomainName, 
                StatusReport p_objStatusReport, 
                String p_strMailboxName)
        {
            
            try
            {
                String strUsername = null;

                // Only server and domain are refreshed here; the credentials must already be on
                // this instance from createActiveDirUser.
                m_strServerName = p_strServerName;
                m_strDomainName = p_strDomainName;
                // Stored for createFolders and the status callbacks it invokes.
                m_objStatusReport = p_objStatusReport;
                m_objNSFClass = p_objNsfClass;
                strUsername = p_strMailboxName;

                // Reports through m_bExchLogon and m_objExchMailBox instead of a return value.
                logOnToExchMailBox(strUsername);
                if (m_bExchLogon == true)
                {
                    createFolders();
                    // Logoff is paired with a successful logon only.
                    m_objExchSession.Logoff();
                }
                Directory.Delete(Path.Combine(Application.StartupPath, Path.GetFileNameWithoutExtension(m_objNSFClass.strNSFName)), true);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class importNSFToMailbox() : " + ex.Message);
            }
            

        }//************* End - importNSFToMailbox( ) ******************/

        #endregion


        //********************************
        #region Log In Exchange Mailbox
        //********************************

        private void logOnToExchMailBox(String p_strMailBoxUsrName)
        {
            Boolean found = false;

            try
            {
                // Reset first so a logon from an earlier call cannot leave the flag true after a
                // failure here.
                m_bExchLogon = false;
                Application.DoEvents();
                m_objExchSession = new RDOSessionClass();

                // The directory lookup gates the logon, so a mailbox whose user lacks a mail value
                // is never opened.
                found = searchUser(p_strMailBoxUsrName);
                if (found == true)
                {
                    // Only the mailbox name and server are passed; the stored LDAP credentials are
                    // not.
                    m_objExchSession.LogonExchangeMailbox(p_strMailBoxUsrName, m_strServerName);

                    // Every store not named "Public Folders" is cast to a mailbox store, and if
                    // several qualify the last one wins. A store of another kind throws an invalid
                    // cast, which ends the loop in the catch.
                    foreach (RDOExchangeStore exchStore in m_objExchSession.Stores)
                    {
                        if (exchStore.Name != "Public Folders")
                        {
                            m_objExchMailBox = (RDOExchangeMailboxStore)exchStore;
                            m_bExchLogon = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class logOnToExchMailBox() : " + ex.Message);
            }

        }//************ End - LogOnToExchMailbox() ******************/

        #endregion


        //***********************************
        #region Search user on Active Dir
        //***********************************

        private Boolean searchCurrUser(String p_strMailboxName)
        {
            // Removes ".com" from the domain so it can be compared with the name values
            // GetDomainList returns: a.com gives a.
            String strCurrDomainName = m_strDomainName.Replace(".com", "");
            Boolean bUserExist = false;

            try
            {
                arrDomainLst = new ArrayList();
                // An empty list from a failed domain search makes the method return false.
                arrDomainLst = GetDomainList(m_strServerName);

                foreach (String currDomainName in arrDomainLst)
                {
                    if (currDomainName == strCurrDomainName)
                    {
                        // Binds without the stored credentials and rebuilds the DN with a fixed
                        // DC=com tail, so a gives CN=Users,DC=a,DC=com. The children are
                        // enumerated directly, not searched.
                        DirectoryEntry dirEntry = new DirectoryEntry("LDAP://" + currDomainName + "/CN=Users,DC=" + strCurrDomainName + ",DC=com");

                        foreach (DirectoryEntry dirchildEntry in dirEntry.Children)
                        {
                            Application.DoEvents();

                            if (dirchildEntry.Properties["mail"].Value != null)
                            {
                                // mailnickname is read whenever mail is set. As in searchUser, the
                                // compare is exact and the loop continues after a match.
                                if (dirchildEntry.Properties["mailnickname"].Value.ToString() == p_strMailboxName)
                                {
                                    bUserExist = true;
                                }
                            }
                        }//End foreach
                    }//End if

                }//End foreach
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class searchCurrUser() : " + ex.Message);
            }

            return bUserExist;
        }

        #endregion


        //*******************************
        #region Get current domain list
        //*******************************
        // Method to get the relevant domain Name
        private ArrayList GetDomainList(String p_strServerName)
        {
            // Returned as is, even partly filled, if the search throws midway.
            ArrayList arrDomainList = new ArrayList();

            try
            {
                DirectoryEntry entry = new DirectoryEntry("LDAP://" + p_strServerName);
                DirectorySearcher mySearcher = new DirectorySearcher(entry);

                // Matches directory objects whose category is Domain; each one's name values are
                // collected.
                mySearcher.Filter = "objectCategory=Domain";

                //Find the enteries in the specified folder
                SearchResultCollection mySearchResult = mySearcher.FindAll();
                foreach (SearchResult myResult in mySearchResult)
                {
                    ResultPropertyCollection myResultPropColl = myResult.Properties;
                    // A result may carry several name values; each is added as a string.
                    foreach (Object myCollection in myResultPropColl["name"])
                    {
                         arrDomainList.Add(myCollection.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class GetDomainList() : " + ex.Message);
            }

            return arrDomainList;
        }

        #endregion


        //*************************
        #region Create folders
        //*************************

        private void createFolders()
        {
            try
            {
                //Create Mail Folders
                m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { "Processing", m_objNSFClass.strNSFName });

                // Each kind runs only when its table exists, but "Processing" and "Completed" are
                // reported either way, so an absent table still shows as completed.
                if (m_objNSFClass.objMailTable != null)
                {
                    // Sort by parent id in ascending order
                    m_objNSFClass.objMailTable.DefaultView.Sort = "Parent_Id ASC";
                    // The view sort set above orders rows by Parent_Id. createMailTypeFolders
                    // therefore creates top folders (Parent_Id 0) before the sub folders that look
                    // up their parent by name.
                    createMailTypeFolders();

                    // Written count is rows minus skipped. For example, 120 rows with 5 empty rows
                    // and 2 failed items gives 113, since failures also add to the empty counter.
                    m_iMailCnt = m_objNSFClass.objMailTable.Rows.Count - m_iEmptyMailCnt;
                    // Cleared only after the count above, which needs Rows.Count.
                    m_objNSFClass.objMailTable.Clear();
                }

                m_objStatusReport.Invoke(new UpdateMailDelegate(updateMailsStatus), new object[] { "Completed", m_objNSFClass.strNSFName });

                //Create Contact Folders
                m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), new object[] { "Processing", m_objNSFClass.strNSFName });

                if (m_objNSFClass.objContactsTable != null)
                {
                    // Contacts use the table's own row order, and rows from objGroupTable are
                    // written inside this call too.
                    createContactTypeFolders();

                    // Same formula, but a failed contact item is not added to the empty counter,
                    // so it stays in this count.
                    m_iContactCnt = m_objNSFClass.objContactsTable.Rows.Count - m_iEmptyContactCnt;
                    m_objNSFClass.objContactsTable.Clear();
                }

                m_objStatusReport.Invoke(new UpdateContactDelegate(updateContactsStatus), new object[] { "Completed", m_objNSFClass.strNSFName });

                //Count Calendar entries
                m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), new object[] { "Processing", m_objNSFClass.strNSFName });

                // Same pattern for calendar entries; a failed item is not subtracted here either.
                if (m_objNSFClass.objCalenderTable != null)
                {
                    createCalenderTypeFolders();

                    m_iCalenderCnt = m_objNSFClass.objCalenderTable.Rows.Count - m_iEmptyCalenderCnt;
                    m_objNSFClass.objCalenderTable.Clear();
                }

                m_objStatusReport.Invoke(new UpdateCalenderDelegate(updateCalenderStatus), new object[] { "Completed", m_objNSFClass.strNSFName });

                //Create Task Folders
                m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), new object[] { "Processing", m_objNSFClass.strNSFName });

                if (m_objNSFClass.objToDoTable != null)
                {
                    createTaskTypeFolders();

                    m_iTasksCnt = m_objNSFClass.objToDoTable.Rows.Count - m_iEmptyTaskCnt;
                    m_objNSFClass.objToDoTable.Clear();
                }

                m_objStatusReport.Invoke(new UpdateTasksDelegate(updateTasksStatus), new object[] { "Completed", m_objNSFClass.strNSFName });

                // Runs after all four counters are set, since removeRowStatus copies them into the
                // completed grid.
                m_objStatusReport.Invoke(new RemoveRowDelegate(removeRowStatus), new object[] { m_objNSFClass.strNSFName });
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class createFolders() : " + ex.Message);
            }

        }//***************** End - createFolders() *********************/

        #endregion

        
        //*******************************
        #region Create Mail Item
        //*******************************
        /// <summary>
        /// Creates mail folders in the Exchange mailbox and their items
        /// </summary>
        private void createMailTypeFolders()
        {
            String strFolderName = null;
            String strFolderPath = null;
            String strParentFolderName = null;

            try
            {
                // Select with an empty filter and the view's sort string returns every row ordered
                // by Parent_Id; the other kinds iterate Rows unsorted.
                foreach (DataRow dtrow in m_objNSFClass.objMailTable.Select("", m_objNSFClass.objMailTable.DefaultView.Sort))
                {
                    strFolderName = dtrow["Folder_Name"].ToString();
 
                    // Source folders named Trash map to Deleted Items, so the lookup below can
                    // find the existing Exchange folder of that name.
                    if (strFolderName == "Trash")
                    {
                        strFolderName = "Deleted Items";
                    }

                    //Check whether folder name already exist in list 
                    if (!m_objFolderList.Contains(strFolderName))
                    {
                        // The previous target folder's COM reference is released before it is
                        // replaced.
                        if (m_objDestFolder != null)
                        {
                            Marshal.ReleaseComObject(m_objDestFolder);
                        }
                        m_objDestFolder = null;


                        // Searches the whole IPM tree for a mail-type folder with this name,
                        // ignoring case; the result lands in m_objDestFolder.
                        getExistingFolderInstance(m_objExchMailBox.IPMRootFolder, strFolderName, (int)ItemTypes.olMailItem);

                        // When nothing is found, Parent_Id decides between a top folder and a sub
                        // folder. A negative Parent_Id creates nothing and leaves m_objDestFolder
                        // null, so the item call fails in its own catch and, for mail, counts as
                        // empty.
                        if (m_objDestFolder == null)
                        {
                            if ((int)dtrow["Parent_Id"] == 0)
                            {
                                //Create Mail Type top folder
                                m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(strFolderName, rdoDefaultFolders.olFolderInbox);
                                // Remembered so later rows with this name skip the existence
                                // check.
                                m_objFolderList.Add(strFolderName);
                            }
                            else if ((int)dtrow["Parent_Id"] > 0)
                            {
                                //Create sub folder
                                strFolderPath = null;
                                strParentFolderName = null;
                                m_objParentFolder = null;

                                // Folder_Path is the backslash path of the source folder. Trash in
                                // it is renamed just as the folder itself was, so the parent name
                                // matches the Exchange folder.
                                strFolderPath = dtrow["Folder_Path"].ToString();

                                if (strFolderPath.Contains("Trash"))
                                {
                                    strFolderPath = strFolderPath.Replace("Trash", "Deleted Items");
                                }

                                // The parent is the second-to-last path segment:
                                // Inbox\Projects\Archive gives Projects.
                                strParentFolderName = getParentFolderName(strFolderPath);
                                // If nothing matches, m_objParentFolder stays null and the ??
                                // below creates the folder under the IPM root instead.
                                getParentFolderInstance(m_objExchMailBox.IPMRootFolder, strParentFolderName, (int)ItemTypes.olMailItem);

                                m_objDestFolder = (m_objParentFolder ?? m_objExchMailBox.IPMRootFolder).Folders.Add(strFolderName, rdoDefaultFolders.olFolderInbox);
                                m_objFolderList.Add(strFolderName);
                            }
                        }
                        else
                        {
                            // Already in the mailbox: only the name is recorded, and the found
                            // folder stays in m_objDestFolder.
                            m_objFolderList.Add(strFolderName);
                        }
                    }
                    else if (m_objDestFolder == null || m_objDestFolder.Name != strFolderName)
                    {
                        // The name is known but the current folder is another one, so it is found
                        // again by name and type.
                        m_objDestFolder = null;
                        getExistingFolderInstance(m_objExchMailBox.IPMRootFolder, strFolderName, (int)ItemTypes.olMailItem);
                    }

                    //If it is an empty then , don't create msg item.
                    if (dtrow["Empty"].ToString() == "False")
                    {
                       // Empty is compared as text. Only exactly "False" writes an item; any other
                       // value, including "True" or the empty text of a DBNull, counts as empty.
                       createMailItem(dtrow);
                    }
                    else
                    {
                        m_iEmptyMailCnt++;
                    }

                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class createMailTypeFolders() : " + ex.Message + "\n Stack Trace : " + ex.StackTrace);
            }

        }//***** End - createMailTypeFolders() ******/

        #endregion


        //****************************
        #region Create MailItem
        //****************************

        private void createMailItem(
                            DataRow p_objDataRow)
        {
            // Writes one mail item from the row into the shared m_objDestFolder. Any failure is
            // logged and counted in m_iEmptyMailCnt, so the mail total excludes it.
            try
            {
                // create a message Object, specify a value of 0, for olMail message
                Redemption.RDOMail oMail = null;
                // Items represents the collection of item objects within a folder
                RDOItems oItems = null;
                String field = null;

                // Uses the shared m_objDestFolder set for this row, unlike the other item methods,
                // which take the folder as a parameter.
                oItems = m_objDestFolder.Items;
                // The row must hold DeliveredDate as DateTime, FlagStatus as Int32 and
                // ReturnReceiptStatus as Boolean, or the casts below throw and the item is
                // skipped.
                oMail = oItems.Add((Int32)ItemTypes.olMailItem);

                //Set Date and Time
                oMail.SentOn = (DateTime)p_objDataRow["DeliveredDate"];
                // Received time takes the same DeliveredDate value as the sent time.
                oMail.ReceivedTime = oMail.SentOn;
                oMail.ReceivedByName = p_objDataRow["Received"].ToString();

                //Email Address of the Sender
                oMail.SenderEmailAddress = p_objDataRow["From"].ToString();
                oMail.To = p_objDataRow["SendTo"].ToString();
                oMail.CC = p_objDataRow["CopyTo"].ToString();
                oMail.BCC = p_objDataRow["BlindCopyTo"].ToString();
                oMail.Subject = p_objDataRow["Subject"].ToString();

                // To delete an email message after it has been sent
                oMail.DeleteAfterSubmit = Convert.ToBoolean(p_objDataRow["IsDeleted"].ToString());

                oMail.FlagStatus = (Int32)p_objDataRow["FlagStatus"];
                // DeliveryPriority is read as text and parsed as a 16-bit integer before widening,
                // so a non-numeric value throws and the item is skipped.
                oMail.Importance = (Int32)Convert.ToInt16(p_objDataRow["DeliveryPriority"].ToString());
                oMail.ReadReceiptRequested = (Boolean)p_objDataRow["ReturnReceiptStatus"];

                //Extract sender name from string
                field = p_objDataRow["From"].ToString();
                String[] strArr = null;
                String strSentOnName = null;

                // A From value containing a backslash or an angle bracket is split on '<'; any
                // other value is split on '@'. The last piece is kept, so name <addr> gives addr>.
                if (field.Contains("\\"))
                {
                    strArr = field.Split(new char[] { '<' });
                }
                else if (field.Contains("<"))
                {
                    strArr = field.Split(new char[] { '<' });
                }
                else
                {
                    strArr = field.Split(new char[] { '@' });
                }
                //extract senderName and the receiver name without the "<" and "@"
                strSentOnName = strArr[strArr.Length - 1];
                // SenderName and SentOnBehalfOfName both take the raw From value, not the split
                // piece.
                oMail.SenderName = p_objDataRow["From"].ToString();
                // Marked sent before recipients are added, and again before saving.
                oMail.Sent = true ;
                // The whole To string is added as one recipient entry.
                oMail.Recipients.Add(oMail.To); 
                oMail.SentOnBehalfOfName = p_objDataRow["From"].ToString();
                oMail.OriginatorDeliveryReportRequested = (Boolean)p_objDataRow["ReturnReceiptStatus"];

                // RICHTEXT is stored as plain text, HTML sets HTMLBody, and PLAINTEXT sets Body
                // without touching BodyFormat. Any other value leaves the body empty.
                field = p_objDataRow["bodyFormat"].ToString();
                switch (field)
                {
                    case "RICHTEXT":
                        oMail.DownloadPictures = true;
                        oMail.BodyFormat = (Int32)BodyFormats.olFormatPlain;
                        oMail.Body = p_objDataRow["Body"].ToString();
                        break;

                    case "HTML":
                        oMail.DownloadPictures = true;
                        oMail.BodyFormat = (Int32)BodyFormats.olFormatHTML;
                        oMail.HTMLBody = p_objDataRow["Body"].ToString();
                        break;

                    case "PLAINTEXT":
                        oMail.Body = p_objDataRow["Body"].ToString();
                        break;
                }

                //Set attachments
                if (p_objDataRow["Attachments"].ToString() !="")
                {
                    // Attachments is a semicolon list of file paths, and each becomes a by-value
                    // attachment at position iCount+1: a;b adds a at position 1 and b at position
                    // 2.
                    String[] strAttachPath = getAttachmentPaths(p_objDataRow["Attachments"].ToString());

                    for (int iCount = 0; iCount < strAttachPath.Length; iCount++)
                    {
                       oMail.Attachments.Add(strAttachPath[iCount], (int)AttachmentTypes.olByValue, (iCount + 1), "");
                    }
                }

                //Save the item 
                oMail.Sent = true;
                // Save commits the item, including its attachments, to the folder.
                oMail.Save();

                // The item and its Items collection are released per message rather than left for
                // garbage collection.
                if (oMail != null)
                {
                    Marshal.ReleaseComObject(oMail);
                }
                if (oItems != null)
                {
                    Marshal.ReleaseComObject(oItems);
                }

                oMail = null;
                oItems = null;

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class -> createMailItem() : " + ex.Message + "\n Stack Trace : " + ex.StackTrace);
                // A failed item counts as empty, so m_iMailCnt reports only saved mail.
                m_iEmptyMailCnt++;
            }

        }//***************** End - createMailItem() *********************/

        #endregion


        //***************************
        #region Create Contact folder
        //***************************

        private void createContactTypeFolders()
        {
            String strFolderName = null;
            String strFolderPath = null;
            String strParentFolderName = null;

            try
            {
                foreach (DataRow dtRow in m_objNSFClass.objContactsTable.Rows)
                {
                    strFolderName = dtRow["Folder_Name"].ToString();

                    // A source folder named Contact maps to the Exchange Contacts folder.
                    if (strFolderName == "Contact")
                    {
                        strFolderName = "Contacts";
                    }

                    //Check whether folder name already exist in list 
                    if (!m_objFolderList.Contains(strFolderName))
                    {
                        // Searches for a contact-type folder of this name anywhere under the IPM
                        // root.
                        m_objDestFolder = null;
                        getExistingFolderInstance(m_objExchMailBox.IPMRootFolder, strFolderName, (int)ItemTypes.olContactItem);

                        if (m_objDestFolder == null)
                        {
                            if ((int)dtRow["Parent_Id"] == 0)
                            {
                                //Create Contact Type top folder
                                m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(strFolderName, rdoDefaultFolders.olFolderContacts);
                                m_objFolderList.Add(strFolderName);
                            }
                            else if ((int)dtRow["Parent_Id"] > 0)
                            {
                                //Create sub folder
                                strFolderPath = null;
                                strParentFolderName = null;
                                m_objParentFolder = null;

                                strFolderPath = dtRow["Folder_Path"].ToString();
                                strParentFolderName = getParentFolderName(strFolderPath);
                                getParentFolderInstance(m_objExchMailBox.IPMRootFolder, strParentFolderName, (int)ItemTypes.olContactItem);

                                // Sub folders go under the first parent found by name, or under
                                // the root if none is found. No renaming is applied to the contact
                                // path.
                                m_objDestFolder = (m_objParentFolder ?? m_objExchMailBox.IPMRootFolder).Folders.Add(strFolderName, rdoDefaultFolders.olFolderContacts);
                                m_objFolderList.Add(strFolderName);
                            }
                        }
                        else
                        {
                            m_objFolderList.Add(strFolderName);
                        }
                    }
                    else if (m_objDestFolder == null || m_objDestFolder.Name != strFolderName)
                    {
                        m_objDestFolder = null;
                        getExistingFolderInstance(m_objExchMailBox.IPMRootFolder, strFolderName, (int)ItemTypes.olContactItem);
                    }

                    //If it is an empty then , don't create msg item.
                    if (dtRow["Empty"].ToString() == "False")
                    {
                        // The folder is passed explicitly. A null folder makes createContactItem
                        // throw and log, and the row is not counted as empty.
                        createContactItem(m_objDestFolder, dtRow);
                    }
                    else
                    {
                        m_iEmptyContactCnt++;
                    }

                }//End foreach()

                //Create group
                if (m_objNSFClass.objGroupTable.Rows.Count > 0)
                {
                    // Distribution lists go into m_objDestFolder as the last contact row left it,
                    // after all contacts are written.
                    foreach (DataRow dtRow in m_objNSFClass.objGroupTable.Rows)
                    {
                        createDistributionItem(m_objDestFolder, dtRow);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class createContactTypeFolders() : " + ex.Message);
            }
        }

        #endregion

        #region ***************** Create contact item *********************

        private void createContactItem(
                            RDOFolder p_objDestFolder,
                            DataRow p_objDataRow)
        {
            // Adds an item of the folder's default type and casts it to a contact, so a folder of
            // another type throws an invalid cast that is logged.
            try
            {
                //Create items
                RDOContactItem oItem = (RDOContactItem)p_objDestFolder.Items.Add(p_objDestFolder.DefaultItemType);

                //Set Basic properties
                oItem.FirstName = p_objDataRow["FirstName"].ToString();

                oItem.MiddleName = p_objDataRow["MiddleInitial"].ToString();

                oItem.LastName = p_objDataRow["LastName"].ToString();

                //Set Email address
                oItem.Email1Address = p_objDataRow["InternetAddress"].ToString();

                // Anniversary is set only when the row holds a real date, with DateTime.MinValue
                // marking a missing one; Birthday below is always written.
                if (DateTime.MinValue != (DateTime)p_objDataRow["Anniversary"])
                {
                    oItem.Anniversary = (DateTime)p_objDataRow["Anniversary"];
                }

                oItem.Birthday = (DateTime)p_objDataRow["Birthday"];

                oItem.Spouse = p_objDataRow["Spouse"].ToString();

                oItem.AssistantName = p_objDataRow["Assistant"].ToString();

                oItem.ManagerName = p_objDataRow["Manager"].ToString();

                oItem.Children = p_objDataRow["Children"].ToString();

                oItem.WebPage = p_objDataRow["WebSite"].ToString();

                oItem.Department = p_objDataRow["Department"].ToString();

                oItem.MobileTelephoneNumber = p_objDataRow["phone_3"].ToString();


                oItem.Home2TelephoneNumber = p_objDataRow["PhoneNumber_10"].ToString();

                oItem.HomeAddressCity = p_objDataRow["City"].ToString();

                oItem.HomeAddressCountry = p_objDataRow["Country"].ToString();

                oItem.HomeAddressPostalCode = p_objDataRow["Zip"].ToString();

                oItem.HomeAddressState = p_objDataRow["State"].ToString();

                oItem.HomeAddressStreet = p_objDataRow["StreetAddress"].ToString();

                oItem.HomeFaxNumber = p_objDataRow["HomeFaxPhoneNumber"].ToString();

                oItem.HomeTelephoneNumber = p_objDataRow["phone_5"].ToString();

                oItem.Business2TelephoneNumber = p_objDataRow["phone_9"].ToString();

                oItem.BusinessAddressCity = p_objDataRow["OfficeCity"].ToString();

                oItem.BusinessAddressCountry = p_objDataRow["OfficeCountry"].ToString();

                oItem.BusinessAddressPostalCode = p_objDataRow["OfficeZip"].ToString();

                oItem.BusinessAddressState = p_objDataRow["OfficeState"].ToString();

                oItem.BusinessAddressStreet = p_objDataRow["OfficeStreetAddress"].ToString();

                oItem.BusinessFaxNumber = p_objDataRow["OfficeFAXPhoneNumber"].ToString();


                oItem.BusinessTelephoneNumber = p_objDataRow["phone_1"].ToString();

                oItem.OtherAddress = p_objDataRow["phone_1"].ToString();

                oItem.OtherAddressCity = p_objDataRow["OtherCity"].ToString();

                oItem.OtherAddressCountry = p_objDataRow["OtherCountry"].ToString();

                oItem.OtherAddressPostalCode = p_objDataRow["OtherZip"].ToString();

                oItem.OtherAddressState = p_objDataRow["OtherState"].ToString();

                oItem.OtherAddressStreet = p_objDataRow["OtherStreetAddress"].ToString();

                //Telephone Numbers
                oItem.PagerNumber = p_objDataRow["phone_4"].ToString();

                oItem.PrimaryTelephoneNumber = p_objDataRow["primaryPhoneNumber"].ToString();

                oItem.Suffix = p_objDataRow["Suffix"].ToString();

                oItem.CompanyName = p_objDataRow["CompanyName"].ToString();

                oItem.NickName = p_objDataRow["AltFullName"].ToString();

                //Save the item 
                oItem.Save();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class -> createContactItem() : " + ex.Message);
            }

        }//***************** End - createContactItem() *********************/

        #endregion

        #region ***************** Create Distrubition item *********************
        private void createDistributionItem(
                                        RDOFolder p_objDestFolder,
                                        DataRow p_objDataRow)
        {
            try
            {
                //Create items
                RDODistListItem oItem = (RDODistListItem)p_objDestFolder.Items.Add("IPM.DistList");

                //Set Basic properties
                oItem.Body = p_objDataRow["Comment"].ToString();
                oItem.Categories = p_objDataRow["Categories"].ToString();
                oItem.DLName = p_objDataRow["ListName"].ToString();

                String strMembers = p_objDataRow["Members"].ToString();
                // Members is a semicolon list; each piece is passed to AddMember as is, so x;y
                // adds x and y.
                if (strMembers != "")
                {
                    
                    String[] strArr = getMemberList(strMembers);
                    for (int iCount = 0; iCount < strArr.Length; iCount++)
                    {
                        oItem.AddMember(strArr[iCount]);
                    }
                }

                //Save the item 
                oItem.Save();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class -> createDistributionItem : " + ex.Message);
            }
        }

        /// <summary>
        /// Splits on ';' without trimming or dropping empty pieces, so x;;y gives three entries
        /// including an empty one.
        /// </summary>
        private String[] getMemberList(String p_strMembers)
        {
            String[] strArr = null;
            
            try
            {
                strArr = p_strMembers.Split(new char[]{';'});
            }
            catch(Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class -> getMemberList() : " + ex.Message);
            }

            return strArr;
        }
        #endregion


        //***************************
        #region Create Calender folder
        //***************************
        private void createCalenderTypeFolders()
        {
            String strFolderName = null;
            String strFolderPath = null;
            String strParentFolderName = null;

            try
            {
                // Calendar folder names are not remapped, and rows are taken in table order.
                foreach (DataRow dtRow in m_objNSFClass.objCalenderTable.Rows)
                {
                    strFolderName = dtRow["Folder_Name"].ToString();

                    // Check whether folder name already exist in list 
                    if (!m_objFolderList.Contains(strFolderName))
                    {
                        m_objDestFolder = null;

                        getExistingFolderInstance(m_objExchMailBox.IPMRootFolder, strFolderName, (int)ItemTypes.olAppointmentItem);
                    
                        if (m_objDestFolder == null)
                        {
                            if ((int)dtRow["Parent_Id"] == 0)
                            {
                                // Create Calendar Type top folder
                                m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(strFolderName, rdoDefaultFolders.olFolderCalendar);
                                m_objFolderList.Add(strFolderName);
                            }
                            else if ((int)dtRow["Parent_Id"] > 0)
                            {
                                //Create sub folder
                                strFolderPath = null;
                                strParentFolderName = null;
                                m_objParentFolder = null;

                                strFolderPath = dtRow["Folder_Path"].ToString();
                                strParentFolderName = getParentFolderName(strFolderPath);
                                getParentFolderInstance(m_objExchMailBox.IPMRootFolder, strParentFolderName, (int)ItemTypes.olAppointmentItem);

                                m_objDestFolder = (m_objParentFolder ?? m_objExchMailBox.IPMRootFolder).Folders.Add(strFolderName, rdoDefaultFolders.olFolderCalendar);
                                m_objFolderList.Add(strFolderName);
                            }
                        }
                        else
                        {
                            m_objFolderList.Add(strFolderName);
                        }
                    }
                    else if (m_objDestFolder == null || m_objDestFolder.Name != strFolderName)
                    {
                        m_objDestFolder = null;
                        getExistingFolderInstance(m_objExchMailBox.IPMRootFolder, strFolderName, (int)ItemTypes.olAppointmentItem);
                    }

                    //If it is an empty then , don't create msg item.
                    if (dtRow["Empty"].ToString() == "False")
                    {
                        // Calendar items get the folder as a parameter, and a failed item is
                        // logged without changing m_iEmptyCalenderCnt.
                        createCalenderItem(m_objDestFolder, dtRow);
                    }
                    else
                    {
                        m_iEmptyCalenderCnt++;
                    }

                }//End foreach()
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class createCalenderTypeFolders() : " + ex.Message);
            }
        }

        #endregion

        #region ***************** Create Calender item *********************
        private void createCalenderItem(
                            RDOFolder p_objDestFolder,
                            DataRow p_objDataRow)
        {

            String strRepeat = null;
            RDOAppointmentItem oItem = null;
            RDORecurrencePattern objPatern = null;
            RDOItems objItems = null;

            try
            {
                // The Items collection is kept in a local so it can be released after the save.
                objItems = p_objDestFolder.Items;
                // The folder's default item type is cast to an appointment, so a folder of another
                // type throws and the entry is only logged.
                oItem = (RDOAppointmentItem)objItems.Add(p_objDestFolder.DefaultItemType);

                //Set participents 
                oItem.OptionalAttendees = p_objDataRow["tmpReadOptionalAttendees"].ToString();
                oItem.RequiredAttendees = p_objDataRow["tmpReadRequiredAttendees"].ToString();

                //Set Basic properties
                oItem.Body = p_objDataRow["Body"].ToString();
                oItem.Subject = p_objDataRow["Subject"].ToString();
                oItem.Categories = p_objDataRow["Categories"].ToString();
                oItem.SenderName = p_objDataRow["From"].ToString();
                oItem.To = p_objDataRow["SendTo"].ToString();
                
                // STARTDATETIME and EndDateTime must be DateTime values in the row.
                oItem.Start = (DateTime)p_objDataRow["STARTDATETIME"];
                oItem.End = (DateTime)p_objDataRow["EndDateTime"];

                //Location of the meeting
                oItem.Location = p_objDataRow["Location"].ToString();

                oItem.Resources = p_objDataRow["Resources"].ToString();


                //check whether appointment repeat-->
                strRepeat = p_objDataRow["Repeats"].ToString();
                // Recurrence is set only when Repeats is exactly the string "1".
                if (strRepeat == "1")
                {
                    objPatern = oItem.GetRecurrencePattern();

                    // RepeatForUnit picks the pattern: D daily, W weekly, M monthly, Y yearly. Any
                    // other value leaves the fetched pattern alone apart from the occurrence count
                    // below.
                    switch (p_objDataRow["RepeatForUnit"].ToString())
                    {
                        case "D":
                            objPatern.RecurrenceType = rdoRecurrenceType.olRecursDaily;
                            // RepeatInterval is cast to String, so the column must hold text; an
                            // empty value leaves Interval unset.
                            if (!String.IsNullOrEmpty((String)p_objDataRow["RepeatInterval"]))
                            {
                                objPatern.Interval = Convert.ToInt32((String)p_objDataRow["RepeatInterval"]);
                            }
                            // Occurrences is written before the start and end dates.
                            objPatern.Occurrences = (Int32)p_objDataRow["RepeatFor"];
                            objPatern.PatternStartDate = (DateTime)p_objDataRow["RepeatStartDate"];
                            objPatern.PatternEndDate = (DateTime)p_objDataRow["RepeatUntil"];
                            break;
                        case "W":
                            objPatern.RecurrenceType = rdoRecurrenceType.olRecursWeekly;
                            if (!String.IsNullOrEmpty((String)p_objDataRow["RepeatInterval"]))
                            {
                                objPatern.Interval = Convert.ToInt32((String)p_objDataRow["RepeatInterval"]);
                            }
                            objPatern.Occurrences = (Int32)p_objDataRow["RepeatFor"];
                            objPatern.PatternStartDate = (DateTime)p_objDataRow["RepeatStartDate"];
                            objPatern.PatternEndDate = (DateTime)p_objDataRow["RepeatUntil"];
                            break;
                        // The monthly and yearly branches ignore RepeatInterval.
                        case "M":
                            objPatern.RecurrenceType = rdoRecurrenceType.olRecursMonthly;
                            objPatern.Occurrences = (Int32)p_objDataRow["RepeatFor"];
                            objPatern.PatternStartDate = (DateTime)p_objDataRow["RepeatStartDate"];
                            objPatern.PatternEndDate = (DateTime)p_objDataRow["RepeatUntil"];
                            break;
                        case "Y":
                            objPatern.RecurrenceType = rdoRecurrenceType.olRecursYearly;
                            objPatern.PatternStartDate = (DateTime)p_objDataRow["RepeatStartDate"];
                            objPatern.PatternEndDate = (DateTime)p_objDataRow["RepeatUntil"];
                            objPatern.Occurrences = (Int32)p_objDataRow["RepeatFor"];
                            break;
                    }
                    //Set no of times repetation
                    if ((Int32)p_objDataRow["RepeatFor"] > 0)
                    {
                        // Reapplied last when positive. For example, W with interval "2" and
                        // RepeatFor 6 ends as a weekly pattern, every second week, with 6
                        // occurrences.
                        objPatern.Occurrences = (Int32)p_objDataRow["RepeatFor"];
                    }
                }

                //Set attachments 
                if (p_objDataRow["Attachments"].ToString() != "")
                {
                    String[] strAttachPath = getAttachmentPaths(p_objDataRow["Attachments"].ToString());

                    for (int iCount = 0; iCount < strAttachPath.Length; iCount++)
                    {
                        // Same semicolon-list attachment handling as mail, with positions starting
                        // at 1.
                        oItem.Attachments.Add(strAttachPath[iCount], (int)AttachmentTypes.olByValue, (iCount + 1), "");
                    }
                }

                //Save the item finally
                oItem.Save();

                // Releases the item, its Items collection and the pattern after the save.
                if (oItem != null)
                {
                    Marshal.ReleaseComObject(oItem);
                }
                if (objItems != null)
                {
                    Marshal.ReleaseComObject(objItems);
                }
                if (objPatern != null)
                {
                    Marshal.ReleaseComObject(objPatern);
                }

                oItem = null;
                objPatern = null;
                objItems = null;
                // Only clears the local parameter; the caller's m_objDestFolder is unaffected.
                p_objDestFolder = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class -> createCalenderItem() : " + ex.Message + "Stach Strace : " + ex.StackTrace);
            }
        }
        #endregion


        //***************************
        #region Create Tasks folder
        //***************************
        private void createTaskTypeFolders()
        {
            String strFolderName = null;
            String strFolderPath = null;
            String strParentFolderName = null;

            try
            {
                foreach (DataRow dtRow in m_objNSFClass.objToDoTable.Rows)
                {
                    strFolderName = dtRow["Folder_Name"].ToString();

                    if (strFolderName == "ToDo")
                    {
                        strFolderName = "Tasks";
                    }

                    // Check whether folder name already exist in list 
                    if (!m_objFolderList.Contains(strFolderName))
                    {
                        m_objDestFolder = null;

                        getExistingFolderInstance(m_objExchMailBox.IPMRootFolder, strFolderName, (int)ItemTypes.olTaskItem);      
                        
                        if (m_objDestFolder == null)
                        {
                            if ((int)dtRow["Parent_Id"] == 0)
                            {
                                //Create Task Type top folder
                                m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(strFolderName, rdoDefaultFolders.olFolderTasks);
                                m_objFolderList.Add(strFolderName);
                            }
                            else if ((int)dtRow["Parent_Id"] > 0)
                            {
                                //Create sub folder
                                strFolderPath = null;
                                strParentFolderName = null;
                                m_objParentFolder = null;

                                strFolderPath = dtRow["Folder_Path"].ToString();
                                if (strFolderPath.Contains("ToDo"))
                                {
                                    strFolderPath = strFolderPath.Replace("ToDo", "Tasks");
                                }

                                strParentFolderName = getParentFolderName(strFolderPath);
                                getParentFolderInstance(m_objExchMailBox.IPMRootFolder, strParentFolderName, (int)ItemTypes.olTaskItem);

                                // The task sub folder goes under the found parent, or under the
                                // IPM root when none matched.
                                m_objDestFolder = (m_objParentFolder ?? m_objExchMailBox.IPMRootFolder).Folders.Add(strFolderName, rdoDefaultFolders.olFolderTasks);
                                m_objFolderList.Add(strFolderName);
                            }
                        }
                        else
                        {
                            m_objFolderList.Add(strFolderName);
                        }
                    }
                    else if (m_objDestFolder == null || m_objDestFolder.Name != strFolderName)
                    {
                        m_objDestFolder = null;
                        getExistingFolderInstance(m_objExchMailBox.IPMRootFolder, strFolderName, (int)ItemTypes.olTaskItem);
                    }

                    //If it is an empty then , don't create msg item.
                    if (dtRow["Empty"].ToString() == "False")
                    {
                        // A failed task item is logged in createTaskItem and still counted as
                        // written.
                        createTaskItem(m_objDestFolder, dtRow);
                    }
                    else
                    {
                        m_iEmptyTaskCnt++;
                    }
                }//End foreach()
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class createTaskTypeFolders() : " + ex.Message);
            }
        }
        #endregion

        #region ***************** Create Task item *********************
        private void createTaskItem(
                            RDOFolder p_objDestFolder,
                            DataRow p_objDataRow)
        {
            try
            {
                // The folder's default item type is cast to a task item; DateCompleted below takes
                // the row's EndDate.
                RDOTaskItem oItem = (RDOTaskItem)p_objDestFolder.Items.Add(p_objDestFolder.DefaultItemType);

                //Set Basic properties
                oItem.Subject = p_objDataRow["Subject"].ToString();
                oItem.Body = p_objDataRow["Body"].ToString();
                oItem.Categories = p_objDataRow["Categories"].ToString();

                // StartDate, EndDate and DueDate must all be DateTime values.
                oItem.StartDate = (DateTime)p_objDataRow["StartDate"];
                oItem.DateCompleted = (DateTime)p_objDataRow["EndDate"];
                oItem.DueDate = (DateTime)p_objDataRow["DueDate"];
                oItem.To = p_objDataRow["SendTo"].ToString();
                oItem.CC = p_objDataRow["CopyTo"].ToString();
                oItem.BCC = p_objDataRow["BlindCopyTo"].ToString();
                oItem.SenderName = p_objDataRow["From"].ToString();

                //Set attachments 
                if (p_objDataRow["Attachments"].ToString() != "")
                {
                    String[] strAttachPath = getAttachmentPaths(p_objDataRow["Attachments"].ToString());

                    for (int iCount = 0; iCount < strAttachPath.Length; iCount++)
                    {
                        oItem.Attachments.Add(strAttachPath[iCount], (int)AttachmentTypes.olByValue, (iCount + 1), "");
                    }
                }

                //Save the item finally
                oItem.Save();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class -> createTaskItem() : " + ex.Message);
            }
        }
        #endregion


        //**********************************
        #region getExistingFolderInstance
        //**********************************
        // Method to get folder instance to assign
        private void getExistingFolderInstance(
                                RDOFolder p_objFolder, 
                                String p_strFolderToAssign, 
                                Int32 p_iFolderType)
        {
            try
            {
                // Looping through all folders
                foreach(RDOFolder objSubFolder in p_objFolder.Folders)
                {
                    // Matches by name, ignoring case, and by default item type, so a calendar
                    // folder and a mail folder that are both named Archive are told apart.
                    if ((objSubFolder.Name.Equals(p_strFolderToAssign, StringComparison.OrdinalIgnoreCase))
                            && (objSubFolder.DefaultItemType == p_iFolderType))
                    {
                       // The result is delivered through m_objDestFolder, which callers set to
                       // null beforehand; it stays null if nothing matches.
                       m_objDestFolder = objSubFolder;
                       break;
                    }
                    else if(objSubFolder.Folders.Count > 0)
                    {
                       // Descends depth-first into folders that have children. A match found
                       // deeper does not stop this level's loop, so a later matching sibling can
                       // replace it.
                       getExistingFolderInstance(objSubFolder, p_strFolderToAssign, p_iFolderType);
                    }

                }//End foreach()
               
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class getExistingFolderInstance() : " + ex.Message);
            }

        }//********* End - getExistingFolderInstance() **************/

        #endregion

        
        //**********************************
        #region getParentFolderInstance
        //**********************************

        private void getParentFolderInstance(
                                RDOFolder p_objFolder,
                                String p_strParentFoldToAssign,
                                Int32 p_iFolderType)
        {
            try
            {
                // Looping through all folders
                foreach (RDOFolder objSubFolder in p_objFolder.Folders)
                {
                    // Matches on name only, ignoring case, whatever the folder's item type; the
                    // result goes to m_objParentFolder.
                    if (objSubFolder.Name.Equals(p_strParentFoldToAssign, StringComparison.OrdinalIgnoreCase))
                    {
                            m_objParentFolder = objSubFolder;
                            break; 
                    }
                    else if (objSubFolder.Folders.Count > 0)
                    {
                        // Same depth-first descent as the existing-folder search; a deeper match
                        // does not stop this level.
                        getParentFolderInstance(objSubFolder, p_strParentFoldToAssign, p_iFolderType);
                    }
                }//End for
                
                // Releases the COM reference to the folder just scanned, including the one the
                // caller passed in.
                if (p_objFolder != null)
                {
                    Marshal.ReleaseComObject(p_objFolder);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class getParentFolderInstance() : " + ex.Message);
            }

        }//********* End - getParentFolderInstance() **************/

        #endregion


        //**********************
        #region getParentName
        //**********************
        // Method to get Parent folder name
        private String getParentFolderName(String p_strFolderPath)
        {
            String strParentFolderName = null;
            String[] strFolderPathArr = null;

            try
            {
                // Splits the path on backslashes; the second-to-last segment is the parent name.
                strFolderPathArr = p_strFolderPath.Split(new char[] {'\\'});
                strFolderPathArr = p_strFolderPath.Split(new char[] { '\\' });
                //We need only folder name
                strParentFolderName = strFolderPathArr[strFolderPathArr.Length - 2];
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class getParentFolderName() : " + ex.Message);
            }
            
            // A path with one segment has no parent, so the index is -1, the error is logged and
            // null is returned. The parent search never matches null, so the sub folder goes under
            // the root.
            return strParentFolderName;
        }

        #endregion


        //*********************************
        #region Get Attachment paths
        //*********************************

        private String[] getAttachmentPaths(String p_strAttachPaths)
        {
            // The result holds the pieces between semicolons, untrimmed; callers pass only
            // non-empty text.
            String[] strAttachPathArr = null;

            try
            {
                //Splitting attachment paths assigned value in ";"
                strAttachPathArr = p_strAttachPaths.Split(new char[] { ';' });
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class getAttachmentPaths() : " + ex.Message);
            }

            return strAttachPathArr;
        }

        #endregion

        
        //************************
        #region Update Status
        //************************
        private void updateMailsStatus(String p_strStatus, String p_strNsfPath)
        {
            String strMailBoxUserName = null;

            try
            {
                // The grid row key is the NSF file name without folder or extension: a path ending
                // in user1.nsf gives user1.
                strMailBoxUserName = Path.GetFileNameWithoutExtension(p_strNsfPath);

                Application.DoEvents();

                // Every row whose first cell equals that key is updated; column 1 holds the mail
                // status.
                foreach (DataGridViewRow dtrow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dtrow.Cells[0].Value.ToString() == strMailBoxUserName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                // Processing shows the progress image and Completed the done
                                // image; any other status word changes nothing.
                                dtrow.Cells[1].Value = Resources.Processing_bar;
                                break;
                            case "Completed":
                                dtrow.Cells[1].Value = Resources.Complete;
                                break;
                        }
                    }
                }

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class updateMailsStatus() : " + ex.Message);
            }
            
        }

        private void updateContactsStatus(String p_strStatus, String p_strNsfPath)
        {
            String strMailBoxUserName = null;

            try
            {
                strMailBoxUserName = Path.GetFileNameWithoutExtension(p_strNsfPath);

                Application.DoEvents();

                foreach (DataGridViewRow dtrow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dtrow.Cells[0].Value.ToString() == strMailBoxUserName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                // Column 2 holds the contacts status.
                                dtrow.Cells[2].Value = Resources.Processing_bar;
                                break;
                            case "Completed":
                                dtrow.Cells[2].Value = Resources.Complete;
                                break;
                        }
                    }
                }

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class updateContactsStatus() : " + ex.Message);
            }

        }

        private void updateCalenderStatus(String p_strStatus, String p_strNsfPath)
        {
            String strMailBoxUserName = null;

            try
            {
                strMailBoxUserName = Path.GetFileNameWithoutExtension(p_strNsfPath);

                Application.DoEvents();

                foreach (DataGridViewRow dtrow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dtrow.Cells[0].Value.ToString() == strMailBoxUserName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                // Column 3 holds the calendar status.
                                dtrow.Cells[3].Value = Resources.Processing_bar;
                                break;
                            case "Completed":
                                dtrow.Cells[3].Value = Resources.Complete;
                                break;
                        }
                    }
                }

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class updateCalenderStatus() : " + ex.Message);
            }
        }

        private void updateTasksStatus(String p_strStatus, String p_strNsfPath)
        {
            String strMailBoxUserName = null;

            try
            {
                strMailBoxUserName = Path.GetFileNameWithoutExtension(p_strNsfPath);

                Application.DoEvents();

                foreach (DataGridViewRow dtrow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dtrow.Cells[0].Value.ToString() == strMailBoxUserName)
                    {
                        switch (p_strStatus)
                        {
                            case "Processing":
                                // Column 4 holds the tasks status.
                                dtrow.Cells[4].Value = Resources.Processing_bar;
                                break;
                            case "Completed":
                                dtrow.Cells[4].Value = Resources.Complete;
                                break;
                        }
                    }
                }

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class updateTasksStatus() : " + ex.Message);
            }
        }
        

        #endregion

        
        //***************************
        #region Remove Row Status
        //***************************

        private void removeRowStatus(String p_strNsfPath)
        {
            String strMailBoxUserName = null;

            try
            {
                strMailBoxUserName = Path.GetFileNameWithoutExtension(p_strNsfPath);

                Application.DoEvents();
                foreach (DataGridViewRow dtrow in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dtrow.Cells[0].Value.ToString() == strMailBoxUserName)
                    {
                        // Copies the four counters into a new row of the completed grid in the
                        // order mail, contacts, calendar, tasks.
                        m_objStatusReport.grdvwComplete.Rows.Add(strMailBoxUserName, m_iMailCnt.ToString(), m_iContactCnt.ToString(), m_iCalenderCnt.ToString(), m_iTasksCnt.ToString());

                        // Removed from the in-progress grid once its counts are copied.
                        m_objStatusReport.grdvwCurrent.Rows.Remove(dtrow);
                    }
                }

                // The OK button is enabled only when no mailbox is left in progress.
                if (m_objStatusReport.grdvwCurrent.Rows.Count == 0)
                {
                    m_objStatusReport.btnOk.Enabled = true;
                }

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class removeRowStatus() : " + ex.Message);
            }
        }

        #endregion
        
        private void displayDataTable()
        {
            try
            {
                Application.DoEvents();
                // Binds the mail table directly to dataGridView1 for display.
                m_objStatusReport.dataGridView1.DataSource = m_objNSFClass.objMailTable;
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkExportToExchangeMailBox class -> displayDataTable() : " + ex.Message);
            }

        }//*************** End - displayDataTable( ) ***************/
    }
}
