/*
 * Gives each text element its own default format object.
 */
namespace Jalbeno.Framework.Document
{
    public partial class TextElement
    {
        public TsFormat Format { get; set; } = new TsFormat();
    }
}
