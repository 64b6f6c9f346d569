// Stand-in for the Lotus Notes/Domino COM API (not the real product), written from the callers in src/.
// The session, the Domino server's database directory and the DXL exporter.
// The "server" is this machine: its data directory is the folder named by the appSettings key
// DominoDataDirectory (relative to the program's folder), or DominoData beside the program.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace Domino
{
    public enum DB_TYPES
    {
        DATABASE = 1247
    }

    public enum RT_ELEM
    {
        RTELEM_TYPE_DOCLINK = 5
    }

    public enum IT_TYPE
    {
        RICHTEXT = 1,
        NUMBERS = 768,
        DATETIMES = 1024,
        ATTACHMENT = 1084,
        TEXT = 1280
    }

    public class NotesSession
    {
        private string m_password;

        public void Initialize(string Password = "")
        {
            // This stub keeps the password but never checks it; Notes rejects a wrong password for
            // the user ID.
            m_password = Password;
        }

        public string CommonUserName
        {
            get { return Environment.UserName; }
        }

        /// <summary>Opens a database: an absolute path directly (local only), a relative one in the data directory.</summary>
        public NotesDatabase GetDatabase(string Server, string Pathname, bool CreateOnFail = false)
        {
            DominoServer.Check(Server);
            string path = DominoServer.Resolve(Pathname);
            if (!File.Exists(path) && Path.GetExtension(path).Length == 0 && File.Exists(path + ".nsf"))
                path += ".nsf";
            // This stub ignores CreateOnFail and throws for a missing file; Notes creates the
            // database when CreateOnFail is true.
            if (!File.Exists(path))
                throw new COMException("Notes error: File does not exist (" + Pathname + ")");
            string relative = Path.IsPathRooted(Pathname.Trim()) ? path : DominoServer.RelativePath(path);
            NotesDatabase database = new NotesDatabase(this, path, relative);
            database.Load();
            return database;
        }

        public NotesDbDirectory GetDbDirectory(string Server)
        {
            DominoServer.Check(Server);
            return new NotesDbDirectory(this);
        }

        public NotesDXLExporter CreateDXLExporter()
        {
            return new NotesDXLExporter();
        }

        /// <summary>Only the formula the program uses: a local stand-in document is never truncated.</summary>
        public object Evaluate(string Formula, object Doc = null)
        {
            if (Formula.Trim().Equals("@IsDocTruncated", StringComparison.OrdinalIgnoreCase) && Doc is NotesDocument)
                return new object[] { 0.0 };
            throw new COMException("Notes error: formula not supported by the Domino stand-in: " + Formula);
        }
    }

    public class NotesSessionClass : NotesSession
    {
    }

    /// <summary>The *.nsf files of the data directory, in the order of their paths.</summary>
    public class NotesDbDirectory
    {
        private readonly NotesSession m_session;
        private List<string> m_files;
        private int m_next;

        internal NotesDbDirectory(NotesSession session)
        {
            m_session = session;
        }

        public NotesDatabase GetFirstDatabase(DB_TYPES FileType)
        {
            // This stub ignores FileType and lists every *.nsf file under the data directory,
            // subfolders included; Notes chooses files by that type.
            m_files = new List<string>();
            string dir = DominoServer.DataDirectory();
            if (Directory.Exists(dir))
                m_files.AddRange(Directory.GetFiles(dir, "*.nsf", SearchOption.AllDirectories));
            m_files.Sort(StringComparer.OrdinalIgnoreCase);
            m_next = 0;
            return GetNextDatabase();
        }

        public NotesDatabase GetNextDatabase()
        {
            if (m_files == null || m_next >= m_files.Count)
                return null;
            string path = m_files[m_next++];
            return new NotesDatabase(m_session, path, DominoServer.RelativePath(path));
        }
    }

    public class NotesDXLExporter
    {
        public bool ConvertNotesbitmapsToGIF { get; set; }
        public bool OutputDOCTYPE { get; set; } = true;

        /// <summary>The document in Domino XML (DXL), as the Notes exporter writes it.</summary>
        public string Export(object Input)
        {
            NotesDocument doc = Input as NotesDocument;
            if (doc == null)
                throw new COMException("Notes error: the DXL exporter of the stand-in exports documents only");

            StringBuilder text = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;
            text.Append("<?xml version='1.0' encoding='utf-8'?>\n");
            if (OutputDOCTYPE)
                text.Append("<!DOCTYPE document SYSTEM 'xmlschemas/domino_9_0_1.dtd'>\n");
            using (XmlWriter w = XmlWriter.Create(text, settings))
            {
                const string ns = "http://www.lotus.com/dxl";
                w.WriteStartElement("document", ns);
                w.WriteAttributeString("version", "9.0");
                w.WriteAttributeString("replicaid", doc.File.ReplicaId);
                w.WriteAttributeString("form", ((object[])doc.GetItemValue("Form"))[0].ToString());
                w.WriteStartElement("noteinfo", ns);
                w.WriteAttributeString("noteid", doc.NoteID.ToLowerInvariant());
                w.WriteAttributeString("unid", doc.UniversalID);
                w.WriteStartElement("created", ns);
                w.WriteElementString("datetime", ns, DxlDate((DateTime)doc.Created));
                w.WriteEndElement();
                w.WriteEndElement();
                foreach (ItemData item in doc.ItemList)
                    WriteItem(w, ns, item);
                w.WriteEndElement();
            }
            return text.ToString();
        }

        private void WriteItem(XmlWriter w, string ns, ItemData item)
        {
            w.WriteStartElement("item", ns);
            w.WriteAttributeString("name", item.Name);
            switch (item.Kind)
            {
                case ItemKind.RichText:
                    w.WriteStartElement("richtext", ns);
                    foreach (System.Xml.XmlElement part in item.Parts)
                        WriteRichTextPart(w, ns, part);
                    w.WriteEndElement();
                    break;
                case ItemKind.Attachment:
                    w.WriteStartElement("object", ns);
                    w.WriteStartElement("file", ns);
                    w.WriteAttributeString("hosttype", "msdos");
                    w.WriteAttributeString("compression", "none");
                    w.WriteAttributeString("flags", "storedindoc");
                    w.WriteAttributeString("encoding", "none");
                    w.WriteAttributeString("name", item.Values[0].ToString());
                    w.WriteStartElement("filedata", ns);
                    w.WriteString(Convert.ToBase64String(item.FileBytes));
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteEndElement();
                    break;
                default:
                    string tag = item.Kind == ItemKind.Number ? "number" : item.Kind == ItemKind.DateTime ? "datetime" : "text";
                    if (item.Values.Length > 1)
                        w.WriteStartElement(tag + "list", ns);
                    foreach (object value in item.Values)
                    {
                        string s = value is DateTime ? DxlDate((DateTime)value)
                            : value is double ? ((double)value).ToString("R", CultureInfo.InvariantCulture)
                            : value.ToString();
                        w.WriteElementString(tag, ns, s);
                    }
                    if (item.Values.Length > 1)
                        w.WriteEndElement();
                    break;
            }
            w.WriteEndElement();
        }

        private void WriteRichTextPart(XmlWriter w, string ns, System.Xml.XmlElement part)
        {
            if (part.Name == "par")
            {
                w.WriteElementString("par", ns, part.InnerText);
            }
            else if (part.Name == "doclink")
            {
                w.WriteStartElement("par", ns);
                w.WriteStartElement("doclink", ns);
                w.WriteAttributeString("server", part.GetAttribute("server"));
                w.WriteAttributeString("database", part.GetAttribute("database"));
                w.WriteAttributeString("view", part.GetAttribute("view"));
                w.WriteAttributeString("document", part.GetAttribute("document"));
                w.WriteAttributeString("description", part.GetAttribute("comment"));
                w.WriteString(part.InnerText);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            else if (part.Name == "picture")
            {
                // A Notes bitmap is written as GIF when ConvertNotesbitmapsToGIF is set, as <notesbitmap> otherwise.
                string format = part.GetAttribute("format");
                bool bitmap = part.GetAttribute("originalformat") == "notesbitmap";
                w.WriteStartElement("par", ns);
                w.WriteStartElement("picture", ns);
                w.WriteStartElement(bitmap && !ConvertNotesbitmapsToGIF ? "notesbitmap" : format, ns);
                if (bitmap && ConvertNotesbitmapsToGIF)
                    w.WriteAttributeString("originalformat", "notesbitmap");
                w.WriteString(part.InnerText.Trim());
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }

        private static string DxlDate(DateTime value)
        {
            return value.ToString("yyyyMMdd'T'HHmmss','ff", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The Domino server of the stand-in: this machine and its data directory.</summary>
    internal static class DominoServer
    {
        public static string DataDirectory()
        {
            string setting = ConfigurationManager.AppSettings["DominoDataDirectory"];
            string dir = string.IsNullOrEmpty(setting) ? "DominoData" : setting.Trim();
            dir = dir.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dir));
        }

        /// <summary>Accepts "", "local", "localhost", this machine's name or the DominoServerName setting
        /// (also as a Notes name "CN=name/O=org"); any other server cannot be reached.</summary>
        public static void Check(string server)
        {
            string name = (server ?? "").Trim();
            if (name.StartsWith("CN=", StringComparison.OrdinalIgnoreCase))
                name = name.Substring(3);
            int slash = name.IndexOf('/');
            if (slash >= 0)
                name = name.Substring(0, slash);
            string configured = ConfigurationManager.AppSettings["DominoServerName"];
            if (name.Length == 0
                || name.Equals("local", StringComparison.OrdinalIgnoreCase)
                || name.Equals("localhost", StringComparison.OrdinalIgnoreCase)
                || name.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || (!string.IsNullOrEmpty(configured) && name.Equals(configured.Trim(), StringComparison.OrdinalIgnoreCase)))
                return;
            throw new COMException("Notes error: Unable to find path to server " + server);
        }

        public static string Resolve(string pathname)
        {
            string path = (pathname ?? "").Trim().Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            return Path.GetFullPath(Path.IsPathRooted(path) ? path : Path.Combine(DataDirectory(), path));
        }

        public static string RelativePath(string fullPath)
        {
            string dir = DataDirectory().TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(dir, StringComparison.OrdinalIgnoreCase) ? fullPath.Substring(dir.Length) : fullPath;
        }
    }
}
