/*
 * Holds the settings for one migration worker: the Redemption session and PST store, the NSF path
 * and password, a thread index, the destination type, the PST path and the mailbox name.
 */
using Redemption;

namespace PrinoVex.MailMigration
{
    class ThreadData
    {
        #region Private/Public Variable Declaration

        internal RDOSession rdoSession;
        internal RDOPstStore rdoMailStore;
        public string NSFPath;
        public string NSFPassword;
        public int ThreadIndex;
        public string DestFileType;
        public string PstPath;
        public string MailboxName;

        #endregion
        #region Constructor
        public ThreadData()
        {
        }
        #endregion
    }
}
