namespace Jalbeno.Core.FieldConverter.Settings
{
    /// <summary>
    /// The stored layout of a grid column.
    /// </summary>
    public class FlexGridColumnSettings
    {
        public string Name { get; set; }

        public int Width { get; set; }

        public int Index { get; set; }

        public bool Visible { get; set; } = true;
    }
}
