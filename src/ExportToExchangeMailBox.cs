using System.IO;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Imports a Domino server mailbox (NSFClass) into the Exchange mailbox of its name: the work of
    /// BulkExportToExchangeMailBox, which also creates the user (createActiveDirUser).
    /// </summary>
    internal class ExportToExchangeMailBox : BulkExportToExchangeMailBox
    {
        //-----------------------------------------------------------------
        // Method Name : importNSFToMailbox()
        // Description : hands the tables of the NSFClass on as a BulkNSFClass, to the mailbox of its name
        //-----------------------------------------------------------------
        public void importNSFToMailbox(NSFClass p_objNSFClass, string p_strServerName, string p_strDomainName, StatusReport p_objStatusReport)
        {
            importNSFToMailbox(ExportToPST.getBulkNSFClass(p_objNSFClass), p_strServerName, p_strDomainName, p_objStatusReport,
                Path.GetFileNameWithoutExtension(p_objNSFClass.strNSFName));
        }
    }
}
