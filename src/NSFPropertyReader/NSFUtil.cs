using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;

//Reference to Redemption Dll
using Redemption;

using log4net;

//Using Notes Classes
using Domino;

using System.Configuration;
using System.DirectoryServices;
using PrinoVexInternalLib;
namespace NSFPropertyReader
{
    /// <summary>
    /// Instance state persists between AddMailTableData calls: m_siAttachCnt and m_iMailCnt are
    /// never reset, so Dup_ folder numbers and fallback .msg names keep counting upward for the
    /// lifetime of one object.
    /// </summary>
    public class NSFUtil
    {
        /// <summary>
        /// Shared log4net logger for all instances; most methods write the exception message and
        /// the stack trace to it and then carry on instead of rethrowing.
        /// </summary>
        public static readonly ILog m_objLogFile = LogManager.GetLogger("NsfReader class");
        /// <summary>
        /// MAPI property tag with property id 0x3712 in the high 16 bits and type 0x001F (Unicode
        /// string) in the low 16 bits; createMailItem sets it to the file name of each inline image
        /// attachment.
        /// </summary>
        private const int PR_ATTACH_CONTENT_ID = 0x3712001F;
        /// <summary>
        /// Counter behind the Dup_N subfolders used when an extracted attachment's name already
        /// exists in the attachment folder; the Nth collision on this instance goes to Dup_N.
        /// </summary>
        private int m_siAttachCnt;
        /// <summary>
        /// Incremented each time createMailItem reaches its success return, and used as the numeric
        /// suffix of fallback .msg names, e.g. folder Inbox gives Inbox_0.msg for the first message
        /// and Inbox_1.msg for the next.
        /// </summary>
        private int m_iMailCnt;
        private int m_emlCount;
        /// <summary>
        /// Copied from AddMailTableData's noteID argument; it becomes the prefix of the .msg file
        /// name when saveAsMsg is set.
        /// </summary>
        private string m_notesID;
        /// <summary>
        /// NSF name from the last AddMailTableData call; it names the fallback folder {name}_Mails
        /// and heads the error block that createMailItem logs.
        /// </summary>
        private string m_strNSFName;
        /// <summary>
        /// Destination folder from the caller; createMailItem adds each new message to its Items
        /// collection and uses its Name in logs and in fallback .msg names. This class does not
        /// release it.
        /// </summary>
        private RDOFolder m_objDestFolder;
        /// <summary>
        /// True selects the inline-image path, where the message content is imported from
        /// notesReader's file instead of coming from the Body item and getMailAttachments.
        /// </summary>
        private bool m_inlineImages;
        /// <summary>
        /// Caller-supplied writer for the migration CSV; updateMigrationLogFile appends rows to it,
        /// and nothing here flushes or closes it.
        /// </summary>
        private StreamWriter m_objCsvWriter;
        /// <summary>
        /// Passed as the first (Folder Name) column of each migration log row written by this
        /// class.
        /// </summary>
        private string m_strNsfFolderPath;
        /// <summary>
        /// Migration log switch; rows are written only when it equals YES in any letter case. It is
        /// null until AddMailTableData sets it.
        /// </summary>
        private string m_strEnableMigrationLog;
        private ArrayList m_DXLAttachmentName;
        /// <summary>
        /// When true, AddMailTableData builds a block of 'Name:Text' lines from the document items,
        /// and createMailItem stores it as the message's transport headers.
        /// </summary>
        private bool m_inetHeader;
        /// <summary>
        /// Turns on checkLDAPAddress's rewrite of CN= names into user@domain form; it stays false
        /// with the parameterless constructor.
        /// </summary>
        private bool m_LDAPCheck;
        /// <summary>
        /// Text placed after '@' by checkLDAPAddress; read only when m_LDAPCheck is true.
        /// </summary>
        private string m_domainName;
        /// <summary>
        /// Leaves m_LDAPCheck false and m_domainName null, so checkLDAPAddress returns each address
        /// unchanged.
        /// </summary>
        public NSFUtil()
        {
            m_siAttachCnt = 0;           
            m_iMailCnt = 0;
            m_emlCount = 0;
            m_notesID = null;
            m_strNSFName = null;
            m_objDestFolder = null;
            m_objCsvWriter = null;
            m_strNsfFolderPath = null;
            m_strEnableMigrationLog = null;
            m_DXLAttachmentName = new ArrayList();
        }
        /// <summary>
        /// LDAPCheck enables the rewrite of Notes hierarchical names, and DomainName supplies the
        /// part after '@', so 'CN=First Last/O=Org' becomes 'First.Last@' followed by DomainName.
        /// </summary>
        public NSFUtil(bool LDAPCheck, string DomainName)
        {
            m_siAttachCnt = 0;
            m_iMailCnt = 0;
            m_emlCount = 0;
            m_notesID = null;
            m_strNSFName = null;
            m_objDestFolder = null;
            m_objCsvWriter = null;
            m_strNsfFolderPath = null;
            m_strEnableMigrationLog = null;
            m_DXLAttachmentName = new ArrayList();
            m_LDAPCheck = LDAPCheck;
            m_domainName = DomainName;
        }
        #region "Check LDAP Address.."
        /// <summary>
        /// Replaces each space with a dot and keeps every other character, e.g. 'First Last'
        /// becomes 'First.Last'. A null input throws inside the try, is logged and yields an empty
        /// string.
        /// </summary>
        private string str_LDAPreplace(string emailAddress)
        {
            string str = "";
            try
            {
                char[] charArray = emailAddress.ToCharArray();
                for (int i = 0; i < charArray.Length; i++)
                {
                    if (charArray[i] != ' ')
                        str = str + charArray[i];
                    else
                        str += ".";
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("str_LDAPreplace -> " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return str;          
        }

        /// <summary>
        /// With m_LDAPCheck set, the text between 'CN=' and the first '/' has its spaces turned
        /// into dots and gets '@' plus m_domainName appended. Trace: 'CN=First Last/O=Org' gives
        /// iStart 0, iEnd 13, a length of 13-0-3 = 10, common name 'First Last' and result
        /// 'First.Last@' plus the domain.
        /// </summary>
        private string checkLDAPAddress(string emailAddress)
        {
            string str = "";
            try
            {
                // With the check off, the input is returned as it is, null included.
                if (m_LDAPCheck)
                {
                    string x500 = emailAddress;
                    string containerString = x500;
                    // A name that contains 'CN=' but no '/' matches neither inner branch, so str
                    // stays empty and the method returns an empty string.
                    if (x500.Contains("CN="))
                    {
                        int iStart = x500.IndexOf("CN=");
                        if (x500.Contains("/"))
                        {
                            // IndexOf finds the first '/' anywhere in the string; if it comes
                            // before 'CN=', the computed length is negative, Substring throws, and
                            // the catch returns the still-empty str.
                            int iEnd = x500.IndexOf("/");
                            string strCommonName = containerString.Substring(iStart + 3, iEnd - iStart - 3);
                            // An empty common name, as in 'CN=/O=Org', falls back to the original
                            // text.
                            if (strCommonName != "")
                            {
                                strCommonName = str_LDAPreplace(strCommonName);
                                strCommonName += "@";
                                strCommonName += m_domainName;
                                str += strCommonName;
                            }
                            else
                            {
                                str += x500;
                            }
                        }
                    }
                    else
                    {
                        // Input without 'CN=', such as a plain SMTP address, passes through
                        // untouched.
                        str += x500;
                    }
                }
                else
                {
                    return emailAddress;
                }
            }
            catch (Exception ex)
            {
                // A null input with the check on also ends here, and the method returns an empty
                // string.
                m_objLogFile.Error("checkLDAPAddress -> " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return str;
        }

        #endregion
        
        #region "Add Mail data..
        /// <summary>
        /// Gathers one document's mail properties and returns createMailItem's result, or false
        /// when something outside the per-property try blocks throws. The arguments first overwrite
        /// the instance fields that createMailItem and updateMigrationLogFile read. CurDocInbox is
        /// released with Marshal.ReleaseComObject in the finally block, so the caller must not use
        /// that document object after this call returns.
        /// </summary>
        public bool AddMailTableData(string attachmentPath, NotesDocument CurDocInbox, string FolderName, string p_strDestFolderPath, NotesSession lotesNotesSession, string noteID, string nsfName, RDOFolder rdoDestFolder, bool saveAsMsg, bool inlineImages, StreamWriter p_objCsvWriter
        , string p_strNsfFolderPath, string p_strEnableMigrationLog, bool p_inetHeader, LotusNotesReader notesReader)
        {
            string strSubjectName = "";
            string noteIdToLong = "";
            bool isDeletedStatus = false;
            string strSenderEmailAddress=null;
            DateTime mailsentDate = DateTime.MinValue;
            try
            {
                // NoteID is hexadecimal text; it is kept for the .msg file name and parsed as hex
                // further down in inline mode.
                noteIdToLong = CurDocInbox.NoteID;
                // These assignments must come before createMailItem and before any
                // updateMigrationLogFile call, because both read the fields rather than
                // parameters.
                m_notesID = noteID;
                m_strNSFName = nsfName;
                m_objDestFolder = rdoDestFolder;
                m_inlineImages = inlineImages;
                m_inetHeader = p_inetHeader;
                m_objCsvWriter = p_objCsvWriter;
                m_strNsfFolderPath = p_strNsfFolderPath;
                m_strEnableMigrationLog = p_strEnableMigrationLog;

                #region "Check IsDeleted Property ..
                // IsDeleted is read in its own try, so a failure only logs and leaves the flag
                // false; the value later becomes the message's DeleteAfterSubmit.
                try
                {
                    isDeletedStatus = CurDocInbox.IsDeleted;
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[IsDeleted] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                #endregion
              
                string confidential = "";
                // readMailAttribute returns the first value as a string, or an empty string when
                // the item is missing, has no values or holds non-text, so these results are never
                // null.
                confidential = readMailAttribute(CurDocInbox, "ConfidentialString");
                string itemName = readMailAttribute(CurDocInbox, "Form");
                string strFrom = null;
                strFrom = readMailAttribute(CurDocInbox, "INetFrom");

                string dspFromMail = readMailAttribute(CurDocInbox, "dspFrom");
                // dspFrom supplies the display part; From is used only when dspFrom is empty.
                if (dspFromMail == "" || dspFromMail== null)
                {
                    dspFromMail = readMailAttribute(CurDocInbox, "From");
                }
                // A '.' in INetFrom counts as no address. Otherwise the name and address are
                // combined as 'Name <address>', and getFormattedID reduces that straight back to
                // the address, so with INetFrom present the sender becomes the INetFrom value.
                if (strFrom == null || strFrom == "" || strFrom == ".")
                {
                    strFrom = dspFromMail;
                }
                else
                {
                    strFrom = dspFromMail + " <" + strFrom + ">";
                }
                // Trace: dspFrom 'First Last' and INetFrom 'x' give 'First Last <x>', then
                // getFormattedID returns 'x'. Without INetFrom a name such as 'CN=First
                // Last/O=Org' reaches checkLDAPAddress unchanged.
                strFrom = getFormattedID(strFrom);
                strFrom = checkLDAPAddress(strFrom);
                // Kept in its own variable so the outer catch can write the sender to the
                // migration log.
                strSenderEmailAddress = strFrom;
                
                #region "SendTo..."
                // To is built from InetSendTo first and SendTo as the fallback; each kept entry
                // goes through checkLDAPAddress, entries are joined with ';', and the trailing ';'
                // is trimmed.
                string strSendTo = null;
                string SendToMail = null;
                string SendTo1 = null;
                string strSendTodt = null;
                try
                {
                    // GetItemValue returns the item's values as an object array; only the first
                    // element decides whether InetSendTo supplies the list.
                    if (((object[])CurDocInbox.GetItemValue("InetSendTo")).Length > 0)
                    {
                        SendToMail = ((object[])CurDocInbox.GetItemValue("InetSendTo"))[0] as string;
                        // When the first InetSendTo value is usable, each value that is not null,
                        // empty or '.' is converted and appended, so blank entries are skipped.
                        if (SendToMail != null && SendToMail != "." && SendToMail != "")
                        {
                            for (int index = 0; index < ((object[])CurDocInbox.GetItemValue("InetSendTo")).Length; index++)
                            {
                                strSendTodt = ((object[])CurDocInbox.GetItemValue("InetSendTo"))[index] as string;
                                if (strSendTodt != null && strSendTodt != "" && strSendTodt != ".")
                                {
                                    strSendTodt = checkLDAPAddress(strSendTodt);
                                    strSendTo += strSendTodt + ";";
                                }
                                strSendTodt = null;
                            }
                            if (strSendTo != null && strSendTo != "")
                            {
                                // Trace: values 'a', '' and 'b' build 'a;b;', which TrimEnd(';')
                                // turns into 'a;b'.
                                strSendTo = strSendTo.TrimEnd(';');
                            }
                        }                       
                        else if (((object[])CurDocInbox.GetItemValue("SendTo")).Length > 0)
                        {
                            // Reached when the first InetSendTo value is blank or '.'. SendTo
                            // entries skip only nulls here, so an empty string still adds its own
                            // ';' separator.
                            SendTo1 = ((object[])CurDocInbox.GetItemValue("SendTo"))[0] as string;
                            if (SendTo1 != null && SendTo1 != "." && SendTo1 != "")
                            {
                                for (int index = 0; index < ((object[])CurDocInbox.GetItemValue("SendTo")).Length; index++)
                                {
                                    strSendTodt = ((object[])CurDocInbox.GetItemValue("SendTo"))[index] as string;
                                    if (strSendTodt != null)
                                    {
                                        strSendTodt = checkLDAPAddress(strSendTodt);
                                        strSendTo += strSendTodt + ";";
                                    }
                                    strSendTodt = null;
                                }
                                if (strSendTo != null && strSendTo != "")
                                {
                                    strSendTo = strSendTo.TrimEnd(';');
                                }
                            }
                        }
                        else
                        {
                            // InetSendTo had values but SendTo has none: the blank or '.' first
                            // InetSendTo value is taken as it is, and the check below treats it as
                            // no recipients.
                            strSendTodt = checkLDAPAddress(readMailAttribute(CurDocInbox, "InetSendTo"));
                            strSendTo = strSendTodt;
                        }
                    }

                    // Fallback when InetSendTo gave nothing usable or had no values: SendTo is
                    // read again, and with no SendTo values the result is an empty string rather
                    // than null.
                    if (strSendTo == null || strSendTo == "." || strSendTo == "")
                    {
                        if (((object[])CurDocInbox.GetItemValue("SendTo")).Length > 0)
                        {
                            SendTo1 = ((object[])CurDocInbox.GetItemValue("SendTo"))[0] as string;
                            if (SendTo1 != null && SendTo1 != "." && SendTo1 != "")
                            {
                                for (int index = 0; index < ((object[])CurDocInbox.GetItemValue("SendTo")).Length; index++)
                                {
                                    strSendTodt = ((object[])CurDocInbox.GetItemValue("SendTo"))[index] as string;
                                    if (strSendTodt != null)
                                    {
                                        strSendTodt = checkLDAPAddress(strSendTodt);
                                        strSendTo += strSendTodt + ";";
                                    }
                                    strSendTodt = null;
                                }
                                if (strSendTo != null && strSendTo != "")
                                {
                                    strSendTo = strSendTo.TrimEnd(';');
                                }
                            }
                        }
                        else
                        {
                            strSendTo = "";
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A COM or cast failure keeps whatever was collected so far, which may still
                    // be null, and processing continues with CC.
                    m_objLogFile.Error("addMailTableData[SendTo] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                #endregion

                #region "CopyTo..."
                // CC sources are tried in the order InetCopyTo, CopyTo, AltCopyTo and EnterCopyTo;
                // each later source is read only while the result is still null, empty or '.'.
                string strCopyTo = null;
                string CopyTo = null;
                string CopyTo1 = null;
                string strCopyTodt = null;
                try
                {
                    if (((object[])CurDocInbox.GetItemValue("InetCopyTo")).Length > 0)
                    {
                        CopyTo1 = ((object[])CurDocInbox.GetItemValue("InetCopyTo"))[0] as string;
                        // InetCopyTo entries go through getFormattedID, which keeps only the part
                        // inside angle brackets, e.g. 'Name <x>' gives 'x'; they are not passed to
                        // checkLDAPAddress.
                        if (CopyTo1 != null && CopyTo1 != "." && CopyTo1 != "")
                        {
                            for (int index = 0; index < ((object[])CurDocInbox.GetItemValue("InetCopyTo")).Length; index++)
                            {
                                CopyTo = ((object[])CurDocInbox.GetItemValue("InetCopyTo"))[index] as string;
                                if (CopyTo != null && CopyTo != "" && CopyTo != ".")
                                {
                                    CopyTo = getFormattedID(CopyTo);
                                    strCopyTo += CopyTo + ";";
                                }
                                CopyTo = null;
                            }
                            if (strCopyTo != null && strCopyTo != "")
                            {
                                strCopyTo = strCopyTo.TrimEnd(';');
                            }
                        }
                        else
                        {
                            // The first InetCopyTo value is blank or '.': getFormattedID leaves it
                            // as it is, so the fallbacks below still run.
                            CopyTo = getFormattedID(readMailAttribute(CurDocInbox, "InetCopyTo"));
                            strCopyTo = CopyTo;
                        }
                    }

                    // CopyTo entries skip only nulls, so empty strings still add a ';', and each
                    // entry is converted with checkLDAPAddress.
                    if (strCopyTo == null || strCopyTo == "." || strCopyTo == "")
                    {
                        if (((object[])CurDocInbox.GetItemValue("CopyTo")).Length > 0)
                        {
                            strCopyTodt = ((object[])CurDocInbox.GetItemValue("CopyTo"))[0] as string;
                            if (strCopyTodt != null && strCopyTodt != "." && strCopyTodt != "")
                            {
                                for (int index = 0; index < ((object[])CurDocInbox.GetItemValue("CopyTo")).Length; index++)
                                {
                                    CopyTo = ((object[])CurDocInbox.GetItemValue("CopyTo"))[index] as string;
                                    if (CopyTo != null)
                                    {
                                        CopyTo = checkLDAPAddress(CopyTo);
                                        strCopyTo += CopyTo + ";";
                                    }
                                    CopyTo = null;
                                }
                                if (strCopyTo != null && strCopyTo != "")
                                {
                                    strCopyTo = strCopyTo.TrimEnd(';');
                                }
                            }
                            else
                            {
                                CopyTo = checkLDAPAddress(readMailAttribute(CurDocInbox, "InetCopyTo"));
                                strCopyTo = CopyTo;
                            }
                        }
                    }

                    // AltCopyTo is consulted only when both InetCopyTo and CopyTo gave nothing
                    // usable; blank and '.' entries are skipped as with InetCopyTo.
                    if (strCopyTo == null || strCopyTo == "." || strCopyTo == "")
                    {
                        if (((object[])CurDocInbox.GetItemValue("AltCopyTo")).Length > 0)
                        {
                            CopyTo1 = ((object[])CurDocInbox.GetItemValue("AltCopyTo"))[0] as string;
                            if (CopyTo1 != null && CopyTo1 != "." && CopyTo1 != "")
                            {
                                for (int index = 0; index < ((object[])CurDocInbox.GetItemValue("AltCopyTo")).Length; index++)
                                {
                                    CopyTo = ((object[])CurDocInbox.GetItemValue("AltCopyTo"))[index] as string;
                                    if (CopyTo != null && CopyTo != "" && CopyTo != ".")
                                    {
                                        CopyTo = checkLDAPAddress(CopyTo);
                                        strCopyTo += CopyTo + ";";
                                    }
                                    CopyTo = null;
                                }
                                if (strCopyTo != null && strCopyTo != "")
                                {
                                    strCopyTo = strCopyTo.TrimEnd(';');
                                }
                            }
                            else
                            {
                                CopyTo = checkLDAPAddress(readMailAttribute(CurDocInbox, "AltCopyTo"));
                                strCopyTo = CopyTo;
                            }
                        }
                    }

                    // EnterCopyTo is the last CC source; if it has no values either, strCopyTo can
                    // stay null and createMailItem receives null for CC.
                    if (strCopyTo == null || strCopyTo == "." || strCopyTo == "")
                    {
                        if (((object[])CurDocInbox.GetItemValue("EnterCopyTo")).Length > 0)
                        {
                            CopyTo1 = ((object[])CurDocInbox.GetItemValue("EnterCopyTo"))[0] as string;
                            if (CopyTo1 != null && CopyTo1 != "." && CopyTo1 != "")
                            {
                                for (int index = 0; index < ((object[])CurDocInbox.GetItemValue("EnterCopyTo")).Length; index++)
                                {
                                    CopyTo = ((object[])CurDocInbox.GetItemValue("EnterCopyTo"))[index] as string;
                                    if (CopyTo != null && CopyTo != "" && CopyTo != ".")
                                    {
                                        CopyTo = checkLDAPAddress(CopyTo);
                                        strCopyTo += CopyTo + ";";
                                    }
                                    CopyTo = null;
                                }
                                if (strCopyTo != null && strCopyTo != "")
                                {
                                    strCopyTo = strCopyTo.TrimEnd(';');
                                }
                            }
                            else
                            {
                                CopyTo = checkLDAPAddress(readMailAttribute(CurDocInbox, "EnterCopyTo"));
                                strCopyTo = CopyTo;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception in any CC source stops the remaining fallbacks but keeps the
                    // partial list.
                    m_objLogFile.Error("addMailTableData[InetCopyTo] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                // Trim('.') strips dots from both ends of the joined list: a lone '.' becomes
                // empty, and 'a;b.' becomes 'a;b'.
                if (strCopyTo != null && strCopyTo != "")
                {
                    strCopyTo = strCopyTo.Trim('.');
                }
                #endregion

                #region "BlindCopyTo..."

                // BCC is read only from BlindCopyTo, and its entries skip checkLDAPAddress;
                // instead the CN=, OU= and O= markers are deleted, so 'CN=First
                // Last/OU=Dept/O=Org' becomes 'First Last/Dept/Org'.
                string strBlindCopyTo = null;
                string BlindCopyTo = null;
                string BlindCopyTo1 = null;
                try
                {
                    if (((object[])CurDocInbox.GetItemValue("BlindCopyTo")).Length > 0)
                    {
                        BlindCopyTo = ((object[])CurDocInbox.GetItemValue("BlindCopyTo"))[0] as string;
                        if (BlindCopyTo != null && strBlindCopyTo != "")
                        {
                            for (int index = 0; index < ((object[])CurDocInbox.GetItemValue("BlindCopyTo")).Length; index++)
                            {
                                BlindCopyTo1 = ((object[])CurDocInbox.GetItemValue("BlindCopyTo"))[index] as string;
                                if (BlindCopyTo1 != null && BlindCopyTo1 != "" && BlindCopyTo1 != ".")
                                {
                                    // Replace removes these markers wherever they occur in the
                                    // entry, not only at the start of a component.
                                    BlindCopyTo1 = BlindCopyTo1.Replace("CN=", "");
                                    BlindCopyTo1 = BlindCopyTo1.Replace("OU=", "");
                                    BlindCopyTo1 = BlindCopyTo1.Replace("O=", "");
                                    strBlindCopyTo += BlindCopyTo1 + ";";
                                }
                                BlindCopyTo1 = null;
                            }
                            // When every entry was blank or '.', BCC becomes an empty string
                            // rather than null.
                            if (strBlindCopyTo != null && strBlindCopyTo != "")
                            {
                                strBlindCopyTo = strBlindCopyTo.TrimEnd(';');
                            }
                            else
                            {
                                strBlindCopyTo = "";
                            }
                        }
                        else
                        {
                            // The first value is not a string, so readMailAttribute yields an
                            // empty string for it.
                            strBlindCopyTo = readMailAttribute(CurDocInbox, "BlindCopyTo");
                        }
                    }
                    else
                    {
                        // No BlindCopyTo values means an empty BCC.
                        strBlindCopyTo = "";
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[BlindCopyTo] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                #endregion

                #region other data
                string strSize = "";
                try
                {
                    strSize = CurDocInbox.Size.ToString() + " KB";
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[Size] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                // Subject is read before the attachments so it can appear in attachment error logs
                // and in the outer catch.
                strSubjectName = readMailAttribute(CurDocInbox, "Subject");
                string strBody=null;
                string strBodyFormat = null;
                string strBodyTemp = null;
                ArrayList attachmentLists = new ArrayList();
                int isLargeData = 0;
                // @IsDocTruncated is evaluated for this document; its first result is compared as
                // text with isLargeData (0), so the DXL attachment path runs only when the formula
                // yields 0.
                object[] values = (object[])lotesNotesSession.Evaluate("@IsDocTruncated", CurDocInbox);
                // Read without a null check: a missing DXLAttachment app setting throws here, and
                // the outer catch returns false for the message.
                string DXLAttachment = ConfigurationManager.AppSettings["DXLAttachment"].ToString();
                ArrayList attachmentList= null;
                // Attachment handling runs only when the document has a $File item. Non-inline
                // mode extracts files with getMailAttachments; inline mode uses ReadDXLClass only
                // for an untruncated document with DXLAttachment set to TRUE in any case.
                // Otherwise attachmentList stays null and createMailItem adds no extracted files.
                if (CurDocInbox.HasItem("$File"))
                {
                    if (!m_inlineImages)
                    {
                        attachmentList = getMailAttachments(CurDocInbox, FolderName, attachmentPath,strSubjectName);
                    }
                        else if ((Convert.ToString(values[0]) == Convert.ToString(isLargeData)) && DXLAttachment.ToUpper()=="TRUE")
                        {
                            ReadDXLClass readDXLClass = new ReadDXLClass();
                         attachmentList = readDXLClass.SaveAttachment(lotesNotesSession, CurDocInbox, attachmentPath, strSubjectName);
                        }
                }
                // Non-inline body: Body first, then $Body when Body is empty, always passed on as
                // plain text.
                if (!m_inlineImages)
                {
                    strBodyTemp = readMailAttribute(CurDocInbox, "Body");
                    if (strBodyTemp == "")
                        strBodyTemp = readMailAttribute(CurDocInbox, "$Body");
                    if (strBodyTemp == null)
                    {
                        strBody = "";
                        strBodyFormat = "";
                    }
                    else
                    {
                        strBodyFormat = "PLAINTEXT";
                        strBody = strBodyTemp;
                    }
                }
                else
                {
                    // Inline mode: the hexadecimal NoteID is parsed to an integer for notesReader,
                    // e.g. '8FA' gives 8*256 + 15*16 + 10 = 2298. A NoteID that is not valid hex
                    // throws, and the outer catch returns false.
                    string DocumentID = CurDocInbox.NoteID;
                    int documentIDEx = int.Parse(DocumentID, System.Globalization.NumberStyles.HexNumber);

                    #region Embedded

                    // With no notesReader, nothing is prepared here, and createMailItem skips the
                    // import as well.
                    if (notesReader != null)
                    {
                        notesReader.AddBodyNAttachments(documentIDEx);
                        // The reader's error text is logged, but the conversion continues.
                        if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                            m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + notesReader.ErrorMsg);
                    }

                    #endregion
                }

                #endregion
                #region Date Property...

                string strIsRead = "False";              
               mailsentDate = DateTime.MinValue;
                // Each date item follows one pattern: the first value must not be DBNull and must
                // print as non-empty text before it is cast to DateTime. An empty value array, a
                // text value or any other failure is logged and leaves DateTime.MinValue, which
                // createMailItem treats as no date; DeliveredDate is the first choice for SentOn.
                try
                {
                    if (!((object[])CurDocInbox.GetItemValue("DeliveredDate"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("DeliveredDate"))[0].ToString()))
                        {
                            mailsentDate = (DateTime)((object[])CurDocInbox.GetItemValue("DeliveredDate"))[0];
                        }
                        else
                        {
                            mailsentDate = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[DeliveredDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                
                // PostedDate is the second choice for SentOn, after DeliveredDate.
                DateTime dtPost = DateTime.MinValue;
                try
                {
                    if (!((object[])CurDocInbox.GetItemValue("PostedDate"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("PostedDate"))[0].ToString()))
                        {
                            dtPost = (DateTime)((object[])CurDocInbox.GetItemValue("PostedDate"))[0];
                        }
                        else
                        {
                            dtPost = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[PostedDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                // ForwardedDate is the fourth choice for SentOn, after OriginalModTime.
                DateTime dtForward = DateTime.MinValue;
                try
                {
                    if (!((object[])CurDocInbox.GetItemValue("ForwardedDate"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("ForwardedDate"))[0].ToString()))
                        {
                            dtForward = (DateTime)((object[])CurDocInbox.GetItemValue("ForwardedDate"))[0];
                        }
                        else
                        {
                            dtForward = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[ForwardedDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                // OriginalModTime is the third choice for SentOn, after PostedDate.
                DateTime dtModified = DateTime.MinValue;
                try
                {
                    if (!((object[])CurDocInbox.GetItemValue("OriginalModTime"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("OriginalModTime"))[0].ToString()))
                        {
                            dtModified = (DateTime)((object[])CurDocInbox.GetItemValue("OriginalModTime"))[0];
                        }
                        else
                        {
                            dtModified = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[OriginalModTime] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                // SentToRepository is the fifth choice for SentOn.
                DateTime dtSentToRepo = DateTime.MinValue;
                try
                {
                    if (!((object[])CurDocInbox.GetItemValue("SentToRepository"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("SentToRepository"))[0].ToString()))
                        {
                            dtSentToRepo = (DateTime)((object[])CurDocInbox.GetItemValue("SentToRepository"))[0];
                        }
                        else
                        {
                            dtSentToRepo = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[SentToRepositoryDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                // Only the first $Revisions value is used, and it is the last choice for SentOn,
                // after the creation date.
                DateTime dtRevision = DateTime.MinValue;
               
                try
                {
                    if (!((object[])CurDocInbox.GetItemValue("$Revisions"))[0].Equals(System.DBNull.Value))
                    {
                        if (!string.IsNullOrEmpty(((object[])CurDocInbox.GetItemValue("$Revisions"))[0].ToString()))
                        {
                            dtRevision = (DateTime)((object[])CurDocInbox.GetItemValue("$Revisions"))[0];
                        }
                        else
                        {
                            dtRevision = DateTime.MinValue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[RevisionsDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                // DisplayDate is the sixth choice for SentOn.
                DateTime dtDisplayDate = DateTime.MinValue;
                try
                {
                    if (!((object[])CurDocInbox.GetItemValue("DisplayDate"))[0].Equals(System.DBNull.Value))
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
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[DisplayDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                //Document created date..
                DateTime DocumentCreatedDate = DateTime.MinValue;
                try
                {
                    // The document's creation time is the seventh choice for SentOn; a failed read
                    // leaves MinValue.
                    DocumentCreatedDate = (DateTime)CurDocInbox.Created;
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[DocCreatedDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                #endregion date property

                #region Other Properties...

                // intFlagStatus 0 means unflagged, and blReturnReceiptStatus stays false unless
                // ReturnReceipt is exactly '1'.
                int strDeliveryPriority = 0;
                int intFlagStatus = 0;
                bool blReturnReceiptStatus = false;
               
                string Receivedtemp = readMailAttribute(CurDocInbox, "Received");
                string Received = null; //received

                // Received can hold several entries separated by ';'; only the last is kept. If it
                // contains '-', the piece just before the last '-' is taken, otherwise the text
                // before the first '+'. Trace: 'hop;T -Z' gives last entry 'T -Z', pieces 'T ' and
                // 'Z', result 'T '. The value becomes ReceivedByName.
                if (Receivedtemp != "" && Receivedtemp != null)
                {
                    string[] strArr = null;
                    strArr = Receivedtemp.Split(';');
                    string receivedStr = strArr[strArr.Length - 1];
                    if (receivedStr.Contains("-"))
                    {
                        strArr = receivedStr.Split('-');
                        Received = strArr[strArr.Length - 2];
                    }
                    else
                    {
                        strArr = receivedStr.Split('+');
                        Received = strArr[0];
                    }

                }
                else
                {
                    // An empty Received value stays empty.
                    Received = Receivedtemp;
                }

                string strDelivery = null;
                // DeliveryPriority letters are mapped by getDeliveryPriority, which overwrites its
                // first argument, so the 0 passed in has no effect.
                strDelivery = readMailAttribute(CurDocInbox, "DeliveryPriority");
                strDeliveryPriority = getDeliveryPriority(strDeliveryPriority, strDelivery);
                // Without DeliveryPriority, the Importance item decides: '1' maps to 2 (high), and
                // any other number, a missing item or a non-text value maps to 1 (normal).
                // Convert.ToInt32 throws on non-numeric text, which the outer catch turns into a
                // false return.
                if (strDelivery == "")
                {
                    int ImportanceInt = 2;
                    string Importance = readMailAttribute(CurDocInbox, "Importance");
                    if (Importance != "")
                        ImportanceInt = Convert.ToInt32(Importance);
                    if (ImportanceInt == 1)
                        strDeliveryPriority = 2;
                    else
                        strDeliveryPriority = 1;
                }

                // FollowUpStatus '1', '2' and '3' become flag states that createMailItem shows as
                // red, green and blue flags; any other value leaves 0.
                string strFlag = readMailAttribute(CurDocInbox, "FollowUpStatus");
                switch (strFlag)
                {
                    case "1": intFlagStatus = 1;
                        break;
                    case "2": intFlagStatus = 2;
                        break;
                    case "3": intFlagStatus = 3;
                        break;
                    default:
                        break;
                }

                // ReturnReceipt '1' requests both read and delivery receipts in createMailItem;
                // '0' or any other value leaves them off.
                string strReturn = readMailAttribute(CurDocInbox, "ReturnReceipt");
                switch (strReturn)
                {
                    case "0":
                        blReturnReceiptStatus = false;
                        break;
                    case "1":
                        blReturnReceiptStatus = true;
                        break;
                    default:
                        break;
                }

                // new DateTime() equals DateTime.MinValue, so a follow-up value that is not read
                // counts as absent in createMailItem.
                DateTime dtFollowUpDate = new DateTime(); ;
                DateTime dtFollowUpTime = new DateTime(); ;
                try
                {
                    if (!((object[])CurDocInbox.GetItemValue("FollowUpDate"))[0].Equals(System.DBNull.Value))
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
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[dtFollowUpDate] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

                // The header text lists each item except Body and $File once, as 'Name:Text' lines
                // ending in CRLF. Repeats are found by exact, case-sensitive name, so only the
                // first item of a repeated name is written.
                string headerString = "";
                try
                {
                    if (m_inetHeader)
                    {
                        object[] items = (object[])CurDocInbox.Items;
                        ArrayList itemList = new ArrayList();
                        for (int itemInd = 0; itemInd < items.Length; itemInd++)
                        {
                            NotesItem objItem = (NotesItem)items[itemInd];
                            if (!string.IsNullOrEmpty(objItem.Name))
                            {
                                if (objItem.Name.ToLower() != "body" && objItem.Name.ToLower() != "$file")
                                {
                                    if (!itemList.Contains(objItem.Name))
                                    {
                                        itemList.Add(objItem.Name);
                                        headerString += objItem.Name + ":" + objItem.Text + "\r\n";
                                    }
                                }
                            }
                        }
                    }
                    // FollowUpTime shares this try with the header loop, so an exception while
                    // reading items skips the FollowUpTime read and leaves it at MinValue.
                    if (!((object[])CurDocInbox.GetItemValue("FollowUpTime"))[0].Equals(System.DBNull.Value))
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
                catch (Exception ex)
                {
                    m_objLogFile.Error("addMailTableData[FollowUpTime] -> " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
                #endregion
                // The sender passed here is the value kept in strSenderEmailAddress, and
                // noteIdToLong becomes DocumentID in the .msg file name.
                return createMailItem(Received, mailsentDate, itemName,
                    strFrom, strSendTo, strCopyTo, strBlindCopyTo, strSubjectName,
                        strBody, strBodyFormat, isDeletedStatus, attachmentList,
                            strIsRead, strDeliveryPriority, intFlagStatus, blReturnReceiptStatus,
                                dtPost, dtFollowUpDate, dtFollowUpTime, dtForward, dtModified,
                                          dtSentToRepo, dtRevision, dtDisplayDate, DocumentCreatedDate,
                                           confidential, attachmentLists, noteIdToLong, p_strDestFolderPath, saveAsMsg,headerString, notesReader);
            }
            catch (Exception ex)
            {
                // Logs the failure and, when enabled, writes a migration row with the subject,
                // sender and delivery date gathered so far; mailsentDate can still be MinValue
                // here.
                m_objLogFile.Error("NSFUtil -> addMailTableData() : " + ex.Message);
                m_objLogFile.Error(" Stack Trace :: " + ex.StackTrace);
                m_objLogFile.Error(" Subject Name :: " + strSubjectName.ToString());
                updateMigrationLogFile(m_strNsfFolderPath, strSubjectName, strSenderEmailAddress, mailsentDate.ToString(), "addMailTableData() : " + ex.Message, CurDocInbox.NoteID.ToString());
                return false;
            }
            finally
            {
                // Runs on both the success and failure paths, so the document's COM reference is
                // released exactly once per call.
                if (CurDocInbox != null)
                {
                    Marshal.ReleaseComObject(CurDocInbox);
                }
                CurDocInbox = null;
            }
        }

        /// <summary>
        /// Returns the text after the first '&lt;', with trailing '&gt;' characters removed, when
        /// both brackets are present, e.g. 'Name &lt;x&gt;' gives 'x'. Text without both brackets,
        /// an empty string and null are returned unchanged.
        /// </summary>
        private string getFormattedID(string emailID)
        {
            try
            {
                if (emailID != "" && emailID != null)
                    if (emailID.Contains("<") && emailID.Contains(">"))
                    {
                        int indexOfLess = emailID.IndexOf("<");
                        emailID = emailID.Substring(indexOfLess + 1);
                        emailID = emailID.TrimEnd('>');
                    }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NSFUtil -> getFormattedID ->" + ex.Message + ex.StackTrace);
            }
            return emailID;
        }

        /// <summary>
        /// Maps Notes delivery letters to Outlook importance values: L gives 0, N gives 1, H gives
        /// 2 and any other text gives 1. The match ignores case through ToUpper, and the incoming
        /// DeliveryPriority is ignored. A null Delivery would throw, but readMailAttribute never
        /// supplies null.
        /// </summary>
        private static int getDeliveryPriority(int DeliveryPriority, string Delivery)
        {
            string delivery_Priority = Delivery.ToUpper();
            switch (delivery_Priority)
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
                    DeliveryPriority = 1;
                    break;
            }
            return DeliveryPriority;
        }

        /// <summary>
        /// Reads only the first value of an item and returns it when it is a string. Numbers, dates
        /// and other non-string values come back as an empty string, as does an item with no
        /// values, because the index throws and is caught. Errors are logged except for the CopyTo
        /// key.
        /// </summary>
        private string readMailAttribute(NotesDocument docMailDoc, string key)
        {
            string strAttribute = null;
            try
            {
                strAttribute = (((object[])docMailDoc.GetItemValue(key))[0]) as string;
                if (strAttribute == null)
                {
                    strAttribute = "";
                }
            }
            catch (Exception ex)
            {
                strAttribute = "";
                if (key != "CopyTo")
                {
                    m_objLogFile.Error("NSFUtil class -> readMailAttribute() :: " + ex.Message);
                    m_objLogFile.Error("Property Name :: " + key);
                }
            }
            return strAttribute;
        }

        private ArrayList readAttachments(NotesDocument docAttachment, string FolderName, string p_strAttachmentPath, string subjectName, ArrayList p_attachmentList)
        {
            ArrayList f_arrLstOfAttachments = null;
            ArrayList AttachmentList = null;
            string strFileName = null;
            f_arrLstOfAttachments = new ArrayList();
            AttachmentList = new ArrayList();

            string[] fileNameForQRM = null;
       
            try
            {
                int i = 0;
                while (i < p_attachmentList.Count)
                {
                    try
                    {
                        NotesEmbeddedObject f_objNotesEmbAttachfile = docAttachment.GetAttachment(p_attachmentList[i].ToString());
                        if (f_objNotesEmbAttachfile != null)
                        {
                            string fileName = p_attachmentList[i].ToString();
                            if (fileName != null && fileName != "")
                                fileName = handleLongAttachName(fileName);
                            if (!f_arrLstOfAttachments.Contains(fileName))
                            {
                                f_arrLstOfAttachments.Add(fileName);
                                if (fileName != null && fileName != "")
                                {

                                    if (fileName.Contains(","))//checking if the attachment Has multiple ethics
                                    {
                                        fileNameForQRM = fileName.Split(',');
                                        fileName = fileNameForQRM[fileNameForQRM.Length - 1];
                                    }

                                    #region Invalid File Names

                                    char[] invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
                                    foreach (char invalidFileNameChar in invalidFileNameChars)
                                    {
                                        fileName = fileName.Replace(invalidFileNameChar, '_');
                                    }

                                    #endregion
                                    System.IO.FileInfo attachNameCheckDuplication = new System.IO.FileInfo(System.IO.Path.Combine(p_strAttachmentPath, fileName));
                                    if (attachNameCheckDuplication.Exists)
                                    {
                                        m_siAttachCnt++;
                                        string p_destPath = System.IO.Path.Combine(p_strAttachmentPath, "Dup_" + m_siAttachCnt);
                                        System.IO.Directory.CreateDirectory(p_destPath);
                                        strFileName = System.IO.Path.Combine(p_destPath, fileName);
                                        try
                                        {
                                            f_objNotesEmbAttachfile.ExtractFile(strFileName);
                                            AttachmentList.Add(strFileName);
                                        }
                                        catch (Exception ex)
                                        {
                                            m_objLogFile.Error(" getMailAttachments()[f_objNotesEmbAttachfile.ExtractFile() in Dup Folder] :: " + ex.Message);
                                            m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                            m_objLogFile.Error(" Attachment Name :: " + fileName);
                                            m_objLogFile.Error("Subject Name : " + subjectName);
                                            updateMigrationLogFile(m_strNsfFolderPath, subjectName, fileName, "", "getMailAttachments()[f_objNotesEmbAttachfile.ExtractFile()]in Dup Folder] :: " + ex.Message, docAttachment.NoteID.ToString());
                                        }
                                    }
                                    else
                                    {
                                        strFileName = System.IO.Path.Combine(p_strAttachmentPath, fileName);
                                        try
                                        {
                                            f_objNotesEmbAttachfile.ExtractFile(strFileName);
                                            AttachmentList.Add(strFileName);
                                        }
                                        catch (Exception ex)
                                        {
                                            m_objLogFile.Error(" getMailAttachments()[f_objNotesEmbAttachfile.ExtractFile()] :: " + ex.Message);
                                            m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                            m_objLogFile.Error(" Attachment Name :: " + fileName);
                                            m_objLogFile.Error(" Subject Name : " + subjectName);
                                            updateMigrationLogFile(m_strNsfFolderPath, subjectName, fileName, "", "getMailAttachments()[f_objNotesEmbAttachfile.ExtractFile()] :: " + ex.Message, docAttachment.NoteID.ToString());
                                        }
                                    }
                                }
                            }
                        }
                       
                            if (f_objNotesEmbAttachfile != null)
                            {
                                Marshal.ReleaseComObject(f_objNotesEmbAttachfile);
                            }
                            f_objNotesEmbAttachfile = null;
                        
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("Class:: NSFToPSTConversion Method::readAttachments" + ex.Message + ex.StackTrace);
                    }
                    i++;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Class:: NSFToPSTConversion Method::readAttachments" + ex.Message + ex.StackTrace);
            }
            return AttachmentList;
        }
        private string handleLongAttachName(string p_strAttachmentName)
        {
            string p_strAttachmentOName = "";
            try
            {
                p_strAttachmentName = p_strAttachmentName.Replace("\t", "_");

                char[] invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
                foreach (char invalidFileNameChar in invalidFileNameChars)
                {
                    p_strAttachmentName = p_strAttachmentName.Replace(invalidFileNameChar, '_');
                }

                string fileName = System.IO.Path.GetFileNameWithoutExtension(p_strAttachmentName);
                string fileExt = System.IO.Path.GetExtension(p_strAttachmentName);
                char[] fileNameChar = fileName.ToCharArray();
                if (fileNameChar.Length > 50)
                    fileName = fileName.Substring(0, 49);
                p_strAttachmentOName = fileName + fileExt;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion  -> handleLongAttachName() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
                m_objLogFile.Error("Attachment Name : " + p_strAttachmentName);
            }
            return p_strAttachmentOName;
        }

        /// <summary>
        /// Extracts the files named in the document's $FILE items into p_strAttachmentPath and
        /// returns the full paths written, in extraction order. Each name is handled once per call,
        /// cleaned, and moved into a new Dup_N subfolder when the target already exists. A failure
        /// on one item or value is logged and skipped, so the list holds only files whose
        /// extraction did not throw.
        /// </summary>
        private ArrayList getMailAttachments(NotesDocument docAttachment, string FolderName, string p_strAttachmentPath, string subjectName)
        {
            ArrayList f_arrLstOfAttachments = null;
            ArrayList AttachmentList = null;
            string strFileName = null;
            try
            {
                f_arrLstOfAttachments = new ArrayList();
                AttachmentList = new ArrayList();
                object[] objs = docAttachment.Items as object[];
                string[] fileNameForQRM = null;
                if (objs.Length > 0)
                {
                    for (int itemIn = 0; itemIn < objs.Length; itemIn++)
                    {
                        try
                        {
                            NotesItem item_obj = objs[itemIn] as NotesItem;
                            m_objLogFile.Error("Item Name==" + item_obj.Name.ToUpper());
                            if (item_obj != null)
                            {

                                // Item names are compared in upper case, so $File and $FILE both
                                // match; all other items are ignored.
                                if (item_obj.Name.ToUpper() == "$FILE")
                                {
                                    // Each value of a $FILE item names one attachment, and a null
                                    // value ends the scan of that item.
                                    object[] itemValues = (object[])item_obj.Values;

                                    for (int cntVal = 0; cntVal < itemValues.Length; cntVal++)
                                    {
                                        object item = itemValues[cntVal];
                                        try
                                        {
                                            if (item == null)
                                            {
                                                break;
                                            }
                                            // GetAttachment looks up the embedded file by that
                                            // name; a null result means no match, and the value is
                                            // skipped.
                                            NotesEmbeddedObject f_objNotesEmbAttachfile = docAttachment.GetAttachment(item.ToString());
                                            
                                            if (f_objNotesEmbAttachfile != null)
                                            {
                                                string fileName1 = item.ToString();
                                               
                                                m_objLogFile.Error("FileNAme1==" + fileName1);

                                                // From here on the embedded object's own Name, not
                                                // the item value, is used for the duplicate check
                                                // and the file name on disk.
                                                string fileName = f_objNotesEmbAttachfile.Name;
                                                // f_arrLstOfAttachments is local, so a name repeated
                                                // within one document is extracted only once, while
                                                // the same name in a later document is handled by
                                                // the Dup_N logic.
                                                if (!f_arrLstOfAttachments.Contains(fileName))
                                                {
                                                    f_arrLstOfAttachments.Add(fileName);
                                                    m_objLogFile.Error("FileNAme==" + fileName);
                                                    if (fileName != null && fileName != "")
                                                    {

                                                        // A name containing commas keeps only the part after
                                                        // the last comma, e.g. 'a,b.pdf' becomes 'b.pdf'.
                                                        if (fileName.Contains(","))//checking if the attachment Has multiple ethics
                                                        {
                                                            fileNameForQRM = fileName.Split(',');
                                                            fileName = fileNameForQRM[fileNameForQRM.Length - 1];
                                                        }

                                                        #region Invalid File Names

                                                        // Characters that are invalid in file names on this
                                                        // platform are replaced by '_', e.g. 'a:b.txt'
                                                        // becomes 'a_b.txt' on Windows.
                                                        char[] invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
                                                        foreach (char invalidFileNameChar in invalidFileNameChars)
                                                        {
                                                            fileName = fileName.Replace(invalidFileNameChar, '_');
                                                        }

                                                        #endregion
                                                        // The check looks only at the top-level folder: if
                                                        // 'a.txt' already exists there, the counter rises
                                                        // and the file goes to Dup_1\a.txt, the next
                                                        // collision goes to Dup_2, and so on for this
                                                        // instance's lifetime.
                                                        System.IO.FileInfo attachNameCheckDuplication = new System.IO.FileInfo(System.IO.Path.Combine(p_strAttachmentPath, fileName));
                                                        if (attachNameCheckDuplication.Exists)
                                                        {
                                                            m_siAttachCnt++;
                                                            string p_destPath = System.IO.Path.Combine(p_strAttachmentPath, "Dup_" + m_siAttachCnt);
                                                            System.IO.Directory.CreateDirectory(p_destPath);
                                                            strFileName = System.IO.Path.Combine(p_destPath, fileName);
                                                            try
                                                            {
                                                                // A path is added only after ExtractFile returns, so
                                                                // a failed extraction does not reach createMailItem.
                                                                f_objNotesEmbAttachfile.ExtractFile(strFileName);
                                                                AttachmentList.Add(strFileName);
                                                                m_objLogFile.Debug("File : " + strFileName);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile() in Dup Folder] :: " + ex.Message);
                                                                m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                                m_objLogFile.Error(" Attachment Name :: " + fileName);
                                                                m_objLogFile.Error("Subject Name : " + subjectName);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            strFileName = System.IO.Path.Combine(p_strAttachmentPath, fileName);
                                                            try
                                                            {
                                                                f_objNotesEmbAttachfile.ExtractFile(strFileName);
                                                                AttachmentList.Add(strFileName);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                m_objLogFile.Error(" getAttachment()[f_objNotesEmbAttachfile.ExtractFile()] :: " + ex.Message);
                                                                m_objLogFile.Error(" Folder Name     :: " + FolderName);
                                                                m_objLogFile.Error(" Attachment Name :: " + fileName);
                                                                m_objLogFile.Error(" Subject Name : " + subjectName);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // The embedded object is released after each value
                                            // that got this far without an exception.
                                            if (f_objNotesEmbAttachfile != null)
                                            {
                                                Marshal.ReleaseComObject(f_objNotesEmbAttachfile);
                                            }
                                            f_objNotesEmbAttachfile = null;
                                        }
                                        catch (Exception ex)
                                        {
                                            m_objLogFile.Error("NSFUtil  -> getMailAttachment[Inner Attachment For-Loop]() : " + ex.Message);
                                            m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("NSFUtil  -> getMailAttachment[Item For-Loop]() : " + ex.Message);
                            m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("NsfToPstConversion  -> getMailAttachment() : " + ex.Message);
                m_objLogFile.Error(" Stack Strace : " + ex.StackTrace);
                m_objLogFile.Error("Subject Name : " + subjectName);
            }
            return AttachmentList;
        }

        /// <summary>
        /// Creates the message in m_objDestFolder, fills it from the gathered values, saves it and,
        /// when saveAsMsg is set, writes it as a .msg file as well. Returns true once the item is
        /// created and populated, even when saving fails and the fallback .msg export runs; returns
        /// false when creation or population throws. The items, mail and attachments COM objects
        /// are released in the finally block.
        /// </summary>
        private bool createMailItem(string Received, DateTime DeliveredDate,
         string form, string From, string SendTo, string CopyTo, string BlindCopyTo,
          string Subject, string Body, string bodyFormat, bool IsDeleted,
          ArrayList f_arrLstOfAttachments, string Empty, int DeliveryPriority,
          int FlagStatus, bool ReturnReceiptStatus, DateTime PostedDate,
          DateTime FollowUpDate, DateTime FollowUpTime, DateTime ForwardedDate,
          DateTime OriginalModTime, DateTime SentToRepositoryDate,
          DateTime RevisionsDate, DateTime DisplayDate, DateTime DocCreatedDate,
          string ConfidentialString, ArrayList f_arrLstOfInlineImages, string DocumentID, string p_strDestFolderPath, bool saveAsMsg, string header_values, LotusNotesReader notesReader)
        {
            RDOMail objMail = null;
            RDOItems objItems = null;
            RDOAttachments objAttachments = null;
            try
            {
                #region Create Mail In PST
                try
                {
                    // Items.Add with the folder's default item type creates the message, and Sent
                    // is set straight away, before the first Save.
                    objItems = m_objDestFolder.Items;
                    objMail = objItems.Add(m_objDestFolder.DefaultItemType);
                    objMail.Sent = true;
                    // Inline mode: the RFC 822 file at notesReader.EmlPath is imported into the
                    // new item, the read state comes from isMailRead (1 means read), the item is
                    // saved, and the file is deleted, with deletion errors ignored.
                    if (m_inlineImages)
                    {
                        if (notesReader != null)
                        {
                            if (!string.IsNullOrEmpty(notesReader.EmlPath))
                                objMail.Import(notesReader.EmlPath, (Int32)rdoSaveAsType.olRFC822);
                            int isread = notesReader.isMailRead;
                            int sensitivity = notesReader.MailSensitivity;
                            if (isread == 1)
                                objMail.UnRead = false;
                            else
                                objMail.UnRead = true;
                            objMail.Save();
                            try
                            {
                                System.IO.File.Delete(notesReader.EmlPath);
                            }
                            catch
                            { }
                            if (notesReader.ErrorMsg != null && notesReader.ErrorMsg != "")
                                m_objLogFile.Error("NsfToPstConversion class -> ReadDocumentCPP()-> " + notesReader.ErrorMsg);
                        }
                    }
                    // SentOn takes the first date that is not MinValue, in this order: delivered,
                    // posted, original modification, forwarded, sent to repository, display,
                    // created, revisions. Trace: no DeliveredDate and a PostedDate give SentOn =
                    // PostedDate. With none set, MinValue is assigned.
                    if (DeliveredDate != DateTime.MinValue)
                    {
                        objMail.SentOn = DeliveredDate;
                    }
                    else if (PostedDate != DateTime.MinValue)
                    {
                        objMail.SentOn = PostedDate;
                    }
                    else if (OriginalModTime != DateTime.MinValue)
                    {
                        objMail.SentOn = OriginalModTime;
                    }
                    else if (ForwardedDate != DateTime.MinValue)
                    {
                        objMail.SentOn = ForwardedDate;
                    }
                    else if (SentToRepositoryDate != DateTime.MinValue)
                    {
                        objMail.SentOn = SentToRepositoryDate;
                    }
                    else if (DisplayDate != DateTime.MinValue)
                    {
                        objMail.SentOn = DisplayDate;
                    }
                    else if (DocCreatedDate != DateTime.MinValue)
                    {
                        objMail.SentOn = DocCreatedDate;
                    }
                    else if (RevisionsDate != DateTime.MinValue)
                    {
                        objMail.SentOn = RevisionsDate;
                    }
                    else
                    {
                        objMail.SentOn = DeliveredDate;
                    }
                    // ReceivedTime mirrors SentOn, so both show the chosen date.
                    objMail.ReceivedTime = objMail.SentOn;
                    // ReceivedByName receives the text parsed from the Received item in
                    // AddMailTableData.
                    objMail.ReceivedByName = Received;

                    // From is also assigned to SenderName and SentOnBehalfOfName below, so all
                    // three hold the same string.
                    objMail.SenderEmailAddress = From;
                    objMail.To = SendTo;
                    objMail.CC = CopyTo;
                    objMail.BCC = BlindCopyTo;
                    objMail.Subject = Subject;
                    // DeleteAfterSubmit carries the Notes IsDeleted flag.
                    objMail.DeleteAfterSubmit = IsDeleted;
                    // A flag is set only for FollowUpStatus 1 to 3: the item is marked flagged,
                    // with a red, green or blue icon respectively.
                    if (FlagStatus > 0)
                    {
                        objMail.FlagStatus = (Int32)rdoFlagStatus.olFlagMarked;
                        switch (FlagStatus)
                        {
                            case 1:
                                objMail.FlagIcon = (Int32)rdoFlagIcon.olRedFlagIcon;
                                break;
                            case 2:
                                objMail.FlagIcon = (Int32)rdoFlagIcon.olGreenFlagIcon;
                                break;
                            case 3:
                                objMail.FlagIcon = (Int32)rdoFlagIcon.olBlueFlagIcon;
                                break;
                        }
                        // The due date takes the day from FollowUpDate and the hour, minute and
                        // second from FollowUpTime, e.g. a time of 14:30:00 gives that day at
                        // 14:30:00. With only a date, midnight of that day is used; with no date,
                        // FlagDueBy is left unset even when a time exists.
                        DateTime dtFollowUp = new DateTime();
                        if (FollowUpDate != DateTime.MinValue && FollowUpTime != DateTime.MinValue)
                        {
                            dtFollowUp = new DateTime(FollowUpDate.Year, FollowUpDate.Month, FollowUpDate.Day, FollowUpTime.Hour, FollowUpTime.Minute,
                               FollowUpTime.Second);
                        }
                        else if (FollowUpDate != DateTime.MinValue)
                        {
                            dtFollowUp = new DateTime(FollowUpDate.Year, FollowUpDate.Month, FollowUpDate.Day);
                        }
                        if (dtFollowUp != DateTime.MinValue)
                        {
                            objMail.FlagDueBy = dtFollowUp;
                        }
                    }
                    // Importance is the 0, 1 or 2 (low, normal, high) chosen in AddMailTableData.
                    objMail.Importance = DeliveryPriority;
                    objMail.ReadReceiptRequested = ReturnReceiptStatus;
                    objMail.SenderName = From;
                    // The whole To string, possibly several addresses joined with ';', is added as
                    // a single recipient entry before ResolveAll runs further down.
                    objMail.Recipients.Add(objMail.To);
                    objMail.SentOnBehalfOfName = From;
                    objMail.OriginatorDeliveryReportRequested = ReturnReceiptStatus;

                    // AddMailTableData already reads this setting the same way, so a missing key
                    // fails there before this line is reached.
                    string DXLAttachment = ConfigurationManager.AppSettings["DXLAttachment"].ToString();
                    
                        #region Standard

                        // Non-inline mode sets the body according to bodyFormat; AddMailTableData
                        // passes PLAINTEXT in this mode.
                        if (!m_inlineImages)
                        {
                            switch (bodyFormat)
                            {
                                case "RICHTEXT":
                                    objMail.HTMLBody = Body;
                                    break;
                                case "HTML":
                                    objMail.DownloadPictures = true;
                                    objMail.BodyFormat = (Int32)rdoBodyFormat.olFormatHTML;
                                    objMail.HTMLBody = Body;
                                    break;
                                case "PLAINTEXT":
                                    objMail.Body = Body;
                                    break;
                                default:
                                    break;
                            }
                            // Each inline image is attached by value at position 1 and given its
                            // file name as the content ID through PR_ATTACH_CONTENT_ID.
                            for (int iIm = 0; iIm < f_arrLstOfInlineImages.Count; iIm++)
                            {
                                string fileName = System.IO.Path.GetFileName(f_arrLstOfInlineImages[iIm].ToString());
                                RDOAttachment CurAtt = objMail.Attachments.Add(f_arrLstOfInlineImages[iIm].ToString(),
                                     (int)rdoAttachmentType.olByValue, 1, "");
                                CurAtt.set_Fields(PR_ATTACH_CONTENT_ID,fileName);
                            }
                            if (f_arrLstOfAttachments != null)
                            {
                                objAttachments = objMail.Attachments;
                                // Extracted files are attached by value at positions 1, 2, 3 and
                                // so on; a file that fails to attach is logged and skipped, and
                                // the rest are still attached.
                                for (int idx = 0; idx < f_arrLstOfAttachments.Count; idx++)
                                {
                                    try
                                    {
                                        objAttachments.Add(f_arrLstOfAttachments[idx].ToString(),
                                    (int)rdoAttachmentType.olByValue, (idx + 1), "");
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error(" createMailItem()[objAttachments.Add(Attachment Path)] :: " + ex.Message);
                                        m_objLogFile.Error(" Folder Name     :: " + m_objDestFolder.Name.ToString());
                                        m_objLogFile.Error(" Subject Name    :: " + Subject.ToString());
                                        m_objLogFile.Error(" Attachment Name :: " + f_arrLstOfAttachments[idx].ToString());
                                    }
                                }
                            }
                            objMail.Sent = true;
                        }

                        #endregion

                        #region DXL Attachment *** For Standard

                        else if (f_arrLstOfAttachments!=null)
                        {
                            // Inline mode with DXL files: attachments already on the item after
                            // the import are compared by file name, and each extracted file is
                            // added only when none matches.
                            if (f_arrLstOfAttachments.Count > 0 && DXLAttachment.ToUpper().Equals("TRUE"))
                            {
                                #region File Attachment

                                objAttachments = objMail.Attachments;
                                for (int idx = 0; idx < f_arrLstOfAttachments.Count; idx++)
                                {
                                    try
                                    {
                                        bool addAttach = false;
                                        string attchName = System.IO.Path.GetFileName(f_arrLstOfAttachments[idx].ToString());
                                        // RDO collections are indexed from 1, so attNum runs from
                                        // 1 to Count. addAttach becomes true on a match, and true
                                        // means the file is skipped.
                                        for(int attNum=1;attNum<=objAttachments.Count;attNum++)
                                        {
                                            string strAttName = ((RDOAttachment)(objAttachments[attNum])).FileName;
                                            if(attchName.Equals(strAttName))
                                            {
                                                addAttach= true;
                                            }
                                            }
                                        // The position argument is idx plus the current attachment
                                        // count, so it grows as files are added.
                                        if(!addAttach)objAttachments.Add(f_arrLstOfAttachments[idx].ToString(),
                                                         (int)rdoAttachmentType.olByValue,
                                                         (idx + objAttachments.Count), "");
                                        // The item is saved after each file, whether or not the
                                        // file was added.
                                        objMail.Save();
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error(" Using(DXL) createMailItem()[objAttachments.Add(Attachment Path)] :: " + ex.Message);
                                        m_objLogFile.Error(" Subject Name    :: " + Subject.ToString());
                                        m_objLogFile.Error(" Attachment Name :: " + f_arrLstOfAttachments[idx].ToString());
                                    }
                                }

                                #endregion
                            }
                        }

                        #endregion


                    // Sensitivity becomes private for 'Confidential' in any letter case or exactly
                    // 'Vertraulich'; any other value leaves the default.
                    if (ConfidentialString != null)
                    {
                        if (ConfidentialString.Equals("Confidential", StringComparison.OrdinalIgnoreCase) || ConfidentialString == "Vertraulich")
                        {
                            objMail.Sensitivity = (Int32)rdoSensitivity.olPrivate;
                        }
                    }
                    try
                    {
                        // 0x007D001F is the MAPI transport-message-headers property in its Unicode
                        // form, and it receives the 'Name:Text' block from AddMailTableData. A
                        // failure here is logged, and the message is still saved.
                        if (m_inetHeader)
                            objMail.set_Fields("http://schemas.microsoft.com/mapi/proptag/0x007D001F", header_values);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("Create Mail Item ->" + ex.Message + ex.StackTrace);
                    }

                    try
                    {
                        // Recipients are resolved and the item is saved in the folder. With
                        // saveAsMsg it is also written to p_strDestFolderPath as
                        // {m_notesID}_{DocumentID}.msg, e.g. notes id N1 and NoteID 8FA give
                        // N1_8FA.msg.
                        objMail.Recipients.ResolveAll(false, null);
                        objMail.Save();
                        if (saveAsMsg)
                            objMail.SaveAs(System.IO.Path.Combine(p_strDestFolderPath, m_notesID + "_" + DocumentID + ".msg"), (Int32)rdoSaveAsType.olMSG);
                    }
                    catch (Exception ex)
                    {
                        // If resolving, saving or the .msg export throws, the failure goes to the
                        // migration log, and the item is written instead to {dest}\{NSF
                        // name}_Mails\{folder name}_{m_iMailCnt}.msg, the folder being created
                        // when missing.
                        m_objLogFile.Error("unable to save the mail in PST-Destination Folder. So trying to save as (.MSG) file.");
                        updateMigrationLogFile(m_strNsfFolderPath, Subject, From, DeliveredDate.ToString(), "createMailItem()[SaveAsMSG] : " + ex.Message, "");
                        try
                        {
                            #region Creating Federated Folder in destination ...

                            string f_PathToSave = System.IO.Path.Combine(p_strDestFolderPath, m_strNSFName + "_" + "Mails");
                            if (!Directory.Exists(f_PathToSave))
                            {
                                System.IO.Directory.CreateDirectory(f_PathToSave);
                            }

                            #endregion

                            // m_iMailCnt keeps the fallback names of one instance apart, e.g.
                            // folder Inbox and count 3 give Inbox_3.msg.
                            string msgFilePath = System.IO.Path.Combine(f_PathToSave,
                               m_objDestFolder.Name + "_" + m_iMailCnt + ".msg");
                            m_objLogFile.Debug("Msg Path before Saving::" + msgFilePath);
                            objMail.SaveAs(msgFilePath, (Int32)rdoSaveAsType.olMSG);
                            m_objLogFile.Error("Saved the mail as MSG in the " + msgFilePath + " Folder.");
                        }
                        catch (Exception exMsg)
                        {
                            m_objLogFile.Error("createMailItem()[objMail.SaveAs(MSG File)] :: " + exMsg.Message);
                            m_objLogFile.Error("Stack Strace : " + exMsg.StackTrace);
                        }
                    }
                    // Both counters rise whenever this point is reached, including after the
                    // fallback path and after a failed fallback.
                    m_iMailCnt++;
                    m_emlCount++;
                    return true;
                }
                catch (Exception ex)
                {
                    // Creation or population failed: the error goes to the migration CSV and the
                    // log, and false returns to AddMailTableData.
                    updateMigrationLogFile(m_strNsfFolderPath, Subject, From, DeliveredDate.ToString(), "createMailItem() : " + ex.Message, "");
                    m_objLogFile.Error("-------------------- " + m_strNSFName + "----------------------");
                    m_objLogFile.Error("NSFUtil class -> createMailItem() : " + ex.Message);
                    m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
                    m_objLogFile.Error("");
                    m_objLogFile.Error("Folder Name   :: " + m_objDestFolder.Name.ToString());
                    m_objLogFile.Error(" Subject Name :: " + Subject.ToString());

                    return false;
                }
                #endregion
            }
            finally
            {
                try
                {
                    // Releases happen in the order attachments, mail, items; errors during release
                    // are swallowed so they cannot replace the method's return value.
                    if (objAttachments != null)
                    {
                        Marshal.ReleaseComObject(objAttachments);
                    }
                    objAttachments = null;

                    if (objMail != null)
                    {
                        Marshal.ReleaseComObject(objMail);
                    }
                    objMail = null;

                    if (objItems != null)
                    {
                        Marshal.ReleaseComObject(objItems);
                    }
                    objItems = null;
                }
                catch
                {
                }

            }
        }

        #endregion

        #region "Create Migration Log..."
        private void createMigrationLogFile(string p_PathToSave)
        {
            try
            {
                string strFilePath = null;
                string FileName = null;

                FileName = m_strNSFName + "_" + System.DateTime.Now.Day.ToString() + "-" + System.DateTime.Now.Month.ToString()
                                + "-" + System.DateTime.Now.Year.ToString() + "_" + System.DateTime.Now.Hour.ToString() + "-" + System.DateTime.Now.Minute.ToString() + "-"
                                + System.DateTime.Now.Second.ToString();
                strFilePath = System.IO.Path.Combine(p_PathToSave, FileName + ".csv");

                m_objCsvWriter = new StreamWriter(strFilePath, true);
                m_objCsvWriter.WriteLine("Folder Name, Subject, Sender EmailAddress, Date, Reason, Notes Document ID");

            }
            catch (Exception e)
            {
                m_objLogFile.Error("NSFUtil class -> createMigrationLogFile() : " + e.Message);
                m_objLogFile.Error("Stack Strace : " + e.StackTrace);
            }
        }

        /// <summary>
        /// Appends one comma-joined row to m_objCsvWriter when m_strEnableMigrationLog is YES in
        /// any letter case. Before AddMailTableData has set the fields, the null switch makes
        /// ToUpper throw; the exception is only logged, and no row is written.
        /// </summary>
        private void updateMigrationLogFile(string FolderName, string Subject, string EmailAddress, string Date, string Reason, string NotesDocId)
        {
            try
            {
                if (m_strEnableMigrationLog.ToUpper() == "YES")
                {
                    m_objCsvWriter.WriteLine(FolderName + "," + Subject + "," + EmailAddress + "," + Date + "," + Reason + "," + NotesDocId);
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Error("NSFUtil class -> updateMigrationLogFile() : " + e.Message);
                m_objLogFile.Error("Stack Strace : " + e.StackTrace);
            }
        }

        #endregion
    }
}
