using System.Windows.Forms;

namespace Jalbeno.Core.Forms.ExtendetPeriodPicker
{
    /// <summary>
    /// A date picker in a tool strip.
    /// </summary>
    public class DateEditToolStripItem : ToolStripControlHost
    {
        public DateEditToolStripItem()
            : base(new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100 })
        {
        }

        public DateTimePicker DateEdit => (DateTimePicker)Control;
    }
}
