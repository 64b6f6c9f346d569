/*
 * Migrates individual Lotus Notes items into a Redemption destination folder and clears encryption
 * from a mail file. createCustomAppointment builds one appointment in m_objDestFolder from a
 * DataRow, placing the row's start and end times on a given repeat date. addJournalTableData reads
 * fields straight from a Notes journal document, normalises dates and categories, and passes them
 * with its attachments to createJournalItem. RemoveEncryption opens the NSF in its own Notes
 * session and strips sealing items from encrypted documents in the ($Inbox) and ($Sent) views,
 * saving each one back. exportSentItems collects NoteIDs from the ($Sent) view, optionally
 * filtered by date, then reopens each by ID and hands it to m_objNSFUtil.AddMailTableData,
 * releasing COM objects as it goes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Runtime.CompilerServices;
using PrinoVex.MailMigration;
using PrinoVexInternalLib;
using System.Windows.Forms;
using log4net;
using Domino;
using NSFPropertyReader;

namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        #region Private Methods
        
        #region Calendar Items

        /*****************************************************************************/
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createCustomAppointment(DataRow p_objDataRow, DateTime CustomRepeatDate)
        {
            // SensitivityPrivate is written to Sensitivity when PublicAccess is not "1".
            // PR_RECIPIENT_FLAGS is the property tag passed to set_Fields on the organizer
            // recipient, and RecipSendableOrganizer is the value stored there.
            const int SensitivityPrivate = 2;
            const int PR_RECIPIENT_FLAGS = 0x5FFD0003;
            const int RecipSendableOrganizer = 3;

            // Both references are declared outside the try block so the finally block can release
            // whichever of them was created, even when a later step throws.
            Redemption.RDOAppointmentItem objAppointmentItem = null;
            Redemption.RDOItems oItems = null;

            // These casts run before the try block, so a DBNull or non-DateTime value here throws
            // to the caller instead of being logged by this method's catch.
            DateTime pStartTime = (DateTime)p_objDataRow["StartTime"];
            DateTime pEndTime = (DateTime)p_objDataRow["EndTime"];

            // Start and end both use the same repeat date, so the appointment falls on that one
            // day, and only the time of day is taken from the row's StartTime and EndTime.
            DateTime pCustomStartRepeatDate = CustomRepeatDate;
            DateTime pCustomEndRepeatDate = CustomRepeatDate;
            try
            {
                oItems = m_objDestFolder.Items;
                // The new item has the destination folder's default type and is cast to an
                // appointment; if the cast fails, the outer catch logs it and nothing is saved.
                objAppointmentItem = (Redemption.RDOAppointmentItem)oItems.Add(m_objDestFolder.DefaultItemType);

                if (p_objDataRow["Body"] != System.DBNull.Value)
                {
                    objAppointmentItem.Body = p_objDataRow["Body"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Body field is null.");
                }
                if (p_objDataRow["Subject"] != System.DBNull.Value)
                {
                    objAppointmentItem.Subject = p_objDataRow["Subject"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Subject field is null.");
                }


                String pAppCategory = p_objDataRow["Categories"].ToString();
                // Categories is copied only when the column is not DBNull; otherwise the item
                // keeps its default categories, and no debug line is logged for this field.
                if (p_objDataRow["Categories"] != System.DBNull.Value)
                {
                    objAppointmentItem.Categories = p_objDataRow["Categories"].ToString();
                }

               
                if (p_objDataRow["From"] != System.DBNull.Value)
                {
                    objAppointmentItem.SenderName = p_objDataRow["From"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("From field is null.");
                }
                if (p_objDataRow["SendTo"] != System.DBNull.Value)
                {
                    objAppointmentItem.To = p_objDataRow["SendTo"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("SendTo field is null.");
                }
                if (p_objDataRow["Location"] != System.DBNull.Value)
                {
                    objAppointmentItem.Location = p_objDataRow["Location"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Location field is null.");
                }
                if (p_objDataRow["Resources"] != System.DBNull.Value)
                {
                    objAppointmentItem.Resources = p_objDataRow["Resources"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("Resources field is null.");
                }
                // The date comes from the repeat date and the clock time from the row. For
                // example, a repeat date of day D with StartTime 09:30:15 gives a start of D at
                // 09:30:15. Milliseconds and the original dates of StartTime and EndTime are
                // dropped.
                DateTime dtStart = new DateTime(pCustomStartRepeatDate.Year, pCustomStartRepeatDate.Month, pCustomStartRepeatDate.Day, pStartTime.Hour, pStartTime.Minute, pStartTime.Second);
                DateTime dtEnd = new DateTime(pCustomEndRepeatDate.Year, pCustomEndRepeatDate.Month, pCustomEndRepeatDate.Day, pEndTime.Hour, pEndTime.Minute, pEndTime.Second);

                objAppointmentItem.Start = dtStart;
                objAppointmentItem.End = dtEnd;
                // This inner try keeps a failure in the sensitivity or chair handling from
                // abandoning the item: the error is logged and the remaining fields are still set
                // and saved.
                try
                {
                    // Any value other than "1" marks the item private, including DBNull, whose
                    // ToString() is an empty string.
                    if (p_objDataRow["PublicAccess"].ToString() != "1")
                    {
                        objAppointmentItem.Sensitivity = SensitivityPrivate;
                    }

                    // A DBNull Chair also gives an empty string here, so no organizer recipient is
                    // added in that case.
                    if (p_objDataRow["Chair"].ToString() != "")
                    {
                        String chair = p_objDataRow["Chair"].ToString();

                        String[] recipientTemp = chair.Split('/');

                        // Only the part before the first '/' is kept, with "CN=" removed, so
                        // "CN=X/O=Y" becomes "X". This text is passed to AddEx as an SMTP-typed
                        // originator address.
                        String recipientTemp1 = recipientTemp[0];
                        recipientTemp1 = recipientTemp1.Replace("CN=", "");

                        // This will add recipient
                        Redemption.RDORecipient newRecip = objAppointmentItem.Recipients.AddEx(recipientTemp1, "", "SMTP", Redemption.rdoMailRecipientType.olOriginator);

                        // This will flag the recipient as the sendable organizer
                        objAppointmentItem.Recipients[newRecip.Index].set_Fields(PR_RECIPIENT_FLAGS, RecipSendableOrganizer);
                    }
                }
                catch (Exception e)
                {
                    m_objLogFile.Error("NsfToPstConversion class -> createCalenderItem()[Private and Chair fields] : " + e.Message);
                    m_objLogFile.Error("Stack Strace :: " + e.StackTrace);
                }

                // These direct (String) casts need the columns to hold strings; any other non-null
                // type throws into the outer catch, and Save is then skipped.
                if (p_objDataRow["AltFYINames"] != System.DBNull.Value)
                {
                    objAppointmentItem.BCC = (String)p_objDataRow["AltFYINames"];
                }
                else
                {
                    m_objLogFile.Debug("AltFYINames field is null.");
                }
                if (p_objDataRow["AltOptionalNames"] != System.DBNull.Value)
                {
                    objAppointmentItem.OptionalAttendees = (String)p_objDataRow["AltOptionalNames"];
                }
                else
                {
                    m_objLogFile.Debug("AltOptionalNames field is null.");
                }
                if (p_objDataRow["AltRequiredNames"] != System.DBNull.Value)
                {
                    objAppointmentItem.RequiredAttendees = (String)p_objDataRow["AltRequiredNames"];
                }
                else
                {
                    m_objLogFile.Debug("AltRequiredNames field is null.");
                }
                // "1" maps to busy and "2" to free; any other value leaves BusyStatus at the
                // item's default.
                if (p_objDataRow["BusyPriority"] != System.DBNull.Value)
                {
                    String tmpBusyness = p_objDataRow["BusyPriority"].ToString();

                    switch (tmpBusyness)
                    {
                        case "1":
                            objAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olBusy;
                            break;
                        case "2":
                            objAppointmentItem.BusyStatus = Redemption.rdoBusyStatus.olFree;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    m_objLogFile.Debug("$BusyPriority field is null.");
                }

                String pAlarmSet = "";
                // pAlarmSet stays empty when the column is DBNull, so a null AlarmSet turns the
                // reminder off in the check below.
                if (p_objDataRow["AlarmSet"] != System.DBNull.Value)
                {
                    pAlarmSet = p_objDataRow["AlarmSet"].ToString();
                }
                else
                {
                    m_objLogFile.Debug("AlarmSet field is null.");
                }
                // A reminder is set only when AlarmSet is exactly "1"; every other value clears
                // ReminderSet.
                if (pAlarmSet == "1")
                {
                    objAppointmentItem.ReminderSet = true;

                    int pOffset = 0;

                    // AlarmOffset must hold a boxed int; DBNull or another type throws into the
                    // outer catch, and the item is not saved.
                    pOffset = (int)p_objDataRow["AlarmOffset"];

                    // Both branches take the absolute value, so the sign is ignored: an offset of
                    // -15 and an offset of 15 both give a reminder 15 minutes before the start.
                    if (pOffset < 0)
                    {
                        int totalOffset = Math.Abs(pOffset);
                        objAppointmentItem.ReminderMinutesBeforeStart = totalOffset;
                    }
                    else
                    {
                        int totalOffset = Math.Abs(pOffset);
                        objAppointmentItem.ReminderMinutesBeforeStart = totalOffset;
                    }
                }
                else
                {
                    objAppointmentItem.ReminderSet = false;
                }

                String tmpAttachmntPath = "";
                // Attachments is read only when not DBNull, so a null or empty value skips the
                // attachment step.
                if (p_objDataRow["Attachments"] != System.DBNull.Value)
                {
                    tmpAttachmntPath = p_objDataRow["Attachments"].ToString();
                }

                if (tmpAttachmntPath != "")
                {
                    // getAttachmentPaths splits the stored string into paths. Each path is
                    // attached by value, with position j + 1, so the first file is at position 1.
                    string[] attachmentPaths = getAttachmentPaths(tmpAttachmntPath);
                    for (int j = 0; j < attachmentPaths.Length; j++)
                    {
                        objAppointmentItem.Attachments.Add(attachmentPaths[j], (int)Redemption.rdoAttachmentType.olByValue, j + 1, "");
                    }
                }
                // Save is reached only when every step in the outer try succeeded; any exception
                // above skips it and the item is not persisted.
                objAppointmentItem.Save();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> createCustomAppointment() : " + ex.Message);

                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);

                // The failing row is identified in the log by its Subject and STARTDATETIME
                // columns.
                m_objLogFile.Error("Subject :: " + p_objDataRow["Subject"].ToString());
                m_objLogFile.Error("STARTDATETIME :: " + p_objDataRow["STARTDATETIME"].ToString());
            }
            finally
            {
                // The COM wrappers are released on success and on failure; the locals are nulled
                // afterwards so no released wrapper is touched again.
                if (objAppointmentItem != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objAppointmentItem);
                }
                objAppointmentItem = null;

                if (oItems != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oItems);
                }
                oItems = null;
            }

        }

        #endregion

        #region Journal Items

        /*****************************************************************************/
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addJournalTableData(NotesDocument docJournal, string attachPath, string f_strFolderPath)
        {
            // strSubject and sentTime are declared outside the try so the catch can still report
            // them; if the failure comes before they are read, they hold null and the default
            // DateTime.
            string strSubject = null;
            DateTime sentTime;
            sentTime = new DateTime();

            try
            {
                // GetItemValue returns an array of values and only the first is used here; 'as
                // string' yields null when that value is not a string.
                string strForm = ((object[])docJournal.GetItemValue("Form"))[0] as string;
                strSubject = ((object[])docJournal.GetItemValue("Subject"))[0] as string;
                string strBody = ((object[])docJournal.GetItemValue("Body"))[0] as string;

                sentTime = new DateTime();
                // DiaryDate is cast to DateTime only when it is neither DBNull nor empty text.
                // Every other path, including the untouched default, leaves DateTime.MinValue,
                // because new DateTime() equals MinValue.
                if (!((object[])docJournal.GetItemValue("DiaryDate"))[0].Equals(DBNull.Value))
                {
                    if (!string.IsNullOrEmpty(((object[])docJournal.GetItemValue("DiaryDate"))[0].ToString()))
                    {
                        sentTime = (DateTime)((object[])docJournal.GetItemValue("DiaryDate"))[0];
                    }
                    else
                        if (((object[])docJournal.GetItemValue("DiaryDate"))[0].ToString() == null)
                    {
                        sentTime = DateTime.MinValue;
                    }
                    else
                    {
                        sentTime = DateTime.MinValue;
                    }
                }

                DateTime timeCreated = new DateTime();
                // TimeCreated is handled the same way as DiaryDate: a non-empty value is cast to
                // DateTime, and anything else ends as DateTime.MinValue.
                if (!((object[])docJournal.GetItemValue("TimeCreated"))[0].Equals(DBNull.Value))
                {
                    if (!string.IsNullOrEmpty(((object[])docJournal.GetItemValue("TimeCreated"))[0].ToString()))
                    {
                        timeCreated = (DateTime)((object[])docJournal.GetItemValue("TimeCreated"))[0];
                    }
                    else
                        if (((object[])docJournal.GetItemValue("TimeCreated"))[0].ToString() == null)
                    {
                        timeCreated = DateTime.MinValue;
                    }
                    else
                    {
                        timeCreated = DateTime.MinValue;
                    }
                }
                string strCategories = null;
                string field = null;
                string clsName = null;
                // With at least one value, a string first value means all non-empty string values
                // are joined with commas. For example, {"Work", "", "Travel"} first becomes
                // "Work,Travel,".
                if (((object[])docJournal.GetItemValue("Categories")).Length > 0)
                {
                    field = ((object[])docJournal.GetItemValue("Categories"))[0] as string;

                    if (field != null)
                    {
                        // multi valued categories are retrieved differently
                        for (int k = 0; k < ((object[])docJournal.GetItemValue("Categories")).Length; k++)
                        {
                            clsName = ((object[])docJournal.GetItemValue("Categories"))[k] as string;
                            if (clsName != null && clsName != "")
                            {
                                strCategories += clsName + ",";
                            }
                        }

                        if (strCategories != null && strCategories != "")
                        {
                            // The trailing comma is removed, so "Work,Travel," becomes
                            // "Work,Travel"; if no non-empty value was found, the result is an
                            // empty string.
                            strCategories = strCategories.Remove(strCategories.Length - 1); // strip off the trailing comma
                        }
                        else
                        {
                            strCategories = "";
                        }

                    }
                    else
                    {
                         // This branch runs when the first value is not a string, so 'as string'
                         // returns null and createJournalItem then receives null categories.
                         strCategories = ((object[])docJournal.GetItemValue("Categories"))[0] as string;
                    }
                }
                else
                {
                    strCategories = "";
                }

                // Attachments are gathered through getMailAttachments, which is given the folder
                // path, the attachment path and the subject, and the resulting list is passed with
                // the other fields to createJournalItem.
                ArrayList attachmentsForJournal = getMailAttachments(docJournal, f_strFolderPath, attachPath, strSubject);

                // Journal Item

                createJournalItem(strSubject, strBody, timeCreated, sentTime, strCategories, attachmentsForJournal);
            }
            catch (System.Exception ex)
            {
                // The failure is written to the migration log using whatever subject and date had
                // been read before the exception.
                updateMigrationLogFile(m_strNsfFolderPath, strSubject, "", sentTime.ToString(), "addJournalTableData() : " + ex.Message, "");

                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion class -> addJournalTableData() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            finally
            {
                // The Notes document passed in is released here, so the caller must not use
                // docJournal after this call returns; nulling the parameter affects only this
                // local copy.
                if (docJournal != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(docJournal);
                }
                docJournal = null;
            }
        }

        #endregion

        #region Encryption

        /// <summary>
        /// Uses a separate Notes session opened with the given password and the _E* fields to clear
        /// encryption items in place. It walks ($Inbox) first and then ($Sent), and a failure in
        /// one pass is logged without stopping the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveEncryption(string nsfPath, string nsfPassword)
        {
            string str_Subjcet;
            NotesDocument tempDocInbox;
            try
            {

                // The session is initialised with nsfPassword before the database is opened. The
                // empty server name opens nsfPath locally, and false means the database is not
                // created if it is missing.
                _EncryptionNotesSession = new NotesSessionClass();
                _EncryptionNotesSession.Initialize(nsfPassword);

                _EncryptionDatabase = (_EncryptionNotesSession.GetDatabase("", nsfPath, false));

                #region Inbox Selection
                try
                {
                    // If the ($Inbox) view is missing, the method returns at once, which also
                    // skips the Sent pass and the field reset at the end.
                    _EInboxView = _EncryptionDatabase.GetView("($Inbox)");

                    if (_EInboxView == null)
                    {
                        return;
                    }

                    _EDocInbox = _EInboxView.GetFirstDocument();    //Get first document

                    while ((_EDocInbox != null))
                    {
                        // For each encrypted document, the sealing items are removed and the
                        // document is saved back to the database. The first Save argument forces
                        // the save.
                        if (_EDocInbox.IsEncrypted)
                        {
                            // This document is encrypted.
                            str_Subjcet = ((object[])_EDocInbox.GetItemValue("Subject"))[0].ToString();
                            m_objLogFile.Info("**********************Subject************" + str_Subjcet);
                            _EDocInbox.RemoveItem("$Seal");
                            _EDocInbox.RemoveItem("$SealData");
                            _EDocInbox.RemoveItem("SecretEncryptionKeys");
                            _EDocInbox.RemoveItem("Encrypt");
                            _EDocInbox.Save(true, false, false);
                        }

                        // The current document is kept in tempDocInbox because GetNextDocument
                        // needs it as its argument; it is released only after the next one has
                        // been fetched.
                        tempDocInbox = _EDocInbox;

                        _EDocInbox = _EInboxView.GetNextDocument(_EDocInbox);
                        if (_EDocInbox == null)
                        {
                            break;
                        }
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(tempDocInbox);
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("[Remove Inbox Encryption] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }
                #endregion

                #region Sent Items
                try
                {
                    _ESentView = _EncryptionDatabase.GetView("($Sent)"); // Sent items

                    // A missing ($Sent) view returns here, after the Inbox pass has already saved
                    // its changes, and the fields are left set.
                    if (_ESentView == null)
                    {
                        return;
                    }

                    // The Sent pass clears the same four items as the Inbox pass but neither logs
                    // subjects nor releases each document as it moves on.
                    _EDocSent = _ESentView.GetFirstDocument();

                    while ((_EDocSent != null))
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
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("[Remove SentItems Encryption] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }
                #endregion

                // Release Objects
                _EncryptionNotesSession = null;
                // On normal completion the shared _E* references are cleared here; the early
                // returns above leave them holding their last values.
                _EDocSent = null;
                _ESentView = null;
                _EDocInbox = null;
                _EInboxView = null;
            }
            catch (System.Exception ex)
            {
                // The outer catch handles failures while opening the session or database, or any
                // error outside the two inner passes, and logs the NSF path so the failing file
                // can be found.
                m_objLogFile.Error(" NSF Class: RemoveEncryption() : Nsf Name : " + nsfPath);
                m_objLogFile.Error(" NSF Class: RemoveEncryption() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        #endregion

        #region Sent Item

        /// <summary>
        /// Exports the ($Sent) view in two passes. The first walks the view to collect NoteIDs,
        /// applying the date filter when it is on; the second reopens each ID and exports it, so
        /// view traversal and export never overlap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void exportSentItems(string attachmentPath)
        {
            int iFolderNumForAFolderObj = 0;
            String strExportedInbox;
            String str_FolderPath;
            int m = 0, n = 0, o = 0, nCount = 0;
            ArrayList nDocIDs;
            DateTime dt;
            try
            {
                #region SENT ITEMS

                try
                {
                    _SentView = _serverDatabase.GetView("($Sent)"); //Sent view
                    // The target folder name comes from the "Sent Items" app setting and falls
                    // back to "Sent Items" when the setting is missing or empty; the same value is
                    // used as both folder name and folder path.
                    strExportedInbox = System.Configuration.ConfigurationManager.AppSettings["Sent Items"];
                    if (strExportedInbox == "" || strExportedInbox == null) strExportedInbox = "Sent Items";
                    str_FolderPath = strExportedInbox;

                    if (_SentView == null)
                    {
                        return;
                    }
                    createMailTypeFolders(iFolderNumForAFolderObj, strExportedInbox, str_FolderPath);
                    _DocSent = _SentView.GetFirstDocument();    //Get first document
                    
                    // An empty view returns here, after createMailTypeFolders has already run; the
                    // finally block below still releases the view.
                    if (_DocSent == null)
                    {
                        return;
                    }
                    

                    m = 0;
                    n = 0;
                    o = 0;
                    nDocIDs = null;
                    // AllEntries.Count sets m, the upper bound for the collection loop, which also
                    // stops early when GetNextDocument returns null.
                    if (_SentView.AllEntries.Count > 0)
                    {
                        m = _SentView.AllEntries.Count;
                        nDocIDs = new ArrayList();

                        #region While Loop (store note ids)
                        try
                        {
                            while (n < m)
                            {
                                // With the filter on, PostedDate is tried first and DeliveredDate
                                // only when PostedDate gave DateTime.MinValue. A document with
                                // neither keeps MinValue and passes only if the From date is
                                // MinValue's date.
                                if (m_ExportFilter.EmailDateFilter)
                                {
                                    dt = DateTime.MinValue;
                                    if (!((object[])_DocSent.GetItemValue("PostedDate"))[0].Equals(DBNull.Value))
                                    {
                                        if (!string.IsNullOrEmpty(((object[])_DocSent.GetItemValue("PostedDate"))[0].ToString()))
                                        {
                                            dt = (DateTime)((object[])_DocSent.GetItemValue("PostedDate"))[0];
                                        }
                                        else
                                        {
                                            dt = DateTime.MinValue;
                                        }
                                    }
                                    if (dt == DateTime.MinValue)
                                    {
                                        if (!((object[])_DocSent.GetItemValue("DeliveredDate"))[0].Equals(DBNull.Value))
                                        {
                                            if (!string.IsNullOrEmpty(((object[])_DocSent.GetItemValue("DeliveredDate"))[0].ToString()))
                                            {
                                                dt = (DateTime)((object[])_DocSent.GetItemValue("DeliveredDate"))[0];
                                            }
                                            else
                                            {
                                                dt = DateTime.MinValue;
                                            }
                                        }
                                    }
                                    // The range check compares dates only and includes both ends,
                                    // so a document sent late on the To date is still kept.
                                    if (dt.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && dt.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                                    {
                                        nDocIDs.Add(_DocSent.NoteID);
                                    }
                                }
                                else
                                {
                                    nDocIDs.Add(_DocSent.NoteID);
                                }

                                // The current document is released only after its successor has
                                // been fetched, because GetNextDocument takes the current document
                                // as its argument.
                                NotesDocument tempDocSent = _DocSent;
                                _DocSent = _SentView.GetNextDocument(_DocSent);

                                if (_DocSent == null)
                                {
                                    // The break happens before the release, so the last document
                                    // stays in _DocSent and is released after the loop.
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(tempDocSent);

                                n++;
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("[Sent While Loop] ::" + ex.Message);
                            m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                        #endregion

                        // This releases the document left from the first pass: either the last one
                        // reached, or the one being processed when an exception ended the loop.
                        if (_DocSent != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(_DocSent);
                        }
                        _DocSent = null;

                        #region For Loop (use note ids, instantiate every doc and export)
                        try
                        {
                            for (int i = 0; i < nDocIDs.Count; i++)
                            {
                                // Each collected NoteID is reopened with GetDocumentByID, so only
                                // one exported document is held at a time, and it is released at
                                // the end of the iteration.
                                _DocSent = _serverDatabase.GetDocumentByID(nDocIDs[i].ToString());
                                if (_DocSent == null)
                                {
                                    // nCount counts IDs that no longer resolve to a document; such
                                    // IDs are skipped without export.
                                    nCount++;
                                }

                                if (_DocSent != null)
                                {
                                    // Export Sent Items Only
                                    if (m_objNSFUtil.AddMailTableData(attachmentPath, _DocSent, strExportedInbox, str_FolderPath, m_lotesNotesSession, null, m_strNSFName, m_objDestFolder, false, m_inlineImages, m_objCsvWriter, m_strNsfFolderPath, m_strEnableMigrationLog, m_inetHeader, m_notesReader))
                                    {
                                        // m_iMailCnt rises, and updateMailsStatus is called, only
                                        // when AddMailTableData reports success for the document.
                                        m_iMailCnt++;

                                        updateMailsStatus("1", m_strNSFName);
                                    }
                                }

                                o++;
                                if (_DocSent != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_DocSent);
                                }
                                _DocSent = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            // The try surrounds the whole loop, so an exception on one document
                            // ends the export of all remaining IDs after logging it.
                            m_objLogFile.Error("[Sent For Loop] ::" + ex.Message);
                            m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                        }
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("[Get Sent Folder] ::" + ex.Message);
                    m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                }
                finally
                {
                    // The finally block runs on every path, including the early returns, and
                    // releases the current document and the Sent view.
                    if (_DocSent != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(_DocSent);
                    }
                    _DocSent = null;

                    if (_SentView != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(_SentView);
                    }
                    _SentView = null;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // This outer catch logs any error not handled by the inner blocks under the
                // exportSentItemsOnly() label.
                m_objLogFile.Error(" NSFToPst Class: exportSentItemsOnly() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace :: " + ex.StackTrace);
            }
        }


        #endregion

        #endregion

    }
}
