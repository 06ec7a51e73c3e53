/*
 * Defines the string ids of the main menu and main toolbar, and preset ActionConfiguration
 * subclasses that place entries in that tree. Each top-level menu class sets its own Id under the
 * main menu root, a label resource id and an OrderIndex. Its paired Child class sets only ParentId
 * to that menu's id, so an entry built from it lands inside that menu. The toolbar has only a
 * child preset and no entry of its own.
 */
using Jalbeno.Core.Actions;

namespace Jalbeno.Core.ActionConfigurations
{
    /// <summary>
    /// The roots of the main menu and toolbar and the entries directly under them.
    /// </summary>
    public static class ActionIds
    {
        /// <summary>
        /// Submenu ids extend the main menu id with a dot and a segment; for example, Dispo is
        /// "mainmenu" followed by ".dispo".
        /// </summary>
        public const string MainMenu = "mainmenu";
        public const string MainToolbar = "maintoolbar";
        public const string Dispo = "mainmenu.dispo";
        public const string Management = "mainmenu.management";
        public const string Output = "mainmenu.output";
        public const string Export = "mainmenu.export";
        public const string Tools = "mainmenu.tools";
        public const string Closings = "mainmenu.closings";
    }

    /// <summary>
    /// Leaves Id, LabelId and OrderIndex unset; only ParentId places the entry under the toolbar
    /// root.
    /// </summary>
    public class MainToolbarActionConfiguration : ActionConfiguration
    {
        public MainToolbarActionConfiguration() { ParentId = ActionIds.MainToolbar; }
    }

    public class DispoActionConfiguration : ActionConfiguration
    {
        /// <summary>
        /// The OrderIndex values step by 100 from Dispo (100) to Tools (600). Closings (500)
        /// therefore sorts before Tools, although ActionIds lists Tools first.
        /// </summary>
        public DispoActionConfiguration() { Id = ActionIds.Dispo; ParentId = ActionIds.MainMenu; LabelId = "mainmenu_dispo"; OrderIndex = 100; }
    }

    public class DispoChildActionConfiguration : ActionConfiguration
    {
        /// <summary>
        /// Child presets set only ParentId. Id, LabelId and CommandId stay null, OrderIndex stays
        /// 0, and CommandParameters stays empty until the caller sets them.
        /// </summary>
        public DispoChildActionConfiguration() { ParentId = ActionIds.Dispo; }
    }

    public class ManagementActionConfiguration : ActionConfiguration
    {
        public ManagementActionConfiguration() { Id = ActionIds.Management; ParentId = ActionIds.MainMenu; LabelId = "mainmenu_management"; OrderIndex = 200; }
    }

    public class ManagementChildActionConfiguration : ActionConfiguration
    {
        public ManagementChildActionConfiguration() { ParentId = ActionIds.Management; }
    }

    public class OutputActionConfiguration : ActionConfiguration
    {
        public OutputActionConfiguration() { Id = ActionIds.Output; ParentId = ActionIds.MainMenu; LabelId = "mainmenu_output"; OrderIndex = 300; }
    }

    public class OutputChildActionConfiguration : ActionConfiguration
    {
        public OutputChildActionConfiguration() { ParentId = ActionIds.Output; }
    }

    public class ExportActionConfiguration : ActionConfiguration
    {
        public ExportActionConfiguration() { Id = ActionIds.Export; ParentId = ActionIds.MainMenu; LabelId = "mainmenu_export"; OrderIndex = 400; }
    }

    public class ExportChildActionConfiguration : ActionConfiguration
    {
        public ExportChildActionConfiguration() { ParentId = ActionIds.Export; }
    }

    public class ClosingsActionConfiguration : ActionConfiguration
    {
        public ClosingsActionConfiguration() { Id = ActionIds.Closings; ParentId = ActionIds.MainMenu; LabelId = "mainmenu_closings"; OrderIndex = 500; }
    }

    public class ClosingsChildActionConfiguration : ActionConfiguration
    {
        public ClosingsChildActionConfiguration() { ParentId = ActionIds.Closings; }
    }

    public class ToolsActionConfiguration : ActionConfiguration
    {
        public ToolsActionConfiguration() { Id = ActionIds.Tools; ParentId = ActionIds.MainMenu; LabelId = "mainmenu_tools"; OrderIndex = 600; }
    }

    public class ToolsChildActionConfiguration : ActionConfiguration
    {
        public ToolsChildActionConfiguration() { ParentId = ActionIds.Tools; }
    }
}
