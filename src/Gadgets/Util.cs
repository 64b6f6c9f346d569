using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using log4net;

namespace PrinoVex.Gadgets
{
    /// <summary>
    /// Buttons offered by Util.ShowAlert().
    /// </summary>
    public enum Choice
    {
        OK
    }

    /// <summary>
    /// Common helpers of PrinoVex products: single instance, alerts, licence, CSV reports.
    /// </summary>
    public static class Util
    {
        #region Private/Public Variable Declaration
        public static ILog m_objLogFile = LogManager.GetLogger("Util class");
        //Lock file that holds the process id of the running instance
        internal static string m_strInstanceLockPath = Path.Combine(Path.GetTempPath(), "PrinoVexExportNotes.lck");
        #endregion

        #region method "checkPrevInstance" of Util class
        //-----------------------------------------------------------------
        // Method Name : checkPrevInstance()
        // Return Type : bool
        // Description : true when another running process holds the instance lock file;
        //               otherwise this process takes the lock.
        //-----------------------------------------------------------------
        public static bool checkPrevInstance()
        {
            int i_CurrentProcessId = Process.GetCurrentProcess().Id;
            try
            {
                int i_LockProcessId;
                if (File.Exists(m_strInstanceLockPath) && int.TryParse(File.ReadAllText(m_strInstanceLockPath).Trim(), out i_LockProcessId) && i_LockProcessId != i_CurrentProcessId)
                {
                    try
                    {
                        if (!Process.GetProcessById(i_LockProcessId).HasExited)
                            return true;
                    }
                    catch (ArgumentException)
                    {
                        //the process that wrote the lock is gone
                    }
                }
                File.WriteAllText(m_strInstanceLockPath, i_CurrentProcessId.ToString());
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Util -> checkPrevInstance() : " + ex.Message);
            }
            return false;
        }
        #endregion

        #region method "IsFullVersion" of Util class
        //-----------------------------------------------------------------
        // Method Name : IsFullVersion()
        // Return Type : bool
        // Description : asks the licence server whether this copy is a full version
        //-----------------------------------------------------------------
        public static bool IsFullVersion()
        {
            return LicenceServer.IsLicensed(Environment.MachineName);
        }
        #endregion

        #region method "CreateCSVFile" of Util class
        //-----------------------------------------------------------------
        // Method Name : CreateCSVFile()
        // Argument    : table to write, path of the CSV file, append to an existing file
        // Description : writes the table as a CSV file, its column names in the first row
        //-----------------------------------------------------------------
        public static void CreateCSVFile(DataTable p_objDataTable, string p_strFilePath, bool p_bAppend)
        {
            try
            {
                bool bWriteHeader = !(p_bAppend && File.Exists(p_strFilePath));
                using (StreamWriter objWriter = new StreamWriter(p_strFilePath, p_bAppend, Encoding.UTF8))
                {
                    if (bWriteHeader)
                    {
                        string[] arrColumnNames = new string[p_objDataTable.Columns.Count];
                        for (int i = 0; i < arrColumnNames.Length; i++)
                            arrColumnNames[i] = toCSVField(p_objDataTable.Columns[i].ColumnName);
                        objWriter.WriteLine(string.Join(",", arrColumnNames));
                    }
                    foreach (DataRow objRow in p_objDataTable.Rows)
                    {
                        string[] arrFields = new string[p_objDataTable.Columns.Count];
                        for (int i = 0; i < arrFields.Length; i++)
                            arrFields[i] = toCSVField(Convert.ToString(objRow[i]));
                        objWriter.WriteLine(string.Join(",", arrFields));
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Util -> CreateCSVFile() : " + ex.Message);
            }
        }

        private static string toCSVField(string p_strValue)
        {
            if (p_strValue.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
                return p_strValue;
            return "\"" + p_strValue.Replace("\"", "\"\"") + "\"";
        }
        #endregion

        #region method "ShowAlert" of Util class
        public static DialogResult ShowAlert(string p_strTitle, string p_strText, Choice p_objChoice)
        {
            return MessageBox.Show(p_strText, p_strTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion
    }
}
