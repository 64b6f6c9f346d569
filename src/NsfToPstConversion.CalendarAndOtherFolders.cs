/*
 * Reads a Domino database and turns its calendar entries and other views into folders and table
 * rows. getCalenderTable first builds CalendarTable with createCalendarTable and creates the
 * calendar folder. It then walks the ($Meetings) view, keeping NoteIDs that pass an optional
 * start-date filter, and reopens each document by ID to hand it to addCalendarTableData.
 * getOtherFolderTable goes through the database's views, picks them by name, configuration and
 * folder status, and passes each chosen one to OtherFolderCall. OtherFolderCall works out depth
 * and leaf name, applies the exclusion list and creates the folder before calling OtherFolderExec.
 * Fields such as _DocCalendar, _CalendarView and _FolderDoc hold COM objects between steps and are
 * released with Marshal.ReleaseComObject.
 */
using System;
using System.Collections.Generic;

namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        /// <summary>
        /// Builds the calendar rows for the current database in two passes. The first pass walks
        /// ($Meetings) and keeps only NoteIDs; the second fetches each document by ID, skips
        /// encrypted ones and adds the rest through addCalendarTableData with p_strAttachmentPath.
        /// Errors are logged at each level and never rethrown, so a failure leaves a partial table
        /// instead of stopping the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void getCalenderTable(string p_strAttachmentPath)
        {
            try
            {
                // CalendarTable is rebuilt here, so rows from any earlier call are dropped before
                // this database is read.
                createCalendarTable();
                int calendarCount = 0;
                // Counts entries seen in the first pass. It is checked before it is incremented,
                // so when IsFullVersion() returns false, values 0 through 15 pass and the
                // seventeenth entry ends the walk, for at most 16 collected IDs.
                int calendarEntriesLimit = 0;
                // The "Calendar" app setting names the calendar folder and falls back to
                // "Calendar" when missing or empty; the same value serves as both location and
                // folder name.
                string sCalLocation = System.Configuration.ConfigurationManager.AppSettings.Get("Calendar");
                if (sCalLocation == "" || sCalLocation == null)
                {
                    sCalLocation = "Calendar";
                }
                string sCalFolderName = sCalLocation;
                // If GetView returns null, the folder below is still created but no entries are
                // collected.
                _CalendarView = this._serverDatabase.GetView("($Meetings)");
                // The calendar folder is created before the view is checked, so it exists even
                // when ($Meetings) is missing or empty.
                this.createCalenderTypeFolders(calendarCount, sCalLocation, sCalFolderName);

                int calendarIndex = 0;
                if (_CalendarView != null)
                {
                    // _DocCalendar is a field and marks the walk's position, so the cleanup at the
                    // end of the method can release it even after an exception.
                    _DocCalendar = _CalendarView.GetFirstDocument();
                    if (_DocCalendar != null)
                    {
                        int iCounter = 0;
                        int iTempDocCount = 0;
                        System.Collections.ArrayList arrCalIDs = null;
                        // AllEntries.Count bounds the walk; when the view has no entries,
                        // arrCalIDs stays null and nothing is converted.
                        if (_CalendarView.AllEntries.Count > 0)
                        {
                            iCounter = _CalendarView.AllEntries.Count;
                            arrCalIDs = new System.Collections.ArrayList();

                            try
                            {
                                while (iTempDocCount < iCounter)
                                {
                                    if (!PrinoVex.Gadgets.Util.IsFullVersion() && calendarEntriesLimit > 15)
                                    { break; }
                                    calendarEntriesLimit++;
                                    // With the date filter on, an entry is kept only when its
                                    // StartDate falls inside the configured range; with it off,
                                    // every visited entry's NoteID is kept.
                                    if (m_ExportFilter.CalendarDateFilter)
                                    {
                                        DateTime dtTemp = DateTime.MinValue;

                                        try
                                        {
                                        // GetItemValue returns an array and only its first element
                                        // is read; a DBNull value leaves dtTemp at
                                        // DateTime.MinValue.
                                        if (!((object[])_DocCalendar.GetItemValue("StartDate"))[0].Equals(System.DBNull.Value))
                                        {
                                            if (!string.IsNullOrEmpty(((object[])_DocCalendar.GetItemValue("StartDate"))[0].ToString()))
                                            {
                                                try
                                                {
                                                    // A direct cast works when the item already holds a
                                                    // DateTime; any other value falls through to the
                                                    // catch below.
                                                    dtTemp = (DateTime)((object[])_DocCalendar.GetItemValue("StartDate"))[0];
                                                }
                                                catch (Exception ex)
                                                {
                                                    string dtTemptemp = ((object[])_DocCalendar.GetItemValue("StartDate"))[0].ToString();
                                                    // Fallback for text values: the string is split on
                                                    // '-' and read as year, month and day integers in
                                                    // that order. Text of any other shape throws to the
                                                    // outer handler, which leaves MinValue.
                                                    string[] arrLocalDate = dtTemptemp.Split(new Char[] { '-' });
                                                    dtTemp = new DateTime(Convert.ToInt32(arrLocalDate[0]), Convert.ToInt32(arrLocalDate[1]), Convert.ToInt32(arrLocalDate[2]));
                                                }
                                            }
                                            else
                                            {
                                                dtTemp = DateTime.MinValue;
                                            }
                                        }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Any failure reading or parsing StartDate is logged
                                            // and treated as DateTime.MinValue, which the range
                                            // check then compares like any other date.
                                            dtTemp = DateTime.MinValue;
                                            m_objLogFile.Error("[Calendar StartDate] :: " + ex.Message);
                                        }
                                        // Both bounds are inclusive and only the date part is
                                        // compared, so an entry starting late on the To day is
                                        // still kept.
                                        if (dtTemp.Date >= m_ExportFilter.Calendar_CreatedOn_From.Date && dtTemp.Date <= m_ExportFilter.Calendar_CreatedOn_To.Date)
                                        {
                                            // Only the NoteID is kept, so the first pass can
                                            // release each document as it moves on.
                                            arrCalIDs.Add(_DocCalendar.NoteID);
                                        }
                                    }
                                    else
                                    {
                                        arrCalIDs.Add(_DocCalendar.NoteID);
                                    }
                                    Domino.NotesDocument tempDocCal = _DocCalendar;
                                    // The next document has to be fetched while the current one is
                                    // still live, because GetNextDocument navigates from it; the
                                    // previous COM object is released only afterward.
                                    _DocCalendar = _CalendarView.GetNextDocument(_DocCalendar);
                                    // Reaching the end of the view stops the walk even if fewer
                                    // than AllEntries.Count documents were visited.
                                    if (_DocCalendar == null)
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(tempDocCal);
                                    iTempDocCount++;
                                }

                            }
                            catch (Exception ex)
                            {
                                // An exception here ends the walk but keeps the IDs gathered so
                                // far, and the second pass still runs over them.
                                m_objLogFile.Error("[Calendar While Loop] :: " + ex.Message);
                                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                            }

                            // The document the walk stopped on is released before the second pass
                            // reuses _DocCalendar.
                            if (_DocCalendar != null)
                            { System.Runtime.InteropServices.Marshal.ReleaseComObject(_DocCalendar); }
                            _DocCalendar = null;
                            try
                            {
                                for (int i = 0; i < arrCalIDs.Count; i++)
                                {
                                    try
                                    {
                                        // Same cap as the first pass: when IsFullVersion() returns
                                        // false, only indices 0 to 15 are processed.
                                        if (!PrinoVex.Gadgets.Util.IsFullVersion())
                                            if (i > 15)
                                            { break; }
                                        // NoteIDs are stored as objects and turned back into
                                        // strings for GetDocumentByID; a null result is skipped
                                        // without logging.
                                        _DocCalendar = _serverDatabase.GetDocumentByID(arrCalIDs[i].ToString());
                                        if (_DocCalendar != null)
                                        {
                                            if (!_DocCalendar.IsEncrypted)
                                            {
                                                string docSubject = ((object[])_DocCalendar.GetItemValue("Subject"))[0] as string;

                                                // checkMergePSTFileSize runs before every add, with
                                                // the calendar folder arguments and
                                                // rdoDefaultFolders.olFolderCalendar, so it sees
                                                // each entry before that entry's data is added.
                                                checkMergePSTFileSize(calendarCount, sCalLocation, sCalFolderName, Redemption.rdoDefaultFolders.olFolderCalendar, false, 1);
                                                addCalendarTableData(_DocCalendar, p_strAttachmentPath);
                                                // calendarIndex counts only entries actually added;
                                                // encrypted and missing documents are not counted.
                                                calendarIndex++;
                                            }
                                            else
                                            {
                                                // Encrypted entries are not converted; their subject
                                                // is logged so they can be identified.
                                                m_objLogFile.Error("getCalendarTableDate()-> Calendar Entry is Encrypted.");
                                                string docSubject = ((object[])_DocCalendar.GetItemValue("Subject"))[0] as string;
                                                m_objLogFile.Error("getCalendarTableDate()-> Encrypt Subject :: " + docSubject);
                                            }
                                        }

                                        // Each document is released before the next ID is opened.
                                        // An exception thrown earlier in the iteration skips this
                                        // step and is logged with the index i.
                                        if (_DocCalendar != null)
                                        { System.Runtime.InteropServices.Marshal.ReleaseComObject(_DocCalendar); }
                                        _DocCalendar = null;
                                    }
                                    catch (Exception ex)
                                    {
                                        // The logged index is the position in arrCalIDs, not a
                                        // position in the view.
                                        m_objLogFile.Error("View Name : Caelndar Calendar Index -> " + i.ToString());
                                        m_objLogFile.Error("NsfToPST Conversion -> getCalendarTable[Inside ForLoop-GetCalId]" + ex.Message);
                                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.Error("[Calendar For Loop] ::" + ex.Message);
                                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> GetCalendarTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            // This cleanup sits after the outer catch, so it runs whether or not an exception was
            // logged and releases whatever document and view are still held.
            if (_DocCalendar != null)
            { System.Runtime.InteropServices.Marshal.ReleaseComObject(_DocCalendar); }
            _DocCalendar = null;
            if (_CalendarView != null)
            { System.Runtime.InteropServices.Marshal.ReleaseComObject(_CalendarView); }
            _CalendarView = null;
        }
        /// <summary>
        /// Appends one row to CalendarTable for FolderName, filling the id, name and path columns
        /// plus defaults for several typed columns and leaving the rest null. The array length 82
        /// and every index must match the column order in createCalendarTable; for example, index
        /// 40 is StartDate and index 63 is the Int32 RepeatFor. CalendarTable must already exist.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddBlankCalendarTable(string FolderName)
        {
            System.Data.DataRowCollection objCalendarRows = CalendarTable.Rows;

            object[] rowValues = new object[82];
            // Parent_Id is 0, and the folder name goes into both Folder_Name and Folder_Path.
            rowValues[0] = 0;
            rowValues[1] = FolderName;
            rowValues[2] = FolderName;
            // Indexes 25, 26, 40, 41, 42, 53, 68 and 70 are the DateTime columns EndDate,
            // EndDateTime, StartDate, STARTDATETIME, StartTime, EndTime, RepeatStartDate and
            // RepeatUntil. Each gets DateTime's default value rather than null.
            rowValues[25] = default(DateTime);
            rowValues[26] = default(DateTime);
            rowValues[40] = default(DateTime);
            rowValues[41] = default(DateTime);
            rowValues[42] = default(DateTime);
            rowValues[53] = default(DateTime);
            rowValues[63] = default(Int32);
            rowValues[68] = default(DateTime);
            rowValues[70] = default(DateTime);
            // Index 73 is the Empty column, which this row sets to the string "True".
            rowValues[73] = "True";
            objCalendarRows.Add(rowValues);
        }
        /// <summary>
        /// Creates a fresh CalendarTable with 82 typed columns whose order matters:
        /// AddBlankCalendarTable fills rows by index, so inserting, removing or reordering a column
        /// shifts every index there. Most columns are strings, the date columns are DateTime, and
        /// RepeatFor and AlarmOffset are Int32. A failure is logged and leaves whatever columns
        /// were already added.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createCalendarTable()
        {
            try
            {
                CalendarTable = new System.Data.DataTable();
                CalendarTable.Columns.Add("Parent_Id", typeof(System.Int32));
                CalendarTable.Columns.Add("Folder_Name", typeof(System.String));
                CalendarTable.Columns.Add("Folder_Path", typeof(System.String));
                CalendarTable.Columns.Add("AppointmentType", typeof(System.String));
                CalendarTable.Columns.Add("ApptUNID", typeof(System.String));
                CalendarTable.Columns.Add("Body", typeof(System.String));
                CalendarTable.Columns.Add("bodyFormat", typeof(System.String));
                CalendarTable.Columns.Add("CalenderDateTime", typeof(System.String));
                CalendarTable.Columns.Add("Categories", typeof(System.String));
                CalendarTable.Columns.Add("Chair", typeof(System.String));
                CalendarTable.Columns.Add("PublicAccess", typeof(System.String));
                CalendarTable.Columns.Add("BusyPriority", typeof(System.String));
                CalendarTable.Columns.Add("Subject", typeof(System.String));
                CalendarTable.Columns.Add("ConferenceCallInfo", typeof(System.String));
                CalendarTable.Columns.Add("dispAlarms", typeof(System.String));
                CalendarTable.Columns.Add("dispAlarmsRd", typeof(System.String));
                CalendarTable.Columns.Add("dispAppointmentType", typeof(System.String));
                CalendarTable.Columns.Add("DispDuration", typeof(System.String));
                CalendarTable.Columns.Add("dispDuration_1", typeof(System.String));
                CalendarTable.Columns.Add("dispRepeatAdjust", typeof(System.String));
                CalendarTable.Columns.Add("dispRepeatDateList", typeof(System.String));
                CalendarTable.Columns.Add("dispRepeateDates", typeof(System.String));
                CalendarTable.Columns.Add("dispRepeateText", typeof(System.String));
                CalendarTable.Columns.Add("dispRestrictAttendence", typeof(System.String));
                CalendarTable.Columns.Add("Encrypt", typeof(System.String));
                CalendarTable.Columns.Add("EndDate", typeof(System.DateTime));
                CalendarTable.Columns.Add("EndDateTime", typeof(System.DateTime));
                CalendarTable.Columns.Add("EndTimeZone", typeof(System.String));
                CalendarTable.Columns.Add("EnterBlindCopyTo", typeof(System.String));
                CalendarTable.Columns.Add("EnterCopyTo", typeof(System.String));
                CalendarTable.Columns.Add("EnterSendTo", typeof(System.String));
                CalendarTable.Columns.Add("Form", typeof(System.String));
                CalendarTable.Columns.Add("From", typeof(System.String));
                CalendarTable.Columns.Add("Location", typeof(System.String));
                CalendarTable.Columns.Add("Notes", typeof(System.String));
                CalendarTable.Columns.Add("OnlineLocation", typeof(System.String));
                CalendarTable.Columns.Add("OnlineMeeting", typeof(System.String));
                CalendarTable.Columns.Add("OnlinePlace", typeof(System.String));
                CalendarTable.Columns.Add("Resources", typeof(System.String));
                CalendarTable.Columns.Add("ReturnReceipt", typeof(System.String));
                CalendarTable.Columns.Add("StartDate", typeof(System.DateTime));
                CalendarTable.Columns.Add("STARTDATETIME", typeof(System.DateTime));
                CalendarTable.Columns.Add("StartTime", typeof(System.DateTime));
                CalendarTable.Columns.Add("StartTimeZone", typeof(System.String));
                CalendarTable.Columns.Add("AltFYINames", typeof(System.String));
                CalendarTable.Columns.Add("AltOptionalNames", typeof(System.String));
                CalendarTable.Columns.Add("AltRequiredNames", typeof(System.String));
                CalendarTable.Columns.Add("UpdateSeq", typeof(System.String));
                CalendarTable.Columns.Add("BlindCopyTo", typeof(System.String));
                CalendarTable.Columns.Add("CopyTo", typeof(System.String));
                CalendarTable.Columns.Add("DeliveryReport", typeof(System.String));
                CalendarTable.Columns.Add("dispRepeateDateList", typeof(System.String));
                CalendarTable.Columns.Add("dispNum", typeof(System.String));
                CalendarTable.Columns.Add("EndTime", typeof(System.DateTime));
                CalendarTable.Columns.Add("INetBlindCopyTo", typeof(System.String));
                CalendarTable.Columns.Add("INetCopyTo", typeof(System.String));
                // This column name ends with a space, so any lookup by name has to include it.
                CalendarTable.Columns.Add("INetSendTo ", typeof(System.String));
                CalendarTable.Columns.Add("IsExternal", typeof(System.String));
                CalendarTable.Columns.Add("MeetingPassword", typeof(System.String));
                CalendarTable.Columns.Add("MeetingType", typeof(System.String));
                CalendarTable.Columns.Add("OrgRepeat", typeof(System.String));
                CalendarTable.Columns.Add("Presenters", typeof(System.String));
                CalendarTable.Columns.Add("RepeatAdjust", typeof(System.String));
                CalendarTable.Columns.Add("RepeatFor", typeof(System.Int32));
                CalendarTable.Columns.Add("RepeatForUnit", typeof(System.String));
                CalendarTable.Columns.Add("RepeatHow", typeof(System.String));
                CalendarTable.Columns.Add("RepeatInterval", typeof(System.String));
                CalendarTable.Columns.Add("Repeats", typeof(System.String));
                CalendarTable.Columns.Add("RepeatStartDate", typeof(System.DateTime));
                CalendarTable.Columns.Add("RepeatUnit", typeof(System.String));
                CalendarTable.Columns.Add("RepeatUntil", typeof(System.DateTime));
                CalendarTable.Columns.Add("RepeatWeekends", typeof(System.String));
                CalendarTable.Columns.Add("SendTo", typeof(System.String));
                CalendarTable.Columns.Add("Empty", typeof(System.String));
                CalendarTable.Columns.Add("Attachments", typeof(System.String));
                CalendarTable.Columns.Add("LastDate", typeof(System.DateTime));
                CalendarTable.Columns.Add("CalendarStartDateTime", typeof(System.DateTime));
                CalendarTable.Columns.Add("CalendarEndDateTime", typeof(System.DateTime));
                CalendarTable.Columns.Add("RepeatInstStartDateTime", typeof(System.DateTime));
                CalendarTable.Columns.Add("RepeatInstEndDateTime", typeof(System.DateTime));
                CalendarTable.Columns.Add("AlarmSet", typeof(System.String));
                CalendarTable.Columns.Add("AlarmOffset", typeof(System.Int32));
            }
            catch (Exception ee)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createCalendarTable() :  On " + ee.StackTrace + ee.Message);
            }
        }
        /// <summary>
        /// Visits every view in the database and decides which to convert. Chosen are ($All) when
        /// p_allDoc is set, the (Recent Contacts) and My Contacts views, and any folder whose name
        /// neither starts with "($" nor is listed in the "OtherFolder" app setting. Each chosen
        /// view goes to OtherFolderCall, which shares the ref variables declared here, so their
        /// values carry over from one view to the next. An error in one view is logged and the loop
        /// moves on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void getOtherFolderTable(string attachmentPath, System.Collections.ArrayList p_arrExcludedFolders, bool p_allDoc)
        {
            try
            {
                // These null checks only log; execution continues on into the loop.
                if (_serverDatabase == null)
                {
                    m_objLogFile.Debug("[getOtherFolderTable]Server Database is null.");
                }
                object[] tempViews = _serverDatabase.Views as object[];
                if (tempViews == null)
                {
                    m_objLogFile.Debug("docColl is null.");
                }

                int iTempViewCount = 0;
                string FolderPath = null;
                int parentId = 0;
                string[] arrFolderPath = null;
                string currentFoldName = null;
                bool f_bIsFolderCreated = false;
                bool bFolderStatus = false;
                iTempViewCount++;
                // One Stopwatch is created here and passed to every OtherFolderCall, so all views
                // share the same instance.
                var perfWatch = new System.Diagnostics.Stopwatch();
                foreach (object aTempView in tempViews)
                {
                    Domino.NotesView view = null;
                    try
                    {
                        view = aTempView as Domino.NotesView;
                        bFolderStatus = view.IsFolder;
                        
                        // ($All) starts with "($", so the folder branch below would skip it; it is
                        // reached only through this check when p_allDoc is true.
                        if (p_allDoc  && view.Name == "($All)")
                        {
                            OtherFolderCall(attachmentPath, p_arrExcludedFolders, ref FolderPath, ref parentId, ref arrFolderPath, ref currentFoldName, ref f_bIsFolderCreated, perfWatch, view);
                            
                        }
                        
                        // These two contact views are converted by name, whether or not they are
                        // folders.
                        if (view.Name == "(Recent Contacts)" || view.Name == "My Contacts")
                        {
                            OtherFolderCall(attachmentPath, p_arrExcludedFolders, ref FolderPath, ref parentId, ref arrFolderPath, ref currentFoldName, ref f_bIsFolderCreated, perfWatch, view);
                        }

                        if (view != null && bFolderStatus)
                        {
                            
                            bool bIsAdd = false;
                            m_objLogFile.Debug("View Name -> " + view.Name.ToString());
                            // The setting is read again for each folder. It is a comma-separated
                            // list compared case-insensitively, and entries are not trimmed, so a
                            // space after a comma becomes part of the name.
                            string sOtherFolder = System.Configuration.ConfigurationManager.AppSettings["OtherFolder"];
                            if (sOtherFolder != "" && sOtherFolder != null)
                            {
                                string[] arrOtherFolders = sOtherFolder.Split(new Char[] { ',' });
                                for (int iCount = 0; iCount < arrOtherFolders.Length; iCount++)
                                    if (arrOtherFolders[iCount].ToLower() == view.Name.ToLower())
                                    {
                                        bIsAdd = true;
                                        break;
                                    }
                            }
                            // A folder is converted here only when its name does not start with
                            // "($" and is not listed in OtherFolder; the ($All) and contact checks
                            // above are separate from this test.
                            if (!view.Name.StartsWith("($") && !bIsAdd)
                            {
                                OtherFolderCall(attachmentPath, p_arrExcludedFolders, ref FolderPath, ref parentId, ref arrFolderPath, ref currentFoldName, ref f_bIsFolderCreated, perfWatch, view);
                            }
                            // _FolderDoc may still hold the first document set by OtherFolderCall,
                            // and it is released once that call has returned.
                            if (_FolderDoc != null)
                            { System.Runtime.InteropServices.Marshal.ReleaseComObject(_FolderDoc); }
                            _FolderDoc = null;
                          
                            // ReleaseComObject is called through both view and aTempView, which
                            // refer to the same object, so its wrapper's reference count drops
                            // twice. GC.Collect follows, and all of this runs only for views that
                            // are folders.
                            if (view != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(view);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(aTempView);
                            }
                            view = null;
                            GC.Collect();
                          

                        }

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                        m_objLogFile.Error("[For Loop]" + ex.Message);
                        m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                m_objLogFile.Error("NsfToPstConversion -> getOtherFolderTable() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Prepares one view for conversion: its name becomes the folder path and
        /// m_strNsfFolderPath, and backslashes give the depth and leaf name. For example,
        /// "Projects\Clients\Open" gives parentId 2 and currentFoldName "Open", while "Projects"
        /// gives parentId 0 and the whole name. If the leaf is not in p_arrExcludedFolders and
        /// checkChildOfExcludeFolder returns false, the folder is created, and OtherFolderExec
        /// converts its documents if it has any. Results go back to the caller through the ref
        /// parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OtherFolderCall(string attachmentPath, System.Collections.ArrayList p_arrExcludedFolders, ref string FolderPath, ref int parentId, ref string[] arrFolderPath, ref string currentFoldName, ref bool f_bIsFolderCreated, System.Diagnostics.Stopwatch perfWatch, Domino.NotesView view)
        {
            try
            {
                FolderPath = view.Name;
                m_strNsfFolderPath = FolderPath;
                string pattern = "\\";
                // Reset so the caller sees true only when this call creates the folder.
                f_bIsFolderCreated = false;
                if (FolderPath.Contains("\\"))
                {
                    try
                    {
                        int parentCount = 0;
                        // Counts backslashes to get the depth that createMailTypeFolders receives
                        // as parentId.
                        for (int iCounter = 0; iCounter < FolderPath.Length; iCounter++)
                        {
                            if (pattern.Equals(FolderPath[iCounter].ToString()))
                                parentCount++;
                        }
                        parentId = parentCount;

                        arrFolderPath = FolderPath.Split(new Char[] { '\\' });
                        currentFoldName = arrFolderPath[arrFolderPath.Length - 1];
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
                    parentId = 0;
                    currentFoldName = FolderPath;

                }

                // currentFoldName is upper-cased before the lookup and ArrayList.Contains compares
                // exactly, so the exclusion list matches only entries stored in upper case.
                if (!p_arrExcludedFolders.Contains(currentFoldName.ToUpper()))
                {
                    bool bChild = checkChildOfExcludeFolder(FolderPath, p_arrExcludedFolders);

                    if (!bChild)
                    {
                        // The folder is created even when the view has no documents; in that case
                        // the method returns here with f_bIsFolderCreated already true.
                        _FolderDoc = view.GetFirstDocument();
                        createMailTypeFolders(parentId, currentFoldName, FolderPath);
                        f_bIsFolderCreated = true;
                        if (_FolderDoc == null)
                        {
                            return;
                        }
                        // _FolderDoc stays set for OtherFolderExec; getOtherFolderTable releases
                        // it afterwards in its folder branch.
                        OtherFolderExec(attachmentPath, FolderPath, parentId, currentFoldName, perfWatch, view);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("----------------" + m_strNSFName + "-----------------------");
                m_objLogFile.Error("NsfToPstConversion -> Otherfoldercall() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }
    }
}
