using System;
using System.Collections;
using System.IO;
using System.Xml;

using log4net;

//Using Notes Classes
using Domino;

namespace PrinoVexInternalLib
{
    /// <summary>
    /// Reads a Notes document through its DXL (Domino XML, from NotesDXLExporter):
    /// saves its file attachments and gives LotusNotesReader the rich text of its Body.
    /// </summary>
    public class ReadDXLClass
    {
        #region Private/Public Variable Declaration
        public static ILog m_objLogFile = LogManager.GetLogger("ReadDXLClass class");
        #endregion

        #region method "SaveAttachment" of ReadDXLClass
        //--------------------------------------------------------------------------------
        // Method Name : SaveAttachment()
        // Argument    :
        //                 p_objSession        : the Notes session that exports the DXL
        //                 p_objDocument       : the document whose attachments are saved
        //                 p_strAttachmentPath : folder the files are written to (made when missing)
        //                 p_strSubject        : subject of the document, for the log
        // Return Type : ArrayList (string paths of the saved files; empty when there is none)
        // Description : Exports the document as DXL and writes the bytes of every file attachment
        //               (<file name=".."><filedata>) to p_strAttachmentPath\name. A name already
        //               there goes to a new sub folder Dup_N, so each path keeps the file's own name.
        //               Pictures of the rich text are not saved: they are not attachments.
        //--------------------------------------------------------------------------------
        public ArrayList SaveAttachment(NotesSession p_objSession, NotesDocument p_objDocument, string p_strAttachmentPath, string p_strSubject)
        {
            ArrayList l_arrAttachments = new ArrayList();
            string l_strFileName = "";
            try
            {
                XmlDocument l_objDxl = ExportDocument(p_objSession, p_objDocument);
                if (!Directory.Exists(p_strAttachmentPath))
                    Directory.CreateDirectory(p_strAttachmentPath);

                foreach (XmlElement l_objFile in l_objDxl.GetElementsByTagName("file", l_objDxl.DocumentElement.NamespaceURI))
                {
                    try
                    {
                        XmlElement l_objFileData = ChildElement(l_objFile, "filedata");
                        l_strFileName = l_objFile.GetAttribute("name");
                        if (l_objFileData == null || l_strFileName == "")
                            continue;

                        byte[] l_bytData = Convert.FromBase64String(l_objFileData.InnerText.Trim());
                        string l_strPath = GetFreeFilePath(p_strAttachmentPath, ValidFileName(l_strFileName));
                        File.WriteAllBytes(l_strPath, l_bytData);
                        l_arrAttachments.Add(l_strPath);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("ReadDXLClass -> SaveAttachment()[attachment] : " + ex.Message);
                        m_objLogFile.Error(" Attachment Name :: " + l_strFileName);
                        m_objLogFile.Error(" Subject Name    :: " + p_strSubject);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXLClass -> SaveAttachment() : " + ex.Message);
                m_objLogFile.Error(" Subject Name :: " + p_strSubject);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return l_arrAttachments;
        }
        #endregion

        #region DXL helpers (also used by LotusNotesReaderClass)
        //--------------------------------------------------------------------------------
        // Method Name : ExportDocument()
        // Return Type : XmlDocument
        // Description : The document's DXL, Notes bitmaps converted to GIF, without DOCTYPE.
        //--------------------------------------------------------------------------------
        internal static XmlDocument ExportDocument(NotesSession p_objSession, NotesDocument p_objDocument)
        {
            NotesDXLExporter l_objExporter = p_objSession.CreateDXLExporter();
            l_objExporter.OutputDOCTYPE = false;
            l_objExporter.ConvertNotesbitmapsToGIF = true;
            string l_strDxl = l_objExporter.Export(p_objDocument);

            XmlDocument l_objDxl = new XmlDocument();
            l_objDxl.PreserveWhitespace = true;
            l_objDxl.XmlResolver = null;
            XmlReaderSettings l_objSettings = new XmlReaderSettings();
            l_objSettings.DtdProcessing = DtdProcessing.Ignore;
            l_objSettings.XmlResolver = null;
            using (XmlReader l_objReader = XmlReader.Create(new StringReader(l_strDxl), l_objSettings))
                l_objDxl.Load(l_objReader);
            return l_objDxl;
        }

        //--------------------------------------------------------------------------------
        // Method Name : FindRichText()
        // Return Type : XmlElement (null when the item is missing or is not rich text)
        // Description : The <richtext> element of the item of that name (any case).
        //--------------------------------------------------------------------------------
        internal static XmlElement FindRichText(XmlDocument p_objDxl, string p_strItemName)
        {
            foreach (XmlElement l_objItem in p_objDxl.GetElementsByTagName("item", p_objDxl.DocumentElement.NamespaceURI))
            {
                if (l_objItem.GetAttribute("name").Equals(p_strItemName, StringComparison.OrdinalIgnoreCase))
                    return ChildElement(l_objItem, "richtext");
            }
            return null;
        }

        internal static XmlElement ChildElement(XmlElement p_objParent, string p_strLocalName)
        {
            foreach (XmlNode l_objNode in p_objParent.ChildNodes)
            {
                if (l_objNode is XmlElement && l_objNode.LocalName == p_strLocalName)
                    return (XmlElement)l_objNode;
            }
            return null;
        }

        //Characters that Windows does not take in a file name become '_'
        internal static string ValidFileName(string p_strFileName)
        {
            foreach (char l_chInvalid in Path.GetInvalidFileNameChars())
                p_strFileName = p_strFileName.Replace(l_chInvalid, '_');
            foreach (char l_chInvalid in "\\/:*?\"<>|")
                p_strFileName = p_strFileName.Replace(l_chInvalid, '_');
            return p_strFileName;
        }

        //p_strFolder\name, or p_strFolder\Dup_N\name for the first N where that is free
        private static string GetFreeFilePath(string p_strFolder, string p_strFileName)
        {
            string l_strPath = Path.Combine(p_strFolder, p_strFileName);
            int l_iDup = 0;
            while (File.Exists(l_strPath))
            {
                l_iDup++;
                string l_strDupFolder = Path.Combine(p_strFolder, "Dup_" + l_iDup);
                l_strPath = Path.Combine(l_strDupFolder, p_strFileName);
                if (!File.Exists(l_strPath))
                    Directory.CreateDirectory(l_strDupFolder);
            }
            return l_strPath;
        }
        #endregion
    }
}
