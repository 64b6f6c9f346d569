/*
 * Turns one source calendar row into a saved appointment in the destination folder, reading each
 * column from the DataRow and copying it onto a new Redemption appointment. createCalenderItem
 * first fills the plain fields, then picks start and end times from the repeat and
 * appointment-type flags, and for repeating rows builds a recurrence pattern whose type-specific
 * part is delegated by unit code, for example to createDailyReccurrance. The date list passed in
 * is handed through unchanged to those helpers. Appointment ids of converted rows are added to the
 * shared m_objListOfAppt, and m_iCalenderCnt grows by one per item saved.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Security;
using System.Timers;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using PrinoVex.Lib2007.Mip;
using PrinoVex.Lib2007.NPabcWrap;
using PrinoVex.Lib2007.PAPI;

using log4net;

namespace PrinoVex.MailMigration
{
    internal partial class NsfToPstConversion
    {
        /// <summary>
        /// Builds, fills and saves one appointment for a row; any failure inside the outer try is
        /// logged with the row's subject, sender and start, and the item is then not saved.
        /// NoInlining keeps the method as its own frame, so logged stack traces name it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createCalenderItem(DataRow p_objDataRow, string str_dispRepeatDateList)
        {
            // Set true only when the repeat unit is a known code or is empty; it gates all pattern
            // start, type and end handling below.
            bool bIsCustomRecurrance = false;
            string strRepeats = "";
            // Defaults to "0" so a row without AppointmentType is never treated as an all-day
            // entry.
            string strAppointmentType = "0";
            // These start as null so the finally block can tell whether each COM object was ever
            // obtained before releasing it.
            Redemption.RDOAppointmentItem objCalenderItem = null;
            Redemption.RDORecurrencePattern objRecurrence = null;
            Redemption.RDOItems objCalendarItems = null;
            int endTime;
            // These four casts run before the try, so a DBNull in any of these columns throws out
            // of the method without reaching the catch or the log below.
            DateTime dtStartTime = (DateTime)p_objDataRow["StartTime"];
            DateTime dtEndTime = (DateTime)p_objDataRow["EndTime"];
            DateTime dtStartDateTime = (DateTime)p_objDataRow["STARTDATETIME"];
            DateTime dtEndDateTime = (DateTime)p_objDataRow["EndDateTime"];

            try
            {
                // Instatiate the Calendar item.
                objCalendarItems = m_objDestFolder.Items;
                // The new item takes the folder's default item type and is cast to an appointment,
                // so this expects a calendar folder as the destination.
                objCalenderItem = (Redemption.RDOAppointmentItem)objCalendarItems.Add(m_objDestFolder.DefaultItemType);

                // Set the appointment body.
                if (p_objDataRow["Body"] != DBNull.Value)
                { objCalenderItem.Body = p_objDataRow["Body"].ToString(); }
				else 
				{ m_objLogFile.Debug("Body field is null."); }

                // Set the appointment Subject.
                if (p_objDataRow["Subject"] != DBNull.Value)
                { objCalenderItem.Subject = p_objDataRow["Subject"].ToString(); }
				else 
				{ m_objLogFile.Debug("Subject field is null."); }

                // Set the appointment Category
                string strCategory = p_objDataRow["Categories"].ToString();
                // strCategory is read but the item is filled straight from the row.
                if (p_objDataRow["Categories"] != DBNull.Value)
                { objCalenderItem.Categories = p_objDataRow["Categories"].ToString(); }

                // Set the appointment Sender Name(organizer name)
                if (p_objDataRow["From"] != DBNull.Value)
                { objCalenderItem.SenderName = p_objDataRow["From"].ToString(); }
				else 
				{ m_objLogFile.Debug("From field is null."); }

                // Set the appointment SendTo(To Recipients).
                if (p_objDataRow["SendTo"] != DBNull.Value)
                { objCalenderItem.To = p_objDataRow["SendTo"].ToString(); }
                else 
				{ m_objLogFile.Debug("SendTo field is null."); }

                // Set the appointment Location.
                if (p_objDataRow["Location"] != DBNull.Value)
                { objCalenderItem.Location = p_objDataRow["Location"].ToString(); }
                else 
				{ m_objLogFile.Debug("Location field is null."); }

                // Set the appointment Resources.
                if (p_objDataRow["Resources"] != DBNull.Value)
                { objCalenderItem.Resources = p_objDataRow["Resources"].ToString(); }
                else 
				{ m_objLogFile.Debug("Resources field is null."); }

                # region Set Public and Chair Option in Property
                // A failure in the privacy or organizer step is only logged; the rest of the item
                // is still built and saved.
                try
                {
                    // Anything but "1", including a DBNull (whose text is empty), marks the item
                    // private.
                    if (p_objDataRow["PublicAccess"].ToString() != "1")
                    { objCalenderItem.Sensitivity = (int)Redemption.rdoSensitivity.olPrivate; }

                    if (p_objDataRow["Chair"].ToString() != "")
                    {
                        string strOrganizer = p_objDataRow["Chair"].ToString();
                        // Keeps the first '/'-separated part of the chair name and strips "CN=",
                        // so "CN=A B/O=X" becomes "A B", which is then added as the originator
                        // recipient.
                        string[] arrNameSpllit = strOrganizer.Split('/');
                        string strTempEmailAdd = arrNameSpllit[0];

                        strTempEmailAdd = strTempEmailAdd.Replace("CN=", "");
                        //Mark the added recipient as organizer
                        Redemption.RDORecipient objOrganizer = objCalenderItem.Recipients.AddEx(strTempEmailAdd, "", "SMTP", Redemption.rdoMailRecipientType.olOriginator);
                        // The recipient is read back by the Index that AddEx returned, and the
                        // given property tag and value are written onto that entry.
                        objCalenderItem.Recipients[objOrganizer.Index].Fields[0x5FFD0003] = 3;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("NsfToPstConversion class -> createCalenderItem()[Private and Chair fields] : " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);// added to get stack trace
                }
                # endregion Set Public and Chair Option in Property

                #region Repeats
                // Null or missing Repeats leaves this empty, which the test below treats as
                // non-repeating.
                strRepeats = "";
                if (p_objDataRow["Repeats"] != DBNull.Value)
                { strRepeats = p_objDataRow["Repeats"].ToString(); }
				else 
				{ m_objLogFile.Debug("Repeats field is null."); }
				
                // For a non-repeating row the start and end are built from the date part of
                // STARTDATETIME or EndDateTime and the time of day from StartTime or EndTime, e.g.
                // the start day with a 09:30 StartTime gives that day at 09:30.
                if (strRepeats != "1")
                {
                    DateTime dtNewConvStartTime = new DateTime(dtStartDateTime.Year, dtStartDateTime.Month, dtStartDateTime.Day, dtStartTime.Hour, dtStartTime.Minute, dtStartTime.Second);
                    DateTime dtNewConvEndTime = new DateTime(dtEndDateTime.Year, dtEndDateTime.Month, dtEndDateTime.Day, dtEndTime.Hour, dtEndTime.Minute, dtEndTime.Second);

                    // The full STARTDATETIME is used only when day, month and year all differ from
                    // StartTime; in every other case the combined value from above is used.
                    if (dtStartDateTime.Day != dtStartTime.Day && dtStartDateTime.Month != dtStartTime.Month && dtStartDateTime.Year != dtStartTime.Year)
                    { objCalenderItem.Start = dtStartDateTime; }
                    else
                    { objCalenderItem.Start = dtNewConvStartTime; }

                    if (dtEndDateTime.Day != dtEndTime.Day && dtEndDateTime.Month != dtEndTime.Month && dtEndDateTime.Year != dtEndTime.Year)
                    { objCalenderItem.End = dtEndDateTime; }
                    else
                    { objCalenderItem.End = dtNewConvEndTime; }

                    // Non-repeating rows with an id are recorded in the shared appointment list.
                    if (p_objDataRow["ApptUNID"].ToString() != "")
                    {
                        m_objListOfAppt.Add(p_objDataRow["ApptUNID"].ToString());
                    }
                }
                else
                {
                    // A repeating row takes its start and end straight from the combined date-time
                    // columns; the recurrence pattern set later decides the series.
                    objCalenderItem.Start = (DateTime)p_objDataRow["STARTDATETIME"];
                    objCalenderItem.End = (DateTime)p_objDataRow["EndDateTime"];
                }
                #endregion Repeats

                #region Entry is all day event or Multi-Day.
                if (p_objDataRow["AppointmentType"] != DBNull.Value)
                { strAppointmentType = p_objDataRow["AppointmentType"].ToString(); }
				else 
				{ m_objLogFile.Debug("AppointmentType field is null."); }

                // Type "2" overrides the start and end chosen above with whole-day dates; the end
                // is moved one day later, so an entry whose EndDate is the third day ends at the
                // start of the fourth.
                if (strAppointmentType == "2")
                {
                    objCalenderItem.Start = (DateTime)p_objDataRow["StartDate"];
                    DateTime dtEndDate = (DateTime)p_objDataRow["EndDate"];
                    if (dtEndDate != DateTime.MinValue)
                    {
                        dtEndDate = dtEndDate.AddDays(1);
                    }
                    objCalenderItem.End = dtEndDate;
                    objCalenderItem.AllDayEvent = true;
                    // A non-repeating all-day row also passed the id check in the Repeats branch,
                    // so its id can be added to the list twice.
                    if (p_objDataRow["ApptUNID"].ToString() != "")
                    {
                        m_objListOfAppt.Add(p_objDataRow["ApptUNID"].ToString());
                    }
                }
                #endregion Entry is all day event or Multi-Day.

                #region FYI Name
                if (p_objDataRow["AltFYINames"] != DBNull.Value)
                { objCalenderItem.BCC = (string)p_objDataRow["AltFYINames"]; }
				else 
                { m_objLogFile.Debug("AltFYINames field is null."); }
                #endregion FYI Name

                #region Optional Attendee
                if (p_objDataRow["AltOptionalNames"] != DBNull.Value)
                { objCalenderItem.OptionalAttendees = (string)p_objDataRow["AltOptionalNames"]; }
                else 
				{ m_objLogFile.Debug("AltOptionalNames field is null."); }
                #endregion Optional Attendee

                #region Required Attendee
                if (p_objDataRow["AltRequiredNames"] != DBNull.Value)
                { objCalenderItem.RequiredAttendees = (string)p_objDataRow["AltRequiredNames"]; }
                else 
				{ m_objLogFile.Debug("AltRequiredNames field is null."); }
                #endregion Required Attendee

                #region Busy Priority
                if (p_objDataRow["BusyPriority"] != DBNull.Value)
                {
                    string strBusyPriority = p_objDataRow["BusyPriority"].ToString();

                    // Only "1" and "2" are mapped; any other value leaves the item's default busy
                    // status in place.
                    switch (strBusyPriority)
                    {
                        case "1":
                            objCalenderItem.BusyStatus = Redemption.rdoBusyStatus.olBusy;
                            break;
                        case "2":
                            objCalenderItem.BusyStatus = Redemption.rdoBusyStatus.olFree;
                            break;
                    }
                }
                else 
				{ 
						m_objLogFile.Debug("$BusyPriority field is null."); 
				}
                #endregion Busy Priority

                string strReminderFlag = "";
                if (p_objDataRow["AlarmSet"] != DBNull.Value)
                { strReminderFlag = p_objDataRow["AlarmSet"].ToString(); }
				else 
                { m_objLogFile.Debug("AlarmSet field is null."); }

                #region for Reminder
                // Only an AlarmSet of "1" turns the reminder on; null or any other value turns it
                // off.
                if (strReminderFlag == "1")
                {
                    objCalenderItem.ReminderSet = true;

                    int iReminderMinutes = 0;
                    // The unboxing cast needs an Int32 in AlarmOffset; a DBNull or another numeric
                    // type throws and fails the whole item.
                    iReminderMinutes = (int)p_objDataRow["AlarmOffset"];
                    // Both branches store the absolute value, so an offset of -15 and one of 15
                    // both give a reminder 15 minutes before start.
                    if (iReminderMinutes < 0)
                    {
                        int iTemp = Math.Abs(iReminderMinutes);
                        
                        objCalenderItem.ReminderMinutesBeforeStart = iTemp;
                     }
                    else
                    {
                        int iTemp = Math.Abs(iReminderMinutes);                        
                        objCalenderItem.ReminderMinutesBeforeStart = iTemp;
                    }  
                }
                else
                { objCalenderItem.ReminderSet = false; }

                #endregion Reminder

                /*If Repetert Selected Then Start*/
                if (strRepeats == "1")
                {
                    String[] m_strDateList = null;
                    String strRepeatUnit = "";
                    String strRepeatForUnit = "";
                    String strRepeatHow = "";
                    String strRepeatInterval = "";

                    #region Repeats For
                    if (p_objDataRow["RepeatForUnit"] != DBNull.Value)
                        strRepeatForUnit = p_objDataRow["RepeatForUnit"].ToString();
                    else
                        m_objLogFile.Debug("RepeatForUnit field is null.");
                    #endregion Repeats For

                    #region Repeats Interval
                    if (p_objDataRow["RepeatInterval"] != DBNull.Value)
                        strRepeatInterval = p_objDataRow["RepeatInterval"].ToString();
                    else
                        m_objLogFile.Debug("RepeatInterval field is null.");
                    #endregion Repeats Interval

                    #region Repeats Internal
                    if (p_objDataRow["RepeatUnit"] != DBNull.Value)
                        strRepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                    else
                        m_objLogFile.Debug("RepeatUnit field is null.");
                    #endregion Repeats Internal

                    #region set Recurrance object.
                    // The pattern object is fetched for every repeating row, even when the unit
                    // code below is not recognised and no pattern fields are then set.
                    objRecurrence = objCalenderItem.GetRecurrencePattern();
                    if (p_objDataRow["ApptUNID"].ToString() != "")
                    {
                        m_objListOfAppt.Add(p_objDataRow["ApptUNID"].ToString());
                    }
                    #endregion set Recurrance object.

                    #region set custom fields for appointment containg Recurrance.
                    // These six unit codes each have a case in the switch below; any other
                    // non-empty code leaves the flag false, so no start, type or end is written to
                    // the pattern.
                    if (strRepeatUnit == "D" || strRepeatUnit == "YD" || strRepeatUnit == "W" || strRepeatUnit == "MD" || strRepeatUnit == "MP" || strRepeatUnit == "Y")
                    {
                        bIsCustomRecurrance = true;
                    }

                    // An empty unit on a repeating row is renamed "C", which no case matches, so
                    // it reaches setCustomReccurrance through the default branch.
                    if (strRepeats == "1" && strRepeatUnit == "")
                    {
                        bIsCustomRecurrance = true;
                        strRepeatUnit = "C";//Notes custom
                    }
                    #endregion set custom fields

                    #region Repeat and set Custom entry.
                    // The pattern start must be set here before the type-specific helper runs,
                    // because createDailyReccurrance reads the pattern's StartTime to work out end
                    // dates.
                    if (bIsCustomRecurrance)
                    {
                        // dtRepeatStartDate stays DateTime.MinValue when the row has no
                        // RepeatStartDate, and the end-date code below builds instance times from
                        // it either way.
                        DateTime dtRepeatStartDate = DateTime.MinValue;
                        DateTime dtRepeatInstStartDate = DateTime.MinValue;
                        DateTime dtRepeatInstEndDate = DateTime.MinValue;
                        // A failure while setting the start date is only logged at Debug level;
                        // the pattern type and end are still attempted.
                        try
                        {
                            // With no RepeatStartDate the start falls back to
                            // RepeatInstStartDateTime, and to CalendarStartDateTime when that is
                            // also the minimum value.
                            if (DateTime.MinValue == (DateTime)p_objDataRow["RepeatStartDate"])
                            {
                                if (DateTime.MinValue == (DateTime)p_objDataRow["RepeatInstStartDateTime"])
                                {
                                    objRecurrence.PatternStartDate = (DateTime)p_objDataRow["CalendarStartDateTime"];
                                }
                                else
                                {
                                    objRecurrence.PatternStartDate = (DateTime)p_objDataRow["RepeatInstStartDateTime"];
                                }
                            }
                            else
                            {
                                DateTime dtTempRepeatStartDate = (DateTime)p_objDataRow["RepeatStartDate"];
                                // If the time of day of RepeatStartDate differs from
                                // STARTDATETIME, the date is kept and the time replaced, e.g. a
                                // RepeatStartDate at midnight with STARTDATETIME at 14:00 gives
                                // that date at 14:00.
                                if (dtTempRepeatStartDate.Hour != dtStartDateTime.Hour || dtTempRepeatStartDate.Minute != dtStartDateTime.Minute || dtTempRepeatStartDate.Second != dtStartDateTime.Second)
                                {
                                    // The time comes from StartTime only when STARTDATETIME is
                                    // DateTime.MinValue; otherwise it comes from STARTDATETIME.
                                    if (dtStartDateTime == DateTime.MinValue && dtStartDateTime.Hour == 0 && dtStartDateTime.Minute == 0 && dtStartDateTime.Second == 0)
                                    {
                                        dtRepeatStartDate = new DateTime(dtTempRepeatStartDate.Year, dtTempRepeatStartDate.Month, dtTempRepeatStartDate.Day, dtStartTime.Hour, dtStartTime.Minute, dtStartTime.Second);
                                    }
                                    else
                                    {
                                        dtRepeatStartDate = new DateTime(dtTempRepeatStartDate.Year, dtTempRepeatStartDate.Month, dtTempRepeatStartDate.Day, dtStartDateTime.Hour, dtStartDateTime.Minute, dtStartDateTime.Second);
                                    }
                                }
                                else
                                {
                                    dtRepeatStartDate = dtTempRepeatStartDate;
                                }
                                objRecurrence.PatternStartDate = dtRepeatStartDate;
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Debug("CreateCalendarItem()-> Set Recurrance Start Date :: " + ex.Message);
                            m_objLogFile.Debug("STack STrace :: " + ex.StackTrace);
                        }
                        // "YD" and "Y" both go to createYearly, and only the yearly helper takes
                        // no date list.
                        switch (strRepeatUnit)
                        {
                            case ("D"):
                                createDailyReccurrance(ref objRecurrence,p_objDataRow,str_dispRepeatDateList);
                                break;
                            case ("YD"):
                                createYearly(ref objRecurrence, p_objDataRow);
                                break;
                            case ("W"):  //Week
                                createWeeklyReccurrance(ref objRecurrence,p_objDataRow,str_dispRepeatDateList);
                                break;
                            case ("MD"):
                                createMonthlybyDate(ref objRecurrence,p_objDataRow,str_dispRepeatDateList);
                                break;
                            case ("MP"):
                                createMonthlybyDay(ref objRecurrence,p_objDataRow,str_dispRepeatDateList);
                                break;
                            case ("Y"):
                                createYearly(ref objRecurrence, p_objDataRow);
                                break;
                            default:
                                setCustomReccurrance(p_objDataRow,str_dispRepeatDateList);
                                break;
                        }
                        if (p_objDataRow["RepeatHow"] != DBNull.Value) 
                            strRepeatHow = p_objDataRow["RepeatHow"].ToString();
						else 
						{ m_objLogFile.Debug("RepeatHow field is null."); }
                        // Only RepeatHow "U" sets an end date here; other values leave the end to
                        // what the type-specific helper set, such as a count or end date in the
                        // daily case.
                        if (strRepeatHow == "U")
                        {
                            // This cast sits outside the inner try, so a DBNull here fails the
                            // whole item instead of only the end-date step.
                            DateTime dtRepeatInstEndDateTime = (DateTime)p_objDataRow["RepeatInstEndDateTime"];
                            try
                            {
                                // The end date is taken from the first usable source: RepeatUntil,
                                // then RepeatInstEndDateTime or CalendarEndDateTime when LastDate
                                // is the minimum, else LastDate.
                                if (DateTime.MinValue != (DateTime)p_objDataRow["RepeatUntil"])
                                {
                                    DateTime dtRepeatUntil = (DateTime)p_objDataRow["RepeatUntil"];

                                    // The time of day comes from EndTime only when EndDateTime is
                                    // DateTime.MinValue; otherwise it comes from EndDateTime.
                                    if (dtEndDateTime == DateTime.MinValue && dtEndDateTime.Hour == 0 && dtEndDateTime.Minute == 0 && dtEndDateTime.Second == 0)
                                    {
                                        dtRepeatInstEndDate = new DateTime(dtRepeatUntil.Year, dtRepeatUntil.Month, dtRepeatUntil.Day, dtEndTime.Hour, dtEndTime.Minute, dtEndTime.Second);
                                        dtRepeatInstStartDate = new DateTime(dtRepeatStartDate.Year, dtRepeatStartDate.Month, dtRepeatStartDate.Day, dtEndTime.Hour, dtEndTime.Minute, dtEndTime.Second);
                                    }
                                    else
                                    {
                                        dtRepeatInstEndDate = new DateTime(dtRepeatUntil.Year, dtRepeatUntil.Month, dtRepeatUntil.Day, dtEndDateTime.Hour, dtEndDateTime.Minute, dtEndDateTime.Second);
                                        dtRepeatInstStartDate = new DateTime(dtRepeatStartDate.Year, dtRepeatStartDate.Month, dtRepeatStartDate.Day, dtEndDateTime.Hour, dtEndDateTime.Minute, dtEndDateTime.Second);
                                    }
                                    // Both arguments share the repeat start date and differ only
                                    // in time of day, start time versus end time, e.g. 09:00 and
                                    // 10:30; the out value becomes the pattern's Duration.
                                    calculateTimeDuration(dtRepeatStartDate, dtRepeatInstStartDate, out endTime);
                                    objRecurrence.Duration = endTime;
                                    objRecurrence.PatternEndDate = dtRepeatInstEndDate;
                                }
                                else if (DateTime.MinValue == (DateTime)p_objDataRow["LastDate"])
                                {
                                    // When RepeatInstEndDateTime is also the minimum value,
                                    // CalendarEndDateTime is used as the end and no Duration is
                                    // set.
                                    if (DateTime.MinValue == (DateTime)p_objDataRow["RepeatInstEndDateTime"])
                                    {
                                        objRecurrence.PatternEndDate = (DateTime)p_objDataRow["CalendarEndDateTime"];
                                    }
                                    else
                                    {
                                        // EndTime is re-read from the row here, so this branch
                                        // uses the column's own value.
                                        dtEndTime = (DateTime)p_objDataRow["EndTime"];
                                        if (dtEndDateTime == DateTime.MinValue && dtEndDateTime.Hour == 0 && dtEndDateTime.Minute == 0 && dtEndDateTime.Second == 0)
                                        {
                                            dtRepeatInstEndDate = new DateTime(dtRepeatInstEndDateTime.Year, dtRepeatInstEndDateTime.Month, dtRepeatInstEndDateTime.Day, dtEndTime.Hour, dtEndTime.Minute, dtEndTime.Second);
                                            dtRepeatInstStartDate = new DateTime(dtRepeatStartDate.Year, dtRepeatStartDate.Month, dtRepeatStartDate.Day, dtEndTime.Hour, dtEndTime.Minute, dtEndTime.Second);
                                        }
                                        else
                                        {
                                            dtRepeatInstStartDate = new DateTime(dtRepeatStartDate.Year, dtRepeatStartDate.Month, dtRepeatStartDate.Day, dtEndDateTime.Hour, dtEndDateTime.Minute, dtEndDateTime.Second);
                                            dtRepeatInstStartDate = new DateTime(dtRepeatStartDate.Year, dtRepeatStartDate.Month, dtRepeatStartDate.Day, dtEndDateTime.Hour, dtEndDateTime.Minute, dtEndDateTime.Second);
                                        }
                                        calculateTimeDuration(dtRepeatStartDate, dtRepeatInstStartDate, out endTime);
                                        objRecurrence.Duration = endTime;
                                        // In this branch the pattern end is the raw
                                        // RepeatInstEndDateTime value, time included.
                                        objRecurrence.PatternEndDate = dtRepeatInstEndDateTime;
                                    }
                                }
                                else
                                {
                                    // LastDate supplies the end date; its time of day is replaced
                                    // with the end time chosen by the same MinValue test as above.
                                    DateTime dtTempLastDate = (DateTime)p_objDataRow["LastDate"];
                                    if (dtEndDateTime == DateTime.MinValue && dtEndDateTime.Hour == 0 && dtEndDateTime.Minute == 0 && dtEndDateTime.Second == 0)
                                    {
                                        dtRepeatInstEndDate = new DateTime(dtTempLastDate.Year, dtTempLastDate.Month, dtTempLastDate.Day, dtEndTime.Hour, dtEndTime.Minute, dtEndTime.Second);
                                        dtRepeatInstStartDate = new DateTime(dtRepeatStartDate.Year, dtRepeatStartDate.Month, dtRepeatStartDate.Day, dtEndTime.Hour, dtEndTime.Minute, dtEndTime.Second);
                                    }
                                    else
                                    {
                                        dtRepeatInstEndDate = new DateTime(dtTempLastDate.Year, dtTempLastDate.Month, dtTempLastDate.Day, dtEndDateTime.Hour, dtEndDateTime.Minute, dtEndDateTime.Second);
                                        dtRepeatInstStartDate = new DateTime(dtRepeatStartDate.Year, dtRepeatStartDate.Month, dtRepeatStartDate.Day, dtEndDateTime.Hour, dtEndDateTime.Minute, dtEndDateTime.Second);
                                    }
                                    calculateTimeDuration(dtRepeatStartDate, dtRepeatInstStartDate, out endTime);
                                    objRecurrence.Duration = endTime;
                                    objRecurrence.PatternEndDate = dtRepeatInstEndDate;
                                }
                            }
                            catch (Exception ex)
                            {
                                // End-date failures are only logged, so the item is still saved,
                                // possibly with no end date on the pattern.
                                m_objLogFile.Debug("CreateCalendarItem()-> Set Recurrance End Date :: " + ex.Message);
                                m_objLogFile.Error("Stack STrace :: " + ex.StackTrace);
                            }
                        }
                    }
                    #endregion Repeat and set Custom entry.
                }
                /*If Repetert Selected Then End*/

                #region Attachments 
                String attachsPaths = "";
                // A null or empty Attachments column adds nothing.
                if (p_objDataRow["Attachments"] != DBNull.Value)
                {
                    attachsPaths = p_objDataRow["Attachments"].ToString();
                }
                if (attachsPaths != "")
                {
                    // getAttachmentPaths splits the column into paths, and each file is attached
                    // by value at position index + 1, so the first path gets position 1.
                    String[] strAllAttachPath = getAttachmentPaths(attachsPaths);
                    for (Int32 index = 0; index < strAllAttachPath.Length; index++)
                    {
                        objCalenderItem.Attachments.Add(strAllAttachPath[index],Redemption.rdoAttachmentType.olByValue, index + 1, "");
                    }
                }
                #endregion Attachments

                // Save runs only after every step above; the counter and status update follow it,
                // so they count only saved items.
                objCalenderItem.Save();
                m_iCalenderCnt++;
                updateCalenderStatus("1", MessageClass.strFileName);
            }
            catch (Exception e)
            {
                // DBNull.ToString gives an empty string, so null Subject or From columns still log
                // as empty text.
                updateMigrationLogFile(m_strNsfFolderPath,p_objDataRow["Subject"].ToString(),p_objDataRow["From"].ToString(),dtStartDateTime.ToString(), "createCalenderItem() : "+e.Message, "");

                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createCalenderItem() : " + e.Message);
                m_objLogFile.Error(" Stack Strace : " + e.StackTrace);
                m_objLogFile.Error("Subject :: " + p_objDataRow["Subject"].ToString());
                m_objLogFile.Error("STARTDATETIME :: " + p_objDataRow["STARTDATETIME"].ToString());
            }
            finally
            {
                //release objCalenderItem item
                if (objCalenderItem != null)
                {
                    // The item and the items collection are released here on both the success and
                    // the failure path; the folder is left alone because this method did not
                    // create it.
                    Marshal.ReleaseComObject(objCalenderItem);
                }
                objCalenderItem = null;

                //release objCalendarItems item
                if (objCalendarItems != null)
                {
                    Marshal.ReleaseComObject(objCalendarItems);
                }
                objCalendarItems = null;
            }
        }

        /// <summary>
        /// Sets the pattern that createCalenderItem passes in to daily recurrence and, for
        /// RepeatHow "F", limits it by an occurrence count or an end date. Errors, such as a
        /// non-numeric interval, are logged and the pattern is left as far as it got.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createDailyReccurrance(ref Redemption.RDORecurrencePattern objRecurrence, DataRow p_objDataRow, string str_dispRepeatDateList)
        {
            String strInterval = "";
            String strRepeatUnit = "";
            String strRepeatForUnit = "";
            String strRepeatHow = "";
            // iDaysHourDiff holds the negated interval and is added to computed end dates, pulling
            // the end back by that many days; it stays 0 when RepeatInterval is null or empty.
            int numOfOccur = 0;
            int iDaysHourDiff = 0;
            DateTime objEndTimeForY = DateTime.MinValue;
            DateTime dtTemp = DateTime.MinValue;

            try
            {
                #region Repeats Interval
                if (p_objDataRow["RepeatInterval"] != DBNull.Value)
                    strInterval = p_objDataRow["RepeatInterval"].ToString();
                else
                    m_objLogFile.Debug("RepeatInterval field is null.");
                #endregion Repeats Interval

                #region Repeats Type
                // RepeatUnit is read and logged if null, but the daily rules below depend only on
                // RepeatInterval, RepeatForUnit and RepeatHow.
                if (p_objDataRow["RepeatUnit"] != DBNull.Value)
                    strRepeatUnit = p_objDataRow["RepeatUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatUnit field is null.");
				#endregion Repeats Type
				
                #region Repeats For
                if (p_objDataRow["RepeatForUnit"] != DBNull.Value)
                    strRepeatForUnit = p_objDataRow["RepeatForUnit"].ToString();
                else
                    m_objLogFile.Debug("RepeatForUnit field is null.");
				#endregion Repeats For
				
                #region Repeat End / Count
                if (p_objDataRow["RepeatHow"] != DBNull.Value)
                    strRepeatHow = p_objDataRow["RepeatHow"].ToString();
                else
                    m_objLogFile.Debug("RepeatHow field is null.");
				#endregion Repeat End / Count
				
                // Both copies start from the pattern's StartTime, which createCalenderItem sets
                // before this call.
                objEndTimeForY = objRecurrence.StartTime;

                dtTemp = objRecurrence.StartTime;
                objRecurrence.RecurrenceType = Redemption.rdoRecurrenceType.olRecursDaily;  //Type Is Daily
                // An empty interval leaves Interval and the day offset untouched; a value of 0
                // becomes interval 1 and offset -1; any other value n gives interval n and offset
                // -n.
                if (!string.IsNullOrEmpty(strInterval))
                    if (Convert.ToInt32(strInterval) != 0)
                    {
                        objRecurrence.Interval = Convert.ToInt32(strInterval);
                        iDaysHourDiff = Convert.ToInt32(strInterval);
                        iDaysHourDiff = iDaysHourDiff * (-1);
                    }
                    else
                    {
                        objRecurrence.Interval = 1;
                        iDaysHourDiff = -1;
                    }
                String[] strDateList = null;
                // The null test comes second, but a null list still fails it and is never split,
                // so strDateList then stays null.
                if (str_dispRepeatDateList != "" && str_dispRepeatDateList!=null)
                 {
                     strDateList = str_dispRepeatDateList.Split(',');
                 }
                // Only "F" (repeat for a span) bounds the pattern here; other RepeatHow values
                // leave the end to createCalenderItem.
                if (strRepeatHow == "F")
                {
                    // The unboxing cast needs an Int32 in RepeatFor; anything else throws to the
                    // catch.
                    numOfOccur = (int)p_objDataRow["RepeatFor"];
                    int numOfDaysAddInTime = 0;
                    switch (strRepeatForUnit)
                    {
                        case ("D"):
                            // For a span in days the count comes from the supplied date list when
                            // it has entries, else from RepeatFor; a count of 0 or less sets no
                            // limit.
                            if (numOfOccur > 0)
                            {
                                if (strDateList != null)
                                {

                                    if (strDateList.Length > 0)
                                    {
                                        objRecurrence.Occurrences = strDateList.Length;
                                    }
                                    else
                                    {
                                        objRecurrence.Occurrences = numOfOccur;
                                    }
                                }
                                else
                                {
                                    objRecurrence.Occurrences = numOfOccur;
                                }
                            }
                            break;
                        case ("W"):
                            // A span in weeks becomes days: 3 weeks with interval 2 ends 21 - 2 =
                            // 19 days after the start.
                            numOfDaysAddInTime = numOfOccur * 7;
                            objEndTimeForY = objEndTimeForY.AddDays(numOfDaysAddInTime);
                            objEndTimeForY = objEndTimeForY.AddDays(iDaysHourDiff);
                            objRecurrence.PatternEndDate = objEndTimeForY;
                            break;
                        case ("M"):
                            // A span in months ends that many months after the start less the
                            // offset, e.g. 2 months with interval 1 ends one day before the date
                            // two months on.
                            objEndTimeForY = objEndTimeForY.AddMonths(numOfOccur);
                            objEndTimeForY = objEndTimeForY.AddDays(iDaysHourDiff);
                            objRecurrence.PatternEndDate = objEndTimeForY;
                            break;
                        case ("Y"):
                            // Years follow the same rule as months; any other RepeatForUnit value
                            // sets no end at all.
                            objEndTimeForY = objEndTimeForY.AddYears(numOfOccur);
                            objEndTimeForY = objEndTimeForY.AddDays(iDaysHourDiff);
                            objRecurrence.PatternEndDate = objEndTimeForY;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createDailyReccurrance() : " + e.Message);
                m_objLogFile.Error(" Stack Strace : " + e.StackTrace);
            }
        }
    }
}
