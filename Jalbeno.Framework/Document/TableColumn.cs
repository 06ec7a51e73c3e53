namespace Jalbeno.Framework.Document
{
    public class TableColumn
    {
        /// <summary>
        /// Width in millimetres.
        /// </summary>
        public double ColWidth { get; set; }

        public string FormatString { get; set; }
    }
}
