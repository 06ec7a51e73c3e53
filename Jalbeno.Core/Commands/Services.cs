/*
 * Holds the registries behind the program's menus and commands. Modules register actions, views,
 * commands and features through Registrar, which hands each to its service; its fluent helpers tie
 * a view to its show command and a command to its menu actions. CommandService keeps commands by
 * case-insensitive id, checks feature and database-role availability, and runs a command as a
 * view, a dialog or a resolved ICommand. ToolbarFactory walks the action tree from a root id,
 * keeps only entries whose command is available, and wires each item's click to the command
 * service. Items are built when CreateToolbar is called, so actions registered later do not appear
 * on an existing toolbar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Jalbeno.Core.Actions;
using Jalbeno.Core.Features;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.Core.Commands
{
    public class ActionService : IActionService
    {
        /// <summary>
        /// Keyed without regard to case, so "File" and "file" are one action and the later
        /// registration wins.
        /// </summary>
        private readonly Dictionary<string, ActionConfiguration> m_actions = new Dictionary<string, ActionConfiguration>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// An action registered again under its id replaces the former one, so shared roots may be registered by
        /// every module that uses them.
        /// </summary>
        public void Register(ActionConfiguration actionConfiguration)
        {
            m_actions[actionConfiguration.Id] = actionConfiguration;
        }

        public IEnumerable<ActionConfiguration> GetChildren(string parentId)
        {
            // Returns a new list of the direct children sorted by OrderIndex; a null parentId
            // matches actions whose ParentId is null, since string.Equals treats two nulls as
            // equal.
            return m_actions.Values.Where(a => string.Equals(a.ParentId, parentId, StringComparison.OrdinalIgnoreCase))
                            .OrderBy(a => a.OrderIndex)
                            .ToList();
        }
    }

    /// <summary>
    /// Runs registered commands: a view to show, a dialog to open or an ICommand type.
    /// </summary>
    public class CommandService : ICommandService
    {
        /// <summary>
        /// Same case-insensitive keying as the actions: a command registered again under an id
        /// replaces the former one.
        /// </summary>
        private readonly Dictionary<string, CommandConfiguration> m_commands = new Dictionary<string, CommandConfiguration>(StringComparer.OrdinalIgnoreCase);
        private readonly IUserFeatureService m_userFeatureService;

        public CommandService(IUserFeatureService userFeatureService)
        {
            m_userFeatureService = userFeatureService;
        }

        public void Register(CommandConfiguration commandConfiguration)
        {
            m_commands[commandConfiguration.Id] = commandConfiguration;
        }

        /// <summary>
        /// A command is available only if it is registered, its feature (when one is set) is
        /// available to the user, and the user is in at least one of its roles. For example,
        /// RequiredRoles "admin, planner" is split and trimmed to "admin" and "planner" and passes
        /// if either role check succeeds. An empty FeatureId or RequiredRoles skips that check.
        /// </summary>
        public bool IsAvailable(string commandId)
        {
            if (!m_commands.TryGetValue(commandId, out var command))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(command.FeatureId) && !m_userFeatureService.IsAvailable(command.FeatureId))
            {
                return false;
            }
            return string.IsNullOrEmpty(command.RequiredRoles) ||
                   command.RequiredRoles.Split(',').Any(role => ts_evt.Security.IsMemberInDatabaseRole(role.Trim()));
        }

        /// <summary>
        /// Checks neither features nor roles; ExecuteAutoStartCommands checks availability before
        /// each call, and ToolbarFactory checks it when it builds items.
        /// </summary>
        public void ExecuteCommand(string commandId, IDictionary<string, object> parameters = null)
        {
            if (!m_commands.TryGetValue(commandId, out var command))
            {
                throw new InvalidOperationException(string.Format("The command {0} is not registered.", commandId));
            }
            // A null argument becomes an empty dictionary, so the copies below and
            // ICommand.Execute always get a dictionary.
            parameters = parameters ?? new Dictionary<string, object>();
            // The two subclass cases are tested first; a plain CommandConfiguration falls through
            // to default.
            switch (command)
            {
                case ShowViewCommandConfiguration showView:
                    // Copies the caller's parameters so the configured ViewParameters never change
                    // the caller's dictionary. They override entries of the same name: a caller's
                    // {"mode": "a"} with a configured ("mode", "b") shows the view with "b".
                    var viewParameters = new Dictionary<string, object>(parameters);
                    foreach (var parameter in showView.ViewParameters)
                    {
                        viewParameters[parameter.Item1] = parameter.Item2;
                    }
                    // The view service is resolved when the command runs, not injected through the
                    // constructor.
                    Dependency.Resolve<IViewService>().ShowView(showView.ViewId, viewParameters);
                    break;
                case ShowDialogCommandConfiguration showDialog:
                    var dialogType = TypeTools.GetType(showDialog.DialogType);
                    // The form is disposed once the modal ShowDialog returns.
                    using (var dialog = (Form)Dependency.Resolve(dialogType))
                    {
                        var dialogParameters = new Dictionary<string, object>(parameters);
                        foreach (var parameter in showDialog.DialogParameters)
                        {
                            dialogParameters[parameter.Item1] = parameter.Item2;
                        }
                        (dialog as IConfigurable<IDictionary<string, object>>)?.Configure(dialogParameters);
                        // Configure is called first, when the dialog implements it, so the form
                        // has its parameters before it is shown.
                        dialog.ShowDialog();
                    }
                    break;
                // Any other configuration resolves ImplementingTypeName and casts the result to
                // ICommand; the cast throws if the type is not an ICommand.
                default:
                    ((ICommand)Dependency.Resolve(TypeTools.GetType(command.ImplementingTypeName))).Execute(parameters);
                    break;
            }
        }

        public void ExecuteAutoStartCommands()
        {
            // With no setting the string is empty and the loop below runs zero times.
            var commandIds = ts_DataSetting_C.GetUserSetting<string>("Application", "AutoStartCommands") ?? string.Empty;
            // Ids may be separated by ";" or "," with spaces around them; "Plan; Report,," yields
            // "Plan" and "Report".
            foreach (var commandId in commandIds.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()))
            {
                // Unregistered or unavailable ids are skipped silently rather than making
                // ExecuteCommand throw.
                if (IsAvailable(commandId))
                {
                    ExecuteCommand(commandId);
                }
            }
        }
    }

    /// <summary>
    /// Builds the main menu and toolbar from the registered actions under the root id.
    /// </summary>
    public class ToolbarFactory : IToolbarFactory
    {
        private readonly IActionService m_actionService;
        private readonly IResourceService m_resourceService;
        /// <summary>
        /// Commands run through the interface, but the availability checks below work only when it
        /// is the concrete CommandService.
        /// </summary>
        private readonly ICommandService m_commandService;

        public ToolbarFactory(IActionService actionService, IResourceService resourceService, ICommandService commandService)
        {
            m_actionService = actionService;
            m_resourceService = resourceService;
            m_commandService = commandService;
        }

        /// <summary>
        /// The toolbar type decides only the top level; nested entries are always built as menu
        /// items.
        /// </summary>
        public T CreateToolbar<T>(string toolbarId, ToolbarType toolbarType) where T : ToolStrip, new()
        {
            var toolbar = new T { Name = toolbarId };
            foreach (var item in CreateItems(toolbarId, toolbarType == ToolbarType.Menu))
            {
                toolbar.Items.Add(item);
            }
            // Each time the strip is put into a panel, the row placement is queued with
            // BeginInvoke so that it runs after the panel's layout. The handle check is needed
            // because BeginInvoke throws on a control without a handle.
            toolbar.ParentChanged += (sender, e) =>
            {
                if (toolbar.Parent is ToolStripPanel panel && panel.IsHandleCreated)
                {
                    panel.BeginInvoke(new MethodInvoker(() => PlaceInRows(panel)));
                }
            };
            return toolbar;
        }

        /// <summary>
        /// Mono's tool strip panel gives each strip a row of its own but leaves the strips at the top, one over the
        /// other, and keeps the height of one row; once laid out, each strip is moved into its row and the panel
        /// takes the height of its rows.
        /// </summary>
        private static void PlaceInRows(ToolStripPanel panel)
        {
            foreach (var row in panel.Rows)
            {
                foreach (var control in row.Controls)
                {
                    control.Location = row.Bounds.Location;
                }
            }
            // The panel becomes at least as tall as the bottom of its lowest row; with no rows
            // DefaultIfEmpty gives 0.
            panel.MinimumSize = new Size(0, panel.Rows.Select(r => r.Bounds.Bottom).DefaultIfEmpty(0).Max());
        }
        /// <summary>
        /// Separators at the start or end, or next to another, are left out, as are entries that neither run a
        /// command nor hold entries.
        /// </summary>
        private List<ToolStripItem> CreateItems(string parentId, bool menu)
        {
            var items = new List<ToolStripItem>();
            foreach (var action in m_actionService.GetChildren(parentId))
            {
                if (action.Style == ActionStyle.Separator)
                {
                    // A separator is added only after a non-separator item, which drops leading
                    // and doubled separators; trailing ones are removed after the loop.
                    if (items.Count > 0 && !(items[items.Count - 1] is ToolStripSeparator))
                    {
                        items.Add(new ToolStripSeparator { Name = action.Id });
                    }
                    continue;
                }
                // An entry whose command is unavailable is left out together with its sub-entries.
                // The check runs only when the service is a CommandService; otherwise every
                // command entry is kept.
                if (!string.IsNullOrEmpty(action.CommandId) && m_commandService is CommandService commands && !commands.IsAvailable(action.CommandId))
                {
                    continue;
                }
                // Children are built first so that an entry without a command whose children were
                // all dropped is itself dropped below.
                var children = CreateItems(action.Id, true);
                if (children.Count == 0 && string.IsNullOrEmpty(action.CommandId))
                {
                    continue;
                }
                // The text falls back from Label to the resource string for LabelId, then to
                // LabelId itself, then to the action id, each taken only when the ones before are
                // null.
                var text = action.Label ?? m_resourceService.GetString(action.LabelId) ?? action.LabelId ?? action.Id;
                ToolStripItem item;
                if (menu)
                {
                    // In a menu every entry is a ToolStripMenuItem, even one without children.
                    var menuItem = new ToolStripMenuItem(text) { Name = action.Id };
                    menuItem.DropDownItems.AddRange(children.ToArray());
                    item = menuItem;
                }
                else if (children.Count > 0)
                {
                    // On a toolbar, an entry with children becomes a split button.
                    var dropDown = new ToolStripSplitButton(text) { Name = action.Id, DisplayStyle = ToolStripItemDisplayStyle.Text };
                    dropDown.DropDownItems.AddRange(children.ToArray());
                    item = dropDown;
                }
                else
                {
                    item = new ToolStripButton(text) { Name = action.Id, DisplayStyle = ToolStripItemDisplayStyle.Text };
                }
                if (!string.IsNullOrEmpty(action.CommandId))
                {
                    // The id and a dictionary of the parameters are captured when the item is
                    // built. Each click passes a fresh copy, so a command that changes its
                    // parameters does not affect later clicks.
                    var commandId = action.CommandId;
                    var parameters = action.CommandParameters.ToDictionary(p => p.Key, p => (object)p.Value);
                    item.Click += (sender, e) => m_commandService.ExecuteCommand(commandId, new Dictionary<string, object>(parameters));
                }
                items.Add(item);
            }
            // Removes trailing separators, which the check above cannot foresee.
            while (items.Count > 0 && items[items.Count - 1] is ToolStripSeparator)
            {
                items.RemoveAt(items.Count - 1);
            }
            return items;
        }
    }

    public class Registrar : IRegistrar
    {
        private readonly IResourceService m_resourceService;
        private readonly IActionService m_actionService;
        private readonly ICommandService m_commandService;
        private readonly IViewService m_viewService;
        private readonly IFeatureService m_featureService;

        public Registrar(IResourceService resourceService, IActionService actionService, ICommandService commandService, IViewService viewService, IFeatureService featureService)
        {
            m_resourceService = resourceService;
            m_actionService = actionService;
            m_commandService = commandService;
            m_viewService = viewService;
            m_featureService = featureService;
        }

        public void RegisterStringResources(ResourceManager resourceManager)
        {
            m_resourceService.Register(resourceManager);
        }

        public void RegisterAction(ActionConfiguration actionConfiguration)
        {
            m_actionService.Register(actionConfiguration);
        }

        public IViewRegistrar RegisterView(ViewConfiguration viewConfiguration)
        {
            m_viewService.Register(viewConfiguration);
            return new ViewRegistrar(this, viewConfiguration);
        }

        /// <summary>
        /// The command service must be the concrete CommandService, because registration casts to
        /// it.
        /// </summary>
        public IActionRegistrar RegisterCommand(CommandConfiguration commandConfiguration)
        {
            ((CommandService)m_commandService).Register(commandConfiguration);
            return new ActionRegistrar(this, commandConfiguration);
        }

        public void RegisterFeature<T>() where T : IFeature, new()
        {
            m_featureService.Register(new T());
        }

        private class ViewRegistrar : IViewRegistrar
        {
            private readonly Registrar m_registrar;
            private readonly ViewConfiguration m_viewConfiguration;

            public ViewRegistrar(Registrar registrar, ViewConfiguration viewConfiguration)
            {
                m_registrar = registrar;
                m_viewConfiguration = viewConfiguration;
            }

            public IActionRegistrar WithCommand(ShowViewCommandConfiguration commandConfiguration)
            {
                // Overwrites any ViewId given, so the command always shows the view it was chained
                // to.
                commandConfiguration.ViewId = m_viewConfiguration.Id;
                return m_registrar.RegisterCommand(commandConfiguration);
            }
        }

        /// <summary>
        /// Actions added here run the command they were registered with.
        /// </summary>
        private class ActionRegistrar : IActionRegistrar
        {
            private readonly Registrar m_registrar;
            private readonly CommandConfiguration m_commandConfiguration;

            public ActionRegistrar(Registrar registrar, CommandConfiguration commandConfiguration)
            {
                m_registrar = registrar;
                m_commandConfiguration = commandConfiguration;
            }

            public IActionRegistrar AsAction(ActionConfiguration actionConfiguration)
            {
                // Overwrites the action's CommandId with this command's id before registering it,
                // and returns itself so that several actions can be chained.
                actionConfiguration.CommandId = m_commandConfiguration.Id;
                m_registrar.RegisterAction(actionConfiguration);
                return this;
            }
        }
    }
}
