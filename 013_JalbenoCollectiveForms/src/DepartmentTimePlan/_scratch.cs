// Placeholders of the types not yet written; each area removes its own.
namespace Jalbeno.Collective.Forms.DepartmentTimePlan {
public class TsCellStyle {}
public interface IFormulaConfiguration {}
public class ExtendedPeriodPickerTools {}
public class CollectiveDispoViewSettings {}
}
namespace Jalbeno.Framework.Forms { public class KWMonthPicker : System.Windows.Forms.UserControl {} }
namespace Jalbeno.Core.Forms.ExtendetPeriodPicker { public class DateEditToolStripItem : System.Windows.Forms.ToolStripControlHost { public DateEditToolStripItem():base(null){} } }
