// Stand-in for the Redemption library (a COM library over Outlook's MAPI); this is NOT the real product.
// Written from its callers in src/. This file: the plain data of a message (its properties, named fields,
// recipients, attachments, distribution-list members, recurrence pattern) and how it is written to and
// read from the XML store file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Redemption
{
    /// <summary>Typed values, as they are kept in memory and in the store file.</summary>
    internal static class Values
    {
        /// <summary>What Outlook answers for a date that was never set.</summary>
        internal static readonly DateTime NoDate = new DateTime(4501, 1, 1);

        private const string DateFormat = "yyyy-MM-dd'T'HH:mm:ss.FFFFFFF";

        internal static object Normalize(object value)
        {
            if (value == null || value is DBNull) return null;
            if (value is Enum) return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            if (value is short || value is byte || value is sbyte || value is ushort) return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            if (value is uint) return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            if (value is float || value is decimal) return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            if (value is string || value is int || value is long || value is bool || value is double || value is DateTime || value is byte[]) return value;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal static string TypeName(object value)
        {
            if (value is string) return "string";
            if (value is int) return "int";
            if (value is long) return "long";
            if (value is bool) return "bool";
            if (value is double) return "double";
            if (value is DateTime) return "date";
            if (value is byte[]) return "binary";
            return "string";
        }

        internal static string ToText(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (value is bool) return (bool)value ? "true" : "false";
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is byte[]) return Convert.ToBase64String((byte[])value);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal static object FromText(string type, string text)
        {
            switch (type)
            {
                case "int": return int.Parse(text, CultureInfo.InvariantCulture);
                case "long": return long.Parse(text, CultureInfo.InvariantCulture);
                case "bool": return text == "true";
                case "double": return double.Parse(text, CultureInfo.InvariantCulture);
                case "date": return DateTime.ParseExact(text, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None);
                case "binary": return Convert.FromBase64String(text);
                default: return text;
            }
        }

        /// <summary>Writes a value as the text of an element; text that XML cannot hold goes as base64 of its UTF-8.
        /// (Line breaks stay exact: the store file writes \r as a character reference.)</summary>
        internal static void WriteValue(XElement element, object value)
        {
            string text = ToText(value);
            element.SetAttributeValue("type", TypeName(value));
            if (IsXmlSafe(text))
            {
                element.Value = text;
            }
            else
            {
                element.SetAttributeValue("encoding", "base64");
                element.Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
            }
        }

        internal static object ReadValue(XElement element)
        {
            string text = element.Value;
            if ((string)element.Attribute("encoding") == "base64")
                text = Encoding.UTF8.GetString(Convert.FromBase64String(text));
            return FromText((string)element.Attribute("type") ?? "string", text);
        }

        /// <summary>An attribute value, or base64 when XML cannot hold it.</summary>
        internal static void SetText(XElement element, string name, string text)
        {
            if (text == null) return;
            if (IsXmlSafe(text)) element.SetAttributeValue(name, text);
            else element.SetAttributeValue(name + "Base64", Convert.ToBase64String(Encoding.UTF8.GetBytes(text)));
        }

        internal static string GetText(XElement element, string name)
        {
            XAttribute plain = element.Attribute(name);
            if (plain != null) return plain.Value;
            XAttribute encoded = element.Attribute(name + "Base64");
            return encoded == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(encoded.Value));
        }

        internal static bool IsXmlSafe(string text)
        {
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1])) { i++; continue; }
                if (!XmlConvert.IsXmlChar(c)) return false;
            }
            return true;
        }

        /// <summary>Whether a field key is a property tag ("0x" and eight hex digits, as FieldKey makes them).</summary>
        internal static bool IsTagKey(string key)
        {
            if (key.Length != 10 || !key.StartsWith("0x", StringComparison.Ordinal)) return false;
            for (int i = 2; i < 10; i++)
                if (!Uri.IsHexDigit(key[i])) return false;
            return true;
        }

        /// <summary>A MAPI property tag (an int, or a "http://schemas.microsoft.com/mapi/proptag/0x..." name) as "0xXXXXXXXX";
        /// any other name stays a named property.</summary>
        internal static string FieldKey(object tag, out bool isTag)
        {
            isTag = true;
            if (tag is int || tag is long || tag is uint || tag is short)
                return "0x" + Convert.ToUInt32(Convert.ToInt64(tag, CultureInfo.InvariantCulture) & 0xFFFFFFFF).ToString("X8", CultureInfo.InvariantCulture);
            string name = Convert.ToString(tag, CultureInfo.InvariantCulture) ?? "";
            const string prefix = "http://schemas.microsoft.com/mapi/proptag/0x";
            uint parsed;
            if (name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                && uint.TryParse(name.Substring(prefix.Length), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out parsed))
                return "0x" + parsed.ToString("X8", CultureInfo.InvariantCulture);
            isTag = false;
            return name;
        }
    }

    /// <summary>Named values: the typed properties of an object (by their API name) or its MAPI fields (by tag or name).</summary>
    internal sealed class ValueBag
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>(StringComparer.Ordinal);
        private readonly List<string> m_order = new List<string>();

        internal object Get(string key)
        {
            object value;
            return m_values.TryGetValue(key, out value) ? value : null;
        }

        internal void Set(string key, object value)
        {
            value = Values.Normalize(value);
            if (value == null)
            {
                if (m_values.Remove(key)) m_order.Remove(key);
                return;
            }
            if (!m_values.ContainsKey(key)) m_order.Add(key);
            m_values[key] = value;
        }

        internal bool Has(string key) { return m_values.ContainsKey(key); }

        internal IEnumerable<KeyValuePair<string, object>> Entries
        {
            get { foreach (string key in m_order) yield return new KeyValuePair<string, object>(key, m_values[key]); }
        }

        internal ValueBag Clone()
        {
            ValueBag copy = new ValueBag();
            foreach (KeyValuePair<string, object> entry in Entries) copy.Set(entry.Key, entry.Value);
            return copy;
        }

        /// <summary>&lt;prop name="..."&gt; children for typed properties.</summary>
        internal void WriteProps(XElement parent)
        {
            foreach (KeyValuePair<string, object> entry in Entries)
            {
                XElement prop = new XElement("prop", new XAttribute("name", entry.Key));
                Values.WriteValue(prop, entry.Value);
                parent.Add(prop);
            }
        }

        /// <summary>&lt;field tag="0x..."&gt; or &lt;field name="..."&gt; children for MAPI fields.</summary>
        internal void WriteFields(XElement parent)
        {
            foreach (KeyValuePair<string, object> entry in Entries)
            {
                XElement field = new XElement("field");
                if (Values.IsTagKey(entry.Key)) field.SetAttributeValue("tag", entry.Key);
                else Values.SetText(field, "name", entry.Key);
                Values.WriteValue(field, entry.Value);
                parent.Add(field);
            }
        }

        internal static ValueBag ReadProps(XElement parent)
        {
            ValueBag bag = new ValueBag();
            foreach (XElement prop in parent.Elements("prop")) bag.Set((string)prop.Attribute("name"), Values.ReadValue(prop));
            return bag;
        }

        internal static ValueBag ReadFields(XElement parent)
        {
            ValueBag bag = new ValueBag();
            foreach (XElement field in parent.Elements("field"))
                bag.Set((string)field.Attribute("tag") ?? Values.GetText(field, "name"), Values.ReadValue(field));
            return bag;
        }
    }

    internal sealed class RecipientData
    {
        internal string Name = "";
        internal string Address = "";
        internal string AddressType = "";
        internal int Type = 1; // olTo
        internal bool Resolved;
        internal ValueBag Fields = new ValueBag();

        internal RecipientData Clone()
        {
            RecipientData copy = (RecipientData)MemberwiseClone();
            copy.Fields = Fields.Clone();
            return copy;
        }
    }

    internal sealed class AttachmentData
    {
        internal string FileName = "";
        internal string DisplayName = "";
        internal int Type = 1; // olByValue
        internal int Position;
        internal string SourcePath;
        internal byte[] Data = new byte[0];
        internal ValueBag Fields = new ValueBag();

        internal AttachmentData Clone()
        {
            AttachmentData copy = (AttachmentData)MemberwiseClone();
            copy.Fields = Fields.Clone();
            return copy; // the bytes are never changed in place: they may be shared
        }
    }

    internal sealed class MemberData
    {
        internal string Name = "";
        internal string Address = "";
        internal string AddressType = "";
    }

    /// <summary>Everything a message holds.</summary>
    internal sealed class ItemData
    {
        internal string MessageClass = "IPM.Note";
        internal ValueBag Props = new ValueBag();
        internal ValueBag Fields = new ValueBag();
        internal List<RecipientData> Recipients = new List<RecipientData>();
        internal List<AttachmentData> Attachments = new List<AttachmentData>();
        internal List<MemberData> Members = new List<MemberData>();
        internal ValueBag Recurrence; // null: not recurring

        internal ItemData Clone()
        {
            ItemData copy = new ItemData();
            copy.MessageClass = MessageClass;
            copy.Props = Props.Clone();
            copy.Fields = Fields.Clone();
            foreach (RecipientData r in Recipients) copy.Recipients.Add(r.Clone());
            foreach (AttachmentData a in Attachments) copy.Attachments.Add(a.Clone());
            foreach (MemberData m in Members) copy.Members.Add(new MemberData { Name = m.Name, Address = m.Address, AddressType = m.AddressType });
            copy.Recurrence = Recurrence == null ? null : Recurrence.Clone();
            return copy;
        }

        /// <summary>
        /// Items in this stub are kept as XML elements in its own store file, not as MAPI messages
        /// in a PST or profile store as in Redemption. Each property, field, recipient,
        /// distribution-list member, recurrence pattern and attachment becomes a child element;
        /// FromXml reads them back.
        /// </summary>
        internal XElement ToXml(int id, int folderId)
        {
            XElement item = new XElement("item",
                new XAttribute("id", id),
                new XAttribute("folder", folderId),
                new XAttribute("messageClass", MessageClass));
            Props.WriteProps(item);
            Fields.WriteFields(item);
            for (int i = 0; i < Recipients.Count; i++)
            {
                RecipientData r = Recipients[i];
                XElement recipient = new XElement("recipient", new XAttribute("index", i + 1), new XAttribute("type", r.Type));
                Values.SetText(recipient, "name", r.Name);
                Values.SetText(recipient, "address", r.Address);
                Values.SetText(recipient, "addressType", r.AddressType);
                recipient.SetAttributeValue("resolved", r.Resolved ? "true" : "false");
                r.Fields.WriteFields(recipient);
                item.Add(recipient);
            }
            foreach (MemberData m in Members)
            {
                XElement member = new XElement("member");
                Values.SetText(member, "name", m.Name);
                Values.SetText(member, "address", m.Address);
                Values.SetText(member, "addressType", m.AddressType);
                item.Add(member);
            }
            if (Recurrence != null)
            {
                XElement recurrence = new XElement("recurrence");
                Recurrence.WriteProps(recurrence);
                item.Add(recurrence);
            }
            for (int i = 0; i < Attachments.Count; i++)
            {
                AttachmentData a = Attachments[i];
                XElement attachment = new XElement("attachment",
                    new XAttribute("index", i + 1),
                    new XAttribute("type", a.Type),
                    new XAttribute("position", a.Position),
                    new XAttribute("size", a.Data.Length));
                Values.SetText(attachment, "fileName", a.FileName);
                Values.SetText(attachment, "displayName", a.DisplayName);
                Values.SetText(attachment, "source", a.SourcePath);
                a.Fields.WriteFields(attachment);
                attachment.Add(new XElement("data", Convert.ToBase64String(a.Data)));
                item.Add(attachment);
            }
            return item;
        }

        internal static ItemData FromXml(XElement item)
        {
            ItemData data = new ItemData();
            data.MessageClass = (string)item.Attribute("messageClass") ?? "IPM.Note";
            data.Props = ValueBag.ReadProps(item);
            data.Fields = ValueBag.ReadFields(item);
            foreach (XElement recipient in item.Elements("recipient"))
            {
                data.Recipients.Add(new RecipientData
                {
                    Name = Values.GetText(recipient, "name") ?? "",
                    Address = Values.GetText(recipient, "address") ?? "",
                    AddressType = Values.GetText(recipient, "addressType") ?? "",
                    Type = (int?)recipient.Attribute("type") ?? 1,
                    Resolved = (string)recipient.Attribute("resolved") == "true",
                    Fields = ValueBag.ReadFields(recipient),
                });
            }
            foreach (XElement member in item.Elements("member"))
            {
                data.Members.Add(new MemberData
                {
                    Name = Values.GetText(member, "name") ?? "",
                    Address = Values.GetText(member, "address") ?? "",
                    AddressType = Values.GetText(member, "addressType") ?? "",
                });
            }
            XElement recurrence = item.Element("recurrence");
            if (recurrence != null) data.Recurrence = ValueBag.ReadProps(recurrence);
            foreach (XElement attachment in item.Elements("attachment"))
            {
                XElement bytes = attachment.Element("data");
                data.Attachments.Add(new AttachmentData
                {
                    FileName = Values.GetText(attachment, "fileName") ?? "",
                    DisplayName = Values.GetText(attachment, "displayName") ?? "",
                    SourcePath = Values.GetText(attachment, "source"),
                    Type = (int?)attachment.Attribute("type") ?? 1,
                    Position = (int?)attachment.Attribute("position") ?? 0,
                    Fields = ValueBag.ReadFields(attachment),
                    Data = bytes == null ? new byte[0] : Convert.FromBase64String(bytes.Value),
                });
            }
            return data;
        }
    }
}
