// Stand-in for the Lotus Notes/Domino COM API (not the real product), written from the callers in src/.
// This file reads and writes the stand-in NSF: a plain XML file (format in README.md):
//   <database title="" replicaid="">
//     <view name="($Inbox)" alias="Inbox" folder="true" columns="From;Subject"> <doc noteid="8FA"/> ... </view>
//     <document noteid="8FA" unid="..." created="2024-01-05T09:00:00" encrypted="false">
//       <item name="Subject">text</item>                       one text value
//       <item name="SendTo"><value>a</value><value>b</value></item>   several values
//       <item name="PostedDate" type="datetime">2024-01-05T09:00:00</item>   (type: text, number, datetime, richtext)
//       <item name="Body" type="richtext"><par>text</par><doclink .../><picture format="gif">base64</picture></item>
//       <file name="a.txt">base64 bytes</file>                 an attachment: a "$FILE" item
//     </document>
//   </database>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Domino
{
    internal enum ItemKind { Text, Number, DateTime, RichText, Attachment }

    /// <summary>One item of a note as stored in the file; shared by every document handle (never changed).</summary>
    internal sealed class ItemData
    {
        public string Name;
        public ItemKind Kind;
        public object[] Values;          // string, boxed double or boxed DateTime
        public List<XmlElement> Parts;   // rich text: par, doclink, picture (in order)
        public byte[] FileBytes;         // attachment
        public XmlElement Source;        // written back as it was on Save
    }

    internal sealed class NoteData
    {
        public string NoteId;
        public string Unid;
        public DateTime Created;
        public bool Encrypted;
        public List<ItemData> Items = new List<ItemData>();
        public XmlElement Source;
    }

    internal sealed class ViewData
    {
        public string Name;
        public string[] Aliases;
        public bool IsFolder;
        public string[] Columns;
        public List<string> NoteIds = new List<string>();
    }

    /// <summary>One NSF file loaded in memory; every NotesDatabase opened on the same file shares it.</summary>
    internal sealed class NsfFile
    {
        private static readonly Dictionary<string, NsfFile> s_open = new Dictionary<string, NsfFile>(StringComparer.OrdinalIgnoreCase);

        public readonly string FullPath;
        public string Title;
        public string ReplicaId;
        public readonly List<ViewData> Views = new List<ViewData>();
        private readonly Dictionary<string, NoteData> m_notes = new Dictionary<string, NoteData>(StringComparer.OrdinalIgnoreCase);
        private XmlDocument m_xml;
        private DateTime m_stamp;

        private NsfFile(string fullPath)
        {
            FullPath = fullPath;
        }

        /// <summary>Opens (or reuses) the file; a file changed on disk since it was read is read again.</summary>
        public static NsfFile Open(string fullPath)
        {
            lock (s_open)
            {
                NsfFile file;
                DateTime stamp = File.GetLastWriteTimeUtc(fullPath);
                if (s_open.TryGetValue(fullPath, out file) && file.m_stamp == stamp)
                    return file;
                file = new NsfFile(fullPath);
                file.Load();
                s_open[fullPath] = file;
                return file;
            }
        }

        public NoteData FindNote(string noteId)
        {
            NoteData note;
            return noteId != null && m_notes.TryGetValue(NormalizeNoteId(noteId), out note) ? note : null;
        }

        private static string NormalizeNoteId(string noteId)
        {
            int value;
            string id = noteId.Trim();
            if (id.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                id = id.Substring(2);
            return int.TryParse(id, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value)
                ? value.ToString("X", CultureInfo.InvariantCulture) : id;
        }

        private void Load()
        {
            m_xml = new XmlDocument();
            m_xml.PreserveWhitespace = true;
            m_xml.XmlResolver = null;
            m_xml.Load(FullPath);
            m_stamp = File.GetLastWriteTimeUtc(FullPath);

            XmlElement root = m_xml.DocumentElement;
            if (root == null || root.Name != "database")
                throw new InvalidDataException("Not a stand-in NSF file (no <database> element): " + FullPath);
            Title = root.GetAttribute("title");
            ReplicaId = root.GetAttribute("replicaid");

            foreach (XmlNode node in root.ChildNodes)
            {
                XmlElement el = node as XmlElement;
                if (el == null)
                    continue;
                if (el.Name == "view")
                    Views.Add(ReadView(el));
                else if (el.Name == "document")
                {
                    NoteData note = ReadNote(el);
                    m_notes[NormalizeNoteId(note.NoteId)] = note;
                }
            }
        }

        private static ViewData ReadView(XmlElement el)
        {
            ViewData view = new ViewData();
            view.Name = el.GetAttribute("name");
            view.Aliases = SplitList(el.GetAttribute("alias"), '|');
            view.IsFolder = el.GetAttribute("folder") == "true";
            view.Columns = SplitList(el.GetAttribute("columns"), ';');
            foreach (XmlNode node in el.ChildNodes)
            {
                XmlElement doc = node as XmlElement;
                if (doc != null && doc.Name == "doc")
                    view.NoteIds.Add(doc.GetAttribute("noteid"));
            }
            return view;
        }

        private static string[] SplitList(string text, char separator)
        {
            List<string> parts = new List<string>();
            foreach (string part in text.Split(separator))
                if (part.Trim().Length > 0)
                    parts.Add(part.Trim());
            return parts.ToArray();
        }

        private static NoteData ReadNote(XmlElement el)
        {
            NoteData note = new NoteData();
            note.Source = el;
            note.NoteId = el.GetAttribute("noteid");
            note.Unid = el.GetAttribute("unid");
            note.Created = el.HasAttribute("created") ? ParseDate(el.GetAttribute("created")) : DateTime.MinValue;
            note.Encrypted = el.GetAttribute("encrypted") == "true";
            foreach (XmlNode node in el.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                    continue;
                if (child.Name == "item")
                    note.Items.Add(ReadItem(child));
                else if (child.Name == "file")
                    note.Items.Add(ReadFile(child));
            }
            return note;
        }

        private static ItemData ReadItem(XmlElement el)
        {
            ItemData item = new ItemData();
            item.Source = el;
            item.Name = el.GetAttribute("name");
            string type = el.HasAttribute("type") ? el.GetAttribute("type") : "text";
            switch (type)
            {
                case "text": item.Kind = ItemKind.Text; break;
                case "number": item.Kind = ItemKind.Number; break;
                case "datetime": item.Kind = ItemKind.DateTime; break;
                case "richtext": item.Kind = ItemKind.RichText; break;
                default: throw new InvalidDataException("Unknown item type '" + type + "' of item " + item.Name);
            }

            if (item.Kind == ItemKind.RichText)
            {
                item.Parts = new List<XmlElement>();
                foreach (XmlNode node in el.ChildNodes)
                    if (node is XmlElement)
                        item.Parts.Add((XmlElement)node);
                item.Values = new object[] { RichText.PlainText(item.Parts, true, 0) };
                return item;
            }

            List<string> texts = new List<string>();
            foreach (XmlNode node in el.ChildNodes)
                if (node is XmlElement && node.Name == "value")
                    texts.Add(node.InnerText);
            if (texts.Count == 0)
                texts.Add(el.InnerText);

            item.Values = new object[texts.Count];
            for (int i = 0; i < texts.Count; i++)
            {
                if (item.Kind == ItemKind.Number)
                    item.Values[i] = double.Parse(texts[i], NumberStyles.Float, CultureInfo.InvariantCulture);
                else if (item.Kind == ItemKind.DateTime)
                    item.Values[i] = ParseDate(texts[i]);
                else
                    item.Values[i] = texts[i];
            }
            return item;
        }

        private static ItemData ReadFile(XmlElement el)
        {
            ItemData item = new ItemData();
            item.Source = el;
            item.Name = "$FILE";
            item.Kind = ItemKind.Attachment;
            item.Values = new object[] { el.GetAttribute("name") };
            item.FileBytes = Convert.FromBase64String(el.InnerText.Trim());
            return item;
        }

        internal static DateTime ParseDate(string text)
        {
            return DateTime.Parse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        /// <summary>Stores the items a document handle now holds in place of the note's, and writes the file.</summary>
        public void SaveNote(NoteData note, List<ItemData> items)
        {
            lock (s_open)
            {
                XmlElement fresh = m_xml.CreateElement("document");
                fresh.SetAttribute("noteid", note.NoteId);
                if (note.Unid.Length > 0)
                    fresh.SetAttribute("unid", note.Unid);
                if (note.Source.HasAttribute("created"))
                    fresh.SetAttribute("created", note.Source.GetAttribute("created"));

                // A note stays encrypted only while it holds its seal or its encryption keys.
                bool sealedNote = items.Exists(item => item.Name.Equals("$Seal", StringComparison.OrdinalIgnoreCase)
                    || item.Name.Equals("SecretEncryptionKeys", StringComparison.OrdinalIgnoreCase));
                bool encrypted = note.Encrypted && sealedNote;
                if (encrypted)
                    fresh.SetAttribute("encrypted", "true");

                foreach (ItemData item in items)
                {
                    fresh.AppendChild(m_xml.CreateWhitespace("\n    "));
                    fresh.AppendChild(item.Source.CloneNode(true));
                }
                fresh.AppendChild(m_xml.CreateWhitespace("\n  "));

                note.Source.ParentNode.ReplaceChild(fresh, note.Source);
                note.Source = fresh;
                note.Encrypted = encrypted;
                note.Items = new List<ItemData>(items);

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = new UTF8Encoding(false);
                using (XmlWriter writer = XmlWriter.Create(FullPath, settings))
                    m_xml.Save(writer);
                m_stamp = File.GetLastWriteTimeUtc(FullPath);
            }
        }
    }

    /// <summary>Rich text parts to plain text.</summary>
    internal static class RichText
    {
        public static string PlainText(List<XmlElement> parts, bool stripTabs, int lineLength)
        {
            List<string> lines = new List<string>();
            foreach (XmlElement part in parts)
            {
                if (part.Name != "par")
                    continue;
                string line = stripTabs ? part.InnerText.Replace("\t", "") : part.InnerText;
                while (lineLength > 0 && line.Length > lineLength)
                {
                    lines.Add(line.Substring(0, lineLength));
                    line = line.Substring(lineLength);
                }
                lines.Add(line);
            }
            return string.Join("\r\n", lines.ToArray());
        }
    }
}
