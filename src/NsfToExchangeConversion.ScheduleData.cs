/*
 * Turns a Notes calendar document whose Form item is "Schedule" into arguments for
 * createScheduleItem: it reads the body, subject, local and GMT start and end dates, start and end
 * times, categories and location. Each item is read through GetItemValue as an object array, and
 * usually only its first element is used. A document is passed on only if it is not encrypted and,
 * when the calendar date filter is on, its local start date falls in the filter range; encrypted
 * documents are counted in m_iEncryptedCalendar instead. Errors are logged to m_objLogFile
 * together with m_strNSFName and are not rethrown. The Schedule method releases the COM document
 * it is given. insertTodoData steps through a to-do view from a given document to the end of the
 * view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Domino;
using Redemption;
using System.Xml.Serialization;



using System.Security.AccessControl;
using System.Security.Principal;

namespace PrinoVex.MailMigration
{
    internal partial class NsfToExchangeConversion
    {
        /// <summary>
        /// The caller hands this COM document over: the finally block releases it whatever happens,
        /// so the caller must not use the same reference after this call returns.
        /// </summary>
        private void addScheduleCalenderData(NotesDocument docCalendarDoc)
        {
            try
            {
                // Documents with any other form fall through with no action. An index or cast
                // failure in this method jumps to the catch block, so that document is logged and
                // skipped.
                if (((object[])docCalendarDoc.GetItemValue("Form"))[0].ToString() == "Schedule")
                {
                    // strCategory stays null. It goes to createScheduleItem as a separate argument
                    // from the joined Notes category list.
                    string strCategory = null;
                    

                    if (((object[])docCalendarDoc.GetItemValue("AppointmentType"))[0].ToString() == "2")
                    {
                    }

                    string strCalendarBody = ((object[])docCalendarDoc.GetItemValue("Body"))[0] as string;
                    string strCalendarSubject = ((object[])docCalendarDoc.GetItemValue("Subject"))[0] as string;

                    // A new DateTime is 00:00:00 on 1 January of year 1, the same as
                    // DateTime.MinValue. A variable keeps this value when its item holds DBNull.
                    DateTime objLocalStartDate = new DateTime();
                    DateTime objLocalEndDate = new DateTime();

                    DateTime objGMTStartDate = new DateTime();
                    DateTime objGMTEndDate = new DateTime();

                    DateTime objLocalStartTime = new DateTime();
                    DateTime objLocalEndTime = new DateTime();
                    DateTime objLocalStart_EndDate = new DateTime();
                    DateTime objLocalEnd_EndDate = new DateTime();
                    string strLocalStartTime = null;
                    string strLocalEndTime = null;

                    // Every date block below follows the same rule: DBNull leaves the default,
                    // empty text sets MinValue, and any other value is cast to DateTime. A value
                    // that is not a DateTime throws InvalidCastException, which the catch block
                    // logs.
                    if (!(((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0].ToString()))
                        {
                            objLocalStartDate = (DateTime)((object[])docCalendarDoc.GetItemValue("STARTDATETIME"))[0];
                        }
                        else
                        {
                            objLocalStartDate = DateTime.MinValue;
                        }
                    }

                    if (!(((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0].ToString()))
                        {
                            objLocalEndDate = (DateTime)((object[])docCalendarDoc.GetItemValue("EndDateTime"))[0];
                        }
                        else
                        {
                            objLocalEndDate = DateTime.MinValue;
                        }
                    }

                    // StartDate and EndDate are kept as the GMT pair and are passed through
                    // unchanged. The local pair comes from STARTDATETIME and EndDateTime.
                    if (!(((object[])docCalendarDoc.GetItemValue("StartDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("StartDate"))[0].ToString()))
                        {
                            objGMTStartDate = (DateTime)((object[])docCalendarDoc.GetItemValue("StartDate"))[0];
                        }
                        else
                        {
                            objGMTStartDate = DateTime.MinValue;
                        }
                    }

                    if (!(((object[])docCalendarDoc.GetItemValue("EndDate"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndDate"))[0].ToString()))
                        {
                            objGMTEndDate = (DateTime)((object[])docCalendarDoc.GetItemValue("EndDate"))[0];
                        }
                        else
                        {
                            objGMTEndDate = DateTime.MinValue;
                        }
                    }

                    // The time is kept in two forms: the culture-formatted ToString text goes to
                    // createScheduleItem, and the DateTime gives the clock part used in the lines
                    // below. If the text is empty, only the string is reset and the DateTime stays
                    // at midnight.
                    if (!(((object[])docCalendarDoc.GetItemValue("StartTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("StartTime"))[0].ToString()))
                        {
                            strLocalStartTime = ((object[])docCalendarDoc.GetItemValue("StartTime"))[0].ToString();
                            objLocalStartTime = (DateTime)((object[])docCalendarDoc.GetItemValue("StartTime"))[0];
                        }
                        else
                        {
                            strLocalStartTime = null;
                        }
                    }
                    if (!(((object[])docCalendarDoc.GetItemValue("EndTime"))[0].Equals(System.DBNull.Value)))
                    {
                        if (!string.IsNullOrEmpty(((object[])docCalendarDoc.GetItemValue("EndTime"))[0].ToString()))
                        {
                            strLocalEndTime = ((object[])docCalendarDoc.GetItemValue("EndTime"))[0].ToString();
                            objLocalEndTime = (DateTime)((object[])docCalendarDoc.GetItemValue("EndTime"))[0];
                        }
                        else
                        {
                            strLocalEndTime = null;
                        }
                    }
                    // This joins the calendar date of STARTDATETIME with the clock time of
                    // StartTime. For example, day 5 combined with a StartTime of 09:30:00 gives
                    // day 5 at 09:30:00. When StartTime is missing, the result is midnight of that
                    // day.
                    objLocalStart_EndDate = new DateTime(objLocalStartDate.Year, objLocalStartDate.Month, objLocalStartDate.Day, objLocalStartTime.Hour, objLocalStartTime.Minute, objLocalStartTime.Second);
                    objLocalEnd_EndDate = new DateTime(objLocalEndDate.Year, objLocalEndDate.Month, objLocalEndDate.Day, objLocalEndTime.Hour, objLocalEndTime.Minute, objLocalEndTime.Second);

                    string strNotesCategoryList = null;

                    string strTempCategoryList = null;
                    string strTempCategory = null;
                    int iIndex;

                    // When the first category value is a string, every non-empty string value is
                    // appended followed by a comma. For example, "Work", "" and "Travel" become
                    // "Work,Travel,", and the trailing comma is then removed.
                    if (((object[])docCalendarDoc.GetItemValue("Category")).Length > 0)
                    {

                        strTempCategoryList = ((object[])docCalendarDoc.GetItemValue("Category"))[0] as string;
                        if (strTempCategoryList != null)
                        {
                            for (iIndex = 0; iIndex < ((object[])docCalendarDoc.GetItemValue("Category")).Length; iIndex++)
                            {

                                strTempCategory = ((object[])docCalendarDoc.GetItemValue("Category"))[iIndex] as string;
                                if (strTempCategory != null && strTempCategory != "")
                                {
                                    strNotesCategoryList = strNotesCategoryList + strTempCategory + ",";
                                }

                            }


                            if (strNotesCategoryList != null && strNotesCategoryList != "")
                            {
                                // This removes only the comma left after the last appended
                                // category.
                                strNotesCategoryList = strNotesCategoryList.Remove(strNotesCategoryList.Length - 1);

                            }
                            else
                                strNotesCategoryList = "";
                        }
                        else
                        {
                             // This branch runs when the first value is not a string. The as-cast
                             // then also yields null, so strNotesCategoryList becomes null rather
                             // than "".
                             strNotesCategoryList = ((object[])docCalendarDoc.GetItemValue("Category"))[0] as string;
                        }
                    }
                    else
                        strNotesCategoryList = "";
                    // If the Location value is not a string, strLocation becomes null.
                    string strLocation = ((object[])docCalendarDoc.GetItemValue("Location"))[0] as string;
                   

                    // The filter compares only the date part of the local start date taken from
                    // STARTDATETIME. Both ends of the From–To range are inclusive, and the
                    // document's creation time is not read. Documents outside the range are
                    // skipped without being counted.
                    if (m_ExportFilter.CalendarDateFilter == true)
                    {
                        if ((objLocalStartDate.Date >= m_ExportFilter.Calendar_CreatedOn_From.Date) && (objLocalStartDate.Date <= m_ExportFilter.Calendar_CreatedOn_To.Date))
                        {
                            // Encrypted documents are never passed to createScheduleItem; they
                            // only increase the encrypted-calendar count.
                            if (docCalendarDoc.IsEncrypted == false)
                                createScheduleItem(strCalendarBody, strCalendarSubject, strNotesCategoryList, objLocalStart_EndDate, objLocalEnd_EndDate, objGMTStartDate, objGMTEndDate, strLocalStartTime, strLocalEndTime, strCategory,strLocation);
                            else
                            {
                                m_iEncryptedCalendar++;
                            }
                        }
                        else
                        {
                        }

                    }
                    else
                    {
                        // With the filter off, each Schedule document is either created or counted
                        // as encrypted.
                        if (docCalendarDoc.IsEncrypted == false)
                            createScheduleItem(strCalendarBody, strCalendarSubject, strNotesCategoryList, objLocalStart_EndDate, objLocalEnd_EndDate, objGMTStartDate, objGMTEndDate, strLocalStartTime, strLocalEndTime, strCategory,strLocation);
                        else
                        {
                            m_iEncryptedCalendar++;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller can go on to its next
                // document. The first line writes a banner holding the NSF name.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> addScheduleCalenderData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                // The release runs after success and after failure. Setting the parameter to null
                // affects only this method's copy of the reference.
                if (docCalendarDoc != null)
                    Marshal.ReleaseComObject(docCalendarDoc);
                docCalendarDoc = null;
            }
        }



         private void insertTodoData(NotesView toDoView, NotesDocument docTodoDoc, string attachmentPath)
        {
            try
            {
                int iCounter = 0;
                // The loop ends when GetNextDocument returns null at the end of the view. A null
                // starting document gives zero passes through the loop.
                for (; docTodoDoc != null; docTodoDoc = toDoView.GetNextDocument(docTodoDoc))
                {
                    iCounter++;
                }
            }
            catch (Exception ex)
            {
                // Errors from the view traversal are logged with the stack trace before the
                // message and are not rethrown.
                m_objLogFile.Error("NsfToExchangeConversion class -> insertTodoData() :  On " + ex.StackTrace + ex.Message);
            }
        }
    }
}
