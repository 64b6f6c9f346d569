/*
 * Turns one Notes calendar document into a row of CalendarTable and passes that row on to either
 * setCustomReccurrance or createCalenderItem, depending on its repeat settings. Only the
 * Appointment and Notice forms are handled. Items are read through readCalendarAttribute or
 * straight from GetItemValue. Multi-valued name and category items are joined into delimited
 * strings, the first and last values of date lists are kept, and the repeat dates are gathered
 * into one comma-separated string. Attachments are saved through getAttachment. The row is added,
 * read by the chosen routine, then removed, while m_objListOfAppt, m_iEncryptedCalendar and the
 * log files are shared with the rest of the class. Any exception is logged, and the document's COM
 * reference is always released in the finally block.
 */
using System;
using System.Data;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using log4net;
using Domino;


namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        #region calendarMapping

        /// <summary>
        /// NoInlining stops the JIT from inlining this method, so it keeps its own frame in the
        /// stack trace that the catch block writes to the log. The method takes a Notes document
        /// and a base attachment path and returns nothing. Its results are side effects: an Outlook
        /// item created through the called routines, a counter bump for encrypted documents, or log
        /// entries. It takes ownership of the document's COM reference and releases it in every
        /// case, so the caller must not use the document after this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addCalendarTableData(NotesDocument docCalendarDoc, string attachmentPath)
        {
            // These locals are declared outside the try so that the catch block can still report
            // the subject, sender and start time. Any of them not yet read when an exception
            // occurs is logged with its initial null or MinValue.
            NotesDocument docCalendar = null;
            DateTime dtStartTime = DateTime.MinValue;
            string strFrom = null;
            string strSubject = null;
            try
            {
                // The alias is used for reading items, but the finally block releases the
                // parameter itself, so both names point to the same COM object.
                docCalendar = docCalendarDoc;
                // GetItemValue returns an object array whose element 0 is the item's first value.
                // Documents with any other form skip all the work but still reach the finally
                // block and are released.
                if (((object[])docCalendar.GetItemValue("Form"))[0].ToString() == "Appointment" || ((object[])docCalendar.GetItemValue("Form"))[0].ToString() == "Notice")
                {
                    // The subject is read first so that it is available for the error log if
                    // anything later in the method throws.
                    strSubject = readCalendarAttribute(docCalendar, "Subject");
                    string strNoticeType = readCalendarAttribute(docCalendar, "NOTICETYPE");
                    // The comparison upper-cases the value first, so "c" and "C" both return
                    // early. In that case no row is added, nothing is counted, and the finally
                    // block still releases the document.
                    if (strNoticeType.ToUpper() == "C")
                    {
                        return;
                    }
                    string body = readCalendarAttribute(docCalendar, "Body");
                    // The body is always tagged as plain text in the row, whatever the Body item
                    // holds.
                    string bodyType = "Plain Text";

                    string appointmentType = readCalendarAttribute(docCalendar, "AppointmentType");
                    string apptUNID = readCalendarAttribute(docCalendar, "ApptUNID");
                    string altChair = readCalendarAttribute(docCalendar, "AltChair");
                    string categorylist = null;
                    string categoryname = null;
                    string categorytemp = null;
                    // Categories are joined only when the first value is a string. Each non-empty
                    // string value is appended with a trailing comma, and the last comma is then
                    // removed, so ["Work", "", "Travel"] becomes "Work,Travel". If the first value
                    // is not a string, "as string" gives null, and the else branch stores that
                    // null. An item with no values gives "".
                    if (((object[])docCalendar.GetItemValue("Categories")).Length > 0)
                    {
                        categoryname = ((object[])docCalendar.GetItemValue("Categories"))[0] as string;
                        if (categoryname != null)
                        {
                            // GetItemValue is called again on every pass and in the loop test, so
                            // each iteration reads the item from the document anew.
                            for (int iCount = 0; iCount < ((object[])docCalendar.GetItemValue("Categories")).Length; iCount++)
                            {
                                categorytemp = ((object[])docCalendar.GetItemValue("Categories"))[iCount] as string;
                                if (categorytemp != null && categorytemp != "")
                                {
                                    categorylist = categorylist + categorytemp + ",";
                                }
                            }
                            // Remove drops only the final separator. When every value was empty
                            // the list stays null, and it is stored as "" instead.
                            if (categorylist != null && categorylist != "")
                                categorylist = categorylist.Remove(categorylist.Length - 1);
                            else
                                categorylist = "";
                        }
                        else
                            categorylist = ((object[])docCalendar.GetItemValue("Categories"))[0] as string;
                    }
                    else
                        categorylist = "";

                    // The following reads are copied into the row unchanged, whatever
                    // readCalendarAttribute returns for them.
                    string chair = readCalendarAttribute(docCalendar, "Chair");
                    string publicAccess = readCalendarAttribute(docCalendar, "$PublicAccess");
                    string busyPriority = readCalendarAttribute(docCalendar, "$BusyPriority");
                    string conferenceCallInfo = readCalendarAttribute(docCalendar, "ConferenceCallInfo");
                    string dispAlarms = readCalendarAttribute(docCalendar, "dispAlarms");
                    string dispAlarmsRead = readCalendarAttribute(docCalendar, "dispAlarmsRd");
                    string dispAppointmentType = readCalendarAttribute(docCalendar, "dispAppointmentType");
                    string dispDuration = readCalendarAttribute(docCalendar, "DispDuration");
                    string dispDuration_1 = readCalendarAttribute(docCalendar, "dispDuration_1");
                    string dispRepeatAdjust = readCalendarAttribute(docCalendar, "dispRepeatAdjust");
                    string dispRepeatDateList = readCalendarAttribute(docCalendar, "dispRepeatDateList");
                    string dispRepeateDates = readCalendarAttribute(docCalendar, "dispRepeateDates");
                    string dispRepeateText = readCalendarAttribute(docCalendar, "dispRepeateText");
                    string dispRestrictAttendence = readCalendarAttribute(docCalendar, "dispRestrictAttendence");
                    string encrypt = readCalendarAttribute(docCalendar, "Encrypt");
                    string endTimeZone = readCalendarAttribute(docCalendar, "EndTimeZone");
                    string enterBlindCopyTo = readCalendarAttribute(docCalendar, "EnterBlindCopyTo");
                    string enterCopyTo = readCalendarAttribute(docCalendar, "EnterCopyTo");
                    string enterSendTo = readCalendarAttribute(docCalendar, "EnterSendTo");
                    string form = readCalendarAttribute(docCalendar, "Form");
                    strFrom = readCalendarAttribute(docCalendar, "From");
                    string notes = readCalendarAttribute(docCalendar, "Notes");
                    string onlineLocation = readCalendarAttribute(docCalendar, "OnlineLocation");
                    string onlineMeeting = readCalendarAttribute(docCalendar, "OnlineMeeting");
                    string onlinePlace = readCalendarAttribute(docCalendar, "OnlinePlace");
                    string resources = readCalendarAttribute(docCalendar, "Resources");
                    string returnReceipt = readCalendarAttribute(docCalendar, "ReturnReceipt");
                    string startTimeZone = readCalendarAttribute(docCalendar, "StartTimeZone");
                    // The names list in AltFYINames uses the same join as Categories but with
                    // semicolons, so ["A", "B"] becomes "A;B". It also uses the same rules for an
                    // empty item or a non-string first value.
                    string strAltFYINames = null;
                    string altFYINamesttemp = null;
                    string altFYINamesname = null;
                    if (((object[])docCalendar.GetItemValue("AltFYINames")).Length > 0)
                    {
                        altFYINamesname = ((object[])docCalendar.GetItemValue("AltFYINames"))[0] as string;
                        if (altFYINamesname != null)
                        {
                            for (int iCount = 0; iCount < ((object[])docCalendar.GetItemValue("AltFYINames")).Length; iCount++)
                            {
                                altFYINamesttemp = ((object[])docCalendar.GetItemValue("AltFYINames"))[iCount] as string;
                                if (altFYINamesttemp != null && altFYINamesttemp != "")
                                {
                                    strAltFYINames = strAltFYINames + altFYINamesttemp + ";";
                                }
                            }
                            if (strAltFYINames != null && strAltFYINames != "")
                                strAltFYINames = strAltFYINames.Remove(strAltFYINames.Length - 1);
                            else
                                strAltFYINames = "";
                        }
                        else
                            strAltFYINames = ((object[])docCalendar.GetItemValue("AltFYINames"))[0] as string;
                    }
                    else
                        strAltFYINames = "";

                    // AltOptionalNames is joined with semicolons by exactly the same steps as
                    // AltFYINames.
                    string altOptionalAttendeesNames = null;
                    string altOptionalAttendeesttemp = null;
                    string altOptionalAttendeesname = null;
                    if (((object[])docCalendar.GetItemValue("AltOptionalNames")).Length > 0)
                    {
                        altOptionalAttendeesname = ((object[])docCalendar.GetItemValue("AltOptionalNames"))[0] as string;
                        if (altOptionalAttendeesname != null)
                        {
                            for (int iCount = 0; iCount < ((object[])docCalendar.GetItemValue("AltOptionalNames")).Length; iCount++)
                            {
                                altOptionalAttendeesttemp = ((object[])docCalendar.GetItemValue("AltOptionalNames"))[iCount] as string;
                                if (altOptionalAttendeesttemp != null && altOptionalAttendeesttemp != "")
                                {
                                    altOptionalAttendeesNames = altOptionalAttendeesNames + altOptionalAttendeesttemp + ";";
                                }
                            }
                            if (altOptionalAttendeesNames != null && altOptionalAttendeesNames != "")
                                altOptionalAttendeesNames = altOptionalAttendeesNames.Remove(altOptionalAttendeesNames.Length - 1);
                            else
                                altOptionalAttendeesNames = "";
                        }
                        else
                            altOptionalAttendeesNames = ((object[])docCalendar.GetItemValue("AltOptionalNames"))[0] as string;
                    }
                    else
                        altOptionalAttendeesNames = "";

                    // Unlike the two blocks above, this join also needs a non-empty first value.
                    // An empty first string falls to the else branch and yields "". If the item
                    // has no values at all, strRequiredAttendees stays null, which the fallback
                    // below treats the same as "".
                    string strRequiredAttendees = null;
                    string requestedttemp = null;
                    string requestedname = null;
                    if (((object[])docCalendar.GetItemValue("AltRequiredNames")).Length > 0)
                    {
                        requestedname = ((object[])docCalendar.GetItemValue("AltRequiredNames"))[0] as string;
                        if (requestedname != null && requestedname != "")
                        {
                            for (int iCount = 0; iCount < ((object[])docCalendar.GetItemValue("AltRequiredNames")).Length; iCount++)
                            {
                                requestedttemp = ((object[])docCalendar.GetItemValue("AltRequiredNames"))[iCount] as string;
                                if (requestedttemp != null && requestedttemp != "")
                                {
                                    strRequiredAttendees = strRequiredAttendees + requestedttemp + ";";
                                }
                            }
                            if (strRequiredAttendees != null && strRequiredAttendees != "")
                                strRequiredAttendees = strRequiredAttendees.Remove(strRequiredAttendees.Length - 1);
                            else
                                strRequiredAttendees = "";
                        }
                        else
                            strRequiredAttendees = ((object[])docCalendar.GetItemValue("AltRequiredNames"))[0] as string;
                    }

                    // When the alternative required names produced nothing, RequiredAttendees is
                    // joined with semicolons instead. If both items are empty, the value stays
                    // null or "" when it goes into the row.
                    if (strRequiredAttendees == "" || strRequiredAttendees == null)
                    {
                        if (((object[])docCalendar.GetItemValue("RequiredAttendees")).Length > 0)
                        {
                            requestedname = ((object[])docCalendar.GetItemValue("RequiredAttendees"))[0] as string;
                            if (requestedname != null)
                            {
                                for (int iCount = 0; iCount < ((object[])docCalendar.GetItemValue("RequiredAttendees")).Length; iCount++)
                                {
                                    requestedttemp = ((object[])docCalendar.GetItemValue("RequiredAttendees"))[iCount] as string;
                                    if (requestedttemp != null && requestedttemp != "")
                                    {
                                        strRequiredAttendees = strRequiredAttendees + requestedttemp + ";";
                                    }
                                }
                                if (strRequiredAttendees != null && strRequiredAttendees != "")
                                    strRequiredAttendees = strRequiredAttendees.Remove(strRequiredAttendees.Length - 1);
                                else
                                    strRequiredAttendees = "";
                            }
                            else
                                strRequiredAttendees = ((object[])docCalendar.GetItemValue("RequiredAttendees"))[0] as string;
                        }
                    }
                    string strBlindCopyTo = readCalendarAttribute(docCalendar, "BlindCopyTo");
                    string strCopyTo = readCalendarAttribute(docCalendar, "CopyTo");
                    string strDeliveryReport = readCalendarAttribute(docCalendar, "DeliveryReport");
                    string strdispRepeateDateList = readCalendarAttribute(docCalendar, "dispRepeateDateList");
                    string strdispNum = readCalendarAttribute(docCalendar, "dispNum");
                    string strINetBlindCopyTo = readCalendarAttribute(docCalendar, "INetBlindCopyTo");
                    string strINetCopyTo = readCalendarAttribute(docCalendar, "INetCopyTo");
                    string strINetSendTo = readCalendarAttribute(docCalendar, "INetSendTo");
                    string strIsExternal = readCalendarAttribute(docCalendar, "IsExternal");
                    string strMeetingPassword = readCalendarAttribute(docCalendar, "MeetingPassword");
                    string strMeetingType = readCalendarAttribute(docCalendar, "MeetingType");
                    string strOrgRepeat = readCalendarAttribute(docCalendar, "OrgRepeat");
                    string strPresenters = readCalendarAttribute(docCalendar, "Presenters");
                    // RepeatAdjust starts as "" rather than null, and it has no first-value check.
                    // Non-string values are skipped inside the loop, so an item with no usable
                    // strings still gives "".
                    string strRepeatAdjust = "";
                    string strRepeatAdjusttemp = "";
                    for (int iCount = 0; iCount < ((object[])docCalendar.GetItemValue("RepeatAdjust")).Length; iCount++)
                    {
                        strRepeatAdjusttemp = ((object[])docCalendar.GetItemValue("RepeatAdjust"))[iCount] as string;
                        if (strRepeatAdjusttemp != null && strRepeatAdjusttemp != "")
                        {
                            strRepeatAdjust = strRepeatAdjust + strRepeatAdjusttemp + ";";
                        }
                    }
                    if (strRepeatAdjust != null && strRepeatAdjust != "")
                    {
                        // TrimEnd removes every trailing semicolon, but the loop only ever adds
                        // one after the last entry. The joined string is split again on ';'
                        // further down to count the entries.
                        strRepeatAdjust = strRepeatAdjust.TrimEnd(';');
                    }
                    string strRepeatForUnit = readCalendarAttribute(docCalendar, "RepeatForUnit");
                    string strRepeatHow = readCalendarAttribute(docCalendar, "RepeatHow");
                    string strRepeatInterval = readCalendarAttribute(docCalendar, "RepeatInterval");
                    string strRepeats = readCalendarAttribute(docCalendar, "Repeats");
                    // An empty Repeats value is replaced by OrgRepeat. OrgRepeat is also stored in
                    // its own column, so the row can carry the same text twice.
                    if (strRepeats == "" || strRepeats == null)
                        strRepeats = readCalendarAttribute(docCalendar, "OrgRepeat");
                    string strRepeatUnit = readCalendarAttribute(docCalendar, "RepeatUnit");
                    string strRepeatWeekends = readCalendarAttribute(docCalendar, "RepeatWeekends");
                    string strSendTo = readCalendarAttribute(docCalendar, "SendTo");
                    string strLocation = readCalendarAttribute(docCalendar, "Location");
                    string strUpdateSequence = readCalendarAttribute(docCalendar, "UpdateSeq");
                    // Every date defaults to MinValue, and any date not set below goes into the
                    // row as MinValue.
                    DateTime dtEndDateTime = DateTime.MinValue, dtEndDate = DateTime.MinValue, dtStartDate = DateTime.MinValue, dtStartTime1 = DateTime.MinValue, dtEndTime = DateTime.MinValue, dtLast = DateTime.MinValue, dtUntil = DateTime.MinValue, dtStart = DateTime.MinValue, date1 = DateTime.MinValue, date2 = DateTime.MinValue;

                    int iLastIndex = 0;
                    // The first CalendarDateTime value becomes date1 only when it is not DBNull
                    // and its text is not empty. Both remaining branches leave MinValue, and a
                    // value that is not a DateTime makes the cast throw into the outer catch.
                    if (!((object[])docCalendar.GetItemValue("CalendarDateTime"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("CalendarDateTime"))[0].ToString()))
                        {
                            date1 = ((DateTime)((object[])docCalendar.GetItemValue("CalendarDateTime"))[0]);
                        }
                        else if (((object[])docCalendar.GetItemValue("CalendarDateTime"))[0].ToString() == null)
                            date1 = System.DateTime.MinValue;
                        else
                            date1 = System.DateTime.MinValue;
                    }
                    // The last index is Length minus one, so with three values date2 comes from
                    // index 2. With one value, date2 equals date1.
                    iLastIndex = ((object[])docCalendar.GetItemValue("CalendarDateTime")).Length;
                    iLastIndex--;
                    if (!((object[])docCalendar.GetItemValue("CalendarDateTime"))[iLastIndex].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("CalendarDateTime"))[iLastIndex].ToString()))
                        {
                            date2 = ((DateTime)((object[])docCalendar.GetItemValue("CalendarDateTime"))[iLastIndex]);
                        }
                        else if (((object[])docCalendar.GetItemValue("CalendarDateTime"))[iLastIndex].ToString() == null)
                            date2 = System.DateTime.MinValue;
                        else
                            date2 = System.DateTime.MinValue;
                    }

                    // RepeatInstanceDates gives its first and last values by the same steps as
                    // CalendarDateTime. The full list is read again further down to build
                    // customdata.
                    int j = 0;
                    DateTime RepeatInstanceAllDates = DateTime.MinValue;
                    DateTime RepeatInstanceDate2 = DateTime.MinValue;
                    if (!((object[])docCalendar.GetItemValue("RepeatInstanceDates"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("RepeatInstanceDates"))[0].ToString()))
                        {
                            RepeatInstanceAllDates = ((DateTime)((object[])docCalendar.GetItemValue("RepeatInstanceDates"))[0]);
                        }
                        else if (((object[])docCalendar.GetItemValue("RepeatInstanceDates"))[0].ToString() == null)
                            RepeatInstanceAllDates = System.DateTime.MinValue;
                        else
                            RepeatInstanceAllDates = System.DateTime.MinValue;
                    }
                    j = ((object[])docCalendar.GetItemValue("RepeatInstanceDates")).Length;
                    j--;
                    if (!((object[])docCalendar.GetItemValue("RepeatInstanceDates"))[j].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("RepeatInstanceDates"))[j].ToString()))
                        {
                            RepeatInstanceDate2 = ((DateTime)((object[])docCalendar.GetItemValue("RepeatInstanceDates"))[j]);
                        }
                        else if (((object[])docCalendar.GetItemValue("RepeatInstanceDates"))[j].ToString() == null)
                            RepeatInstanceDate2 = System.DateTime.MinValue;
                        else
                            RepeatInstanceDate2 = System.DateTime.MinValue;
                    }

                    // lastDate, RepeatUntil and RepeatStartDate each give only their first value,
                    // by the same DBNull and empty-text checks.
                    if (!((object[])docCalendar.GetItemValue("lastDate"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("lastDate"))[0].ToString()))
                        {
                            dtLast = ((DateTime)((object[])docCalendar.GetItemValue("lastDate"))[0]);
                        }
                        else if (((object[])docCalendar.GetItemValue("lastDate"))[0].ToString() == null)
                            dtLast = System.DateTime.MinValue;
                        else
                            dtLast = System.DateTime.MinValue;
                    }

                    if (!((object[])docCalendar.GetItemValue("RepeatUntil"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("RepeatUntil"))[0].ToString()))
                        {
                            dtUntil = ((DateTime)((object[])docCalendar.GetItemValue("RepeatUntil"))[0]);
                        }
                        else if (((object[])docCalendar.GetItemValue("RepeatUntil"))[0].ToString() == null)
                            dtUntil = System.DateTime.MinValue;
                        else
                            dtUntil = System.DateTime.MinValue;
                    }

                    if (!((object[])docCalendar.GetItemValue("RepeatStartDate"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("RepeatStartDate"))[0].ToString()))
                        {
                            dtStart = ((DateTime)((object[])docCalendar.GetItemValue("RepeatStartDate"))[0]);
                        }
                        else if (((object[])docCalendar.GetItemValue("RepeatStartDate"))[0].ToString() == null)
                            dtStart = System.DateTime.MinValue;
                        else
                            dtStart = System.DateTime.MinValue;
                    }

                    // EndDate is cast first. If the cast throws, the fallback splits the text of
                    // the EndDate item on '-' and reads the three parts as year, month and day, in
                    // that order. Text of any other shape throws from inside the catch, and that
                    // exception reaches the outer handler.
                    if (!((object[])docCalendar.GetItemValue("EndDate"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("EndDate"))[0].ToString()))
                        {
                            try
                            {
                                dtEndDate = ((DateTime)((object[])docCalendar.GetItemValue("EndDate"))[0]);
                            }
                            catch (Exception ex1)
                            {
                                string[] strTempEndDate = ((object[])_DocCalendar.GetItemValue("EndDate"))[0].ToString().Split('-');
                                dtEndDate = new DateTime(Convert.ToInt32(strTempEndDate[0]), Convert.ToInt32(strTempEndDate[1]), Convert.ToInt32(strTempEndDate[2]));
                            }
                        }
                        else
                            dtEndDate = System.DateTime.MinValue;
                    }

                    // EndDateTime has no text fallback, so a value that is not a DateTime throws
                    // to the outer catch.
                    if (!((object[])docCalendar.GetItemValue("EndDateTime"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("EndDateTime"))[0].ToString()))
                        {
                            dtEndDateTime = ((DateTime)((object[])docCalendar.GetItemValue("EndDateTime"))[0]);
                        }
                        else
                            dtEndDateTime = System.DateTime.MinValue;
                    }

                    // StartDate uses the same cast-then-split fallback as EndDate.
                    if (!((object[])docCalendar.GetItemValue("StartDate"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("StartDate"))[0].ToString()))
                        {
                            try
                            {
                                dtStartDate = ((DateTime)((object[])docCalendar.GetItemValue("StartDate"))[0]);
                            }
                            catch (Exception ex1)
                            {
                                string[] strTempEndDate = ((object[])_DocCalendar.GetItemValue("StartDate"))[0].ToString().Split('-');
                                dtStartDate = new DateTime(Convert.ToInt32(strTempEndDate[0]), Convert.ToInt32(strTempEndDate[1]), Convert.ToInt32(strTempEndDate[2]));
                            }
                        }
                        else
                            dtStartDate = System.DateTime.MinValue;
                    }

                    // STARTDATETIME fills dtStartTime, which is declared before the try, so the
                    // error log can show the start time of a document that fails later on.
                    if (!((object[])docCalendar.GetItemValue("STARTDATETIME"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("STARTDATETIME"))[0].ToString()))
                        {
                            dtStartTime = ((DateTime)((object[])docCalendar.GetItemValue("STARTDATETIME"))[0]);
                        }
                        else
                            dtStartTime = System.DateTime.MinValue;
                    }

                    // StartTime is cast only when its runtime type is DateTime. A text value
                    // therefore gives MinValue here instead of throwing.
                    if (!((object[])docCalendar.GetItemValue("StartTime"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("StartTime"))[0].ToString()) && ((object[])docCalendar.GetItemValue("StartTime"))[0].GetType().ToString().Equals("System.DateTime"))
                        {
                            dtStartTime1 = ((DateTime)((object[])docCalendar.GetItemValue("StartTime"))[0]);
                        }
                        else
                            dtStartTime1 = System.DateTime.MinValue;
                    }

                    if (!((object[])docCalendar.GetItemValue("EndTime"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("EndTime"))[0].ToString()))
                        {
                            dtEndTime = ((DateTime)((object[])docCalendar.GetItemValue("EndTime"))[0]);
                        }
                        else
                            dtEndTime = System.DateTime.MinValue;
                    }

                    // An empty RepeatFor means a count of 0. Any other value goes through
                    // Convert.ToInt32, and text that is not a number throws to the outer catch.
                    int calendarRepeatFor = 0;

                    if (((object[])docCalendar.GetItemValue("RepeatFor"))[0].ToString() == "")
                    {
                        calendarRepeatFor = 0;
                    }
                    else
                    {
                        calendarRepeatFor = Convert.ToInt32(((object[])docCalendar.GetItemValue("RepeatFor"))[0]);
                    }

                    // customdata collects every repeat instance date as DateTime.ToString(), so
                    // its format follows the current culture. The dates are separated by commas,
                    // for example three instances give "d1,d2,d3". Values equal to MinValue are
                    // skipped, and every value is cast to DateTime.
                    string customdata = "";
                    DateTime RepeatInstanceDates = DateTime.MinValue;
                    DateTime RepeatInstanceDates1 = DateTime.MinValue;
                    if (((object[])docCalendar.GetItemValue("RepeatInstanceDates")).Length > 0)
                    {
                        if (!((object[])docCalendar.GetItemValue("RepeatInstanceDates"))[0].Equals(System.DBNull.Value))
                        {
                            if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("RepeatInstanceDates"))[0].ToString()))
                            {
                                RepeatInstanceDates = ((DateTime)((object[])docCalendar.GetItemValue("RepeatInstanceDates"))[0]);
                                for (int iCount = 0; iCount < ((object[])docCalendar.GetItemValue("RepeatInstanceDates")).Length; iCount++)
                                {
                                    RepeatInstanceDates1 = ((DateTime)((object[])docCalendar.GetItemValue("RepeatInstanceDates"))[iCount]);
                                    if (RepeatInstanceDates1 != System.DateTime.MinValue)
                                    {
                                        customdata = customdata + RepeatInstanceDates1.ToString() + ",";
                                    }

                                }
                                if (customdata != null && customdata != "")
                                    customdata = customdata.Remove(customdata.Length - 1);
                                else
                                    customdata = "";
                            }
                        }
                        else
                            customdata = "";
                    }
                    else
                        customdata = "";

                    // When RepeatInstanceDates gave no dates, the RepeatDates item is collected
                    // into customdata by the same steps.
                    if (customdata == "" || customdata == null)
                    {
                        if (((object[])docCalendar.GetItemValue("RepeatDates")).Length > 0)
                        {
                            if (!((object[])docCalendar.GetItemValue("RepeatDates"))[0].Equals(System.DBNull.Value))
                            {
                                if (!string.IsNullOrEmpty(((object[])docCalendar.GetItemValue("RepeatDates"))[0].ToString()))
                                {
                                    RepeatInstanceDates = ((DateTime)((object[])docCalendar.GetItemValue("RepeatDates"))[0]);
                                    for (int iCount = 0; iCount < ((object[])docCalendar.GetItemValue("RepeatDates")).Length; iCount++)
                                    {
                                        RepeatInstanceDates1 = ((DateTime)((object[])docCalendar.GetItemValue("RepeatDates"))[iCount]);
                                        if (RepeatInstanceDates1 != System.DateTime.MinValue)
                                        {
                                            customdata = customdata + RepeatInstanceDates1.ToString() + ",";
                                        }

                                    }
                                    if (customdata != null && customdata != "")
                                        customdata = customdata.Remove(customdata.Length - 1);
                                    else
                                        customdata = "";
                                }
                            }
                            else
                                customdata = "";
                        }
                        else
                            customdata = "";
                    }


                    // Alarms is read with "as string", so a non-string first value yields null.
                    // Both null and empty then fall back to the text form of $Alarm.
                    string alarmType = "";

                    if (((object[])docCalendar.GetItemValue("Alarms"))[0] != null && ((object[])docCalendar.GetItemValue("Alarms"))[0].ToString() != string.Empty)
                    {
                        alarmType = ((object[])docCalendar.GetItemValue("Alarms"))[0] as string;
                    }
                    if (alarmType == null || alarmType == "")
                    {
                        if (((object[])docCalendar.GetItemValue("$Alarm"))[0] != null && ((object[])docCalendar.GetItemValue("$Alarm"))[0].ToString() != string.Empty)
                        {
                            alarmType = ((object[])docCalendar.GetItemValue("$Alarm"))[0].ToString();
                        }
                    }

                    // $AlarmOffset is trimmed and converted to an int. It stays 0 when the value
                    // is DBNull or empty, and text that is not a number throws to the outer catch.
                    string alarmOffsetlValue = "";
                    int alarmOffsetvalue = 0;

                    if (!((object[])docCalendar.GetItemValue("$AlarmOffset"))[0].Equals(System.DBNull.Value))
                    {
                        alarmOffsetlValue = ((object[])docCalendar.GetItemValue("$AlarmOffset"))[0].ToString();
                        if (alarmOffsetlValue != null && alarmOffsetlValue != "")
                        {
                            alarmOffsetlValue = alarmOffsetlValue.Trim();
                            alarmOffsetvalue = Convert.ToInt32(alarmOffsetlValue);
                        }
                    }

                    // The folder name is passed to getAttachment and is also written into the
                    // second and third columns of the row.
                    string attachmentFolderName = "Calendar";
                    string strAttachments = null;
                    // Attachments are fetched only when a $File item exists. Otherwise
                    // strAttachments stays null in the row.
                    if (docCalendar.HasItem("$File"))
                    {
                        strAttachments = getAttachment(docCalendarDoc, attachmentFolderName, attachmentPath);
                    }
                    // Add takes its values by position, so their order must match the column order
                    // of CalendarTable. A column added, removed or moved there needs the same
                    // change here. The leading 0 and the literal "False" are fixed values for
                    // every row.
                    DataRowCollection calSettingTablTemp = CalendarTable.Rows;
                    calSettingTablTemp.Add(0, attachmentFolderName, attachmentFolderName, appointmentType, apptUNID, body, bodyType, altChair, categorylist, chair, publicAccess, busyPriority, strSubject, conferenceCallInfo, dispAlarms, dispAlarmsRead, dispAppointmentType, dispDuration, dispDuration_1, dispRepeatAdjust, dispRepeatDateList, dispRepeateDates, dispRepeateText, dispRestrictAttendence, encrypt, dtEndDate, dtEndDateTime, endTimeZone, enterBlindCopyTo, enterCopyTo, enterSendTo, form, strFrom, strLocation, notes, onlineLocation, onlineMeeting, onlinePlace, resources, returnReceipt, dtStartDate, dtStartTime, dtStartTime1, startTimeZone, strAltFYINames, altOptionalAttendeesNames, strRequiredAttendees, strUpdateSequence, strBlindCopyTo, strCopyTo, strDeliveryReport, strdispRepeateDateList, strdispNum, dtEndTime, strINetBlindCopyTo, strINetCopyTo, strINetSendTo, strIsExternal, strMeetingPassword, strMeetingType, strOrgRepeat, strPresenters, strRepeatAdjust, calendarRepeatFor, strRepeatForUnit, strRepeatHow, strRepeatInterval, strRepeats, dtStart, strRepeatUnit, dtUntil, strRepeatWeekends, strSendTo, "False", strAttachments, dtLast, date1, date2, RepeatInstanceAllDates, RepeatInstanceDate2, alarmType, alarmOffsetvalue);
                    // The row just added is the last row, and it is read back so its ApptUNID
                    // column can be checked.
                    DataRow calrow = CalendarTable.Rows[CalendarTable.Rows.Count - 1];
                    if (calrow != null)
                    {
                        int days = 0;
                        string[] reoccuring = null;
                        string[] strrepeatadjust = null;
                        // customdata is always a string by this point, so reoccuring is always
                        // set. An empty string splits into one element, so a length above 1 means
                        // at least two dates.
                        if (customdata != null)
                        {
                            reoccuring = customdata.Split(',');
                        }
                        // A RepeatInterval that is not a number throws to the outer catch.
                        if (strRepeatInterval != "" && strRepeatInterval != null)
                            days = Convert.ToInt32(strRepeatInterval);
                        if (strRepeatAdjust != null && strRepeatAdjust != "")
                        {
                            strrepeatadjust = strRepeatAdjust.Split(';');
                        }
                        // The branches are tested in order. Unit "C" always uses the custom path.
                        // "Y" or "YD" use it only when the interval is above 1, so "Y" with 2 goes
                        // custom, while "Y" with 1 falls through to the later tests. "MD" or "MP"
                        // need at least two RepeatAdjust entries. The first three branches skip
                        // ApptUNIDs already in m_objListOfAppt.
                        if (strRepeatUnit == "C")
                        {
                            if (!m_objListOfAppt.Contains(calrow["ApptUNID"].ToString()))
                                setCustomReccurrance(calrow, customdata);
                        }
                        else if ((strRepeatUnit == "Y" || strRepeatUnit == "YD") && days > 1)
                        {
                            if (!m_objListOfAppt.Contains(calrow["ApptUNID"].ToString()))
                                setCustomReccurrance(calrow, customdata);
                        }
                        else if ((strRepeatUnit == "MD" || strRepeatUnit == "MP") && strrepeatadjust != null && strrepeatadjust.Length > 1)
                        {
                            if (!m_objListOfAppt.Contains(calrow["ApptUNID"].ToString()))
                                setCustomReccurrance(calrow, customdata);
                        }
                        else if ((strRepeats == "" || strRepeats == null) && reoccuring.Length > 1)
                        {
                            setCustomReccurrance(calrow, customdata);
                        }
                        else
                        {
                            // Everything else is handled as a single item. An ApptUNID already in
                            // m_objListOfAppt is only logged at debug level. An encrypted document
                            // is counted in m_iEncryptedCalendar and no item is created for it.
                            // This method reads m_objListOfAppt but never adds to it.
                            if (m_objListOfAppt.Contains(calrow["ApptUNID"].ToString()))
                            {
                                m_objLogFile.Debug("Duplicate Calender ApptUNID::" + calrow["ApptUNID"].ToString() + ".  Subject::" + strSubject);
                            }
                            else
                            {
                                if (!docCalendarDoc.IsEncrypted)
                                {
                                    createCalenderItem(calrow, customdata);
                                }
                                else
                                    m_iEncryptedCalendar++;

                            }
                        }
                        // The row is taken out again once it has been handled, so CalendarTable
                        // only stages it. An exception thrown between the Add and this line skips
                        // the removal.
                        CalendarTable.Rows.Remove(calrow);
                    }
                }
            }
            catch (Exception exp)
            {
                // The migration log gets the NSF folder path, the subject, the sender, the start
                // time and the NoteID. Values not read before the failure appear as null or
                // MinValue.
                updateMigrationLogFile(m_strNsfFolderPath,strSubject, strFrom, dtStartTime.ToString(), "addCalendarTableData() : " + exp.Message, docCalendarDoc.NoteID.ToString());
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> addCalendarTableData() : " + exp.Message);
                m_objLogFile.Error("Stack Strace :: " + exp.StackTrace);
            }
            finally
            {
                // The COM reference is released whether the document was converted, skipped or
                // failed. Setting the parameter to null only clears this method's local copy.
                if (docCalendarDoc != null)
                {
                    Marshal.ReleaseComObject(docCalendarDoc);
                }
                docCalendarDoc = null;
            }
        }
        #endregion calendarMapping
    }
}
