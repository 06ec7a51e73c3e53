namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// The list a lookup column picks its values from.
    /// </summary>
    public class GridColumnLookupConfiguration
    {
        public bool AllowNull { get; set; }

        public string ColumnNames { get; set; }

        public object DataSource { get; set; }

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }
    }
}
