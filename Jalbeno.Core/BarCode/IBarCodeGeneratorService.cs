using System.Drawing;

namespace Jalbeno.Core.BarCode
{
    /// <summary>
    /// Draws the bar code of a text.
    /// </summary>
    public interface IBarCodeGeneratorService
    {
        Image Generate(string text);
    }
}
