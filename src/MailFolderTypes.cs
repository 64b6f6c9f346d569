namespace PrinoVex.VBHandler
{
    /// <summary>
    /// Outlook folder types (MAPI default folders) that the PST folders are created with.
    /// </summary>
    public static class MAPIFolderType
    {
        public const int olFolderJournal = 11;
    }
}

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// Outlook default folder types that the Exchange folders are created with.
    /// </summary>
    public static class OlDefaultFolders
    {
        public const int olFolderInbox = 6;
    }
}
