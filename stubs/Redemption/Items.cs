// Stand-in for the Redemption library (a COM library over Outlook's MAPI); this is NOT the real product.
// Written from its callers in src/. This file: messages (RDOMail) and the item kinds behind them, which
// callers get by casting what Items.Add or Items.Find answer: appointments (with their recurrence
// pattern), contacts, distribution lists, tasks, journal entries and notes. Every property keeps what the
// code sets; Save() writes the item into its store's file.
using System;
using System.Globalization;
using System.IO;

namespace Redemption
{
    public class RDOMail : IRDOMail
    {
        internal readonly RDOFolder Folder;
        internal int Id;
        internal readonly ItemData Data;

        internal RDOMail(RDOFolder folder, int id, ItemData data)
        {
            Folder = folder;
            Id = id;
            Data = data;
        }

        /// <summary>The object of the right kind for the item's message class.</summary>
        internal static RDOMail Create(RDOFolder folder, int id, ItemData data)
        {
            string c = data.MessageClass ?? "";
            if (Is(c, "IPM.Appointment") || Is(c, "IPM.Schedule.Meeting")) return new RDOAppointmentItem(folder, id, data);
            if (Is(c, "IPM.Contact")) return new RDOContactItem(folder, id, data);
            if (Is(c, "IPM.DistList")) return new RDODistListItem(folder, id, data);
            if (Is(c, "IPM.Task")) return new RDOTaskItem(folder, id, data);
            if (Is(c, "IPM.Activity")) return new RDOJournalItem(folder, id, data);
            if (Is(c, "IPM.StickyNote")) return new RDONoteItem(folder, id, data);
            return new RDOMail(folder, id, data);
        }

        private static bool Is(string messageClass, string kind)
        {
            return string.Equals(messageClass, kind, StringComparison.OrdinalIgnoreCase)
                || messageClass.StartsWith(kind + ".", StringComparison.OrdinalIgnoreCase);
        }

        // ---------------------------------------------------------------- typed property storage

