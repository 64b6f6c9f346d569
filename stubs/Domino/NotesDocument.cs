// Stand-in for the Lotus Notes/Domino COM API (not the real product), written from the callers in src/.
// A document, its items, its rich text (text, doc links, pictures) and its attachments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace Domino
{
    public class NotesDocument
    {
        internal readonly NsfFile File;
        internal readonly NoteData Note;
        private readonly ViewData m_view;
        private readonly int m_viewIndex;
        private readonly List<ItemData> m_items;   // this handle's own copy: RemoveItem changes it, Save stores it

        internal NotesDocument(NsfFile file, NoteData note, ViewData view, int viewIndex)
        {
            File = file;
            Note = note;
            m_view = view;
            m_viewIndex = viewIndex;
            m_items = new List<ItemData>(note.Items);
        }

        internal List<ItemData> ItemList
        {
            get { return m_items; }
        }

        internal int IndexIn(ViewData view)
        {
            return view == m_view ? m_viewIndex : -1;
        }

        private ItemData Find(string name)
        {
            foreach (ItemData item in m_items)
                if (item.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return item;
            return null;
        }

        private object[] ValuesOf(string name)
        {
            ItemData item = Find(name);
            return item == null ? new object[] { "" } : (object[])item.Values.Clone();
        }

        internal static NotesItem Wrap(NotesDocument doc, ItemData item)
        {
            return item.Kind == ItemKind.RichText ? new NotesRichTextItem(doc, item) : new NotesItem(doc, item);
        }

        /// <summary>The values of the first item of that name (any case): strings, boxed doubles or DateTimes;
        /// { "" } when the document has no such item. Typed object[] (not object as in the COM library) because one
        /// caller indexes the result without a cast, as the COM library's embedded (dynamic) interop types allow.</summary>
        public object[] GetItemValue(string ItemName)
        {
            return ValuesOf(ItemName);
        }

        public NotesItem GetFirstItem(string Name)
        {
            ItemData item = Find(Name);
            return item == null ? null : Wrap(this, item);
        }

        public bool HasItem(string Name)
        {
            return Find(Name) != null;
        }

        /// <summary>Removes every item of that name from this document; Save stores the change.</summary>
        public void RemoveItem(string Name)
        {
            m_items.RemoveAll(item => item.Name.Equals(Name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Writes the document as it now is into the NSF file.</summary>
        public bool Save(bool Force, bool CreateResponse, bool MarkRead = false)
        {
            // This stub ignores Force, CreateResponse and MarkRead and always returns true; in
            // Notes, Save returns false when Force is false and the document was changed elsewhere
            // in the meantime.
            File.SaveNote(Note, m_items);
            return true;
        }

        /// <summary>The attachment of that file name; null when there is none.</summary>
        public NotesEmbeddedObject GetAttachment(string FileName)
        {
            foreach (ItemData item in m_items)
                if (item.Kind == ItemKind.Attachment && item.Values[0].ToString().Equals(FileName, StringComparison.OrdinalIgnoreCase))
                    return new NotesEmbeddedObject(item);
            return null;
        }

        /// <summary>Every item, as NotesItem objects (an attachment is an item named "$FILE").</summary>
        public object Items
        {
            get
            {
                object[] items = new object[m_items.Count];
                for (int i = 0; i < items.Length; i++)
                    items[i] = Wrap(this, m_items[i]);
                return items;
            }
        }

        /// <summary>The values of the view's columns when the document was reached through a view.</summary>
        public object ColumnValues
        {
            get
            {
                if (m_view == null)
                    return new object[0];
                object[] values = new object[m_view.Columns.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    object[] itemValues = ValuesOf(m_view.Columns[i]);
                    values[i] = itemValues.Length == 1 ? itemValues[0] : itemValues;
                }
                return values;
            }
        }

        public object Authors
        {
            get { return ValuesOf("$UpdatedBy"); }
        }

        public object EncryptionKeys
        {
            get { return ValuesOf("SecretEncryptionKeys"); }
        }

        public object Created
        {
            get { return Note.Created; }
        }

        public string NoteID
        {
            get { return Note.NoteId; }
        }

        public string UniversalID
        {
            get { return Note.Unid; }
        }

        public bool IsEncrypted
        {
            get { return Note.Encrypted; }
        }

        public bool HasEmbedded
        {
            get { return m_items.Exists(item => item.Kind == ItemKind.Attachment); }
        }

        public bool IsResponse
        {
            get { return HasItem("$REF"); }
        }

        public bool IsSigned
        {
            get { return HasItem("$Signature"); }
        }

        public bool SentByAgent
        {
            get { return HasItem("$AssistMail"); }
        }

        /// <summary>The size in bytes of the document's values and attachments.</summary>
        public int Size
        {
            get
            {
                int size = 0;
                foreach (ItemData item in m_items)
                {
                    size += item.Name.Length;
                    if (item.FileBytes != null)
                        size += item.FileBytes.Length;
                    else
                        foreach (object value in item.Values)
                            size += value is string ? ((string)value).Length : 8;
                }
                return size;
            }
        }

        // Documents read from a local file: not from a full-text search, not profiles, not open in a UI,
        // not new, not deleted (deleted notes are not in the file).
        public int FTSearchScore { get { return 0; } }
        public bool IsDeleted { get { return false; } }
        public bool IsNewNote { get { return false; } }
        public bool IsProfile { get { return false; } }
        public bool IsUIDocOpen { get { return false; } }
        public bool IsValid { get { return true; } }
        public bool SaveMessageOnSend { get { return false; } }
        public bool SignOnSend { get { return false; } }
        public string Key { get { return ""; } }
        public string NameOfProfile { get { return ""; } }
        public string HttpURL { get { return ""; } }
        public string Signer { get { return ""; } }
        public string Verifier { get { return ""; } }

        public string NotesURL
        {
            get { return "notes:///" + File.ReplicaId + "/0/" + Note.Unid + "?OpenDocument"; }
        }
    }

    public class NotesItem
    {
        internal readonly NotesDocument Doc;
        internal readonly ItemData Data;

        internal NotesItem(NotesDocument doc, ItemData data)
        {
            Doc = doc;
            Data = data;
        }

        /// <summary>The name as stored ("$FILE" for an attachment).</summary>
        public string Name
        {
            get { return Data.Name; }
        }

        public object Values
        {
            get { return Data.Values.Clone(); }
        }

        /// <summary>The values as text, several values separated by ";".</summary>
        public string Text
        {
            get
            {
                string[] texts = new string[Data.Values.Length];
                for (int i = 0; i < texts.Length; i++)
                    texts[i] = Convert.ToString(Data.Values[i], CultureInfo.CurrentCulture);
                return string.Join(";", texts);
            }
        }

        public IT_TYPE type
        {
            get
            {
                switch (Data.Kind)
                {
                    case ItemKind.Number: return IT_TYPE.NUMBERS;
                    case ItemKind.DateTime: return IT_TYPE.DATETIMES;
                    case ItemKind.RichText: return IT_TYPE.RICHTEXT;
                    case ItemKind.Attachment: return IT_TYPE.ATTACHMENT;
                    default: return IT_TYPE.TEXT;
                }
            }
        }
    }

    public class NotesRichTextItem : NotesItem
    {
        internal NotesRichTextItem(NotesDocument doc, ItemData data) : base(doc, data)
        {
        }

        /// <summary>The text paragraphs, one a line; tabs removed when TabStrip; lines cut at LineLength (0: never).</summary>
        public string GetFormattedText(bool TabStrip, int LineLength)
        {
            return RichText.PlainText(Data.Parts, TabStrip, LineLength);
        }

        public NotesRichTextNavigator CreateNavigator()
        {
            return new NotesRichTextNavigator(Data);
        }
    }

    /// <summary>Walks the doc links of a rich text item (the only element kind the program looks for).</summary>
    public class NotesRichTextNavigator
    {
        private readonly List<XmlElement> m_links = new List<XmlElement>();
        private int m_position = -1;

        internal NotesRichTextNavigator(ItemData data)
        {
            foreach (XmlElement part in data.Parts)
                if (part.Name == "doclink")
                    m_links.Add(part);
        }

        public bool FindFirstElement(RT_ELEM Type)
        {
            // This stub ignores Type and always walks the doc links; Notes looks for elements of
            // the type given.
            m_position = m_links.Count > 0 ? 0 : -1;
            return m_position == 0;
        }

        public object GetFirstElement(RT_ELEM Type)
        {
            m_position = 0;
            return Current();
        }

        /// <summary>Moves Occurrences doc links on; null past the last.</summary>
        public object GetNextElement(RT_ELEM Type, int Occurrences = 1)
        {
            m_position += Occurrences;
            return Current();
        }

        private object Current()
        {
            return m_position >= 0 && m_position < m_links.Count ? new NotesRichTextDoclink(m_links[m_position]) : null;
        }
    }

    public class NotesRichTextDoclink
    {
        private readonly XmlElement m_link;

        internal NotesRichTextDoclink(XmlElement link)
        {
            m_link = link;
        }

        public string ServerHint { get { return m_link.GetAttribute("server"); } }
        public string DBReplicaID { get { return m_link.GetAttribute("database"); } }
        public string ViewUNID { get { return m_link.GetAttribute("view"); } }
        public string DocUNID { get { return m_link.GetAttribute("document"); } }
        public string DisplayComment { get { return m_link.GetAttribute("comment"); } }
        public string HotSpotText { get { return m_link.InnerText; } }
    }

    public class NotesEmbeddedObject
    {
        private readonly ItemData m_file;

        internal NotesEmbeddedObject(ItemData file)
        {
            m_file = file;
        }

        public string Name
        {
            get { return m_file.Values[0].ToString(); }
        }

        /// <summary>Writes the attachment's bytes to that path.</summary>
        public void ExtractFile(string Path)
        {
            try
            {
                System.IO.File.WriteAllBytes(Path, m_file.FileBytes);
            }
            catch (IOException ex)
            {
                throw new COMException("Notes error: Cannot write or create file " + Path + " (" + ex.Message + ")");
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new COMException("Notes error: Cannot write or create file " + Path + " (" + ex.Message + ")");
            }
        }
    }
}
