using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

// The program keeps its state files beside the test host (Application.StartupPath): one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PrinoVex.MailMigration.Tests
{
    /// <summary>Copies of the sample NSF in a folder of their own, and a PST read back.</summary>
    internal static class TestData
    {
        internal static string NewFolder()
        {
            // A new GUID per call, 32 hex digits, so copies never share a folder; folders are not
            // removed afterwards.
            string strFolder = Path.Combine(Path.GetTempPath(), "ExportNotesTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strFolder);
            return strFolder;
        }

        internal static string CopyOfSample(string p_strFolder)
        {
            string strNsfPath = Path.Combine(p_strFolder, "Sample.nsf");
            // File.Copy throws when the target exists, so each folder takes one copy only.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Samples", "Sample.nsf"), strNsfPath);
            return strNsfPath;
        }

        /// <summary>
        /// The file list as BulkMigrationUsrCntrl keeps it in MaintainBulkData.lnf, shown again through
        /// its restoring constructor in the main window.
        /// </summary>
        internal static BulkMigrationUsrCntrl RestoredFileList(MainForm p_objMainForm, string p_strOption, string p_strNsfPath, string p_strMailbox)
        {
            SerializeBulkMigrationClass objBulkData = new SerializeBulkMigrationClass();
            // The demo flag is what limits the Inbox to 16 items in NsfToPstTests.
            objBulkData.b_isDemoVer = true;
            objBulkData.objSelNsfDataTable = new DataTable();
            // The table and the ListDictionary both carry the same path and mailbox pair.
            objBulkData.objSelNsfDataTable.Columns.Add("NSF Name", typeof(string));
            objBulkData.objSelNsfDataTable.Columns.Add("Mailbox Name", typeof(string));
            objBulkData.objSelNsfDataTable.Rows.Add(p_strNsfPath, p_strMailbox);
            objBulkData.objLstOfNsf = new ListDictionary();
            objBulkData.objLstOfNsf.Add(p_strNsfPath, p_strMailbox);
            // FileMode.Create overwrites the previous test's file; it has to exist before the
            // constructor, which restores from it.
            using (Stream objStream = File.Open(Path.Combine(Application.StartupPath, "MaintainBulkData.lnf"), FileMode.Create))
                new BinaryFormatter().Serialize(objStream, objBulkData);
            BulkMigrationUsrCntrl objBulkCntrl = new BulkMigrationUsrCntrl(p_objMainForm, p_strOption);
            // Clearing first leaves the new list as Controls[0], the position the tests cast from.
            p_objMainForm.pnlMainBody.Controls.Clear();
            p_objMainForm.pnlMainBody.Controls.Add(objBulkCntrl);
            return objBulkCntrl;
        }

        /// <summary>Clicks the button of that name inside a control.</summary>
        internal static void Click(Control p_objParent, string p_strButtonName)
        {
            ((Button)p_objParent.Controls.Find(p_strButtonName, true)[0]).PerformClick();
        }

        /// <summary>A PST (or mailbox store) file of the Redemption stand-in, read back as the XML it is.</summary>
        internal static XDocument ReadStore(string p_strPath)
        {
            return XDocument.Load(p_strPath);
        }

        /// <summary>The items of the folder with that path below the root (e.g. "Projects\\2024").</summary>
        internal static List<XElement> Items(XDocument p_objStore, string p_strFolderPath)
        {
            // The root folder is the one whose parent is "0"; each path segment then picks a child
            // by name, and First throws when a segment is missing.
            string strParentId = p_objStore.Root.Elements("folder").First(f => f.Attribute("parent").Value == "0").Attribute("id").Value;
            foreach (string strName in p_strFolderPath.Split('\\'))
                strParentId = p_objStore.Root.Elements("folder").First(f => f.Attribute("parent").Value == strParentId && f.Attribute("name").Value == strName).Attribute("id").Value;
            // Only items directly in that folder are returned, not those of its subfolders.
            return p_objStore.Root.Elements("item").Where(i => i.Attribute("folder").Value == strParentId).ToList();
        }

        internal static string Prop(XElement p_objItem, string p_strName)
        {
            XElement objProp = p_objItem.Elements("prop").FirstOrDefault(p => p.Attribute("name").Value == p_strName);
            // Null means the property is absent, which tests tell apart from an empty value.
            return objProp == null ? null : objProp.Value;
        }
    }
}
