/*
 * Builds the wide calendar DataTable schema and walks the folders of the open Domino database,
 * sending each document to a mail, calendar, to-do or contact handler according to its Form item
 * and the export filter flags. getOtherFolderTable skips any view that is not a folder or whose
 * name contains "$" or starts with "(". For each folder it works out a depth from the backslash
 * count and the leaf name, and it drops the folder if the leaf name or any segment of its path is
 * on the exclusion list, using checkChildOfExcludeFolder for the path check. For a kept folder it
 * first collects the NoteIDs of the folder's documents, then reloads each document by ID for
 * routing. The shared _FolderView and _FolderDoc fields hold the current COM objects and are
 * released and nulled after each document and each view. Exceptions are logged to m_objLogFile and
 * not rethrown.
 */
using System;
using System.IO;
using System.Data;
using log4net;
using Domino;
using System.Collections;
using System.Runtime.InteropServices;

namespace PrinoVex.MailMigration
{
    partial class BulkNSFClass
    {
        /// <summary>
        /// Create Calendar DATATABLE
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createCalendarTable()
        {
            // Columns.Add throws on a duplicate column name, so a failure here is logged and the
            // table keeps only the columns added before the failing call.
            try
            {
                // Both tables are replaced with new instances, so a second call drops any rows or
                // columns built earlier; objCalenderTable is left with no columns at all.
                this.objCalenderTable = new DataTable();
                this.CalendarTable = new DataTable();
                // DataTable column ordinals follow the order of these Add calls, so inserting a
                // column anywhere shifts the index of every later column for any code that reads
                // rows by position.
                this.CalendarTable.Columns.Add("Parent_Id", typeof(Int32));
                this.CalendarTable.Columns.Add("Folder_Name", typeof(string));
                this.CalendarTable.Columns.Add("Folder_Path", typeof(string));
                this.CalendarTable.Columns.Add("AltChair", typeof(string));
                this.CalendarTable.Columns.Add("AppointmentType", typeof(string));
                this.CalendarTable.Columns.Add("ApptUNID", typeof(string));
                this.CalendarTable.Columns.Add("Body", typeof(string));
                this.CalendarTable.Columns.Add("bodyFormat", typeof(string));
                this.CalendarTable.Columns.Add("BookFreeTime", typeof(string));
                this.CalendarTable.Columns.Add("Broadcast", typeof(string));
                this.CalendarTable.Columns.Add("CalenderDateTime", typeof(string));
                this.CalendarTable.Columns.Add("Categories", typeof(string));
                this.CalendarTable.Columns.Add("Chair", typeof(string));
                this.CalendarTable.Columns.Add("Subject", typeof(string));
                this.CalendarTable.Columns.Add("ConferenceCallInfo", typeof(string));
                this.CalendarTable.Columns.Add("dispAlarms", typeof(string));
                this.CalendarTable.Columns.Add("dispAlarmsRd", typeof(string));
                this.CalendarTable.Columns.Add("dispAppointmentType", typeof(string));
                this.CalendarTable.Columns.Add("dispBodyDocLink", typeof(string));
                this.CalendarTable.Columns.Add("dispDuplicateEntry", typeof(string));
                this.CalendarTable.Columns.Add("DispDuration", typeof(string));
                this.CalendarTable.Columns.Add("dispDuration_1", typeof(string));
                this.CalendarTable.Columns.Add("dispMeetingPassword", typeof(string));
                this.CalendarTable.Columns.Add("dispMeetingPassword_1", typeof(string));
                this.CalendarTable.Columns.Add("dispReadRepeatDateList", typeof(string));
                this.CalendarTable.Columns.Add("dispRepeatAdjust", typeof(string));
                this.CalendarTable.Columns.Add("dispRepeatDateList", typeof(string));
                this.CalendarTable.Columns.Add("dispRepeateDates", typeof(string));
                this.CalendarTable.Columns.Add("dispRepeateText", typeof(string));
                this.CalendarTable.Columns.Add("dispRestrictAttendence", typeof(string));
                this.CalendarTable.Columns.Add("Encrypt", typeof(string));
                // These columns are typed DateTime, so a value stored in them must be a DateTime,
                // DBNull or something the DataTable can convert to DateTime; anything else throws
                // when the row value is set.
                this.CalendarTable.Columns.Add("EndDate", typeof(DateTime));
                this.CalendarTable.Columns.Add("EndDateTime", typeof(DateTime));
                this.CalendarTable.Columns.Add("EndTimeZone", typeof(string));
                this.CalendarTable.Columns.Add("EnterBlindCopyTo", typeof(string));
                this.CalendarTable.Columns.Add("EnterCopyTo", typeof(string));
                this.CalendarTable.Columns.Add("EnterSendTo", typeof(string));
                this.CalendarTable.Columns.Add("ExcludeFromView", typeof(string));
                this.CalendarTable.Columns.Add("Form", typeof(string));
                this.CalendarTable.Columns.Add("From", typeof(string));
                this.CalendarTable.Columns.Add("ISBroadcast", typeof(string));
                this.CalendarTable.Columns.Add("LanguagePreference", typeof(string));
                this.CalendarTable.Columns.Add("LocalTimeZone", typeof(string));
                this.CalendarTable.Columns.Add("Location", typeof(string));
                this.CalendarTable.Columns.Add("Logo", typeof(string));
                this.CalendarTable.Columns.Add("MailOptions", typeof(string));
                this.CalendarTable.Columns.Add("NamePreference", typeof(string));
                this.CalendarTable.Columns.Add("Notes", typeof(string));
                this.CalendarTable.Columns.Add("OnlineLocation", typeof(string));
                this.CalendarTable.Columns.Add("OnlineMeeting", typeof(string));
                this.CalendarTable.Columns.Add("OnlinePlace", typeof(string));
                this.CalendarTable.Columns.Add("OrgConfidential", typeof(string));
                this.CalendarTable.Columns.Add("OrgTable", typeof(string));
                this.CalendarTable.Columns.Add("PreventCounter", typeof(string));
                this.CalendarTable.Columns.Add("PreventDelegate", typeof(string));
                this.CalendarTable.Columns.Add("Principal", typeof(string));
                this.CalendarTable.Columns.Add("R5track", typeof(string));
                this.CalendarTable.Columns.Add("ReadOnlineLocation", typeof(string));
                this.CalendarTable.Columns.Add("Resources", typeof(string));
                this.CalendarTable.Columns.Add("ReturnReceipt", typeof(string));
                this.CalendarTable.Columns.Add("RoomToReserve", typeof(string));
                this.CalendarTable.Columns.Add("SaveOptions", typeof(string));
                this.CalendarTable.Columns.Add("SchedulerSwitcher", typeof(string));
                this.CalendarTable.Columns.Add("Sign", typeof(string));
                // StartDate, STARTDATETIME and StartTime are the DateTime columns on the start
                // side, matching EndDate, EndDateTime and EndTime on the end side.
                this.CalendarTable.Columns.Add("StartDate", typeof(DateTime));
                this.CalendarTable.Columns.Add("STARTDATETIME", typeof(DateTime));
                this.CalendarTable.Columns.Add("StartTime", typeof(DateTime));
                this.CalendarTable.Columns.Add("StartTimeZone", typeof(string));
                this.CalendarTable.Columns.Add("ClientSupportsAltName", typeof(string));
                this.CalendarTable.Columns.Add("tmpAdditionalInviteeButton", typeof(string));
                this.CalendarTable.Columns.Add("tmpAdditionalRoomsButton", typeof(string));
                this.CalendarTable.Columns.Add("tmpAppointmentType", typeof(string));
                this.CalendarTable.Columns.Add("tmpBroadcast", typeof(string));
                this.CalendarTable.Columns.Add("tmpChair", typeof(string));
                this.CalendarTable.Columns.Add("tmpConfCallInfo", typeof(string));
                this.CalendarTable.Columns.Add("tmpDefDuration", typeof(string));
                this.CalendarTable.Columns.Add("tmpDelegee", typeof(string));
                this.CalendarTable.Columns.Add("tmpDuration", typeof(string));
                this.CalendarTable.Columns.Add("tmpEndDate1", typeof(string));
                this.CalendarTable.Columns.Add("tmpEndDateTZText", typeof(string));
                this.CalendarTable.Columns.Add("tmpEndTime1", typeof(string));
                this.CalendarTable.Columns.Add("tmpEndTimeTZTText", typeof(string));
                this.CalendarTable.Columns.Add("tmpEndTime_Local", typeof(string));
                this.CalendarTable.Columns.Add("tmpEventLabel", typeof(string));
                this.CalendarTable.Columns.Add("tmpFYIAttendees", typeof(string));
                this.CalendarTable.Columns.Add("tmpHideTimeZone", typeof(string));
                this.CalendarTable.Columns.Add("tmpICALCompatibilityMode", typeof(string));
                this.CalendarTable.Columns.Add("tmpInviteeName", typeof(string));
                this.CalendarTable.Columns.Add("tmpLocation", typeof(string));
                this.CalendarTable.Columns.Add("tmpLocationOnly", typeof(string));
                this.CalendarTable.Columns.Add("tmpLongDayNames", typeof(string));
                this.CalendarTable.Columns.Add("tmpMonthsNames", typeof(string));
                this.CalendarTable.Columns.Add("tmpNoActionBar", typeof(string));
                this.CalendarTable.Columns.Add("tmpOEMClient", typeof(string));
                this.CalendarTable.Columns.Add("tmpOptionalAttendees", typeof(string));
                this.CalendarTable.Columns.Add("tmpOwner", typeof(string));
                this.CalendarTable.Columns.Add("tmpOwnerHW", typeof(string));
                this.CalendarTable.Columns.Add("tmpParticipantHW", typeof(string));
                this.CalendarTable.Columns.Add("tmpReadCategories", typeof(string));
                this.CalendarTable.Columns.Add("tmpReadFYIAttendees", typeof(string));
                this.CalendarTable.Columns.Add("tmpReadOptionalAttendees", typeof(string));
                this.CalendarTable.Columns.Add("tmpReadRequiredAttendees", typeof(string));
                this.CalendarTable.Columns.Add("tmpReadResources", typeof(string));
                this.CalendarTable.Columns.Add("tmpRepeatConflictDates", typeof(string));
                this.CalendarTable.Columns.Add("tmpRepeatsText", typeof(string));
                this.CalendarTable.Columns.Add("tmpRequiredAttendees", typeof(string));
                this.CalendarTable.Columns.Add("tmpResources", typeof(string));
                this.CalendarTable.Columns.Add("tmpRID", typeof(string));
                this.CalendarTable.Columns.Add("tmpRIMDMP", typeof(string));
                this.CalendarTable.Columns.Add("tmpRIW", typeof(string));
                this.CalendarTable.Columns.Add("tmpRIY", typeof(string));
                this.CalendarTable.Columns.Add("tmpRoom", typeof(string));
                this.CalendarTable.Columns.Add("tmpRoom1", typeof(string));
                this.CalendarTable.Columns.Add("tmpRooms", typeof(string));
                this.CalendarTable.Columns.Add("tmpRW", typeof(string));
                this.CalendarTable.Columns.Add("tmpScheduleSwitch", typeof(string));
                this.CalendarTable.Columns.Add("tmpSentBy", typeof(string));
                this.CalendarTable.Columns.Add("tmpSeperator", typeof(string));
                this.CalendarTable.Columns.Add("tmpShortDayNames", typeof(string));
                this.CalendarTable.Columns.Add("tmpStartDate1", typeof(string));
                this.CalendarTable.Columns.Add("tmpStartDateTZTText", typeof(string));
                this.CalendarTable.Columns.Add("tmpStartTime1", typeof(string));
                this.CalendarTable.Columns.Add("tmpStartTimeTZTText", typeof(string));
                this.CalendarTable.Columns.Add("tmpStartTime_Local", typeof(string));
                this.CalendarTable.Columns.Add("tmpSubEncrypt", typeof(string));
                this.CalendarTable.Columns.Add("tmpSubSign", typeof(string));
                this.CalendarTable.Columns.Add("tmpTopicEdit", typeof(string));
                this.CalendarTable.Columns.Add("tmpTopicRead", typeof(string));
                this.CalendarTable.Columns.Add("tmpTZText", typeof(string));
                this.CalendarTable.Columns.Add("UpdateSeq", typeof(string));
                this.CalendarTable.Columns.Add("WebDateTimeInit", typeof(string));
                this.CalendarTable.Columns.Add("WhiteBoardContent", typeof(string));
                this.CalendarTable.Columns.Add("AudioVideoFlags", typeof(string));
                this.CalendarTable.Columns.Add("BlindCopyTo", typeof(string));
                this.CalendarTable.Columns.Add("CopyTo", typeof(string));
                this.CalendarTable.Columns.Add("DeliveryReport", typeof(string));
                this.CalendarTable.Columns.Add("dispRepeateDateList", typeof(string));
                this.CalendarTable.Columns.Add("dispNum", typeof(string));
                // EndTime is added here, well apart from the other end-time columns, so its
                // ordinal comes after all of the tmp columns.
                this.CalendarTable.Columns.Add("EndTime", typeof(DateTime));
                this.CalendarTable.Columns.Add("INetBlindCopyTo", typeof(string));
                this.CalendarTable.Columns.Add("INetCopyTo", typeof(string));
                this.CalendarTable.Columns.Add("INetSendTo ", typeof(string));
                this.CalendarTable.Columns.Add("IsExternal", typeof(string));
                this.CalendarTable.Columns.Add("MeetingPassword", typeof(string));
                this.CalendarTable.Columns.Add("MeetingType", typeof(string));
                this.CalendarTable.Columns.Add("Moderator", typeof(string));
                this.CalendarTable.Columns.Add("OnlinePlaceToReserve", typeof(string));
                this.CalendarTable.Columns.Add("OrgRepeat", typeof(string));
                this.CalendarTable.Columns.Add("Presenters", typeof(string));
                // RepeatFor is the only int column apart from Parent_Id; every other non-date
                // column holds strings.
                this.CalendarTable.Columns.Add("RepeatFor", typeof(int));
                this.CalendarTable.Columns.Add("RepeatForUnit", typeof(string));
                this.CalendarTable.Columns.Add("RepeatHow", typeof(string));
                this.CalendarTable.Columns.Add("RepeatInterval", typeof(string));
                this.CalendarTable.Columns.Add("Repeats", typeof(string));
                // RepeatStartDate and RepeatUntil are also typed DateTime, so repeat bounds must
                // be stored as dates and not as text.
                this.CalendarTable.Columns.Add("RepeatStartDate", typeof(DateTime));
                this.CalendarTable.Columns.Add("RepeatUnit", typeof(string));
                this.CalendarTable.Columns.Add("RepeatUntil", typeof(DateTime));
                this.CalendarTable.Columns.Add("RepeatWeekends", typeof(string));
                this.CalendarTable.Columns.Add("RestrictAttendence ", typeof(string));
                this.CalendarTable.Columns.Add("RR2", typeof(string));
                this.CalendarTable.Columns.Add("SametimeType", typeof(string));
                this.CalendarTable.Columns.Add("SendTo", typeof(string));
                this.CalendarTable.Columns.Add("STPermissions", typeof(string));
                this.CalendarTable.Columns.Add("STPermPresent ", typeof(string));
                this.CalendarTable.Columns.Add("STRecordMeeting", typeof(string));
                this.CalendarTable.Columns.Add("tmpappttype", typeof(string));
                this.CalendarTable.Columns.Add("tmpWhichList", typeof(string));
                this.CalendarTable.Columns.Add("txtNum", typeof(string));
                this.CalendarTable.Columns.Add("xMtg ", typeof(string));
                this.CalendarTable.Columns.Add("xToDo", typeof(string));
                // Empty and Attachments are the last two columns, so their ordinals are the
                // highest in the table.
                this.CalendarTable.Columns.Add("Empty", typeof(string));
                this.CalendarTable.Columns.Add("Attachments", typeof(string));
            }
            catch (Exception ex)
            {
                // The error is logged and the method returns normally, so callers cannot tell
                // whether the schema is complete.
                m_objLogFile.Error("NSFClass class : createCalendarTable :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// NoInlining stops the JIT from folding this method into its caller, so it keeps its own
        /// frame in the stack trace written to the log.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void getOtherFolderTable(NotesSession _lotusNotesServerSession, string attachmentPath, ArrayList p_arrExcludedFolders)//Code for other folders
        {
            // One try block covers the whole walk, so an exception on any folder or document ends
            // processing of all remaining views; the error is only logged.
            try
            {

                // If Views does not come back as an object array, obj is null and the foreach
                // below throws a NullReferenceException, which is caught and logged.
                object[] obj = this._serverDatabase.Views as object[];

                int RecursionLevel = 0; // Folder Depth
                string str_FolderName = null;//folder Path
                // Level2 holds the folder depth: 0 for a top-level folder, otherwise the number of
                // backslashes in the full folder name. It is passed on to the table handlers with
                // the leaf name and the full path.
                int Level2 = 0;
                string[] strSPlit = null;
                string strLastFolderName = null;//Folder Name
                RecursionLevel++;

                foreach (var item in obj)
                {
                    // Entries that are not NotesView objects are skipped, and no cleanup is done
                    // for them.
                    NotesView folderView = item as NotesView;

                    if (folderView != null)
                    {
                        // Only folders are processed; ordinary views still reach the release steps
                        // at the end of the iteration.
                        if (folderView.IsFolder)
                        {
                            // A name containing "$" anywhere or starting with "(" is skipped, so a
                            // name such as "(Drafts)" never reaches the exclusion checks or the
                            // table handlers.
                            if (!folderView.Name.Contains("$") && !(folderView.Name.StartsWith("(")))
                            {
                                str_FolderName = folderView.Name;
                                // This one-character backslash string is compared against each
                                // character of the folder name to count path separators.
                                string subjectLine = @"\";

                                // For example "Work\Clients\Open" contains two backslashes, giving
                                // Level2 = 2 and leaf name "Open".
                                if (str_FolderName.Contains("\\"))
                                {
                                    int Count = 0;
                                    for (int i = 0; i < str_FolderName.Length; i++)
                                    {
                                        // Each character is turned into a string so it can be
                                        // compared with the backslash string; every match adds one
                                        // to Count.
                                        if (subjectLine.Equals(str_FolderName[i].ToString()))
                                            Count = Count + 1;
                                    }
                                    Level2 = Count;

                                    strSPlit = str_FolderName.Split('\\');
                                    strLastFolderName = strSPlit[strSPlit.Length - 1];
                                }
                                else
                                {
                                    // A name without a backslash is a top-level folder, so the
                                    // depth is 0 and the leaf name is the whole name.
                                    Level2 = 0;
                                    strLastFolderName = str_FolderName;
                                }

                                // The leaf name is upper-cased before ArrayList.Contains, which
                                // compares exactly, so the exclusion list must hold upper-case
                                // names; for example the leaf "Open" is looked up as "OPEN".
                                if (!p_arrExcludedFolders.Contains(strLastFolderName.ToUpper()))
                                {
                                    // The leaf check alone would miss a subfolder of an excluded
                                    // folder, so the whole path is also tested segment by segment.
                                    bool isChildOfExcludeFolder = this.checkChildOfExcludeFolder(str_FolderName, p_arrExcludedFolders);
                                    if (!isChildOfExcludeFolder)
                                    {
                                        // The folder is opened again by name into the shared
                                        // _FolderView field. This object is separate from the
                                        // enumerated folderView, and both are released at the end
                                        // of the iteration.
                                        _FolderView = this._serverDatabase.GetView(str_FolderName);

                                        // A folder that cannot be opened still gets a row in the
                                        // blank mail table, recording its depth, leaf name and
                                        // full path.
                                        if (_FolderView == null)
                                        {
                                            addIntoBlankMailTable(Level2, strLastFolderName, str_FolderName);
                                        }
                                        else
                                        {
                                            _FolderDoc = _FolderView.GetFirstDocument();
                                            // An empty folder is recorded the same way as an
                                            // unopened one.
                                            if (_FolderDoc == null)
                                            {
                                                addIntoBlankMailTable(Level2, strLastFolderName, str_FolderName);
                                            }
                                            else
                                            {
                                                int Top = 0;
                                                int Count1 = 0;
                                                String[] ID = null;
                                                // The folder's AllEntries count sets the size of the
                                                // ID array; if the count is zero, nothing is read
                                                // from this folder even when a first document was
                                                // found.
                                                if (_FolderView.AllEntries.Count > 0)
                                                {
                                                    Count1 = _FolderView.AllEntries.Count;
                                                    ID = new String[Count1];
                                                    // The loop stops when the array is full or the
                                                    // folder runs out of documents; if the folder has
                                                    // fewer documents than entries, the unused slots
                                                    // stay null.
                                                    while (Top < ID.Length && _FolderDoc != null)
                                                    {
                                                        if (_FolderDoc != null)
                                                        {
                                                            ID[Top] = _FolderDoc.NoteID;
                                                            // GetNextDocument takes the current document as its
                                                            // position, so _FolderDoc must not be released
                                                            // before this call.
                                                            _FolderDoc = _FolderView.GetNextDocument(_FolderDoc);
                                                            Top = Top + 1;
                                                        }
                                                    }
                                                    // _FolderDoc is still set only when the array filled
                                                    // before the documents ran out; that leftover
                                                    // document is released here before the second pass.
                                                    if (_FolderDoc != null)
                                                    {
                                                        Marshal.ReleaseComObject(_FolderDoc);
                                                    }
                                                    _FolderDoc = null;
                                                    // In the second pass each document is loaded again
                                                    // by NoteID, so the handlers receive a document
                                                    // object that is no longer tied to walking the view.
                                                    for (int i = 0; i < ID.Length; i++)
                                                    {
                                                        _FolderDoc = this._serverDatabase.GetDocumentByID(ID[i]);
                                                        if (_FolderDoc != null)
                                                        {
                                                            object[] val = _FolderDoc.ColumnValues as object[];
                                                            // Only the first value of the Form item is used; if
                                                            // it is not a string, strForm is null, no branch
                                                            // below matches, and the document is not exported.
                                                            string strForm = ((object[])(_FolderDoc.GetItemValue("Form")))[0] as string;
                                                            // An empty Form or "Memo" is treated as mail. When
                                                            // mail is not selected, the first selected option
                                                            // among calendar and to-do decides which blank table
                                                            // is added, and contact is the fallback.
                                                            if (strForm == "" || strForm == "Memo")
                                                            {
                                                                if (m_ExportFilter.MailSelected)
                                                                {
                                                                    addMailTableData(attachmentPath, _FolderView, _FolderDoc, Level2, strLastFolderName, str_FolderName);
                                                                }
                                                                else if (m_ExportFilter.CalendarSelected)
                                                                {
                                                                    // A blank calendar table is added once for each mail
                                                                    // document found while only calendar, and not mail,
                                                                    // is selected.
                                                                    AddBlankCalendarTable("Calendar");
                                                                }
                                                                else if (m_ExportFilter.ToDoSelected)
                                                                {
                                                                    AddBlankToDoTable("ToDo");
                                                                }
                                                                else
                                                                {
                                                                    // This branch is reached whenever mail, calendar and
                                                                    // to-do are all unselected, whatever the contact
                                                                    // flag says.
                                                                    AddBlankContactTable();
                                                                }
                                                            }
                                                            else if (strForm == "Appointment")
                                                            {
                                                                if (m_ExportFilter.CalendarSelected)
                                                                {
                                                                    // The document is passed by ref, so the handler can
                                                                    // replace or clear _FolderDoc; the release below
                                                                    // acts on whatever the field holds afterwards.
                                                                    addCalendarTableData(_FolderView, ref _FolderDoc, attachmentPath);
                                                                }
                                                                else
                                                                {
                                                                    // An appointment found while calendar export is off
                                                                    // adds a blank mail-table row with this folder's
                                                                    // depth, leaf name and path.
                                                                    addIntoBlankMailTable(Level2, strLastFolderName, str_FolderName);
                                                                }
                                                            }
                                                            else if (strForm == "Task")
                                                            {
                                                                if (m_ExportFilter.ToDoSelected)
                                                                {
                                                                    // Tasks are handled like appointments: exported
                                                                    // through the to-do handler when that option is
                                                                    // selected, and recorded as a blank mail-table
                                                                    // folder row otherwise.
                                                                    addToDoTableData(_FolderView, ref _FolderDoc, attachmentPath);
                                                                }
                                                                else
                                                                {
                                                                    addIntoBlankMailTable(Level2, strLastFolderName, str_FolderName);
                                                                }
                                                            }
                                                            else if (strForm == "Person")
                                                            {
                                                                if (m_ExportFilter.ContactSelected)
                                                                {
                                                                    // Person documents go to the contact handler, which
                                                                    // also takes the document by ref.
                                                                    addContactTableData(_FolderView, ref _FolderDoc);
                                                                }
                                                                else
                                                                {
                                                                    addIntoBlankMailTable(Level2, strLastFolderName, str_FolderName);
                                                                }
                                                            }
                                                            // Any other Form value falls through to here with
                                                            // nothing exported. Releasing after each document
                                                            // keeps at most one reloaded document alive at a
                                                            // time.
                                                            if (_FolderDoc != null)
                                                            {
                                                                Marshal.ReleaseComObject(_FolderDoc);
                                                            }
                                                            _FolderDoc = null;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // This cleanup runs for every NotesView entry, whether it was a folder,
                        // skipped or processed, and nulling the shared fields keeps the next
                        // iteration from releasing the same objects again.
                        if (_FolderDoc != null)
                        {
                            Marshal.ReleaseComObject(_FolderDoc);
                        }
                        _FolderDoc = null;

                        if (_FolderView != null)
                        {
                            Marshal.ReleaseComObject(_FolderView);
                        }
                        _FolderView = null;
                        if (folderView != null)
                        {
                            // The enumerated view from the Views array is released last, after the
                            // separately opened _FolderView.
                            Marshal.ReleaseComObject(folderView);
                        }
                        folderView = null;
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.Error("BulkNSFClass -> getOtherFolderTable() : \n Stack Strace :  " + Ex.StackTrace + " \n" + Ex.Message);
            }
        }

        /// <summary>
        /// Wraps the upper-cased path in backslashes and looks for "\NAME\" for each excluded name,
        /// so a match must cover whole path segments. For example, with the path
        /// "Work\Archive\Old", "ARCHIVE" matches because "\WORK\ARCHIVE\OLD\" contains "\ARCHIVE\",
        /// but "ARCH" does not match. A multi-segment entry such as "WORK\ARCHIVE" also matches.
        /// The leaf segment matches too, so this repeats the leaf check made by the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool checkChildOfExcludeFolder(string p_strFolderPath, ArrayList p_arrExcludedFolders)
        {
            // The result stays false unless a match is found, so an empty exclusion list returns
            // false.
            bool bIsExcludedFolder = false;
            try
            {
                // Elements are cast to string as they are enumerated; a non-string element throws,
                // and the exception is caught below.
                foreach (string strExcludedFolder in p_arrExcludedFolders)
                {
                    // Only the path is upper-cased; the excluded names are used as stored, so
                    // lower-case entries never match.
                    if (("\\" + p_strFolderPath.ToUpper() + "\\").Contains("\\" + strExcludedFolder + "\\"))
                    {
                        bIsExcludedFolder = true;
                        // The search stops at the first excluded name that matches, since one
                        // match is enough to skip the folder.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A true result is always followed immediately by break, so when an exception is
                // caught here the method returns false and the folder is not skipped.
                m_objLogFile.Error("BulkNSFClass class -> checkChildOfExcludeFolder() : " + ex.Message + "Stack Strace : " + ex.StackTrace);
            }

            // True means the folder path contains at least one excluded segment, and the caller
            // then skips that folder.
            return bIsExcludedFolder;
        }
    }
}
