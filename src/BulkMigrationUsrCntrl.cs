/*
 * Lets the user build a list of NSF files for a bulk migration step, give each file a mailbox name
 * when the option is "NsfToExchange", and then move on to the filter step. The add and remove
 * handlers keep three collections in step: the grid rows, the selectedNSF dictionary keyed by
 * path, and m_objSelNsfDataTable, which has a path column and a mailbox column. On Next, the table
 * is written to Migration.xml with every entry marked Pending. The demo flag, the table and the
 * dictionary are binary-serialized to MaintainBulkData.lnf beside the executable, and the main
 * panel is swapped for a FilterUsrCntrl. The two-argument constructor reads that file back to
 * rebuild the grid, so it depends on the Next handler having written it first. A background worker
 * lets one selected file be read through BulkNSFManager.ReadNsf while a progress form is shown,
 * with the work marshalled back to the UI thread through Invoke.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Xml;

namespace PrinoVex.MailMigration
{
    public partial class BulkMigrationUsrCntrl : UserControl
    {
        #region Local Variables

        /// <summary>
        /// Host form whose pnlMainBody is cleared and refilled whenever this step hands over to the
        /// previous or next step; Cancel closes it.
        /// </summary>
        private MainForm m_objMainForm;
        /// <summary>
        /// Created anew in startProgressBar each time a file is viewed, with this control passed
        /// in.
        /// </summary>
        private BulkNSFManager objBulkNsfManager;

        /// <summary>
        /// m_bIsDemoVersion comes from the constructor argument or from the saved state file.
        /// m_bIsSpecialChar is set by the cell-edit check and by checkMailBoxNames, and the Next
        /// handler reads it to refuse moving on.
        /// </summary>
        private bool m_bIsDemoVersion, m_bIsSpecialChar, m_bIsDuplicate;
        /// <summary>
        /// Counts the files added through AddNsf in demo mode; Remove sets it back to 0 in demo
        /// mode.
        /// </summary>
        private int m_iDemoPstCnt = 0;
        /// <summary>
        /// "NsfToPst" hides the mailbox column. "NsfToExchange" makes mailbox names required. The
        /// value is written as the Type attribute of Migration.xml and passed on to the previous
        /// and next steps.
        /// </summary>
        private string m_strOptionSelected = null;
        /// <summary>
        /// Remove and the cell-edit handler address this table by the grid's row index, so its rows
        /// must stay in the same order as the grid's rows.
        /// </summary>
        private DataTable m_objSelNsfDataTable;
        
        /// <summary>
        /// Create object for writing xml file
        /// </summary>
        private XmlTextWriter objManifestWriter = null;

        public ExportFilterOptions ExportFilter;

        /// <summary>
        /// Shared by every instance and assigned once in the static constructor.
        /// </summary>
        public static log4net.ILog m_objLogFile;

        #endregion

        #region Delegates

        /// <summary>
        /// Delegates from worker thread to update NSF file & folder list in main thread
        /// </summary>
        /// <param name="NSFTable"></param>
        public delegate void AddInitialRowDelegate(string AddInitialRow);
        public delegate void UpdateDataGridControlDel(DataTable NSFTable);

        #endregion

        /// <summary>
        /// To store selected nsf files
        /// </summary>
        private ListDictionary selectedNSF = new ListDictionary();

        /// <summary>
        /// Runs once before the type is first used, so the logger exists before any instance
        /// handler writes to it.
        /// </summary>
        static BulkMigrationUsrCntrl()
        {
            m_objLogFile = log4net.LogManager.GetLogger("BulkMigrationCntrl");
        }

        #region ExportToPst_btn_Click
        /// <summary>
        /// Validate the selected NSF files and mailbox names, save the migration data
        /// and move on to the filter options.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportToPst_btn_Click(object sender, EventArgs e)
        {
            // Any exception in the steps below is only logged. The user stays on this step with no
            // message, and steps that already ran, such as the XML write, are not undone.
            try
            {
                
                bool bIsEmpty = false;
                if (selectedNSF.Count == 0)
                {
                    MessageBox.Show("Please select NSF file(s) to proceed further", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }                

                // Mailbox names are checked only for this option; for "NsfToPst" the column is
                // hidden and each name keeps its default taken from the file name.
                if (m_strOptionSelected == "NsfToExchange")
                {
                    // Returns true when any row has an empty name. As a side effect it also raises
                    // m_bIsSpecialChar, which the next test reads; that flag may also still be set
                    // by an earlier cell edit.
                    bIsEmpty = checkMailBoxNames();

                    if (bIsEmpty)
                    {
                        MessageBox.Show("Please enter the mailbox names in the table corresponding to each NSF name.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    if (m_bIsSpecialChar)
                    {
                        MessageBox.Show("Please enter only alphabets from {A to Z} or {a to z}", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                // Exceptions inside the XML writer are caught there, so this sequence continues to
                // the serialization even if Migration.xml could not be written.
                createMigrationXmlFile();


                // Serialize the hashtable and save it to the disk
                SerializeBulkMigrationClass obj = new SerializeBulkMigrationClass();
                obj.b_isDemoVer = m_bIsDemoVersion;
                obj.objSelNsfDataTable = m_objSelNsfDataTable;
                obj.objLstOfNsf = selectedNSF;
                
                // The old state file is removed first so the new one holds only the current
                // selection.
                if (File.Exists(System.IO.Path.Combine(Application.StartupPath, "MaintainBulkData.lnf")))
                {
                    File.Delete(System.IO.Path.Combine(Application.StartupPath, "MaintainBulkData.lnf"));
                }

                Stream stream = File.Open(System.IO.Path.Combine(Application.StartupPath, "MaintainBulkData.lnf"),
                    FileMode.Create);

                // BinaryFormatter writes the whole object graph, including the DataTable and the
                // ListDictionary. The two-argument constructor reads this file back through a
                // StateFileBinder.
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();


                bformatter.Serialize(stream, obj);
                stream.Close();

                
                // Passed as the last constructor argument of FilterUsrCntrl.
                bool bIsBulkPst = true;
                
                // Clearing the panel takes this control out of view; the filter control then fills
                // the whole panel.
                m_objMainForm.pnlMainBody.Controls.Clear();

                FilterUsrCntrl objFilterCntrl = new FilterUsrCntrl(m_bIsDemoVersion, m_strOptionSelected, m_objMainForm, bIsBulkPst);
                objFilterCntrl.Dock = DockStyle.Fill;
                m_objMainForm.pnlMainBody.Controls.Add(objFilterCntrl);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class -> btnNextClick() [ExportToPst_btn_Click]:  On " + ex.Message);
            }
        }
        #endregion

        #region AddNsf_btn_Click
        /// <summary>
        /// Add the selected NSF file to the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddNsf_btn_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog is set up again on every click, so an earlier choice of file name
                // does not carry over.
                openNsfFileDialog.Multiselect = true;
                openNsfFileDialog.FileName = "";
                openNsfFileDialog.DefaultExt = ".nsf";
                openNsfFileDialog.Filter = "NSF Files (*.nsf)|*.nsf";

                // Cancel leaves the list unchanged.
                if (openNsfFileDialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }
                foreach (string nsfPath in openNsfFileDialog.FileNames)
                {
                    // The demo checks run for each file before the duplicate check. The size limit
                    // comes from the "SzLimit" app setting and is compared with the file length in
                    // bytes. A file at or above the limit ends the whole loop, so later files in
                    // the same selection are not added.
                    if (m_bIsDemoVersion)
                    {
                        FileInfo info = new FileInfo(nsfPath);
                        long sz = info.Length;
                        long _fileSzLimit = Convert.ToInt64(System.Configuration.ConfigurationManager.AppSettings.Get("SzLimit"));

                        if (sz >= _fileSzLimit)
                        {
                            MessageBox.Show("Demo version Limitation : Allow NSF file having size less than 500 MB.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }


                        // Demo version Limitation : Allow only 1 NSF file to export.
                        m_iDemoPstCnt = m_iDemoPstCnt + 1;

                        // Tracing the counter: at 0, the first file raises it to 1 and passes; a
                        // second file, in the same or a later selection, raises it to 2 and is
                        // refused until Remove resets it. A grid that already holds one row also
                        // refuses the file.
                        if (m_iDemoPstCnt > 1 || NSfGridView.Rows.Count == 1)
                        {
                            MessageBox.Show("Demo version Limitation : Allow only 1 NSF file to export.", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            Remove_btn.Enabled = true;
                            return;
                        }

                    }

                    // Duplicates are matched on the exact path string used as the dictionary key.
                    // A duplicate shows a message and is skipped, and the loop moves on to the
                    // next file.
                    if (selectedNSF.Contains(nsfPath))
                    {

                        MessageBox.Show("Selected NSF file is already added in the list.");
                        continue;
                    }
                    FileInfo information = new FileInfo(nsfPath);
                    // The same path and default name are appended to the grid, the dictionary and
                    // the table in the same order, which keeps their row indexes aligned. For
                    // example, "C:\data\archive.nsf" gets the name "archive".
                    NSfGridView.Rows.Add(nsfPath, System.IO.Path.GetFileNameWithoutExtension(nsfPath));
                    selectedNSF.Add(nsfPath, System.IO.Path.GetFileNameWithoutExtension(nsfPath));
                    m_objSelNsfDataTable.Rows.Add(nsfPath, System.IO.Path.GetFileNameWithoutExtension(nsfPath));
                }
                // Enabled after the loop even when every chosen file was a duplicate.
                Remove_btn.Enabled = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : AddNsf_btn_Click() :  On " + ex.StackTrace + ex.Message);
            }


        }
        #endregion

        #region AddFolder_btn_Click
        /// <summary>
        /// Add Folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddFolder_btn_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog result is not checked; an empty SelectedPath is what stops the
                // handler.
                NSFFolderBrowserDialog.ShowDialog();

                if (NSFFolderBrowserDialog.SelectedPath == "")
                {
                    return;
                }

                string NSFSelectedPath = NSFFolderBrowserDialog.SelectedPath;
                // Searches the chosen folder and all of its subfolders.
                string[] NSFFileNames = Directory.GetFiles(NSFSelectedPath, "*.nsf", SearchOption.AllDirectories);

                foreach (string NSFPath in NSFFileNames)
                {
                    bool bPresent = false;

                    // Duplicates are found by comparing against grid column 0 rather than the
                    // dictionary, scanning every row.
                    foreach (DataGridViewRow row in NSfGridView.Rows)
                    {
                        if (row.Cells[0].Value.ToString() == NSFPath)
                        {
                            bPresent = true;
                        }
                    }
                    if (bPresent)
                    {
                        MessageBox.Show("NSF file named \"" + NSFPath + "\" is already present in the list.");
                        continue;
                    }

                    FileInfo NSFPathInformation = new FileInfo(NSFPath);
                    NSfGridView.Rows.Add(NSFPath,
                                        System.IO.Path.GetFileNameWithoutExtension(NSFPath));
                    // Unlike AddNsf, this path applies no demo limits; in demo mode the Load
                    // handler disables the button instead.
                    selectedNSF.Add(NSFPath, System.IO.Path.GetFileNameWithoutExtension(NSFPath));

                    // add selected to datatable
                    m_objSelNsfDataTable.Rows.Add(NSFPath,
                                        System.IO.Path.GetFileNameWithoutExtension(NSFPath));
                }

                Remove_btn.Enabled = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : AddFolder_btn_Click() :  On " + ex.StackTrace + ex.Message);
            }
        }
        #endregion

        #region Remove_btn_Click
        /// <summary>
        /// Remove the selected NSF file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Remove_btn_Click(object sender, EventArgs e)
        {
            try
            {
                // Row indexes are gathered before anything is removed, because each removal shifts
                // the indexes of later rows.
                ArrayList remove = new ArrayList();

                // Collect the selection that is to be removed
                DataGridViewSelectedRowCollection rows = NSfGridView.SelectedRows;
                for (int i = 0; i < rows.Count; i++)
                {
                    remove.Add(rows[i].Index);
                }

                // Remove the row from the data grid..you gotta go backward
                for (int i = NSfGridView.Rows.Count - 1; i >= 0; i--)
                {
                    // Walking from the last row to the first keeps the indexes still to be visited
                    // valid. For example, with rows 1 and 3 selected out of 5, row 3 goes first
                    // and row 1 is still at index 1.
                    DataGridViewRow row = NSfGridView.Rows[i];
                    if (remove.Contains(i))
                    {
                        // Column 0 holds the full path, which is the dictionary key.
                        string NsfFileName = (row.Cells[0].Value as string);
                        selectedNSF.Remove(NsfFileName);
                        NSfGridView.Rows.RemoveAt(i);

                        // Removing at the same index assumes the table rows are in the same order
                        // as the grid rows.
                        m_objSelNsfDataTable.Rows.RemoveAt(i);
                        NSfGridView.Refresh();
                    }
                }

                NSfGridView.Refresh();
                if (NSfGridView.Rows.Count == 0)
                {
                    Remove_btn.Enabled = false;
                    clearDataGrid();
                }

                // Resetting the demo counter lets one file be added again after any removal.
                if (m_bIsDemoVersion)
                {
                    m_iDemoPstCnt = 0;
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one shows the exception text to the user as well
                // as logging it.
                MessageBox.Show("BulkMigrationUsrCntrl class : Remove_btn_Click() :  On " + ex.StackTrace + ex.Message);
                m_objLogFile.Error("BulkMigrationUsrCntrl class : Remove_btn_Click() :  On " + ex.StackTrace + ex.Message);
            }

        }
        #endregion

        #region ClearDataGrid
        /// <summary>
        /// To clear entry mailbox names.
        /// </summary>
        public void clearDataGrid()
        {
            try
            {

                DataTable NSFTable = new DataTable();

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : ClearDataGrid() :  On " + ex.StackTrace + ex.Message);
            }

        }
        #endregion 



        private void pnlBulkMigrationHeading_Click(object sender, EventArgs e)
        {
            // Enables Remove on any click of the heading panel, even when the list is empty.
            Remove_btn.Enabled = true;
        }

        #region BtnPrevious Click
        /// <summary>
        /// Returns to the option step with the same demo flag and option. This handler does not
        /// save the current list to MaintainBulkData.lnf.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            m_objMainForm.pnlMainBody.Controls.Clear();
            OptionUsrControls objOptionCntrl = new OptionUsrControls(m_objMainForm, m_bIsDemoVersion, m_strOptionSelected);
            objOptionCntrl.Dock = DockStyle.Fill;
            m_objMainForm.pnlMainBody.Controls.Add(objOptionCntrl);
        }
        #endregion 


        private void View_NsfContextMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the first selected row. With nothing selected the indexer throws, and the
                // exception is logged.
                string nsfPath = NSfGridView.SelectedRows[0].Cells[0].Value as string;
                // Removing the handlers before adding them keeps repeated clicks from attaching
                // each handler more than once. If the worker is still busy, RunWorkerAsync throws
                // and the exception is logged.
                loadNSFThread.DoWork -= new DoWorkEventHandler(loadNSFThread_DoWork);
                loadNSFThread.ProgressChanged -= new ProgressChangedEventHandler(loadNSFThread_ProgressChanged);
                loadNSFThread.DoWork += new DoWorkEventHandler(loadNSFThread_DoWork);
                loadNSFThread.ProgressChanged += new ProgressChangedEventHandler(loadNSFThread_ProgressChanged);
                loadNSFThread.RunWorkerAsync(nsfPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : View_NsfContextMenu_Click :  On " + ex.StackTrace + ex.Message);
            }
        }


        /// <summary>
        /// Runs on the worker thread, but contexMenuView passes the reading straight back to the UI
        /// thread.
        /// </summary>
        private void loadNSFThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string nsfPath = (string)e.Argument;
                contexMenuView(nsfPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : loadNSFThread_DoWork :  On " + ex.StackTrace + ex.Message);
            }
        }

        private void loadNSFThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // No Action needs to be taken here.
        }


        /// <summary>
        /// Signature matching startProgressBar, so that method can be called through Invoke.
        /// </summary>
        public delegate void showProgressBar(BulkFormProgress objFormProgress, string nsfPath);

        public void contexMenuView(string nsfPath)
        {
            try
            {
                Application.DoEvents();
                BulkFormProgress pForm = new BulkFormProgress();
                showProgressBar objShowProgressBar = new showProgressBar(this.startProgressBar);
                // Invoke blocks the worker until startProgressBar has finished on the UI thread.
                this.Invoke(objShowProgressBar, new object[] { pForm, nsfPath });
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class : contexMenuView :  On " + ex.StackTrace + ex.Message);
            }

        }
        /// <summary>
        /// Read the NSF file and show its progress in the progress form.
        /// </summary>
        /// <param name="f_objProgressForm"></param>
        /// <param name="nsfPath"></param>
        private void startProgressBar(BulkFormProgress f_objProgressForm, string nsfPath)
        {
            
            try
            {
                Application.DoEvents();
                // The form is shown with this control as owner, and the control is disabled so the
                // list cannot be edited while the file is read.
                f_objProgressForm.Show(this);
                this.Enabled = false;

                // The bar moves in fixed steps: 25 before ReadNsf, then 50, 75 and 100 as the
                // folder labels change after ReadNsf has returned.
                f_objProgressForm.progressStatus.Value = 25;
                Application.DoEvents();

                BulkNSFClass objNsfClass = null;
                string strfileName = null;
                string[] strName = null;

                objBulkNsfManager = new BulkNSFManager(this);
                objNsfClass = objBulkNsfManager.ReadNsf(nsfPath);
                // Takes the part after the last backslash, keeping the extension. For example,
                // "C:\data\archive.nsf" gives "archive.nsf", unlike the grid's name column, which
                // shows "archive".
                strName = nsfPath.Split('\\');
                strfileName = strName[strName.Length - 1];
                DataTable MailTable;
                DataTable ContactTable;
                DataTable CalenderTable;
                DataTable ToDoTable;
                MailTable = objNsfClass.objMailTable;
                ContactTable = objNsfClass.objContactsTable;
                CalenderTable = objNsfClass.objCalenderTable;
                ToDoTable = objNsfClass.objToDoTable;
                Application.DoEvents();

                f_objProgressForm.Mailbox.Text = strfileName;
                f_objProgressForm.Folder.Text = "Mail Folder";
                Application.DoEvents();

                f_objProgressForm.progressStatus.Value = 50;
                Application.DoEvents();

                f_objProgressForm.Folder.Text = "Contact Folder";
                Application.DoEvents();
                f_objProgressForm.progressStatus.Value = 75;
                Application.DoEvents();

                f_objProgressForm.Folder.Text = "Calendar Folder";
                Application.DoEvents();
                f_objProgressForm.progressStatus.Value = 100;
                Application.DoEvents();

                f_objProgressForm.Folder.Text = "ToDo Folder";
                Application.DoEvents();
                f_objProgressForm.Folder.Text = " ";

                // The catch block also re-enables the control and closes the form, so an error
                // does not leave this step disabled.
                this.Enabled = true;
                f_objProgressForm.Close();

                Application.DoEvents();

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Main Form : startProgressBar :  On " + ex.StackTrace + ex.Message);
                this.Enabled = true;
                f_objProgressForm.Close();
            }
        }

        #region Cancel_btn_Click
        /// <summary>
        /// To exit from the application.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the main form, not just this step.
            m_objMainForm.Close();
        }
        #endregion

        #region NSfGridView_CellEndEdit 
        private void NSfGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Both flags are reset on every edit, so they describe only the cell just edited; a
            // special-character flag left by an earlier cell is cleared here.
            m_bIsDuplicate = false;
            m_bIsSpecialChar = false;
            try
            {
                // A null or empty value returns early and leaves the table's earlier value for
                // that cell unchanged; empty names are caught later by checkMailBoxNames.
                if (NSfGridView.CurrentCell.Value == null || NSfGridView.CurrentCell.Value.ToString() == "")
                {
                    return;
                }

                // Applies to whichever column was edited. Only the characters listed here are
                // refused; any other character, digits and underscore included, passes this test.
                if (NSfGridView.CurrentCell.Value.ToString().Contains(" ") || NSfGridView.CurrentCell.Value.ToString().Contains("<") || NSfGridView.CurrentCell.Value.ToString().Contains(">") || NSfGridView.CurrentCell.Value.ToString().Contains("@") ||
                    NSfGridView.CurrentCell.Value.ToString().Contains("#") || NSfGridView.CurrentCell.Value.ToString().Contains("$") || NSfGridView.CurrentCell.Value.ToString().Contains("%") || NSfGridView.CurrentCell.Value.ToString().Contains("&") ||
                    NSfGridView.CurrentCell.Value.ToString().Contains("*") || NSfGridView.CurrentCell.Value.ToString().Contains("(") || NSfGridView.CurrentCell.Value.ToString().Contains(")") || NSfGridView.CurrentCell.Value.ToString().Contains("-") ||
                    NSfGridView.CurrentCell.Value.ToString().Contains("^") || NSfGridView.CurrentCell.Value.ToString().Contains("/") || NSfGridView.CurrentCell.Value.ToString().Contains("\\") || NSfGridView.CurrentCell.Value.ToString().Contains("`") ||
                    NSfGridView.CurrentCell.Value.ToString().Contains("~") || NSfGridView.CurrentCell.Value.ToString().Contains(",") || NSfGridView.CurrentCell.Value.ToString().Contains(".") || NSfGridView.CurrentCell.Value.ToString().Contains("[") ||
                    NSfGridView.CurrentCell.Value.ToString().Contains("]") || NSfGridView.CurrentCell.Value.ToString().Contains("{") || NSfGridView.CurrentCell.Value.ToString().Contains("}") || NSfGridView.CurrentCell.Value.ToString().Contains(";"))
                {
                    MessageBox.Show("Please enter only alphabets from {A to Z} or {a to z}", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The table is not updated, so it keeps the value it had before this edit.
                    m_bIsSpecialChar = true;  
                    return;
                }

                // The duplicate test runs only for the mailbox column and compares the exact
                // string with every other row.
                if (NSfGridView.CurrentCell.ColumnIndex == 1)
                {
                    foreach (DataGridViewRow row in NSfGridView.Rows)
                    {
                        if (row.Cells[1].Value != null)
                        {
                            if (row.Cells[1].Value.ToString() == NSfGridView.CurrentCell.Value.ToString())
                            {
                                if (row.Index != NSfGridView.CurrentCell.RowIndex)
                                {
                                    // A duplicate only produces the message; the write below still
                                    // happens, because it is guarded by the special-character flag
                                    // alone.
                                    m_bIsDuplicate = true;
                                    MessageBox.Show("Mailbox named \"" + NSfGridView.CurrentCell.Value.ToString() + "\" already present in the list", MessageClass.strAppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    break;
                                }

                            }
                        }
                    }
                }

                if (!m_bIsSpecialChar)
                {
                    // Copies the edited value into the same row and column of the table. This
                    // relies on the grid and the table sharing row order and column positions (0
                    // is the path, 1 the mailbox name).
                    m_objSelNsfDataTable.Rows[NSfGridView.CurrentCell.RowIndex][NSfGridView.CurrentCell.ColumnIndex] = NSfGridView.CurrentCell.Value.ToString();
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class -> NSfGridView_CellEndEdit() : " + ex.Message + "Stack Strace : " + ex.StackTrace);
            }
        }
        #endregion


        #region checkMailBoxNames
        /// <summary>
        /// To check mailbox names is entered..
        /// </summary>
        private bool checkMailBoxNames()
        {
            
            // Once any row sets it to true, it stays true for the rest of the loop.
            bool bEmpty = false;
            try
            {
                // m_bIsSpecialChar is raised when any row contains a listed character but is never
                // cleared here. For example, rows "sales" and "a.b" return false and leave the
                // flag true, so Next shows the letters-only message.
                foreach (DataGridViewRow row in NSfGridView.Rows)
                {
                    if (row.Cells[1].Value.ToString() == null || row.Cells[1].Value.ToString() == "")
                    {
                        bEmpty = true;
                    }

                    if (row.Cells[1].Value.ToString().Contains(" ") || row.Cells[1].Value.ToString().Contains("<") || row.Cells[1].Value.ToString().Contains(">") || row.Cells[1].Value.ToString().Contains("@") ||
                        row.Cells[1].Value.ToString().Contains("#") || row.Cells[1].Value.ToString().Contains("$") || row.Cells[1].Value.ToString().Contains("%") || row.Cells[1].Value.ToString().Contains("&") ||
                        row.Cells[1].Value.ToString().Contains("*") || row.Cells[1].Value.ToString().Contains("(") || row.Cells[1].Value.ToString().Contains(")") || row.Cells[1].Value.ToString().Contains("-") ||
                        row.Cells[1].Value.ToString().Contains("^") || row.Cells[1].Value.ToString().Contains("/") || row.Cells[1].Value.ToString().Contains("\\") || row.Cells[1].Value.ToString().Contains("`") ||
                        row.Cells[1].Value.ToString().Contains("~") || row.Cells[1].Value.ToString().Contains(",") || row.Cells[1].Value.ToString().Contains(".") || row.Cells[1].Value.ToString().Contains("[") ||
                        row.Cells[1].Value.ToString().Contains("]") || row.Cells[1].Value.ToString().Contains("{") || row.Cells[1].Value.ToString().Contains("}") || row.Cells[1].Value.ToString().Contains(";"))
                    {
                        m_bIsSpecialChar = true;
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("BulkMigrationUsrCntrl class -> checkMailBoxNames() : " + ex.Message);
                // A cell whose value is null makes the ToString calls throw. Landing here reports
                // an empty name, so the Next handler shows the mailbox-name message.
                bEmpty = true;
            }

            
            return bEmpty;
        }
        #endregion


        #region createMigrationXmlFile
        /// <summary>
        /// Create Xml file having Migration Information 
        /// </summary>
        private void createMigrationXmlFile()
        {
            try
            {
               // Writes Migration.xml in UTF-8 into the application's startup folder, replacing
               // any earlier file.
               objManifestWriter = new XmlTextWriter(System.IO.Path.Combine(Application.StartupPath, "Migration.xml"), Encoding.UTF8);

                // Passing true marks the XML declaration as standalone.
                objManifestWriter.WriteStartDocument(true);
                objManifestWriter.WriteStartElement("Migrator");

                // Only the two known options write a Type attribute; any other value leaves the
                // root element without one.
                if (m_strOptionSelected == "NsfToPst")
                {
                    
                    objManifestWriter.WriteAttributeString("Type", "NsfToPst");
                   
                }
                else if (m_strOptionSelected == "NsfToExchange")
                {
                    objManifestWriter.WriteAttributeString("Type", "NsfToExchange");

                }


                string strNSFPath;
                string strMailboxName;

                //Write the NSF file into XML file
                foreach (DataRow row in m_objSelNsfDataTable.Rows)
                {
                    // Each table row becomes one NSF element. For example, ("C:\data\archive.nsf",
                    // "archive") becomes Path="C:\data\archive.nsf" ExchangeMailbox="archive"
                    // Status="Pending". For "NsfToPst" the mailbox attribute carries the default
                    // name taken from the file name.
                    strNSFPath = row[0].ToString();
                    strMailboxName = row[1].ToString();

                    objManifestWriter.WriteStartElement("NSF");

                    objManifestWriter.WriteAttributeString("Path", strNSFPath);
                    objManifestWriter.WriteAttributeString("ExchangeMailbox", strMailboxName);
                    objManifestWriter.WriteAttributeString("Status", "Pending");

                    objManifestWriter.WriteEndElement();

                }

                // Close also ends the still-open Migrator element and flushes the file.
                objManifestWriter.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("LogonUserControl class -> createMigrationXmlFile() : " + ex.Message + ex.StackTrace);
            }
        }
        #endregion


        #region BulkMigrationUsrCntrl_Load
        /// <summary>
        /// Check for Demo Version
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BulkMigrationUsrCntrl_Load(object sender, EventArgs e)
        {
            // Folder adding has no demo checks of its own, so demo mode turns that button off
            // here.
            if (m_bIsDemoVersion)
            {
                AddFolder_btn.Enabled = false;
            }
        }
        #endregion


        #region Constructors
        /// <summary>
        /// Used when arriving from the option step and starts with an empty list. It also turns off
        /// the main form's log-file menu item. For "NsfToPst", column 0 is widened to 840 and the
        /// mailbox column is hidden.
        /// </summary>
        public BulkMigrationUsrCntrl(MainForm p_objMainForm, bool p_bIsDemo, string p_strOptionSelected)
        {
            InitializeComponent();

            p_objMainForm.checkLogFileToolStripMenuItem.Enabled = false;
            if (p_strOptionSelected == "NsfToPst")
            {
                NSfGridView.Columns[0].Width = 840;
                NSfGridView.Columns[1].Visible = false;
                lblBulkMigrationHeader.Text = "Step 2: Bulk Conversion for Lotus Notes to Microsoft Outlook.";
            }
            else
            {
                NSfGridView.Columns[1].Visible = true;
                lblBulkMigrationHeader.Text = "Step 2: Bulk Conversion for Lotus Notes to Microsoft Exchange Server.";
            }

            m_objMainForm = p_objMainForm;

            m_bIsDemoVersion = p_bIsDemo;

            // Loads the log4net configuration from the application configuration file each time
            // this control is built.
            log4net.Config.XmlConfigurator.Configure();


            //Remove button must be disabled
            Remove_btn.Enabled = false;


            m_strOptionSelected = p_strOptionSelected; 

            // Columns are added in the grid's column order, so the index-based copies in the edit
            // and remove handlers line up.
            m_objSelNsfDataTable = new DataTable();
            m_objSelNsfDataTable.Columns.Add("NSF Name", typeof(string));
            m_objSelNsfDataTable.Columns.Add("Mailbox Name", typeof(string));
            

        }

        /// <summary>
        /// Rebuilds this step from MaintainBulkData.lnf as the Next handler left it. It expects
        /// that file to exist, because the deserialization below reads from the stream opened here.
        /// This constructor neither touches the log-file menu item nor configures log4net.
        /// </summary>
        public BulkMigrationUsrCntrl(MainForm p_objMainForm, string p_strOptionSelected)
        {
            InitializeComponent();

            if (p_strOptionSelected == "NsfToPst")
            {
                NSfGridView.Columns[0].Width = 840;
                NSfGridView.Columns[1].Visible = false;
                lblBulkMigrationHeader.Text = "Step 2: Bulk Conversion for Lotus Notes to Microsoft Outlook.";
            }
            else
            {
                NSfGridView.Columns[1].Visible = true;
                lblBulkMigrationHeader.Text = "Step 2: Bulk Conversion for Lotus Notes to Microsoft Exchange Server.";
            }


            m_objMainForm = p_objMainForm;

            m_strOptionSelected = p_strOptionSelected;

            SerializeBulkMigrationClass obj = null;
            Stream stream = null;


            if (File.Exists(System.IO.Path.Combine(Application.StartupPath, "MaintainBulkData.lnf")))
            {
                
                stream = File.Open(System.IO.Path.Combine(Application.StartupPath, "MaintainBulkData.lnf"), FileMode.Open);
                
            }

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // Type names read from the file are resolved through this binder during
            // deserialization.
            bformatter.Binder = new StateFileBinder();
            obj = (SerializeBulkMigrationClass)bformatter.Deserialize(stream);
            stream.Close();

            
            // The demo flag comes from the saved file rather than from a caller, and m_iDemoPstCnt
            // starts again at 0.
            m_bIsDemoVersion = obj.b_isDemoVer;

            
            m_objSelNsfDataTable = null;
            m_objSelNsfDataTable = obj.objSelNsfDataTable;

            // Grid rows are refilled in table order, restoring the row alignment that the remove
            // and edit handlers need.
            foreach (DataRow row in m_objSelNsfDataTable.Rows)
            {
                NSfGridView.Rows.Add(row[0].ToString(),
                                    row[1].ToString());
            }
            
            // The restored dictionary keeps the saved paths as keys, so duplicate checks in AddNsf
            // still apply to them.
            selectedNSF = obj.objLstOfNsf;
        }
        #endregion 
    }
}
