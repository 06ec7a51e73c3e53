using System.Collections.Generic;
using System.Drawing;
using Jalbeno.Core.BarCode;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// Goes through the records like a text converter and gives each record's image.
    /// </summary>
    public class ImageFieldConverter<T> : ObjectConverter<T>
    {
        private readonly IBarCodeImageSource<T> m_imageGetter;

        public ImageFieldConverter(IList<T> records, IBarCodeImageSource<T> imageGetter)
            : base(records)
        {
            m_imageGetter = imageGetter;
        }

        public Image GetImage(string format) => m_imageGetter.GetImage(Current, format);
    }
}
