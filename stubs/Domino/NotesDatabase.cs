// Stand-in for the Lotus Notes/Domino COM API (not the real product), written from the callers in src/.
// A database (one stand-in NSF file) and its views and folders.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Domino
{
    public class NotesDatabase
    {
        private readonly NotesSession m_session;
        private readonly string m_fullPath;
        private readonly string m_filePath;
        private NsfFile m_file;

        internal NotesDatabase(NotesSession session, string fullPath, string filePath)
        {
            m_session = session;
            m_fullPath = fullPath;
            m_filePath = filePath;
        }

        /// <summary>Reads the file when first needed (a database listed by NotesDbDirectory is not read until used).</summary>
        internal NsfFile Load()
        {
            if (m_file == null)
                m_file = NsfFile.Open(m_fullPath);
            return m_file;
        }

        public NotesSession Parent
        {
            get { return m_session; }
        }

        public string FileName
        {
            get { return Path.GetFileName(m_fullPath); }
        }

        /// <summary>The path inside the data directory for the server's databases, the full path otherwise.</summary>
        public string FilePath
        {
            get { return m_filePath; }
        }

        /// <summary>Every view and folder of the database, as NotesView objects.</summary>
        public object Views
        {
            get
            {
                NsfFile file = Load();
                object[] views = new object[file.Views.Count];
                for (int i = 0; i < views.Length; i++)
                    views[i] = new NotesView(file, file.Views[i]);
                return views;
            }
        }

        /// <summary>The view or folder of that name or alias (case does not matter); null when there is none.</summary>
        public NotesView GetView(string Name)
        {
            NsfFile file = Load();
            string wanted = (Name ?? "").Trim();
            foreach (ViewData view in file.Views)
            {
                if (view.Name.Equals(wanted, StringComparison.OrdinalIgnoreCase))
                    return new NotesView(file, view);
                foreach (string alias in view.Aliases)
                    if (alias.Equals(wanted, StringComparison.OrdinalIgnoreCase))
                        return new NotesView(file, view);
            }
            return null;
        }

        /// <summary>The document of that note ID (hexadecimal); fails as Notes does when there is none.</summary>
        public NotesDocument GetDocumentByID(string NoteID)
        {
            NsfFile file = Load();
            NoteData note = file.FindNote(NoteID);
            if (note == null)
                throw new COMException("Notes error: Invalid or nonexistent document (note ID " + NoteID + ")");
            return new NotesDocument(file, note, null, -1);
        }
    }

    public class NotesView
    {
        private readonly NsfFile m_file;
        private readonly ViewData m_view;

        internal NotesView(NsfFile file, ViewData view)
        {
            m_file = file;
            m_view = view;
        }

        public string Name
        {
            get { return m_view.Name; }
        }

        public bool IsFolder
        {
            get { return m_view.IsFolder; }
        }

        public NotesViewEntryCollection AllEntries
        {
            get
            {
                int count = 0;
                foreach (string id in m_view.NoteIds)
                    if (m_file.FindNote(id) != null)
                        count++;
                return new NotesViewEntryCollection(count);
            }
        }

        public NotesDocument GetFirstDocument()
        {
            return DocumentFrom(0);
        }

        /// <summary>The document after this one in the view; null at the end.</summary>
        public NotesDocument GetNextDocument(NotesDocument Document)
        {
            if (Document == null)
                throw new COMException("Notes error: Invalid object type for method argument");
            int index = Document.IndexIn(m_view);
            if (index < 0)
                index = m_view.NoteIds.FindIndex(id => m_file.FindNote(id) == Document.Note);
            if (index < 0)
                throw new COMException("Notes error: Document is not in view " + m_view.Name);
            return DocumentFrom(index + 1);
        }

        private NotesDocument DocumentFrom(int index)
        {
            for (int i = index; i < m_view.NoteIds.Count; i++)
            {
                NoteData note = m_file.FindNote(m_view.NoteIds[i]);
                if (note != null)
                    return new NotesDocument(m_file, note, m_view, i);
            }
            return null;
        }
    }

    public class NotesViewEntryCollection
    {
        private readonly int m_count;

        internal NotesViewEntryCollection(int count)
        {
            m_count = count;
        }

        public int Count
        {
            get { return m_count; }
        }
    }
}
