/*
 * Connects the order import to the ImportDataJob base. It supplies the argument long name
 * "orderimport" with alias "oi", a blank short name, and the localized name and description. It
 * also hands over the injected OrderDataImportController. The class only returns these values and
 * holds no import logic itself.
 */
using Common.Logging;
using Jalbeno.Core.Import;
using Jalbeno.Order.Import;
using Jalbeno.Order.Properties;

namespace Jalbeno.Order.Import
{
    public class OrderDataImportJob : ImportDataJob
    {
        private readonly OrderDataImportController m_importController;

        #region Constructor

        public OrderDataImportJob(OrderDataImportController importController, ILog log) : base(log)
        {
            m_importController = importController;
        }

        #endregion Constructor

        #region Overrides of ImportDataJob

        protected override char ImportArgumentShortName
        {
            // A blank character as the short name means the argument is addressed by "orderimport"
            // or "oi".
            get { return ' '; }
        }

        protected override string ImportArgumentLongName
        {
            get { return "orderimport"; }
        }

        public override string Name
        {
            get { return Resources.OrderDataImportJob_Name; }
        }

        public override string Description
        {
            get { return Resources.OrderDataImportJob_Description; }
        }

        protected override string ImportArgumentLongNameAlias
        {
            get { return "oi"; }
        }

        /// <summary>
        /// Returns the constructor-injected controller unchanged on every call.
        /// </summary>
        protected override IDataImportController DataImportController
        {
            get { return m_importController; }
        }

        #endregion Overrides of ImportDataJob
    }
}
