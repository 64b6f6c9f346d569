/*
 * Turns one Notes mail document into the values passed to createMailItem. It reads the addressing,
 * subject, body, date, priority, follow-up and receipt items, joins the recipient lists into
 * semicolon-separated strings, and extracts file attachments to disk. getMailAttachments writes
 * each attachment under the given path, and any name clash goes into a numbered Dup_ subfolder
 * through the shared counter m_siAttachCnt. The paths it returns let filterBodyAttachments trim
 * trailing attachment names from the body, so extraction must run before that trimming.
 * getAttachment repeats the extraction but returns one joined string, getDeliveryPriority maps
 * letter codes to numbers, and createMailTable builds the column layout of MailTable; failures are
 * logged through m_objLogFile rather than rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Domino;
using System.IO;
using Redemption;
using log4net;
using System.Data;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace PrinoVex.MailMigration
{
    partial class NsfToExchangeConversion
    {
        /// <summary>
        /// Reads one document and calls createMailItem once with the gathered values, unless the
        /// date filter rejects the message. Any exception inside the try lands in the catch, which
        /// logs and returns, so only that message is skipped. Examples are indexing [0] of an empty
        /// item array or unboxing a non-date value as DateTime. FolderName is only passed on for
        /// attachment error logs. The finally block releases the document's COM wrapper, so the
        /// caller should not use the document again after this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addMailTableData(string attachmentPath, NotesDocument CurDocInbox, int parentId, string FolderName, string FolderPath)
        {
            // Declared outside the try so the catch block can log it; it is still empty if the
            // failure happens before the Subject item is read.
            string SubjectString = string.Empty;
            try
            {
                bool isDeleted = (bool)CurDocInbox.IsDeleted;
                // Both flags are unboxed with (bool), which throws if the COM property returns
                // anything other than a boxed bool.
                bool SaveMessageOnSend = (bool)CurDocInbox.SaveMessageOnSend;
                // GetItemValue returns an array of values for each item. Every read in this method
                // takes element [0] with an 'as string' cast, which yields null rather than
                // throwing when that value is not a string.
                string Form = ((object[])CurDocInbox.GetItemValue(@"Form"))[0] as string;
                string From = ((object[])CurDocInbox.GetItemValue(@"From"))[0] as string;
                string INetFrom = ((object[])CurDocInbox.GetItemValue(@"INetFrom"))[0] as string;
                // INetFrom replaces From only when it holds text; a single "." is treated the same
                // as an empty value, as in the recipient checks below.
                if (INetFrom != null && INetFrom != "" && INetFrom != ".")
                {
                    From = INetFrom;
                }
                //If the address is in CN form, replace it with the configured contact value.
                if (From.Contains("CN="))
                {
                    // From must be non-null by this point, because Contains on null throws. The
                    // CN-form address is replaced only when the ContactCNValue setting is
                    // non-empty. If the setting is absent, the indexer returns null and ToString
                    // throws, which sends the message to the catch block.
                    if (ConfigurationManager.AppSettings[@"ContactCNValue"].ToString() != "")
                    {
                        From = ConfigurationManager.AppSettings.Get(@"ContactCNValue").ToString();
                    }
                }
                string AltFrom = ((object[])CurDocInbox.GetItemValue(@"AltFrom"))[0] as string;
                //Sender value check for InterNet
                string INETsendTo = null;
                // Only the last InetSendTo value survives this loop. It serves as a test below
                // that decides whether the Internet list is used when SendTo is unusable.
                for (int i = 0; i < ((object[])CurDocInbox.GetItemValue(@"InetSendTo")).Length; i++)
                {
                    INETsendTo = ((object[])CurDocInbox.GetItemValue(@"InetSendTo"))[i] as string;
                }
                string SendTo = null;
                // Likewise only the last SendTo value survives. Because the decision below tests
                // this last entry, a list whose final entry is empty or "." falls through to
                // InetSendTo even if earlier entries hold addresses.
                for (int i = 0; i < ((object[])CurDocInbox.GetItemValue(@"SendTo")).Length; i++)
                {
                    SendTo = ((object[])CurDocInbox.GetItemValue(@"SendTo"))[i] as string;
                }
                string SendTo1 = null;
                string SendTo2 = null;
                string final_To = null;
                // SendTo takes precedence over InetSendTo; when neither last value is usable, the
                // To string becomes "".
                if (SendTo != null && SendTo != "." && SendTo != "")
                {
                    if (((object[])CurDocInbox.GetItemValue(@"SendTo")).Length > 0)
                    {
                        SendTo1 = ((object[])CurDocInbox.GetItemValue(@"SendTo"))[0] as string;
                        // When the first entry holds text, every non-null entry is appended with a
                        // trailing ";". So {"a", "b"} builds "a;b;", and the Remove below trims it
                        // to "a;b". Empty strings are not skipped in this branch, so {"a", "",
                        // "b"} gives "a;;b". If the first entry is null or empty, final_To is that
                        // first entry itself.
                        if (SendTo1 != null && SendTo1 != "")
                        {
                            for (int i = 0; i < ((object[])CurDocInbox.GetItemValue(@"SendTo")).Length; i++)
                            {
                                SendTo2 = ((object[])CurDocInbox.GetItemValue(@"SendTo"))[i] as string;
                                if (SendTo2 != null)
                                {
                                    final_To = final_To + SendTo2 + @";";
                                }
                            }
                            if (final_To != null && final_To != "")
                            {
                                // Remove drops exactly the one trailing separator added by the
                                // last loop pass.
                                final_To = final_To.Remove(final_To.Length - 1);
                            }
                            else
                            {
                                final_To = "";
                            }
                        }
                        else
                        {
                            final_To = ((object[])CurDocInbox.GetItemValue(@"SendTo"))[0] as string;
                        }
                    }
                    else
                    {
                        final_To = "";
                    }
                }
                else if (INETsendTo != null && INETsendTo != "." && INETsendTo != "")
                {
                    // In the Internet branch, entries that are null, empty or "." are skipped. So
                    // {"x@y", ".", "z@y"} yields "x@y;z@y", and if every entry is skipped final_To
                    // becomes "".
                    if (((object[])CurDocInbox.GetItemValue(@"InetSendTo")).Length > 0)
                    {
                        SendTo1 = ((object[])CurDocInbox.GetItemValue(@"InetSendTo"))[0] as string;
                        if (SendTo1 != null)
                        {
                            for (int i = 0; i < ((object[])CurDocInbox.GetItemValue(@"InetSendTo")).Length; i++)
                            {
                                SendTo2 = ((object[])CurDocInbox.GetItemValue(@"InetSendTo"))[i] as string;
                                if (SendTo2 != null && SendTo2 != "" && SendTo2 != ".")
                                {
                                    final_To = final_To + SendTo2 + @";";
                                }
                            }
                            if (final_To != null && final_To != "")
                            {
                                final_To = final_To.Remove(final_To.Length - 1);
                            }
                            else
                            {
                                final_To = "";
                            }
                        }
                        else
                        {
                            final_To = ((object[])CurDocInbox.GetItemValue(@"InetSendTo"))[0] as string;
                        }
                    }
                    else
                    {
                        final_To = "";
                    }
                }
                else
                {
                    final_To = "";
                }
                //CC value check for INTERNET
                string INETCopyTo = null;
                // CC is resolved by the same rules as To. Only the last InetCopyTo and CopyTo
                // values decide which list is used, and CopyTo wins when its last value is usable.
                for (int i = 0; i < ((object[])CurDocInbox.GetItemValue(@"InetCopyTo")).Length; i++)
                {
                    INETCopyTo = ((object[])CurDocInbox.GetItemValue(@"InetCopyTo"))[i] as string;
                }
                string CopyTo = null;
                for (int i = 0; i < ((object[])CurDocInbox.GetItemValue(@"CopyTo")).Length; i++)
                {
                    CopyTo = ((object[])CurDocInbox.GetItemValue(@"CopyTo"))[i] as string;
                }
                string CopyTo1 = null;
                string CopyTo2 = null;
                string final_CopyTo = null;
                if (CopyTo != null && CopyTo != "." && CopyTo != "")
                {
                    if (((object[])CurDocInbox.GetItemValue(@"CopyTo")).Length > 0)
                    {
                        CopyTo1 = ((object[])CurDocInbox.GetItemValue(@"CopyTo"))[0] as string;
                        // As with SendTo, this branch keeps empty strings and drops only nulls, so
                        // {"a", "", "b"} becomes "a;;b".
                        if (CopyTo1 != null && CopyTo1 != "")
                        {
                            for (int i = 0; i < ((object[])CurDocInbox.GetItemValue(@"CopyTo")).Length; i++)
                            {
                                CopyTo2 = ((object[])CurDocInbox.GetItemValue(@"CopyTo"))[i] as string;
                                if (CopyTo2 != null)
                                {
                                    final_CopyTo = final_CopyTo + CopyTo2 + @";";
                                }
                            }
                            if (final_CopyTo != null && final_CopyTo != "")
                            {
                                final_CopyTo = final_CopyTo.Remove(final_CopyTo.Length - 1);
                            }
                            else
                            {
                                final_CopyTo = "";
                            }
                        }
                        else
                        {
                            final_CopyTo = ((object[])CurDocInbox.GetItemValue(@"CopyTo"))[0] as string;
                        }
                    }
                    else
                    {
                        final_CopyTo = "";
                    }
                }
                else if (INETCopyTo != null && INETCopyTo != "." && INETCopyTo != "")
                {
                    if (((object[])CurDocInbox.GetItemValue(@"InetCopyTo")).Length > 0)
                    {
                        CopyTo1 = ((object[])CurDocInbox.GetItemValue(@"InetCopyTo"))[0] as string;
                        if (CopyTo1 != null)
                        {
                            for (int i = 0; i < ((object[])CurDocInbox.GetItemValue(@"InetCopyTo")).Length; i++)
                            {
                                CopyTo2 = ((object[])CurDocInbox.GetItemValue(@"InetCopyTo"))[i] as string;
                                // Internet CC entries skip null, empty and "." values, so a list
                                // holding only "." ends as "".
                                if (CopyTo2 != null && CopyTo2 != "" && CopyTo2 != ".")
                                {
                                    final_CopyTo = final_CopyTo + CopyTo2 + @";";
                                }
                            }
                            if (final_CopyTo != null && final_CopyTo != "")
                            {
                                final_CopyTo = final_CopyTo.Remove(final_CopyTo.Length - 1);
                            }
                            else
                            {
                                final_CopyTo = "";
                            }
                        }
                        else
                        {
                            final_CopyTo = ((object[])CurDocInbox.GetItemValue(@"InetCopyTo"))[0] as string;
                        }
                    }
                    else
                    {
                        final_CopyTo = "";
                    }
                }
                else
                {
                    final_CopyTo = "";
                }
                //BlindCopy value check
                string BlindCopyTo1 = null;
                string BlindCopyTo2 = null;
                string final_BlindCopyTo = null;
                // Blind copies have no Internet alternative, so only BlindCopyTo is read. Entries
                // that are null, empty or "." are skipped, so {"a", ".", "b"} gives "a;b". If the
                // first entry is null, the result is that null.
                if (((object[])CurDocInbox.GetItemValue(@"BlindCopyTo")).Length > 0)
                {
                    BlindCopyTo1 = ((object[])CurDocInbox.GetItemValue(@"BlindCopyTo"))[0] as string;
                    if (BlindCopyTo1 != null)
                    {
                        for (int i = 0; i < ((object[])CurDocInbox.GetItemValue(@"BlindCopyTo")).Length; i++)
                        {
                            BlindCopyTo2 = ((object[])CurDocInbox.GetItemValue(@"BlindCopyTo"))[i] as string;
                            if (BlindCopyTo2 != null && BlindCopyTo2 != "" && BlindCopyTo2 != ".")
                            {
                                final_BlindCopyTo = final_BlindCopyTo + BlindCopyTo2 + @";";
                            }
                        }
                        if (final_BlindCopyTo != null && final_BlindCopyTo != "")
                        {
                            final_BlindCopyTo = final_BlindCopyTo.Remove(final_BlindCopyTo.Length - 1);
                        }
                        else
                        {
                            final_BlindCopyTo = "";
                        }
                    }
                    else
                    {
                        final_BlindCopyTo = ((object[])CurDocInbox.GetItemValue(@"BlindCopyTo"))[0] as string;
                    }
                }
                else
                {
                    final_BlindCopyTo = "";
                }
                //Encryption String
                string Encrypt = ((object[])CurDocInbox.GetItemValue(@"Encrypt"))[0] as string;
                //Getting Subject                
                SubjectString = ((object[])CurDocInbox.GetItemValue(@"Subject"))[0] as string;
                //Bool value for Verify
                string Verifier = "False";

                //Check Optional item presents or not.
                #region New Code
                //DeliveredDate
                DateTime DeliveredDate = DateTime.MinValue;
                // Each optional date follows one pattern. A DBNull first value leaves
                // DateTime.MinValue, and a value whose text is empty also gives MinValue. Anything
                // else is unboxed as DateTime, and if the stored value is not a date the cast
                // throws and abandons the message. MinValue is the "no date" marker the filter
                // below tests.
                if (!((object[])CurDocInbox.GetItemValue(@"DeliveredDate"))[0].Equals(System.DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue(@"DeliveredDate"))[0].ToString()))
                        DeliveredDate = (DateTime)((object[])CurDocInbox.GetItemValue(@"DeliveredDate"))[0];
                    else
                        DeliveredDate = DateTime.MinValue;
                }

                //Posted Date
                DateTime PostedDate = DateTime.MinValue;
                // PostedDate is the first choice for the date filter further down; DeliveredDate
                // is used only when this stays MinValue.
                if (!((object[])CurDocInbox.GetItemValue(@"PostedDate"))[0].Equals(System.DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue(@"PostedDate"))[0].ToString()))
                        PostedDate = (DateTime)((object[])CurDocInbox.GetItemValue(@"PostedDate"))[0];
                    else
                        PostedDate = DateTime.MinValue;
                }

                //Forward Date
                DateTime ForwardedDate = DateTime.MinValue;
                if (!((object[])CurDocInbox.GetItemValue(@"ForwardedDate"))[0].Equals(System.DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue(@"ForwardedDate"))[0].ToString()))
                        ForwardedDate = (DateTime)((object[])CurDocInbox.GetItemValue(@"ForwardedDate"))[0];
                    else
                        ForwardedDate = DateTime.MinValue;
                }
                //OriginalModTime Date
                DateTime OriginalModTime = DateTime.MinValue;
                if (!((object[])CurDocInbox.GetItemValue(@"OriginalModTime"))[0].Equals(System.DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue(@"OriginalModTime"))[0].ToString()))
                        OriginalModTime = (DateTime)((object[])CurDocInbox.GetItemValue(@"OriginalModTime"))[0];
                    else
                        OriginalModTime = DateTime.MinValue;
                }
                //SentToRepository date
                DateTime SentToRepository = DateTime.MinValue;
                if (!((object[])CurDocInbox.GetItemValue(@"SentToRepository"))[0].Equals(System.DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue(@"SentToRepository"))[0].ToString()))
                        SentToRepository = (DateTime)((object[])CurDocInbox.GetItemValue(@"SentToRepository"))[0];
                    else
                        SentToRepository = DateTime.MinValue;
                }
                //Revisions Date
                DateTime LastModifiedDate = DateTime.MinValue;
                // Only element [0] of the $Revisions item is taken as LastModifiedDate.
                if (!((object[])CurDocInbox.GetItemValue(@"$Revisions"))[0].Equals(System.DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue(@"$Revisions"))[0].ToString()))
                        LastModifiedDate = (DateTime)((object[])CurDocInbox.GetItemValue(@"$Revisions"))[0];
                    else
                        LastModifiedDate = DateTime.MinValue;
                }
                //Display Date
                DateTime DisplayDate = DateTime.MinValue;
                if (!((object[])CurDocInbox.GetItemValue(@"DisplayDate"))[0].Equals(System.DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue(@"DisplayDate"))[0].ToString()))
                        DisplayDate = (DateTime)((object[])CurDocInbox.GetItemValue(@"DisplayDate"))[0];
                    else
                        DisplayDate = DateTime.MinValue;
                }

                // Created is unboxed directly, without the DBNull and empty-text checks applied to
                // the optional dates above.
                DateTime CreatedDate = DateTime.MinValue;
                CreatedDate = (DateTime)CurDocInbox.Created;
                #endregion

                //Body x format
                int deliveryPriority = 0;
                int flagStatus = 0;
                bool returnReceiptStatus = false;
                string Body = null;

                #region Body property filter setting 
                // Only the first value of Body is used, as text. A missing or empty item array
                // makes [0] throw, and a null first value makes ToString throw; both skip the
                // message through the catch block.
                string Body_New = ((object[])CurDocInbox.GetItemValue(@"Body"))[0].ToString();
                string bodyFormat_New;
                if (Body_New == null)
                {
                    Body = "";
                    bodyFormat_New = "";
                }
                else
                {
                    // The format label is the literal "RICHTEXT" whenever a body string exists,
                    // whatever the underlying item type is.
                    bodyFormat_New = @"RICHTEXT";

                    Body = Body_New;
                }
                #endregion
                //Getting Received item
                string Received = ((object[])CurDocInbox.GetItemValue(@"Received"))[0] as string;
                string Received_string = null;
                // A null Received passes this test, and Split on it then throws, so the message is
                // abandoned. An empty Received is passed on unchanged as "".
                if (Received != "")
                {
                    //Condition to check 'Received' date format it have more than two semi-colon 
                    //like ==>> Left Domino AB/SE/ORG;Left Domino AB/SE/ORG on 03/26/2009 11:50:52 AM;Tue, 31 Mar 2009 09:56:29 -0700
                    string[] Received_semicolon = null;
                    // Only the text after the last ';' is kept, which is the trailing timestamp in
                    // the example above.
                    Received_semicolon = Received.Split(';');
                    string Received_OriginalTime = Received_semicolon[Received_semicolon.Length - 1];
                    // With a "-" offset, the part before it is kept. " Tue, 31 Mar 2009 09:56:29
                    // -0700" splits into " Tue, 31 Mar 2009 09:56:29 " and "0700", and index
                    // Length - 2 picks the first part. A segment with more than one "-" keeps only
                    // the text between the last two.
                    if (Received_OriginalTime.Contains(@"-"))
                    {
                        Received_semicolon = Received_OriginalTime.Split(new char[] { '-' });
                        Received_string = Received_semicolon[Received_semicolon.Length - 2];
                    }
                    else//If original-time contains '+' symbol
                    {
                        // With no "-", the text before the first "+" is kept, so "Tue, 31 Mar 2009
                        // 09:56:29 +0530" gives "Tue, 31 Mar 2009 09:56:29 ". With neither sign,
                        // Split returns the whole segment at index 0; the trailing space is kept
                        // in every case.
                        Received_semicolon = Received_OriginalTime.Split(new char[] { '+' });
                        Received_string = Received_semicolon[0];
                    }

                }
                else
                    Received_string = Received;

                //Setting Attachment list
                ArrayList attachmentList = new ArrayList();
                // The list created above is replaced by the one getMailAttachments returns.
                // Extraction happens here, before the date filter, so files are written to disk
                // even for messages the filter later drops.
                attachmentList = getMailAttachments(CurDocInbox, FolderName, attachmentPath);

                string strDeliveryPriority;

                // A null DeliveryPriority value makes getDeliveryPriority throw on ToUpper, which
                // abandons the whole message through the catch block.
                strDeliveryPriority = ((object[])CurDocInbox.GetItemValue(@"DeliveryPriority"))[0] as string;

                deliveryPriority = getDeliveryPriority(deliveryPriority, strDeliveryPriority);

                //code to set the value for FollowUp
                string followUp = ((object[])CurDocInbox.GetItemValue(@"FollowUpStatus"))[0] as string;
                // Only "1", "2" and "3" change flagStatus, each copied as the same number. Any
                // other value, including null, leaves 0, because a switch on a null string matches
                // no case.
                switch (followUp)
                {
                    case "1":
                        flagStatus = 1;
                        break;

                    case "2":
                        flagStatus = 2;
                        break;

                    case "3":
                        flagStatus = 3;
                        break;

                }

                //code to get the value for whether  ReturnRecipt is present or not.
                string strReturnReceipt = ((object[])CurDocInbox.GetItemValue(@"ReturnReceipt"))[0] as string;
                // "1" sets true. "0", null and any other value leave the initial false.
                switch (strReturnReceipt)
                {
                    case "0":
                        returnReceiptStatus = false;
                        break;
                    case "1":
                        returnReceiptStatus = true;
                        break;
                }

                //Follow UP Date and Follow Up Time
                DateTime followUpDate_DateTime = new DateTime();
                // new DateTime() equals DateTime.MinValue, so both follow-up values start with the
                // same "no date" marker as the dates above and follow the same DBNull and
                // empty-text rules.
                DateTime followUpTime_DateTime = new DateTime();
                //FollowUpDate
                if (!((object[])CurDocInbox.GetItemValue(@"FollowUpDate"))[0].Equals(System.DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue(@"FollowUpDate"))[0].ToString()))
                        followUpDate_DateTime = (DateTime)((object[])CurDocInbox.GetItemValue(@"FollowUpDate"))[0];
                    else
                        followUpDate_DateTime = DateTime.MinValue;
                }
                //FollowUpTime               
                if (!((object[])CurDocInbox.GetItemValue(@"FollowUpTime"))[0].Equals(System.DBNull.Value))
                {
                    if (!String.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue(@"FollowUpTime"))[0].ToString()))
                        followUpTime_DateTime = (DateTime)((object[])CurDocInbox.GetItemValue(@"FollowUpTime"))[0];
                    else
                        followUpTime_DateTime = DateTime.MinValue;
                }
                // Trimming must come after extraction, because it compares the end of the body
                // with the file names of the saved attachments.
                if (Body != "")
                {
                    filterBodyAttachments(ref Body, attachmentList);
                }

                // filter

                if (m_ExportFilter.EmailDateFilter)
                {
                    // A message with neither a posted nor a delivered date is filtered on
                    // DateTime.MinValue. It therefore passes only if the range's start date is
                    // MinValue's date.
                    DateTime FilterDate = (PostedDate != DateTime.MinValue) ? PostedDate : DeliveredDate;
                    // Both bounds are inclusive and compare whole days only. With a range of 1 Mar
                    // to 31 Mar, a message posted 31 Mar at 23:59 is kept, and one posted 1 Apr at
                    // 00:00 is not.
                    if (FilterDate.Date >= m_ExportFilter.Email_ReceivedOn_From.Date && FilterDate.Date <= m_ExportFilter.Email_ReceivedOn_To.Date)
                    {
                        createMailItem(Received_string, DeliveredDate, Form, From, final_To, final_CopyTo,
                            final_BlindCopyTo, SubjectString, Body, bodyFormat_New, isDeleted, attachmentList, Verifier, deliveryPriority, flagStatus,
                            returnReceiptStatus, PostedDate, followUpDate_DateTime, followUpTime_DateTime, ForwardedDate, OriginalModTime,
                            SentToRepository, LastModifiedDate, DisplayDate, CreatedDate);
                    }
                }
                else
                {
                    // With the filter off, every message that reached this point is passed on.
                    createMailItem(Received_string, DeliveredDate, Form, From, final_To, final_CopyTo,
                        final_BlindCopyTo, SubjectString, Body, bodyFormat_New, isDeleted, attachmentList, Verifier, deliveryPriority, flagStatus,
                        returnReceiptStatus, PostedDate, followUpDate_DateTime, followUpTime_DateTime, ForwardedDate, OriginalModTime,
                        SentToRepository, LastModifiedDate, DisplayDate, CreatedDate);
                }
            }
            catch (Exception ex)
            {
                // The folder line below reads m_objDestFolder.Name, so that field must be set
                // before this method runs, or the catch block itself throws a
                // NullReferenceException.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToExchangeConversion  -> addMailTableData() : " + ex.Message);
                m_objLogFile.Error(" Stack Trace :: " + ex.StackTrace);
                m_objLogFile.Error("");
                m_objLogFile.Error("Folder Name   :: " + m_objDestFolder.Name);
                m_objLogFile.Error(" Subject Name :: " + SubjectString);
            }
            finally
            {
                // The release runs on success and failure alike. Setting the parameter to null
                // clears only this method's copy, not the caller's variable.
                if (CurDocInbox != null)
                    Marshal.ReleaseComObject(CurDocInbox);
                CurDocInbox = null;
            }
        }

        /// <summary>
        /// Maps the delivery-priority letter case-insensitively: "H" or "h" gives 2, "L" gives 0,
        /// and "N" or any other text gives 1. The incoming DeliveryPriority argument is overwritten
        /// in every case, so its value never affects the result. A null Delivery throws from
        /// ToUpper, and this method does not catch it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int getDeliveryPriority(int DeliveryPriority, string Delivery)
        {
            string strDelivery = Delivery.ToUpper();
            switch (strDelivery)
            {
                case "N":
                    DeliveryPriority = 1;
                    break;
                case "L":
                    DeliveryPriority = 0;
                    break;
                case "H":
                    DeliveryPriority = 2;
                    break;
                default:
                    //default priority is normal
                    DeliveryPriority = 1;
                    break;
            }
            return DeliveryPriority;
        }

        /// <summary>
        /// Extracts every file named in the document's $FILE items to p_strAttachmentPath and
        /// returns the full paths written, in item and value order. A name already present on disk,
        /// from an earlier message or from an earlier attachment of this one, goes into a new Dup_N
        /// folder, where N is the next value of m_siAttachCnt. Failed extractions are logged and
        /// left out of the list. An exception outside them ends the scan, and the paths gathered so
        /// far are returned instead of an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArrayList getMailAttachments(NotesDocument docAttachment, string FolderName, string p_strAttachmentPath)
        {
            ArrayList v_attachmentList = null;
            string strAttachment1 = null;
            try
            {
                v_attachmentList = new ArrayList();
                // The cast uses 'as', so if Items is not an object array the result is null and
                // the empty list is returned.
                object[] convertObjItem = docAttachment.Items as object[];
                string[] arrNameParts = null;
                string stringAttachName = null;

                if (convertObjItem == null)
                    return v_attachmentList;

                if (convertObjItem.Length > 0)
                {
                    foreach (NotesItem varNotesItem in convertObjItem)
                    {
                        // Only items whose name is exactly "$FILE" are used, and each of their
                        // values is an attachment name passed to GetAttachment.
                        if (varNotesItem.Name == "$FILE")
                        {
                            String stringNotesFile = ((object[])varNotesItem.Values)[0] as string;
                            foreach (object varValue in (object[])varNotesItem.Values)
                            {
                                // A null value stops the scan of this item's remaining values, not
                                // just the current one.
                                if (varValue == null)
                                    break;
                                var varNotesEmbAttachfile = docAttachment.GetAttachment(varValue.ToString());
                                try
                                {
                                    if (varNotesEmbAttachfile != null)
                                    {
                                        stringAttachName = varValue.ToString();
                                        if (stringAttachName != null && stringAttachName != "")
                                        {
                                            // Names containing "$MIME" are skipped without
                                            // extraction. The finally block still releases the
                                            // attachment object for them.
                                            if (stringAttachName.Contains("$MIME"))
                                            {
                                                continue;
                                            }

                                            #region Special character check in attachemnt name
                                            /*this for loop is to check for attachments names having invalid characters in them
                                                      *invalid characters like [\ / : * ? | >]*/
                                            if (stringAttachName.Contains(","))
                                            {
                                                // For a name containing commas, only the part after
                                                // the last comma is kept, so "a,b.txt" becomes
                                                // "b.txt".
                                                arrNameParts = stringAttachName.Split(',');
                                                stringAttachName = arrNameParts[arrNameParts.Length - 1];
                                            }

                                            // Each character that Path.GetInvalidFileNameChars
                                            // reports for the running platform becomes '_', so on
                                            // Windows "Q1:Plan?.doc" becomes "Q1_Plan_.doc". The
                                            // cleaned name is both the file name on disk and the
                                            // name filterBodyAttachments later looks for.
                                            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                                            foreach (char invalidFileNameChar in invalidFileNameChars)
                                            {
                                                stringAttachName = stringAttachName.Replace(invalidFileNameChar, '_');
                                            }
                                            #endregion

                                            FileInfo f_fileattech = new
                                            FileInfo(Path.Combine(p_strAttachmentPath, stringAttachName));
                                            // Clashes are resolved by folder, not by renaming. If
                                            // out\report.pdf exists and m_siAttachCnt is 4, the
                                            // counter becomes 5 and the file is written to
                                            // out\Dup_5\report.pdf.
                                            if (f_fileattech.Exists)
                                            {
                                                // The counter is incremented before extraction, so a
                                                // failed extraction still uses up a number and
                                                // leaves its Dup folder behind.
                                                m_siAttachCnt++;

                                                string attachCntStr = Path.Combine(p_strAttachmentPath, "Dup_" + m_siAttachCnt);
                                                // CreateDirectory does nothing if the folder already
                                                // exists.
                                                Directory.CreateDirectory(attachCntStr);
                                                strAttachment1 = Path.Combine(attachCntStr, stringAttachName);
                                                try
                                                {
                                                    varNotesEmbAttachfile.ExtractFile(strAttachment1);
                                                    // A path is listed only after ExtractFile returns
                                                    // without an exception, so the list holds only files
                                                    // that were written.
                                                    v_attachmentList.Add(strAttachment1);
                                                }
                                                catch (Exception exc)
                                                {
                                                    m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile() in Dup Folder] :: " + exc.Message);
                                                    m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                    m_objLogFile.Error(" Attachment Name :: " + stringAttachName);
                                                }
                                            }
                                            else
                                            {
                                                strAttachment1 = Path.Combine(p_strAttachmentPath, stringAttachName);
                                                try
                                                {
                                                    varNotesEmbAttachfile.ExtractFile(strAttachment1);
                                                    v_attachmentList.Add(strAttachment1);
                                                }
                                                catch (Exception exc)
                                                {
                                                    m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile()] :: " + exc.Message);
                                                    m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                    m_objLogFile.Error(" Attachment Name :: " + stringAttachName);
                                                }
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    if (varNotesEmbAttachfile != null)
                                        Marshal.ReleaseComObject(varNotesEmbAttachfile);
                                    varNotesEmbAttachfile = null;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                // Exceptions from reading items or from creating names and folders end the whole
                // scan here. The list still holds every path added before the failure.
                m_objLogFile.Error("NsfToExchangeConversion  -> getMailAttachments() : " + exe.Message);
                m_objLogFile.Error(" Stack Strace : " + exe.StackTrace);
            }
            return v_attachmentList;
        }

        /// <summary>
        /// Strips attachment file names that sit at the very end of the body. The list is checked
        /// once, in order, with an ordinal, case-sensitive match, and each name is removed at most
        /// once. Because a name is removed only when it is the current ending, order matters: a
        /// body ending "a.txtb.txt" keeps "a.txt" with the list [a.txt, b.txt] but loses both with
        /// [b.txt, a.txt]. Names changed by the comma split or character replacement do not match
        /// the body's original text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void filterBodyAttachments(ref string Body, ArrayList AttachmentList)
        {
            try
            {

                foreach (string item in AttachmentList)
                {
                    string attachmentName = Path.GetFileName(item);
                    // Body is passed by ref, so each trim is visible to the caller. A failure
                    // part-way keeps whatever was trimmed before it.
                    if (Body.EndsWith(attachmentName, StringComparison.Ordinal))
                        Body = Body.Substring(0, Body.Length - attachmentName.Length);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(@"NsfToExchangeConversion  -> filterBodyAttachments() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Replaces MailTable with a new, empty DataTable that holds 57 typed columns and no rows;
        /// a second call discards the previous table and its rows from the field. Column names and
        /// types are what row-filling and row-reading code must match, so a rename or type change
        /// here has to be made there too. If adding a column throws, the error is logged and
        /// MailTable keeps only the columns added before it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void createMailTable()
        {
            try
            {
                MailTable = new DataTable();
                // Parent_Id, FTSearchScore and FlagStatus are the only Int32 columns.
                MailTable.Columns.Add(@"Parent_Id", typeof(System.Int32));
                MailTable.Columns.Add(@"Folder_Name", typeof(System.String));
                MailTable.Columns.Add(@"Folder_Path", typeof(System.String));
                MailTable.Columns.Add(@"Received", typeof(System.String));

                MailTable.Columns.Add(@"MIME_Version", typeof(System.String));
                MailTable.Columns.Add(@"In_Reply_To", typeof(System.String));
                MailTable.Columns.Add(@"References", typeof(System.String));

                #region Mail Table
                //Address
                MailTable.Columns.Add(@"DeliveredDate", typeof(System.DateTime));
                // DeliveredDate, added just above, is the only DateTime column. The other dates
                // gathered in addMailTableData have no column in this table.
                MailTable.Columns.Add(@"form", typeof(System.String));
                MailTable.Columns.Add(@"From", typeof(System.String));
                MailTable.Columns.Add(@"AltFrom", typeof(System.String));
                MailTable.Columns.Add(@"Logo", typeof(System.String));
                MailTable.Columns.Add(@"dLogo", typeof(System.String));
                MailTable.Columns.Add(@"UseApplet", typeof(System.String));
                MailTable.Columns.Add(@"DefaultMailSaveOptions", typeof(System.String));
                MailTable.Columns.Add(@"Query_String", typeof(System.String));
                MailTable.Columns.Add(@"ExpandPersonalGroup", typeof(System.String));

                MailTable.Columns.Add(@"SendTo", typeof(System.String));
                MailTable.Columns.Add(@"CopyTo", typeof(System.String));
                MailTable.Columns.Add(@"BlindCopyTo", typeof(System.String));
                MailTable.Columns.Add(@"ConfidentialString", typeof(System.String));
                MailTable.Columns.Add(@"Encrypt", typeof(System.String));
                MailTable.Columns.Add(@"Sign", typeof(System.String));
                MailTable.Columns.Add(@"EnterSendTo", typeof(System.String));
                MailTable.Columns.Add(@"EnterCopyTo", typeof(System.String));
                MailTable.Columns.Add(@"EnterBlindCopyTo", typeof(System.String));


                //Cover Letter - 6
                MailTable.Columns.Add(@"Subject", typeof(System.String));
                MailTable.Columns.Add(@"Body", typeof(System.String));
                MailTable.Columns.Add(@"bodyFormat", typeof(System.String));
                MailTable.Columns.Add(@"Size", typeof(System.String));
                MailTable.Columns.Add(@"Empty", typeof(System.String));
                MailTable.Columns.Add(@"Attachments", typeof(System.String));

                //Publishing
                MailTable.Columns.Add(@"Verifier", typeof(System.String));
                MailTable.Columns.Add(@"UniversalID", typeof(System.String));
                MailTable.Columns.Add(@"Signer", typeof(System.String));
                MailTable.Columns.Add(@"NotesURL", typeof(System.String));
                MailTable.Columns.Add(@"NameOfProfile", typeof(System.String));
                MailTable.Columns.Add(@"Key", typeof(System.String));
                MailTable.Columns.Add(@"HttpURL", typeof(System.String));

                MailTable.Columns.Add(@"Author", typeof(System.String));
                MailTable.Columns.Add(@"EncryptionKey", typeof(System.String));

                //Flags
                MailTable.Columns.Add(@"IsProfile", typeof(System.Boolean));
                MailTable.Columns.Add(@"IsNewNote", typeof(System.Boolean));
                MailTable.Columns.Add(@"IsEncrypted", typeof(System.Boolean));
                MailTable.Columns.Add(@"IsDeleted", typeof(System.Boolean));
                MailTable.Columns.Add(@"IsSigned", typeof(System.Boolean));
                MailTable.Columns.Add(@"IsResponse", typeof(System.Boolean));
                MailTable.Columns.Add(@"HasEmbedded", typeof(System.Boolean));
                MailTable.Columns.Add(@"IsUIDocOpen", typeof(System.Boolean));
                MailTable.Columns.Add(@"IsValid", typeof(System.Boolean));
                MailTable.Columns.Add(@"SentByAgent", typeof(System.Boolean));
                MailTable.Columns.Add(@"SaveMessageOnSend", typeof(System.Boolean));
                MailTable.Columns.Add(@"SignOnSend", typeof(System.Boolean));
                MailTable.Columns.Add(@"FTSearchScore", typeof(System.Int32));
                // This column is typed String, while FlagStatus beside it is Int32.
                MailTable.Columns.Add(@"DeliveryPriority", typeof(System.String));
                MailTable.Columns.Add(@"FlagStatus", typeof(System.Int32));
                MailTable.Columns.Add(@"ReturnReceiptStatus", typeof(System.Boolean));
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(@"NsfToExchangeConversion -> createMailTable() :  On " + ex.StackTrace + ex.Message);
            }
        }

        /// <summary>
        /// Performs the same extraction as getMailAttachments, including the Dup_N handling with
        /// the shared m_siAttachCnt, but it does not skip "$MIME" names. It returns one string of
        /// written paths joined with ";", for example "out\x.txt;out\Dup_3\x.txt". The result is
        /// null when Items is not an object array, when nothing was written, or when an exception
        /// escapes the scan. Being static, it can reach only static members, so m_siAttachCnt and
        /// m_objLogFile are static fields shared by every instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string getAttachment(NotesDocument docAttachment, string FolderName, string p_strAttachmentPath)
        {
            string strAttachment = null;
            string strAttachment1 = null;
            string strAttachment2 = null;
            try
            {
                object[] convertObjItem = docAttachment.Items as object[];
                string[] arrNameParts = null;
                string stringAttachName = null;

                // strAttachment is still null here, so a document whose Items is not an object
                // array yields null.
                if (convertObjItem == null)
                    return strAttachment;

                if (convertObjItem.Length > 0)
                {
                    foreach (NotesItem varNotesItem in convertObjItem)
                    {
                        if (varNotesItem.Name == "$FILE")
                        {
                            String stringNotesFile = ((object[])varNotesItem.Values)[0] as string;
                            foreach (object varValue in (object[])varNotesItem.Values)
                            {
                                if (varValue == null)
                                    break;
                                var varNotesEmbAttachfile = docAttachment.GetAttachment(varValue.ToString());
                                try
                                {
                                    if (varNotesEmbAttachfile != null)
                                    {
                                        stringAttachName = varValue.ToString();
                                        if (stringAttachName != null && stringAttachName != "")
                                        {
                                            #region Special character check in attachemnt name

                                            /*this for loop is to check for attachments names having invalid characters in them
                                      *invalid characters like [\ / : * ? | >]*/

                                            if (stringAttachName.Contains(","))
                                            {
                                                arrNameParts = stringAttachName.Split(',');
                                                stringAttachName = arrNameParts[arrNameParts.Length - 1];
                                            }

                                            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                                            foreach (char invalidFileNameChar in invalidFileNameChars)
                                            {
                                                stringAttachName = stringAttachName.Replace(invalidFileNameChar, '_');
                                            }
                                            #endregion

                                            FileInfo f_fileattech = new
                                            FileInfo(Path.Combine(p_strAttachmentPath, stringAttachName));
                                            if (f_fileattech.Exists)
                                            {
                                                m_siAttachCnt++;
                                                string attachCntStr = Path.Combine(p_strAttachmentPath, "Dup_" + m_siAttachCnt);
                                                Directory.CreateDirectory(attachCntStr);
                                                strAttachment1 = Path.Combine(attachCntStr, stringAttachName);
                                                try
                                                {
                                                    varNotesEmbAttachfile.ExtractFile(strAttachment1);
                                                    // Each successful extraction appends its path plus
                                                    // ";", and the final separator is trimmed after the
                                                    // loop.
                                                    strAttachment = strAttachment + strAttachment1 + @";";
                                                }
                                                catch (Exception exc)
                                                {
                                                    m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile() in Dup Folder] :: " + exc.Message);
                                                    m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                    m_objLogFile.Error(" Attachment Name :: " + stringAttachName);
                                                }
                                            }
                                            else
                                            {
                                                strAttachment2 = Path.Combine(p_strAttachmentPath, stringAttachName);
                                                try
                                                {
                                                    varNotesEmbAttachfile.ExtractFile(strAttachment2);
                                                    strAttachment = strAttachment + strAttachment2 + @";";
                                                }
                                                catch (Exception exc)
                                                {
                                                    m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile()] :: " + exc.Message);
                                                    m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                    m_objLogFile.Error(" Attachment Name :: " + stringAttachName);
                                                }
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    if (varNotesEmbAttachfile != null)
                                        Marshal.ReleaseComObject(varNotesEmbAttachfile);
                                    varNotesEmbAttachfile = null;
                                }
                            }
                        }

                    }
                    // The trailing ";" is removed, and an empty result becomes null rather than
                    // "". When Items is an empty array this block is skipped and null is returned
                    // as well.
                    if (strAttachment != null && strAttachment != "")
                        strAttachment = strAttachment.Remove(strAttachment.Length - 1);
                    else
                        strAttachment = null;
                }
            }
            catch (Exception exe)
            {
                m_objLogFile.Error("NsfToExchangeConversion  -> getAttachment() : " + exe.Message);
                m_objLogFile.Error(" Stack Strace : " + exe.StackTrace);
                // Returns null even if some files were already written to disk before the failure.
                return null;
            }
            return strAttachment;
        }

    }
}
