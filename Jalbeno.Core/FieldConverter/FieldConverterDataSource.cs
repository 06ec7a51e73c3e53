using System;
using Aspose.Words.MailMerging;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// The records of a converter as mail merge source of the table (region) name: a field is found with or without
    /// "TableName." before it; "Image:Format" gives the image of the image converter's record, which goes along.
    /// </summary>
    public class FieldConverterDataSource : IMailMergeDataSource
    {
        private const string ImagePrefix = "Image:";
        private readonly IConverter m_converter;
        private readonly IImageFieldConverter m_imageConverter;

        public FieldConverterDataSource(IConverter converter, string tableName, IImageFieldConverter imageConverter)
        {
            m_converter = converter;
            TableName = tableName;
            m_imageConverter = imageConverter;
        }

        public string TableName { get; }

        public bool MoveNext()
        {
            m_imageConverter?.MoveNext();
            return m_converter.MoveNext();
        }

        public bool GetValue(string fieldName, out object fieldValue)
        {
            fieldValue = null;
            if (fieldName.StartsWith(ImagePrefix, StringComparison.OrdinalIgnoreCase))
            {
                if (m_imageConverter == null)
                    return false;
                fieldValue = m_imageConverter.GetImage(fieldName.Substring(ImagePrefix.Length));
                return true;
            }

            if (!string.IsNullOrEmpty(TableName) && fieldName.StartsWith(TableName.TrimEnd('.') + ".", StringComparison.OrdinalIgnoreCase))
                fieldName = fieldName.Substring(TableName.TrimEnd('.').Length + 1);
            foreach (var name in m_converter.FieldNames)
            {
                if (name.Equals(fieldName, StringComparison.OrdinalIgnoreCase))
                {
                    fieldValue = m_converter.GetValue(name);
                    return true;
                }
            }
            return false;
        }
    }
}
