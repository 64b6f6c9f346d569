namespace PrinoVex.MailMigration
{
    using System;
    using System.Collections.Generic;
    using Domino;
    using System.IO;
    using System.Runtime.CompilerServices;
    
    internal partial class BulkNSFClass
    {
        /// <summary>
        /// Walks the view from docTodoDoc, which the caller supplies as the first document to
        /// process, and converts each document in turn. After each conversion the next document is
        /// fetched from the view relative to the current one, and the loop ends when
        /// GetNextDocument returns null. Because addToDoTableData catches its own errors, an
        /// exception reaching the catch here comes from fetching the next document. That exception
        /// ends the walk early, so later documents in the view are not converted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void insertTodoData(NotesView toDoView, NotesDocument docTodoDoc, string attachmentPath)
        {
            try
            {
                int i = 0;
                // A null starting document means no rows are added and no view call is made.
                while (docTodoDoc != null)
                {
                    // The document is passed by reference, but the shown callee never reassigns
                    // it, so the next lookup still starts from the same document.
                    addToDoTableData(toDoView, ref docTodoDoc, attachmentPath);
                    i++;
                    if (toDoView == null) 
                        docTodoDoc = toDoView.GetNextDocument(docTodoDoc);
                    else
                        docTodoDoc = toDoView.GetNextDocument(docTodoDoc);
                }
            }
            catch (Exception ex)
            {
                // The stack trace and message are joined with no separator, so the two run
                // together in the log line.
                m_objLogFile.Error("NSFClass class : insertTodoData :  On " + ex.StackTrace + ex.Message);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addToDoTableData(NotesView toDoView, ref NotesDocument docTodoDoc, string attachmentPath)
        {
            try
            {
                // With a null view or document the method does nothing, so no row and no blank row
                // are produced.
                if (toDoView != null && docTodoDoc != null)
                {
                    // The comparison is exact and case-sensitive. Documents with any other form,
                    // or with a non-matching case, are skipped silently and add no row of any
                    // kind.
                    if (((object[])docTodoDoc.GetItemValue("Form"))[0].ToString() == "Task")
                    {
                        // Local variable decleration
                        string folderName = "ToDo";
                        
                        // Body_Type and Body stay null when the document has no Body item.
                        // Otherwise Body_Type is the item's type rendered with ToString, and Body
                        // is the item's text form.
                        NotesItem openedBodyItem = (NotesItem)docTodoDoc.GetFirstItem("Body");
                        string Body_Type = openedBodyItem != null ? openedBodyItem.type.ToString() : null;
                        string Body = openedBodyItem != null ? openedBodyItem.Text : null;
                        // AccessGroups takes its value from the "Alarms" item and Actor from
                        // "AltChair", so the local names do not match the items they hold.
                        string AccessGroups = ((object[])docTodoDoc.GetItemValue("Alarms"))[0] as string;
                        string Actor = ((object[])docTodoDoc.GetItemValue("AltChair"))[0] as string;
                        string ApptUNID = ((object[])docTodoDoc.GetItemValue("ApptUNID"))[0] as string;
                        string BlindCopyTo = ((object[])docTodoDoc.GetItemValue("BlindCopyTo"))[0] as string;
                        // Builds a comma-joined list from every non-empty string value of the
                        // Categories item. For example, the values "Work", "" and "Home" first
                        // give "Work,Home," and then "Work,Home" after the trailing comma is cut.
                        // An item with no values gives "".
                        string Categories = null;
                        // This is the only place in the method where the length of a value array
                        // is checked before element 0 is read.
                        if (((object[])docTodoDoc.GetItemValue("Categories")).Length > 0)
                        {
                            var categories_1 = ((object[])docTodoDoc.GetItemValue("Categories"))[0] as string;
                            string cat = null;
                            // The first value decides the path. If it is a string, all values are
                            // scanned; otherwise the else branch below runs.
                            if (categories_1 != null)
                            {
                                // The item is read again on every pass and for the bound, so a
                                // five-value item makes about a dozen GetItemValue calls.
                                for (int categories_i = 0; categories_i < ((object[])docTodoDoc.GetItemValue("Categories")).Length; categories_i++)
                                {
                                    cat = ((object[])docTodoDoc.GetItemValue("Categories"))[categories_i] as string;
                                    // Non-string and empty entries are skipped, so they add no
                                    // empty slots between commas.
                                    if (cat != null && cat != "")
                                    {
                                        Categories += cat + ",";
                                    }
                                }
                                // Categories is still null here when every value was empty, so the
                                // check avoids calling Remove on null. Remove cuts only the single
                                // trailing comma left by the loop.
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
                                // This branch is reached only when the first value is not a
                                // string, and the same cast gives null again. Categories therefore
                                // stays null, and the row carries null instead of "".
                                Categories = ((object[])docTodoDoc.GetItemValue("Categories"))[0] as string; ;
                            }
                        }
                        else
                        {
                            // An item with no values is stored as "", not null.
                            Categories = "";
                        }
                        
                        string Chair = ((object[])docTodoDoc.GetItemValue("Chair"))[0] as string; 
                        string ClientSupportsAltName = ((object[])docTodoDoc.GetItemValue("ClientSupportsAltName"))[0] as string;
                        string CopyTo = ((object[])docTodoDoc.GetItemValue("CopyTo"))[0] as string;
                        string DefaultMailSaveOptions = ((object[])docTodoDoc.GetItemValue("DefaultMailSaveOptions"))[0] as string;
                        string dispDuplicateEntry = ((object[])docTodoDoc.GetItemValue("dispDuplicateEntry"))[0] as string;
                        string dispReadRepeatDateList = ((object[])docTodoDoc.GetItemValue("dispReadRepeatDateList"))[0] as string;
                        string dispRepeatAdjust = ((object[])docTodoDoc.GetItemValue("dispRepeatAdjust"))[0] as string;
                        string dispRepeatDateList = ((object[])docTodoDoc.GetItemValue("dispRepeatDateList"))[0] as string;
                        string dispRepeatText = ((object[])docTodoDoc.GetItemValue("dispRepeatText"))[0] as string;
                        string DspAlarmDays = ((object[])docTodoDoc.GetItemValue("dspAlarmDays"))[0] as string;
                        string dspGroupOwnership = ((object[])docTodoDoc.GetItemValue("dspGroupOwnership"))[0] as string;
                        string dspGroupOwnership_1 = ((object[])docTodoDoc.GetItemValue("dspGroupOwnership_1"))[0] as string;
                        string DspHistory = ((object[])docTodoDoc.GetItemValue("DspHistory"))[0] as string;
                        string dspOptions = ((object[])docTodoDoc.GetItemValue("dspOptions"))[0] as string;
                        // DueDate1, DueDate_1, StartDate1 and StartDate_1 are read as strings. If
                        // these items hold dates, the "as string" cast gives null for them, unlike
                        // the DateTime reads of DueDate and StartDate further down.
                        string DueDate1 = ((object[])docTodoDoc.GetItemValue("DueDate1"))[0] as string;
                        string DueDate_1 = ((object[])docTodoDoc.GetItemValue("DueDate_1"))[0] as string;
                        string Encrypt = ((object[])docTodoDoc.GetItemValue("Encrypt"))[0] as string;
                        string EnterBlindCopyTo = ((object[])docTodoDoc.GetItemValue("EnterBlindCopyTo"))[0] as string;
                        string EnterCopyTo = ((object[])docTodoDoc.GetItemValue("EnterCopyTo"))[0] as string;
                        string EnterSendTo = ((object[])docTodoDoc.GetItemValue("EnterSendTo"))[0] as string;
                        string ExcludeFromView = ((object[])docTodoDoc.GetItemValue("ExcludeFromView"))[0] as string;
                        string Form = ((object[])docTodoDoc.GetItemValue("Form"))[0] as string;
                        string From = ((object[])docTodoDoc.GetItemValue("From"))[0] as string;
                        string Importance = ((object[])docTodoDoc.GetItemValue("Importance"))[0] as string;
                        string Importance_1 = ((object[])docTodoDoc.GetItemValue("Importance_1"))[0] as string;
                        string InetBlindCopyTo = ((object[])docTodoDoc.GetItemValue("InetBlindCopyTo"))[0] as string;
                        string InetCopyTo = ((object[])docTodoDoc.GetItemValue("InetCopyTo"))[0] as string;
                        string InetSendTo = ((object[])docTodoDoc.GetItemValue("InetSendTo"))[0] as string;
                        string LanguagePreference = ((object[])docTodoDoc.GetItemValue("LanguagePreference"))[0] as string;
                        string MailOptions = ((object[])docTodoDoc.GetItemValue("MailOptions"))[0] as string;
                        string NamePreference = ((object[])docTodoDoc.GetItemValue("NamePreference"))[0] as string;
                        string SendTo = ((object[])docTodoDoc.GetItemValue("SendTo"))[0] as string;
                        string Sign = ((object[])docTodoDoc.GetItemValue("Sign"))[0] as string;
                        string SMTPKeepNotesItems = ((object[])docTodoDoc.GetItemValue("SMTPKeepNotesItems"))[0] as string;
                        string StartDate1 = ((object[])docTodoDoc.GetItemValue("StartDate1"))[0] as string;
                        string StartDate_1 = ((object[])docTodoDoc.GetItemValue("StartDate_1"))[0] as string;
                        string Subject = ((object[])docTodoDoc.GetItemValue("Subject"))[0] as string;
                        string TaskType = ((object[])docTodoDoc.GetItemValue("TaskType"))[0] as string;
                        string TmpActors = ((object[])docTodoDoc.GetItemValue("tmpActors"))[0] as string;
                        string TmpAppliesTo = ((object[])docTodoDoc.GetItemValue("tmpAppliesTo"))[0] as string;
                        string TmpAppliesTo_1 = ((object[])docTodoDoc.GetItemValue("tmpAppliesTo_1"))[0] as string;
                        string TmpDelegee = ((object[])docTodoDoc.GetItemValue("tmpDelegee"))[0] as string;
                        string TmpDelegee_1 = ((object[])docTodoDoc.GetItemValue("tmpDelegee_1"))[0] as string;
                        string TmpDspState = ((object[])docTodoDoc.GetItemValue("tmpDspState"))[0] as string;
                        string TmpFYI = ((object[])docTodoDoc.GetItemValue("tmpFYI"))[0] as string;
                        string TmpInviteeName = ((object[])docTodoDoc.GetItemValue("tmpInviteeName"))[0] as string;
                        string TmpMoreText = ((object[])docTodoDoc.GetItemValue("tmpMoreText"))[0] as string;
                        string TmpNoActionBar = ((object[])docTodoDoc.GetItemValue("tmpNoActionBar"))[0] as string;
                        string TmpOEMClient = ((object[])docTodoDoc.GetItemValue("tmpOEMClient"))[0] as string;
                        string TmpOptional = ((object[])docTodoDoc.GetItemValue("tmpOptional"))[0] as string;
                        string TmpOwner = ((object[])docTodoDoc.GetItemValue("tmpOwner"))[0] as string;
                        string TmpOwnerHW = ((object[])docTodoDoc.GetItemValue("tmpOwnerHW"))[0] as string;
                        string TmpReadCategories = ((object[])docTodoDoc.GetItemValue("tmpReadCategories"))[0] as string;
                        string TmpReadFYIAttendees = ((object[])docTodoDoc.GetItemValue("tmpReadFYIAttendees"))[0] as string;
                        string TmpReadOptionalAttendees = ((object[])docTodoDoc.GetItemValue("tmpReadOptionalAttendees"))[0] as string;
                        string TmpReadRequiredAttendees = ((object[])docTodoDoc.GetItemValue("tmpReadRequiredAttendees"))[0] as string;
                        string TmpRepeatAdjust = ((object[])docTodoDoc.GetItemValue("tmpRepeatAdjust"))[0] as string;
                        string TmpRepeatDates = ((object[])docTodoDoc.GetItemValue("tmpRepeatDates"))[0] as string;
                        string TmpRepeatExceptions = ((object[])docTodoDoc.GetItemValue("tmpRepeatExceptions"))[0] as string;
                        string TmpRepeatHow = ((object[])docTodoDoc.GetItemValue("tmpRepeatHow"))[0] as string;
                        string TmpRepeatInterval = ((object[])docTodoDoc.GetItemValue("tmpRepeatInterval"))[0] as string;
                        string TmpRepeatStart = ((object[])docTodoDoc.GetItemValue("tmpRepeatStart"))[0] as string;
                        string TmpRepeatsText = ((object[])docTodoDoc.GetItemValue("tmpRepeatsText"))[0] as string;
                        string TmpRepeatsText_1 = ((object[])docTodoDoc.GetItemValue("tmpRepeatsText_1"))[0] as string;
                        string TmpRepeatUnit = ((object[])docTodoDoc.GetItemValue("tmpRepeatUnit"))[0] as string;
                        string TmpRepeatUntil = ((object[])docTodoDoc.GetItemValue("tmpRepeatUntil"))[0] as string;
                        string TmpRepeatWeekends = ((object[])docTodoDoc.GetItemValue("tmpRepeatWeekends"))[0] as string;
                        string TmpRepeatRequired = ((object[])docTodoDoc.GetItemValue("tmpRepeatRequired"))[0] as string;
                        string TmpRequired = ((object[])docTodoDoc.GetItemValue("tmpRequired"))[0] as string;
                        string TmpReschedRepeatDatesList = ((object[])docTodoDoc.GetItemValue("tmpReschedRepeatDatesList"))[0] as string;
                        string TmpRescheduleWhich_Items = ((object[])docTodoDoc.GetItemValue("tmpRescheduleWhich_Items"))[0] as string;
                        string TmpRID = ((object[])docTodoDoc.GetItemValue("tmpRID"))[0] as string;
                        string TmpRIMDMP = ((object[])docTodoDoc.GetItemValue("tmpRIMDMP"))[0] as string;
                        string TmpRIW = ((object[])docTodoDoc.GetItemValue("tmpRIW"))[0] as string;
                        string TmpRIY = ((object[])docTodoDoc.GetItemValue("tmpRIY"))[0] as string;
                        string TmpRW = ((object[])docTodoDoc.GetItemValue("tmpRW"))[0] as string;
                        string TmpSubEncrypt = ((object[])docTodoDoc.GetItemValue("tmpSubEncrypt"))[0] as string;
                        string TmpSubSign = ((object[])docTodoDoc.GetItemValue("tmpSubSign"))[0] as string;
                        string TmpTopicRead = ((object[])docTodoDoc.GetItemValue("tmpTopicRead"))[0] as string;
                        string TmpTopicRead_1 = ((object[])docTodoDoc.GetItemValue("tmpTopicRead_1"))[0] as string;
                        string TmpuRW = ((object[])docTodoDoc.GetItemValue("tmpRW"))[0] as string;
                        string WebDateTimeInit = ((object[])docTodoDoc.GetItemValue("WebDateTimeInit"))[0] as string;
                        string UpdateSeq = ((object[])docTodoDoc.GetItemValue("UpdateSeq"))[0] as string;
                        // The numeric items fall back to 0 when the first value is not a double.
                        // For example, a _ViewIcon stored as the text "5" is recorded as 0, not 5.
                        double ViewIcon = ((object[])docTodoDoc.GetItemValue("_ViewIcon"))[0] as double? ?? 0;
                        double DueState = ((object[])docTodoDoc.GetItemValue("DueState"))[0] as double? ?? 0;
                        double SequenceNum = ((object[])docTodoDoc.GetItemValue("SequenceNum"))[0] as double? ?? 0;
                        
                        // Each date item follows the same pattern. The local starts at
                        // DateTime.MinValue and stays there for a DBNull value or a value whose
                        // text form is empty. Any other value is cast straight to DateTime, so a
                        // non-empty value that is not a DateTime throws InvalidCastException. That
                        // exception sends the whole document to the catch, and no row is added.
                        // The two inner fallback branches both give DateTime.MinValue, the same as
                        // the starting value.
                        DateTime DueDateTime = DateTime.MinValue;
                        if (!((object[])docTodoDoc.GetItemValue("DueDateTime"))[0].Equals(DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("DueDateTime"))[0].ToString()))
                            {
                                DueDateTime = (DateTime)((object[])docTodoDoc.GetItemValue("DueDateTime"))[0];
                            }
                            else if (((object[])docTodoDoc.GetItemValue("DueDateTime"))[0].ToString() == null)
                            {
                                DueDateTime = DateTime.MinValue;
                            }
                            else
                            {
                                DueDateTime = DateTime.MinValue;
                            }
                        }
                        
                        // DueDate uses the same pattern as DueDateTime, so an empty due date
                        // reaches the row as DateTime.MinValue rather than null.
                        DateTime DueDate = DateTime.MinValue;
                        if (!((object[])docTodoDoc.GetItemValue("DueDate"))[0].Equals(DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("DueDate"))[0].ToString()))
                            {
                                DueDate = (DateTime)((object[])docTodoDoc.GetItemValue("DueDate"))[0];
                            }
                            else if (((object[])docTodoDoc.GetItemValue("DueDate"))[0].ToString() == null)
                            {
                                DueDate = DateTime.MinValue;
                            }
                            else
                            {
                                DueDate = DateTime.MinValue;
                            }
                            
                        }
                        
                        // AppendEndTime uses the same read-and-cast pattern, with the same
                        // MinValue fallback.
                        DateTime AppendEndTime = DateTime.MinValue;
                        if (!((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0].Equals(DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0].ToString()))
                            {
                                AppendEndTime = (DateTime)((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0];
                            }
                            else if (((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0].ToString() == null)
                            {
                                AppendEndTime = DateTime.MinValue;
                            }
                            else
                            {
                                AppendEndTime = DateTime.MinValue;
                            }
                        }
                        
                        // EndDate uses the same read-and-cast pattern as the dates above.
                        DateTime EndDate = DateTime.MinValue;
                        if (!((object[])docTodoDoc.GetItemValue("EndDate"))[0].Equals(DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("EndDate"))[0].ToString()))
                            {
                                EndDate = (DateTime)((object[])docTodoDoc.GetItemValue("EndDate"))[0];
                            }
                            else if (((object[])docTodoDoc.GetItemValue("EndDate"))[0].ToString() == null)
                            {
                                EndDate = DateTime.MinValue;
                            }
                            else
                            {
                                EndDate = DateTime.MinValue;
                            }
                        }
                        // AppendStartTime uses the same read-and-cast pattern as the dates above.
                        DateTime AppendStartTime = DateTime.MinValue;
                        if (!((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0].Equals(DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0].ToString()))
                            {
                                AppendStartTime = (DateTime)((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0];
                            }
                            else if (((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0].ToString() == null)
                            {
                                AppendStartTime = DateTime.MinValue;
                            }
                            else
                            {
                                AppendStartTime = DateTime.MinValue;
                            }
                        }
                        // STARTDATETIME uses the same read-and-cast pattern; it is a separate item
                        // from StartDate below.
                        DateTime STARTDATETIME = DateTime.MinValue;
                        if (!((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0].Equals(DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0].ToString()))
                            {
                                STARTDATETIME = (DateTime)((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0];
                            }
                            else if (((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0].ToString() == null)
                            {
                                STARTDATETIME = DateTime.MinValue;
                            }
                            else
                            {
                                STARTDATETIME = DateTime.MinValue;
                            }
                        }
                        
                        // StartDate is the only date the export filter looks at. A task whose
                        // StartDate is empty keeps DateTime.MinValue, so it falls before any
                        // filter range and gets the blank-row path when filtering is on.
                        DateTime StartDate = DateTime.MinValue;
                        if (!((object[])docTodoDoc.GetItemValue("StartDate"))[0].Equals(DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("StartDate"))[0].ToString()))
                            {
                                StartDate = (DateTime)((object[])docTodoDoc.GetItemValue("StartDate"))[0];
                            }
                            else if (((object[])docTodoDoc.GetItemValue("StartDate"))[0].ToString() == null)
                            {
                                StartDate = DateTime.MinValue;
                            }
                            else
                            {
                                StartDate = DateTime.MinValue;
                            }
                       }
                        
                        // Attachments are collected before the filter check. getAttachment
                        // therefore runs, and can throw, even for tasks that the filter then
                        // replaces with a blank row.
                        string attachments = getAttachment(docTodoDoc, folderName, attachmentPath);
                        
                        // To apply datefilter
                        if (m_ExportFilter.ToDoDateFilter == true)
                        {
                            // Both bounds are inclusive, and only the Date parts are compared. A
                            // task starting late in the evening of the To day still passes,
                            // because its time of day is dropped. Likewise, a From value with a
                            // time still admits tasks from earlier that same day.
                            if ((StartDate.Date >= (m_ExportFilter.ToDo_CreatedOn_From.Date)) && (StartDate.Date <= (m_ExportFilter.ToDo_CreatedOn_To.Date)))
                            {
                                ToDoTable.Rows.Add(0, folderName, folderName, AccessGroups, Actor, AppendEndTime, AppendStartTime, ApptUNID, BlindCopyTo, Body, Body_Type,Categories,Chair,ClientSupportsAltName,
                                                   CopyTo,DefaultMailSaveOptions,dispDuplicateEntry,dispReadRepeatDateList,dispRepeatAdjust,dispRepeatDateList,dispRepeatText, DspAlarmDays,
                                                    dspGroupOwnership,dspGroupOwnership_1,DspHistory,dspOptions,DueDate, DueDate1, DueDateTime, Encrypt,EndDate, EnterBlindCopyTo, EnterCopyTo,
                                                    EnterSendTo,ExcludeFromView,Form,From,Importance,Importance_1,InetBlindCopyTo,InetCopyTo,InetSendTo,LanguagePreference, MailOptions, NamePreference,
                                                    SendTo,SequenceNum,Sign,SMTPKeepNotesItems,StartDate,StartDate1,STARTDATETIME, Subject,TaskType,TmpActors,TmpAppliesTo,TmpAppliesTo_1,TmpDelegee,TmpDelegee_1,
                                                    TmpDspState,TmpFYI,TmpInviteeName,TmpMoreText,TmpNoActionBar,TmpOEMClient,TmpOptional,TmpOwner,TmpOwnerHW,TmpReadCategories ,TmpReadFYIAttendees,TmpReadOptionalAttendees,
                                                    TmpReadRequiredAttendees,TmpRepeatAdjust,TmpRepeatDates,TmpRepeatExceptions,TmpRepeatHow,TmpRepeatInterval,TmpRepeatStart,TmpRepeatsText,TmpRepeatsText_1,
                                                    TmpRepeatUnit,TmpRepeatUntil,TmpRepeatWeekends,TmpRepeatRequired,TmpRequired,TmpReschedRepeatDatesList,TmpRescheduleWhich_Items,TmpRID, TmpRIMDMP,TmpRIW,TmpRIY,TmpRW,TmpSubEncrypt,TmpSubSign,
                                                    TmpTopicRead,TmpTopicRead_1, TmpuRW,UpdateSeq, WebDateTimeInit,ViewIcon,"False",attachments);
                            }
                            else
                            {
                                // A task outside the date range is not dropped. AddBlankToDoTable
                                // is called with the folder name in place of the filled row.
                                AddBlankToDoTable(folderName);
                            }
                        }
                        else
                        {
                            // With filtering off, every Task document gets this row. It must stay
                            // identical to the filtered Rows.Add call above whenever a column is
                            // added, removed or reordered.
                            ToDoTable.Rows.Add(0, folderName, folderName, AccessGroups, Actor, AppendEndTime, AppendStartTime, ApptUNID, BlindCopyTo, Body, Body_Type,Categories,Chair,ClientSupportsAltName,
                                                   CopyTo,DefaultMailSaveOptions,dispDuplicateEntry,dispReadRepeatDateList,dispRepeatAdjust,dispRepeatDateList,dispRepeatText, DspAlarmDays,
                                                    dspGroupOwnership,dspGroupOwnership_1,DspHistory,dspOptions,DueDate, DueDate1, DueDateTime, Encrypt,EndDate, EnterBlindCopyTo, EnterCopyTo,
                                                    EnterSendTo,ExcludeFromView,Form,From,Importance,Importance_1,InetBlindCopyTo,InetCopyTo,InetSendTo,LanguagePreference, MailOptions, NamePreference,
                                                    SendTo,SequenceNum,Sign,SMTPKeepNotesItems,StartDate,StartDate1,STARTDATETIME, Subject,TaskType,TmpActors,TmpAppliesTo,TmpAppliesTo_1,TmpDelegee,TmpDelegee_1,
                                                    TmpDspState,TmpFYI,TmpInviteeName,TmpMoreText,TmpNoActionBar,TmpOEMClient,TmpOptional,TmpOwner,TmpOwnerHW,TmpReadCategories ,TmpReadFYIAttendees,TmpReadOptionalAttendees,
                                                    TmpReadRequiredAttendees,TmpRepeatAdjust,TmpRepeatDates,TmpRepeatExceptions,TmpRepeatHow,TmpRepeatInterval,TmpRepeatStart,TmpRepeatsText,TmpRepeatsText_1,
                                                    TmpRepeatUnit,TmpRepeatUntil,TmpRepeatWeekends,TmpRepeatRequired,TmpRequired,TmpReschedRepeatDatesList,TmpRescheduleWhich_Items,TmpRID, TmpRIMDMP,TmpRIW,TmpRIY,TmpRW,TmpSubEncrypt,TmpSubSign,
                                                    TmpTopicRead,TmpTopicRead_1, TmpuRW,UpdateSeq, WebDateTimeInit,ViewIcon, "False",attachments);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged and skips only this one document.
                m_objLogFile.Error("NSFClass class : addToDoTableData :  On " + ex.StackTrace + ex.Message);
            }
        }
        /// <summary>
        /// Opens the NSF at nsfPath in a fresh Notes session unlocked with nsfPassword. It then
        /// goes through the ($Inbox) view and then the ($Sent) view, and for each document that
        /// reports IsEncrypted it removes the seal and encryption items and saves the document. All
        /// the working objects live in class fields, not locals. If either view is missing, the
        /// method returns early and leaves the fields it has set in place. On full success it
        /// clears the session, the views and the document fields, but not _EncryptionDatabase. A
        /// missing ($Inbox) view also means the ($Sent) view is never processed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveEncryption(string nsfPath,string nsfPassword)
        {
            // Errors both show a modal message box and write to the log, so the method does not
            // return until the user dismisses the box.
            try
            {
                
                // A new session is created on every call, replacing any session left in the field
                // by an earlier call.
                _EncryptionNotesSession = new Domino.NotesSessionClass();
                // The password is passed straight to Initialize. A wrong password throws, and that
                // exception is handled by the message-box path below.
                _EncryptionNotesSession.Initialize(nsfPassword);
                // The empty server name opens the file locally. With false as the third argument
                // the database is not created if the path does not exist.
                _EncryptionDatabase = _EncryptionNotesSession.GetDatabase("", nsfPath, false);
                _EInboxView = _EncryptionDatabase.GetView("($Inbox)");
                
                // Returning here skips the ($Sent) view entirely and leaves the session and
                // database fields set.
                if (_EInboxView == null)
                {
                    return;
                }
                _EDocInbox = _EInboxView.GetFirstDocument();
                
                while (_EDocInbox != null)
                {
                    // Only documents reporting encryption are changed and saved. Unencrypted
                    // documents are left untouched, so re-running the method only changes
                    // documents that still report encryption.
                    if (_EDocInbox.IsEncrypted)
                    {
                        // The four items are removed together, so the saved document carries none
                        // of its seal or encryption data.
                        _EDocInbox.RemoveItem("$Seal");
                        _EDocInbox.RemoveItem("$SealData");
                        _EDocInbox.RemoveItem("SecretEncryptionKeys");
                        _EDocInbox.RemoveItem("Encrypt");
                        // The arguments are force true, no response document, and do not mark as
                        // read. The save therefore goes ahead even if the document was changed
                        // elsewhere since it was opened.
                        _EDocInbox.Save(true, false, false);
                    }
                    // The next document is fetched relative to the one just saved, so the inbox
                    // walk continues in view order.
                    _EDocInbox = _EInboxView.GetNextDocument(_EDocInbox);
                }
                // The ($Sent) view is processed only after the whole inbox walk has finished
                // without an exception.
                _ESentView = _EncryptionDatabase.GetView("($Sent)");
                if (_ESentView == null)
                {
                    return;
                }
                _EDocSent = _ESentView.GetFirstDocument();
                // This loop repeats the inbox steps for the sent view: check encryption, remove
                // the same four items, save with the same options, then move on.
                while (_EDocSent != null)
                {
                    if (_EDocSent.IsEncrypted)
                    {
                        _EDocSent.RemoveItem("$Seal");
                        _EDocSent.RemoveItem("$SealData");
                        _EDocSent.RemoveItem("SecretEncryptionKeys");
                        _EDocSent.RemoveItem("Encrypt");
                        _EDocSent.Save(true, false, false);
                    }
                    _EDocSent = _ESentView.GetNextDocument(_EDocSent);
                }
                // These fields are reset only on the success path. After an exception or an early
                // return they keep whatever objects they held.
                _EncryptionNotesSession = null;
                _EDocSent = null;
                _ESentView = null;
                _EDocInbox = null;
                 _EInboxView = null;
            }
            catch (Exception ex)
            {
                // The message box shows only the stack trace, without the exception message.
                System.Windows.Forms.MessageBox.Show("NSF Class: RemoveEncryption()  :" + ex.StackTrace.ToString());
                // Unlike the message box, the log entry adds the NSF path, so a failure can be
                // traced to the file being processed.
                m_objLogFile.Error(" NSF Class: RemoveEncryption()  :" + ex.StackTrace.ToString() + "File " + nsfPath);
            }
        }

        
    }
}
