/*
 * Reads one Domino mail document item by item into sender, recipient, date, body, priority,
 * follow-up and receipt values, then passes them all to createMailItem in a single call. File
 * attachments come from getMailAttachments. Inline images are pulled out by exporting the document
 * to DXL, decoding its base64 image elements and saving them as numbered files in the attachment
 * folder. Doclinks in Body can be written out as small .ndl text files, one per link, with their
 * paths returned. Most reads sit in their own try/catch that logs through m_objLogFile and falls
 * back to "" or DateTime.MinValue, so one bad item does not stop the message.
 */
using Microsoft.SqlServer.Server;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using System.Net.Mail;
using Redemption;
using Domino;
using log4net;
using System.Runtime.CompilerServices;


namespace PrinoVex.MailMigration
{
    partial class NsfToPstConversion
    {
        /// <summary>
        /// Method  : readDocLinkMails
        /// Visivility : private
        /// Return Value: void
        /// Function Desription: This method reads document link mails into the destination
        /// </summary>
        /// <param name="CurDocInbox"></param> -> Represents notesDocument
        /// <param name="Subject"></param> -> Represents Mail Subject
        /// <param name="NDLPathList"></param> -> Represents NDL Path List
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void readDocLinkMails(NotesDocument CurDocInbox, string Subject, out ArrayList NDLPathList)
        {
            // Walks the doclink elements in the document's Body rich text, writes one .ndl file
            // per link through createNDLFile and collects the file paths in NDLPathList. The list
            // is created before the try, so callers always get a non-null list; it stays empty
            // when Body has no doclinks or when reading Body fails.
            NotesRichTextItem objDocLinkTextItem = null;
            NotesRichTextNavigator objNDLRichText = null;
            NotesRichTextDoclink objRichDocLink = null;
            string strServerHint = null;
            string strDisplayComment = null;
            string strHotSpotText = null;
            string strDBReplicaID = null;
            string strViewUNID = null;
            string strDocUNID = null;
            NDLPathList = null;

            NDLPathList = new ArrayList();

            try
            {
                // The cast assumes Body is a rich text item. A non-rich-text Body makes this cast
                // throw, and a missing item makes CreateNavigator throw; either way the outer
                // catch logs the error with the subject and the list comes back empty.
                objDocLinkTextItem = (NotesRichTextItem)CurDocInbox.GetFirstItem("Body");
                objNDLRichText = objDocLinkTextItem.CreateNavigator();
                // FindFirstElement reports whether any doclink exists at all; when it returns
                // false the loop is skipped and no file is written.
                bool boolResult = objNDLRichText.FindFirstElement(RT_ELEM.RTELEM_TYPE_DOCLINK);
                if (boolResult == true)
                {
                    objRichDocLink = (NotesRichTextDoclink)objNDLRichText.GetFirstElement(RT_ELEM.RTELEM_TYPE_DOCLINK);

                    // Ends when GetNextElement yields null or throws; the throw is caught just
                    // below and only ends the loop, without being logged.
                    while (objRichDocLink != null)
                    {
                        string strPath = null;
                        // An empty server hint is replaced by the literal "Local" before being
                        // passed on.
                        if (objRichDocLink.ServerHint == "")
                        {
                            strServerHint = "Local";
                        }
                        else
                        {
                            strServerHint = objRichDocLink.ServerHint;
                        }
                        strDisplayComment = objRichDocLink.DisplayComment;
                        strHotSpotText = objRichDocLink.HotSpotText;
                        strDBReplicaID = objRichDocLink.DBReplicaID;
                        strViewUNID = objRichDocLink.ViewUNID;
                        strDocUNID = objRichDocLink.DocUNID;

                        // strPath comes back null when createNDLFile fails before it builds the
                        // path (for example on a too-short ID), and that null is still added to
                        // the list. A failure after the path is built adds a path whose file may
                        // be missing or incomplete.
                        createNDLFile(strServerHint, strDBReplicaID, strViewUNID, strDocUNID, strDisplayComment, out strPath);

                        NDLPathList.Add(strPath);

                        try
                        {
                            // Occurrence 1 moves the navigator to the next doclink after the
                            // current position.
                            objRichDocLink = (NotesRichTextDoclink)objNDLRichText.GetNextElement(RT_ELEM.RTELEM_TYPE_DOCLINK, 1);

                        }
                        catch (Exception ex)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace; the subject is logged at debug level so the
                // failing mail can be identified.
                m_objLogFile.Error("NsfToPstConversion class -> readDocLinkMails() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
                m_objLogFile.Debug("Subject Name :: " + Subject);
            }
        }

        /// <summary>
        /// Method  : createNDLFile
        /// Visivility : private
        /// Return Value: void
        /// Function Desription: This method writes NDLFile
        /// </summary>
        /// <param name="ServerHint"></param> -> Represents ServerHint
        /// <param name="DBReplicaID"></param> -> Represents DBReplicaID
        /// <param name="ViewUNID"></param> -> Represents UNID
        /// <param name="DocUNID"></param> -> Represents DocUNID
        /// <param name="DisplayComment"></param> -> Represents DisplayComment
        /// <param name="NDLPath"></param> -> Represents NDL Path
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createNDLFile(string ServerHint, string DBReplicaID, string ViewUNID, string DocUNID, string DisplayComment, out string NDLPath)
        {
            // Writes a Notes NDL link file named after the target document's UNID into
            // m_strAttachmentPath. NDLPath is set before the file is opened, so the caller gets
            // the intended path even when the writes fail, and null only when the ID reformatting
            // fails.
            NDLPath = null;
            string strNDLFileName = null;
            try
            {
                // The file name uses the UNID before the colons are inserted. Two links to the
                // same document map to one file, which StreamWriter overwrites, and its path then
                // appears twice in the caller's list.
                strNDLFileName = DocUNID + ".ndl";

                // Worked trace for a replica ID "AAAAAAAABBBBBBBB": inserting ":" at 8 gives
                // "AAAAAAAA:BBBBBBBB". A replica ID shorter than 8 characters makes Insert throw
                // ArgumentOutOfRangeException, and a null ID throws NullReferenceException; the
                // catch logs either one and no file is written.
                DBReplicaID = DBReplicaID.Insert(8, ":");
                // For a 32-character UNID "AAAAAAAABBBBBBBBCCCCCCCCDDDDDDDD", ":" at 8, then "-ON"
                // at 17, then ":" at 28 give "AAAAAAAA:BBBBBBBB-ONCCCCCCCC:DDDDDDDD". Each index
                // already counts the characters inserted before it, so the three inserts must run
                // in this order.
                ViewUNID = ViewUNID.Insert(8, ":");
                ViewUNID = ViewUNID.Insert(17, "-ON");
                ViewUNID = ViewUNID.Insert(28, ":");

                // The same reformatting is applied to the document UNID. A UNID must have at least
                // 24 characters, because the last insert at 28 runs on the length plus 4; anything
                // shorter throws here and is logged.
                DocUNID = DocUNID.Insert(8, ":");
                DocUNID = DocUNID.Insert(17, "-ON");
                DocUNID = DocUNID.Insert(28, ":");

                // From here on NDLPath is non-null, even if creating or writing the file below
                // fails.
                NDLPath = Path.Combine(m_strAttachmentPath, strNDLFileName);

                // StreamWriter creates the file or truncates an existing one and writes UTF-8
                // text. The lines hold the replica ID, the view and note IDs, and the link's
                // display comment inside REM.
                StreamWriter objNdlWriter = new StreamWriter(NDLPath);
                objNdlWriter.WriteLine("<NDL>");
                objNdlWriter.WriteLine("<REPLICA " + DBReplicaID + ">");
                objNdlWriter.WriteLine("<VIEW OF" + ViewUNID + ">");
                objNdlWriter.WriteLine("<NOTE OF" + DocUNID + ">");
                objNdlWriter.WriteLine("<REM>" + DisplayComment + "</REM>");
                objNdlWriter.WriteLine("</NDL>");

                // Flush and Close push the text to disk and release the file handle before the
                // path is used by the caller.
                objNdlWriter.Flush();
                objNdlWriter.Close();

            }
            catch (Exception ex)
            {
                // A failure is only logged; the caller receives whatever NDLPath held at that
                // moment.
                m_objLogFile.Error("NsfToPstConversion class -> createNDLFile() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method  : addMailTableData
        /// Visivility : private
        /// Return Value: void
        /// Function Desription: This method populates the mail table
        /// </summary>
        /// <param name="attachmentPath"></param> -> Represents Attachment Path
        /// <param name="CurDocInbox"></param> -> Represents NotesDocument
        /// <param name="parentId"></param> -> Represents Parent ID
        /// <param name="FolderName"></param> -> Represents Folder Name
        /// <param name="FolderPath"></param> -> Represents Folder Path
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addMailTableData(string attachmentPath, NotesDocument CurDocInbox, int parentId, string FolderName, string FolderPath)
        {

            // Collects the properties of one Notes mail document, each read inside its own try
            // block or through readMailAttribute so that a bad item only logs and leaves a
            // default. strSubject is declared outside the try so the final catch can log it; it
            // starts as "" so that log line still works when the failure happens before the
            // subject is read.
            string strSubject = "";

            try
            {
                #region Code to handle the deleted mails ...
                Boolean isDeleted = false;
                try
                {
                    // If IsDeleted cannot be read, the error is logged and the mail is handled as
                    // not deleted.
                    isDeleted = CurDocInbox.IsDeleted;
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[IsDeleted] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }
                #endregion

                string strSECLevel = "";

                // readMailAttribute never returns null, so string values read through it are ""
                // when the item is missing, empty or not text.
                strSECLevel = readMailAttribute(CurDocInbox, "ConfidentialString");

                //Getting message type
                string strFormValue = readMailAttribute(CurDocInbox, "Form");

                string strSender = readMailAttribute(CurDocInbox, "From");

                // INetFrom replaces the From value as the sender whenever it holds real text,
                // meaning anything other than "" or ".".
                string strInetSender = readMailAttribute(CurDocInbox, "INetFrom");

                if (strInetSender != null && strInetSender != "" && strInetSender != ".")
                {
                    strSender = strInetSender;
                }

                // A sender that still contains "CN=" is replaced wholesale by
                // m_ConfigContactCNValue. When that setting is empty, the "CN=" text is kept as
                // the sender.
                if (strSender.Contains("CN="))
                {
                    if (m_ConfigContactCNValue != "")
                    {
                        strSender = m_ConfigContactCNValue;
                    }
                }

                // strMailTo stays null if the block below throws, and createMailItem then receives
                // null rather than "".
                string strMailTo = null;

                #region Code to read Recipient SentTo INet Dist Lists
                // If SendTo has values and its first one is real (not null, "" or "."), all SendTo
                // values are used. Otherwise the InetSendTo values are joined, skipping null, ""
                // and "." entries. When InetSendTo's first value is not real, that first value is
                // read through readMailAttribute instead, which gives "" or ".". With neither item
                // holding values the result is "".
                try
                {
                    // The cast to object[] assumes GetItemValue returns an array; any other type
                    // throws InvalidCastException into the catch below. GetItemValue is called
                    // again on every use, including inside each loop condition.
                    if ((((object[])CurDocInbox.GetItemValue("SendTo")).Length) > 0 == true)
                    {
                        string strMailToValue = ((object[])CurDocInbox.GetItemValue("SendTo"))[0] as string;
                        if (strMailToValue != null && strMailToValue != "." && strMailToValue != "")
                        {
                            for (int iRecipient = 0; iRecipient < (((object[])CurDocInbox.GetItemValue("SendTo")).Length); iRecipient++)
                            {
                                string strMailToValue1 = ((object[])CurDocInbox.GetItemValue("SendTo"))[iRecipient] as string;
                                // Only null SendTo entries are skipped here; "" and "." entries
                                // still get a ";" separator, unlike the InetSendTo loops.
                                if (strMailToValue1 != null)
                                {
                                    // Example: "CN=Ann Lee/OU=Dept/O=Org" becomes "Ann
                                    // Lee/Dept/Org". Each Replace removes its substring anywhere
                                    // in the entry, not only at the start of a name part.
                                    strMailToValue1 = strMailToValue1.Replace("CN=", "");
                                    strMailToValue1 = strMailToValue1.Replace("OU=", "");
                                    strMailToValue1 = strMailToValue1.Replace("O=", "");
                                    strMailToValue1 = strMailToValue1.Replace("C=", "");
                                    // C# treats a null operand in string concatenation as "", so
                                    // the first entry needs no special case.
                                    strMailTo = strMailTo + strMailToValue1 + ";";
                                }
                                strMailToValue1 = null;
                            }
                            // TrimEnd removes every trailing ";", so "Ann;Bob;" becomes "Ann;Bob".
                            if ((strMailTo != null) && (strMailTo != ""))
                                strMailTo = strMailTo.TrimEnd(';');
                        }
                        else if ((((object[])CurDocInbox.GetItemValue("InetSendTo")).Length) > 0 == true)
                        {
                            // Reached when SendTo's first value is null, "" or "."; InetSendTo
                            // entries are joined as they stand, without the CN=/OU=/O=/C= removal.
                            string strInetMailToValue = ((object[])CurDocInbox.GetItemValue("InetSendTo"))[0] as string;
                            if (strInetMailToValue != null && strInetMailToValue != "." && strInetMailToValue != "")
                            {
                                for (int iRecipient = 0; iRecipient < (((object[])CurDocInbox.GetItemValue("InetSendTo")).Length); iRecipient++)
                                {
                                    string strMailToValue1 = ((object[])CurDocInbox.GetItemValue("InetSendTo"))[iRecipient] as string;
                                    if (strMailToValue1 != null && strMailToValue1 != "" && strMailToValue1 != ".")
                                    {
                                        strMailTo = strMailTo + strMailToValue1 + ";";
                                    }
                                    strMailToValue1 = null;
                                }
                                if ((strMailTo != null) && (strMailTo != ""))
                                    strMailTo = strMailTo.TrimEnd(';');
                            }
                            else
                                strMailTo = readMailAttribute(CurDocInbox, "InetSendTo");
                        }
                    }
                    else if ((((object[])CurDocInbox.GetItemValue("InetSendTo")).Length) > 0 == true)
                    {
                        // SendTo has no values here, so InetSendTo is joined by the same rules as
                        // in the branch above.
                        string strMailToValue = ((object[])CurDocInbox.GetItemValue("InetSendTo"))[0] as string;
                        if (strMailToValue != null && strMailToValue != "." && strMailToValue != "")
                        {
                            for (int iRecipient = 0; iRecipient < (((object[])CurDocInbox.GetItemValue("InetSendTo")).Length); iRecipient++)
                            {
                                string strMailToValue1 = ((object[])CurDocInbox.GetItemValue("InetSendTo"))[iRecipient] as string;
                                if (strMailToValue1 != null && strMailToValue1 != "" && strMailToValue1 != ".")
                                {
                                    strMailTo = strMailTo + strMailToValue1 + ";";
                                }
                                strMailToValue1 = null;
                            }
                            if ((strMailTo != null) && (strMailTo != ""))
                                strMailTo = strMailTo.TrimEnd(';');
                        }
                        else
                            strMailTo = readMailAttribute(CurDocInbox, "InetSendTo");
                    }
                    else
                        strMailTo = "";
                }
                catch (Exception Ex)
                {
                    // On failure the To list keeps whatever was built before the throw, which may
                    // be null or partial.
                    m_objLogFile.Error("addMailTableData[SendTo] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }
                #endregion

                // The CC list follows the same rules as the To list, using CopyTo and then
                // InetCopyTo.
                string strMailToCC = null;
                string strMailToCCValue1 = null;
                try
                {
                    if ((((object[])CurDocInbox.GetItemValue("CopyTo")).Length) > 0 == true)
                    {
                        string strMailToCCValue = ((object[])CurDocInbox.GetItemValue("CopyTo"))[0] as string;
                        if (strMailToCCValue != null && strMailToCCValue != "." && strMailToCCValue != "")
                        {
                            for (int iRecipient = 0; iRecipient < (((object[])CurDocInbox.GetItemValue("CopyTo")).Length); iRecipient++)
                            {
                                string strMailToCc = ((object[])CurDocInbox.GetItemValue("CopyTo"))[iRecipient] as string;
                                if (strMailToCc != null)
                                {
                                    strMailToCc = strMailToCc.Replace("CN=", "");
                                    strMailToCc = strMailToCc.Replace("OU=", "");
                                    strMailToCc = strMailToCc.Replace("O=", "");
                                    strMailToCc = strMailToCc.Replace("C=", "");
                                    strMailToCC = strMailToCC + strMailToCc + ";";
                                }
                                strMailToCc = null;
                            }
                            if ((strMailToCC != null) && (strMailToCC != ""))
                                strMailToCC = strMailToCC.TrimEnd(';');
                        }
                        else if ((((object[])CurDocInbox.GetItemValue("InetCopyTo")).Length) > 0 == true)
                        {
                            // Reached when CopyTo's first value is null, "" or "."; InetCopyTo
                            // entries are joined unchanged, skipping null, "" and ".".
                            strMailToCCValue1 = ((object[])CurDocInbox.GetItemValue("InetCopyTo"))[0] as string;
                            if (strMailToCCValue1 != null && strMailToCCValue1 != "." && strMailToCCValue1 != "")
                            {
                                for (int iRecipient = 0; iRecipient < (((object[])CurDocInbox.GetItemValue("InetCopyTo")).Length); iRecipient++)
                                {
                                    string strMailToCc = ((object[])CurDocInbox.GetItemValue("InetCopyTo"))[iRecipient] as string;
                                    if (strMailToCc != null && strMailToCc != "" && strMailToCc != ".")
                                    {
                                        strMailToCC = strMailToCC + strMailToCc + ";";
                                    }
                                    strMailToCc = null;
                                }
                                if ((strMailToCC != null) && (strMailToCC != ""))
                                    strMailToCC = strMailToCC.TrimEnd(';');
                            }
                            else
                                strMailToCC = readMailAttribute(CurDocInbox, "InetCopyTo");
                        }
                    }
                    else if ((((object[])CurDocInbox.GetItemValue("InetCopyTo")).Length) > 0 == true)
                    {
                        // CopyTo has no values here, so InetCopyTo is joined by the same rules as
                        // in the branch above.
                        string strMailToCCValue = ((object[])CurDocInbox.GetItemValue("InetCopyTo"))[0] as string;
                        if (strMailToCCValue != null && strMailToCCValue != "." && strMailToCCValue != "")
                        {
                            for (int iRecipient = 0; iRecipient < (((object[])CurDocInbox.GetItemValue("InetCopyTo")).Length); iRecipient++)
                            {
                                string strMailToCc = ((object[])CurDocInbox.GetItemValue("InetCopyTo"))[iRecipient] as string;
                                if (strMailToCc != null && strMailToCc != "" && strMailToCc != ".")
                                {
                                    strMailToCC = strMailToCC + strMailToCc + ";";
                                }
                                strMailToCc = null;
                            }
                            if ((strMailToCC != null) && (strMailToCC != ""))
                                strMailToCC = strMailToCC.TrimEnd(';');
                        }
                        else
                            strMailToCC = readMailAttribute(CurDocInbox, "InetCopyTo");
                    }
                    else
                        strMailToCC = "";
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[InetCopyTo] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }


                // BCC reads BlindCopyTo only, with no internet fallback and no CN=/OU=/O=/C=
                // removal. A non-null first value leads to joining all values, skipping null, ""
                // and "."; a null first value, missing or not text, falls back to
                // readMailAttribute, which then gives "". An empty join result becomes "".
                string strMailToBccCXpert = null;
                try
                {
                    if ((((object[])CurDocInbox.GetItemValue("BlindCopyTo")).Length) > 0 == true)
                    {
                        string strMailToBccValue = ((object[])CurDocInbox.GetItemValue("BlindCopyTo"))[0] as string;
                        if (strMailToBccValue != null && strMailToBccCXpert != "")
                        {
                            for (int iRecipient = 0; iRecipient < (((object[])CurDocInbox.GetItemValue("BlindCopyTo")).Length); iRecipient++)
                            {
                                string strMailToBcc = ((object[])CurDocInbox.GetItemValue("BlindCopyTo"))[iRecipient] as string;
                                if (strMailToBcc != null && strMailToBcc != "" && strMailToBcc != ".")
                                {
                                    strMailToBccCXpert = strMailToBccCXpert + strMailToBcc + ";";
                                }
                                strMailToBcc = null;
                            }
                            if ((strMailToBccCXpert != null) && (strMailToBccCXpert != ""))
                                strMailToBccCXpert = strMailToBccCXpert.TrimEnd(';');
                            else
                                strMailToBccCXpert = "";
                        }
                        else
                            strMailToBccCXpert = readMailAttribute(CurDocInbox, "BlindCopyTo");
                    }
                    else
                        strMailToBccCXpert = "";
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[BlindCopyTo] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }

                //Getting to subject
                strSubject = readMailAttribute(CurDocInbox, "Subject");

                // Read state is passed on as the fixed string "False" for every mail.
                string strIsRead = "False";

                //Getting DeliveredDate
                DateTime dtDeliveredDate = DateTime.MinValue;
                // Each date item is read the same way: its first value must not be DBNull and must
                // have non-empty text, then it is cast to DateTime. An empty value array, a
                // non-date value or a failed cast throws, is logged and leaves DateTime.MinValue.
                // That is what createMailItem receives for an absent or unreadable date.
                try
                {
                    if (!(((object[])CurDocInbox.GetItemValue("DeliveredDate"))[0]).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("DeliveredDate"))[0].ToString()))
                        {
                            dtDeliveredDate = (DateTime)((object[])CurDocInbox.GetItemValue("DeliveredDate"))[0];
                        }
                        else
                        {
                            dtDeliveredDate = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[DeliveredDate] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }
                // PostedDate uses the same read-and-fallback pattern as DeliveredDate.
                DateTime dtPostedDate = DateTime.MinValue;
                try
                {
                    if (!(((object[])CurDocInbox.GetItemValue("PostedDate"))[0]).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("PostedDate"))[0].ToString()))
                        {
                            dtPostedDate = (DateTime)((object[])CurDocInbox.GetItemValue("PostedDate"))[0];
                        }
                        else
                        {
                            dtPostedDate = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[PostedDate] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }

                DateTime dtForwardedDate = DateTime.MinValue;
                try
                {
                    if (!(((object[])CurDocInbox.GetItemValue("ForwardedDate"))[0]).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("ForwardedDate"))[0].ToString()))
                        {
                            dtForwardedDate = (DateTime)((object[])CurDocInbox.GetItemValue("ForwardedDate"))[0];
                        }
                        else
                        {
                            dtForwardedDate = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[ForwardedDate] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }

                DateTime dtOriginalModTime = DateTime.MinValue;
                try
                {
                    if (!(((object[])CurDocInbox.GetItemValue("OriginalModTime"))[0]).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("OriginalModTime"))[0].ToString()))
                        {
                            dtOriginalModTime = (DateTime)((object[])CurDocInbox.GetItemValue("OriginalModTime"))[0];
                        }
                        else
                        {
                            dtOriginalModTime = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[OriginalModTime] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }

                DateTime dtSentToRepositoryDate = DateTime.MinValue;
                try
                {
                    if (!(((object[])CurDocInbox.GetItemValue("SentToRepository"))[0]).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("SentToRepository"))[0].ToString()))
                        {
                            dtSentToRepositoryDate = (DateTime)((object[])CurDocInbox.GetItemValue("SentToRepository"))[0];
                        }
                        else
                        {
                            dtSentToRepositoryDate = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[SentToRepositoryDate] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }

                DateTime dtRevisionsDate = DateTime.MinValue;
                try
                {
                    // Only the first entry of $Revisions is taken, even when the item holds
                    // several values.
                    if (!(((object[])CurDocInbox.GetItemValue("$Revisions"))[0]).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("$Revisions"))[0].ToString()))
                        {
                            dtRevisionsDate = (DateTime)((object[])CurDocInbox.GetItemValue("$Revisions"))[0];
                        }
                        else
                        {
                            dtRevisionsDate = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[RevisionsDate] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }

                DateTime dtDisplayDate = DateTime.MinValue;
                try
                {
                    if (!(((object[])CurDocInbox.GetItemValue("DisplayDate"))[0]).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("DisplayDate"))[0].ToString()))
                        {
                            dtDisplayDate = (DateTime)((object[])CurDocInbox.GetItemValue("DisplayDate"))[0];
                        }
                        else
                        {
                            dtDisplayDate = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[DisplayDate] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }

                DateTime dtDocCreatedDate = DateTime.MinValue;
                try
                {
                    // Created is cast from object to DateTime; a value of another type throws, is
                    // logged and leaves MinValue.
                    dtDocCreatedDate = (DateTime)CurDocInbox.Created;
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[DocCreatedDate] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }

                // DeliveryPriority's 0 is always overwritten by getDeliveryPriority;
                // FollowupStatus stays 0 and boolReturnReceipt stays false unless the items read
                // below match one of their cases.
                int DeliveryPriority = 0;
                int FollowupStatus = 0;
                bool boolReturnReceipt = false;

                #region Read Body

                string strRTMsgBody = null;
                string strBodyType = null;
                string strBodyAttr = null;
                // Body's first value as text becomes the message body, tagged RICHTEXT. A first
                // value that is not a string is read as "", so the body is then empty.
                strBodyAttr = readMailAttribute(CurDocInbox, "Body");

                if (strBodyAttr == null)
                {
                    strRTMsgBody = "";
                    strBodyType = "";
                }
                else
                {
                    strBodyType = "RICHTEXT";
                    strRTMsgBody = strBodyAttr;
                }

                #endregion

                #region Read SentTime

                string strSentTime = null;

                string strSentTimeField = null;
                // The sent time is cut from the last ";"-separated part of the Received item.
                // Example: "...; Tue 10:05:00 -0400" gives " Tue 10:05:00 -0400"; it contains "-",
                // so splitting on "-" and taking the second-to-last piece gives " Tue 10:05:00 ".
                strSentTimeField = readMailAttribute(CurDocInbox, "Received");

                string strDayCorrectedTime = null;
                if ((strSentTimeField != "") && (strSentTimeField != null))
                {
                    string[] strAllFieldParts = null;
                    // Split with no ";" present returns the whole string as one part, so the last
                    // part is then the full item text.
                    strAllFieldParts = strSentTimeField.Split(';');
                    strDayCorrectedTime = strAllFieldParts[(strAllFieldParts.Length - 1)];
                    if (strDayCorrectedTime.Contains("-"))
                    {
                        strAllFieldParts = strDayCorrectedTime.Split('-');
                        // When several hyphens appear, only the text between the last two of them
                        // is kept. Surrounding spaces are not trimmed.
                        strSentTime = strAllFieldParts[strAllFieldParts.Length - 2];
                    }
                    else
                    {
                        // Without "-", the text before the first "+" is used; if there is no "+"
                        // either, the whole part is used.
                        strAllFieldParts = strDayCorrectedTime.Split('+');
                        strSentTime = strAllFieldParts[0];
                    }

                }
                else
                {
                    // A missing or empty Received item leaves strSentTime as "".
                    strSentTime = strSentTimeField;
                }
                #endregion

                #region Read MsgSize
                string strMsgSizeInKB = "";
                try
                {
                    strMsgSizeInKB = CurDocInbox.Size.ToString() + " KB";
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[Size] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }
                #endregion

                #region Read Attachments
                ArrayList AttachmentList = new ArrayList();
                // Without a $File item no attachment lookup happens and the list starts empty. The
                // inline images are appended to the same list next, so AttachmentList holds file
                // attachments first, then GIFs, then JPEGs.
                if (CurDocInbox.HasItem("$File"))
                {
                    AttachmentList = getMailAttachments(CurDocInbox, FolderName, attachmentPath, strSubject);
                }

                #endregion

                #region Exporting Inline Images
                ArrayList InlineImageList = null;
                // exportToDXLString returns an empty list on failure, so the foreach always has a
                // list to iterate.
                InlineImageList = exportToDXLString(CurDocInbox, attachmentPath);

                foreach (string strInlineImageFile in InlineImageList)
                {
                    AttachmentList.Add(strInlineImageFile);
                }
                #endregion

                #region Deciding the Delivery Priority

                string strDeliveryPriority = null;
                strDeliveryPriority = readMailAttribute(CurDocInbox, "DeliveryPriority");

                // getDeliveryPriority maps N, L and H (any case) to 1, 0 and 2, and any other text
                // to 1.
                DeliveryPriority = getDeliveryPriority(DeliveryPriority, strDeliveryPriority);

                #endregion

                #region Getting the FollowUp Status

                string strFollowUpStatus = null;
                strFollowUpStatus = readMailAttribute(CurDocInbox, "FollowUpStatus");

                // Only "1", "2" and "3" set a follow-up status; any other text, including "",
                // leaves 0.
                switch (strFollowUpStatus)
                {
                    case "1":
                        {
                            FollowupStatus = 1;
                            break;
                        }
                    case "2":
                        {
                            FollowupStatus = 2;
                            break;
                        }
                    case "3":
                        {
                            FollowupStatus = 3;
                            break;
                        }
                }
                #endregion

                #region Check return receipt

                string strReturnReceipt = null;
                strReturnReceipt = readMailAttribute(CurDocInbox, "ReturnReceipt");

                // Only "1" turns the receipt on; "0" and any other value keep it false.
                switch (strReturnReceipt)
                {
                    case "0":
                        {
                            boolReturnReceipt = false;
                            break;
                        }
                    case "1":
                        {
                            boolReturnReceipt = true;
                            break;
                        }
                }

                #endregion

                #region Getting Followup Details

                // new DateTime() equals DateTime.MinValue, so the follow-up date and time use the
                // same absent value as the dates above.
                DateTime dtFollowUpDate = new DateTime();
                DateTime dtFollowUpTime = new DateTime();

                try
                {
                    // FollowUpDate and FollowUpTime are read separately and passed as two
                    // DateTimes; they are not combined here.
                    if (!(((object[])CurDocInbox.GetItemValue("FollowUpDate"))[0]).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("FollowUpDate"))[0].ToString()))
                        {
                            dtFollowUpDate = (DateTime)((object[])CurDocInbox.GetItemValue("FollowUpDate"))[0];
                        }
                        else
                        {
                            dtFollowUpDate = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[dtFollowUpDate] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }

                try
                {
                    if (!(((object[])CurDocInbox.GetItemValue("FollowUpTime"))[0]).Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("FollowUpTime"))[0].ToString()))
                        {
                            dtFollowUpTime = (DateTime)((object[])CurDocInbox.GetItemValue("FollowUpTime"))[0];
                        }
                        else
                        {
                            dtFollowUpTime = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    m_objLogFile.Error("addMailTableData[FollowUpTime] -> " + Ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + Ex.StackTrace);
                }

                #endregion

                // All collected values go to createMailItem in one positional call. Several
                // neighbouring arguments share a type (strings, DateTimes), so arguments that are
                // swapped by mistake would still compile.
                createMailItem(strSentTime, dtDeliveredDate, strFormValue, strSender, strMailTo, strMailToCC, strMailToBccCXpert, strSubject, strRTMsgBody, strBodyType, isDeleted, AttachmentList, strIsRead, DeliveryPriority, FollowupStatus, boolReturnReceipt,
                        dtPostedDate, dtFollowUpDate, dtFollowUpTime, dtForwardedDate, dtOriginalModTime, dtSentToRepositoryDate, dtRevisionsDate, dtDisplayDate, dtDocCreatedDate, strSECLevel);

            }
            catch (Exception ex)
            {
                // Only failures outside the per-item try blocks reach here, such as a throw from
                // getMailAttachments or createMailItem. The NSF name, folder and subject are
                // logged to identify the message.
                m_objLogFile.Error("-------------" + m_strNSFName + "---------------");
                m_objLogFile.Error("NsfToPstConversion -> addMailTableData() : " + ex.Message);
                m_objLogFile.Error(" Stack Trace :: " + ex.StackTrace);
                m_objLogFile.Error("");
                m_objLogFile.Error("Folder Name   :: " + m_objDestFolder.Name.ToString());
                m_objLogFile.Error(" Subject Name :: " + strSubject.ToString());

            }
            finally
            {

                // The document's COM reference is released here whatever the outcome, so the
                // caller must not use CurDocInbox after this method returns. Setting the parameter
                // to null affects only this method's copy.
                if (CurDocInbox != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(CurDocInbox);
                }

                CurDocInbox = null;
            }
        }

