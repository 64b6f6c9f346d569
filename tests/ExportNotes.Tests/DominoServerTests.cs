/*
 * Tests that drive the Domino server path of the migration screens. The logOn helper deletes the
 * Domino state file, then steps from the option screen to the logon screen and connects, so each
 * test starts from the same two mailboxes. One test checks that the logon entries come back
 * through the state file and through a serialized SerializeFilterObject, with the password not
 * stored as plain text. The other two select mailboxes, build a StatusReport and run it to the
 * end, then read the stores that were written, either PST files in a folder or an Exchange store
 * file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace PrinoVex.MailMigration.Tests
{
    public class DominoServerTests
    {
        // Option screen -> Domino server way -> server and password -> Connect: the mailboxes of the Domino server.
        private static LogonUserControl logOn(MainForm p_objMainForm)
        {
            // Without this delete, the logon screen could open with entries that an earlier test
            // left in the state file.
            File.Delete(Path.Combine(System.Windows.Forms.Application.StartupPath, LogonUserControl.m_strDominoDataFile));
            OptionUsrControls objOptionCntrl = new OptionUsrControls(p_objMainForm, true, "DominoServer");
            p_objMainForm.pnlMainBody.Controls.Clear();
            p_objMainForm.pnlMainBody.Controls.Add(objOptionCntrl);
            // Next replaces the panel's content with the logon control, which is why the next line
            // casts Controls[0].
            TestData.Click(objOptionCntrl, "btnNext");
            LogonUserControl objLogonCntrl = (LogonUserControl)p_objMainForm.pnlMainBody.Controls[0];
            objLogonCntrl.txtDominoServer.Text = "localhost";
            objLogonCntrl.txtDominoPassword.Text = "Password1";
            // Connect fills m_objDominoDataTable with one row per mailbox, and the assert below
            // expects exactly two, in this order.
            objLogonCntrl.btnConnect.PerformClick();
            List<string> objMailboxes = new List<string>();
            foreach (DataRow objRow in objLogonCntrl.m_objDominoDataTable.Rows)
                objMailboxes.Add(objRow["Mailbox"].ToString());
            Assert.Equal(new string[] { "aberg", "bholm" }, objMailboxes);
            return objLogonCntrl;
        }

        // ... -> Previous -> Next: the entries come back from the state files, which hold no password in the clear.
        [Fact]
        public void StateFilesHoldNoPasswordInTheClear()
        {
            MainForm objMainForm = new MainForm();
            objMainForm.Show();
            // After Previous, the state file exists on disk, and the assert reads it as text; a
            // plain password would appear in it as a substring.
            logOn(objMainForm).btnPrevious.PerformClick();
            Assert.DoesNotContain("Password1", File.ReadAllText(Path.Combine(System.Windows.Forms.Application.StartupPath, LogonUserControl.m_strDominoDataFile)));
            // Going Next again rebuilds the logon screen from the state file, so the password box
            // and both rows must come back in their readable form.
            TestData.Click(objMainForm.pnlMainBody.Controls[0], "btnNext");
            LogonUserControl objLogonCntrl = (LogonUserControl)objMainForm.pnlMainBody.Controls[0];
            Assert.Equal("Password1", objLogonCntrl.txtDominoPassword.Text);
            Assert.Equal(2, objLogonCntrl.m_objDominoDataTable.Rows.Count);
            objMainForm.Close();

            // This part runs without any screen: it checks that a SerializeFilterObject serialized
            // by BinaryFormatter hides the password and still returns it through a
            // StateFileBinder.
            SerializeFilterObject objFilter = new SerializeFilterObject();
            objFilter.strDominoPassword = "Secret42";
            MemoryStream objStream = new MemoryStream();
            new BinaryFormatter().Serialize(objStream, objFilter);
            // The bytes are decoded as UTF-8 only to search for the password as text.
            Assert.DoesNotContain("Secret42", Encoding.UTF8.GetString(objStream.ToArray()));
            objStream.Position = 0;
            // StateFileBinder lets this type through because its full name is in the binder's
            // list.
            Assert.Equal("Secret42", ((SerializeFilterObject)new BinaryFormatter { Binder = new StateFileBinder() }.Deserialize(objStream)).strDominoPassword);
        }

        // ... -> two mailboxes chosen -> the StatusReport that Convert opens, run to its end: one PST each.
        [Fact]
        public void MailboxesToPst()
        {
            string strFolder = TestData.NewFolder();
            MainForm objMainForm = new MainForm();
            objMainForm.Show();
            LogonUserControl objLogonCntrl = logOn(objMainForm);
            NSFManager objNSFManager = new NSFManager();
            objNSFManager.connectToDomino("Password1", "localhost");
            // The assert checks the result of a second connect on the same manager, made after the
            // first.
            Assert.True(objNSFManager.connectToDomino("Password1", "localhost"));
            foreach (DataRow objRow in objLogonCntrl.m_objDominoDataTable.Rows)
                objRow["Select"] = true;
            objLogonCntrl.txtDestination.Text = strFolder;
            // A null Exchange argument here goes with the PST case, where the output lands in
            // txtDestination as one <mailbox>.pst per mailbox.
            StatusReport objStatusReport = objLogonCntrl.newStatusReport(objLogonCntrl.getSelectedMailboxes(), null);
            // Reading Handle makes WinForms create the window handle without showing the form.
            IntPtr objHandle = objStatusReport.Handle;
            objStatusReport.runDominoMigration();
            objMainForm.Close();
            // An empty current grid and two completed rows mean both mailboxes finished.
            Assert.Equal(0, objStatusReport.grdvwCurrent.Rows.Count);
            Assert.Equal(2, objStatusReport.grdvwComplete.Rows.Count);
            foreach (string strMailbox in new string[] { "aberg", "bholm" })
            {
                XDocument objPst = TestData.ReadStore(Path.Combine(strFolder, strMailbox + ".pst"));
                foreach (string strFolderName in new string[] { "Inbox", "Contact", "Calendar", "Tasks" })
                    Assert.NotEmpty(TestData.Items(objPst, strFolderName));
            }
            Assert.Contains(TestData.Items(TestData.ReadStore(Path.Combine(strFolder, "aberg.pst")), "Contact"), i => TestData.Prop(i, "Email1Address") == "anna.berg@example.com");
            // bholm's folder Archive\2023 has no folder Archive above it: its mail goes into a folder 2023 at the top.
            Assert.NotEmpty(TestData.Items(TestData.ReadStore(Path.Combine(strFolder, "bholm.pst")), "2023"));
        }

        // ... -> one mailbox chosen -> Exchange values checked -> the StatusReport that Convert opens, run to its end.
        [Fact]
        public void MailboxToExchange()
        {
            MainForm objMainForm = new MainForm();
            objMainForm.Show();
            LogonUserControl objLogonCntrl = logOn(objMainForm);
            objLogonCntrl.m_objDominoDataTable.Rows[0]["Select"] = true;
            objLogonCntrl.txtExchServer.Text = "localhost";
            objLogonCntrl.txtExchDomain.Text = "localhost";
            objLogonCntrl.txtExchStore.Text = "Mailbox Store (LOCALHOST)";
            objLogonCntrl.txtExchUser.Text = "CN=Administrator,CN=Users,DC=localhost,DC=com";
            objLogonCntrl.txtExchPassword.Text = "Password1";
            ExchangeInfoClass objExchInfo = objLogonCntrl.checkExchangeServer();
            Assert.NotNull(objExchInfo);
            // The Exchange output is read from ExchangeStores\<server>\<mailbox>.pst under the
            // base directory, and it is deleted first so that only this run's items are checked.
            string strStorePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExchangeStores", "localhost", "aberg.pst");
            File.Delete(strStorePath);
            StatusReport objStatusReport = objLogonCntrl.newStatusReport(objLogonCntrl.getSelectedMailboxes(), objExchInfo);
            IntPtr objHandle = objStatusReport.Handle;
            objStatusReport.runDominoMigration();
            objMainForm.Close();
            Assert.Equal(0, objStatusReport.grdvwCurrent.Rows.Count);
            Assert.Equal("aberg", objStatusReport.grdvwComplete.Rows[0].Cells[0].Value);
            XDocument objMailbox = TestData.ReadStore(strStorePath);
            // The Exchange store is checked for a "Contacts" folder, whereas the PST test checks
            // for "Contact".
            foreach (string strFolderName in new string[] { "Inbox", "Contacts", "Calendar", "Tasks" })
                Assert.NotEmpty(TestData.Items(objMailbox, strFolderName));
        }
    }
}
