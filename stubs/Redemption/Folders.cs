// Stand-in for the Redemption library (a COM library over Outlook's MAPI); this is NOT the real product.
// Written from its callers in src/. This file: folders, their sub-folder list (1-based, as the callers
// count) and their item list (Add, Count, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Redemption
{
    /// <summary>Folder kinds: Outlook's default-folder numbers, container classes and default item types.</summary>
    internal static class FolderKinds
    {
        internal struct Kind
        {
            internal string ContainerClass;
            internal int ItemType;
            internal string DefaultName;
        }

        private static Kind Make(string containerClass, int itemType, string defaultName)
        {
            return new Kind { ContainerClass = containerClass, ItemType = itemType, DefaultName = defaultName };
        }

        /// <summary>For the folder type given to Folders.Add or GetDefaultFolder (olDefaultFolders numbers).</summary>
        internal static Kind ForDefaultFolder(int type)
        {
            switch (type)
            {
                case 3: return Make("IPF.Note", 0, "Deleted Items");
                case 4: return Make("IPF.Note", 0, "Outbox");
                case 5: return Make("IPF.Note", 0, "Sent Items");
                case 6: return Make("IPF.Note", 0, "Inbox");
                case 9: return Make("IPF.Appointment", 1, "Calendar");
                case 10: return Make("IPF.Contact", 2, "Contacts");
                case 11: return Make("IPF.Journal", 4, "Journal");
                case 12: return Make("IPF.StickyNote", 5, "Notes");
                case 13: return Make("IPF.Task", 3, "Tasks");
                case 16: return Make("IPF.Note", 0, "Drafts");
                case 23: return Make("IPF.Note", 0, "Junk E-mail");
                default: return Make("IPF.Note", 0, null);
            }
        }

        /// <summary>For a container class such as "IPF.Contact".</summary>
        internal static Kind ForContainerClass(string containerClass)
        {
            string c = containerClass ?? "";
            if (c.StartsWith("IPF.Appointment", StringComparison.OrdinalIgnoreCase)) return Make(c, 1, null);
            if (c.StartsWith("IPF.Contact", StringComparison.OrdinalIgnoreCase)) return Make(c, 2, null);
            if (c.StartsWith("IPF.Task", StringComparison.OrdinalIgnoreCase)) return Make(c, 3, null);
            if (c.StartsWith("IPF.Journal", StringComparison.OrdinalIgnoreCase)) return Make(c, 4, null);
            if (c.StartsWith("IPF.StickyNote", StringComparison.OrdinalIgnoreCase)) return Make(c, 5, null);
            return Make(c.Length == 0 ? "IPF.Note" : c, 0, null);
        }

        /// <summary>The message class of a new item, from the type given to Items.Add (an olItemType number or a message class).</summary>
        internal static string MessageClassFor(object type, int folderItemType)
        {
            string text = type as string;
            if (text != null) return text;
            int itemType = type == null ? folderItemType : Convert.ToInt32(type, CultureInfo.InvariantCulture);
            switch (itemType)
            {
                case 1: return "IPM.Appointment";
                case 2: return "IPM.Contact";
                case 3: return "IPM.Task";
                case 4: return "IPM.Activity";
                case 5: return "IPM.StickyNote";
                case 6: return "IPM.Post";
                case 7: return "IPM.DistList";
                default: return "IPM.Note";
            }
        }
    }

    public class RDOFolder : IRDOFolder
    {
        internal readonly RDOStore Store;
        internal readonly FolderData Data;

        internal RDOFolder(RDOStore store, FolderData data)
        {
            Store = store;
            Data = data;
        }

        public string Name
        {
            get { return Data.Name; }
        }

        /// <summary>The kind of item the folder holds (0 mail, 1 appointment, 2 contact, 3 task, 4 journal, 5 note).</summary>
        public int DefaultItemType
        {
            get { return Data.DefaultItemType; }
        }

        public RDOFolders Folders
        {
            get { return new RDOFolders(this); }
        }

        public RDOItems Items
        {
            get { return new RDOItems(this); }
        }
    }

    public class RDOFolder2 : RDOFolder, IRDOFolder2
    {
        internal RDOFolder2(RDOStore store, FolderData data) : base(store, data) { }

        /// <summary>\\Store name\Folder\Sub-folder.</summary>
        public string FolderPath
        {
            get { return Store.File.FolderPath(Data); }
        }
    }

    /// <summary>The sub-folders of a folder, counted from 1.</summary>
    public class RDOFolders : IRDOFolders
    {
        private readonly RDOFolder m_parent;

        internal RDOFolders(RDOFolder parent) { m_parent = parent; }

        private List<FolderData> Children
        {
            get { return m_parent.Store.File.ChildFolders(m_parent.Data.Id); }
        }

        public int Count
        {
            get { return Children.Count; }
        }

        /// <summary>The folder at a position counted from 1, or of that name.</summary>
        public RDOFolder this[object Index]
        {
            get
            {
                List<FolderData> children = Children;
                string name = Index as string;
                FolderData found;
                if (name != null)
                {
                    found = children.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                }
                else
                {
                    int position = Convert.ToInt32(Index, CultureInfo.InvariantCulture);
                    found = position >= 1 && position <= children.Count ? children[position - 1] : null;
                }
                if (found == null) throw new COMException("No folder " + Index + " in " + m_parent.Name + ".", StoreFile.MAPI_E_NOT_FOUND);
                return new RDOFolder2(m_parent.Store, found);
            }
        }

        /// <summary>Makes a sub-folder. <paramref name="Type"/> is an olDefaultFolders number (6 mail, 9 calendar,
        /// 10 contacts, 11 journal, 13 tasks, 23 junk...) or a container class; a name that is already there is refused.</summary>
        public RDOFolder Add(string Name, object Type = null)
        {
            if (string.IsNullOrEmpty(Name)) throw new ArgumentException("A folder needs a name.", "Name");
            FolderKinds.Kind kind = Type is string
                ? FolderKinds.ForContainerClass((string)Type)
                : FolderKinds.ForDefaultFolder(Type == null ? 6 : Convert.ToInt32(Type, CultureInfo.InvariantCulture));
            FolderData folder = m_parent.Store.File.AddFolder(m_parent.Data.Id, Name, kind.ContainerClass, kind.ItemType);
            return new RDOFolder2(m_parent.Store, folder);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (FolderData child in Children) yield return new RDOFolder2(m_parent.Store, child);
        }
    }

    /// <summary>The items of a folder.</summary>
    public class RDOItems : IRDOItems
    {
        private readonly RDOFolder m_folder;

        internal RDOItems(RDOFolder folder) { m_folder = folder; }

        /// <summary>The number of saved items in the folder.</summary>
        public int Count
        {
            get { return m_folder.Store.File.CountItems(m_folder.Data.Id); }
        }

        /// <summary>A new, unsaved item: <paramref name="Type"/> is an olItemType number (0 mail, 1 appointment,
        /// 2 contact, 3 task, 4 journal, 5 note, 7 distribution list) or a message class such as "IPM.DistList".</summary>
        public RDOMail Add(object Type = null)
        {
            string messageClass = FolderKinds.MessageClassFor(Values.Normalize(Type), m_folder.Data.DefaultItemType);
            ItemData data = new ItemData { MessageClass = messageClass };
            return RDOMail.Create(m_folder, 0, data);
        }

        /// <summary>The first saved item that matches a filter such as "[Subject] = 'a' and [Start] = '2015-08-28 10:00:00'", or null.</summary>
        public RDOMail Find(string Filter)
        {
            List<Filter.Condition> conditions = Redemption.Filter.Parse(Filter);
            foreach (StoredItem stored in m_folder.Store.File.ItemsIn(m_folder.Data.Id))
            {
                RDOMail candidate = RDOMail.Create(m_folder, stored.Id, stored.Data);
                if (Redemption.Filter.Matches(candidate, conditions))
                    return RDOMail.Create(m_folder, stored.Id, stored.Data.Clone());
            }
            return null;
        }
    }
}
