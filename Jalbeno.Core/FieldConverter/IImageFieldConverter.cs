using System.Drawing;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Goes through records and gives the current record's image.
    /// </summary>
    public interface IImageFieldConverter
    {
        bool MoveNext();

        Image GetImage(string format);
    }
}
