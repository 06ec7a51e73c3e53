// Placeholders of the types not yet written; each area removes its own.
namespace Jalbeno.Collective.Forms.DepartmentTimePlan {
public class ToolStripMenuItemEx : System.Windows.Forms.ToolStripMenuItem {}
public class CopyCastData {}
public class TsCellStyle {}
public interface ITaskDialogService {}
public interface IHistoryService {}
public class CopyCastClipboardData {}
public class NewActivityInformation {}
public class ExtendedPeriodPickerTools {}
public class CollectiveDispoViewSettings {}
public class ActivityContextMenu : System.Windows.Forms.ContextMenuStrip {}
}
namespace Jalbeno.Dispo.Forms.Activities { public class ActivityEventHandlerArgs : System.EventArgs {} }
namespace Jalbeno.Framework.Forms { public class KWMonthPicker : System.Windows.Forms.UserControl {} }
namespace Jalbeno.Core.Forms.ExtendetPeriodPicker { public class DateEditToolStripItem : System.Windows.Forms.ToolStripControlHost { public DateEditToolStripItem():base(null){} } }
