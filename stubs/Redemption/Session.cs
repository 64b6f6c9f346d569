// Stand-in for the Redemption library (a COM library over Outlook's MAPI); this is NOT the real product.
// Written from its callers in src/. This file: the session (Logon, LogonPstStore, LogonExchangeMailbox,
// Logoff, GetFolderFromPath) and its list of stores.
//
// There is no MAPI profile here: Logon opens a session with no stores, to which Stores.AddPSTStore adds
// PST files. LogonExchangeMailbox(user, server) opens that user's mailbox on the Exchange stand-in: one
// store file per server and mailbox, <dir>/<server>/<user>.pst, where <dir> is the appSettings key
// "ExchangeStoreDirectory" (relative to the program's folder; default "ExchangeStores" beside the program).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Redemption
{
    public class RDOSession : IRDOSession
    {
        internal static readonly int MAPI_E_NOT_INITIALIZED = unchecked((int)0x80040605);
        internal const string ExchangeStoreDirectoryKey = "ExchangeStoreDirectory";

        internal readonly List<RDOStore> OpenStores = new List<RDOStore>();
        private bool m_loggedOn;

        public RDOStores Stores
        {
            get { return new RDOStores(this); }
        }

        /// <summary>Logs on to the default profile: here, a session with no stores yet.</summary>
        public void Logon(object ProfileName = null, object Password = null, object ShowDialog = null, object NewSession = null, object ParentWindowHandle = null, object NoMail = null)
        {
            OpenStores.Clear();
            m_loggedOn = true;
        }

        public void Logoff()
        {
            OpenStores.Clear();
            m_loggedOn = false;
        }

        /// <summary>Logs on to a profile holding only the PST file at <paramref name="Path"/>, made if it does not exist.</summary>
        public RDOPstStore LogonPstStore(string Path, object Format = null, object DisplayName = null, object Password = null, object Encryption = null)
        {
            RDOPstStore store = RDOPstStore.Open(this, Path, Format, DisplayName);
            OpenStores.Clear();
            OpenStores.Add(store);
            m_loggedOn = true;
            return store;
        }

        /// <summary>Logs on to the mailbox of <paramref name="User"/> on <paramref name="ServerName"/> (the Exchange stand-in).</summary>
        public void LogonExchangeMailbox(string User, string ServerName)
        {
            if (string.IsNullOrEmpty(User)) throw new ArgumentException("No mailbox user was given.", "User");
            if (string.IsNullOrEmpty(ServerName)) throw new ArgumentException("No Exchange server was given.", "ServerName");
            string path = System.IO.Path.Combine(ExchangeStoreDirectory(), SafeName(ServerName), SafeName(User) + ".pst");
            StoreFile file = StoreFile.Open(path, StoreFile.KindExchange, "Mailbox - " + User, 2, "Top of Information Store");
            OpenStores.Clear();
            OpenStores.Add(new RDOExchangeMailboxStore(this, file));
            m_loggedOn = true;
        }

        /// <summary>The folder at a path such as \\Store name\Inbox\Sub (as RDOFolder2.FolderPath gives it).</summary>
        public RDOFolder GetFolderFromPath(string Path)
        {
            CheckLoggedOn();
            string path = (Path ?? "").TrimStart('\\');
            string[] parts = path.Split('\\');
            string storeName = parts[0];
            List<RDOStore> candidates = OpenStores.Where(s => string.Equals(s.Name, storeName, StringComparison.OrdinalIgnoreCase)).ToList();
            if (candidates.Count == 0) candidates = OpenStores.ToList();
            foreach (RDOStore store in candidates)
            {
                FolderData folder = store.File.Root;
                for (int i = 1; i < parts.Length && folder != null; i++)
                {
                    string name = parts[i].Replace("%2F", "/");
                    if (name.Length == 0) continue;
                    folder = store.File.ChildFolders(folder.Id).FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                }
                if (folder != null) return new RDOFolder2(store, folder);
            }
            throw new COMException("No folder at " + Path + ".", StoreFile.MAPI_E_NOT_FOUND);
        }

        internal void CheckLoggedOn()
        {
            if (!m_loggedOn) throw new COMException("The session is not logged on.", MAPI_E_NOT_INITIALIZED);
        }

        internal static string ExchangeStoreDirectory()
        {
            string configured = ConfigurationManager.AppSettings[ExchangeStoreDirectoryKey];
            if (string.IsNullOrEmpty(configured)) configured = "ExchangeStores";
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configured));
        }

        private static string SafeName(string name)
        {
            char[] bad = System.IO.Path.GetInvalidFileNameChars();
            char[] chars = name.Trim().ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                if (Array.IndexOf(bad, chars[i]) >= 0 || chars[i] == '\\' || chars[i] == '/') chars[i] = '_';
            string safe = new string(chars);
            return safe == "." || safe == ".." || safe.Length == 0 ? "_" + safe : safe;
        }
    }

    public class RDOSessionClass : RDOSession
    {
    }

    /// <summary>The stores of a session.</summary>
    public class RDOStores : iRDOStores, IEnumerable
    {
        private readonly RDOSession m_session;

        internal RDOStores(RDOSession session) { m_session = session; }

        /// <summary>Opens the PST file at <paramref name="Path"/> in the session (made if it does not exist).</summary>
        public RDOPstStore AddPSTStore(string Path, object Format = null, object DisplayName = null)
        {
            m_session.CheckLoggedOn();
            RDOPstStore store = RDOPstStore.Open(m_session, Path, Format, DisplayName);
            RDOStore already = m_session.OpenStores.FirstOrDefault(s => s.File == store.File);
            if (already is RDOPstStore) return (RDOPstStore)already;
            m_session.OpenStores.Add(store);
            return store;
        }

        public IEnumerator GetEnumerator()
        {
            return m_session.OpenStores.ToList().GetEnumerator();
        }
    }

    /// <summary>A message store: a PST file or an Exchange mailbox.</summary>
    public abstract class RDOStore
    {
        internal readonly RDOSession Session;
        internal readonly StoreFile File;

        internal RDOStore(RDOSession session, StoreFile file)
        {
            Session = session;
            File = file;
        }

        public string Name
        {
            get { return File.Name; }
        }

        public RDOFolder IPMRootFolder
        {
            get { return new RDOFolder2(this, File.Root); }
        }
    }

    public class RDOPstStore : RDOStore, IRDOPstStore
    {
        internal RDOPstStore(RDOSession session, StoreFile file) : base(session, file) { }

        internal static RDOPstStore Open(RDOSession session, string path, object format, object displayName)
        {
            if (string.IsNullOrEmpty(path)) throw new ArgumentException("No PST path was given.", "Path");
            string name = displayName == null ? null : Convert.ToString(displayName, CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(name)) name = System.IO.Path.GetFileNameWithoutExtension(path);
            int storeFormat = format == null ? 1 : Convert.ToInt32(format, CultureInfo.InvariantCulture);
            StoreFile file = StoreFile.Open(path, StoreFile.KindPst, name, storeFormat, "Top of Personal Folders");
            if (file.Kind != StoreFile.KindPst)
                throw new COMException(path + " is an Exchange mailbox, not a PST file.", StoreFile.MAPI_E_CORRUPT_STORE);
            return new RDOPstStore(session, file);
        }

        /// <summary>The store's default folder of that kind, made under the root folder (with Outlook's name) if it has none yet.</summary>
        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType)
        {
            int kind = (int)FolderType;
            FolderData folder = File.GetDefaultFolder(kind);
            if (folder == null)
            {
                FolderKinds.Kind known = FolderKinds.ForDefaultFolder(kind);
                if (known.DefaultName == null) throw new COMException("No default folder of type " + kind + ".", StoreFile.MAPI_E_NOT_FOUND);
                folder = File.ChildFolders(File.Root.Id).FirstOrDefault(f =>
                    string.Equals(f.Name, known.DefaultName, StringComparison.OrdinalIgnoreCase) && f.ContainerClass == known.ContainerClass);
                if (folder == null) folder = File.AddFolder(File.Root.Id, known.DefaultName, known.ContainerClass, known.ItemType);
                File.SetDefaultFolder(kind, folder);
            }
            return new RDOFolder2(this, folder);
        }

        /// <summary>Everything is written as it is saved; this writes the whole file anew, in order.</summary>
        public void Save()
        {
            File.Rewrite();
        }
    }

    public class RDOExchangeStore : RDOStore
    {
        internal RDOExchangeStore(RDOSession session, StoreFile file) : base(session, file) { }
    }

    public class RDOExchangeMailboxStore : RDOExchangeStore
    {
        internal RDOExchangeMailboxStore(RDOSession session, StoreFile file) : base(session, file) { }
    }
}
