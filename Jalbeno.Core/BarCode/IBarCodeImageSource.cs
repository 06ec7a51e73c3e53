using System.Drawing;

namespace Jalbeno.Core.BarCode
{
    /// <summary>
    /// Gives the bar code image of a record.
    /// </summary>
    public interface IBarCodeImageSource<in T>
    {
        Image GetImage(T record, string format);
    }
}
