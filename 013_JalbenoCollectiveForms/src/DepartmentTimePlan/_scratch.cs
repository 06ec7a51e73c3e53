// Placeholders of the types not yet written; each area removes its own.
namespace Jalbeno.Collective.Forms.DepartmentTimePlan {
public class CopyCastData {}
public interface ITaskDialogService {}
public interface IHistoryService {}
public class CopyCastClipboardData {}
public class NewActivityInformation {}
public interface IFormulaConfiguration {}
public class ActivityContextMenu : System.Windows.Forms.ContextMenuStrip {}
}
namespace Jalbeno.Dispo.Forms.Activities { public class ActivityEventHandlerArgs : System.EventArgs {} }
