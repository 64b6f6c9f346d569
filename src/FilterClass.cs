/*
 * Holds public on/off switches for which item types to migrate, whether interval limits apply and
 * which folders to exclude; callers read and set the fields directly.
 */
namespace PrinoVex.MailMigration
{
    class FilterClass
    {
        public bool MailCategory;
        public bool ContactsCategory;
        public bool CalenderCategory;
        public bool ToDoCategory;

        public bool MailInterval;
        public bool CalenderInterval;
        public bool ToDoInterval;

        public bool ExcludeSentItems;
        public bool ExcludeDeletedItems;

        /// <summary>
        /// A new instance has every category flag true and every interval and exclusion flag false.
        /// </summary>
        public FilterClass()
        {
            MailCategory = true;
            ContactsCategory = true;
            CalenderCategory = true;
            ToDoCategory = true;

            MailInterval = false;
            CalenderInterval = false;
            ToDoInterval = false;

            ExcludeSentItems = false;
            ExcludeDeletedItems = false;
        }
    }
}