        internal string GetString(string name)
        {
            object value = Data.Props.Get(name);
            return value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal int GetInt(string name, int unset)
        {
            object value = Data.Props.Get(name);
            return value == null ? unset : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        internal bool GetBool(string name)
        {
            object value = Data.Props.Get(name);
            return value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        internal DateTime GetDate(string name)
        {
            object value = Data.Props.Get(name);
            return value is DateTime ? (DateTime)value : Values.NoDate;
        }

        internal void Set(string name, object value)
        {
            Data.Props.Set(name, value);
        }

        // ---------------------------------------------------------------- message properties

        public string Subject { get { return GetString("Subject"); } set { Set("Subject", value); } }
        public string Body { get { return GetString("Body"); } set { Set("Body", value); } }

        public string HTMLBody
        {
            get { return GetString("HTMLBody"); }
            set { Set("HTMLBody", value); }
        }

        /// <summary>1 plain text, 2 HTML (when unset: HTML if there is an HTML body).</summary>
        public int BodyFormat
        {
            get { return GetInt("BodyFormat", HTMLBody.Length > 0 ? 2 : 1); }
            set { Set("BodyFormat", value); }
        }

        public string To { get { return GetString("To"); } set { Set("To", value); } }
        public string CC { get { return GetString("CC"); } set { Set("CC", value); } }
        public string BCC { get { return GetString("BCC"); } set { Set("BCC", value); } }
        public string SenderName { get { return GetString("SenderName"); } set { Set("SenderName", value); } }
        public string SenderEmailAddress { get { return GetString("SenderEmailAddress"); } set { Set("SenderEmailAddress", value); } }
        public string SentOnBehalfOfName { get { return GetString("SentOnBehalfOfName"); } set { Set("SentOnBehalfOfName", value); } }
        public string ReceivedByName { get { return GetString("ReceivedByName"); } set { Set("ReceivedByName", value); } }
        public string Categories { get { return GetString("Categories"); } set { Set("Categories", value); } }

        public DateTime SentOn { get { return GetDate("SentOn"); } set { Set("SentOn", value); } }
        public DateTime ReceivedTime { get { return GetDate("ReceivedTime"); } set { Set("ReceivedTime", value); } }
        public DateTime FlagDueBy { get { return GetDate("FlagDueBy"); } set { Set("FlagDueBy", value); } }

        /// <summary>0 low, 1 normal, 2 high.</summary>
        public int Importance { get { return GetInt("Importance", 1); } set { Set("Importance", value); } }
        /// <summary>0 normal, 1 personal, 2 private, 3 confidential.</summary>
        public int Sensitivity { get { return GetInt("Sensitivity", 0); } set { Set("Sensitivity", value); } }
        /// <summary>0 not flagged, 1 complete, 2 marked.</summary>
        public int FlagStatus { get { return GetInt("FlagStatus", 0); } set { Set("FlagStatus", value); } }
        public int FlagIcon { get { return GetInt("FlagIcon", 0); } set { Set("FlagIcon", value); } }

        public bool Sent { get { return GetBool("Sent"); } set { Set("Sent", value); } }
        public bool UnRead { get { return GetBool("UnRead"); } set { Set("UnRead", value); } }
        public bool DeleteAfterSubmit { get { return GetBool("DeleteAfterSubmit"); } set { Set("DeleteAfterSubmit", value); } }
        public bool DownloadPictures { get { return GetBool("DownloadPictures"); } set { Set("DownloadPictures", value); } }
        public bool ReadReceiptRequested { get { return GetBool("ReadReceiptRequested"); } set { Set("ReadReceiptRequested", value); } }
        public bool OriginatorDeliveryReportRequested { get { return GetBool("OriginatorDeliveryReportRequested"); } set { Set("OriginatorDeliveryReportRequested", value); } }

        public RDORecipients Recipients
        {
            get { return new RDORecipients(Data); }
        }

        public RDOAttachments Attachments
        {
            get { return new RDOAttachments(Data); }
        }

        /// <summary>Sets a MAPI property by tag (0x007D001F, or "http://schemas.microsoft.com/mapi/proptag/0x007D001F") or by name.</summary>
        public void set_Fields(object PropTag, object Value)
        {
            bool isTag;
            Data.Fields.Set(Values.FieldKey(PropTag, out isTag), Value);
        }

        /// <summary>Reads a message file into this item: 1024 (olRFC822) an .eml file, 3 (olMSG) an Outlook .msg file.</summary>
        public void Import(string Path, object Type)
        {
            // Only RFC 822 (.eml) and .msg files are read; any other type throws ArgumentException
            // in this stub, while Redemption's Import also reads further formats such as vCard and
            // iCalendar files.
            int type = Convert.ToInt32(Values.Normalize(Type), CultureInfo.InvariantCulture);
            switch (type)
            {
                case (int)rdoSaveAsType.olRFC822: MessageFiles.ImportEml(this, Path); break;
                case (int)rdoSaveAsType.olMSG: MessageFiles.ImportMsg(this, Path); break;
                default: throw new ArgumentException("Import of file type " + type + " is not supported.", "Type");
            }
        }

        /// <summary>Writes this item to a file: 3 (olMSG) an Outlook .msg file.</summary>
        public void SaveAs(string Path, object Type = null)
        {
            int type = Type == null ? (int)rdoSaveAsType.olMSG : Convert.ToInt32(Values.Normalize(Type), CultureInfo.InvariantCulture);
            // Only the .msg format is written; any other type throws here, while Redemption's
            // SaveAs also writes formats such as plain text, HTML and RFC 822.
            if (type != (int)rdoSaveAsType.olMSG) throw new ArgumentException("Saving as file type " + type + " is not supported.", "Type");
            MessageFiles.SaveMsg(this, Path);
        }

        /// <summary>Writes the item into its folder in the store file.</summary>
        public void Save()
        {
            Id = Folder.Store.File.SaveItem(Id, Folder.Data.Id, Data.Clone());
        }
    }

    public class RDOAppointmentItem : RDOMail
    {
        internal RDOAppointmentItem(RDOFolder folder, int id, ItemData data) : base(folder, id, data) { }

        public DateTime Start { get { return GetDate("Start"); } set { Set("Start", value); } }
        public DateTime End { get { return GetDate("End"); } set { Set("End", value); } }
        public bool AllDayEvent { get { return GetBool("AllDayEvent"); } set { Set("AllDayEvent", value); } }
        public string Location { get { return GetString("Location"); } set { Set("Location", value); } }
        public string Resources { get { return GetString("Resources"); } set { Set("Resources", value); } }
        public string RequiredAttendees { get { return GetString("RequiredAttendees"); } set { Set("RequiredAttendees", value); } }
        public string OptionalAttendees { get { return GetString("OptionalAttendees"); } set { Set("OptionalAttendees", value); } }
        public bool ReminderSet { get { return GetBool("ReminderSet"); } set { Set("ReminderSet", value); } }
        public int ReminderMinutesBeforeStart { get { return GetInt("ReminderMinutesBeforeStart", 0); } set { Set("ReminderMinutesBeforeStart", value); } }

        public rdoBusyStatus BusyStatus
        {
            get { return (rdoBusyStatus)GetInt("BusyStatus", (int)rdoBusyStatus.olBusy); }
            set { Set("BusyStatus", value); }
        }

        /// <summary>The item's recurrence pattern; the first call makes the item recurring, with a weekly
        /// pattern taken from its Start and End, as Outlook does.</summary>
        public RDORecurrencePattern GetRecurrencePattern()
        {
            if (Data.Recurrence == null)
            {
                ValueBag pattern = new ValueBag();
                pattern.Set("RecurrenceType", (int)rdoRecurrenceType.olRecursWeekly);
                pattern.Set("Interval", 1);
                if (Data.Props.Has("Start"))
                {
                    DateTime start = Start;
                    pattern.Set("StartTime", start);
                    pattern.Set("PatternStartDate", start.Date);
                    pattern.Set("DayOfWeekMask", 1 << (int)start.DayOfWeek);
                    if (Data.Props.Has("End")) pattern.Set("Duration", (int)Math.Round((End - start).TotalMinutes));
                }
                Data.Recurrence = pattern;
            }
            return new RDORecurrencePattern(Data.Recurrence);
        }
    }

    public class RDORecurrencePattern
    {
        private readonly ValueBag m_pattern;

        internal RDORecurrencePattern(ValueBag pattern) { m_pattern = pattern; }

        private int GetInt(string name)
        {
            object value = m_pattern.Get(name);
            return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        private DateTime GetDate(string name)
        {
            object value = m_pattern.Get(name);
            return value is DateTime ? (DateTime)value : Values.NoDate;
        }

        public rdoRecurrenceType RecurrenceType
        {
            get { return (rdoRecurrenceType)GetInt("RecurrenceType"); }
            set { m_pattern.Set("RecurrenceType", value); }
        }

        public int Interval { get { return GetInt("Interval"); } set { m_pattern.Set("Interval", value); } }
        /// <summary>Sum of rdoDaysOfWeek values.</summary>
        public int DayOfWeekMask { get { return GetInt("DayOfWeekMask"); } set { m_pattern.Set("DayOfWeekMask", value); } }
        public int DayOfMonth { get { return GetInt("DayOfMonth"); } set { m_pattern.Set("DayOfMonth", value); } }
        public int Instance { get { return GetInt("Instance"); } set { m_pattern.Set("Instance", value); } }
        public int Occurrences { get { return GetInt("Occurrences"); } set { m_pattern.Set("Occurrences", value); } }
        /// <summary>Minutes.</summary>
        public int Duration { get { return GetInt("Duration"); } set { m_pattern.Set("Duration", value); } }
        public DateTime PatternStartDate { get { return GetDate("PatternStartDate"); } set { m_pattern.Set("PatternStartDate", value); } }
        public DateTime PatternEndDate { get { return GetDate("PatternEndDate"); } set { m_pattern.Set("PatternEndDate", value); } }
        public DateTime StartTime { get { return GetDate("StartTime"); } set { m_pattern.Set("StartTime", value); } }
    }

    public class RDOContactItem : RDOMail
    {
        internal RDOContactItem(RDOFolder folder, int id, ItemData data) : base(folder, id, data) { }

        public string Title { get { return GetString("Title"); } set { Set("Title", value); } }
        public string FirstName { get { return GetString("FirstName"); } set { Set("FirstName", value); } }
        public string MiddleName { get { return GetString("MiddleName"); } set { Set("MiddleName", value); } }
        public string LastName { get { return GetString("LastName"); } set { Set("LastName", value); } }
        public string Suffix { get { return GetString("Suffix"); } set { Set("Suffix", value); } }
        public string NickName { get { return GetString("NickName"); } set { Set("NickName", value); } }

        /// <summary>As set; when never set, first, middle and last name.</summary>
        public string FullName
        {
            get
            {
                if (Data.Props.Has("FullName")) return GetString("FullName");
                string[] parts = { FirstName, MiddleName, LastName };
                return string.Join(" ", Array.FindAll(parts, p => p.Length > 0));
            }
            set { Set("FullName", value); }
        }

        public string CompanyName { get { return GetString("CompanyName"); } set { Set("CompanyName", value); } }
        public string Department { get { return GetString("Department"); } set { Set("Department", value); } }
        public string JobTitle { get { return GetString("JobTitle"); } set { Set("JobTitle", value); } }
        public string OfficeLocation { get { return GetString("OfficeLocation"); } set { Set("OfficeLocation", value); } }
        public string ManagerName { get { return GetString("ManagerName"); } set { Set("ManagerName", value); } }
        public string AssistantName { get { return GetString("AssistantName"); } set { Set("AssistantName", value); } }
        public string Spouse { get { return GetString("Spouse"); } set { Set("Spouse", value); } }
        public string Children { get { return GetString("Children"); } set { Set("Children", value); } }
        public DateTime Birthday { get { return GetDate("Birthday"); } set { Set("Birthday", value); } }
        public DateTime Anniversary { get { return GetDate("Anniversary"); } set { Set("Anniversary", value); } }

        public string Email1Address { get { return GetString("Email1Address"); } set { Set("Email1Address", value); } }
        public string Email2Address { get { return GetString("Email2Address"); } set { Set("Email2Address", value); } }
        public string Email3Address { get { return GetString("Email3Address"); } set { Set("Email3Address", value); } }
        public string InternetFreeBusyAddress { get { return GetString("InternetFreeBusyAddress"); } set { Set("InternetFreeBusyAddress", value); } }
        public string WebPage { get { return GetString("WebPage"); } set { Set("WebPage", value); } }
        public string PersonalHomePage { get { return GetString("PersonalHomePage"); } set { Set("PersonalHomePage", value); } }

        public string BusinessTelephoneNumber { get { return GetString("BusinessTelephoneNumber"); } set { Set("BusinessTelephoneNumber", value); } }
        public string Business2TelephoneNumber { get { return GetString("Business2TelephoneNumber"); } set { Set("Business2TelephoneNumber", value); } }
        public string BusinessFaxNumber { get { return GetString("BusinessFaxNumber"); } set { Set("BusinessFaxNumber", value); } }
        public string HomeTelephoneNumber { get { return GetString("HomeTelephoneNumber"); } set { Set("HomeTelephoneNumber", value); } }
        public string Home2TelephoneNumber { get { return GetString("Home2TelephoneNumber"); } set { Set("Home2TelephoneNumber", value); } }
        public string HomeFaxNumber { get { return GetString("HomeFaxNumber"); } set { Set("HomeFaxNumber", value); } }
        public string MobileTelephoneNumber { get { return GetString("MobileTelephoneNumber"); } set { Set("MobileTelephoneNumber", value); } }
        public string PagerNumber { get { return GetString("PagerNumber"); } set { Set("PagerNumber", value); } }
        public string PrimaryTelephoneNumber { get { return GetString("PrimaryTelephoneNumber"); } set { Set("PrimaryTelephoneNumber", value); } }
        public string AssistantTelephoneNumber { get { return GetString("AssistantTelephoneNumber"); } set { Set("AssistantTelephoneNumber", value); } }
        public string OtherTelephoneNumber { get { return GetString("OtherTelephoneNumber"); } set { Set("OtherTelephoneNumber", value); } }
        public string OtherFaxNumber { get { return GetString("OtherFaxNumber"); } set { Set("OtherFaxNumber", value); } }
        public string ISDNNumber { get { return GetString("ISDNNumber"); } set { Set("ISDNNumber", value); } }

        public string BusinessAddressStreet { get { return GetString("BusinessAddressStreet"); } set { Set("BusinessAddressStreet", value); } }
        public string BusinessAddressCity { get { return GetString("BusinessAddressCity"); } set { Set("BusinessAddressCity", value); } }
        public string BusinessAddressState { get { return GetString("BusinessAddressState"); } set { Set("BusinessAddressState", value); } }
        public string BusinessAddressPostalCode { get { return GetString("BusinessAddressPostalCode"); } set { Set("BusinessAddressPostalCode", value); } }
        public string BusinessAddressCountry { get { return GetString("BusinessAddressCountry"); } set { Set("BusinessAddressCountry", value); } }
        public string HomeAddressStreet { get { return GetString("HomeAddressStreet"); } set { Set("HomeAddressStreet", value); } }
        public string HomeAddressCity { get { return GetString("HomeAddressCity"); } set { Set("HomeAddressCity", value); } }
        public string HomeAddressState { get { return GetString("HomeAddressState"); } set { Set("HomeAddressState", value); } }
        public string HomeAddressPostalCode { get { return GetString("HomeAddressPostalCode"); } set { Set("HomeAddressPostalCode", value); } }
        public string HomeAddressCountry { get { return GetString("HomeAddressCountry"); } set { Set("HomeAddressCountry", value); } }
        public string OtherAddress { get { return GetString("OtherAddress"); } set { Set("OtherAddress", value); } }
        public string OtherAddressStreet { get { return GetString("OtherAddressStreet"); } set { Set("OtherAddressStreet", value); } }
        public string OtherAddressCity { get { return GetString("OtherAddressCity"); } set { Set("OtherAddressCity", value); } }
        public string OtherAddressState { get { return GetString("OtherAddressState"); } set { Set("OtherAddressState", value); } }
        public string OtherAddressPostalCode { get { return GetString("OtherAddressPostalCode"); } set { Set("OtherAddressPostalCode", value); } }
        public string OtherAddressCountry { get { return GetString("OtherAddressCountry"); } set { Set("OtherAddressCountry", value); } }

        /// <summary>Sets the contact's picture from an image file: stored, as Outlook does, as the attachment
        /// "ContactPicture.jpg" marked with PR_ATTACHMENT_CONTACTPHOTO (0x7FFF000B).</summary>
        public void AddPicture(string Path)
        {
            byte[] bytes = File.ReadAllBytes(Path);
            Data.Attachments.RemoveAll(a => Equals(a.Fields.Get("0x7FFF000B"), true));
            AttachmentData picture = new AttachmentData
            {
                FileName = "ContactPicture.jpg",
                DisplayName = "ContactPicture.jpg",
                SourcePath = Path,
                Position = -1,
                Data = bytes,
            };
            picture.Fields.Set("0x7FFF000B", true);
            Data.Attachments.Add(picture);
        }
    }

    public class RDODistListItem : RDOMail
    {
        internal RDODistListItem(RDOFolder folder, int id, ItemData data) : base(folder, id, data) { }

        public string DLName { get { return GetString("DLName"); } set { Set("DLName", value); } }

        /// <summary>Adds a member: a name or an e-mail address (or a recipient or contact).</summary>
        public void AddMember(object Recipient)
        {
            MemberData member = new MemberData();
            RDORecipient recipient = Recipient as RDORecipient;
            RDOContactItem contact = Recipient as RDOContactItem;
            if (recipient != null)
            {
                member.Name = recipient.Data.Name;
                member.Address = recipient.Data.Address;
                member.AddressType = recipient.Data.AddressType;
            }
            else if (contact != null)
            {
                member.Name = contact.FullName;
                member.Address = contact.Email1Address;
                member.AddressType = contact.Email1Address.Length > 0 ? "SMTP" : "";
            }
            else if (Recipient is string)
            {
                string text = ((string)Recipient).Trim();
                string name, address;
                Addresses.Split(text, out name, out address);
                member.Name = name;
                member.Address = address;
                member.AddressType = address.Length > 0 ? "SMTP" : "";
            }
            else
            {
                throw new ArgumentException("A member must be a name, an address, a recipient or a contact.", "Recipient");
            }
            Data.Members.Add(member);
        }

        /// <summary>Adds a one-off member with its own address.</summary>
        public void AddMemberEx(string Name, string Address, string AddressType)
        {
            Data.Members.Add(new MemberData { Name = Name ?? "", Address = Address ?? "", AddressType = AddressType ?? "" });
        }
    }

    public class RDOTaskItem : RDOMail
    {
        internal RDOTaskItem(RDOFolder folder, int id, ItemData data) : base(folder, id, data) { }

        public DateTime StartDate { get { return GetDate("StartDate"); } set { Set("StartDate", value); } }
        public DateTime DueDate { get { return GetDate("DueDate"); } set { Set("DueDate", value); } }
        public DateTime DateCompleted { get { return GetDate("DateCompleted"); } set { Set("DateCompleted", value); } }

        public rdoTaskStatus Status
        {
            get { return (rdoTaskStatus)GetInt("Status", (int)rdoTaskStatus.olTaskNotStarted); }
            set { Set("Status", value); }
        }
    }

    public class RDOJournalItem : RDOMail
    {
        internal RDOJournalItem(RDOFolder folder, int id, ItemData data) : base(folder, id, data) { }

        public DateTime Start { get { return GetDate("Start"); } set { Set("Start", value); } }
    }

    public class RDONoteItem : RDOMail
    {
        internal RDONoteItem(RDOFolder folder, int id, ItemData data) : base(folder, id, data) { }
    }
}
