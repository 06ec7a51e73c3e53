/*
 * Imports a delimited text file into existing data of type T, row by row. GetImportFields finds
 * the field classes by reflection, and Import keys them by id, keeps only the mapped ones, picks
 * the identity field and configures fields once before any row is read. Each row's identity value
 * finds its data in the repository, the other columns are written through their fields with one
 * cache shared by all rows, and SaveData stores the result. Derived classes supply the repository,
 * the log phrases and the saving; the caller receives the whole log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Core.Commands;
using Jalbeno.Framework.Import;

namespace Jalbeno.Core.Import
{
    /// <summary>
    /// Imports a delimited file into existing data: the mapped identity field finds the data of each row, the other
    /// mapped fields set their values, then the data is saved. The import fields are the ImportField&lt;T&gt; classes
    /// of the importer's assembly.
    /// </summary>
    public abstract class MappedFieldDataImporter<T>
    {
        protected abstract IList<T> GetDataRepository();

        /// <summary>
        /// Formatted with the row's key as {0} and logged before that row's fields are set.
        /// </summary>
        protected abstract string ImportLogPhraseImportingData { get; }

        protected abstract string ImportLogPhraseDataNotFound { get; }

        protected abstract void SaveData(T data, IDataImportSettings settings, StringBuilder logBuilder);

        public IList<ImportField<T>> GetImportFields()
        {
            // Non-public parameterless constructors are allowed; a field type without any
            // parameterless constructor throws here.
            return GetType().Assembly.GetTypes()
                            .Where(t => !t.IsAbstract && typeof(ImportField<T>).IsAssignableFrom(t))
                            .Select(t => (ImportField<T>)Activator.CreateInstance(t, true))
                            .ToList();
        }

        /// <summary>
        /// Imports the file of the settings and returns the log; a row that fails is logged and the next one goes on.
        /// </summary>
        public string Import(MappedFieldDataImportSettings settings)
        {
            var log = new StringBuilder();
            // Ids compare ignoring case, so two fields whose ids differ only in case throw here as
            // duplicates.
            var fields = GetImportFields().ToDictionary(f => f.ImportFieldId, StringComparer.OrdinalIgnoreCase);
            // Mappings whose field id matches no import field are dropped without a log entry.
            var mapped = settings.MappedFields.Where(m => fields.ContainsKey(m.FieldId)).ToList();
            var identity = mapped.FirstOrDefault(m => fields[m.FieldId] is IIdentityField<T>);
            if (identity == null)
                throw new InvalidOperationException("No identity field is mapped.");
            foreach (var map in mapped)
            {
                if (map.Configuration != null && fields[map.FieldId] is IConfigurable<object> configurable)
                    configurable.Configure(map.Configuration);
            }

            var repository = GetDataRepository();
            var dataCache = new Dictionary<string, object>();
            // Blank lines are removed before the header skip, so a leading blank line is not taken
            // as the header.
            var rows = File.ReadAllLines(settings.FilePath).Where(l => l.Length > 0).Skip(settings.FirstRowIsHeader ? 1 : 0);
            foreach (var row in rows)
            {
                // Empty columns are kept, so "7;;x" gives three values and column indexes stay
                // aligned.
                var values = row.Split(new[] { settings.ColumnSeparator }, StringSplitOptions.None);
                var key = Value(values, identity.ColumnIndex);
                var identityField = (IIdentityField<T>)fields[identity.FieldId];
                var data = repository.FirstOrDefault(d => identityField.Matches(d, key));
                if (data == null)
                {
                    log.AppendLine(string.Format(ImportLogPhraseDataNotFound, key));
                    continue;
                }
                log.AppendLine(string.Format(ImportLogPhraseImportingData, key));
                try
                {
                    // If a field or the save throws, values already set stay on the data object
                    // and the next row goes on.
                    foreach (var map in mapped.Where(m => m != identity))
                        fields[map.FieldId].SetValue(data, Value(values, map.ColumnIndex), dataCache);
                    SaveData(data, settings, log);
                }
                catch (Exception exception)
                {
                    log.AppendLine(exception.Message);
                }
            }
            return log.ToString();
        }

        private static string Value(string[] values, int index)
        {
            // A short row gives null for a missing column, e.g. index 3 of "7;x".
            return index < values.Length ? values[index] : null;
        }
    }
}