        /// <summary>
        /// Method  : exportToDXLString
        /// Visivility : private
        /// Return Value: ArrayList
        /// Function Desription: This method Exports To DXL String
        /// </summary>
        /// <param name="docMailDoc"></param>-> Represents Mail Document
        /// <param name="p_AttachmentPath"></param>-> Represents Attachment Path
        /// <returns></returns>-> Returns Attachment Path
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArrayList exportToDXLString(NotesDocument docMailDoc, string p_AttachmentPath)
        {
            // Exports the whole document as DXL text and hands it to parseXMLDoc to save its
            // embedded images. Returns the saved image paths, or an empty list when the export or
            // the parsing fails.
            NotesDXLExporter notesDXLExporter = null;
            String dxlContent = null;
            ArrayList arrAttachments = new ArrayList();
            try
            {
                notesDXLExporter = m_lotesNotesSession.CreateDXLExporter();
                // ConvertNotesbitmapsToGIF makes Notes bitmaps appear as gif elements, which
                // parseXMLDoc selects by their originalformat attribute. OutputDOCTYPE false
                // leaves out the DOCTYPE, so XmlDocument.LoadXml has no DTD to deal with.
                notesDXLExporter.ConvertNotesbitmapsToGIF = true;
                notesDXLExporter.OutputDOCTYPE = false;
                dxlContent = notesDXLExporter.Export(docMailDoc);

                arrAttachments = parseXMLDoc(dxlContent, p_AttachmentPath);

            }
            catch (Exception ex)
            {
                // Any export failure is logged, and the list created above is returned unchanged,
                // still empty.
                m_objLogFile.Error(" NSFToPST Conversion ::exportToDXLString::" + ex.StackTrace + ex.Message);
            }
            finally
            {
                // The exporter is a COM object and is released even when the export throws.
                if (notesDXLExporter != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(notesDXLExporter);
                    notesDXLExporter = null;
                }
            }
            return arrAttachments;
        }

