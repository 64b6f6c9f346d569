using System;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// The filters chosen on the filter screen (FilterUsrCntrl) that the conversion applies.
    /// </summary>
    public class ExportFilterOptions
    {
        #region Item kinds
        public bool MailSelected;
        public bool ContactSelected;
        public bool CalendarSelected;
        public bool ToDoSelected;
        public bool JournalSelected;
        #endregion

        #region Mail filters
        public bool Email_DeletedItems;
        public bool Email_SentItems;
        public bool EmailDateFilter;
        public DateTime Email_ReceivedOn_From;
        public DateTime Email_ReceivedOn_To;
        #endregion

        #region Calendar and To Do filters
        public bool CalendarDateFilter;
        public DateTime Calendar_CreatedOn_From;
        public DateTime Calendar_CreatedOn_To;
        public bool ToDoDateFilter;
        public DateTime ToDo_CreatedOn_From;
        public DateTime ToDo_CreatedOn_To;
        #endregion

        #region Excluded folders
        public bool ExcludeFoldersSelected;
        /// <summary>Comma-separated names of the Notes folders to leave out</summary>
        public string ExcludeFolders;
        #endregion
    }
}
