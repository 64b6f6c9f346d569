using System;
using System.Runtime.Serialization;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Lets the BinaryFormatter make only the types that the state files of the screens hold
    /// (MaintainBulkData.lnf, the filter state and MaintainDominoData.lnf); any other type in such a file is refused.
    /// </summary>
    class StateFileBinder : SerializationBinder
    {
        private static readonly string[] m_arrStateTypes = {
            typeof(SerializeBulkMigrationClass).FullName, typeof(SerializeFilterObject).FullName, typeof(SerializeDominoDataClass).FullName,
            "System.Collections.ArrayList", "System.Collections.Specialized.ListDictionary", "System.Collections.Specialized.ListDictionary+DictionaryNode",
            "System.Data.DataTable", "System.Version" };

        public override Type BindToType(string p_strAssemblyName, string p_strTypeName)
        {
            if (Array.IndexOf(m_arrStateTypes, p_strTypeName) < 0)
                throw new SerializationException("The state file holds a type that it may not: " + p_strTypeName);
            return Type.GetType(p_strTypeName + ", " + p_strAssemblyName, true);
        }
    }
}
