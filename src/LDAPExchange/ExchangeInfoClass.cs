namespace PrinoVex.MailMigration
{
    /// <summary>
    /// The Exchange server settings that the user gives and that
    /// CheckExchangeValidation.connectToExchange() finds in the directory.
    /// </summary>
    public class ExchangeInfoClass
    {
        #region Private/Public Variable Declaration
        public string m_strServerName;
        public string m_strDomainName;
        public string m_strMailStoreName;
        public string m_strUserName;
        public string m_strPassword;
        public string m_strHomeMDBPath;
        public string m_strHomeMTAPath;
        public string m_strExchHomeServerName;
        #endregion
    }
}
