using System;
using System.Globalization;
using System.Linq;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// One condition of a search: returnField VGO Value (VGO the comparison), op true for AND with the conditions in
    /// orCase (joined with OR among them), invers negating the whole.
    /// </summary>
    public struct lCase
    {
        public string returnField;
        public object Value;
        public string VGO;
        public bool op;
        public bool invers;
        public lCase[] orCase;

        public string GetSqlWhere(bool withWhere)
        {
            var sql = returnField + " " + VGO.Trim() + " " + ToSqlLiteral(Value);
            if (orCase != null && orCase.Length > 0)
            {
                var or = "(" + string.Join(" OR ", orCase.Select(c => c.GetSqlWhere(false))) + ")";
                sql = "(" + sql + (op ? " AND " : " OR ") + or + ")";
            }
            if (invers)
            {
                sql = "NOT " + sql;
            }
            return (withWhere ? "WHERE " : string.Empty) + sql;
        }

        private static string ToSqlLiteral(object value)
        {
            switch (value)
            {
                case null:
                    return "NULL";
                case DateTime date:
                    return "'" + date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                case bool flag:
                    return flag ? "TRUE" : "FALSE";
                case string text:
                    return "'" + text.Replace("'", "''") + "'";
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
