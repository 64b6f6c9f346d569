namespace PrinoVex.MailMigration
{
    using Domino;
    using PrinoVex.MailConfig;

    using log4net;

    /// <summary>
    /// Base class; derived types reach the mediator through m_objMediator.
    /// </summary>
    internal abstract class MigrationType
    {
        #region Protected Variables

        protected DominoExchangeMediator m_objMediator;

        #endregion 'Protected Variables

        #region Constructor

        /// <summary>
        /// Leaves m_objMediator null, so a subclass built this way must assign it before use.
        /// </summary>
        public MigrationType() { }

        /// <summary>
        /// This constructor is to be used to have reference to conversion object
        /// </summary>
        /// <param name="p_objMediator"></param>
        public MigrationType(DominoExchangeMediator p_objMediator)
        {
            this.m_objMediator = p_objMediator;
        }

        #endregion 'Constructor
    }

}
