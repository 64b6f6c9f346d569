using System;
using System.Windows.Forms;
using PrinoVex.Gadgets;
using Domino;
using log4net;
using System.Collections;
using PrinoVex;
using System.Data;
using System.Runtime.CompilerServices;
namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        #region GroupListTableCreation
        /// <summary>
        /// Reads every document in the "Groups" view and passes each one to createDistributionItem
        /// as a single-row table. Failures on one document are logged and the scan moves on. A
        /// failure outside the loop goes only to the error log and ends the whole scan.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getGroupTable(NotesDatabase _Database)
        {
            int iMsgCount = 0;
            int limit = 0;
            string strGroupMail = null;
            try
            {
                // A fresh table is built before the view lookup, so GroupTable exists even when
                // the database has no "Groups" view.
                CreateGroupTable();
                _GroupView = _Database.GetView("Groups");
                if (_GroupView != null)
                {
                    _GroupDoc = _GroupView.GetFirstDocument();
                    if (_GroupDoc != null)
                    {
                        while (_GroupDoc != null)
                        {
                            // This is reset per document so the log at the catch shows this
                            // group's name. It stays null if the failure happens before ListName
                            // is read.
                            strGroupMail = null;
                            try
                            {
                                // Outside the full version this stops after 16 groups. limit
                                // reaches 16 on the 16th pass, and the 17th pass breaks.
                                if (!Util.IsFullVersion())
                                    if (limit > 15)
                                    {
                                        break;
                                    }
                                limit++;
                                // The [0] reads take the first value of each item. An exception on
                                // any of them skips the rest of this document through the catch
                                // below.
                                string AvailableForDirSync = _GroupDoc.GetItemValue("AvailableForDirSync")[0] as string;
                                string Categories = null;
                                string category = null;
                                string category1 = null;
                                // Non-empty string values are joined with commas and the trailing
                                // comma is dropped. ["A", "", "B"] gives "A,B", and a list of only
                                // empty values gives "".
                                if (_GroupDoc.GetItemValue("Categories").Length > 0)
                                {
                                    category = _GroupDoc.GetItemValue("Categories")[0] as string;
                                    if (category != null)
                                    {
                                        for (int i = 0; i < _GroupDoc.GetItemValue("Categories").Length; i++)
                                        {
                                            category1 = _GroupDoc.GetItemValue("Categories")[i] as string;
                                            if (category1 != null && category1 != "")
                                            {
                                                Categories = Categories + category1 + ",";
                                            }
                                        }
                                        if (Categories != null && Categories != "")
                                        {
                                            Categories = Categories.Remove(Categories.Length - 1);
                                        }
                                        else
                                        {
                                            Categories = "";
                                        }
                                    }
                                    else
                                    {
                                        Categories = _GroupDoc.GetItemValue("Categories")[0] as string;
                                    }
                                }
                                else
                                {
                                    Categories = "";
                                }
                                string Comment = _GroupDoc.GetItemValue("Comment")[0] as string;
                                string DisplayName = _GroupDoc.GetItemValue("DisplayName")[0] as string;
                                string strDocumentAccess = _GroupDoc.GetItemValue("DocumentAccess")[0] as string;
                                string strdspAdmin = _GroupDoc.GetItemValue("dspAdmin")[0] as string;
                                string dspCategory = _GroupDoc.GetItemValue("dspCategory")[0] as string;
                                string dspDesc = _GroupDoc.GetItemValue("dspDesc")[0] as string;
                                string dspMembers = _GroupDoc.GetItemValue("dspMembers")[0] as string;
                                string dspOwners = _GroupDoc.GetItemValue("dspOwners")[0] as string;
                                string dspSync = _GroupDoc.GetItemValue("dspSync")[0] as string;
                                string Form = _GroupDoc.GetItemValue("Form")[0] as string;
                                string GroupTitle = _GroupDoc.GetItemValue("GroupTitle")[0] as string;
                                string GroupType = _GroupDoc.GetItemValue("GroupType")[0] as string;
                                string IsNewDoc = _GroupDoc.GetItemValue("ISNEWDOC")[0] as string;
                                string ListDescription = _GroupDoc.GetItemValue("ListDescription")[0] as string;
                                strGroupMail = _GroupDoc.GetItemValue("ListName")[0] as string;
                                // Replace removes every occurrence, not just the prefix.
                                // "CN=Sales/O=Org" becomes "Sales/Org".
                                strGroupMail = strGroupMail.Replace("CN=", "");
                                strGroupMail = strGroupMail.Replace("O=", "");
                                string ListAdmin = _GroupDoc.GetItemValue("ListAdmin")[0] as string;
                                string Members = null;
                                string member = null;
                                string member1 = null;
                                if (_GroupDoc.GetItemValue("Members").Length > 0)
                                {
                                    member = _GroupDoc.GetItemValue("Members")[0] as string;
                                    if (member != null)
                                    {
                                        for (int i = 0; i < _GroupDoc.GetItemValue("Members").Length; i++)
                                        {
                                            member1 = _GroupDoc.GetItemValue("Members")[i] as string;
                                            if (member1 != null && member1 != "")
                                            {
                                                // Only the part before the first '/' is kept, minus
                                                // "CN=", and members are joined with ';'. ["CN=User
                                                // One/O=Org", "Grp"] gives "User One;Grp".
                                                string[] tokensize = member1.Split('/');
                                                string firstPart = tokensize[0];
                                                firstPart = firstPart.Replace("CN=", "");
                                                Members = Members + firstPart + ";";
                                            }
                                        }
                                        if (Members != null && Members != "")
                                        {
                                            Members = Members.Remove(Members.Length - 1);
                                        }
                                        else
                                        {
                                            Members = "";
                                        }
                                    }
                                    else
                                    {
                                        Members = _GroupDoc.GetItemValue("Members")[0] as string;
                                    }

                                }
                                else
                                {
                                    Members = "";
                                }
                                string MNOTE = _GroupDoc.GetItemValue("MNOTE")[0] as string;
                                string SavedUpdate = _GroupDoc.GetItemValue("SavedUpdate")[0] as string;
                                string Type = _GroupDoc.GetItemValue("Type")[0] as string;
                                // The 26 values are positional and must follow the column order
                                // set in CreateGroupTable. Parent_Id is 0, Folder_Name and
                                // Folder_Path are "Contacts", and "Empty" is "False".
                                GroupTable.Rows.Add(0, "Contacts", "Contacts", AvailableForDirSync, Categories, Comment, DisplayName, strDocumentAccess, strdspAdmin, dspCategory, dspDesc, dspMembers, dspOwners, dspSync, Form, GroupTitle, GroupType, IsNewDoc, ListDescription, strGroupMail, ListAdmin, Members, MNOTE, SavedUpdate, Type, "False");
                                // The row is removed right after it is handed on. In the normal
                                // flow, index 0 is the row just added.
                                DataRow dr = GroupTable.Rows[0];
                                if (dr != null)
                                {
                                    createDistributionItem(dr);
                                    GroupTable.Rows.Remove(dr);
                                }
                                // Advancing happens inside the try and again in the catch, so a
                                // failing document does not stall the loop on itself.
                                _GroupDoc = _GroupView.GetNextDocument(_GroupDoc);
                                iMsgCount++;
                            }
                            catch (Exception ex)
                            {
                                updateMigrationLogFile(m_strNsfFolderPath, strGroupMail, "", "", "getGroupTable[While-Loop]() : " + ex.Message, _GroupDoc.NoteID.ToString());
                                _GroupDoc = _GroupView.GetNextDocument(_GroupDoc);
                            }
                        }
                        // A summary row holds the view's total entry count and the number
                        // processed without error. With the 16-group cap, or with logged failures,
                        // the second number can be lower. The row is added only when the view has
                        // at least one document.
                        DataRow dr1 = FolderListDataTable.NewRow();
                        dr1[0] = "Group Table";
                        dr1[1] = _GroupView.AllEntries.Count;
                        dr1[2] = iMsgCount;
                        FolderListDataTable.Rows.Add(dr1);
                    }
                }
                // The view and document references are dropped once the scan ends. This does not
                // happen when an exception reaches the outer catch.
                _GroupDoc = null;
                _GroupView = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> getGroupTable() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Replaces GroupTable with an empty table each call. Column order here defines the
        /// positions used by Rows.Add in getGroupTable, so the two must change together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateGroupTable()
        {
            try
            {
                GroupTable = new DataTable();
                GroupTable.Columns.Add("Parent_Id", typeof(int));
                GroupTable.Columns.Add("Folder_Name", typeof(string));
                GroupTable.Columns.Add("Folder_Path", typeof(string));
                GroupTable.Columns.Add("AvailableForDirSync", typeof(string));
                GroupTable.Columns.Add("Categories", typeof(string));
                GroupTable.Columns.Add("Comment", typeof(string));
                GroupTable.Columns.Add("DisplayName", typeof(string));
                GroupTable.Columns.Add("DocumentAccess", typeof(string));
                GroupTable.Columns.Add("dspAdmin", typeof(string));
                GroupTable.Columns.Add("dspCategory", typeof(string));
                GroupTable.Columns.Add("dspDesc", typeof(string));
                GroupTable.Columns.Add("dspMembers", typeof(string));
                GroupTable.Columns.Add("dspOwners", typeof(string));
                GroupTable.Columns.Add("dspSync", typeof(string));
                GroupTable.Columns.Add("Form", typeof(string));
                GroupTable.Columns.Add("GroupTitle", typeof(string));
                GroupTable.Columns.Add("GroupType", typeof(string));
                GroupTable.Columns.Add("ISNEWDOC", typeof(string));
                GroupTable.Columns.Add("ListDescription", typeof(string));
                GroupTable.Columns.Add("ListName", typeof(string));
                GroupTable.Columns.Add("ListAdmin", typeof(string));
                GroupTable.Columns.Add("Members", typeof(string));
                GroupTable.Columns.Add("MNOTE", typeof(string));
                GroupTable.Columns.Add("SavedUpdate", typeof(string));
                GroupTable.Columns.Add("Type", typeof(string));
                GroupTable.Columns.Add("Empty", typeof(string));
            }
            catch (Exception ex)
            {
                MessageBox.Show(" NsfToPstConversion    -> createGroupTable()  On " + ex.StackTrace + ex.Message);
                m_objLogFile.Error("NsfToPstConversion  -> createGroupTable() :  On " + ex.StackTrace + ex.Message);
            }
        }
        #endregion

        #region "Calendar"
        /// <summary>
        /// Walks calendarView from docCalendarDoc to the end of the view and counts the documents.
        /// A null start document means no iterations.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void insertCalendarData(NotesView calendarView, NotesDocument docCalendarDoc, String attachmentPath)
        {
            try
            {
                int count = 0;
                for (; docCalendarDoc != null; docCalendarDoc = calendarView.GetNextDocument(docCalendarDoc))
                {
                    count = count + 1;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> insertCalendarData() :  On " + ex.StackTrace + ex.Message);
            }
        }
        #endregion
    }
}
