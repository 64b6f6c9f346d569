/*
 * Turns exported rows and values into task and calendar items in a PST store through the
 * Redemption RDO objects. createTaskItem and createScheduleItem both add items to whatever folder
 * m_objDestFolder currently holds, and createCalenderTypeFolders is one place that assigns it.
 * createScheduleItem uses ANSIDateFormat to build date strings for a Find filter, and it skips
 * creating an appointment when one with the same subject and times is already there. Each method
 * logs its failures and swallows them, and the item methods release their COM objects in finally.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Redemption;
using System.Runtime.InteropServices;
using System.IO;
using System.Data;
using System.Windows.Forms;
using log4net;
using PrinoVex.ExportNotes;

namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        #region Convert NSF To PST

        /// <summary>
        /// Builds one task from a row and saves it. Failures go to the migration log and the log
        /// file rather than being rethrown, so the caller can move on to the next row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createTaskItem(System.Data.DataRow p_objDataRow)
        {
            // These are declared outside the try so that finally can release them on every path.
            Redemption.RDOTaskItem item = null;
            Redemption.RDOItems objItems = null;
            // A date equal to this value or to DateTime.MinValue is treated as unset and is not
            // copied to the task.
            DateTime minDate = new DateTime(1999, 11, 30, 0, 0, 0);

            try
            {
                objItems = m_objDestFolder.Items;
                // Adds an item of the folder's default type and casts it to RDOTaskItem. If the
                // folder's default type is not a task, the cast throws and the row ends up in the
                // catch.
                item = (Redemption.RDOTaskItem)objItems.Add(m_objDestFolder.DefaultItemType);

                item.Subject = p_objDataRow["Subject"].ToString();
                item.Body = p_objDataRow["Body"].ToString();
                item.Categories = p_objDataRow["Categories"].ToString();

                // Each date cast assumes the column holds a DateTime. A DBNull or other value
                // throws InvalidCastException and sends the row to the catch.
                if ((DateTime)p_objDataRow["StartDate"] != DateTime.MinValue && (DateTime)p_objDataRow["StartDate"] != minDate)
                    item.StartDate = (DateTime)p_objDataRow["StartDate"];
                // EndDate fills DateCompleted first, but a set COMPLETEDDATETIME below overwrites
                // it, so the later column wins when both are present.
                if ((DateTime)p_objDataRow["EndDate"] != DateTime.MinValue && (DateTime)p_objDataRow["EndDate"] != minDate)
                    item.DateCompleted = (DateTime)p_objDataRow["EndDate"];
                // DueDate takes precedence, and DueDateTime is used only when DueDate is unset.
                if ((DateTime)p_objDataRow["DueDate"] != DateTime.MinValue && (DateTime)p_objDataRow["DueDate"] != minDate)
                {
                    item.DueDate = (DateTime)p_objDataRow["DueDate"];
                }
                else if ((DateTime)p_objDataRow["DueDateTime"] != DateTime.MinValue && (DateTime)p_objDataRow["DueDateTime"] != minDate)
                {
                    item.DueDate = (DateTime)p_objDataRow["DueDateTime"];
                }
                if ((DateTime)p_objDataRow["COMPLETEDDATETIME"] != DateTime.MinValue && (DateTime)p_objDataRow["COMPLETEDDATETIME"] != minDate)
                {
                    item.DateCompleted = (DateTime)p_objDataRow["COMPLETEDDATETIME"];
                }

                // Maps DueState as follows: 9 gives complete, 2 gives not started, and 0, 1 or any
                // other value gives in progress. The (int) cast requires the column to hold a
                // boxed int.
                switch ((int)p_objDataRow["DueState"])
                {
                    case 0:
                        item.Status = rdoTaskStatus.olTaskInProgress;
                        break;
                    case 1:
                        item.Status = rdoTaskStatus.olTaskInProgress;
                        break;
                    case 9:
                        item.Status = rdoTaskStatus.olTaskComplete;
                        break;
                    case 2:
                        item.Status = rdoTaskStatus.olTaskNotStarted;
                        break;
                    default:
                        item.Status = rdoTaskStatus.olTaskInProgress;
                        break;
                }

                // Recipient and sender fields are copied as plain text strings.
                item.To = p_objDataRow["SendTo"].ToString();
                item.CC = p_objDataRow["CopyTo"].ToString();
                item.BCC = p_objDataRow["BlindCopyTo"].ToString();
                item.SenderName = p_objDataRow["From"].ToString();



                #region Set Item Imrpotance

                // Only the strings "1", "2" and "3" are mapped, so any other value leaves the
                // item's importance untouched.
                switch (p_objDataRow["Importance"].ToString())
                {
                    case "1":
                        item.Importance = (int)Redemption.rdoImportance.olImportanceHigh;
                        break;
                    case "2":
                        item.Importance = (int)Redemption.rdoImportance.olImportanceNormal;
                        break;
                    case "3":
                        item.Importance = (int)Redemption.rdoImportance.olImportanceLow;
                        break;
                }

                #endregion

                #region Set Mail Attachment

                // An empty Attachments string means there are no attachments. Otherwise
                // getAttachmentPaths turns it into an array of paths, and each path is added by
                // value at 1-based position j + 1 with an empty display name.
                if (p_objDataRow["Attachments"].ToString() != "")
                {
                    string[] strArrattachementpath = getAttachmentPaths(p_objDataRow["Attachments"].ToString());
                    for (int j = 0; j < strArrattachementpath.Length; j++)
                    {
                        item.Attachments.Add(strArrattachementpath[j], Redemption.rdoAttachmentType.olByValue , j + 1, "");
                    }
                }

                #endregion

                // The save comes before the status update and the counter, so only tasks that were
                // actually saved are recorded and counted.
                item.Save();

                //Save the Mail Record Details of Migration Statistics
                updateTasksStatus("1", MessageClass.strFileName);

                m_iTasksCnt++;
            }
            catch (Exception ex)
            {
                // The subject, the sender and STARTDATETIME from the same row identify the failed
                // entry in the migration log.
                updateMigrationLogFile(m_strNsfFolderPath, p_objDataRow["Subject"].ToString(), p_objDataRow["From"].ToString(), p_objDataRow["STARTDATETIME"].ToString(), "createTaskItem() : " + ex.Message, "");

                m_objLogFile.Error("NsfToPstConversion class -> createTaskItem() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                // Releasing the COM wrappers here frees the underlying objects at once instead of
                // waiting for garbage collection.
                if (item != null)
                {
                    Marshal.ReleaseComObject(item);
                }
                item = null;
                if (objItems != null)
                {
                    Marshal.ReleaseComObject(objItems);
                }
                objItems = null;
            }
        }

        /// <summary>
        /// Sets m_objDestFolder to a calendar folder by first asking createFolders for
        /// p_strFolderName under the IPM root. If that returns null, a top-level entry (parent id
        /// 0) gets a new calendar folder added directly under the root, and a nested entry
        /// (positive id) retries createFolders with the full p_strFolderPath. Exceptions are only
        /// logged, so callers cannot assume the folder was set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createCalenderTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                string strFolderName = p_strFolderName;
                m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strFolderName, (int)rdoDefaultFolders.olFolderCalendar);

                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = m_objDestPstStore.IPMRootFolder.Folders.Add(strFolderName, rdoDefaultFolders.olFolderCalendar);
                    }
                    else if (p_iParentId > 0)
                    {
                        string strParentFolderName = null;
                        // Clears the shared parent-folder reference before the path-based lookup.
                        m_objParentFolder = null;

                        strParentFolderName = p_strFolderPath;
                        m_objDestFolder = createFolders(m_objDestPstStore.IPMRootFolder, strParentFolderName, (int)rdoDefaultFolders.olFolderCalendar);
                    }
                }

                m_objLogFile.Debug("Create Calendar Type Folder Path::" + p_strFolderName + " Path ::" + p_strFolderPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> createCalenderTypeFolders() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Creates one appointment unless the folder already holds an item with the same subject
        /// and start or end, so rerunning the import adds no duplicates. DateTime.MinValue marks a
        /// missing start or end, and a null start or end time marks an all-day entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createScheduleItem(string p_strBody, string p_strSubject, string p_strCategory, DateTime p_StartDateTime, DateTime p_EndDateTime, DateTime p_StartDate, DateTime p_EndDate, string p_StartTime, string p_EndTime, string p_AppointmentType, string p_Location)
        {
            Redemption.RDOAppointmentItem item = null;
            Redemption.RDOAppointmentItem itemFind = null;
            Redemption.RDOItems objItems = null;

            bool bWithOutTime = false;

            try
            {

                objItems = m_objDestFolder.Items;

                // When either time is missing, the end date is moved one day later so the all-day
                // span includes its last day. For example, a start and an end both at midnight of
                // the same day become a one-day event ending at the next midnight.
                if (p_StartTime == null || p_EndTime == null)
                {
                    if (p_EndDateTime != DateTime.MinValue)
                    {
                        p_EndDateTime = p_EndDateTime.AddDays(1);
                    }
                }

                // The original subject is kept for the item itself. The quote-doubled copy is used
                // only inside the Find filter, so that an apostrophe does not close the quoted
                // literal; for example, "Team's plan" becomes "Team''s plan".
                string strOriginalSubject = p_strSubject;
                if (p_strSubject != null && p_strSubject != "")
                {
                    p_strSubject = p_strSubject.Replace("'", "''");
                }


                string strDBStartDate, strDBEndDate;
                // bWithOutTime is always false here, so both strings carry the time in the form
                // yyyy-MM-dd HH:mm:ss.
                strDBStartDate = ANSIDateFormat(p_StartDateTime.Year, p_StartDateTime.Month, p_StartDateTime.Day, p_StartDateTime.Hour, p_StartDateTime.Minute, p_StartDateTime.Second, bWithOutTime);
                strDBEndDate = ANSIDateFormat(p_EndDateTime.Year, p_EndDateTime.Month, p_EndDateTime.Day, p_EndDateTime.Hour, p_EndDateTime.Minute, p_EndDateTime.Second, bWithOutTime);


                // The filter is chosen by which bounds are known. When both are MinValue no search
                // runs, itemFind stays null, and a new item is created. An end-only match compares
                // against the end after the one-day shift above.
                if (p_EndDateTime != DateTime.MinValue && p_StartDateTime != DateTime.MinValue)
                {
                    itemFind = (Redemption.RDOAppointmentItem)objItems.Find("[Subject] = '" + p_strSubject + "' and [Start] = '" + strDBStartDate + "' and [End] = '" + strDBEndDate + "' ");
                }
                else if (p_EndDateTime == DateTime.MinValue && p_StartDateTime != DateTime.MinValue)
                {
                    itemFind = (Redemption.RDOAppointmentItem)objItems.Find("[Subject] = '" + p_strSubject + "' and [Start] = '" + strDBStartDate + "'");
                }
                else if (p_StartDateTime == DateTime.MinValue && p_EndDateTime != DateTime.MinValue)
                {
                    itemFind = (Redemption.RDOAppointmentItem)objItems.Find("[Subject] = '" + p_strSubject + "' and [End] = '" + strDBEndDate + "'");
                }


                // When a match is found, nothing is created, counted or logged.
                if (itemFind == null)
                {
                    item = (Redemption.RDOAppointmentItem)objItems.Add(m_objDestFolder.DefaultItemType);

                    item.Body = p_strBody;
                    item.Subject = strOriginalSubject;
                    item.Categories = p_strCategory;

                    // Both all-day branches produce the same item. The second one covers entries
                    // that have times but whose type is "AllDayEvent". In every branch the end is
                    // set only when it is known.
                    if (p_StartTime == null || p_EndTime == null)
                    {
                        item.AllDayEvent = true;
                        item.Start = p_StartDateTime;
                        if (p_EndDateTime != DateTime.MinValue)
                        { item.End = p_EndDateTime; }
                    }
                    else if (p_AppointmentType == "AllDayEvent")
                    {
                        item.AllDayEvent = true;
                        item.Start = p_StartDateTime;
                        if (p_EndDateTime != DateTime.MinValue)
                        { item.End = p_EndDateTime; }
                    }
                    else
                    {
                        item.Start = p_StartDateTime;
                        if (p_EndDateTime != DateTime.MinValue)
                        { item.End = p_EndDateTime; }
                    }

                    item.Location = p_Location;

                    // Reminders are turned off so that imported appointments carry no reminder.
                    item.ReminderSet = false;
                    item.Save();

                    // Counts only the appointments that were actually created, not the ones
                    // skipped as duplicates.
                    m_iCalenderCnt++;

                }
            }
            catch (Exception ex)
            {
                // The quote-doubled subject is what gets logged here, not the original.
                updateMigrationLogFile(m_strNsfFolderPath, p_strSubject, "", p_StartDateTime.ToString(), "createScheduleItem() : " + ex.Message, "");

                m_objLogFile.Error("NsfToPstConversion class -> createScheduleItem() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                m_objLogFile.Error("Subject Name : " + p_strSubject);
            }
            finally
            {
                if (item != null)
                {
                    Marshal.ReleaseComObject(item);
                }
                item = null;
                if (objItems != null)
                {
                    Marshal.ReleaseComObject(objItems);
                }
                objItems = null;
            }
        }

        /// <summary>
        /// Formats the date parts as "yyyy-MM-dd HH:mm:ss", or as "yyyy-MM-dd" when OnlyDate is
        /// true, padding each part below 10 with a leading zero. For example, month 3, day 7 and
        /// hour 9 become "03", "07" and "09". The year is not padded, so a year below 1000 gives
        /// fewer than four digits.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ANSIDateFormat(Int32 p_iYear, Int32 p_iMonth, Int32 p_iDay, Int32 p_iHr, Int32 p_iMin, Int32 p_iSec, bool OnlyDate)
        {
            Int32 iday = 0;
            Int32 imonth = 0;
            Int32 iHr = 0;
            Int32 imin = 0;
            Int32 isec = 0;
            string strs = "";
            string strday = "";
            string strmonth = "";
            string stryear = "";
            string strHr = "";
            string strmin = "";
            string strOut = "";

            try
            {
                imonth = p_iMonth;
                iday = p_iDay;
                iHr = p_iHr;
                imin = p_iMin;
                isec = p_iSec;
                stryear = p_iYear.ToString();

                if (imonth < 10)
                {
                    strmonth = "0" + imonth.ToString();
                }
                else
                {
                    strmonth = imonth.ToString();
                }

                if (iday < 10)
                {
                    strday = "0" + iday.ToString();
                }
                else
                {
                    strday = iday.ToString();
                }

                if (iHr < 10)
                {
                    strHr = "0" + iHr.ToString();
                }
                else
                {
                    strHr = iHr.ToString();
                }

                if (imin < 10)
                {
                    strmin = "0" + imin.ToString();
                }
                else
                {
                    strmin = imin.ToString();
                }

                if (isec < 10)
                {
                    strs = "0" + isec.ToString();
                }
                else
                {
                    strs = isec.ToString();
                }

                //Date is yyyy-mm-dd hh:mm:ss in ANSI Format
                StringBuilder objDate = new StringBuilder(100);
                // The time parts are computed in every case but are appended only when OnlyDate is
                // false.
                if (OnlyDate)
                {
                    objDate.AppendFormat("{0}-{1}-{2}", stryear, strmonth, strday);
                }
                else
                {
                    objDate.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", stryear, strmonth, strday, strHr, strmin, strs);
                }
                strOut = objDate.ToString();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion class -> ANSIDateFormat() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            // If an exception occurs, an empty string is returned, and a caller would then place
            // that empty string into its filter.
            return strOut;
        }

        #endregion
    }
}
