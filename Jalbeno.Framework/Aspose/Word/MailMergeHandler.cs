using System;
using System.Drawing;
using Aspose.Words.MailMerging;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Framework.Aspose.Word
{
    /// <summary>
    /// Writes merged dates without a time of day as date only; an image is not written as text.
    /// </summary>
    public class MailMergeHandler : IFieldMergingCallback
    {
        private readonly NoOpConverterFactory m_converterFactory;

        public MailMergeHandler(NoOpConverterFactory converterFactory)
        {
            m_converterFactory = converterFactory;
        }

        public void FieldMerging(FieldMergingArgs args)
        {
            if (args.FieldValue is DateTime date)
            {
                args.Text = date.TimeOfDay == TimeSpan.Zero ? date.ToShortDateString() : date.ToString("g");
            }
            else if (args.FieldValue is Image)
            {
                args.Text = string.Empty;
            }
        }
    }
}
