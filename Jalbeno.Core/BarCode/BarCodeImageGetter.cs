using System;
using System.Drawing;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.BarCode
{
    /// <summary>
    /// The bar code image of a record: the text format filled by the record's converter, drawn by the generator.
    /// </summary>
    public class BarCodeImageGetter<T, TConverter> : IBarCodeImageSource<T> where TConverter : IConverter
    {
        private readonly Func<T, TConverter> m_converterFactory;
        private readonly IBarCodeGeneratorService m_barCodeGeneratorService;

        public BarCodeImageGetter(Func<T, TConverter> converterFactory, IBarCodeGeneratorService barCodeGeneratorService)
        {
            m_converterFactory = converterFactory;
            m_barCodeGeneratorService = barCodeGeneratorService;
        }

        public Image GetImage(T record, string format)
        {
            var converter = m_converterFactory(record);
            converter.MoveNext();
            return m_barCodeGeneratorService.Generate(converter.EvaluateString(format));
        }
    }
}
