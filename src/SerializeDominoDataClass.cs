/*
 * Carries the state of a mail migration's Domino side (selected mailbox count, server name,
 * password, demo flag, mailbox list, tree nodes and mailbox table) through .NET custom
 * serialization. GetObjectData writes each field under a fixed string key, and the serialization
 * constructor reads the same keys back in the same order. The password goes through
 * StatePassword.protect on the way out and unprotect on the way in. Both paths catch and log any
 * exception rather than rethrow it.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using Domino;
using PrinoVex.MailMigration;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using log4net;

namespace PrinoVex.MailMigration
{
    [Serializable]
    class SerializeDominoDataClass: ISerializable
    {      
        public int i_SelMailboxCnt;
        public ArrayList objArrMailbox = null;
        public Boolean b_isDemoVer;
        public TreeNode[] objNodeColletion = null;
        public String strDominoServerName =null;
        public String strDominoPwd =null;
        public DataTable objDominoMailboxTable = null;
        /// <summary>
        /// Static, so one logger is shared by every instance.
        /// </summary>
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("SerializeDominoDataClass");

        public SerializeDominoDataClass()
        {
            // Only this constructor configures log4net; the deserialization constructor does not.
            log4net.Config.XmlConfigurator.Configure();
        }                    
        public void GetObjectData(SerializationInfo info, StreamingContext cntxt)
        {
            try
            {                  
                // Values added before an exception stay in info, so a failure mid-way still yields
                // partial data.
                info.AddValue("SelectedMailboxCount", i_SelMailboxCnt);
                info.AddValue("DominoServerName", strDominoServerName);
                info.AddValue("DominoPassword", StatePassword.protect(strDominoPwd));
                info.AddValue("IsDemoVersion", b_isDemoVer);
                info.AddValue("LstOfSelMailbox", objArrMailbox);                
                info.AddValue("TreeNodeCollection", objNodeColletion);
                info.AddValue("DominoMailboxTable", objDominoMailboxTable);                
            }
            catch (Exception eMsg)
            {
                m_objLogFile.Error("SerializeDominoDataClass : GetObjectData() :  On "+eMsg.StackTrace + eMsg.Message);
            }                    
        }
     
        public SerializeDominoDataClass(SerializationInfo info, StreamingContext cntxt)
        {
            
            try
            {           
                // Keys and types must match those written in GetObjectData; a missing key throws,
                // is caught below, and leaves later fields at their defaults.
                i_SelMailboxCnt = (int)info.GetValue("SelectedMailboxCount", typeof(int));
                strDominoServerName = (string)info.GetValue("DominoServerName", typeof(string));
                strDominoPwd = StatePassword.unprotect((string)info.GetValue("DominoPassword", typeof(string)));
                b_isDemoVer=(Boolean)info.GetValue("IsDemoVersion",typeof(Boolean));
                objArrMailbox = (ArrayList)info.GetValue("LstOfSelMailbox", typeof(ArrayList));
                objNodeColletion = (TreeNode[])info.GetValue("TreeNodeCollection", typeof(TreeNode[]));
                objDominoMailboxTable = (DataTable)info.GetValue("DominoMailboxTable", typeof(DataTable)); 
               
            }
            catch (Exception eMsg)
            {
                m_objLogFile.Error("SerializeDominoDataClass -> SerializeDominoDataClass()[Deserialization] :  On "+eMsg.StackTrace + eMsg.Message);
            }
                    
        }
    }
}
