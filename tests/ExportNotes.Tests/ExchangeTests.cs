/*
 * Tests of the Exchange side. The result codes from CheckExchangeValidation are checked against an
 * LDAP server on the local machine, which is started first if nothing listens on port 389. An NSF
 * file is converted to a mailbox by passing through the restored file list, the filter screen and
 * a StatusReport, and the mailbox is then read through a Redemption RDOSession. convertToJohn
 * returns the mailbox folders keyed by backslash path and leaves the session logged on, so each
 * caller calls Logoff.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using Redemption;
using Xunit;

namespace PrinoVex.MailMigration.Tests
{
    public class ExchangeTests
    {
        // The directory stand-in (slapd on 127.0.0.1:389): .ci/run starts it; started here when nothing listens.
        private static void startDirectory()
        {
            // A TCP connection that succeeds means a server already listens; a SocketException
            // means nothing does, and the script is started instead.
            try { new TcpClient("127.0.0.1", 389).Close(); return; }
            catch (SocketException) { }
            // The script path is five directory levels above the base directory, and the test
            // waits for sh to exit before it goes on.
            string strScript = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "ldap", "start-slapd.sh"));
            Process.Start(new ProcessStartInfo("sh", "\"" + strScript + "\"") { UseShellExecute = false }).WaitForExit();
        }

        private static FilterUsrCntrl filterScreen(MainForm p_objMainForm, string p_strNsfPath, string p_strMailbox, string p_strPassword)
        {
            BulkMigrationUsrCntrl objBulkCntrl = TestData.RestoredFileList(p_objMainForm, "NsfToExchange", p_strNsfPath, p_strMailbox);
            // This click moves the panel to the filter screen for the NsfToExchange path.
            TestData.Click(objBulkCntrl, "ExportToPst_btn");
            FilterUsrCntrl objFilterCntrl = (FilterUsrCntrl)p_objMainForm.pnlMainBody.Controls[0];
            objFilterCntrl.txtExchServer.Text = "localhost";
            objFilterCntrl.txtExchDomain.Text = "localhost";
            objFilterCntrl.txtExchStore.Text = "Mailbox Store (LOCALHOST)";
            objFilterCntrl.txtExchUser.Text = "CN=Administrator,CN=Users,DC=localhost,DC=com";
            objFilterCntrl.txtExchPassword.Text = p_strPassword;
            return objFilterCntrl;
        }

        [Fact]
        public void DirectoryChecks()
        {
            startDirectory();
            CheckExchangeValidation objValidation = new CheckExchangeValidation();
            // A correct logon returns "NO_ERROR" and sets m_strHomeMDBPath to a name that starts
            // with the store's CN; a wrong password gives "LOG_ON_FAILURE" and an unknown domain
            // gives "DOMAIN_NAME_INVALID".
            Assert.Equal("NO_ERROR", objValidation.connectToExchange("localhost", "localhost", "Mailbox Store (LOCALHOST)", "CN=Administrator,CN=Users,DC=localhost,DC=com", "Password1"));
            Assert.StartsWith("CN=Mailbox Store (LOCALHOST),", objValidation.m_strHomeMDBPath);
            Assert.Equal("LOG_ON_FAILURE", new CheckExchangeValidation().connectToExchange("localhost", "localhost", "Mailbox Store (LOCALHOST)", "CN=Administrator,CN=Users,DC=localhost,DC=com", "wrong"));
            Assert.Equal("DOMAIN_NAME_INVALID", new CheckExchangeValidation().connectToExchange("localhost", "nosuchdomain", "Mailbox Store (LOCALHOST)", "CN=Administrator,CN=Users,DC=localhost,DC=com", "Password1"));
        }

        // File list with mailbox "john" -> Next -> Exchange values -> the StatusReport that Convert opens, run to its end.
        private static Dictionary<string, RDOFolder> convertToJohn(Action<FilterUsrCntrl> p_objChoose, out RDOSession p_objSession)
        {
            startDirectory();
            MainForm objMainForm = new MainForm();
            objMainForm.Show();
            FilterUsrCntrl objFilterCntrl = filterScreen(objMainForm, TestData.CopyOfSample(TestData.NewFolder()), "john", "Password1");
            // The callback runs before the Exchange check and before getFilterState, so any
            // filters it sets are part of the state that the StatusReport gets.
            p_objChoose(objFilterCntrl);
            ExchangeInfoClass objExchInfo = objFilterCntrl.checkExchangeServer();
            Assert.NotNull(objExchInfo);
            string strStorePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExchangeStores", "localhost", "john.pst");
            File.Delete(strStorePath);

            SerializeFilterObject objState = objFilterCntrl.getFilterState();
            // Both the state and the export options passed here are taken from the same filter
            // screen.
            StatusReport objStatusReport = new StatusReport("NsfToExchange", objState, FilterUsrCntrl.getExportFilterOptions(objState), objExchInfo, false, false, false, false);
            IntPtr objHandle = objStatusReport.Handle;
            objStatusReport.runMigration();
            Assert.Equal(0, objStatusReport.grdvwCurrent.Rows.Count);
            Assert.Equal(1, objStatusReport.grdvwComplete.Rows.Count);
            objMainForm.Close();

            p_objSession = new RDOSession();
            p_objSession.LogonExchangeMailbox("john", "localhost");
            Dictionary<string, RDOFolder> objFolders = new Dictionary<string, RDOFolder>();
            // Folders are collected from below the IPM root of every store in the session.
            foreach (RDOExchangeMailboxStore objStore in p_objSession.Stores)
                addFolders(objStore.IPMRootFolder, "", objFolders);
            foreach (KeyValuePair<string, RDOFolder> objPair in objFolders)
                Console.WriteLine(objPair.Key + " = " + objPair.Value.Items.Count);
            return objFolders;
        }

        [Fact]
        public void NsfToExchangeMailbox()
        {
            RDOSession objSession;
            Dictionary<string, RDOFolder> objFolders = convertToJohn(delegate { }, out objSession);
            // "Projects\\2024" is a nested folder whose key addFolders builds by joining the names
            // with a backslash.
            foreach (string strFolder in new string[] { "Inbox", "Sent Items", "Projects\\2024", "Contacts", "Calendar", "Tasks", "Journal" })
                Assert.True(objFolders.ContainsKey(strFolder) && objFolders[strFolder].Items.Count > 0, strFolder);
            RDORecurrencePattern objPattern = ((RDOAppointmentItem)objFolders["Calendar"].Items.Find("[Subject] = 'Team stand-up'")).GetRecurrencePattern();
            Assert.Equal(rdoRecurrenceType.olRecursWeekly, objPattern.RecurrenceType);
            Assert.Equal(new DateTime(2024, 2, 26), objPattern.PatternEndDate.Date);
            Assert.Equal("The agenda is attached.", ((RDOMail)objFolders["Inbox"].Items.Find("[Subject] = 'Agenda attached'")).Body);
            objSession.Logoff();
        }

        [Fact]
        public void DateFiltersKeepTheirFirstAndLastDay()
        {
            RDOSession objSession;
            // Each date filter is set before the conversion; the calendar and to-do ranges are one
            // day long, with From equal to To.
            Dictionary<string, RDOFolder> objFolders = convertToJohn(delegate (FilterUsrCntrl p_objFilter)
            {
                p_objFilter.chkMailDate.Checked = true;
                p_objFilter.dtpMailFrom.Value = new DateTime(2024, 1, 4);
                p_objFilter.dtpMailTo.Value = new DateTime(2024, 1, 10);
                p_objFilter.chkCalendarDate.Checked = true;
                p_objFilter.dtpCalendarFrom.Value = p_objFilter.dtpCalendarTo.Value = new DateTime(2024, 2, 6);
                p_objFilter.chkToDoDate.Checked = true;
                p_objFilter.dtpToDoFrom.Value = p_objFilter.dtpToDoTo.Value = new DateTime(2024, 2, 1);
            }, out objSession);
            // The count and the finds below are met only when items dated on the first or last day
            // of a range are kept.
            Assert.Equal(2, objFolders["Sent Items"].Items.Count);
            Assert.NotNull(objFolders["Inbox"].Items.Find("[Subject] = 'Weekly note 8'"));
            Assert.NotNull(objFolders["Calendar"].Items.Find("[Subject] = 'Design review'"));
            Assert.NotNull(objFolders["Tasks"].Items.Find("[Subject] = 'Send the budget'"));
            objSession.Logoff();
        }

        private static void addFolders(RDOFolder p_objFolder, string p_strPath, Dictionary<string, RDOFolder> p_objFolders)
        {
            foreach (RDOFolder objFolder in p_objFolder.Folders)
            {
                // A top-level folder is keyed by its bare name, and a child of "Projects" becomes
                // "Projects\<child>".
                string strPath = p_strPath == "" ? objFolder.Name : p_strPath + "\\" + objFolder.Name;
                // The indexer replaces an existing key, so when two stores have the same path, the
                // folder seen last wins.
                p_objFolders[strPath] = objFolder;
                addFolders(objFolder, strPath, p_objFolders);
            }
        }
    }
}
