/*
 * Renders text as a 300 by 80 Code 128 image with ZXing's BarcodeWriter.
 */
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace Jalbeno.Core.BarCode
{
    /// <summary>
    /// Draws Code 128 bar codes.
    /// </summary>
    public class BarCodeGeneratorService : IBarCodeGeneratorService
    {
        public Image Generate(string text)
        {
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new EncodingOptions { Width = 300, Height = 80, Margin = 2 }
            };
            // Null or empty text is replaced by one space before it is encoded.
            return writer.Write(string.IsNullOrEmpty(text) ? " " : text);
        }
    }
}
