/*
 * Recreates the source database's ordinary Notes folders in an Exchange mailbox. It logs on to the
 * user's mailbox, walks every view in the NSF database, rebuilds each folder that is not excluded
 * and hands mail documents to addMailTableData, while it only counts calendar, task, contact and
 * journal documents. logOnToExchMailBox must succeed first, because folder creation goes through
 * m_objExchMailBox.IPMRootFolder. Steps pass state through shared fields: _FolderDoc holds the
 * Notes document being handled, and m_objDestFolder receives the folder built by
 * createMailTypeFolders. The file also defines a wide calendar DataTable whose column order
 * AddBlankCalendarTable depends on, because it writes values by position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using log4net;

using PrinoVex;

using Redemption;
using PrinoVexInternalLib;
using System.Globalization;


namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        /// <summary>
        /// Adds a placeholder row for a folder that has no calendar entries. It puts id 0 in
        /// Parent_Id and the folder name in both Folder_Name and Folder_Path.
        /// </summary>
        private void AddBlankCalendarTable(string FolderName)
        {
            // The array covers the first 172 of the table's 180 columns. Rows.Add leaves the last
            // eight, Attachments through AlarmOffset, at their defaults.
            object[] _arrRow = new object[172];

            _arrRow[0] = 0;
            _arrRow[1] = FolderName;
            _arrRow[2] = FolderName;
            // The indexes follow createCalendarTable's column order: 31 and 32 are EndDate and
            // EndDateTime, 64 to 66 are StartDate, STARTDATETIME and StartTime, 138 is EndTime,
            // 150 is RepeatFor, 155 is RepeatStartDate and 157 is RepeatUntil. Inserting or moving
            // a column there shifts them all.
            _arrRow[31] = DateTime.MinValue;
            _arrRow[32] = DateTime.MinValue;
            _arrRow[64] = DateTime.MinValue;
            _arrRow[65] = DateTime.MinValue;
            _arrRow[66] = DateTime.MinValue;
            _arrRow[138] = DateTime.MinValue;
            _arrRow[150] = 0;
            _arrRow[155] = DateTime.MinValue;
            _arrRow[157] = DateTime.MinValue;
            // Index 171 is the Empty column, so a blank row marks itself with "True" there.
            _arrRow[171] = "True";

            CalendarTable.Rows.Add(_arrRow);
        }

        /// <summary>
        /// this will intialize Clandertable Object
        /// </summary>
        private void createCalendarTable()
        {
            try
            {
                // Replaces any earlier table, so rows added before are dropped. Most of the 180
                // columns are strings. Date fields are DateTime, and Parent_Id, RepeatFor and
                // AlarmOffset are Int32.
                CalendarTable = new DataTable();
                // Column order matters: AddBlankCalendarTable fills rows by index, so adding or
                // moving a column before index 171 changes what those positions mean.
                CalendarTable.Columns.Add("Parent_Id", typeof(Int32));
                CalendarTable.Columns.Add("Folder_Name", typeof(String));
                CalendarTable.Columns.Add("Folder_Path", typeof(String));
                CalendarTable.Columns.Add("AltChair", typeof(String));
                CalendarTable.Columns.Add("AppointmentType", typeof(String));
                CalendarTable.Columns.Add("ApptUNID", typeof(String));
                CalendarTable.Columns.Add("Body", typeof(String));
                CalendarTable.Columns.Add("bodyFormat", typeof(String));
                CalendarTable.Columns.Add("BookFreeTime", typeof(String));
                CalendarTable.Columns.Add("Broadcast", typeof(String));
                CalendarTable.Columns.Add("CalenderDateTime", typeof(String));
                CalendarTable.Columns.Add("Categories", typeof(String));
                CalendarTable.Columns.Add("Chair", typeof(String));
                CalendarTable.Columns.Add("Subject", typeof(String));
                CalendarTable.Columns.Add("ConferenceCallInfo", typeof(String));
                CalendarTable.Columns.Add("dispAlarms", typeof(String));
                CalendarTable.Columns.Add("dispAlarmsRd", typeof(String));
                CalendarTable.Columns.Add("dispAppointmentType", typeof(String));
                CalendarTable.Columns.Add("dispBodyDocLink", typeof(String));
                CalendarTable.Columns.Add("dispDuplicateEntry", typeof(String));
                CalendarTable.Columns.Add("DispDuration", typeof(String));
                CalendarTable.Columns.Add("dispDuration_1", typeof(String));
                CalendarTable.Columns.Add("dispMeetingPassword", typeof(String));
                CalendarTable.Columns.Add("dispMeetingPassword_1", typeof(String));
                CalendarTable.Columns.Add("dispReadRepeatDateList", typeof(String));
                CalendarTable.Columns.Add("dispRepeatAdjust", typeof(String));
                CalendarTable.Columns.Add("dispRepeatDateList", typeof(String));
                CalendarTable.Columns.Add("dispRepeateDates", typeof(String));
                CalendarTable.Columns.Add("dispRepeateText", typeof(String));
                CalendarTable.Columns.Add("dispRestrictAttendence", typeof(String));
                CalendarTable.Columns.Add("Encrypt", typeof(String));
                CalendarTable.Columns.Add("EndDate", typeof(DateTime));
                CalendarTable.Columns.Add("EndDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("EndTimeZone", typeof(String));
                CalendarTable.Columns.Add("EnterBlindCopyTo", typeof(String));
                CalendarTable.Columns.Add("EnterCopyTo", typeof(String));
                CalendarTable.Columns.Add("EnterSendTo", typeof(String));
                CalendarTable.Columns.Add("ExcludeFromView", typeof(String));
                CalendarTable.Columns.Add("Form", typeof(String));
                CalendarTable.Columns.Add("From", typeof(String));
                CalendarTable.Columns.Add("ISBroadcast", typeof(String));
                CalendarTable.Columns.Add("LanguagePreference", typeof(String));
                CalendarTable.Columns.Add("LocalTimeZone", typeof(String));
                CalendarTable.Columns.Add("Location", typeof(String));
                CalendarTable.Columns.Add("Logo", typeof(String));
                CalendarTable.Columns.Add("MailOptions", typeof(String));
                CalendarTable.Columns.Add("NamePreference", typeof(String));
                CalendarTable.Columns.Add("Notes", typeof(String));
                CalendarTable.Columns.Add("OnlineLocation", typeof(String));
                CalendarTable.Columns.Add("OnlineMeeting", typeof(String));
                CalendarTable.Columns.Add("OnlinePlace", typeof(String));
                CalendarTable.Columns.Add("OrgConfidential", typeof(String));
                CalendarTable.Columns.Add("OrgTable", typeof(String));
                CalendarTable.Columns.Add("PreventCounter", typeof(String));
                CalendarTable.Columns.Add("PreventDelegate", typeof(String));
                CalendarTable.Columns.Add("Principal", typeof(String));
                CalendarTable.Columns.Add("R5track", typeof(String));
                CalendarTable.Columns.Add("ReadOnlineLocation", typeof(String));
                CalendarTable.Columns.Add("Resources", typeof(String));
                CalendarTable.Columns.Add("ReturnReceipt", typeof(String));
                CalendarTable.Columns.Add("RoomToReserve", typeof(String));
                CalendarTable.Columns.Add("SaveOptions", typeof(String));
                CalendarTable.Columns.Add("SchedulerSwitcher", typeof(String));
                CalendarTable.Columns.Add("Sign", typeof(String));
                CalendarTable.Columns.Add("StartDate", typeof(DateTime));
                CalendarTable.Columns.Add("STARTDATETIME", typeof(DateTime));
                CalendarTable.Columns.Add("StartTime", typeof(DateTime));
                CalendarTable.Columns.Add("StartTimeZone", typeof(String));
                CalendarTable.Columns.Add("ClientSupportsAltName", typeof(String));
                CalendarTable.Columns.Add("tmpAdditionalInviteeButton", typeof(String));
                CalendarTable.Columns.Add("tmpAdditionalRoomsButton", typeof(String));
                CalendarTable.Columns.Add("tmpAppointmentType", typeof(String));
                CalendarTable.Columns.Add("tmpBroadcast", typeof(String));
                CalendarTable.Columns.Add("tmpChair", typeof(String));
                CalendarTable.Columns.Add("tmpConfCallInfo", typeof(String));
                CalendarTable.Columns.Add("tmpDefDuration", typeof(String));
                CalendarTable.Columns.Add("tmpDelegee", typeof(String));
                CalendarTable.Columns.Add("tmpDuration", typeof(String));
                CalendarTable.Columns.Add("tmpEndDate1", typeof(String));
                CalendarTable.Columns.Add("tmpEndDateTZText", typeof(String));
                CalendarTable.Columns.Add("tmpEndTime1", typeof(String));
                CalendarTable.Columns.Add("tmpEndTimeTZTText", typeof(String));
                CalendarTable.Columns.Add("tmpEndTime_Local", typeof(String));
                CalendarTable.Columns.Add("tmpEventLabel", typeof(String));
                CalendarTable.Columns.Add("tmpFYIAttendees", typeof(String));
                CalendarTable.Columns.Add("tmpHideTimeZone", typeof(String));
                CalendarTable.Columns.Add("tmpICALCompatibilityMode", typeof(String));
                CalendarTable.Columns.Add("tmpInviteeName", typeof(String));
                CalendarTable.Columns.Add("tmpLocation", typeof(String));
                CalendarTable.Columns.Add("tmpLocationOnly", typeof(String));
                CalendarTable.Columns.Add("tmpLongDayNames", typeof(String));
                CalendarTable.Columns.Add("tmpMonthsNames", typeof(String));
                CalendarTable.Columns.Add("tmpNoActionBar", typeof(String));
                CalendarTable.Columns.Add("tmpOEMClient", typeof(String));
                CalendarTable.Columns.Add("tmpOptionalAttendees", typeof(String));
                CalendarTable.Columns.Add("tmpOwner", typeof(String));
                CalendarTable.Columns.Add("tmpOwnerHW", typeof(String));
                CalendarTable.Columns.Add("tmpParticipantHW", typeof(String));
                CalendarTable.Columns.Add("tmpReadCategories", typeof(String));
                CalendarTable.Columns.Add("AltFYINames", typeof(String));
                CalendarTable.Columns.Add("AltOptionalNames", typeof(String));
                CalendarTable.Columns.Add("AltRequiredNames", typeof(String));
                CalendarTable.Columns.Add("tmpReadResources", typeof(String));
                CalendarTable.Columns.Add("tmpRepeatConflictDates", typeof(String));
                CalendarTable.Columns.Add("tmpRepeatsText", typeof(String));
                CalendarTable.Columns.Add("tmpRequiredAttendees", typeof(String));
                CalendarTable.Columns.Add("tmpResources", typeof(String));
                CalendarTable.Columns.Add("tmpRID", typeof(String));
                CalendarTable.Columns.Add("tmpRIMDMP", typeof(String));
                CalendarTable.Columns.Add("tmpRIW", typeof(String));
                CalendarTable.Columns.Add("tmpRIY", typeof(String));
                CalendarTable.Columns.Add("tmpRoom", typeof(String));
                CalendarTable.Columns.Add("tmpRoom1", typeof(String));
                CalendarTable.Columns.Add("tmpRooms", typeof(String));
                CalendarTable.Columns.Add("tmpRW", typeof(String));
                CalendarTable.Columns.Add("tmpScheduleSwitch", typeof(String));
                CalendarTable.Columns.Add("tmpSentBy", typeof(String));
                CalendarTable.Columns.Add("tmpSeperator", typeof(String));
                CalendarTable.Columns.Add("tmpShortDayNames", typeof(String));
                CalendarTable.Columns.Add("tmpStartDate1", typeof(String));
                CalendarTable.Columns.Add("tmpStartDateTZTText", typeof(String));
                CalendarTable.Columns.Add("tmpStartTime1", typeof(String));
                CalendarTable.Columns.Add("tmpStartTimeTZTText", typeof(String));
                CalendarTable.Columns.Add("tmpStartTime_Local", typeof(String));
                CalendarTable.Columns.Add("tmpSubEncrypt", typeof(String));
                CalendarTable.Columns.Add("tmpSubSign", typeof(String));
                CalendarTable.Columns.Add("tmpTopicEdit", typeof(String));
                CalendarTable.Columns.Add("tmpTopicRead", typeof(String));
                CalendarTable.Columns.Add("tmpTZText", typeof(String));
                CalendarTable.Columns.Add("UpdateSeq", typeof(String));
                CalendarTable.Columns.Add("WebDateTimeInit", typeof(String));
                CalendarTable.Columns.Add("WhiteBoardContent", typeof(String));

                /* Other Columns in Calendar Report */
                CalendarTable.Columns.Add("AudioVideoFlags", typeof(String));
                // This second group continues the index count from 132 (AudioVideoFlags), and
                // Empty lands at 171.
                CalendarTable.Columns.Add("BlindCopyTo", typeof(String));
                CalendarTable.Columns.Add("CopyTo", typeof(String));
                CalendarTable.Columns.Add("DeliveryReport", typeof(String));
                CalendarTable.Columns.Add("dispRepeateDateList", typeof(String));
                CalendarTable.Columns.Add("dispNum", typeof(String));
                CalendarTable.Columns.Add("EndTime", typeof(DateTime));
                CalendarTable.Columns.Add("INetBlindCopyTo", typeof(String));
                CalendarTable.Columns.Add("INetCopyTo", typeof(String));
                CalendarTable.Columns.Add("INetSendTo ", typeof(String));
                CalendarTable.Columns.Add("IsExternal", typeof(String));
                CalendarTable.Columns.Add("MeetingPassword", typeof(String));
                CalendarTable.Columns.Add("MeetingType", typeof(String));
                CalendarTable.Columns.Add("Moderator", typeof(String));
                CalendarTable.Columns.Add("OnlinePlaceToReserve", typeof(String));
                CalendarTable.Columns.Add("OrgRepeat", typeof(String));
                CalendarTable.Columns.Add("Presenters", typeof(String));
                CalendarTable.Columns.Add("RepeatAdjust", typeof(String));
                CalendarTable.Columns.Add("RepeatFor", typeof(Int32));
                CalendarTable.Columns.Add("RepeatForUnit", typeof(String));
                CalendarTable.Columns.Add("RepeatHow", typeof(String));
                CalendarTable.Columns.Add("RepeatInterval", typeof(String));
                CalendarTable.Columns.Add("Repeats", typeof(String));
                CalendarTable.Columns.Add("RepeatStartDate", typeof(DateTime));
                CalendarTable.Columns.Add("RepeatUnit", typeof(String));
                CalendarTable.Columns.Add("RepeatUntil", typeof(DateTime));
                CalendarTable.Columns.Add("RepeatWeekends", typeof(String));
                CalendarTable.Columns.Add("RestrictAttendence ", typeof(String));
                CalendarTable.Columns.Add("RR2", typeof(String));
                CalendarTable.Columns.Add("SametimeType", typeof(String));
                CalendarTable.Columns.Add("SendTo", typeof(String));
                CalendarTable.Columns.Add("STPermissions", typeof(String));
                CalendarTable.Columns.Add("STPermPresent ", typeof(String));
                CalendarTable.Columns.Add("STRecordMeeting", typeof(String));
                CalendarTable.Columns.Add("tmpappttype", typeof(String));
                CalendarTable.Columns.Add("tmpWhichList", typeof(String));
                CalendarTable.Columns.Add("txtNum", typeof(String));
                CalendarTable.Columns.Add("xMtg ", typeof(String));
                CalendarTable.Columns.Add("xToDo", typeof(String));
                CalendarTable.Columns.Add("Empty", typeof(String));
                CalendarTable.Columns.Add("Attachments", typeof(String));
                CalendarTable.Columns.Add("LastDate", typeof(DateTime));
                CalendarTable.Columns.Add("CalendarStartDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("CalendarEndDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("RepeatInstStartDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("RepeatInstEndDateTime", typeof(DateTime));
                CalendarTable.Columns.Add("AlarmSet", typeof(String));
                CalendarTable.Columns.Add("AlarmOffset", typeof(Int32));
            }
            catch (Exception excp)
            {
                // A failure partway leaves CalendarTable holding only the columns added up to that
                // point.
                m_objLogFile.Error("NsfToExchangeConversion class -> createCalendarTable() :  On " + excp.StackTrace + excp.Message);
            }
        }

        /// <summary>
        /// Scans every view of _serverDatabase but handles only visible folders. For each folder
        /// that is not excluded, it recreates the folder in Exchange and handles the folder's
        /// documents. Every view and document is a COM object and is released as soon as it has
        /// been used. A garbage collection is forced after each view. Failures inside one view are
        /// logged, and the scan moves on to the next view.
        /// </summary>
        private void getOtherFolderTable(Domino.NotesSession _lotusNotesServerSession, string attachmentPath, System.Collections.ArrayList p_arrExcludedFolders)
        {
            try
            {
                // Only logged. With a null database the Views access below throws, and the outer
                // catch logs that.
                if (_serverDatabase == null)
                {
                    m_objLogFile.Debug("Server Database is null.");
                }

                // Views comes back from COM as an object array. Any entry that is not a NotesView
                // is skipped by the as-cast further down.
                Object[] docColl = _serverDatabase.Views as Object[];

                if (docColl == null)
                {
                    m_objLogFile.Debug("docColl is null.");
                }

                int iCount = 0;
                string folderName = null;
                int iDepth = 0;
                string[] sArr = null;
                string sShortName = null;
                bool bCreated = false;

                iCount = iCount + 1;

                foreach (Object currObj in docColl)
                {
                    Domino.NotesView obj = null;

                    try
                    {
                        obj = currObj as Domino.NotesView;

                        if (obj != null)
                        {
                            if (obj.IsFolder)
                            {
                                // Names that start with "(" belong to hidden views and folders,
                                // which are skipped.
                                if (!obj.Name.StartsWith("($") && !obj.Name.StartsWith("("))
                                {
                                    folderName = obj.Name;

                                    string pat = "\\";
                                    bCreated = false;

                                    // Nested Notes folders carry backslashes in their names. The
                                    // number of backslashes is the depth and the last segment is
                                    // the short name, so "Projects\2020\Q1" gives depth 2 and
                                    // short name "Q1".
                                    if (folderName.Contains("\\"))
                                    {
                                        try
                                        {
                                            int count = 0;

                                            for (int i = 0; i < folderName.Length; i++)
                                            {
                                                if (pat.Equals(folderName[i].ToString()))
                                                    count++;
                                            }

                                            iDepth = count;
                                            sArr = folderName.Split('\\');
                                            sShortName = sArr[sArr.Length - 1];
                                        }
                                        catch (Exception ex)
                                        {
                                            m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                                            m_objLogFile.Debug("[Folder Path] : " + ex.Message);
                                            m_objLogFile.Debug("Stack Strace :: " + ex.StackTrace);
                                        }
                                    }

                                    else
                                    {
                                        // A top-level folder has depth 0, which sends
                                        // createMailTypeFolders down its root-level branch.
                                        iDepth = 0;
                                        sShortName = folderName;
                                    }

                                    // Excluded names are compared with the upper-cased short name.
                                    // checkChildOfExcludeFolder then also catches folders nested
                                    // anywhere below an excluded one.
                                    if (!p_arrExcludedFolders.Contains(sShortName.ToUpper()))
                                    {
                                        bool bExcFolder = checkChildOfExcludeFolder(folderName, p_arrExcludedFolders);

                                        if (!bExcFolder)
                                        {
                                            // An empty folder is still created in the mailbox so
                                            // the folder structure carries over.
                                            _FolderDoc = obj.GetFirstDocument();

                                            if (_FolderDoc == null)
                                            {
                                                createMailTypeFolders(iDepth, sShortName, folderName);
                                                bCreated = true;
                                            }
                                            else
                                            {
                                                int iFolderCount = 0;
                                                int iTemp = 0;

                                                System.Collections.ArrayList docColIDs = null;

                                                // Works in two passes. The first steps through the
                                                // view and collects the NoteID of every document.
                                                // The second reopens each document by ID from the
                                                // database and handles it on its own.
                                                if (obj.AllEntries.Count > 0)
                                                {
                                                    iFolderCount = obj.AllEntries.Count;

                                                    docColIDs = new System.Collections.ArrayList();

                                                    try
                                                    {
                                                        while (iTemp < iFolderCount)
                                                        {
                                                            if (_FolderDoc != null)
                                                            {
                                                                docColIDs.Add(_FolderDoc.NoteID);
                                                            }

                                                            // The current document is kept until GetNextDocument
                                                            // has used it as its position, and is released only
                                                            // after that.
                                                            Domino.NotesDocument tempDoc = _FolderDoc;
                                                            _FolderDoc = obj.GetNextDocument(_FolderDoc);

                                                            // At most AllEntries.Count documents are read, and a
                                                            // null from GetNextDocument ends the pass early.
                                                            iTemp++;

                                                            if (_FolderDoc == null)
                                                                break;

                                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(tempDoc);

                                                        }
                                                    }
                                                    catch (Exception exGetDocId)
                                                    {
                                                        m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                                                        m_objLogFile.Error("NsfToPST Conversion -> getOtherFolder[Whileloop-NoteId]" + exGetDocId.Message);
                                                        m_objLogFile.Error("Stack Strace ::" + exGetDocId.StackTrace);
                                                    }

                                                    // Releases the document still held when the count
                                                    // limit, and not a null, ended the loop.
                                                    if (_FolderDoc != null)
                                                    {
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(_FolderDoc);
                                                    }

                                                    _FolderDoc = null;

                                                    try
                                                    {
                                                        // An exception anywhere in this pass is caught
                                                        // outside the for loop, so the rest of this folder's
                                                        // documents are skipped.
                                                        for (int i = 0; i < docColIDs.Count; i++)
                                                        {
                                                            // The NoteID is passed as a string, and a null
                                                            // result is added to m_iOtherContact.
                                                            _FolderDoc = _serverDatabase.GetDocumentByID(docColIDs[i].ToString());
                                                            if (_FolderDoc == null)
                                                            {
                                                                m_iOtherContact = m_iOtherContact + 1;
                                                            }

                                                            if (_FolderDoc != null)
                                                            {
                                                                // Reads the first value of the Form item, which
                                                                // decides how the document is handled.
                                                                string sForm = (((Object[])_FolderDoc.GetItemValue("Form"))[0]) as string;

                                                                // The folder is created on the first document that
                                                                // loads, and bCreated makes sure this happens only
                                                                // once per folder.
                                                                if (!bCreated)
                                                                {
                                                                    createMailTypeFolders(iDepth, sShortName, folderName);
                                                                    bCreated = true;
                                                                }

                                                                // Mail forms are an empty Form, Memo, Reply and
                                                                // Return Receipt. They are copied only when the
                                                                // export filter selects mail.
                                                                if (sForm == "" || sForm == "Memo" || sForm == "Reply" || sForm == "Return Receipt")
                                                                {
                                                                    if (m_ExportFilter.MailSelected)
                                                                    {
                                                                        addMailTableData(attachmentPath, _FolderDoc, iDepth, sShortName, folderName);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Any other form is logged together with its subject
                                                                    // and is not copied here.
                                                                    m_objLogFile.Debug("");
                                                                    m_objLogFile.Debug("[getOtherFolderTable]-> SForm   : " + sForm);

                                                                    string sSubject = (((Object[])_FolderDoc.GetItemValue("Subject"))[0]) as string;
                                                                    m_objLogFile.Debug("-> Subject : " + sSubject);
                                                                }

                                                                // Appointment, Task, Person and Journal documents
                                                                // are only counted in the m_iOther* totals; this
                                                                // method does not copy their content.
                                                                if (sForm == "Appointment")
                                                                {
                                                                    m_objLogFile.Debug("");
                                                                    m_objLogFile.Debug("[getOtherFolderTable]-> CalenderEntryFound");
                                                                    m_iOtherCalender = m_iOtherCalender + 1;
                                                                }

                                                                if (sForm == "Task")
                                                                {
                                                                    m_iOtherTask = m_iOtherTask + 1;
                                                                    m_objLogFile.Debug("");
                                                                    m_objLogFile.Debug("[getOtherFolderTable]-> TODOEntryFound");
                                                                }

                                                                if (sForm == "Person")
                                                                {
                                                                    m_iOtherContact = m_iOtherContact + 1;
                                                                }

                                                                if (sForm == "Journal")
                                                                {
                                                                    m_objLogFile.Debug("");
                                                                    m_objLogFile.Debug("[getOtherFolderTable]-> JournalEntryFound");
                                                                    m_iOtherJournal = m_iOtherJournal + 1;
                                                                }

                                                                if (_FolderDoc != null)
                                                                {
                                                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_FolderDoc);
                                                                }

                                                                // Cleared after release so the per-view cleanup
                                                                // below does not release this document a second
                                                                // time.
                                                                _FolderDoc = null;

                                                            }
                                                        }
                                                    }
                                                    catch (Exception exForLoopGetDocId)
                                                    {
                                                        m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                                                        m_objLogFile.Error("NsfToExchange Conversion -> getOtherFolder[ForLoop-GetDocId]" + exForLoopGetDocId.Message);
                                                        m_objLogFile.Error("Stack Strace ::" + exForLoopGetDocId.StackTrace);
                                                    }
                                                }

                                                docColIDs = null;
                                            }
                                        }
                                    }
                                }
                            }

                            // This cleanup runs for every NotesView, folder or not. It releases
                            // any document still held and then the view itself.
                            if (_FolderDoc != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(_FolderDoc);
                            }

                            _FolderDoc = null;

                            if (obj != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(currObj);
                            }

                            obj = null;
                            // Forces a collection after each view so that released COM wrappers
                            // are reclaimed before the next view is opened.
                            GC.Collect();
                        }
                    }
                    catch (Exception ex1)
                    {
                        // A failure in one view is logged with the NSF name, and the foreach goes
                        // on with the next view.
                        m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                        m_objLogFile.Error("[For Loop]" + ex1.Message);
                        m_objLogFile.Error("Stack Strace :: " + ex1.StackTrace);
                    }

                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion -> getOtherFolderTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// check subfolder child of exclude folder
        /// </summary>
        /// <returns></returns>
        private Boolean checkChildOfExcludeFolder(string p_strFolderPath, System.Collections.ArrayList p_arrExcludedFolders)
        {
            Boolean _Return = false;

            try
            {
                // Enumerating the items as string throws InvalidCastException if the list holds
                // anything else; the exception is logged and false is returned.
                foreach (string _strFolderName in p_arrExcludedFolders)
                {
                    // Wrapping both sides in backslashes means only whole path segments match.
                    // With "ARCHIVE" excluded, "Projects\Archive\Old" becomes
                    // "\PROJECTS\ARCHIVE\OLD\" and matches, while "Archives" would not. Only the
                    // path is upper-cased, so excluded names must already be stored in upper case.
                    if (("\\" + p_strFolderPath.ToUpper() + "\\").Contains("\\" + _strFolderName + "\\"))
                    {
                        _Return = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> checkChildOfExcludeFolder() : " + ex.Message + "Stack Strace : " + ex.StackTrace);
            }

            return _Return;
        }
        #region [ Exchange Export Method ]


        /// <summary>
        /// Opens the user's Exchange mailbox through a new Redemption session and stores it in
        /// m_objExchMailBox. m_bExchLogon tells callers whether a mailbox store was picked.
        /// </summary>
        private void logOnToExchMailBox(string p_strMailBoxUsrName)
        {
            Boolean _bExists = false;
            try
            {
                // Reset first so callers see false whenever the user is missing or the logon
                // fails.
                m_bExchLogon = false;

                System.Windows.Forms.Application.DoEvents();
                // A new session is created on every call and replaces the earlier m_objExchSession
                // reference.
                m_objExchSession = new Redemption.RDOSession();

                // The directory check comes first, so no logon is tried for an alias that has no
                // mail-enabled person entry.
                _bExists = searchUser(p_strMailBoxUsrName);

                if (_bExists)
                {
                    m_objExchSession.LogonExchangeMailbox(p_strMailBoxUsrName, m_strServerName);

                    // Every store not named "Public Folders" is treated as the mailbox. If several
                    // qualify, the last one enumerated is kept.
                    foreach (RDOExchangeStore rdoStore in m_objExchSession.Stores)
                    {
                        if (rdoStore.Name != "Public Folders")
                        {
                            m_objExchMailBox = (RDOExchangeMailboxStore)rdoStore;
                            m_bExchLogon = true;
                        }
                    }
                }
            }
            catch(Exception _Exp)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> logOnToExchMailBox() : " + _Exp.Message);
            }
        }

        /// <summary>
        /// Reads the name of each direct child of p_objRootFolder and does nothing with it.
        /// Exceptions are discarded without being logged.
        /// </summary>
        private void iterateMailboxFolders(RDOFolder p_objRootFolder)
        {
            try
            {
                foreach (RDOFolder _objFolder in p_objRootFolder.Folders)
                {
                    string _strName = _objFolder.Name;
                }
            }
            catch (Exception)
            {
       
            }
        }

        /// <summary>
        /// Recreates a Notes folder in the Exchange mailbox and leaves it in m_objDestFolder.
        /// p_iParentId receives the nesting depth from getOtherFolderTable, where 0 means a
        /// top-level folder.
        /// </summary>
        private void createMailTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                string _strFolderName = p_strFolderName;

                // An exact, case-sensitive match, so only a folder named "Trash" is renamed.
                // createFolders then finds an existing Deleted Items folder and creates none.
                if (_strFolderName == "Trash")
                {
                    _strFolderName = "Deleted Items";
                }

                    // Cleared before creation so that, when creation fails or the depth is
                    // negative, callers see null in place of the previous folder.
                    m_objDestFolder = null;

                    if (m_objDestFolder == null)
                    {
                        if (p_iParentId == 0)
                        {
                            // For a top-level folder, createFolders gets a one-segment path and
                            // finds or creates the folder right under the IPM root. Passing
                            // olFolderInbox as the type makes it a mail folder.
                            m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, _strFolderName, OlDefaultFolders.olFolderInbox);

                            if (m_objDestFolder == null)
                            {
                                m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(_strFolderName, OlDefaultFolders.olFolderInbox);
                            }
                        }
                        else
                        {
                            if (p_iParentId > 0)
                            {
                                string _strPath = null;

                                // Only cleared here; this branch does not look up a parent,
                                // because createFolders builds the whole chain from the root.
                                m_objParentFolder = null;

                                _strPath = p_strFolderPath;

                                // Every "Trash" substring in the full path is rewritten, so a
                                // folder nested under Trash, such as "Trash\Old", goes to "Deleted
                                // Items\Old".
                                if (_strPath.Contains("Trash"))
                                {
                                    _strPath = _strPath.Replace("Trash", "Deleted Items");
                                }

                                // The full path lets createFolders build each missing level. For
                                // depth 2, "Projects\2020\Q1" creates Projects, then 2020, then
                                // Q1, as needed.
                                m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, _strPath, OlDefaultFolders.olFolderInbox);
                            }
                        }
                    }
            }
            catch(Exception _Exp)
            {
                // The exception is logged, and m_objDestFolder keeps whatever was assigned before
                // the failure.
                m_objLogFile.Error("NsfToExchangeConversion class -> createMailTypeFolders() :  On " + _Exp.StackTrace + _Exp.Message);
            }
        }

        #endregion [ Exchange Export Method ]
    }
}
