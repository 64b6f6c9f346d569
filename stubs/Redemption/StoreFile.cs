// Stand-in for the Redemption library (a COM library over Outlook's MAPI); this is NOT the real product.
// Written from its callers in src/. This file: one message store (a PST file, or an Exchange mailbox of the
// Exchange stand-in) kept as one plain XML file, written through as folders are made and items are saved.
//
// The file:
//   <?xml version="1.0" encoding="utf-8"?>
//   <store kind="pst|exchange" name="display name" format="1|2|3" created="...">
//     <folder id="1" parent="0" name="Top of Personal Folders" containerClass="IPF.Note" defaultItemType="0" />
//     <folder id="2" parent="1" name="Inbox" containerClass="IPF.Note" defaultItemType="0" />
//     <defaultFolder kind="6" folder="2" />
//     <item id="1" folder="2" messageClass="IPM.Note">
//       <prop name="Subject" type="string">...</prop> ...            (each property the code set)
//       <field tag="0x007D001F" type="string">...</field> ...         (Fields[...] / set_Fields)
//       <recipient index="1" type="1" name="..." address="..." addressType="SMTP" resolved="true" />
//       <member name="..." address="..." addressType="SMTP" />        (distribution-list members)
//       <recurrence><prop name="RecurrenceType" type="int">1</prop> ...</recurrence>
//       <attachment index="1" type="1" position="1" size="3" fileName="a.txt" displayName="a.txt"><data>base64</data></attachment>
//     </item>
//   </store>
// Records come in the order they were written; an item saved again replaces its record.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Redemption
{
    /// <summary>
    /// Keeps a store's folders, default-folder links and items in memory, guarded by the Sync lock,
    /// and persists every change by writing one XML record at m_tailOffset (the start of the
    /// closing tag) and then writing the closing tag again after it. When a resaved item's record
    /// is the last in the file, its new record overwrites it in place; otherwise Rewrite writes
    /// every record anew and refreshes each item's Offset and Length. Open hands back the instance
    /// already held for a full path only while the file's length still equals m_tailOffset plus the
    /// closing tag. If the length differs, or no instance is held, Open loads the file again, or
    /// creates it when it is missing or empty. Load replays the records in file order, so an item
    /// record drops any earlier record with the same id, and the next ids go one past the highest
    /// seen. A file that does not end with the closing tag is rewritten into the form that Append
    /// expects.
    /// </summary>
    internal sealed class FolderData
    {
        internal int Id;
        internal int ParentId;
        internal string Name = "";
        internal string ContainerClass = "IPF.Note";
        internal int DefaultItemType;

        internal XElement ToXml()
        {
            XElement folder = new XElement("folder", new XAttribute("id", Id), new XAttribute("parent", ParentId));
            Values.SetText(folder, "name", Name);
            folder.SetAttributeValue("containerClass", ContainerClass);
            folder.SetAttributeValue("defaultItemType", DefaultItemType);
            return folder;
        }
    }

    internal sealed class StoredItem
    {
        internal int Id;
        internal int FolderId;
        internal ItemData Data;
        internal long Offset = -1; // where its record starts in the file; -1 when not known
        internal long Length;
    }

    internal sealed class StoreFile
    {
        internal const string KindPst = "pst";
        internal const string KindExchange = "exchange";
        private const string ClosingTag = "</store>\n";

        internal static readonly int MAPI_E_NOT_FOUND = unchecked((int)0x8004010F);
        internal static readonly int MAPI_E_COLLISION = unchecked((int)0x80040604);
        internal static readonly int MAPI_E_CORRUPT_STORE = unchecked((int)0x80040600);

        // Stores open in this process, by full path: sessions that open the same file share it (while anything holds it).
        private static readonly Dictionary<string, WeakReference<StoreFile>> s_open = new Dictionary<string, WeakReference<StoreFile>>(StringComparer.Ordinal);
        private static readonly UTF8Encoding s_utf8 = new UTF8Encoding(false);

        internal readonly object Sync = new object();
        internal readonly string FilePath;
        internal string Kind = KindPst;
        internal string Name = "";
        internal int Format = 1;

        private readonly List<FolderData> m_folders = new List<FolderData>();
        private readonly List<StoredItem> m_items = new List<StoredItem>();
        private readonly Dictionary<int, int> m_defaultFolders = new Dictionary<int, int>();
        private int m_nextFolderId = 1;
        private int m_nextItemId = 1;
        private long m_tailOffset; // where the closing tag starts
        private string m_created;

        private StoreFile(string path) { FilePath = path; }

        /// <summary>Opens the store at <paramref name="path"/>, reading an existing file back, or creates it.</summary>
        internal static StoreFile Open(string path, string kind, string displayName, int format, string rootName)
        {
            string fullPath = Path.GetFullPath(path);
            lock (s_open)
            {
                WeakReference<StoreFile> known;
                StoreFile store;
                if (s_open.TryGetValue(fullPath, out known) && known.TryGetTarget(out store) && store.IsCurrentOnDisk()) return store;
                store = new StoreFile(fullPath);
                if (File.Exists(fullPath) && new FileInfo(fullPath).Length > 0) store.Load();
                else store.Create(kind, displayName, format, rootName);
                s_open[fullPath] = new WeakReference<StoreFile>(store);
                return store;
            }
        }

        private bool IsCurrentOnDisk()
        {
            lock (Sync)
            {
                return File.Exists(FilePath) && new FileInfo(FilePath).Length == m_tailOffset + ClosingTag.Length;
            }
        }

        // ------------------------------------------------------------------ folders

        internal FolderData Root { get { lock (Sync) { return m_folders[0]; } } }

        internal FolderData GetFolder(int id)
        {
            lock (Sync) { return m_folders.FirstOrDefault(f => f.Id == id); }
        }

        internal List<FolderData> ChildFolders(int parentId)
        {
            lock (Sync) { return m_folders.Where(f => f.ParentId == parentId && f.Id != parentId).ToList(); }
        }

        internal FolderData AddFolder(int parentId, string name, string containerClass, int defaultItemType)
        {
            lock (Sync)
            {
                if (m_folders.Any(f => f.ParentId == parentId && string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)))
                    throw new COMException("A folder named \"" + name + "\" already exists in this folder.", MAPI_E_COLLISION);
                FolderData folder = new FolderData
                {
                    Id = m_nextFolderId++,
                    ParentId = parentId,
                    Name = name,
                    ContainerClass = containerClass,
                    DefaultItemType = defaultItemType,
                };
                m_folders.Add(folder);
                Append(folder.ToXml());
                return folder;
            }
        }

        internal FolderData GetDefaultFolder(int kind)
        {
            lock (Sync)
            {
                int id;
                return m_defaultFolders.TryGetValue(kind, out id) ? GetFolder(id) : null;
            }
        }

        internal void SetDefaultFolder(int kind, FolderData folder)
        {
            lock (Sync)
            {
                m_defaultFolders[kind] = folder.Id;
                Append(new XElement("defaultFolder", new XAttribute("kind", kind), new XAttribute("folder", folder.Id)));
            }
        }

        /// <summary>The path Redemption gives a folder: \\Store name\Parent\Folder ("/" in a name as %2F).</summary>
        internal string FolderPath(FolderData folder)
        {
            lock (Sync)
            {
                List<string> names = new List<string>();
                FolderData current = folder;
                while (current != null && current.Id != m_folders[0].Id)
                {
                    names.Insert(0, current.Name.Replace("/", "%2F"));
                    current = GetFolder(current.ParentId);
                }
                return "\\\\" + Name + (names.Count == 0 ? "" : "\\" + string.Join("\\", names));
            }
        }

        // ------------------------------------------------------------------ items

        internal int CountItems(int folderId)
        {
            lock (Sync) { return m_items.Count(i => i.FolderId == folderId); }
        }

        internal List<StoredItem> ItemsIn(int folderId)
        {
            lock (Sync) { return m_items.Where(i => i.FolderId == folderId).ToList(); }
        }

        /// <summary>Saves an item (a new one when <paramref name="id"/> is 0) and writes it to the file; answers its id.</summary>
        internal int SaveItem(int id, int folderId, ItemData data)
        {
            lock (Sync)
            {
                StoredItem stored = id == 0 ? null : m_items.FirstOrDefault(i => i.Id == id);
                if (stored == null)
                {
                    stored = new StoredItem { Id = id == 0 ? m_nextItemId++ : id, FolderId = folderId };
                    if (stored.Id >= m_nextItemId) m_nextItemId = stored.Id + 1;
                    m_items.Add(stored);
                    stored.Data = data;
                    Append(stored.Data.ToXml(stored.Id, folderId), stored);
                    return stored.Id;
                }
                stored.Data = data;
                if (stored.Offset >= 0 && stored.Offset + stored.Length == m_tailOffset)
                {
                    // The item's record is the last one: put the new record in its place.
                    m_tailOffset = stored.Offset;
                    Append(stored.Data.ToXml(stored.Id, stored.FolderId), stored);
                }
                else
                {
                    Rewrite();
                }
                return stored.Id;
            }
        }

        /// <summary>Writes the whole file anew from what the store holds.</summary>
        internal void Rewrite()
        {
            lock (Sync)
            {
                using (FileStream stream = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    byte[] header = s_utf8.GetBytes(Header());
                    stream.Write(header, 0, header.Length);
                    long offset = header.Length;
                    List<KeyValuePair<XElement, StoredItem>> records = new List<KeyValuePair<XElement, StoredItem>>();
                    foreach (FolderData folder in m_folders) records.Add(new KeyValuePair<XElement, StoredItem>(folder.ToXml(), null));
                    foreach (KeyValuePair<int, int> pair in m_defaultFolders)
                        records.Add(new KeyValuePair<XElement, StoredItem>(new XElement("defaultFolder", new XAttribute("kind", pair.Key), new XAttribute("folder", pair.Value)), null));
                    foreach (StoredItem item in m_items) records.Add(new KeyValuePair<XElement, StoredItem>(item.Data.ToXml(item.Id, item.FolderId), item));
                    foreach (KeyValuePair<XElement, StoredItem> record in records)
                    {
                        byte[] bytes = RecordBytes(record.Key);
                        stream.Write(bytes, 0, bytes.Length);
                        if (record.Value != null) { record.Value.Offset = offset; record.Value.Length = bytes.Length; }
                        offset += bytes.Length;
                    }
                    m_tailOffset = offset;
                    byte[] closing = s_utf8.GetBytes(ClosingTag);
                    stream.Write(closing, 0, closing.Length);
                }
            }
        }

        // ------------------------------------------------------------------ the file

        private void Create(string kind, string displayName, int format, string rootName)
        {
            Kind = kind;
            Name = displayName;
            Format = format;
            m_created = DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
            string directory = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
            m_folders.Add(new FolderData { Id = m_nextFolderId++, ParentId = 0, Name = rootName, ContainerClass = "IPF.Note", DefaultItemType = 0 });
            Rewrite();
        }

        private string Header()
        {
            XElement store = new XElement("store", new XAttribute("kind", Kind));
            Values.SetText(store, "name", Name);
            store.SetAttributeValue("format", Format);
            store.SetAttributeValue("created", m_created);
            string open = store.ToString(SaveOptions.DisableFormatting);
            open = open.Substring(0, open.Length - 2).TrimEnd() + ">"; // "<store ... />" -> "<store ...>"
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"
                + "<!-- A message store written by the stand-in for the Redemption library (plain XML, not Outlook's PST format). -->\n"
                + open + "\n";
        }

        private void Load()
        {
            XDocument document;
            try
            {
                document = XDocument.Load(FilePath);
            }
            catch (XmlException ex)
            {
                throw new COMException("The file " + FilePath + " is not a message store: " + ex.Message, MAPI_E_CORRUPT_STORE);
            }
            XElement store = document.Root;
            if (store == null || store.Name != "store")
                throw new COMException("The file " + FilePath + " is not a message store.", MAPI_E_CORRUPT_STORE);
            Kind = (string)store.Attribute("kind") ?? KindPst;
            Name = Values.GetText(store, "name") ?? "";
            Format = (int?)store.Attribute("format") ?? 1;
            m_created = (string)store.Attribute("created");
            foreach (XElement record in store.Elements())
            {
                switch (record.Name.LocalName)
                {
                    case "folder":
                        FolderData folder = new FolderData
                        {
                            Id = (int)record.Attribute("id"),
                            ParentId = (int?)record.Attribute("parent") ?? 0,
                            Name = Values.GetText(record, "name") ?? "",
                            ContainerClass = (string)record.Attribute("containerClass") ?? "IPF.Note",
                            DefaultItemType = (int?)record.Attribute("defaultItemType") ?? 0,
                        };
                        m_folders.Add(folder);
                        m_nextFolderId = Math.Max(m_nextFolderId, folder.Id + 1);
                        break;
                    case "defaultFolder":
                        m_defaultFolders[(int)record.Attribute("kind")] = (int)record.Attribute("folder");
                        break;
                    case "item":
                        StoredItem item = new StoredItem
                        {
                            Id = (int)record.Attribute("id"),
                            FolderId = (int)record.Attribute("folder"),
                            Data = ItemData.FromXml(record),
                        };
                        m_items.RemoveAll(i => i.Id == item.Id);
                        m_items.Add(item);
                        m_nextItemId = Math.Max(m_nextItemId, item.Id + 1);
                        break;
                }
            }
            if (m_folders.Count == 0 || m_folders[0].ParentId != 0)
                throw new COMException("The file " + FilePath + " has no root folder.", MAPI_E_CORRUPT_STORE);
            // Where the closing tag starts: the file ends with it.
            long length = new FileInfo(FilePath).Length;
            using (FileStream stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                int tail = (int)Math.Min(length, 256);
                byte[] end = new byte[tail];
                stream.Seek(length - tail, SeekOrigin.Begin);
                int read = 0;
                while (read < tail) read += stream.Read(end, read, tail - read);
                string text = s_utf8.GetString(end);
                if (text.EndsWith(ClosingTag, StringComparison.Ordinal))
                {
                    m_tailOffset = length - ClosingTag.Length;
                    return;
                }
            }
            Rewrite(); // written by something else: put it in the form this store appends to
        }

        private void Append(XElement record)
        {
            Append(record, null);
        }

        private void Append(XElement record, StoredItem item)
        {
            byte[] bytes = RecordBytes(record);
            byte[] closing = s_utf8.GetBytes(ClosingTag);
            using (FileStream stream = new FileStream(FilePath, FileMode.Open, FileAccess.Write, FileShare.Read))
            {
                stream.Seek(m_tailOffset, SeekOrigin.Begin);
                stream.Write(bytes, 0, bytes.Length);
                stream.Write(closing, 0, closing.Length);
                stream.SetLength(m_tailOffset + bytes.Length + closing.Length);
            }
            if (item != null) { item.Offset = m_tailOffset; item.Length = bytes.Length; }
            m_tailOffset += bytes.Length;
        }

        private static byte[] RecordBytes(XElement record)
        {
            XmlWriterSettings settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = true,
                Indent = true,
                IndentChars = "  ",
                NewLineChars = "\n",
                NewLineHandling = NewLineHandling.Entitize,
                ConformanceLevel = ConformanceLevel.Fragment,
                Encoding = s_utf8,
            };
            StringBuilder text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text, settings)) record.WriteTo(writer);
            // One record, ending with a new line (text values keep their own line breaks).
            return s_utf8.GetBytes(text.ToString() + "\n");
        }
    }
}
