/*
 * Turns records into label texts and prints them as a grid of labels. GetLabelTexts steps a
 * converter over the records and evaluates the label text, or the default text, once per step.
 * PrintLabels fills each page row by row. The running index next is shared across page events, so
 * each page continues where the last one stopped. A bar code image comes from a second converter
 * that is stepped alongside the labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.Forms.Printing
{
    /// <summary>
    /// Prints one label per record, Columns x Rows on a page: the label text filled from the record and, when a bar
    /// code text is set, its bar code.
    /// </summary>
    public class PrintLabelsModel<T>
    {
        public string DefaultLabelText { get; set; }

        /// <summary>
        /// The texts of the labels, in order.
        /// </summary>
        public IList<string> GetLabelTexts(PrintLabelsSettings settings, IList<T> records, Func<IList<T>, IConverter> converterFactory)
        {
            var texts = new List<string>();
            var converter = converterFactory(records);
            while (converter.MoveNext())
                texts.Add(converter.EvaluateString(settings.LabelText ?? DefaultLabelText));
            return texts;
        }

        public void PrintLabels(PrintLabelsSettings settings, IList<T> records, Func<IList<T>, IConverter> converterFactory,
            Func<IList<T>, IConverter> imageConverterFactory)
        {
            var texts = GetLabelTexts(settings, records, converterFactory);
            var images = imageConverterFactory(records) as ImageFieldConverter<T>;
            var next = 0;
            using (var document = new PrintDocument { PrintController = new StandardPrintController() })
            {
                if (!string.IsNullOrEmpty(settings.PrinterName))
                    document.PrinterSettings.PrinterName = settings.PrinterName;
                document.PrintPage += (sender, e) =>
                {
                    var bounds = e.MarginBounds;
                    // Math.Max keeps the division from failing when Columns or Rows is zero.
                    var width = bounds.Width / Math.Max(1, settings.Columns);
                    var height = bounds.Height / Math.Max(1, settings.Rows);
                    using (var font = new Font(FontFamily.GenericSansSerif, 9))
                    {
                        for (var i = 0; i < settings.Columns * settings.Rows && next < texts.Count; i++, next++)
                        {
                            // The index i runs row by row. With 3 columns, i = 4 gives column 1
                            // and row 1, so the cell sits one width to the right and one height
                            // down.
                            var cell = new Rectangle(bounds.Left + i % settings.Columns * width, bounds.Top + i / settings.Columns * height, width, height);
                            e.Graphics.DrawString(texts[next], font, Brushes.Black, cell);
                            // The image converter is advanced once per label, before the bar code
                            // text is checked, so it stays in step with the texts; the bar code
                            // fills the lower half of the cell.
                            if (images != null && images.MoveNext() && !string.IsNullOrEmpty(settings.BarCodeText))
                            {
                                using (var image = images.GetImage(settings.BarCodeText))
                                    e.Graphics.DrawImage(image, cell.Left, cell.Top + height / 2, width, height / 2);
                            }
                        }
                    }
                    e.HasMorePages = next < texts.Count;
                };
                document.Print();
            }
        }
    }
}
