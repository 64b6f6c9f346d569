using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Redemption;

using log4net;
using log4net.Appender;
using log4net.Layout;
using System.Diagnostics;
using System.Data;
using System.Data.OleDb;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        #region Todo
        /// <summary>
        /// Converts one Notes document only when its Form is Task; other documents produce nothing
        /// but are still released. The attribute stops the JIT from inlining the method, so it
        /// keeps its own frame in the stack trace written by the catch block. attachmentPath is
        /// passed unchanged to getAttachment.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void addToDoTableData(Domino.NotesDocument docTodoDoc, string attachmentPath)
        {
            // One try covers the whole conversion. Any failure while reading items, casting dates
            // or creating the task ends work on this document, is logged below, and does not reach
            // the caller.
            try
            {
                // Only documents whose first Form value reads exactly Task go on. The string
                // comparison is case-sensitive, so any other form value adds no row.
                if (((object[])docTodoDoc.GetItemValue("Form"))[0].ToString() == "Task")
                {
                    // This label is used three times: as the category passed to getAttachment and
                    // as the first two category values in the row.
                    String strCategory = "ToDo";

                    string bodyFieldType = null, bodyTextContent = null, Body_Content = null;

                    // GetFirstItem returns null when the document has no Body item, and both the
                    // field type and the text then stay null instead of throwing.
                    Domino.NotesItem objNotesItem = docTodoDoc.GetFirstItem("Body");
                    // The item type is kept as text through ToString, so the row records which
                    // kind of Body item was found next to its text.
                    bodyFieldType = objNotesItem != null ? (objNotesItem.type).ToString() : null;

                    // The Text property gives the item's contents as plain text, and that text is
                    // what goes into the row.
                    bodyTextContent = objNotesItem != null ? objNotesItem.Text : null;

                    string Subject_Body = ((object[])docTodoDoc.GetItemValue("Subject"))[0] as string;

                    // Most items from here on are read the same way. GetItemValue returns an array
                    // and only element 0 is kept. The as string cast yields null for any value
                    // that is not a string, such as a number or a date, so those columns get null
                    // instead of throwing.
                    string Alarms = ((object[])docTodoDoc.GetItemValue("Alarms"))[0] as string;

                    string AltChair = ((object[])docTodoDoc.GetItemValue("AltChair"))[0] as string;

                    string ApptUNID = ((object[])docTodoDoc.GetItemValue("ApptUNID"))[0] as string;

                    string BlindCopyTo = ((object[])docTodoDoc.GetItemValue("BlindCopyTo"))[0] as string;

                    // Categories may hold several values. They are joined into Body_Content, which
                    // goes into the row right after the body field type.
                    if (((object[])docTodoDoc.GetItemValue("Categories")).Length > 0)
                    {
                        // The list is only walked when its first element is a string. A non-string
                        // first element sends control to the else branch below.
                        if (((object[])docTodoDoc.GetItemValue("Categories"))[0] as string != null)
                        {

                            // Each pass reads the Categories item again through GetItemValue and
                            // takes element i.
                            for (int i = 0; i < ((object[])docTodoDoc.GetItemValue("Categories")).Length; i++)
                            {

                                string Body_Single = ((object[])docTodoDoc.GetItemValue("Categories"))[i] as string;

                                // Null and empty entries are skipped entirely, so they leave no
                                // empty slot between commas.
                                if (Body_Single != null && Body_Single != "")
                                {

                                    // Short codes are expanded to full category names. Any other
                                    // value passes through unchanged. Matching is exact and
                                    // case-sensitive, so a lower-case h stays h.
                                    switch (Body_Single)
                                    {
                                        case "H":
                                            {
                                                Body_Single = "Holiday";
                                                break;
                                            }
                                        case "V":
                                            {
                                                Body_Single = "Vacation";
                                                break;
                                            }
                                        case "P":
                                            {
                                                Body_Single = "Projects";
                                                break;
                                            }
                                        case "C":
                                            {
                                                Body_Single = "Clients";
                                                break;
                                            }
                                        case "PC":
                                            {
                                                Body_Single = "Phone Calls";
                                                break;
                                            }
                                        case "T":
                                            {
                                                Body_Single = "Travel";
                                                break;
                                            }
                                            
                                    }

                                    // Every kept entry is followed by a comma. Body_Content starts
                                    // as null, which string concatenation treats as empty.
                                    // Example: H, PC and Budget build Holiday,Phone Calls,Budget,
                                    // and the trailing comma is cut off below to give
                                    // Holiday,Phone Calls,Budget.
                                    Body_Content += Body_Single + ",";                                    
                                }

                            }

                            // Drops the single trailing comma. If every entry was null or empty,
                            // nothing was appended, and the column gets an empty string rather
                            // than null.
                            if (Body_Content != null && Body_Content != "")
                            {
                                Body_Content = Body_Content.Remove(Body_Content.Length - 1);
                            }
                            else
                            {
                                Body_Content = "";
                            }

                        }
                        else
                        {
                            // Reached when the first Categories element is not a string. The same
                            // as string cast then gives null, so Body_Content is null in this
                            // case.
                            Body_Content = ((object[])docTodoDoc.GetItemValue("Categories"))[0] as string;
                        }

                    }
                    else
                    {
                        // An empty Categories array gives an empty string.
                        Body_Content = "";
                    }

                    string Chair = ((object[])docTodoDoc.GetItemValue("Chair"))[0] as string;

                    string ClientSupportsAltName = ((object[])docTodoDoc.GetItemValue("ClientSupportsAltName"))[0] as string;

                    // CopyTo, SendTo, BlindCopyTo, From and the Inet variants each keep only their
                    // first value, so an item holding several names contributes only the first one
                    // to the row.
                    string CopyTo = ((object[])docTodoDoc.GetItemValue("CopyTo"))[0] as string;

                    string DefaultMailSaveOptions = ((object[])docTodoDoc.GetItemValue("DefaultMailSaveOptions"))[0] as string;

                    string dispDuplicateEntry = ((object[])docTodoDoc.GetItemValue("dispDuplicateEntry"))[0] as string;

                    string dispReadRepeatDateList = ((object[])docTodoDoc.GetItemValue("dispReadRepeatDateList"))[0] as string;

                    string dispRepeatAdjust = ((object[])docTodoDoc.GetItemValue("dispRepeatAdjust"))[0] as string;

                    string dispRepeatDateList = ((object[])docTodoDoc.GetItemValue("dispRepeatDateList"))[0] as string;

                    string dispRepeatText = ((object[])docTodoDoc.GetItemValue("dispRepeatText"))[0] as string;

                    string dspAlarmDays = ((object[])docTodoDoc.GetItemValue("dspAlarmDays"))[0] as string;

                    string dspGroupOwnership = ((object[])docTodoDoc.GetItemValue("dspGroupOwnership"))[0] as string;

                    string dspGroupOwnership_1 = ((object[])docTodoDoc.GetItemValue("dspGroupOwnership_1"))[0] as string;

                    string DspHistory = ((object[])docTodoDoc.GetItemValue("DspHistory"))[0] as string;

                    string dspOptions = ((object[])docTodoDoc.GetItemValue("dspOptions"))[0] as string;

                    // DueDate1 and StartDate1 are read as strings. If either item holds a date
                    // value, as string yields null for its column.
                    string DueDate1 = ((object[])docTodoDoc.GetItemValue("DueDate1"))[0] as string;

                    string DueDate_1 = ((object[])docTodoDoc.GetItemValue("DueDate_1"))[0] as string;

                    string Encrypt = ((object[])docTodoDoc.GetItemValue("Encrypt"))[0] as string;

                    string EnterBlindCopyTo = ((object[])docTodoDoc.GetItemValue("EnterBlindCopyTo"))[0] as string;

                    string EnterCopyTo = ((object[])docTodoDoc.GetItemValue("EnterCopyTo"))[0] as string;

                    string EnterSendTo = ((object[])docTodoDoc.GetItemValue("EnterSendTo"))[0] as string;

                    string ExcludeFromView = ((object[])docTodoDoc.GetItemValue("ExcludeFromView"))[0] as string;

                    // Form is read again as a string for its own column. Given the check above, it
                    // holds Task here.
                    string Form_String = ((object[])docTodoDoc.GetItemValue("Form"))[0] as string;

                    string From = ((object[])docTodoDoc.GetItemValue("From"))[0] as string;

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

                    string tmpActors = ((object[])docTodoDoc.GetItemValue("tmpActors"))[0] as string;

                    string tmpAppliesTo = ((object[])docTodoDoc.GetItemValue("tmpAppliesTo"))[0] as string;

                    string tmpAppliesTo_1 = ((object[])docTodoDoc.GetItemValue("tmpAppliesTo_1"))[0] as string;

                    string tmpDelegee = ((object[])docTodoDoc.GetItemValue("tmpDelegee"))[0] as string;

                    string tmpDelegee_1 = ((object[])docTodoDoc.GetItemValue("tmpDelegee_1"))[0] as string;

                    string tmpDspState = ((object[])docTodoDoc.GetItemValue("tmpDspState"))[0] as string;

                    string tmpFYI = ((object[])docTodoDoc.GetItemValue("tmpFYI"))[0] as string;

                    string tmpInviteeName = ((object[])docTodoDoc.GetItemValue("tmpInviteeName"))[0] as string;

                    string tmpMoreText = ((object[])docTodoDoc.GetItemValue("tmpMoreText"))[0] as string;

                    string tmpNoActionBar = ((object[])docTodoDoc.GetItemValue("tmpNoActionBar"))[0] as string;

                    string tmpOEMClient = ((object[])docTodoDoc.GetItemValue("tmpOEMClient"))[0] as string;

                    string tmpOptional = ((object[])docTodoDoc.GetItemValue("tmpOptional"))[0] as string;

                    string tmpOwner = ((object[])docTodoDoc.GetItemValue("tmpOwner"))[0] as string;

                    string tmpOwnerHW = ((object[])docTodoDoc.GetItemValue("tmpOwnerHW"))[0] as string;

                    string tmpReadCategories = ((object[])docTodoDoc.GetItemValue("tmpReadCategories"))[0] as string;

                    string tmpReadFYIAttendees = ((object[])docTodoDoc.GetItemValue("tmpReadFYIAttendees"))[0] as string;

                    string tmpReadOptionalAttendees = ((object[])docTodoDoc.GetItemValue("tmpReadOptionalAttendees"))[0] as string;

                    string tmpReadRequiredAttendees = ((object[])docTodoDoc.GetItemValue("tmpReadRequiredAttendees"))[0] as string;

                    string tmpRepeatAdjust = ((object[])docTodoDoc.GetItemValue("tmpRepeatAdjust"))[0] as string;

                    string tmpRepeatDates = ((object[])docTodoDoc.GetItemValue("tmpRepeatDates"))[0] as string;

                    string tmpRepeatExceptions = ((object[])docTodoDoc.GetItemValue("tmpRepeatExceptions"))[0] as string;

                    string tmpRepeatHow = ((object[])docTodoDoc.GetItemValue("tmpRepeatHow"))[0] as string;

                    string tmpRepeatInterval = ((object[])docTodoDoc.GetItemValue("tmpRepeatInterval"))[0] as string;

                    string tmpRepeatStart = ((object[])docTodoDoc.GetItemValue("tmpRepeatStart"))[0] as string;

                    string tmpRepeatsText = ((object[])docTodoDoc.GetItemValue("tmpRepeatsText"))[0] as string;

                    string tmpRepeatsText_1 = ((object[])docTodoDoc.GetItemValue("tmpRepeatsText_1"))[0] as string;

                    string tmpRepeatUnit = ((object[])docTodoDoc.GetItemValue("tmpRepeatUnit"))[0] as string;

                    string tmpRepeatUntil = ((object[])docTodoDoc.GetItemValue("tmpRepeatUntil"))[0] as string;

                    string tmpRepeatWeekends = ((object[])docTodoDoc.GetItemValue("tmpRepeatWeekends"))[0] as string;

                    string tmpRepeatRequired = ((object[])docTodoDoc.GetItemValue("tmpRepeatRequired"))[0] as string;

                    string tmpRequired = ((object[])docTodoDoc.GetItemValue("tmpRequired"))[0] as string;

                    string tmpReschedRepeatDatesList = ((object[])docTodoDoc.GetItemValue("tmpReschedRepeatDatesList"))[0] as string;

                    string tmpRescheduleWhich_Items = ((object[])docTodoDoc.GetItemValue("tmpRescheduleWhich_Items"))[0] as string;

                    string tmpRID = ((object[])docTodoDoc.GetItemValue("tmpRID"))[0] as string;

                    string tmpRIMDMP = ((object[])docTodoDoc.GetItemValue("tmpRIMDMP"))[0] as string;

                    string tmpRIW = ((object[])docTodoDoc.GetItemValue("tmpRIW"))[0] as string;

                    string tmpRIY = ((object[])docTodoDoc.GetItemValue("tmpRIY"))[0] as string;

                    string tmpRW = ((object[])docTodoDoc.GetItemValue("tmpRW"))[0] as string;

                    string tmpSubEncrypt = ((object[])docTodoDoc.GetItemValue("tmpSubEncrypt"))[0] as string;

                    string tmpSubSign = ((object[])docTodoDoc.GetItemValue("tmpSubSign"))[0] as string;

                    string tmpTopicRead = ((object[])docTodoDoc.GetItemValue("tmpTopicRead"))[0] as string;

                    string tmpTopicRead_1 = ((object[])docTodoDoc.GetItemValue("tmpTopicRead_1"))[0] as string;

                    // Update is read from the tmpRW item, so in the row it carries the same value
                    // as tmpRW.
                    string Update = ((object[])docTodoDoc.GetItemValue("tmpRW"))[0] as string;

                    string WebDateTimeInit_Todo = ((object[])docTodoDoc.GetItemValue("WebDateTimeInit"))[0] as string;

                    string UpdateSeq_Todo = ((object[])docTodoDoc.GetItemValue("UpdateSeq"))[0] as string;

                    double Todo_AddedTime = double.MinValue;

                    double Todo_UpdatedTime = double.MinValue;

                    // The Importance item feeds Importance_Master, while the variable Importance
                    // comes from Importance_1. Both are stored, with Importance_Master first.
                    string Importance_Master = ((object[])docTodoDoc.GetItemValue("Importance"))[0] as string;

                    string Importance = ((object[])docTodoDoc.GetItemValue("Importance_1"))[0] as string;

                    string DisplayStatus = ((object[])docTodoDoc.GetItemValue("DisplayStatus"))[0] as string;


                    // Convert.ToInt32 turns a numeric value into an int and a null into 0. It
                    // rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4. A value it cannot
                    // convert throws and sends the document to the catch block, so no row is
                    // added.
                    int DueState = Convert.ToInt32(((object[])docTodoDoc.GetItemValue("DueState"))[0]);

                    // Each date item below follows one pattern. DateTime.MinValue is both the
                    // default and the no-date marker, a DBNull or empty value keeps that marker,
                    // and any other value is cast straight to DateTime. The cast needs a boxed
                    // DateTime; a value of another type, such as a non-empty string, throws
                    // InvalidCastException, and the whole document is logged and skipped.
                    DateTime DueDateTime_Todo = DateTime.MinValue;
                    // A DBNull first value skips the block and leaves MinValue.
                    if (!(((object[])docTodoDoc.GetItemValue("DueDateTime"))[0]).Equals(DBNull.Value))
                    {
                        // A boxed DateTime never prints as empty, so a real date reaches this
                        // cast.
                        if (!string.IsNullOrEmpty((((object[])docTodoDoc.GetItemValue("DueDateTime"))[0]).ToString()))
                        {
                            DueDateTime_Todo = ((DateTime)(((object[])docTodoDoc.GetItemValue("DueDateTime"))[0]));
                        }
                        else if ((((object[])docTodoDoc.GetItemValue("DueDateTime"))[0]).ToString() == null)
                        {
                            // Both remaining branches assign MinValue, so an empty value ends up
                            // the same as a missing one.
                            DueDateTime_Todo = DateTime.MinValue;
                        }
                        else
                        {
                            DueDateTime_Todo = DateTime.MinValue;
                        }
                    }


                    // DueDate follows the same pattern. It is separate from DueDateTime and from
                    // the DueDate1 string read earlier, and all three go into the row.
                    DateTime DueDate_Todo = DateTime.MinValue;
                    if (!(((object[])docTodoDoc.GetItemValue("DueDate"))[0]).Equals(DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty((((object[])docTodoDoc.GetItemValue("DueDate"))[0]).ToString()))
                        {
                            DueDate_Todo = ((DateTime)(((object[])docTodoDoc.GetItemValue("DueDate"))[0]));
                        }
                        else if ((((object[])docTodoDoc.GetItemValue("DueDate"))[0]).ToString() == null)
                        {
                            DueDate_Todo = DateTime.MinValue;
                        }
                        else
                        {
                            DueDate_Todo = DateTime.MinValue;
                        }
                    }

                    // AppendEndTime and AppendStartTime are read with the same rules. The row
                    // takes AppendEndTime before AppendStartTime.
                    DateTime AppendEndTime_Todo = DateTime.MinValue;
                    if (!(((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0]).Equals(DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty((((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0]).ToString()))
                        {
                            AppendEndTime_Todo = ((DateTime)(((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0]));
                        }
                        else if ((((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0]).ToString() == null)
                        {
                            AppendEndTime_Todo = DateTime.MinValue;
                        }
                        else
                        {
                            AppendEndTime_Todo = DateTime.MinValue;
                        }
                    }

                    // EndDate is read with the same rules and goes into the row after the Encrypt
                    // value.
                    DateTime EndDate_Todo = DateTime.MinValue;
                    if (!(((object[])docTodoDoc.GetItemValue("EndDate"))[0]).Equals(DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty((((object[])docTodoDoc.GetItemValue("EndDate"))[0]).ToString()))
                        {
                            EndDate_Todo = ((DateTime)(((object[])docTodoDoc.GetItemValue("EndDate"))[0]));
                        }
                        else if ((((object[])docTodoDoc.GetItemValue("EndDate"))[0]).ToString() == null)
                        {
                            EndDate_Todo = DateTime.MinValue;
                        }
                        else
                        {
                            EndDate_Todo = DateTime.MinValue;
                        }
                    }

                    DateTime AppendStartTime_Todo = DateTime.MinValue;
                    if (!(((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0]).Equals(DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty((((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0]).ToString()))
                        {
                            AppendStartTime_Todo = ((DateTime)(((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0]));
                        }
                        else if ((((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0]).ToString() == null)
                        {
                            AppendStartTime_Todo = DateTime.MinValue;
                        }
                        else
                        {
                            AppendStartTime_Todo = DateTime.MinValue;
                        }
                    }

                    // STARTDATETIME is read with the same rules. It is stored in the row but is
                    // not used by the export filter.
                    DateTime STARTDATETIME_Todo = DateTime.MinValue;
                    if (!(((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0]).Equals(DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty((((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0]).ToString()))
                        {
                            STARTDATETIME_Todo = ((DateTime)(((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0]));
                        }
                        else if ((((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0]).ToString() == null)
                        {
                            STARTDATETIME_Todo = DateTime.MinValue;
                        }
                        else
                        {
                            STARTDATETIME_Todo = DateTime.MinValue;
                        }
                    }

                    // StartDate is the only date the export filter checks. A task without it keeps
                    // MinValue, and the filter then treats it as dated on the earliest possible
                    // day.
                    DateTime STARTDATE_Todo = DateTime.MinValue;
                    if (!(((object[])docTodoDoc.GetItemValue("StartDate"))[0]).Equals(DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty((((object[])docTodoDoc.GetItemValue("StartDate"))[0]).ToString()))
                        {
                            STARTDATE_Todo = ((DateTime)(((object[])docTodoDoc.GetItemValue("StartDate"))[0]));
                        }
                        else if ((((object[])docTodoDoc.GetItemValue("StartDate"))[0]).ToString() == null)
                        {
                            STARTDATE_Todo = DateTime.MinValue;
                        }
                        else
                        {
                            STARTDATE_Todo = DateTime.MinValue;
                        }
                    }

                    // The completion time goes into the row near the end, between DisplayStatus
                    // and DueState.
                    DateTime COMPLETEDDATETIME_Todo = DateTime.MinValue;
                    if (!(((object[])docTodoDoc.GetItemValue("COMPLETEDDATETIME"))[0]).Equals(DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty((((object[])docTodoDoc.GetItemValue("COMPLETEDDATETIME"))[0]).ToString()))
                        {
                            COMPLETEDDATETIME_Todo = ((DateTime)(((object[])docTodoDoc.GetItemValue("COMPLETEDDATETIME"))[0]));
                        }
                        else if ((((object[])docTodoDoc.GetItemValue("COMPLETEDDATETIME"))[0]).ToString() == null)
                        {
                            COMPLETEDDATETIME_Todo = DateTime.MinValue;
                        }
                        else
                        {
                            COMPLETEDDATETIME_Todo = DateTime.MinValue;
                        }
                    }

                    // Attachments are extracted before the filter runs, so getAttachment is called
                    // for every Task document, including those the date filter later skips. The
                    // name it returns is stored in the row.
                    string strTODOAttachmentName = getAttachment(docTodoDoc, strCategory, attachmentPath);

                     // With the date filter on, only tasks whose StartDate falls in the chosen
                     // range are converted. Both ends are inclusive and only the date part is
                     // compared, so a start at 23:59 on the To day still passes. A task with no
                     // StartDate has MinValue, which lies before any From date later than the
                     // first day of year 1, so it is skipped.
                     if (m_ExportFilter.ToDoDateFilter)
                     {
                         // filter created on
                         if (STARTDATE_Todo.Date >= m_ExportFilter.ToDo_CreatedOn_From.Date && STARTDATE_Todo.Date <= m_ExportFilter.ToDo_CreatedOn_To.Date)
                         {
                             ToDoTable.Rows.Add(0,
                                                 strCategory, strCategory, Alarms, AltChair, AppendEndTime_Todo, AppendStartTime_Todo,
                                                 ApptUNID, BlindCopyTo, bodyTextContent, bodyFieldType, Body_Content, Chair,
                                                 ClientSupportsAltName, CopyTo, DefaultMailSaveOptions, dispDuplicateEntry,
                                                 dispReadRepeatDateList, dispRepeatAdjust, dispRepeatDateList, dispRepeatText,
                                                 dspAlarmDays, dspGroupOwnership, dspGroupOwnership_1, DspHistory,
                                                 dspOptions, DueDate_Todo, DueDate1, DueDateTime_Todo, Encrypt,
                                                 EndDate_Todo, EnterBlindCopyTo, EnterCopyTo, EnterSendTo,
                                                 ExcludeFromView, Form_String, From, Importance_Master,
                                                 Importance, InetBlindCopyTo, InetCopyTo, InetSendTo,
                                                 LanguagePreference, MailOptions, NamePreference, SendTo,
                                                 Todo_UpdatedTime, Sign, SMTPKeepNotesItems, STARTDATE_Todo, StartDate1,
                                                 STARTDATETIME_Todo, Subject, TaskType, tmpActors, tmpAppliesTo, tmpAppliesTo_1,
                                                 tmpDelegee, tmpDelegee_1, tmpDspState, tmpFYI, tmpInviteeName, tmpMoreText,
                                                 tmpNoActionBar, tmpOEMClient, tmpOptional, tmpOwner, tmpOwnerHW, tmpReadCategories,
                                                 tmpReadFYIAttendees, tmpReadOptionalAttendees, tmpReadRequiredAttendees, tmpRepeatAdjust,
                                                 tmpRepeatDates, tmpRepeatExceptions, tmpRepeatHow, tmpRepeatInterval, tmpRepeatStart,
                                                 tmpRepeatsText, tmpRepeatsText_1, tmpRepeatUnit, tmpRepeatUntil, tmpRepeatWeekends,
                                                 tmpRepeatRequired, tmpRequired, tmpReschedRepeatDatesList, tmpRescheduleWhich_Items,
                                                 tmpRID, tmpRIMDMP, tmpRIW, tmpRIY, tmpRW, tmpSubEncrypt, tmpSubSign, tmpTopicRead,
                                                 tmpTopicRead_1, Update, UpdateSeq_Todo, WebDateTimeInit_Todo, Todo_AddedTime,
                                                 "False", strTODOAttachmentName, DisplayStatus, COMPLETEDDATETIME_Todo, DueState);

                             // create an item                        

                             DataRow todoDataRow = ToDoTable.Rows[0];

                             if (todoDataRow != null)
                             {
                                 try
                                 {
                                     // createTaskItem receives the filled row. If it throws, the
                                     // removal still runs, and the exception then reaches the
                                     // outer catch and is logged.
                                     createTaskItem(todoDataRow);
                                 }
                                 finally
                                 {
                                     ToDoTable.Rows.Remove(todoDataRow);
                                 }
                             }

                         }
                     }
                     else
                     {

                         // When the filter is off, the same row is built with the same argument
                         // order as in the filtered branch, without any date check.
                         ToDoTable.Rows.Add(0,
                                                 strCategory, strCategory, Alarms, AltChair, AppendEndTime_Todo, AppendStartTime_Todo,
                                                 ApptUNID, BlindCopyTo, bodyTextContent, bodyFieldType, Body_Content, Chair,
                                                 ClientSupportsAltName, CopyTo, DefaultMailSaveOptions, dispDuplicateEntry,
                                                 dispReadRepeatDateList, dispRepeatAdjust, dispRepeatDateList, dispRepeatText,
                                                 dspAlarmDays, dspGroupOwnership, dspGroupOwnership_1, DspHistory,
                                                 dspOptions, DueDate_Todo, DueDate1, DueDateTime_Todo, Encrypt,
                                                 EndDate_Todo, EnterBlindCopyTo, EnterCopyTo, EnterSendTo,
                                                 ExcludeFromView, Form_String, From, Importance_Master,
                                                 Importance, InetBlindCopyTo, InetCopyTo, InetSendTo,
                                                 LanguagePreference, MailOptions, NamePreference, SendTo,
                                                 Todo_UpdatedTime, Sign, SMTPKeepNotesItems, STARTDATE_Todo, StartDate1,
                                                 STARTDATETIME_Todo, Subject, TaskType, tmpActors, tmpAppliesTo, tmpAppliesTo_1,
                                                 tmpDelegee, tmpDelegee_1, tmpDspState, tmpFYI, tmpInviteeName, tmpMoreText,
                                                 tmpNoActionBar, tmpOEMClient, tmpOptional, tmpOwner, tmpOwnerHW, tmpReadCategories,
                                                 tmpReadFYIAttendees, tmpReadOptionalAttendees, tmpReadRequiredAttendees, tmpRepeatAdjust,
                                                 tmpRepeatDates, tmpRepeatExceptions, tmpRepeatHow, tmpRepeatInterval, tmpRepeatStart,
                                                 tmpRepeatsText, tmpRepeatsText_1, tmpRepeatUnit, tmpRepeatUntil, tmpRepeatWeekends,
                                                 tmpRepeatRequired, tmpRequired, tmpReschedRepeatDatesList, tmpRescheduleWhich_Items,
                                                 tmpRID, tmpRIMDMP, tmpRIW, tmpRIY, tmpRW, tmpSubEncrypt, tmpSubSign, tmpTopicRead,
                                                 tmpTopicRead_1, Update, UpdateSeq_Todo, WebDateTimeInit_Todo, Todo_AddedTime,
                                                 "False", strTODOAttachmentName, DisplayStatus, COMPLETEDDATETIME_Todo, DueState);

                         // create an item                        

                         DataRow todoDataRow = ToDoTable.Rows[0];

                         // Same add, create and remove sequence as above. Rows[0] again relies on
                         // the table being empty before the add.
                         if (todoDataRow != null)
                         {
                             try
                             {
                                 // createTaskItem gets the row while it is still in the table.
                                 createTaskItem(todoDataRow);
                             }
                             finally
                             {
                                 // Runs whether or not createTaskItem succeeded, so a failed task
                                 // leaves no row behind for the next document.
                                 ToDoTable.Rows.Remove(todoDataRow);
                             }
                         }
                     }
                }
            }
            catch (Exception ex)
            {
                // Three log lines are written for each failure: a separator naming the current NSF
                // file from m_strNSFName, the exception message with this method's name, and the
                // stack trace. The exception is not rethrown, so the caller goes on to its next
                // document.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> addToDoTableData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            finally
            {
                // The COM reference to the Notes document is released on every path, including
                // non-Task documents and failures. Once the runtime wrapper's count reaches zero,
                // further calls through any reference to it throw InvalidComObjectException.
                if (docTodoDoc != null)
                {
                    Marshal.ReleaseComObject(docTodoDoc);
                }
                // Clearing the parameter affects only this method's copy. The caller's variable
                // still points at the released wrapper.
                docTodoDoc = null;
            }

        }
        #endregion
    }
}
