// Stand-in for the Redemption library (a COM library over Outlook's MAPI); this is NOT the real product.
// Written from its callers in src/. This file: a message's recipients and attachments (both counted from 1,
// as the callers count) and the Fields[...] property bag.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace Redemption
{
    /// <summary>Splits "Name &lt;address&gt;" or a bare address into its parts.</summary>
    internal static class Addresses
    {
        internal static void Split(string text, out string name, out string address)
        {
            text = (text ?? "").Trim();
            name = text;
            address = "";
            MimeKit.MailboxAddress mailbox;
            if (text.IndexOf('@') > 0 && MimeKit.MailboxAddress.TryParse(text, out mailbox) && !string.IsNullOrEmpty(mailbox.Address))
            {
                address = mailbox.Address;
                name = string.IsNullOrEmpty(mailbox.Name) ? mailbox.Address : mailbox.Name;
            }
        }
    }

    /// <summary>MAPI fields by tag or name, as in x.Fields[0x5FFD0003] = 3.</summary>
    public class PropBag
    {
        private readonly ValueBag m_fields;

        internal PropBag(ValueBag fields) { m_fields = fields; }

        public object this[object PropTag]
        {
            get { bool isTag; return m_fields.Get(Values.FieldKey(PropTag, out isTag)); }
            set { bool isTag; m_fields.Set(Values.FieldKey(PropTag, out isTag), value); }
        }
    }

    public class RDORecipients
    {
        private readonly ItemData m_item;

        internal RDORecipients(ItemData item) { m_item = item; }

        /// <summary>The recipient at a position counted from 1.</summary>
        public RDORecipient this[int Index]
        {
            get
            {
                if (Index < 1 || Index > m_item.Recipients.Count)
                    throw new COMException("No recipient " + Index + ".", StoreFile.MAPI_E_NOT_FOUND);
                return new RDORecipient(m_item, m_item.Recipients[Index - 1]);
            }
        }

        /// <summary>Adds a To recipient by name or address (resolved by ResolveAll).</summary>
        public RDORecipient Add(object Name)
        {
            RecipientData data = new RecipientData { Name = Convert.ToString(Name, CultureInfo.InvariantCulture) ?? "", Type = 1 };
            m_item.Recipients.Add(data);
            return new RDORecipient(m_item, data);
        }

        /// <summary>Adds a recipient with its own address: Type 0 originator, 1 To, 2 CC, 3 BCC.</summary>
        public RDORecipient AddEx(string Name, string Address, string AddressType, object Type = null)
        {
            RecipientData data = new RecipientData
            {
                Name = Name ?? "",
                Address = Address ?? "",
                AddressType = AddressType ?? "",
                Type = Type == null ? 1 : Convert.ToInt32(Values.Normalize(Type), CultureInfo.InvariantCulture),
                Resolved = !string.IsNullOrEmpty(Address),
            };
            m_item.Recipients.Add(data);
            return new RDORecipient(m_item, data);
        }

        /// <summary>Resolves every recipient whose name is an e-mail address ("Name &lt;a@b&gt;" or "a@b");
        /// answers whether all of them are resolved.</summary>
        public bool ResolveAll(object ShowDialog = null, object ParentWndHandle = null)
        {
            bool all = true;
            foreach (RecipientData recipient in m_item.Recipients)
            {
                if (!recipient.Resolved)
                {
                    if (recipient.Address.Length == 0)
                    {
                        string name, address;
                        Addresses.Split(recipient.Name, out name, out address);
                        if (address.Length > 0)
                        {
                            recipient.Name = name;
                            recipient.Address = address;
                            recipient.AddressType = "SMTP";
                        }
                    }
                    recipient.Resolved = recipient.Address.Length > 0;
                }
                all &= recipient.Resolved;
            }
            return all;
        }
    }

    public class RDORecipient
    {
        private readonly ItemData m_item;
        internal readonly RecipientData Data;

        internal RDORecipient(ItemData item, RecipientData data)
        {
            m_item = item;
            Data = data;
        }

        /// <summary>Its position among the message's recipients, counted from 1.</summary>
        public int Index
        {
            get { return m_item.Recipients.IndexOf(Data) + 1; }
        }

        public PropBag Fields
        {
            get { return new PropBag(Data.Fields); }
        }

        public void set_Fields(object PropTag, object Value)
        {
            bool isTag;
            Data.Fields.Set(Values.FieldKey(PropTag, out isTag), Value);
        }
    }

    public class RDOAttachments : IRDOAttachments
    {
        private readonly ItemData m_item;

        internal RDOAttachments(ItemData item) { m_item = item; }

        public int Count
        {
            get { return m_item.Attachments.Count; }
        }

        /// <summary>The attachment at a position counted from 1.</summary>
        public RDOAttachment this[object Index]
        {
            get
            {
                int index = Convert.ToInt32(Index, CultureInfo.InvariantCulture);
                if (index < 1 || index > m_item.Attachments.Count)
                    throw new COMException("No attachment " + Index + ".", StoreFile.MAPI_E_NOT_FOUND);
                return new RDOAttachment(m_item.Attachments[index - 1]);
            }
        }

        /// <summary>Attaches a file (its bytes are read now) or a copy of another attachment.
        /// Type 1 is olByValue; Position is where it shows in the body; DisplayName defaults to the file name.</summary>
        public RDOAttachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            AttachmentData data;
            RDOAttachment other = Source as RDOAttachment;
            if (other != null)
            {
                data = other.Data.Clone();
            }
            else if (Source is string)
            {
                string path = (string)Source;
                data = new AttachmentData
                {
                    FileName = Path.GetFileName(path),
                    SourcePath = path,
                    Data = File.ReadAllBytes(path),
                };
            }
            else
            {
                throw new ArgumentException("An attachment's source must be a file path or an attachment.", "Source");
            }
            Type = Values.Normalize(Type);
            if (Type != null) data.Type = Convert.ToInt32(Type, CultureInfo.InvariantCulture);
            Position = Values.Normalize(Position);
            if (Position != null) data.Position = Convert.ToInt32(Position, CultureInfo.InvariantCulture);
            string display = DisplayName == null ? "" : Convert.ToString(DisplayName, CultureInfo.InvariantCulture);
            data.DisplayName = string.IsNullOrEmpty(display) ? (string.IsNullOrEmpty(data.DisplayName) ? data.FileName : data.DisplayName) : display;
            m_item.Attachments.Add(data);
            return new RDOAttachment(data);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (AttachmentData data in m_item.Attachments.ToArray()) yield return new RDOAttachment(data);
        }
    }

    public class RDOAttachment
    {
        internal readonly AttachmentData Data;

        internal RDOAttachment(AttachmentData data) { Data = data; }

        public string FileName
        {
            get { return Data.FileName; }
        }

        public void set_Fields(object PropTag, object Value)
        {
            bool isTag;
            Data.Fields.Set(Values.FieldKey(PropTag, out isTag), Value);
        }
    }
}
