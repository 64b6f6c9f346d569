/*
 * Converts one row of a DataTable of Notes calendar fields into a Redemption appointment in the
 * folder held in m_objDestFolder, and also creates contacts folders that set that same field.
 * createCalenderItem copies the text fields and takes Start and End from date and time columns. It
 * turns the Repeats columns into a recurrence pattern whose Duration comes from
 * calculateTimeDuration, adds attachment files, saves the item and counts it in m_iCalenderCnt.
 * createContactTypeFolders leaves its folder in m_objDestFolder, so the item goes to whichever
 * folder that field holds when createCalenderItem runs. Most row errors are logged with the row's
 * date and repeat columns and are not thrown.
 */
using System;
using System.Collections.Generic;
using Redemption;
using System.Data;
using log4net;
using log4net.Config;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
     /// <summary>
     /// Each column read below must exist in the row's table, and date columns must hold DateTime
     /// values because they are cast directly. An exception inside the main try stops the row
     /// before Save, so nothing is stored and the key columns are logged instead.
     /// </summary>
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createCalenderItem(DataRow p_objDataRow)
        {
            // Set by each RepeatForUnit case that builds a pattern. A unit other than D, W, M or Y
            // leaves it false, so no pattern dates or duration are set.
            Boolean blnRepeat = false;
            string strRepeats = null;
            string str = "0";
            RDOAppointmentItem objAppointment = null;
            RDORecurrencePattern objRecurr = null;
            RDOItems objItems = null;
            // Minutes from the start time to the end time of one occurrence, filled by
            // calculateTimeDuration.
            int Duration = 0;

            // StartTime and EndTime supply only the time of day; their date part is always
            // replaced by the date of another column. These casts run before the try, so a missing
            // or non-DateTime value here reaches the caller and not the log.
            DateTime dtrecurrstart = (DateTime)p_objDataRow["StartTime"];  // TimeValue
            DateTime dtrecurrend = (DateTime)p_objDataRow["EndTime"];      // TimeValue
            try
            {
                // The Items collection and the new item are both released in finally, whether the
                // row is saved or fails.
                objItems = m_objDestFolder.Items;
              
                // The folder's default item type must create an appointment; otherwise the cast
                // throws and the row is only logged.
                objAppointment = (RDOAppointmentItem)objItems.Add(m_objDestFolder.DefaultItemType);

                // Text columns use ToString, so a DBNull value becomes an empty string rather than
                // an error.
                objAppointment.Body = p_objDataRow["Body"].ToString();

                objAppointment.Subject = p_objDataRow["Subject"].ToString();

                objAppointment.Categories = p_objDataRow["Categories"].ToString();
                objAppointment.SenderName = p_objDataRow["From"].ToString();
                objAppointment.To = p_objDataRow["SendTo"].ToString();

                // Single entries take the date from STARTDATETIME and EndDateTime and the time
                // from StartTime and EndTime. For example, STARTDATETIME on day D with StartTime
                // 09:00:00 gives Start on D at 09:00:00. Recurring entries skip this and get their
                // timing from the pattern below.
                if (p_objDataRow["Repeats"].ToString() != "1")
                {

                    DateTime startdate = (DateTime)p_objDataRow["STARTDATETIME"];
                    DateTime enddate = (DateTime)p_objDataRow["EndDateTime"];
                    DateTime apptstart = new DateTime(startdate.Year, startdate.Month, startdate.Day, dtrecurrstart.Hour, dtrecurrstart.Minute, dtrecurrstart.Second);
                    DateTime apptend = new DateTime(enddate.Year, enddate.Month, enddate.Day, dtrecurrend.Hour, dtrecurrend.Minute, dtrecurrend.Second);
                    objAppointment.Start = apptstart;
                    objAppointment.End = apptend;
                }
                objAppointment.Location = p_objDataRow["Location"].ToString();
                objAppointment.Resources = p_objDataRow["Resources"].ToString();

                // Type "2" rows become all-day events and replace any Start and End set above with
                // StartDate and EndDate.
                str = p_objDataRow["AppointmentType"].ToString();

                if (str == "2")
                {

                    objAppointment.Start = (DateTime)p_objDataRow["StartDate"];
                    DateTime dtTempEnd = (DateTime)p_objDataRow["EndDate"];

                    // EndDate is moved one day forward so that the last listed day is covered; a
                    // one-day event whose EndDate equals StartDate gets an End one day later. A
                    // MinValue EndDate is passed on unchanged.
                    if (dtTempEnd != DateTime.MinValue)
                    {
                        dtTempEnd = dtTempEnd.AddDays(1);
                    }
                    objAppointment.End = dtTempEnd;
                    objAppointment.AllDayEvent = true;

                    // The UNID of every all-day or repeating row is collected in m_objListOfAppt,
                    // and a row that is both adds it twice.
                    if (p_objDataRow["ApptUNID"].ToString() != "")
                    {
                        m_objListOfAppt.Add(p_objDataRow["ApptUNID"].ToString());
                    }
                }

                objAppointment.BCC = p_objDataRow["AltFYINames"].ToString();
                objAppointment.OptionalAttendees = p_objDataRow["AltOptionalNames"].ToString();
                objAppointment.RequiredAttendees = p_objDataRow["AltRequiredNames"].ToString();


                // AlarmSet "1" turns the reminder on and any other value turns it off. AlarmOffset
                // must be a boxed int. Both branches drop its sign, so -15 and 15 each give a
                // reminder 15 minutes before Start.
                if (p_objDataRow["AlarmSet"].ToString() == "1")
                {
                    objAppointment.ReminderSet = true;
                    int iAlarmOffset = 0;
                    iAlarmOffset = (int)p_objDataRow["AlarmOffset"];
                    if (iAlarmOffset < 0)
                    {
                        int iReminderMinutes = Math.Abs(iAlarmOffset);
                        objAppointment.ReminderMinutesBeforeStart = iReminderMinutes;
                    }
                    else
                    {
                        int iReminderMinutes = Math.Abs(iAlarmOffset);
                        objAppointment.ReminderMinutesBeforeStart = iReminderMinutes;
                    }
                }
                else
                {
                    objAppointment.ReminderSet = false;
                }
                strRepeats = p_objDataRow["Repeats"].ToString();
                // Only Repeats "1" builds a pattern. The pattern comes from the appointment
                // itself, so the changes made to it are kept when the item is saved below.
                if (strRepeats == "1")
                {
                    objRecurr = objAppointment.GetRecurrencePattern();
                    if (p_objDataRow["ApptUNID"].ToString() != "")
                    {
                        m_objListOfAppt.Add(p_objDataRow["ApptUNID"].ToString());

                    }
                    // RepeatForUnit picks the type: D daily, W weekly, M monthly by date or by
                    // weekday, Y yearly. Each case sets Interval only when RepeatInterval is not
                    // empty, and otherwise keeps the interval the pattern already has.
                    switch (p_objDataRow["RepeatForUnit"].ToString())
                    {
                        case "D":
                            objRecurr.RecurrenceType = rdoRecurrenceType.olRecursDaily;

                            //check for blank values
                            if (!string.IsNullOrEmpty((string)p_objDataRow["RepeatInterval"]))
                            {
                                objRecurr.Interval = Convert.ToInt32((string)p_objDataRow["RepeatInterval"]);
                            }

                            blnRepeat = true;
                            break;
                        case "W":
                            objRecurr.RecurrenceType = rdoRecurrenceType.olRecursWeekly;

                            //check for blank values
                            if (!string.IsNullOrEmpty((string)p_objDataRow["RepeatInterval"]))
                            {
                                objRecurr.Interval = Convert.ToInt32((string)p_objDataRow["RepeatInterval"]);
                            }

                            // RepeatAdjust is taken whole as the DayOfWeekMask integer; an empty
                            // value keeps the pattern's own mask.
                            string Apptday = p_objDataRow["RepeatAdjust"].ToString();
                            if (Apptday != "")
                            {
                                objRecurr.DayOfWeekMask = Convert.ToInt32(Apptday);
                            }

                            blnRepeat = true;
                            break;
                        case "M":
                            // RepeatUnit MD repeats on a day number of the month, and MP repeats
                            // on the Nth given weekday.
                            switch (p_objDataRow["RepeatUnit"].ToString())
                            {
                                case "MD":
                                    objRecurr.RecurrenceType = rdoRecurrenceType.olRecursMonthly;

                                    //check for blank values
                                    if (!string.IsNullOrEmpty((string)p_objDataRow["RepeatInterval"]))
                                    {
                                        objRecurr.Interval = Convert.ToInt32((string)p_objDataRow["RepeatInterval"]);
                                    }
                                    // RepeatAdjust is not checked for blank here, so an empty
                                    // value makes ToInt32 throw; the item is then logged and not
                                    // saved.
                                    objRecurr.DayOfMonth = Convert.ToInt32((string)p_objDataRow["RepeatAdjust"]);
                                    blnRepeat = true;
                                    break;
                                case "MP":
                                    objRecurr.RecurrenceType = rdoRecurrenceType.olRecursMonthNth;

                                    //check for blank values
                                    if (!string.IsNullOrEmpty((string)p_objDataRow["RepeatInterval"]))
                                    {
                                        objRecurr.Interval = Convert.ToInt32((string)p_objDataRow["RepeatInterval"]);
                                    }
                                    // RepeatAdjust holds "N.D": "2.03" gives Instance 2 and, once
                                    // every '0' is removed, day "3", which is Tuesday. A value
                                    // without '.' throws on part[1], and the row is then logged
                                    // instead of saved.
                                    string strday = p_objDataRow["RepeatAdjust"].ToString();
                                    string[] part = strday.Split('.');
                                    string instCount = part[0];
                                    string day = part[1];
                                    objRecurr.Instance = Convert.ToInt32(instCount);
                                    day = day.Replace("0", "");
                                    // Day numbers 1 to 7 map to Sunday through Saturday; any other
                                    // text leaves DayOfWeekMask as it was.
                                    switch (day)
                                    {
                                        case "1":
                                            objRecurr.DayOfWeekMask = (int)rdoDaysOfWeek.olSunday;
                                            break;
                                        case "2":
                                            objRecurr.DayOfWeekMask = (int)rdoDaysOfWeek.olMonday;
                                            break;
                                        case "3":
                                            objRecurr.DayOfWeekMask = (int)rdoDaysOfWeek.olTuesday;
                                            break;
                                        case "4":
                                            objRecurr.DayOfWeekMask = (int)rdoDaysOfWeek.olWednesday;
                                            break;
                                        case "5":
                                            objRecurr.DayOfWeekMask = (int)rdoDaysOfWeek.olThursday;
                                            break;
                                        case "6":
                                            objRecurr.DayOfWeekMask = (int)rdoDaysOfWeek.olFriday;
                                            break;
                                        case "7":
                                            objRecurr.DayOfWeekMask = (int)rdoDaysOfWeek.olSaturday;
                                            break;
                                    }
                                    blnRepeat = true;
                                    break;
                            }
                            blnRepeat = true;
                            break;
                        case "Y":
                            objRecurr.RecurrenceType = rdoRecurrenceType.olRecursYearly;

                            //check for blank values
                            if (!string.IsNullOrEmpty((string)p_objDataRow["RepeatInterval"]))
                            {
                                objRecurr.Interval = Convert.ToInt32((string)p_objDataRow["RepeatInterval"]);
                            }
                            blnRepeat = true;
                            break;
                    }

                    if (blnRepeat)
                    {

                        // RecurrenceStartDate stays MinValue unless RepeatStartDate is set, and
                        // the end branches below still build from it. Only its time reaches
                        // calculateTimeDuration, so Duration does not depend on its date.
                        DateTime RecurrenceStartDate = DateTime.MinValue;
                        DateTime RecurrenceEndDate = DateTime.MinValue;
                        DateTime CalEntryStartDate = DateTime.MinValue;                                             

                        // The pattern starts on RepeatStartDate's date with StartTime's time when
                        // that is set, else at RepeatInstStartDateTime, else at
                        // CalendarStartDateTime taken as is. A failure here is swallowed, so the
                        // pattern keeps its own start and the end dates below are still applied.
                        try
                        {
							if (DateTime.MinValue == (DateTime)p_objDataRow["RepeatStartDate"])
							{
                                if (DateTime.MinValue == (DateTime)p_objDataRow["RepeatInstStartDateTime"])
								{
									objRecurr.PatternStartDate = (DateTime)p_objDataRow["CalendarStartDateTime"];
								}
								else
								{
									objRecurr.PatternStartDate = (DateTime)p_objDataRow["RepeatInstStartDateTime"];								
                                }
                                
							}
							else
							{
								DateTime startDate = (DateTime)p_objDataRow["RepeatStartDate"];
								
								RecurrenceStartDate = new DateTime(startDate.Year,
								startDate.Month, startDate.Day, dtrecurrstart.Hour,
								dtrecurrstart.Minute, dtrecurrstart.Second);
								objRecurr.PatternStartDate = RecurrenceStartDate;
							}
                        }
                        catch (Exception objEx)
                        {
                        }

                        // Weekly rows with a RepeatUntil end on that date and other rows on
                        // LastDate. Without a LastDate they end on RepeatInstEndDateTime or,
                        // failing that, on CalendarEndDateTime as is, and that last case sets no
                        // Duration. Errors are swallowed as above.
                        try
                        {
                            if (DateTime.MinValue != (DateTime)p_objDataRow["RepeatUntil"] && p_objDataRow["RepeatForUnit"].ToString() == "W")
                            {
                                DateTime recurrenceDate = (DateTime)p_objDataRow["RepeatUntil"];
                                RecurrenceEndDate = new DateTime(recurrenceDate.Year, recurrenceDate.Month, recurrenceDate.Day, dtrecurrend.Hour, dtrecurrend.Minute, dtrecurrend.Second);

                                // Both times are placed on the same date, so Duration is EndTime
                                // minus StartTime: 09:00 and 10:30 give 90 minutes, and a span
                                // past midnight wraps as calculateTimeDuration shows.
                                CalEntryStartDate = new DateTime(RecurrenceStartDate.Year, RecurrenceStartDate.Month, RecurrenceStartDate.Day, dtrecurrend.Hour, dtrecurrend.Minute, dtrecurrend.Second);
                                calculateTimeDuration(new DateTime(CalEntryStartDate.Year, CalEntryStartDate.Month, CalEntryStartDate.Day, dtrecurrstart.Hour, dtrecurrstart.Minute, dtrecurrstart.Second), CalEntryStartDate, out Duration);
                                objRecurr.Duration = Duration;


                                objRecurr.PatternEndDate = RecurrenceEndDate;
                            }
                            else if (DateTime.MinValue == (DateTime)p_objDataRow["LastDate"])
                            {
                                if (DateTime.MinValue == (DateTime)p_objDataRow["RepeatInstEndDateTime"])
                                {
                                    objRecurr.PatternEndDate = (DateTime)p_objDataRow["CalendarEndDateTime"];
                                }
                                else
                                {
                                    DateTime enddt = (DateTime)p_objDataRow["RepeatInstEndDateTime"];
                                    dtrecurrend = (DateTime)p_objDataRow["EndTime"];
                                    RecurrenceEndDate = new DateTime(enddt.Year, enddt.Month, enddt.Day, dtrecurrend.Hour, dtrecurrend.Minute, dtrecurrend.Second);
                                    CalEntryStartDate = new DateTime(RecurrenceStartDate.Year, RecurrenceStartDate.Month, RecurrenceStartDate.Day, dtrecurrend.Hour, dtrecurrend.Minute, dtrecurrend.Second);
                                    calculateTimeDuration(new DateTime(CalEntryStartDate.Year, CalEntryStartDate.Month, CalEntryStartDate.Day, dtrecurrstart.Hour, dtrecurrstart.Minute, dtrecurrstart.Second), CalEntryStartDate, out Duration);
                                    objRecurr.Duration = Duration;
                                    objRecurr.PatternEndDate = RecurrenceEndDate;
                                }
                            }
                            else
                            {
                                DateTime enddt = (DateTime)p_objDataRow["LastDate"];
                                RecurrenceEndDate = new DateTime(enddt.Year, enddt.Month, enddt.Day, dtrecurrend.Hour, dtrecurrend.Minute, dtrecurrend.Second);
                                CalEntryStartDate = new DateTime(RecurrenceStartDate.Year, RecurrenceStartDate.Month, RecurrenceStartDate.Day, dtrecurrend.Hour, dtrecurrend.Minute, dtrecurrend.Second);
                                calculateTimeDuration(new DateTime(CalEntryStartDate.Year, CalEntryStartDate.Month, CalEntryStartDate.Day, dtrecurrstart.Hour, dtrecurrstart.Minute, dtrecurrstart.Second), CalEntryStartDate, out Duration);
                                objRecurr.Duration = Duration;
                                objRecurr.PatternEndDate = RecurrenceEndDate;
                            }


                        }
                        catch (Exception objEx)
                        {

                        }
                    }
                }

                // getAttachmentPaths turns the Attachments column into file paths. Each file is
                // attached by value, at positions counted from 1 in list order.
                if (p_objDataRow["Attachments"].ToString() != "")
                {
                    string[] files = getAttachmentPaths(p_objDataRow["Attachments"].ToString());

                    for (int cnt = 0; cnt < files.Length; cnt++)
                    {
                        objAppointment.Attachments.Add(files[cnt], (int)Redemption.rdoAttachmentType.olByValue,
                        (cnt + 1), "");
                    }
                }

                // Only a successful Save reaches the counter, so m_iCalenderCnt counts
                // appointments that were saved.
                objAppointment.Save();
                m_iCalenderCnt++;
            }
            catch (Exception objEx)
            {
                // Logs the NSF name, the error and the row's date and repeat columns, so that a
                // failed row can be found in the source.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> createCalenderItem() : " + objEx.Message);
                m_objLogFile.Error(" Stack Strace : " + objEx.StackTrace);

                m_objLogFile.Error("Subject :: " + p_objDataRow["Subject"].ToString());
                m_objLogFile.Error("STARTDATETIME :: " + p_objDataRow["STARTDATETIME"].ToString());
                m_objLogFile.Error("EndDateTime :: " + p_objDataRow["EndDateTime"].ToString());
                m_objLogFile.Error("strIsRecurring :: " + p_objDataRow["Repeats"].ToString());
                m_objLogFile.Error("RepeatForUnit :: " + p_objDataRow["RepeatForUnit"].ToString());
                m_objLogFile.Error("LastDate :: " + p_objDataRow["LastDate"].ToString());
                m_objLogFile.Error("RepeatInterval :: " + p_objDataRow["RepeatInterval"].ToString());
                m_objLogFile.Error("RepeatStartDate :: " + p_objDataRow["RepeatStartDate"].ToString());
                m_objLogFile.Error("RepeatUntil :: " + p_objDataRow["RepeatUntil"].ToString());
                m_objLogFile.Error("RepeatFor :: " + p_objDataRow["RepeatFor"].ToString());
                m_objLogFile.Error("RepeatInstanceStartDate ::" + p_objDataRow["RepeatInstStartDateTime"].ToString());
                m_objLogFile.Error("RepeatInstanceEndDate ::" + p_objDataRow["RepeatInstEndDateTime"].ToString());
                m_objLogFile.Error("CalendarStartDateTime :::" + p_objDataRow["CalendarStartDateTime"].ToString());
                m_objLogFile.Error("CalendarEndDateTime ::" + p_objDataRow["CalendarEndDateTime"].ToString());
            }
            finally
            {
                // Releases this row's COM references whether or not the row was saved, so each
                // item and its Items collection are freed before the next row.
                if (objAppointment != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objAppointment);
                objAppointment = null;
                if (objItems != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objItems);
                objItems = null;
            }


        }
         /// <summary>
         /// Returns in Duration the minutes from StartDate to EndDate, rounded by ToInt32. A
         /// negative result is taken as a span past midnight and becomes 1440 minus its size: 23:00
         /// to 01:00 on the same date gives -1320 and then 120. Equal times give 0. On error
         /// Duration stays 0 and the error is logged.
         /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void calculateTimeDuration(DateTime StartDate, DateTime EndDate, out int Duration)
        {
            Duration = 0;
            try
            {
                TimeSpan diff = EndDate.Subtract(StartDate);
                Duration = Convert.ToInt32(diff.TotalMinutes);

                if (Duration < 0)
                {
                    Duration = Math.Abs(Duration);
                    Duration = (24 * 60) - Duration;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> calculateTimeDuration() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }


        }
        /*************************************************************************
		Function Name   : createContactTypeFolders
		Parameters      : p_iParentId , p_strFolderName , p_strFolderPath
		Return Type     : void
		Description     : Creates Contacts Folders
		**************************************************************************/
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createContactTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            // m_objDestFolder ends as the contacts folder that createFolders returns. If that is
            // null and the parent id is 0, a new top-level folder is added under the root. A
            // positive parent id calls createFolders again with the full p_strFolderPath, and a
            // negative id leaves the field null.
            try
            {
                string p_strNewFodername = p_strFolderName;
                m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, p_strNewFodername, (int)rdoDefaultFolders.olFolderContacts);

                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(p_strNewFodername, (int)rdoDefaultFolders.olFolderContacts);
                    }
                    else if (p_iParentId > 0)
                    {
                        string p_strFolderPaths = null;
                        //need to find out the parent folder object for which the folder is created
                        m_objParentFolder = null;
                        p_strFolderPaths = p_strFolderPath;
                        // The search starts again from the root with the whole path rather than
                        // the bare name, after m_objParentFolder has been cleared.
                        m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, p_strFolderPaths, (int)rdoDefaultFolders.olFolderContacts);                     
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToExchangeConversion class -> createContactTypeFolders() :  On " + ex.StackTrace + ex.Message);
            }
        }        
    }
}
