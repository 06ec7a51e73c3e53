using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Jalbeno.Core.BarCode;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Goes through the records like a text converter and gives each record's image.
    /// </summary>
    public class ImageFieldConverter<T> : ObjectConverter<T>, IImageFieldConverter
    {
        private readonly IBarCodeImageSource<T> m_imageGetter;

        public ImageFieldConverter(IEnumerable<T> records, IBarCodeImageSource<T> imageGetter)
            : base(records.ToList())
        {
            m_imageGetter = imageGetter;
        }

        public Image GetImage(string format) => m_imageGetter.GetImage(Current, format);
    }
}
