/*
 * Runs the NSF-to-PST route on a copy of the sample NSF and checks the PST and report it writes.
 * xUnit creates a new instance for each test, so each test gets its own main form, shown in the
 * constructor, and its own temporary folder. The convert helper restores the file list, clicks
 * Next, lets the test set filters, runs the status report on the test thread, closes the form and
 * returns Sample.pst as XML. The tests check item counts, folders, date and folder filters,
 * encryption removal and the Previous button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace PrinoVex.MailMigration.Tests
{
    public class NsfToPstTests
    {
        private readonly MainForm m_objMainForm = new MainForm();
        private readonly string m_strFolder = TestData.NewFolder();

        public NsfToPstTests()
        {
            m_objMainForm.Show();
        }

        // File list -> Next -> filter screen -> the StatusReport that Convert opens, run to its end.
        private XDocument convert(Action<FilterUsrCntrl> p_objChoose)
        {
            // The NSF copy and the output share one folder, so Sample.pst and Sample_Report.csv
            // are written beside Sample.nsf.
            BulkMigrationUsrCntrl objBulkCntrl = TestData.RestoredFileList(m_objMainForm, "NsfToPst", TestData.CopyOfSample(m_strFolder), "Sample");
            TestData.Click(objBulkCntrl, "ExportToPst_btn");
            FilterUsrCntrl objFilterCntrl = (FilterUsrCntrl)m_objMainForm.pnlMainBody.Controls[0];
            objFilterCntrl.txtDestination.Text = m_strFolder;
            // The callback runs after the destination is set and before the state snapshot, so the
            // filters it sets reach the report.
            p_objChoose(objFilterCntrl);
            SerializeFilterObject objState = objFilterCntrl.getFilterState();
            StatusReport objStatusReport = new StatusReport("NsfToPst", objState, FilterUsrCntrl.getExportFilterOptions(objState), null, true, false, false, false);
            IntPtr objHandle = objStatusReport.Handle;
            objStatusReport.runMigration();
            Assert.Equal(0, objStatusReport.grdvwCurrent.Rows.Count);
            Assert.Equal("Sample", objStatusReport.grdvwComplete.Rows[0].Cells[0].Value);
            // The OK button has to be enabled once the run ends.
            Assert.True(objStatusReport.btnOk.Enabled);
            m_objMainForm.Close();
            return TestData.ReadStore(Path.Combine(m_strFolder, "Sample.pst"));
        }

        [Fact]
        public void StartToPstHoldsEveryKindOfItemWithinTheDemoLimit()
        {
            XDocument objPst = convert(delegate { });
            List<XElement> lstInbox = TestData.Items(objPst, "Inbox");
            // ReadNsfTests counts 20 Inbox documents in the sample. RestoredFileList sets
            // b_isDemoVer, and exactly 16 Inbox items are written.
            Assert.Equal(16, lstInbox.Count);
            Assert.Contains(lstInbox, i => i.Elements("attachment").Any(a => a.Attribute("fileName").Value == "agenda.txt"));
            foreach (string strFolder in new[] { "Sent Items", "Drafts", "Deleted Items", "Junk E-mail", "Projects", "Tasks", "Journal" })
                Assert.NotEmpty(TestData.Items(objPst, strFolder));
            List<XElement> lstContacts = TestData.Items(objPst, "Contacts");
            Assert.Contains(lstContacts, i => i.Attribute("messageClass").Value == "IPM.Contact");
            // The one distribution list must carry three members.
            Assert.Equal(3, lstContacts.Single(i => i.Attribute("messageClass").Value == "IPM.DistList").Elements("member").Count());
            Assert.Contains(TestData.Items(objPst, "Calendar"), i => i.Element("recurrence") != null);
            string[] arrReport = File.ReadAllLines(Path.Combine(m_strFolder, "Sample_Report.csv"));
            // The report must hold this exact line, pairing the 20 read with the 16 written.
            Assert.Contains("Inbox,20,16", arrReport);
        }

        [Fact]
        public void DateFilterAndExcludedFolderLeaveTheirItemsOut()
        {
            XDocument objPst = convert(delegate (FilterUsrCntrl p_objFilter)
            {
                p_objFilter.chkMailDate.Checked = true;
                p_objFilter.dtpMailFrom.Value = new DateTime(2024, 1, 1);
                p_objFilter.dtpMailTo.Value = new DateTime(2024, 1, 10);
                p_objFilter.chkExcludeFolders.Checked = true;
                p_objFilter.txtExcludeFolders.Text = "Projects";
            });
            List<XElement> lstInbox = TestData.Items(objPst, "Inbox");
            // At least one item must be kept, and fewer than the 16 written without a filter.
            Assert.InRange(lstInbox.Count, 1, 15);
            // An upper bound of 11 January midnight lets any time on 10 January pass. ReceivedTime
            // is used when present, otherwise SentOn. If both are missing, DateTime.Parse throws
            // ArgumentNullException.
            Assert.All(lstInbox, i => Assert.InRange(DateTime.Parse(TestData.Prop(i, "ReceivedTime") ?? TestData.Prop(i, "SentOn")), new DateTime(2024, 1, 1), new DateTime(2024, 1, 11)));
            // Only folders directly under the store root are checked for the excluded name.
            Assert.DoesNotContain(objPst.Root.Elements("folder"), f => f.Attribute("name").Value == "Projects");
        }

        [Fact]
        public void DateFiltersKeepTheirFirstAndLastDayAndExcludeOnlyTheNamedFolder()
        {
            XDocument objPst = convert(delegate (FilterUsrCntrl p_objFilter)
            {
                p_objFilter.chkMailDate.Checked = true;
                p_objFilter.dtpMailFrom.Value = new DateTime(2024, 1, 8);
                p_objFilter.dtpMailTo.Value = new DateTime(2024, 1, 9);
                p_objFilter.chkCalendarDate.Checked = true;
                p_objFilter.dtpCalendarFrom.Value = p_objFilter.dtpCalendarTo.Value = new DateTime(2024, 2, 6);
                p_objFilter.chkToDoDate.Checked = true;
                p_objFilter.dtpToDoFrom.Value = p_objFilter.dtpToDoTo.Value = new DateTime(2024, 2, 1);
                p_objFilter.chkExcludeFolders.Checked = true;
                // "Project" is only a prefix of "Projects", so the assertions below expect both
                // Projects and Projects\2024 to keep their items.
                p_objFilter.txtExcludeFolders.Text = "Project";
            });
            // A range of 8 to 9 January keeps exactly these two notes, which shows that both ends
            // are inclusive.
            Assert.Equal(new[] { "Weekly note 6", "Weekly note 7" }, TestData.Items(objPst, "Inbox").Select(i => TestData.Prop(i, "Subject")).OrderBy(s => s));
            Assert.Equal("Project kickoff", TestData.Prop(TestData.Items(objPst, "Projects").Single(), "Subject"));
            Assert.Equal("Budget 2024", TestData.Prop(TestData.Items(objPst, "Projects\\2024").Single(), "Subject"));
            Assert.Equal("Design review", TestData.Prop(TestData.Items(objPst, "Calendar").Single(), "Subject"));
            Assert.Equal("Send the budget", TestData.Prop(TestData.Items(objPst, "Tasks").Single(), "Subject"));
            Assert.Null(TestData.Prop(TestData.Items(objPst, "Contacts").First(i => i.Attribute("messageClass").Value == "IPM.Contact"), "Anniversary"));
        }

        [Fact]
        public void RemoveEncryptionSavesTheNsfWithoutItsSeals()
        {
            convert(delegate (FilterUsrCntrl p_objFilter) { p_objFilter.chkRemoveEncryption.Checked = true; });
            // The NSF copy is read after conversion, so removing encryption must rewrite that file
            // in place.
            string strNsf = File.ReadAllText(Path.Combine(m_strFolder, "Sample.nsf"));
            Assert.DoesNotContain("SecretEncryptionKeys", strNsf);
            Assert.DoesNotContain("$Seal", strNsf);
        }

        [Fact]
        public void PreviousFromTheFilterScreenShowsTheListAgain()
        {
            string strNsfPath = TestData.CopyOfSample(m_strFolder);
            // Next, then Previous on the filter screen, which replaced the file list on the panel.
            TestData.Click(TestData.RestoredFileList(m_objMainForm, "NsfToPst", strNsfPath, "Sample"), "ExportToPst_btn");
            TestData.Click(m_objMainForm.pnlMainBody.Controls[0], "btnPrevious");
            BulkMigrationUsrCntrl objBulkCntrl = (BulkMigrationUsrCntrl)m_objMainForm.pnlMainBody.Controls[0];
            // Find with true searches nested controls. Indexing [0] throws if the grid is missing.
            DataGridView objGrid = (DataGridView)objBulkCntrl.Controls.Find("NSfGridView", true)[0];
            // Cell 0 of the first row must hold the same NSF path that was restored.
            Assert.Equal(strNsfPath, objGrid.Rows[0].Cells[0].Value);
            m_objMainForm.Close();
        }
    }
}