        /// <summary>
        /// Method  : parseXMLDoc
        /// Visivility : private
        /// Return Value: ArrayList
        /// Function Desription: This method Parse an XMLDoc 
        /// </summary>
        /// <param name="str_dxlContent"></param>-> Represents dxlContent
        /// <param name="p_AttachmentPath"></param>-> Represents Attachment Path
        /// <returns></returns>-> Returns Attachment Path Address
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArrayList parseXMLDoc(string str_dxlContent, string p_AttachmentPath)
        {
            // Finds gif and jpeg elements anywhere in the DXL, decodes their base64 text and saves
            // each one as a numbered file in p_AttachmentPath, returning the saved paths. A
            // failure on one image is logged and skipped; a failure while loading the XML returns
            // an empty list.
            ArrayList arrAttachments = new ArrayList();
            String base64String = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                // With XmlResolver set to null, the loader does not resolve external entities or
                // DTD references.
                doc.XmlResolver = null;
                doc.LoadXml(str_dxlContent);
                System.Xml.XmlNodeList result = doc.GetElementsByTagName("gif");
                System.Xml.XmlNodeList jpegnode = doc.GetElementsByTagName("jpeg");

                foreach (XmlNode xn in result)
                {
                    // Only GIFs converted from Notes bitmaps are taken; other gif elements are
                    // left out, while the JPEG loop below takes every jpeg element.
                    if (xn.Attributes["originalformat"] != null && xn.Attributes["originalformat"].Value == "notesbitmap")
                    {
                        // m_InlineImgCnt is a field shared across documents, so names keep
                        // counting up. After one earlier image, a document with one bitmap and one
                        // JPEG gets InlineImage2.gif and InlineImage3.jpeg. The counter advances
                        // even when the save fails.
                        m_InlineImgCnt++;
                        String strfileName = "InlineImage" + (m_InlineImgCnt).ToString() + ".gif";
                        base64String = xn.InnerText;
                        // Base64ToImage returns null for bad data; Img.Save then throws inside the
                        // inner try, which logs the error and skips that image.
                        System.Drawing.Image Img = Base64ToImage(base64String);
                        try
                        {
                            Img.Save(Path.Combine(p_AttachmentPath, strfileName));
                            arrAttachments.Add(Path.Combine(p_AttachmentPath, strfileName));
                        }
                        catch (Exception ex)
                        {
                            // A failed save is logged and the path is not added, so the returned
                            // list holds only files that were written.
                            m_objLogFile.Error(" NSFToPST Conversion ::parseXMLDoc::" + ex.StackTrace + ex.Message);
                        }
                    }
                }

                foreach (XmlNode xn in jpegnode)
                {
                    // Numbering continues from the GIF loop, so GIF and JPEG files never share a
                    // number within one run.
                    m_InlineImgCnt++;
                    String strfileName = "InlineImage" + (m_InlineImgCnt).ToString() + ".jpeg";
                    base64String = xn.InnerText;
                    System.Drawing.Image Img = Base64ToImage(base64String);
                    try
                    {
                        Img.Save(Path.Combine(p_AttachmentPath, strfileName));
                        arrAttachments.Add(Path.Combine(p_AttachmentPath, strfileName));
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error(" NSFToPST Conversion ::parseXMLDoc::" + ex.StackTrace + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when LoadXml fails on text that is not well-formed XML, including a null
                // or empty DXL string.
                m_objLogFile.Error(" NSFToPST Conversion ::parseXMLDoc::" + ex.StackTrace + ex.Message);
            }
            return arrAttachments;

        }

        /// <summary>
        /// Method  : Base64ToImage
        /// Visivility : public
        /// Return Value: Image
        /// Function Desription:This method Converts an Base64 To Image 
        /// </summary>
        /// <param name="base64String"></param>->Represents Base64 String
        /// <returns></returns>returns Image
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Drawing.Image Base64ToImage(string base64String)
        {
            // Decodes base64 text into a System.Drawing.Image. Returns null and logs when the text
            // is not valid base64 or the bytes are not a readable image.
            System.Drawing.Image image = null;
            try
            {
                byte[] imageBytes = Convert.FromBase64String(base64String);
                // The MemoryStream is never disposed; Image.FromStream needs its stream to stay
                // open for as long as the image is used.
                MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);
                ms.Write(imageBytes, 0, imageBytes.Length);
                // The true argument tells GDI+ to apply any color management data embedded in the
                // image.
                image = System.Drawing.Image.FromStream(ms, true);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(" NSFToPST Conversion ::Base64ToImage::" + ex.StackTrace + ex.Message);
            }
            return image;
        }

        /// <summary>
        /// Method  : readMailAttribute
        /// Visivility : private
        /// Return Value: string
        /// Function Desription:This method Reads Mail Attribute 
        /// </summary>
        /// <param name="docMailDoc"></param>->Represents docMailDoc
        /// <param name="key"></param>->Represents Key
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string readMailAttribute(NotesDocument docMailDoc, string key)
        {
            // Returns an item's first value as a string and never returns null. A non-string first
            // value, such as a number or date, gives "" through the as cast. A missing item, an
            // empty array or a non-array value throws and also gives "". Errors are logged for
            // every key except CopyTo, whose read failures are dropped without a log entry.
            string strSubject = null;

            try
            {
                strSubject = ((object[])docMailDoc.GetItemValue(key))[0] as string;
                if (strSubject == null)
                {
                    strSubject = "";
                }
            }
            catch (Exception ex)
            {
                strSubject = "";
                if (key != "CopyTo")
                {
                    m_objLogFile.Error("NsfToPstConversion class -> readMailAttribute() :: " + ex.Message);
                    m_objLogFile.Error("Property Name :: " + key);
                }
            }
            return strSubject;
        }

        /// <summary>
        /// Method  : filterBodyAttachments
        /// Visivility : private
        /// Return Value: void
        /// Function Desription: This method filters Body Attachments
        /// </summary>
        /// <param name="Body"></param> -> Respresent Body
        /// <param name="AttachmentList"></param> -> Respresent AttachmentList
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void filterBodyAttachments(ref string Body, ArrayList AttachmentList)
        {
            // Removes a trailing attachment file name from Body for each attachment, in list
            // order, using an ordinal, case-sensitive match. Example: Body "See report.pdf" with
            // attachment "dir\report.pdf" leaves "See ". Each name is removed at most once, but a
            // later name can match text exposed by an earlier removal.
            try
            {
                string strAttachmentName;
                foreach (string AttachmentPath in AttachmentList)
                {
                    strAttachmentName = Path.GetFileName(AttachmentPath);
                    // Path.GetFileName keeps only the name after the last directory separator, so
                    // the folder part of the attachment path never has to appear in Body.
                    if (Body.EndsWith(strAttachmentName, StringComparison.Ordinal))
                        Body = Body.Substring(0, Body.Length - strAttachmentName.Length);
                }
            }
            catch (Exception ex)
            {
                // A null Body throws on EndsWith and is logged here; Body keeps whatever value it
                // had when the throw happened.
                m_objLogFile.Error("NsfToPstConversion  -> filterBodyAttachments() :  On " + ex.StackTrace + ex.Message);
            }
        }
        /// <summary>
        /// Method  : getDeliveryPriority
        /// Visivility : private
        /// Return Value: int
        /// Function Desription:This method ereturns the DeliveryPriority
        /// </summary>
        /// <param name="DeliveryPriority"></param>-> Respresent DeliveryPriority as an Input
        /// <param name="Delivery"></param>-> Respresent Delivery as an Input
        /// <returns></returns> returns DeliveryPriority as a Int Value
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int getDeliveryPriority(int DeliveryPriority, string Delivery)
        {
            // The incoming DeliveryPriority is always replaced, so only Delivery decides the
            // result. For example, "h" becomes "H" and gives 2. A null Delivery throws
            // NullReferenceException, which this method does not catch; addMailTableData passes
            // readMailAttribute's result, which is never null.
            string strDeliveryPriority = Delivery.ToUpper();

            switch (strDeliveryPriority)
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
                    // Any text other than N, L or H, including "", falls back to 1, the same value
                    // as "N".
                    DeliveryPriority = 1;
                    break;
            }

            return DeliveryPriority;
        }
    }
}
