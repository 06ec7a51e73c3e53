namespace Jalbeno.Core.Forms.Printing
{
    /// <summary>
    /// How labels are printed: the label text and bar code text (with fields), the labels per page and the printer.
    /// </summary>
    public class PrintLabelsSettings
    {
        public string LabelText { get; set; }

        public string BarCodeText { get; set; }

        public int Columns { get; set; } = 3;

        public int Rows { get; set; } = 8;

        public string PrinterName { get; set; }
    }
}
