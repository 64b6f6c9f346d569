using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using log4net;
using Domino;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        #region calendarMapping

        /*************************************************************************
		Function Name   : addCalendarTableData
		Parameters      : docCalendarDoc , attachmentPath
		Return Type     : void
		Description     : Reads a calendar document into a row of CalendarTable
		                  and creates the appointment in the mailbox
		**************************************************************************/
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addCalendarTableData(NotesDocument docCalendarDoc, string attachmentPath)
        {
            string p_strForm = null;
            DataRow calRow = null;
            try
            {
                p_strForm = ((object[])docCalendarDoc.GetItemValue("Form"))[0].ToString();
                if (p_strForm == "Appointment" || p_strForm == "Notice")
                {
                    if (readCalendarAttribute(docCalendarDoc, "NOTICETYPE").ToUpper() == "C")
                    {
                        return;
                    }
                    calRow = CalendarTable.NewRow();
                    calRow["Parent_Id"] = 0;
                    calRow["Folder_Name"] = "Calendar";
                    calRow["Folder_Path"] = "Calendar";
                    calRow["Form"] = p_strForm;

                    #region Text Items
                    foreach (string p_strItem in new string[] { "Subject", "Body", "AppointmentType", "ApptUNID", "From", "SendTo",
                        "Location", "Resources", "RepeatAdjust", "RepeatForUnit", "RepeatUnit", "RepeatInterval", "Repeats" })
                    {
                        calRow[p_strItem] = readCalendarAttribute(docCalendarDoc, p_strItem);
                    }
                    if (calRow["Repeats"].ToString() == "")
                        calRow["Repeats"] = readCalendarAttribute(docCalendarDoc, "OrgRepeat");
                    calRow["Categories"] = readCalendarList(docCalendarDoc, "Categories", ",");
                    calRow["AltFYINames"] = readCalendarList(docCalendarDoc, "AltFYINames", ";");
                    calRow["AltOptionalNames"] = readCalendarList(docCalendarDoc, "AltOptionalNames", ";");
                    calRow["AltRequiredNames"] = readCalendarList(docCalendarDoc, "AltRequiredNames", ";");
                    if (calRow["AltRequiredNames"].ToString() == "")
                        calRow["AltRequiredNames"] = readCalendarList(docCalendarDoc, "RequiredAttendees", ";");
                    string p_strRepeatFor = readCalendarAttribute(docCalendarDoc, "RepeatFor");
                    calRow["RepeatFor"] = p_strRepeatFor == "" ? 0 : Convert.ToInt32(Convert.ToDouble(p_strRepeatFor));
                    #endregion

                    #region Date Items
                    foreach (string p_strItem in new string[] { "StartDate", "STARTDATETIME", "StartTime", "EndDate", "EndDateTime",
                        "EndTime", "RepeatStartDate", "RepeatUntil" })
                    {
                        calRow[p_strItem] = readCalendarDate(docCalendarDoc, p_strItem, 0);
                    }
                    calRow["LastDate"] = readCalendarDate(docCalendarDoc, "lastDate", 0);
                    calRow["CalendarStartDateTime"] = readCalendarDate(docCalendarDoc, "CalendarDateTime", 0);
                    calRow["CalendarEndDateTime"] = readCalendarDate(docCalendarDoc, "CalendarDateTime", -1);
                    calRow["RepeatInstStartDateTime"] = readCalendarDate(docCalendarDoc, "RepeatInstanceDates", 0);
                    calRow["RepeatInstEndDateTime"] = readCalendarDate(docCalendarDoc, "RepeatInstanceDates", -1);
                    #endregion

                    #region Alarm and Attachments
                    calRow["AlarmSet"] = ((object[])docCalendarDoc.GetItemValue("$Alarm"))[0].ToString();
                    string p_strAlarmOffset = ((object[])docCalendarDoc.GetItemValue("$AlarmOffset"))[0].ToString().Trim();
                    calRow["AlarmOffset"] = p_strAlarmOffset == "" ? 0 : Convert.ToInt32(p_strAlarmOffset);
                    calRow["Attachments"] = docCalendarDoc.HasItem("$File") ? getAttachment(docCalendarDoc, "Calendar", attachmentPath) : "";
                    #endregion

                    if (m_ExportFilter.CalendarDateFilter && !(((DateTime)calRow["StartDate"]).Date >= m_ExportFilter.Calendar_CreatedOn_From.Date && ((DateTime)calRow["StartDate"]).Date <= m_ExportFilter.Calendar_CreatedOn_To.Date))
                    {
                        return;
                    }
                    if (m_objListOfAppt.Contains(calRow["ApptUNID"].ToString()))
                    {
                        m_objLogFile.Debug("Duplicate Calender ApptUNID::" + calRow["ApptUNID"].ToString() + ".  Subject::" + calRow["Subject"].ToString());
                    }
                    else if (docCalendarDoc.IsEncrypted)
                    {
                        m_iEncryptedCalendar++;
                    }
                    else
                    {
                        CalendarTable.Rows.Add(calRow);
                        createCalenderItem(calRow);
                        CalendarTable.Rows.Remove(calRow);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> addCalendarTableData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                if (docCalendarDoc != null)
                {
                    Marshal.ReleaseComObject(docCalendarDoc);
                }
                docCalendarDoc = null;
            }
        }

        /// <summary>
        /// Reads the first value of a calendar item as text ("" when it has none).
        /// </summary>
        private string readCalendarAttribute(NotesDocument docCalendarDoc, string key)
        {
            string strValue = "";
            try
            {
                strValue = ((object[])docCalendarDoc.GetItemValue(key))[0].ToString();
            }
            catch (Exception e)
            {
                strValue = "";
                m_objLogFile.Error("NsfToExchangeConversion class -> readCalendarAttribute() :: " + e.Message);
                m_objLogFile.Error("Property Name :: " + key);
            }
            return strValue;
        }

        /// <summary>
        /// Reads every value of a calendar item, joined by the separator.
        /// </summary>
        private string readCalendarList(NotesDocument docCalendarDoc, string key, string p_strSeparator)
        {
            string strList = "";
            foreach (object objValue in (object[])docCalendarDoc.GetItemValue(key))
            {
                if (objValue != null && objValue.ToString() != "")
                    strList = strList + objValue.ToString() + p_strSeparator;
            }
            return strList.TrimEnd(p_strSeparator.ToCharArray());
        }

        /// <summary>
        /// Reads one date of a calendar item (index -1: the last one); DateTime.MinValue when it has none.
        /// </summary>
        private DateTime readCalendarDate(NotesDocument docCalendarDoc, string key, int p_iIndex)
        {
            object[] arrValues = (object[])docCalendarDoc.GetItemValue(key);
            object objValue = arrValues[p_iIndex < 0 ? arrValues.Length - 1 : p_iIndex];
            if (objValue is DateTime)
                return (DateTime)objValue;
            return DateTime.MinValue;
        }
        #endregion calendarMapping
    }
}
