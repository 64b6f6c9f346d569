/*
 * Starts the built program as a separate mono process to check its single-instance lock, and
 * builds the main window to check what its constructor sets up.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PrinoVex.Gadgets;
using Xunit;

namespace PrinoVex.MailMigration.Tests
{
    public class StartTests
    {
        // Program.Main starts the main window only when no other instance runs:
        // a running program holds the instance lock, and a second start sees it.
        [Fact]
        public void SecondStartSeesTheRunningProgram()
        {
            string strExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExportNotes.exe");
            // Removing a leftover lock file means only the process started below can create it.
            File.Delete(Util.m_strInstanceLockPath);
            Process objFirst = Process.Start(new ProcessStartInfo("mono", "\"" + strExe + "\"") { UseShellExecute = false });
            try
            {
                // The test waits up to 100 × 100 ms, or 10 seconds, for the lock file, then three
                // more seconds before checking that the process is still running.
                for (int i = 0; i < 100 && !File.Exists(Util.m_strInstanceLockPath); i++)
                    Thread.Sleep(100);
                Thread.Sleep(3000);
                Assert.False(objFirst.HasExited);
                // While the first process runs, checkPrevInstance must report it.
                Assert.True(Util.checkPrevInstance());
            }
            finally
            {
                // The finally block kills the process even when an assertion fails, so it cannot
                // hold the lock for later tests.
                objFirst.Kill();
                objFirst.WaitForExit();
            }
            // Once the process has exited, the lock must no longer be reported.
            Assert.False(Util.checkPrevInstance());
        }

        [Fact]
        public void MainWindowHoldsTheBodyPanelAndTheLogEntry()
        {
            MainForm objMainForm = new MainForm();
            // The constructor must register the new form as MessageClass.objMailForm.
            Assert.Same(objMainForm, MessageClass.objMailForm);
            Assert.NotNull(objMainForm.pnlMainBody);
            Assert.True(objMainForm.checkLogFileToolStripMenuItem.Enabled);
            objMainForm.Dispose();
        }
    }
}
