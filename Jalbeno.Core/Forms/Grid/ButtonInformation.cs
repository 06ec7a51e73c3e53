namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// A button beside a lookup's list.
    /// </summary>
    public class ButtonInformation
    {
        public string Caption { get; set; }

        public bool Checked { get; set; }
    }
}
