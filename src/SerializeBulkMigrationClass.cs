/*
 * Carries a bulk migration's state (a table of selected Nsf files, a list of Nsf files and a
 * demo-version flag) through .NET custom serialization. GetObjectData writes the three values
 * under fixed keys, and the special constructor reads them back under the same keys. Any exception
 * on either side is logged to one static logger and swallowed.
 */
using Microsoft.Win32;
using System;
using System.Collections.Specialized;
using System.Data;
using log4net;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace PrinoVex.MailMigration
{
    [Serializable()]
    public class SerializeBulkMigrationClass : ISerializable
    {
        public ListDictionary objLstOfNsf;
        public DataTable objSelNsfDataTable;
        public bool b_isDemoVer;
        public static ILog m_objLogFile;
        static SerializeBulkMigrationClass()
        {
            m_objLogFile = LogManager.GetLogger("SerializeBulkMigrationClass");
        }
        public SerializeBulkMigrationClass()
        {
            objSelNsfDataTable = null;
            objLstOfNsf = null;
            // log4net is configured from the application's XML config on every parameterless
            // construction; the deserializing constructor does not do this.
            log4net.Config.XmlConfigurator.Configure();
        }
        public void GetObjectData(SerializationInfo info, StreamingContext cntxt)
        {
            try
            {
                // These keys must match those read in the deserializing constructor, or that value
                // is lost.
                info.AddValue("SelectedNsfFiles", objSelNsfDataTable);
                info.AddValue("IsDemoVersion", b_isDemoVer);
                info.AddValue("LstOfNsfFiles", objLstOfNsf);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("SerializeBulkMigrationClass -> GetObjectData() :  On " + ex.Message);
            }
        }
        public SerializeBulkMigrationClass(SerializationInfo info, StreamingContext cntxt)
        {
            try
            {
                objSelNsfDataTable = (DataTable)info.GetValue("SelectedNsfFiles", typeof(DataTable));
                b_isDemoVer = (bool)info.GetValue("IsDemoVersion", typeof(bool));
                objLstOfNsf = (ListDictionary)info.GetValue("LstOfNsfFiles", typeof(ListDictionary));
            }
            catch (Exception ex)
            {
                // After a failed read, fields set before the failure keep their values; the rest
                // stay at their defaults.
                m_objLogFile.Error("SerializeBulkMigrationClass -> SerializeBulkMigrationClass()[Deserialization] :  On " + ex.Message);
            }
        }
    }
    
}
