using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.Core.DataCleaning
{
    /// <summary>
    /// A data cleaning rule carried out by a stored procedure of the database. The procedure is a
    /// PostgreSQL function of the same name (lower case) taking the rule's parameters in their order;
    /// the rows it returns are the rule's result.
    /// </summary>
    public abstract class StoredProcedureDataCleaningRule<TSettings>
    {
        public abstract string Id { get; }

        public abstract string SettingsControlTypeName { get; }

        public abstract string Name { get; }

        public abstract int OrderIndex { get; }

        protected abstract string StoredProcedureName { get; }

        protected abstract SqlParameter[] GetStoredProcedureParameters(TSettings settings, bool infoOnly);

        /// <summary>
        /// Runs the procedure: with infoOnly it only counts what would be deleted, else it deletes.
        /// </summary>
        public DataTable Execute(TSettings settings, bool infoOnly, TsDBA db = null)
        {
            var parameters = GetStoredProcedureParameters(settings, infoOnly);
            var sql = "select * from " + StoredProcedureName.ToLowerInvariant() + "(" +
                      string.Join(", ", parameters.Select((p, i) => "@p" + i)) + ")";
            return (db ?? ts_evt.aktConnection).ExecuteQuery(sql, parameters.Select(p => p.Value).ToArray());
        }
    }
}
