/*
 * Checks how the sample NSF is read: directly through BulkNSFManager.ReadNsf, and through the View
 * item of the file list's context menu, which uses a background worker and a progress form. The
 * second test pumps messages itself and uses a 1 ms timer to gather every progress form that
 * appears. Counting these forms shows whether each View produced exactly one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PrinoVex.MailMigration.Tests
{
    public class ReadNsfTests
    {
        private static int count(DataTable p_objTable, string p_strColumn, string p_strValue)
        {
            // Convert.ToString turns DBNull into an empty string, so empty cells match only when
            // the wanted value is "".
            return p_objTable.Rows.Cast<DataRow>().Count(r => Convert.ToString(r[p_strColumn]) == p_strValue);
        }

        // BulkNSFManager.ReadNsf as the preview calls it fills the tables of BulkNSFClass.
        [Fact]
        public void ReadNsfFillsTheTablesWithTheSampleDocuments()
        {
            BulkNSFClass objNsfClass = new BulkNSFManager().ReadNsf(TestData.CopyOfSample(TestData.NewFolder()));
            Assert.Equal(20, count(objNsfClass.objMailTable, "Folder_Name", "Inbox"));
            Assert.Equal(1, count(objNsfClass.objContactsTable, "LastName", "Dahl"));
            Assert.Equal(1, objNsfClass.objToDoTable.Rows.Count);
            Assert.Equal(2, objNsfClass.objCalenderTable.Rows.Count);
            Assert.Equal(1, objNsfClass.objGroupTable.Rows.Count);
        }

        // Right-click View on the file list: the worker reads the NSF into the progress form, which
        // closes, and the screen is usable again; a second View reads it once more, not twice.
        [Fact]
        public void ViewFromTheContextMenuReadsTheNsfOnceEachTime()
        {
            MainForm objMainForm = new MainForm();
            objMainForm.Show();
            BulkMigrationUsrCntrl objBulkCntrl = TestData.RestoredFileList(objMainForm, "NsfToPst", TestData.CopyOfSample(TestData.NewFolder()), "Sample");
            DataGridView objGrid = (DataGridView)objBulkCntrl.Controls.Find("NSfGridView", true)[0];
            objGrid.Rows[0].Selected = true;
            // The private worker is read by reflection. If the field is renamed, GetValue fails on
            // null, and the test breaks before any View is clicked.
            BackgroundWorker objWorker = (BackgroundWorker)typeof(BulkMigrationUsrCntrl).GetField("loadNSFThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objBulkCntrl);
            HashSet<Form> setProgressForms = new HashSet<Form>();
            System.Windows.Forms.Timer objTimer = new System.Windows.Forms.Timer();
            objTimer.Interval = 1;
            // The HashSet counts a form once, however many ticks see it while it stays open.
            objTimer.Tick += delegate { setProgressForms.UnionWith(Application.OpenForms.OfType<BulkFormProgress>()); };
            objTimer.Start();
            for (int iView = 1; iView <= 2; iView++)
            {
                // The first item of the grid's context menu is the View command.
                objGrid.ContextMenuStrip.Items[0].PerformClick();
                DateTime dtEnd = DateTime.Now.AddSeconds(30);
                // The loop waits until the worker is idle, a new progress form has been seen for
                // this View, and the list control is enabled again, giving up after 30 seconds.
                // DoEvents lets the timer ticks and the worker's completion events run on this
                // thread. On timeout, the assertions below fail.
                while ((objWorker.IsBusy || setProgressForms.Count < iView || !objBulkCntrl.Enabled) && DateTime.Now < dtEnd)
                    Application.DoEvents();
                // A short pause and one more DoEvents give a closing progress form time to go
                // before the test checks that none is open.
                Thread.Sleep(300);
                Application.DoEvents();
                // After the second View the count must be 2, one new progress form for each View,
                // not two.
                Assert.Equal(iView, setProgressForms.Count);
                Assert.True(objBulkCntrl.Enabled);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is BulkFormProgress);
            }
            objTimer.Stop();
            objMainForm.Close();
        }
    }
}
