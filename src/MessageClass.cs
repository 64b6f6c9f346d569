/*
 * Holds application-wide static values: the title, company, version and link texts, a size text, a
 * file name, and the main form.
 */
using System;
using System.Windows.Forms;

namespace PrinoVex.MailMigration
{

    static class MessageClass
    {
        internal static String strAppTitle = "PrinoVex Export Notes v9.4";
        internal static String CompanyName = "PrinoVex Software";
        internal static String version = "v9.4";
        internal static String firstLink = "Migrate Lotus Notes File";
        internal static String firstLinkText = "Migrate Lotus Notes NSF file to Microsoft Outlook file";
        internal static String FileSize = "500MB";
        internal static String strFileName = "";
        /// <summary>
        /// Shared main form reference, null until other code assigns it.
        /// </summary>
        internal static MainForm objMailForm;
    }
}
