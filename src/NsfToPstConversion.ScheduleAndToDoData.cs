using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using log4net;
using log4net.Config;


using Domino;


using System.Data;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Collections.Generic;
using DataTable = System.Data.DataTable;
using System.ComponentModel;
using Microsoft.Win32;
namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        #region For Calender Item

        /// <summary>
        /// Method is Used To Read The Calender Attributes from the Calender.
        /// </summary>
        /// <param name="docCalendarDoc">Calender Document</param>
        /// <param name="key">Property Name to Read</param>
        /// <returns>Value As String</returns>
        private string readCalendarAttribute(NotesDocument docCalendarDoc, string key)
        {
            // Starts as "" so a failed read returns the empty string rather than the default null.
            string strValue = "";

            try
            {
                // Only the first value of the item is taken, and as string gives null rather than
                // an exception when that value is not text, so the result can be null as well as
                // "".
                strValue = (((object[])docCalendarDoc.GetItemValue(key))[0] as string);
            }
            catch (System.Exception e)
            {
                // An item with no values (index out of range) or a non-array result ends here; the
                // key is logged on its own line so the failing item can be found.
                strValue = "";
                m_objLogFile.Error("NsfToPstConversion class -> readCalendarAttribute() :: " + e.Message);
                m_objLogFile.Error("Property Name :: " + key);
            }

            return strValue;
        }

        /// <summary>
        /// Handles one document whose Form is Schedule: it joins date items with time-of-day items
        /// into start and end moments, joins the categories, and calls createScheduleItem, or
        /// counts the document if it is encrypted.
        /// </summary>
        private void addScheduleCalenderData(NotesDocument docCalendarDoc)
        {
            // Declared outside the try so the catch can write the subject and start time to the
            // migration log; if the failure comes early they are still null and the default
            // DateTime.
            string strSubject = null;
            DateTime tempStartTime = new DateTime();

            try
            {
                // Exact, case-sensitive match; any other form is skipped without logging, and an
                // empty Form item throws and is logged in the catch.
                if (((object[])docCalendarDoc.GetItemValue("Form"))[0].ToString() == "Schedule")
                {
                    // Never assigned afterwards, so createScheduleItem always receives null for
                    // the chair from this method.
                    string strChair = null;

                    #region "Appointment Type"
                    if (((object[])docCalendarDoc.GetItemValue("AppointmentType"))[0].ToString() == "2")
                    {
                    }
                    #endregion


                    // Body is null when its first value is not text; it is passed on without a
                    // check.
                    string strBody = ((object[])docCalendarDoc.GetItemValue("Body"))[0] as string;
                    strSubject = ((object[])docCalendarDoc.GetItemValue("Subject"))[0] as string;

                    // Subject is set to "" so item creation and the catch's log never see null;
                    // Body and Location are not treated this way.
                    if (strSubject == null)
                    {
                        strSubject = "";
                    }

                    // Each DateTime starts as default(DateTime), which equals DateTime.MinValue
                    // (midnight on the first day of year 1), so a DBNull item leaves the same
                    // value as the explicit MinValue branches.
                    DateTime startDateTime = new DateTime();
                    DateTime endDateTime = new DateTime();

                    DateTime startDate = new DateTime();
                    DateTime endDate = new DateTime();

                    DateTime startTime = new DateTime();
                    DateTime endTime = new DateTime();

                    string strStartTime = null;
                    string strEndTime = null;

                    DateTime startTimeData = new DateTime();
                    DateTime endTimeData = new DateTime();

                    // The same pattern holds for each date item: DBNull leaves the default, empty
                    // text yields MinValue, and any other value is cast to DateTime. A value that
                    // is not a DateTime, such as text, makes the cast throw, and the whole
                    // document is then logged as failed.
                    if (!(((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0].ToString()))
                        {
                            startDateTime = ((DateTime)((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0]);
                        }
                        else
                        {
                            startDateTime = DateTime.MinValue;
                        }
                    }


                    if (!(((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0].ToString()))
                        {
                            endDateTime = ((DateTime)((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0]);
                        }
                        else
                        {
                            endDateTime = DateTime.MinValue;
                        }
                    }

                    // StartDate and EndDate are passed to createScheduleItem on their own and are
                    // not used to build the start and end moments.
                    if (!(((object[])docCalendarDoc.GetItemValue("StartDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("StartDate"))[0].ToString()))
                        {
                            startDate = ((DateTime)((object[])docCalendarDoc.GetItemValue("StartDate"))[0]);
                        }
                        else
                        {
                            startDate = DateTime.MinValue;
                        }
                    }

                    if (!(((object[])docCalendarDoc.GetItemValue("EndDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndDate"))[0].ToString()))
                        {
                            endDate = ((DateTime)((object[])docCalendarDoc.GetItemValue("EndDate"))[0]);
                        }
                        else
                        {
                            endDate = DateTime.MinValue;
                        }
                    }

                    //------Start Time---------//

                    if (!(((object[])docCalendarDoc.GetItemValue("StartTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("StartTime"))[0].ToString()))
                        {
                            // Both forms are kept. The text goes to createScheduleItem unchanged,
                            // while only the hour, minute and second of the DateTime are used to
                            // build tempStartTime. With a DBNull StartTime, strStartTime stays
                            // null and startTimeData stays at midnight.
                            strStartTime = ((object[])docCalendarDoc.GetItemValue("StartTime"))[0].ToString();
                            startTimeData = ((DateTime)((object[])docCalendarDoc.GetItemValue("StartTime"))[0]);
                        }
                        else
                        {
                            strStartTime = null;
                        }
                    }

                    if (!(((object[])docCalendarDoc.GetItemValue("EndTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndTime"))[0].ToString()))
                        {
                            // EndTime follows the same rules and feeds strEndTime and the time of
                            // day of tempEndTime.
                            strEndTime = ((object[])docCalendarDoc.GetItemValue("EndTime"))[0].ToString();
                            endTimeData = ((DateTime)((object[])docCalendarDoc.GetItemValue("EndTime"))[0]);
                        }
                        else
                        {
                            strEndTime = null;
                        }
                    }

                    //------ End Time ---------//
                    tempStartTime = new DateTime(startDateTime.Year, startDateTime.Month, startDateTime.Day, startTimeData.Hour, startTimeData.Minute, startTimeData.Second);

                    // Like tempStartTime just above, the end moment takes its calendar day from
                    // EndDateTime and its time of day from EndTime, dropping EndDateTime's own
                    // time and any milliseconds. For example, EndDateTime on some day at 00:00 and
                    // EndTime 17:45:30 give that day at 17:45:30. With no EndTime the result is
                    // midnight of that day, and with no EndDateTime the day becomes the first day
                    // of year 1.
                    DateTime tempEndTime = new DateTime(endDateTime.Year, endDateTime.Month, endDateTime.Day, endTimeData.Hour, endTimeData.Minute,endTimeData.Second);

                    #region Get Multiple Category From Calendar

                    // strCategory collects the joined result; str_Category holds the first value
                    // and strCat holds the value of the current loop step.
                    string strCategory = null;
                    string str_Category = null;
                    String strCat = null;

                    // GetItemValue is called again for every check and on every loop step, so each
                    // use reads the item afresh from the document.
                    if (((object[])docCalendarDoc.GetItemValue("Category")).Length > 0)
                    {
                        str_Category = ((object[])docCalendarDoc.GetItemValue("Category"))[0] as string;

                        // The values are joined only when the first value is text. Otherwise the
                        // else branch repeats the same as string read and gives null.
                        if (str_Category != null)
                        {
                            for (int i = 0; i < ((object[])docCalendarDoc.GetItemValue("Category")).Length; i++)
                            {
                                strCat = ((object[])docCalendarDoc.GetItemValue("Category"))[i] as string;

                                // Null and empty values are dropped, so the values "Red", "",
                                // "Blue" build "Red,Blue," before the trailing comma is cut.
                                if (strCat != null && strCat != "")
                                    strCategory = strCategory + strCat + ",";
                            }

                            // Remove(Length - 1) cuts only the final comma. If every value was
                            // empty, the result is "" instead of null.
                            if (strCategory != null && strCategory != "")
                                strCategory = strCategory.Remove(strCategory.Length - 1);
                            else
                                strCategory = "";
                        }
                        else
                        {
                            strCategory = ((object[])docCalendarDoc.GetItemValue("Category"))[0] as string;
                        }

                    }
                    else
                    {
                        // An item with no values gives an empty category string.
                        strCategory = "";
                    }

                    #endregion

                    // Location can be null here and is passed on without a check.
                    string strLocation = ((object[])docCalendarDoc.GetItemValue("Location"))[0] as string;

                    // Encrypted documents never reach createScheduleItem; the m_iEncryptedCalendar
                    // counter is their only record.
                    if (!(docCalendarDoc.IsEncrypted))
                    {
                        createScheduleItem(strBody, strSubject, strCategory, tempStartTime, tempEndTime, startDate,endDate,strStartTime,strEndTime,strChair,strLocation);
                    }
                    else
                    {
                        m_iEncryptedCalendar++;
                    }
                }
            }
            catch (System.Exception e)
            {
                // A failure is written to the migration log with the document's NoteID and
                // whatever subject and start time were read before the exception, then to the
                // error log with the NSF name and stack trace. Nothing is rethrown, so the caller
                // goes on to the next document.
                updateMigrationLogFile(m_strNsfFolderPath, strSubject, "", tempStartTime.ToString(), "addScheduleCalenderData() : " + e.Message, docCalendarDoc.NoteID.ToString());

                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPSTConversion class -> addScheduleCalenderData() : " + e.Message);
                m_objLogFile.Error("Stack Strace :: " + e.StackTrace);
            }
            finally
            {
                if (docCalendarDoc != null)
                {
                    // The method releases the document's COM wrapper, so it owns the document once
                    // it is passed in, and the caller must not use its reference afterwards.
                    // Setting the parameter to null only clears this method's local copy.
                    Marshal.ReleaseComObject(docCalendarDoc);
                }
                docCalendarDoc = null;
            }
        }

        #endregion

        #region For Task/ToDo Item

        /// <summary>
        /// Method is Used to Walk Through the ToDo Documents of the View
        /// </summary>
        /// <param name="toDoView">Is Used to Get the ToDo Document</param>
        /// <param name="docTodoDoc">ToDo Document</param>
        /// <param name="attachmentPath">Local Where Attachement's can be Create</param>
        private void insertTodoData(NotesView toDoView, NotesDocument docTodoDoc,string attachmentPath)
        {
            try
            {
                // Walks the view from docTodoDoc onward with one GetNextDocument step per document
                // until null comes back after the last one; count ends as the number of documents
                // visited and stays local to this method.
                int count = 0;

                // A null starting document leaves count at 0 and skips the loop.
                while (docTodoDoc != null)
                {
                    count += 1;

                    //Get the next todo document
                    docTodoDoc = toDoView.GetNextDocument(docTodoDoc);
                }
            }
            catch (System.Exception e)
            {
                // An exception from the view stops the walk at the failing document; stack trace
                // and message are logged together on one line.
                m_objLogFile.Error("NsfToPstConversion class : insertTodoData() :  On " + e.StackTrace + e.Message);
            }
        }

        /// <summary>
        /// Method is Used to Store the ToDo data in DataTable
        /// </summary>
        /// <param name="docTodoDoc">Todo Document</param>
        private void addToDoTableData(NotesDocument docTodoDoc, string attachmentPath)
        {
            // Declared outside the try so the catch can log the subject, sender and start time of
            // a failing to-do document.
            String strBody = null;
            String strFrom = null;

            String strSubject = null;
            DateTime dtStartTime = new DateTime();

            try
            {

                // The comparison below lowercases the form, so Task, TASK and TaskNotice all
                // qualify; any other form is skipped without logging.
                string form = ((object[])docTodoDoc.GetItemValue("Form"))[0].ToString();

                if ((form.ToLower() == "task") || (form.ToLower() == "tasknotice"))
                {
                    // This tag goes into the row twice and is passed to getAttachment.
                    string strTodoItem = "ToDo";
                    NotesItem itemBody = (NotesItem)(docTodoDoc.GetFirstItem("Body"));

                    // Stays "" and enters the row as an empty string.
                    string toDoDocValue = "";

                    // Unlike the schedule path, Body uses ToString on the first value. A null
                    // first value therefore throws and fails the document, while a non-text value
                    // is turned into its text.
                    strBody = ((object[])docTodoDoc.GetItemValue("Body"))[0].ToString();
                    String strTask_Subject = ((object[])docTodoDoc.GetItemValue("Subject"))[0] as string;

                    #region "ToDo Data"

                    // From here on, each item's first value is read with as string and is null
                    // when it is not text; an item with no values throws and fails the whole
                    // document.
                    string strAlarms = ((object[])docTodoDoc.GetItemValue("Alarms"))[0] as string;
                    string strAltChair = ((object[])docTodoDoc.GetItemValue("AltChair"))[0] as string;
                    string strApptUNID = ((object[])docTodoDoc.GetItemValue("ApptUNID"))[0] as string;
                    string strBlindCopyTo = ((object[])docTodoDoc.GetItemValue("BlindCopyTo"))[0] as string;


                    string strCategories_0 = null;

                    // This is the same join as for calendar categories, but each code listed in
                    // the switch is first replaced by its full name, and other values pass through
                    // unchanged. Example: "H", "", "PC", "Misc" gives "Holiday,Phone Calls,Misc".
                    if (((object[])docTodoDoc.GetItemValue("Categories")).Length > 0)
                    {
                        string strCategories = ((object[])docTodoDoc.GetItemValue("Categories"))[0] as string;

                        if (strCategories != null)
                        {
                            for (int i = 0; i < ((object[])docTodoDoc.GetItemValue("Categories")).Length; i++)
                            {
                                string strTempStoreCategory = ((object[])docTodoDoc.GetItemValue("Categories"))[i] as string;

                                if (strTempStoreCategory != null && strTempStoreCategory != "")
                                {
                                    // Matching is case-sensitive, so "h" stays "h".
                                    switch (strTempStoreCategory)
                                    {
                                        case "H":
                                            strTempStoreCategory = "Holiday";
                                            break;
                                        case "V":
                                            strTempStoreCategory = "Vacation";
                                            break;
                                        case "P":
                                            strTempStoreCategory = "Projects";
                                            break;
                                        case "C":
                                            strTempStoreCategory = "Clients";
                                            break;
                                        case "PC":
                                            strTempStoreCategory = "Phone Calls";
                                            break;
                                        case "T":
                                            strTempStoreCategory = "Travel";
                                            break;
                                    }

                                    strCategories_0 = strCategories_0 + strTempStoreCategory + ",";
                                }
                            }

                            if (strCategories_0 != null && strCategories_0 != "")
                                strCategories_0 = strCategories_0.Remove(strCategories_0.Length - 1);
                            else
                                strCategories_0 = "";
                        }
                        else
                        {
                            // A non-text first value gives null here.
                            strCategories_0 = ((object[])docTodoDoc.GetItemValue("Categories"))[0] as string;
                        }

                    }
                    else
                    {
                        strCategories_0 = "";
                    }

                    string strChair = ((object[])docTodoDoc.GetItemValue("Chair"))[0] as string;

                    string strClientSupportsAltName = ((object[])docTodoDoc.GetItemValue("ClientSupportsAltName"))[0] as string;

                    string strCopyTo = ((object[])docTodoDoc.GetItemValue("CopyTo"))[0] as string;

                    string strDefaultMailSaveOptions = ((object[])docTodoDoc.GetItemValue("DefaultMailSaveOptions"))[0] as string;

                    string strDispDuplicateEntry = ((object[])docTodoDoc.GetItemValue("dispDuplicateEntry"))[0] as string;

                    string strDispReadRepeatDateList = ((object[])docTodoDoc.GetItemValue("dispReadRepeatDateList"))[0] as string;

                    string strDispRepeatAdjust = ((object[])docTodoDoc.GetItemValue("dispRepeatAdjust"))[0] as string;

                    string strDispRepeatDateList = ((object[])docTodoDoc.GetItemValue("dispRepeatDateList"))[0] as string;

                    string strDispRepeatText = ((object[])docTodoDoc.GetItemValue("dispRepeatText"))[0] as string;

                    string strDspAlarmDays = ((object[])docTodoDoc.GetItemValue("dspAlarmDays"))[0] as string;

                    string strDspGroupOwnership = ((object[])docTodoDoc.GetItemValue("dspGroupOwnership"))[0] as string;

                    string strDspGroupOwnership_1 = ((object[])docTodoDoc.GetItemValue("dspGroupOwnership_1"))[0] as string;

                    string strDspHistory = ((object[])docTodoDoc.GetItemValue("DspHistory"))[0] as string;

                    string strDspOptions = ((object[])docTodoDoc.GetItemValue("dspOptions"))[0] as string;

                    string strDueDate1 = ((object[])docTodoDoc.GetItemValue("DueDate1"))[0] as string;

                    string strDueDate_1 = ((object[])docTodoDoc.GetItemValue("DueDate_1"))[0] as string;

                    string strEncrypt = ((object[])docTodoDoc.GetItemValue("Encrypt"))[0] as string;

                    string strEnterBlindCopyTo = ((object[])docTodoDoc.GetItemValue("EnterBlindCopyTo"))[0] as string;

                    string strEnterCopyTo = ((object[])docTodoDoc.GetItemValue("EnterCopyTo"))[0] as string;

                    string strEnterSendTo = ((object[])docTodoDoc.GetItemValue("EnterSendTo"))[0] as string;

                    string strExcludeFromView = ((object[])docTodoDoc.GetItemValue("ExcludeFromView"))[0] as string;

                    // Stored in the outer variable so the catch can log the sender.
                    strFrom = ((object[])docTodoDoc.GetItemValue("From"))[0] as string;

                    string strInetBlindCopyTo = ((object[])docTodoDoc.GetItemValue("InetBlindCopyTo"))[0] as string;

                    string strInetCopyTo = ((object[])docTodoDoc.GetItemValue("InetCopyTo"))[0] as string;

                    string strInetSendTo = ((object[])docTodoDoc.GetItemValue("InetSendTo"))[0] as string;

                    string strLanguagePreference = ((object[])docTodoDoc.GetItemValue("LanguagePreference"))[0] as string;

                    string strMailOptions = ((object[])docTodoDoc.GetItemValue("MailOptions"))[0] as string;

                    string strNamePreference = ((object[])docTodoDoc.GetItemValue("NamePreference"))[0] as string;

                    string strSendTo = ((object[])docTodoDoc.GetItemValue("SendTo"))[0] as string;

                    string strSign = ((object[])docTodoDoc.GetItemValue("Sign"))[0] as string;

                    string strSMTPKeepNotesItems = ((object[])docTodoDoc.GetItemValue("SMTPKeepNotesItems"))[0] as string;

                    string strStartDate1 = ((object[])docTodoDoc.GetItemValue("StartDate1"))[0] as string;

                    string strStartDate_1 = ((object[])docTodoDoc.GetItemValue("StartDate_1"))[0] as string;

                    // The row takes strSubject, which is also kept outside the try for the log.
                    strSubject = ((object[])docTodoDoc.GetItemValue("Subject"))[0] as string;

                    string strTaskType = ((object[])docTodoDoc.GetItemValue("TaskType"))[0] as string;

                    // Neither value is read from the document; both enter the row as
                    // Double.MinValue.
                    double dblUpdatedTask = Double.MinValue;

                    double dblPercentTask = Double.MinValue;

                    string strImportance = ((object[])docTodoDoc.GetItemValue("Importance"))[0] as string;

                    string strImportance_1 = ((object[])docTodoDoc.GetItemValue("Importance_1"))[0] as string;

                    string strDisplayStatus = ((object[])docTodoDoc.GetItemValue("DisplayStatus"))[0] as string;

                    // Stays 0 when the first DueState value is null or empty text.
                    int iDueState = 0;

                    if (((object[])docTodoDoc.GetItemValue("DueState"))[0] != null && ((object[])docTodoDoc.GetItemValue("DueState"))[0].ToString() != "")
                    {
                        // Convert.ToInt32 rounds a numeric value to an integer, so 2.0 becomes 2;
                        // text that is not a number throws FormatException and fails the document.
                        iDueState = (System.Convert.ToInt32(((object[])docTodoDoc.GetItemValue("DueState"))[0]));
                    }
                    

                    // This is the same date pattern as the schedule path, but each variable starts
                    // at DateTime.MinValue and both branches after the non-empty test also assign
                    // MinValue. DBNull and empty text therefore all leave MinValue, and only a
                    // DateTime value replaces it.
                    DateTime dateDueTime = DateTime.MinValue;

                    if (!(((object[])docTodoDoc.GetItemValue("DueDateTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("DueDateTime"))[0].ToString()))
                        {
                            dateDueTime = ((DateTime)((object[])docTodoDoc.GetItemValue("DueDateTime"))[0]);
                        }
                        else if (((object[])docTodoDoc.GetItemValue("DueDateTime"))[0].ToString() == null)
                        {
                            dateDueTime = DateTime.MinValue;
                        }
                        else
                        {
                            dateDueTime = DateTime.MinValue;
                        }
                    }


                    DateTime dateDueDate = DateTime.MinValue;

                    if (!(((object[])docTodoDoc.GetItemValue("DueDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("DueDate"))[0].ToString()))
                        {
                            dateDueDate = ((DateTime)((object[])docTodoDoc.GetItemValue("DueDate"))[0]);
                        }
                        else if (((object[])docTodoDoc.GetItemValue("DueDate"))[0].ToString() == null)
                        {
                            dateDueDate = DateTime.MinValue;
                        }
                        else
                        {
                            dateDueDate = DateTime.MinValue;
                        }
                    }

                    // The task's end and start moments come from AppendEndTime and AppendStartTime
                    // (below), not from EndTime or StartTime items.
                    DateTime dateEndTime = DateTime.MinValue;

                    if (!(((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0].ToString()))
                        {
                            dateEndTime = ((DateTime)((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0]);
                        }
                        else if (((object[])docTodoDoc.GetItemValue("AppendEndTime"))[0].ToString() == null)
                        {
                            dateEndTime = DateTime.MinValue;
                        }
                        else
                        {
                            dateEndTime = DateTime.MinValue;
                        }
                    }

                    DateTime dateEndDate = DateTime.MinValue;

                    if (!(((object[])docTodoDoc.GetItemValue("EndDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("EndDate"))[0].ToString()))
                        {
                            dateEndDate = ((DateTime)((object[])docTodoDoc.GetItemValue("EndDate"))[0]);
                        }
                        else if (((object[])docTodoDoc.GetItemValue("EndDate"))[0].ToString() == null)
                        {
                            dateEndDate = DateTime.MinValue;
                        }
                        else
                        {
                            dateEndDate = DateTime.MinValue;
                        }
                    }


                    DateTime dateStartTime = DateTime.MinValue;

                    if (!(((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0].ToString()))
                        {
                            dateStartTime = ((DateTime)((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0]);
                        }
                        else if (((object[])docTodoDoc.GetItemValue("AppendStartTime"))[0].ToString() == null)
                        {
                            dateStartTime = DateTime.MinValue;
                        }
                        else
                        {
                            dateStartTime = DateTime.MinValue;
                        }
                    }

                    // Reset here so the catch's log shows MinValue unless STARTDATETIME was read.
                    dtStartTime = DateTime.MinValue;

                    if (!(((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0].ToString()))
                        {
                            dtStartTime = ((DateTime)((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0]);
                        }
                        else if (((object[])docTodoDoc.GetItemValue("STARTDATETIME"))[0].ToString() == null)
                        {
                            dtStartTime = DateTime.MinValue;
                        }
                        else
                        {
                            dtStartTime = DateTime.MinValue;
                        }
                    }

                    DateTime dateStartDate = DateTime.MinValue;

                    if (!(((object[])docTodoDoc.GetItemValue("StartDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("StartDate"))[0].ToString()))
                        {
                            dateStartDate = ((DateTime)((object[])docTodoDoc.GetItemValue("StartDate"))[0]);
                        }
                        else if (((object[])docTodoDoc.GetItemValue("StartDate"))[0].ToString() == null)
                        {
                            dateStartDate = DateTime.MinValue;
                        }
                        else
                        {
                            dateStartDate = DateTime.MinValue;
                        }
                    }


                    // The completion moment comes from COMPLETEDDATETIME and stays MinValue when
                    // that item is empty.
                    DateTime dateDueCompleted = DateTime.MinValue;

                    if (!(((object[])docTodoDoc.GetItemValue("COMPLETEDDATETIME"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docTodoDoc.GetItemValue("COMPLETEDDATETIME"))[0].ToString()))
                        {
                            dateDueCompleted = ((DateTime)((object[])docTodoDoc.GetItemValue("COMPLETEDDATETIME"))[0]);
                        }
                        else if (((object[])docTodoDoc.GetItemValue("COMPLETEDDATETIME"))[0].ToString() == null)
                        {
                            dateDueCompleted = DateTime.MinValue;
                        }
                        else
                        {
                            dateDueCompleted = DateTime.MinValue;
                        }
                    }

                    // Stays null when the document has no $File item, and enters the row as null.
                    string strAttachmentFile = null;

                    if (((NotesDocument)(docTodoDoc)).HasItem("$File"))
                    {
                        strAttachmentFile = getAttachment(docTodoDoc, strTodoItem, attachmentPath);
                    }

                    DataRowCollection objDataRowCollection = ToDoTable.Rows;

                    object[] objItemArray = new object[] { 
                    0,
                    strTodoItem,
                    strTodoItem,
                    strAlarms, 
                    strAltChair, 
                    dateEndTime, 
                    dateStartTime, 
                    strApptUNID, 
                    strBlindCopyTo, 
                    strBody, 
                    toDoDocValue,
                    strCategories_0, 
                    strChair, 
                    strClientSupportsAltName, 
                    strCopyTo, 
                    strDefaultMailSaveOptions, 
                    strDispDuplicateEntry, 
                    strDispReadRepeatDateList, 
                    strDispRepeatAdjust, 
                    strDispRepeatDateList, 
                    strDispRepeatText, 
                    strDspAlarmDays, 
                    strDspGroupOwnership, 
                    strDspGroupOwnership_1, 
                    strDspHistory, 
                    strDspOptions, 
                    dateDueDate, 
                    strDueDate1,
                    dateDueTime,
                    strEncrypt,
                    dateEndDate,
                    strEnterBlindCopyTo,
                    strEnterCopyTo,
                    strEnterSendTo,
                    strExcludeFromView,
                    form,
                    strFrom, 
                    strImportance,
                    strImportance_1,
                    strInetBlindCopyTo,
                    strInetCopyTo,
                    strInetSendTo,
                    strLanguagePreference,
                    strMailOptions,
                    strNamePreference,
                    strSendTo,
                    dblPercentTask, 
                    strSign,
                    strSMTPKeepNotesItems,
                    dateStartDate,
                    strStartDate1,
                    dtStartTime,
                    strSubject,
                    strTaskType,
                    dblUpdatedTask,
                    "False",
                    strAttachmentFile,
                    strDisplayStatus,
                    dateDueCompleted,
                    iDueState
                    
                };

                    objDataRowCollection.Add(objItemArray);

                    DataRow objRow = ToDoTable.Rows[0];

                    if (objRow != null)
                    {
                        createTaskItem(objRow);

                        // Any ApptUNID other than the empty string is recorded in
                        // m_objListOfToDoUNID after the task is created.
                        if (strApptUNID != "")
                            m_objListOfToDoUNID.Add(strApptUNID);

                        ToDoTable.Rows.Remove(objRow);
                        
                    }

                    #endregion
                }
            }
            catch (System.Exception e)
            {
                // Failures are logged with the NoteID and the fields read so far and are not
                // rethrown, so the caller continues with the next document.
                updateMigrationLogFile(m_strNsfFolderPath, strSubject, strFrom, dtStartTime.ToString(), "addToDoTableData() : " + e.Message, docTodoDoc.NoteID.ToString());

                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> addToDoTableData() : " + e.Message);
                m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
            }
            finally
            {
                if (docTodoDoc != null)
                {
                    // As in the schedule path, the document's COM wrapper is released here, so the
                    // caller must not use the document after this call.
                    Marshal.ReleaseComObject(docTodoDoc);
                }
                docTodoDoc = null;
            }
        }

        #endregion

        #region For Custom Reccurrance

        /// <summary>
        /// Method is Used to Set the Custom Reccurrance 
        /// </summary>
        /// <param name="objRow">Object row is Used to Get the Custom Reccurrance Date</param>
        /// <param name="str_dispRepeatDateList">String Dates which has to Create Custom Calendar Item</param>
        private void setCustomReccurrance(DataRow objRow, string str_dispRepeatDateList)
        {
            // Stays null when the list is null or "", in which case no appointment is created but
            // the UNID and counter steps below still run.
            string[] stringSeparators = null;
            try
            {
                if ((str_dispRepeatDateList != null) && (str_dispRepeatDateList != ""))
                {
                    // Splits on commas only, so every piece is parsed, including an empty one from
                    // a doubled or trailing comma. For example, "a,,b" gives three pieces, and the
                    // empty middle one makes Convert.ToDateTime throw.
                    stringSeparators = str_dispRepeatDateList.Split(new Char[] { ',' });
                }

                if (stringSeparators != null)
                {
                    for (int j = 0; j < stringSeparators.Length; j++)
                    {
                        // Convert.ToDateTime parses with the current culture, so the same text can
                        // give different dates under different regional settings.
                        DateTime dt = Convert.ToDateTime(stringSeparators[j]);
                        // Each date gets one createCustomAppointment call, and all calls share
                        // objRow. A parse or creation failure stops the loop, and appointments
                        // already made for earlier dates remain.
                        createCustomAppointment(objRow, dt);
                    }
                }

                // objRow must have an ApptUNID column, or this throws into the catch. The UNID is
                // recorded after the dates are processed, even when the list was empty.
                if (objRow["ApptUNID"].ToString() != "")
                {
                    m_objListOfAppt.Add(((objRow["ApptUNID"]).ToString()));
                }

                // Rises once per call, not once per appointment; an exception before this line
                // leaves it unchanged.
                m_iCalenderCnt++;
            }
            catch (System.Exception e)
            {
                // Errors are logged and not rethrown, so a bad date list only stops this row's
                // remaining appointments.
                m_objLogFile.Error("NsfToPstConversion class -> setCustomReccurrance() : " + e.Message);
                m_objLogFile.Error(" Stack Strace : " + e.StackTrace);
                
            }
        }
        #endregion
    }
}
