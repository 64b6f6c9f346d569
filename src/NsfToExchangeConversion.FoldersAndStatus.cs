/*
 * Supports an NSF-to-Exchange migration in four ways: an LDAP lookup confirms that a mailbox alias
 * exists, recursive walks over Redemption folder trees find or build destination folders, a set of
 * grid updaters mark progress per item category in the status report, and a finishing step records
 * the totals. The folder searches report their results through shared fields (m_objDestFolder,
 * m_objCurrFolder, m_objParentFolder) and not only through return values. A caller must therefore
 * clear the field before a search and read it afterwards, as createFolders does. When a mailbox
 * row finishes, removeRowStatus copies the running counters into the completed grid, removes the
 * row and can send a notification mail through sendMail. Every method catches and logs its own
 * exceptions, so a failure shows up as null, false or unchanged state and is never thrown to the
 * caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;
using PrinoVex.ExportNotes;
using System.IO;
using PrinoVex.Lic;
using log4net;
using Redemption;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        #region "Declaration"

        /// <summary>
        /// The signature matches removeRowStatus. The five update delegates below match the
        /// updateXStatus methods, taking the status first and the mailbox name second.
        /// </summary>
        public delegate void RemoveRowDelegate(string strMailboxName, string strSourceNsfPath);
        public delegate void UpdateMailDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateContactDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateCalenderDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateTasksDelegate(string strStatus, string strMailboxName);
        public delegate void UpdateJournalDelegate(string strStatus, string strMailboxName);

        #endregion


        #region "Methods"

        //To verify whether user exists in AD or not.
        private bool searchUser(string p_strMailboxName)
        {
            // Stays false unless a match is found, so an LDAP or credential failure caught below
            // looks the same to the caller as a missing user.
            bool blnFlag = false;
            try
            {
                // Pumps the message loop so the form keeps repainting while the directory is
                // scanned; the scan repeats this for every entry.
                Application.DoEvents();
                // Binds to the directory on m_strServerName with the Exchange account credentials
                // and Secure (negotiated) authentication.
                System.DirectoryServices.DirectoryEntry dirEntry = new System.DirectoryServices.DirectoryEntry("LDAP://" + m_strServerName, m_strExchUserName, m_strExchPassword, System.DirectoryServices.AuthenticationTypes.Secure);
                System.DirectoryServices.DirectorySearcher dirSearch = new System.DirectoryServices.DirectorySearcher(dirEntry);
                // A non-zero page size makes the searcher fetch results page by page, so a
                // directory with more users than the server's per-query limit is still returned in
                // full.
                dirSearch.PageSize = 1000;
                // Limits the search to person user objects, so contact objects and computer
                // accounts are not returned.
                dirSearch.Filter = "(&(objectClass=user)(objectcategory=person))";
                System.DirectoryServices.SearchResultCollection searchResult = dirSearch.FindAll();

                System.DirectoryServices.DirectoryEntry objChildEntry;


                foreach (System.DirectoryServices.SearchResult result in searchResult)
                {
                    Application.DoEvents();
                    objChildEntry = result.GetDirectoryEntry();
                    // Only mail-enabled entries, those with a mail attribute, are compared.
                    if ((objChildEntry.Properties["mail"].Value != null) == true)
                    {
                        // Exact, case-sensitive comparison of the alias with the requested name.
                        // For example, alias Sales matches "Sales" but not "sales".
                        if (objChildEntry.Properties["mailNickname"].Value != null && objChildEntry.Properties["mailNickname"].Value.ToString() == p_strMailboxName)
                        {
                            // The loop does not stop at the first hit. It scans every remaining
                            // entry, and the flag stays true.
                            blnFlag = true;
                        }
                    }
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> searchUser() : " + ex.Message);
            }
            return blnFlag;
        }

        //To get the instance of the existing folder
        private Redemption.RDOFolder getExistingFolderInstance(Redemption.RDOFolder p_objFolder, string p_strFolderToAssign, int p_iFolderType)
        {
            // Returned only when the match is a direct child of p_objFolder. A match found by the
            // recursive call below is reported only through m_objDestFolder, because that call's
            // return value is discarded.
            Redemption.RDOFolder objCurrentFolder = null;
            try
            {
                Redemption.RDOFolder objFolder;
                foreach (Redemption.RDOFolder Folder in p_objFolder.Folders)
                {
                    objFolder = Folder;
                    // A folder qualifies only if its name (ignoring case) and its default item
                    // type both match, so a folder with the right name but a different item type
                    // is skipped.
                    if (objFolder.Name.Equals(p_strFolderToAssign, StringComparison.OrdinalIgnoreCase) && objFolder.DefaultItemType == p_iFolderType)
                    {
                        m_objDestFolder = objFolder;
                        objCurrentFolder = objFolder;
                        break;
                    }

                    // Descends depth-first into the subfolders, then the loop goes on to the next
                    // sibling.
                    if (objFolder.Folders.Count > 0)
                    {
                        getExistingFolderInstance(objFolder, p_strFolderToAssign, p_iFolderType);
                    }
                }
            }
            catch(Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> getExistingFolderInstance() :  On " + ex.StackTrace + ex.Message);
            }
            return objCurrentFolder;
        }

        //To get the instance of the created folder
        public void getFolderInstance(Redemption.RDOFolder p_objFolder, string f_strFolderToSearch, string f_strFolderPath)
        {
            try
            {
                // Redemption folder collections are indexed from 1, so the loop runs from 1 to
                // Count inclusive.
                int iFolderCnt = p_objFolder.Folders.Count;
                for (int i = 1; i <= iFolderCnt; i++)
                {
                    Redemption.RDOFolder2 objFolder = (Redemption.RDOFolder2)p_objFolder.Folders[i];
                    string strFolderPath = objFolder.FolderPath;
                    // Removes the store name so the rest of the path can be compared with the form
                    // createFolders builds. For example, a FolderPath of \\<store>\Projects\2020
                    // becomes \\\Projects\2020. Every occurrence of the store name is removed,
                    // including any inside folder names.
                    strFolderPath = strFolderPath.Replace(m_objExchMailBox.Name, "");

                    // Both the name and the whole reduced path must match, so a folder with the
                    // same name elsewhere in the tree is not taken.
                    if ((objFolder.Name.Equals(f_strFolderToSearch, StringComparison.OrdinalIgnoreCase)) && strFolderPath.Equals(f_strFolderPath, StringComparison.OrdinalIgnoreCase))
                    {
                        // The result is published in m_objCurrFolder. createFolders clears that
                        // field before each search and treats null as not found.
                        m_objCurrFolder = (Redemption.RDOFolder)objFolder;
                        break;
                    }

                    // Recurses into the children. A match there sets m_objCurrFolder, but the
                    // loops at the outer levels keep running.
                    if (objFolder.Folders.Count > 0)
                    {
                        getFolderInstance((Redemption.RDOFolder)objFolder, f_strFolderToSearch, f_strFolderPath);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" NsfToExchangeConversion -> getFolderInstance() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        //To get the instance of the parent folder
        private void getParentFolderInstance(Redemption.RDOFolder p_objFolder, string p_strParentFoldToAssign, int p_iFolderType)
        {
            try
            {
                Redemption.RDOFolder objFolder;
                foreach (Redemption.RDOFolder Folder in p_objFolder.Folders)
                {
                    objFolder = Folder;

                    // Matches on name only, ignoring case. p_iFolderType is passed down the
                    // recursion but is never compared.
                    if (objFolder.Name.Equals(p_strParentFoldToAssign, StringComparison.OrdinalIgnoreCase))
                    {
                        // The result is returned through the shared m_objParentFolder field, since
                        // the method has no return value.
                        m_objParentFolder = objFolder;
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
                m_objLogFile.Error("NsfToExchangeConversion class -> getParentFolderInstance :  On " + ex.StackTrace + ex.Message);
            }
        }

        //To get parent folder name
        private string getParentFolderName(string p_strFolderPath)
        {
            string strParentFolderName = null;
            try
            {
                string[] aspl = p_strFolderPath.Split(new char[] { '\\' });
                // The second-to-last segment is taken as the parent, so "Projects\2020\Q1" gives
                // "2020". A path with no backslash makes the index -1, which throws; the exception
                // is logged and null is returned.
                strParentFolderName = aspl[aspl.Length - 2];
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> getParentFolderName :  On " + ex.StackTrace + ex.Message);
            }
            return strParentFolderName;
        }

        //To create folder in Mail Box
        private Redemption.RDOFolder createFolders(Redemption.RDOFolder p_objRootFolder, string p_strFolderPath, int p_iFolderType)
        {
            Redemption.RDOFolder objDestFolder = null;
            string[] arrFolder = null;
            // This seed holds two backslash characters. With one more backslash added before each
            // segment, the built path takes the form getFolderInstance gets from FolderPath after
            // it removes the store name.
            string strFolderPath = "\\\\";
            try
            {
                objDestFolder = p_objRootFolder;
                arrFolder = p_strFolderPath.Split(new char[] { '\\' });
                // Walks the path one segment at a time. For "Projects\2020" it first looks up
                // \\\Projects and creates Projects if it is absent. It then looks up
                // \\\Projects\2020 and creates 2020 inside Projects if needed.
                for (int i = 0; i < arrFolder.Length; i++)
                {
                    // Cleared on each pass so that the previous segment's hit is not taken as this
                    // segment's folder.
                    m_objCurrFolder = null;
                    string strCurrFolder = arrFolder[i].ToString();
                    strFolderPath = strFolderPath + "\\" + strCurrFolder;
                    // Searches the whole tree from the root, not just the folder reached so far.
                    // The full accumulated path keeps it from matching a folder of the same name
                    // elsewhere.
                    getFolderInstance(p_objRootFolder, strCurrFolder, strFolderPath);


                    if (m_objCurrFolder == null)
                    {
                        // Folders.Add creates the missing level, with the requested item type,
                        // under the folder reached so far.
                        m_objCurrFolder = objDestFolder.Folders.Add(strCurrFolder, p_iFolderType);
                    }
                    objDestFolder = m_objCurrFolder;
                }
                
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> createFolders() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            // On success this is the deepest folder. After an exception it is the last level
            // reached, or the root if the first step failed.
            return objDestFolder;
        }

        //To separate the file paths
        private string[] getAttachmentPaths(string p_strAttachPaths)
        {
            string[] aspl = null;
            try
            {
                // A null input throws inside the try and returns null. An empty string gives a
                // single empty element, and a trailing ';' adds an empty last element.
                aspl = p_strAttachPaths.Split(';');
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> getAttachmentPaths() :  On " + ex.StackTrace + ex.Message);
                return null;
            }
            return aspl;
        }

        //To update mail status when invocked
        private void updateMailsStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                // Rows are keyed by the mailbox name in cell 0. A row whose cell 0 is null throws;
                // the exception is logged and ends the update for all remaining rows.
                foreach (DataGridViewRow dgvr in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dgvr.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        // Cell 1 holds mail progress. Any status other than "Processing" or
                        // "Completed" leaves the cell unchanged.
                        switch (p_strStatus)
                        {
                            case "Processing": dgvr.Cells[1].Value = global::PrinoVex.ExportNotes.Properties.Resources.Processing_bar; break;
                            case "Completed": dgvr.Cells[1].Value = global::PrinoVex.ExportNotes.Properties.Resources.Complete; break;
                        }
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> updateMailsStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        //To update contact status when invocked
        private void updateContactsStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow dgvr in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dgvr.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        // Same pattern as updateMailsStatus, but it writes cell 2, the contacts
                        // column.
                        switch (p_strStatus)
                        {
                            case "Processing": dgvr.Cells[2].Value = global::PrinoVex.ExportNotes.Properties.Resources.Processing_bar; break;
                            case "Completed": dgvr.Cells[2].Value = global::PrinoVex.ExportNotes.Properties.Resources.Complete; break;
                        }
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> updateContactsStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        //To update calender status when invocked
        private void updateCalenderStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow dgvr in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dgvr.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        // Same pattern, writing cell 3, the calendar column.
                        switch (p_strStatus)
                        {
                            case "Processing": dgvr.Cells[3].Value = global::PrinoVex.ExportNotes.Properties.Resources.Processing_bar; break;
                            case "Completed": dgvr.Cells[3].Value = global::PrinoVex.ExportNotes.Properties.Resources.Complete; break;
                        }
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> updateCalenderStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        //To update tasks status when invocked
        private void updateTasksStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow dgvr in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dgvr.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        // Same pattern, writing cell 4, the tasks column.
                        switch (p_strStatus)
                        {
                            case "Processing": dgvr.Cells[4].Value = global::PrinoVex.ExportNotes.Properties.Resources.Processing_bar; break;
                            case "Completed": dgvr.Cells[4].Value = global::PrinoVex.ExportNotes.Properties.Resources.Complete; break;
                        }
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> updateTasksStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        //To update journal status when invocked
        private void updateJournalStatus(string p_strStatus, string p_strMailboxName)
        {
            try
            {
                Application.DoEvents();
                foreach (DataGridViewRow dgvr in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dgvr.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        // Same pattern, writing cell 5, the journal column. Columns 1 to 5
                        // therefore run mail, contacts, calendar, tasks, journal.
                        switch (p_strStatus)
                        {
                            case "Processing": dgvr.Cells[5].Value = global::PrinoVex.ExportNotes.Properties.Resources.Processing_bar; break;
                            case "Completed": dgvr.Cells[5].Value = global::PrinoVex.ExportNotes.Properties.Resources.Complete; break;
                        }
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> updateJournalStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        //To remove normal mailbox row onces it is processed and move to complete row
        private void removeRowStatus(string p_strMailboxName, string p_strSourceNsfPath)
        {
            string strSubject = null;
            try
            {
                Application.DoEvents();

                foreach (DataGridViewRow dgvr in m_objStatusReport.grdvwCurrent.Rows)
                {
                    if (dgvr.Cells[0].Value.ToString() == p_strMailboxName)
                    {
                        // The m_i*Cnt counters are copied as they stand at call time, in the
                        // column order mailbox, mail, contacts, calendar, tasks, journal.
                        m_objStatusReport.grdvwComplete.Rows.Add(p_strMailboxName, m_iMailCnt.ToString(), m_iContactCnt.ToString(), m_iCalenderCnt.ToString(), m_iTasksCnt.ToString(), m_iJournalCnt.ToString());
                        // The row is removed from the collection being enumerated, and the break
                        // below follows at once, because the enumerator cannot go on after the
                        // collection changes.
                        m_objStatusReport.grdvwCurrent.Rows.Remove(dgvr);

                        //Start mail sending process
                        m_strEmailID = ConfigurationManager.AppSettings["EmailAddress"];
                        // An empty setting is treated as a missing one, so a notification goes out
                        // only when EmailAddress has a non-empty value.
                        if (m_strEmailID == "") m_strEmailID = null;
                        if (m_strEmailID != null)
                        {
                            strSubject = "The NSF File having Name : " + p_strSourceNsfPath + " is migrated successfully";
                            // The fixed title is passed as the mail subject, and the sentence
                            // naming the NSF file becomes the body.
                            sendMail(m_strEmailID, "Migration Successfull", strSubject);
                        }
                        break;
                    }
                }

                // OK becomes clickable only once every mailbox row has left the current grid.
                if (m_objStatusReport.grdvwCurrent.Rows.Count == 0)
                {
                    m_objStatusReport.btnOk.Enabled = true;
                }

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> removeRowStatus() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Sends a plain-text UTF-8 notification over SMTP on port 587 with SSL, logging in with
        /// the password from the SmtpPassword app setting. A malformed address, a failed login or a
        /// network error is logged, and the caller carries on.
        /// </summary>
        private void sendMail(string toEmailAddress, string subject, string emailContent)
        {
            try
            {
                //-- From Address
                System.Net.Mail.MailAddress fromAddress = new System.Net.Mail.MailAddress("notify.sender@mailer.example", "PrinoVex Software");
                // MailAddress throws FormatException for a malformed address, and the catch below
                // handles it.
                System.Net.Mail.MailAddress toEMail = new System.Net.Mail.MailAddress(toEmailAddress);

                //-- Create Object of Mail
                System.Net.Mail.MailMessage eMail = new System.Net.Mail.MailMessage(fromAddress, toEMail);

                //-- Add Subject Of Email
                eMail.Subject = subject;

                //-- Make IsBodyHTML property to false
                eMail.IsBodyHtml = false;

                //-- Formate Body of Email
                eMail.Body = emailContent;

                //-- Set Body Encoding
                eMail.BodyEncoding = System.Text.Encoding.UTF8;


                //-- Specify the SMTP Host
                string smtpHost = "smtp.gmail.com";


                //-- Create Object For Smtp 
                System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient();
                smtp.Port = 587;
                smtp.EnableSsl = true;
                // Default credentials are switched off so that the explicit NetworkCredential set
                // below is used.
                smtp.UseDefaultCredentials = false;
                smtp.Credentials = new System.Net.NetworkCredential("notify.sender@mailer.example", ConfigurationManager.AppSettings["SmtpPassword"]);
                smtp.Host = smtpHost;
                smtp.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                //-- Send Email
                smtp.Timeout = 2147483647;
                // Send blocks the calling thread. The timeout set just above is int.MaxValue
                // milliseconds, about 24.8 days, so an unresponsive server can hold the thread for
                // that long.
                smtp.Send(eMail);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> sendMail() : " + ex.Message);
            }
        }

        #endregion
    }
}
