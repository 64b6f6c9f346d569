/*
 * Writes Notes-derived mail, task and calendar entries into Exchange folders through Redemption
 * COM objects, and creates or finds the task and calendar folders that receive them. The folder
 * methods set the shared m_objDestFolder, so one of them must run before the task and calendar
 * item methods, which add items to that folder's Items collection using its default item type.
 * createMailItem also writes into m_objDestFolder; it falls back to writing a .msg file when the
 * store save fails. Each item method raises its own counter (m_iMailCnt, m_iTasksCnt,
 * m_iCalenderCnt), logs failures to m_objLogFile instead of throwing, and releases its COM
 * references in a finally block. ANSIDateFormat builds the date strings that createScheduleItem
 * uses in its duplicate-search filters.
 */
#region Directives
using System;
using System.Collections.Generic; 
using System.Text; 
using System.Data; 
#endregion

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        /// <summary>
        /// Creates Outlook MailItem.
        /// </summary>
        /// <param name="DeliveredDate">Delivered Date</param>
        /// <param name="From">From Addresss</param>
        /// <param name="SendTo">To Address</param>
        /// <param name="CopyTo">CC Address</param>
        /// <param name="BlindCopyTo">BCC Address</param>
        /// <param name="Subject">Subject</param>
        /// <param name="Body">Body</param>
        /// <param name="IsDeleted">TRUE/FALSE</param>
        /// <param name="f_arrLstOfAttachments">Attachment Path</param>
        /// <param name="DeliveryPriority">Delivery Priority</param>
        /// <param name="FlagStatus">Follow Up flag status</param>
        /// <param name="ReturnReceiptStatus">Return Receipt(True/False)</param>
        /// <param name="PostedDate">Post Date</param>
        /// <param name="FollowUpDate">Follow UP Date</param>
        /// <param name="FollowUpTime">Followup Time</param>
        /// <param name="ForwardedDate">FD Date</param>
        /// <param name="OriginalModTime">Mod Date</param>
        /// <param name="SentToRepositoryDate">STR Date</param>
        /// <param name="RevisionsDate">Revisions Date</param>
        /// <param name="DisplayDate">Display Date</param>
        /// <param name="DocCreatedDate">Document Created Date</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createMailItem(string Received, DateTime DeliveredDate, string form, string From, string SendTo, string CopyTo, string BlindCopyTo, string Subject, string Body, string bodyFormat, bool IsDeleted, System.Collections.ArrayList f_arrLstOfAttachments, string Empty, int DeliveryPriority, int FlagStatus, bool ReturnReceiptStatus, DateTime PostedDate, DateTime FollowUpDate, DateTime FollowUpTime, DateTime ForwardedDate, DateTime OriginalModTime, DateTime SentToRepositoryDate, DateTime RevisionsDate, DateTime DisplayDate, DateTime DocCreatedDate)
        {
            #region Redemption
            // The COM references are declared outside the try block so the finally block can
            // release whichever of them were actually obtained, even when a later step throws.
            Redemption.RDOMail objMail = null;
            Redemption.RDOItems objItems = null;
            Redemption.RDOAttachments objAttachments = null;
            #endregion
            try
            {
                #region Variables
                DateTime dtFlagDueBy;
                #endregion

                // Relies on m_objDestFolder having been set by an earlier folder-creation step; a
                // null folder throws here, which the outer catch logs, so no item is saved and
                // m_iMailCnt is not incremented.
                objItems = m_objDestFolder.Items;
                objMail = objItems.Add(m_objDestFolder.DefaultItemType);

                #region Sent On
                // SentOn takes the first date that is not DateTime.MinValue, checked in this
                // order: delivered, posted, original modification, forwarded, sent-to-repository,
                // display, created, revisions. If every one is MinValue, the final else assigns
                // DeliveredDate, which is then MinValue itself.
                if (DeliveredDate != DateTime.MinValue) objMail.SentOn = Convert.ToDateTime(DeliveredDate);
                else if (PostedDate != DateTime.MinValue) objMail.SentOn = PostedDate;
                else if (OriginalModTime != DateTime.MinValue) objMail.SentOn = OriginalModTime;
                else if (ForwardedDate != DateTime.MinValue) objMail.SentOn = ForwardedDate;
                else if (SentToRepositoryDate != DateTime.MinValue) objMail.SentOn = SentToRepositoryDate;
                else if (DisplayDate != DateTime.MinValue) objMail.SentOn = DisplayDate;
                else if (DocCreatedDate != DateTime.MinValue) objMail.SentOn = DocCreatedDate;
                else if (RevisionsDate != DateTime.MinValue) objMail.SentOn = RevisionsDate;
                else objMail.SentOn = DeliveredDate;
                #endregion

                // The received time is copied from the SentOn value chosen above, so both
                // timestamps come from the same fallback date.
                objMail.ReceivedTime = objMail.SentOn;
                objMail.ReceivedByName = Received;
                objMail.SenderEmailAddress = From;
                objMail.To = SendTo;

                objMail.CC = CopyTo;
                objMail.BCC = BlindCopyTo;
                objMail.Subject = Subject;                
                // The IsDeleted argument is stored directly as the item's DeleteAfterSubmit value.
                objMail.DeleteAfterSubmit = IsDeleted;

                // Zero or a negative FlagStatus leaves the item unflagged. Any positive value
                // marks the flag, but only 1, 2 and 3 also set an icon; other positive values keep
                // the default icon.
                if (FlagStatus > 0)
                {
                    objMail.FlagStatus = Convert.ToInt32(Redemption.rdoFlagStatus.olFlagMarked);   //store what was the original status 0-not-flaged, 1-complete, 2-incomplete 
                    switch (FlagStatus)
                    {
                        case 1: //COMPLETED
                            objMail.FlagIcon = 6; //RED
                            break;
                        case 2: //INPROCESS
                            objMail.FlagIcon = 3; //Yellow/Orange
                            break;
                        case 3: //CONFIRM
                            objMail.FlagIcon = 5; //BLUE
                            break;
                    }
                    // A parameterless DateTime equals DateTime.MinValue, so the check below skips
                    // FlagDueBy when no follow-up date was supplied.
                    dtFlagDueBy = new DateTime();
                    // The date part comes from FollowUpDate and the clock part from FollowUpTime.
                    // For example, a follow-up time of 14:30:00 gives a due time of 14:30:00 on
                    // the follow-up day. When only the date is known, the due time is midnight; a
                    // follow-up time without a date is ignored.
                    if (FollowUpDate != DateTime.MinValue && FollowUpTime != DateTime.MinValue)
                    {
                        dtFlagDueBy = new DateTime(FollowUpDate.Year, FollowUpDate.Month, FollowUpDate.Day, FollowUpTime.Hour, FollowUpTime.Minute, FollowUpTime.Second);
                    }
                    else if (FollowUpDate != DateTime.MinValue)
                    {
                        dtFlagDueBy = new DateTime(FollowUpDate.Year, FollowUpDate.Month, FollowUpDate.Day);
                    }

                    if (dtFlagDueBy != DateTime.MinValue)
                    {
                        objMail.FlagDueBy = dtFlagDueBy;
                    }
                }

                //HIGH - 2  NUERMAL : 1   LOW : 0  
                objMail.Importance = DeliveryPriority;

                // The same ReturnReceiptStatus drives both the read-receipt request here and the
                // delivery-report request set a few lines below.
                objMail.ReadReceiptRequested = ReturnReceiptStatus;

                objMail.SenderName = From;
                // The whole To string is passed as a single recipient entry, so however many
                // addresses SendTo holds, they go in as one Recipients.Add call.
                objMail.Recipients.Add(objMail.To);

                objMail.SentOnBehalfOfName = From;
                objMail.OriginatorDeliveryReportRequested = ReturnReceiptStatus;

                #region Body
                // The match is an exact, case-sensitive string comparison. Any bodyFormat other
                // than the three listed values leaves the body unset, so the item is saved with no
                // body text.
                switch (bodyFormat)
                {
                    case "RICHTEXT":
                        objMail.DownloadPictures = true;
                        objMail.BodyFormat = Convert.ToInt32(Redemption.rdoBodyFormat.olFormatPlain);
                        objMail.Body = Body;
                        break;
                    case "HTML":
                        objMail.DownloadPictures = true;
                        objMail.BodyFormat = Convert.ToInt32(Redemption.rdoBodyFormat.olFormatHTML);
                        objMail.HTMLBody = Body;
                        break;
                    case "PLAINTEXT":
                        objMail.Body = Body;
                        break;
                }
                #endregion

                #region Attachment
                // A null list simply skips attachments, while an empty list creates the
                // Attachments collection but adds nothing to it.
                if (f_arrLstOfAttachments != null)
                {
                    objAttachments = objMail.Attachments;
                    for (int iCtr = 0; iCtr < f_arrLstOfAttachments.Count; iCtr++)
                    {
                        try
                        {
                            // Each entry is turned into a path with ToString and attached by
                            // value, which copies the file content into the message. The position
                            // is iCtr + 1, so the first attachment goes at position 1.
                            objAttachments.Add(f_arrLstOfAttachments[iCtr].ToString(), Convert.ToInt32(Redemption.rdoAttachmentType.olByValue), iCtr + 1, "");
                        }
                        catch (Exception ex)
                        {
                            // A failing attachment is logged with the folder, subject and path,
                            // and the loop moves on, so the mail is still saved with the
                            // attachments that did succeed.
                            m_objLogFile.Error(" createMailItem()[objAttachments.Add(Attachment Path)] :: " + ex.Message);
                            m_objLogFile.Error(" Folder Name     :: " + m_objDestFolder.Name.ToString());
                            m_objLogFile.Error(" Subject Name    :: " + Subject.ToString());
                            m_objLogFile.Error(" Attachment Name :: " + f_arrLstOfAttachments[iCtr].ToString());
                        }
                    }
                }
                #endregion
                
                // Sent is set before the first Save so the stored item is a sent message rather
                // than a draft.
                objMail.Sent = true;
                try
                {
                    objMail.Save();
                }
                catch
                {
                    try
                    {
                        // The fallback directory is "<NSF name>_Mails" under m_strDestFoldPath,
                        // and it is created on first use.
                        string strMsgFolder = System.IO.Path.Combine(m_strDestFoldPath, m_strNSFName + "_Mails");
                        if (!System.IO.Directory.Exists(strMsgFolder))
                        {
                            System.IO.Directory.CreateDirectory(strMsgFolder);
                        }
                        // The file name joins the destination folder name and the current mail
                        // counter. For example, a folder named Inbox with m_iMailCnt at 12 gives
                        // "Inbox_12.msg", so successive fallback files in one folder do not
                        // collide.
                        objMail.SaveAs(System.IO.Path.Combine(strMsgFolder, (m_objDestFolder.Name + "_" + m_iMailCnt + ".msg")), Convert.ToInt32(Redemption.rdoSaveAsType.olMSG));
                        m_objLogFile.Error("Saved the mail as MSG in the Destination Folder.");
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("createMailItem()[objMail.SaveAs(MSG File)] :: " + ex.Message);
                        m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
                    }
                }
                // The counter advances whether the store save worked, the .msg fallback worked, or
                // both failed; it is skipped only when the outer catch is reached.
                m_iMailCnt++;
            }
            catch (Exception ex)
            {
                // A failure in any step before saving ends up here; the item is not saved and
                // m_iMailCnt keeps its value.
                m_objLogFile.Error("-------------------- " + m_strNSFName + "----------------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> createMailItem() : " + ex.Message);
                m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
                m_objLogFile.Error("");
                m_objLogFile.Error("Folder Name   :: " + m_objDestFolder.Name.ToString());
                m_objLogFile.Error(" Subject Name :: " + Subject.ToString());
            }
            finally
            {
                // The references are released in the reverse order they were taken (attachments,
                // then mail, then items) and then set to null.
                if (objAttachments != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objAttachments);
                }
                objAttachments = null;

                if (objMail != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objMail);
                }
                objMail = null;

                if (objItems != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objItems);
                }
                objItems = null;
            }
        }

        /// <summary>
        /// Create Outlook task folders.
        /// </summary>
        /// <param name="p_iParentId">Parent Id.</param>
        /// <param name="p_strFolderName">Folder Name</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createTaskTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                #region Task Foldername
                string s_strFolderName = p_strFolderName;
                if (s_strFolderName == "ToDo")
                {
                    s_strFolderName = "Tasks";
                }
                #endregion

                #region Destination Folder
                // createFolders is tried first with the bare folder name under the IPM root. Only
                // when it returns null do the branches below create the folder or resolve it by
                // its full path.
                m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, s_strFolderName, Convert.ToInt32(Redemption.rdoDefaultFolders.olFolderTasks));
                if (m_objDestFolder == null)
                {
                    // A parent id of 0 means a top-level folder, so it is added directly under the
                    // IPM root as a task folder. A negative id matches neither branch and leaves
                    // m_objDestFolder null.
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(s_strFolderName, Convert.ToInt32(Redemption.rdoDefaultFolders.olFolderTasks));
                    }
                    else if (p_iParentId > 0)
                    {
                        string s_strFPath = null;
                        // m_objParentFolder is cleared before the path-based lookup so it does not
                        // carry over from an earlier folder.
                        m_objParentFolder = null;
                        s_strFPath = p_strFolderPath;
                        // Replace changes every "Trash" in the path to "Deleted Items". For
                        // example, "Trash/Old" becomes "Deleted Items/Old".
                        if (s_strFPath.Contains("Trash"))
                        {
                            s_strFPath = s_strFPath.Replace("Trash", "Deleted Items");
                        }

                        m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, s_strFPath, Convert.ToInt32(Redemption.rdoDefaultFolders.olFolderTasks));
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Failures are only logged, and m_objDestFolder keeps whatever value it had when
                // the error occurred, which the next createTaskItem call will use.
                m_objLogFile.Error("NsfToExchangeConversion class -> createTaskTypeFolders :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Create Outlook TaskItem
        /// </summary>
        /// <param name="p_objDataRow">Task data row.</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createTaskItem(DataRow p_objDataRow)
        {
            #region Redemption
            Redemption.RDOTaskItem objTaskItem = null;
            Redemption.RDOItems objItems = null;
            #endregion

            // Dates equal to this fixed value, or to DateTime.MinValue, are treated as absent and
            // left unset on the task.
            DateTime defaultDateVal = new DateTime(1999, 11, 30, 0, 0, 0);  // 1999 11 30

            try
            {
                // The task is added to the folder chosen by createTaskTypeFolders, and the
                // folder's default item type is cast to RDOTaskItem.
                objItems = m_objDestFolder.Items;
                objTaskItem = (Redemption.RDOTaskItem)objItems.Add(m_objDestFolder.DefaultItemType);

                #region Task Item Values
                objTaskItem.Subject = p_objDataRow["Subject"].ToString();
                objTaskItem.Body = p_objDataRow["Body"].ToString();
                objTaskItem.Categories = p_objDataRow["Categories"].ToString();

                // The unboxing casts need real DateTime values in these columns; a DBNull or other
                // type throws, and the outer catch logs it without saving the task.
                if ((DateTime)p_objDataRow["StartDate"] != DateTime.MinValue && (DateTime)p_objDataRow["StartDate"] != defaultDateVal)
                    objTaskItem.StartDate = (DateTime)p_objDataRow["StartDate"];
                // EndDate and COMPLETEDDATETIME both write DateCompleted. Because
                // COMPLETEDDATETIME is applied second, it wins whenever it is valid, and EndDate
                // is used only when it is not.
                if ((DateTime)p_objDataRow["EndDate"] != DateTime.MinValue && (DateTime)p_objDataRow["EndDate"] != defaultDateVal)
                    objTaskItem.DateCompleted = (DateTime)p_objDataRow["EndDate"];
                if ((DateTime)p_objDataRow["DueDate"] != DateTime.MinValue && (DateTime)p_objDataRow["DueDate"] != defaultDateVal) // skip invalid due date
                    objTaskItem.DueDate = (DateTime)p_objDataRow["DueDate"];

                if ((DateTime)p_objDataRow["COMPLETEDDATETIME"] != DateTime.MinValue && (DateTime)p_objDataRow["COMPLETEDDATETIME"] != defaultDateVal) // skip invalid completed date
                    objTaskItem.DateCompleted = (DateTime)p_objDataRow["COMPLETEDDATETIME"];

                // DueState 9 becomes complete and 2 becomes not started. Every other value,
                // including 0 and 1, becomes in progress. The column must hold a boxed int, or the
                // cast throws.
                switch ((int)p_objDataRow["DueState"])//they have different
                {
                    case 0:
                        objTaskItem.Status = Redemption.rdoTaskStatus.olTaskInProgress;
                        break;
                    case 1:
                        objTaskItem.Status = Redemption.rdoTaskStatus.olTaskInProgress;   //OTHER RANDOM NUMBER. SHOWS WE ARE DOING SOMETHING
                        break;
                    case 9:
                        objTaskItem.Status = Redemption.rdoTaskStatus.olTaskComplete;   //COMPLETE
                        break;
                    case 2:
                        objTaskItem.Status = Redemption.rdoTaskStatus.olTaskNotStarted;   //WHEN it is 2
                        break;
                    default:
                        objTaskItem.Status = Redemption.rdoTaskStatus.olTaskInProgress;   //OTHER RANDOM NUMBER. SHOWS WE ARE DOING SOMETHING
                        break;
                }

                objTaskItem.To = p_objDataRow["SendTo"].ToString();
                objTaskItem.CC = p_objDataRow["CopyTo"].ToString();
                objTaskItem.BCC = p_objDataRow["BlindCopyTo"].ToString();
                // The sender name is taken from the row's "From" column.
                objTaskItem.SenderName = p_objDataRow["From"].ToString();
                // Importance is matched as text, where "1" is high, "2" is normal and "3" is low.
                // Any other value leaves the item's default importance.
                switch (p_objDataRow["Importance"].ToString())
                {
                    case "1":  //HIGH
                        objTaskItem.Importance = Convert.ToInt32(Redemption.rdoImportance.olImportanceHigh);
                        break;
                    case "2": //NORMAL//STANDARD
                        objTaskItem.Importance = Convert.ToInt32(Redemption.rdoImportance.olImportanceNormal);
                        break;
                    case "3":  //LOW
                        objTaskItem.Importance = Convert.ToInt32(Redemption.rdoImportance.olImportanceLow);
                        break;
                }

                // The Attachments column holds one string; getAttachmentPaths turns it into the
                // paths, and each path is added by value at positions 1, 2, and so on.
                if (p_objDataRow["Attachments"].ToString() != "")
                {
                    string[] strAttachFile = getAttachmentPaths(p_objDataRow["Attachments"].ToString());
                    for (int iCntr = 0; iCntr < strAttachFile.Length; iCntr++)
                    {
                        // This call has no per-attachment try/catch, unlike the mail code. A
                        // single failing path therefore aborts the whole task, which is then not
                        // saved or counted.
                        objTaskItem.Attachments.Add(strAttachFile[iCntr], Convert.ToInt32(Redemption.rdoAttachmentType.olByValue), iCntr + 1, "");
                    }
                }
                #endregion

                // m_iTasksCnt grows only after a successful Save, so it counts stored tasks.
                objTaskItem.Save();

                // Increment the Count.
                m_iTasksCnt++;
            }
            catch (Exception ex)
            {
                // Any failure reading the row or filling the task lands here; the task is skipped
                // and the error is logged with the NSF name.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion class -> createTaskItem() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                // The task item and the Items collection are released here whether or not the save
                // succeeded.
                if (objTaskItem != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objTaskItem);
                }
                objTaskItem = null;

                if (objItems != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objItems);
                }
                objItems = null;
            }
        }


        /// <summary>
        /// Create Schedule Item.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createScheduleItem(string p_strBody, string p_strSubject, string p_strCategory, DateTime p_StartDateTime, DateTime p_EndDateTime, DateTime p_StartDate, DateTime p_EndDate, string p_StartTime, string p_EndTime, string p_AppointmentType, string p_Location)
        {
            #region Redemption
            Redemption.RDOAppointmentItem objAppItem = null;
            Redemption.RDOAppointmentItem objTempAppItem = null;
            Redemption.RDOItems objItems = null;
            #endregion
            bool NoDate = false;
            try
            {
                objItems = m_objDestFolder.Items;

                // When either time string is null, the entry is treated as all-day, and a set end
                // date is pushed one day later. For example, an end on day 7 becomes day 8 at the
                // same clock time. The shifted value is used both in the duplicate search and on
                // the saved item.
                if (p_StartTime == null || p_EndTime == null)
                {
                    if (p_EndDateTime != DateTime.MinValue)
                    {
                        p_EndDateTime = p_EndDateTime.AddDays(1);
                    }
                }

                #region Item Creation

                // The unmodified subject is kept for the stored item. The copy used in the Find
                // filter has each single quote doubled so it stays valid inside the quoted
                // literal; for example, "Team's review" becomes "Team''s review".
                string strOriginalSubject = p_strSubject;
                if (p_strSubject != null && p_strSubject != "")
                {
                    p_strSubject = p_strSubject.Replace("'", "''");
                }

                // NoDate is false here, so both strings use the full "year-month-day
                // hour:minute:second" form that the [Start] and [End] filter comparisons use.
                string strStart = ANSIDateFormat(p_StartDateTime.Year, p_StartDateTime.Month, p_StartDateTime.Day, p_StartDateTime.Hour, p_StartDateTime.Minute, p_StartDateTime.Second, NoDate);
                string strEnd = ANSIDateFormat(p_EndDateTime.Year, p_EndDateTime.Month, p_EndDateTime.Day, p_EndDateTime.Hour, p_EndDateTime.Minute, p_EndDateTime.Second, NoDate);


                // Which filter is used depends on which dates are known: subject plus start and
                // end, start only, or end only. When both dates are MinValue no search runs,
                // objTempAppItem stays null, and a new item is always created.
                if (p_EndDateTime != DateTime.MinValue && p_StartDateTime != DateTime.MinValue)
                {
                    // To avoid dulicates 
                    objTempAppItem = (Redemption.RDOAppointmentItem)(objItems.Find("[Subject] = '" + p_strSubject + "' and [Start] = '" + strStart + "' and [End] = '" + strEnd + "' "));
                }
                else if (p_EndDateTime == DateTime.MinValue && p_StartDateTime != DateTime.MinValue)
                {
                    objTempAppItem = (Redemption.RDOAppointmentItem)(objItems.Find("[Subject] = '" + p_strSubject + "' and [Start] = '" + strStart + "'"));
                }
                else if (p_StartDateTime == DateTime.MinValue && p_EndDateTime != DateTime.MinValue)
                {
                    objTempAppItem = (Redemption.RDOAppointmentItem)(objItems.Find("[Subject] = '" + p_strSubject + "' and [End] = '" + strEnd + "'"));
                }


                // A match with the same subject and times means the entry already exists; nothing
                // is created and m_iCalenderCnt is not incremented.
                if (objTempAppItem == null)
                {
                    objAppItem = (Redemption.RDOAppointmentItem)objItems.Add(m_objDestFolder.DefaultItemType);
                    objAppItem.Body = p_strBody;
                    objAppItem.Subject = strOriginalSubject;
                    objAppItem.Categories = p_strCategory;

                    // A missing time, or an appointment type of exactly "AllDayEvent", produces an
                    // all-day item. Otherwise the start and end times are copied as given.
                    if (p_StartTime == null || p_EndTime == null)
                    {
                        objAppItem.AllDayEvent = true;
                        objAppItem.Start = p_StartDateTime;
                        objAppItem.End = p_EndDateTime;
                    }
                    else if (p_AppointmentType == "AllDayEvent")
                    {
                        objAppItem.AllDayEvent = true;
                        objAppItem.Start = p_StartDateTime;
                        objAppItem.End = p_EndDateTime;
                    }

                    else
                    {
                        objAppItem.Start = p_StartDateTime;
                        objAppItem.End = p_EndDateTime;
                    }

                    objAppItem.Location = p_Location;
                    // Reminders are switched off on every appointment this method creates.
                    objAppItem.ReminderSet = false;
                    objAppItem.Save();

                    // Increment the Count.
                    m_iCalenderCnt++;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The logged subject is the escaped copy, so any single quotes in it appear
                // doubled in the log.
                m_objLogFile.Error("NsfToExchangeConversion class -> createScheduleItem() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                m_objLogFile.Error("Subject Name : " + p_strSubject);
            }
            finally
            {
                // Only the created appointment and the Items collection are released here, after
                // the item has been saved or the error logged.
                if (objAppItem != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objAppItem);
                }
                objAppItem = null;
                if (objItems != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objItems);
                }
                objItems = null;
            }
        }
        
        /// <summary>
        /// Create Calender Type Folders.
        /// </summary>
        /// <param name="p_iParentId">Parent Id</param>
        /// <param name="p_strFolderName">Folder Name</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createCalenderTypeFolders(int p_iParentId, string p_strFolderName, string p_strFolderPath)
        {
            try
            {
                #region Calender Foldername
                string s_strFolderName = p_strFolderName;                
                #endregion

                #region Destination Folder
                // This follows the same lookup order as the task folders: try the bare name under
                // the IPM root, then add it at top level for parent id 0, or resolve the full path
                // for a positive parent id. Unlike the task folders, no names or paths are
                // rewritten.
                m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, s_strFolderName, Convert.ToInt32(Redemption.rdoDefaultFolders.olFolderCalendar));
                if (m_objDestFolder == null)
                {
                    if (p_iParentId == 0)
                    {
                        m_objDestFolder = m_objExchMailBox.IPMRootFolder.Folders.Add(s_strFolderName, Convert.ToInt32(Redemption.rdoDefaultFolders.olFolderCalendar));
                    }
                    else if (p_iParentId > 0)
                    {
                        string s_strFPath = null;
                        // m_objParentFolder is cleared before the path-based lookup, as in the
                        // task-folder method.
                        m_objParentFolder = null;                        
                        s_strFPath = p_strFolderPath;
                        m_objDestFolder = createFolders(m_objExchMailBox.IPMRootFolder, s_strFPath, Convert.ToInt32(Redemption.rdoDefaultFolders.olFolderCalendar));
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // On failure m_objDestFolder keeps whatever value it had when the error occurred,
                // and later calendar items are added to that folder.
                m_objLogFile.Error("NsfToExchangeConversion class -> createCalenderTypeFolders() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Change date format of lotus with YYYY-MM-DD HH:MM:SS and if OnlyDate also true then change date for YYYY-MM-DD;
        /// </summary>
        /// <param name="p_iYear">YY (Year)</param>
        /// <param name="p_iMonth">MM (Month)</param>
        /// <param name="p_iDay">DD (Day)</param>
        /// <param name="p_iHr">HH (Hour)</param>
        /// <param name="p_iMin">MM (Minutes)</param>
        /// <param name="p_iSec">SS (Sec)</param>
        /// <param name="OnlyDate">True/False</param>
        ///<returns>Formated Date Time String</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ANSIDateFormat(int p_iYear, int p_iMonth, int p_iDay, int p_iHr, int p_iMin, int p_iSec, bool OnlyDate)
        {
            // The date and time parts are copied into locals so each can be padded to two digits
            // on its own.
            int iDay = 0, iMonth = 0, iHr = 0, iMin = 0, iSec = 0;
            string strSec = "", sDay = "", sMonth = "", sYr = "", sHr = "", sMin = "", strANSIDate = "";
            try
            {
                iMonth = p_iMonth;
                iDay = p_iDay;
                iHr = p_iHr;
                iMin = p_iMin;
                iSec = p_iSec;

                // The year is written without padding. For example, year 5 gives "5", while a
                // normal four-digit year passes through unchanged.
                sYr = p_iYear.ToString();

                // Each value below 10 gets a leading zero. For example, month 3, day 7, hour 9,
                // minute 5 and second 0 become "03", "07", "09", "05" and "00".
                if (iMonth < 10)
                {
                    sMonth = "0" + iMonth.ToString();
                }
                else
                {
                    sMonth = iMonth.ToString();
                }
                if (iDay < 10)
                {
                    sDay = "0" + iDay.ToString();
                }
                else
                {
                    sDay = iDay.ToString();
                }
                if (iHr < 10)
                {
                    sHr = "0" + iHr.ToString();
                }
                else
                {
                    sHr = iHr.ToString();
                }
                if (iMin < 10)
                {
                    sMin = "0" + iMin.ToString();
                }
                else
                {
                    sMin = iMin.ToString();
                }
                if (iSec < 10)
                {
                    strSec = "0" + iSec.ToString();
                }
                else
                {
                    strSec = iSec.ToString();
                }

                // With OnlyDate the result is "yyyy-MM-dd"; otherwise a space and "HH:mm:ss"
                // follow. Using the numbers above gives "...-03-07 09:05:00".
                StringBuilder formattedDateAndTimeStr = new StringBuilder(100);
                if (OnlyDate)
                {
                    formattedDateAndTimeStr.AppendFormat("{0}-{1}-{2}", sYr, sMonth, sDay);
                }
                else
                {
                    formattedDateAndTimeStr.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", sYr, sMonth, sDay, sHr, sMin, strSec);
                }
                strANSIDate = formattedDateAndTimeStr.ToString();
            }
            catch (Exception ex)
            {
                // If formatting throws, the error is logged and the empty string set at the start
                // of the method is returned instead.
                m_objLogFile.Error("NsfToExchangeConversion class -> ANSIDateFormat() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return strANSIDate;
        }
        
    }
}
