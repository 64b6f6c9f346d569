using System;
using log4net;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// The mediator between the two colleagues of a Domino server migration:
    /// NSFClass (the mailbox read from the Domino server) and ExchangeClass (the PST file or Exchange mailbox).
    /// </summary>
    internal abstract class DominoExchangeMediator
    {
        /// <summary>
        /// The two exportToPstFile overloads differ only in the second parameter: an NSFClass
        /// starts the PST export, while an ExchangeClass passes a message back through the
        /// mediator.
        /// </summary>
        public abstract void exportToPstFile(string p_strPstPath, NSFClass p_objNSFClass, StatusReport p_objStatusReport);
        public abstract void exportToPstFile(string p_strMessage, ExchangeClass p_objExchClass, StatusReport p_objStatusReport);
        public abstract void createMailboxUser(ExchangeInfoClass p_objExchInfo, string p_strMailboxName, NSFClass p_objNSFClass);
        public abstract void importNSFToExchnage(string p_strExchServerName, string p_strExchDomainName, NSFClass p_objNSFClass, StatusReport p_objStatusReport);
    }

    /// <summary>
    /// Hands what one colleague sends on to the other one.
    /// </summary>
    internal class ConcreateMediator : DominoExchangeMediator
    {
        #region Declarations
        public NSFClass objNSFClass = null;
        public ExchangeClass objExchClass = null;
        /// <summary>
        /// Static, so every mediator shares one logger.
        /// </summary>
        public static ILog m_objLogFile = LogManager.GetLogger("ConcreateMediator class");
        #endregion

        #region Methods
        //-----------------------------------------------------------------
        // Method Name : exportToPstFile()
        // Description : the mailbox of the NSFClass goes to the PST file of the ExchangeClass
        //-----------------------------------------------------------------
        public override void exportToPstFile(string p_strPstPath, NSFClass p_objNSFClass, StatusReport p_objStatusReport)
        {
            // objExchClass starts as null and has to be assigned before any of these calls.
            objExchClass.importNSFToPST(p_objNSFClass, p_strPstPath, p_objStatusReport);
        }

        //-----------------------------------------------------------------
        // Method Name : exportToPstFile()
        // Description : the message of the ExchangeClass: it is notified of the NSFClass it works with
        //-----------------------------------------------------------------
        public override void exportToPstFile(string p_strMessage, ExchangeClass p_objExchClass, StatusReport p_objStatusReport)
        {
            m_objLogFile.Info("ConcreateMediator class -> exportToPstFile() : " + p_strMessage);
            // The NSFClass handed to Notify is the objNSFClass field, not a parameter, so that
            // field has to be set before an ExchangeClass sends a message.
            p_objExchClass.Notify(p_strMessage, objNSFClass);
        }

        //-----------------------------------------------------------------
        // Method Name : createMailboxUser()
        // Description : the ExchangeClass creates the mailbox user of the NSFClass
        //-----------------------------------------------------------------
        public override void createMailboxUser(ExchangeInfoClass p_objExchInfo, string p_strMailboxName, NSFClass p_objNSFClass)
        {
            objExchClass.createUserMailbox(p_objExchInfo, p_strMailboxName);
        }

        //-----------------------------------------------------------------
        // Method Name : importNSFToExchnage()
        // Description : the ExchangeClass imports the mailbox of the NSFClass into Exchange
        //-----------------------------------------------------------------
        public override void importNSFToExchnage(string p_strExchServerName, string p_strExchDomainName, NSFClass p_objNSFClass, StatusReport p_objStatusReport)
        {
            // The arguments go on in a different order from this method's: the NSFClass comes
            // first, then the server and domain.
            objExchClass.importNSFToExchange(p_objNSFClass, p_strExchServerName, p_strExchDomainName, p_objStatusReport);
        }
        #endregion
    }
}
