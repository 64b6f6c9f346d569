namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Exports a Domino server mailbox (NSFClass) to a PST file: the work of BulkExportToPST.
    /// </summary>
    internal class ExportToPST : BulkExportToPST
    {
        //-----------------------------------------------------------------
        // Method Name : exportToPSTFile()
        // Description : hands the tables of the NSFClass on as a BulkNSFClass
        //-----------------------------------------------------------------
        public void exportToPSTFile(string p_strPstPath, NSFClass p_objNSFClass, StatusReport p_objStatusReport)
        {
            // This calls the BulkNSFClass overload of the base class, which does the actual
            // export.
            exportToPSTFile(p_strPstPath, getBulkNSFClass(p_objNSFClass), p_objStatusReport);
        }

        //-----------------------------------------------------------------
        // Method Name : getBulkNSFClass()
        // Return Type : BulkNSFClass holding the name, attachment folder and tables of the NSFClass
        //-----------------------------------------------------------------
        internal static BulkNSFClass getBulkNSFClass(NSFClass p_objNSFClass)
        {
            // Only these seven fields carry over, so anything else on the NSFClass never reaches
            // the bulk export.
            BulkNSFClass objBulkNSFClass = new BulkNSFClass();
            objBulkNSFClass.strNSFName = p_objNSFClass.strNSFName;
            objBulkNSFClass.attachmentPath = p_objNSFClass.attachmentPath;
            objBulkNSFClass.objMailTable = p_objNSFClass.objMailTable;
            objBulkNSFClass.objContactsTable = p_objNSFClass.objContactsTable;
            objBulkNSFClass.objToDoTable = p_objNSFClass.objToDoTable;
            objBulkNSFClass.objCalenderTable = p_objNSFClass.objCalenderTable;
            objBulkNSFClass.objGroupTable = p_objNSFClass.objGroupTable;
            return objBulkNSFClass;
        }
    }
}
