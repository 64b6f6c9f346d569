/*
 * Checks that MailImportForm copies every .MSG file in a folder into an existing PST. The test
 * creates a source PST with Redemption and saves two messages from it as .MSG files, one with a
 * text attachment. It also creates a destination PST. It then sets the form's private folder and
 * PST path fields by reflection, calls loadPstFile and then importMSGFiles, and reads the
 * destination back as XML.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Redemption;
using Xunit;

namespace PrinoVex.MailMigration.Tests
{
    public class MailImportTests
    {
        private static void saveMsg(RDOFolder p_objFolder, string p_strPath, string p_strSubject, string p_strAttachment)
        {
            RDOMail objMail = p_objFolder.Items.Add(0);
            objMail.Subject = p_strSubject;
            objMail.Body = "Body of " + p_strSubject;
            // Only messages given an attachment path get one; the first message is saved without.
            if (p_strAttachment != null)
                objMail.Attachments.Add(p_strAttachment);
            objMail.SaveAs(p_strPath, rdoSaveAsType.olMSG);
        }

        // The folder of .MSG files goes into an existing PST through MailImportForm's own import
        // (its folder and PST dialogs give these two paths; readMSG's ole32 is missing here).
        [Fact]
        public void EveryMsgOfTheFolderGoesIntoThePst()
        {
            string strFolder = TestData.NewFolder();
            string strMsgFolder = Directory.CreateDirectory(Path.Combine(strFolder, "msg")).FullName;
            string strAttachment = Path.Combine(strFolder, "notes.txt");
            File.WriteAllText(strAttachment, "attached text");
            RDOPstStore objSource = new RDOSession().LogonPstStore(Path.Combine(strFolder, "source.pst"));
            RDOFolder objSourceFolder = objSource.IPMRootFolder.Folders.Add("Source", 6);
            saveMsg(objSourceFolder, Path.Combine(strMsgFolder, "Inbox_1.MSG"), "First message", null);
            saveMsg(objSourceFolder, Path.Combine(strMsgFolder, "Inbox_2.MSG"), "Second message", strAttachment);
            string strPstPath = Path.Combine(strFolder, "dest.pst");
            // Saving writes the destination store to disk, so the import has an existing PST to
            // open.
            new RDOSession().LogonPstStore(strPstPath).Save();

            MailImportForm objImportForm = new MailImportForm();
            // If the field name no longer matches, GetField returns null and SetValue throws
            // NullReferenceException.
            typeof(MailImportForm).GetField("m_strMSGFolderPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(objImportForm, strMsgFolder);
            typeof(MailImportForm).GetField("m_strDestPstPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(objImportForm, strPstPath);
            typeof(MailImportForm).GetMethod("loadPstFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objImportForm, null);
            // An exception thrown inside the method reaches the test wrapped in a
            // TargetInvocationException.
            typeof(MailImportForm).GetMethod("importMSGFiles", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objImportForm, null);

            var lstItems = TestData.Items(TestData.ReadStore(strPstPath), "Inbox");
            // Subjects are sorted before comparing, so the order in which files are imported does
            // not matter.
            Assert.Equal(new[] { "First message", "Second message" }, lstItems.Select(i => TestData.Prop(i, "Subject")).OrderBy(s => s));
            XElement objSecond = lstItems.Single(i => TestData.Prop(i, "Subject") == "Second message");
            Assert.Contains("Body of Second message", TestData.Prop(objSecond, "Body"));
            // The attachment must keep the file name it had when it was added.
            Assert.Equal("notes.txt", objSecond.Element("attachment").Attribute("fileName").Value);
        }
    }
}
