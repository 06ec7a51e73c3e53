/*
 * Exposes a department's name under the prefix "Department.", so both "Department.name" and "name"
 * resolve to it through ConverterBase. A null department gives null.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    public class DepartmentConverter : ConverterBase<ts_DataDepartment>
    {
        /// <summary>
        /// Shared by all instances. ToDictionary uses the default case-sensitive comparer, so after
        /// the prefix is stripped only the lowercase "name" matches.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
        {
            new DynamicConverterField<ts_DataDepartment>("name", "Department name", (m, s) => m?.Name),
        }.ToDictionary(f => f.Name, f => f);

        public DepartmentConverter(ts_DataDepartment data)
            : base(data)
        {
        }

        public override string FieldNamePrefix => "Department.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    }
}
