/*
 * Runs one named order export profile as a command-line job. GetArguments declares the required
 * "orderexport" value (alias "oe"). DoExport loads the plan layouts of the two order export types
 * from the current connection and takes the first one whose name passes EqualsAnyIC against that
 * value. It then asks the injected export manager for that profile's provider and runs it. A
 * missing profile or provider is logged and ends the job quietly. A failed export throws instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Export;
using Jalbeno.Framework.CommandLineParser.Arguments;
using Jalbeno.Framework.Extensions;
using Jalbeno.Order.Properties;

namespace Jalbeno.Order.Export
{
    /// <summary>
    /// Exportjob zum Starten aller Exportprofile
    /// </summary>
    [UsedImplicitly]
    public class OrderExportJob : ExportJobBase
    {
        private readonly ILog m_log;
        private readonly IOrderExportManager m_exportManager;

        #region Constructor

        public OrderExportJob(ILog log, ISettingsService settingsService, IOrderExportManager exportManager) : base(log, settingsService)
        {
            m_log = log;
            m_exportManager = exportManager;
        }

        #endregion Constructor

        #region Implementation of IJob

        public override string Name
        {
            get { return Resources.OrderExportJob_Name; }
        }

        public override string Description
        {
            get { return Resources.OrderExportJob_Description; }
        }

        public override IEnumerable<Argument> GetArguments()
        {
            // Optional = false makes the value mandatory on the command line; the short name is a
            // blank character, so only the long name and the alias identify it.
            var orderExportArgument = new ValueArgument<string>(' ', "orderexport", Resources.OrderExportJob_GetArguments)
            {
                Optional = false
            };
            // Aliase
            orderExportArgument.AddAlias("oe");
            return new[]
            {
                orderExportArgument,
            };
        }

        protected override void DoExport(IEnumerable<Argument> parsedArguments)
        {
            var orderExportArgument = parsedArguments.FirstOrDefault(a => a.LongName == "orderexport") as ValueArgument<string>;

            // The null-conditional check covers both a missing argument (null after the cast) and
            // one that was not parsed; either way nothing is exported.
            if (orderExportArgument?.Parsed != true)
                return;

            string exportName = orderExportArgument.Value;

            //############################
            //gewünschtes Exportprofil aus der Datenbank holen
            var export = new ts_DataPlanLayout_C(
                    ts_evt.aktConnection,
                    new List<ts_DataPlanLayout.PlanLayoutType> { ts_DataPlanLayout.PlanLayoutType.OrderExportPlan,
                        ts_DataPlanLayout.PlanLayoutType.InvoicingOrderExportPlan})
                .FirstOrDefault(d => d.Name.EqualsAnyIC(exportName));

            // A profile name with no match is logged with the requested name and returns without
            // throwing.
            if (export == null)
            {
                m_log.Error(string.Format(Resources.OrderExportJob_ExportNotFound, exportName));
                return;
            }

            // The provider is chosen from the loaded profile itself, so a profile of either layout
            // type needs a matching registered provider.
            var provider = m_exportManager.GetProvider(export);
            if (provider == null)
            {
                m_log.Error("Provider for export not found.");
                return;
            }

            string message;
            // Unlike the lookup failures above, a provider reporting false becomes an exception
            // carrying the provider's message, so the job fails.
            if (!provider.RunExport(export, out message))
                throw new Exception(message);
        }

        #endregion Implementation of IJob
    }
}
