using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using Jalbeno.Core.Actions;
using Jalbeno.Core.Features;

namespace Jalbeno.Core.Commands
{
    public interface IConfigurable<in T>
    {
        void Configure(T configuration);
    }

    public enum ToolbarType
    {
        Strip,
        Menu
    }

    /// <summary>
    /// A command run by its registered id, e.g. from a menu entry.
    /// </summary>
    public interface ICommand
    {
        void Execute(IDictionary<string, object> parameters);
    }

    public interface ICommandService
    {
        void ExecuteCommand(string commandId, IDictionary<string, object> parameters = null);

        /// <summary>
        /// Runs the commands listed in the user setting "Application/AutoStartCommands".
        /// </summary>
        void ExecuteAutoStartCommands();
    }

    public interface IToolbarFactory
    {
        T CreateToolbar<T>(string toolbarId, ToolbarType toolbarType) where T : ToolStrip, new();
    }

    public class CommandConfiguration
    {
        public string Id { get; set; }

        /// <summary>
        /// The assembly-qualified name of the ICommand to run.
        /// </summary>
        public string ImplementingTypeName { get; set; }

        public string FeatureId { get; set; }

        /// <summary>
        /// Database roles, separated by commas, of which the user needs one.
        /// </summary>
        public string RequiredRoles { get; set; }
    }

    public class ShowViewCommandConfiguration : CommandConfiguration
    {
        /// <summary>
        /// The view to show; set by RegisterView(...).WithCommand(...).
        /// </summary>
        public string ViewId { get; set; }

        public List<Tuple<string, string>> ViewParameters { get; set; } = new List<Tuple<string, string>>();
    }

    public class ShowDialogCommandConfiguration : CommandConfiguration
    {
        public string DialogType { get; set; }

        public List<Tuple<string, string>> DialogParameters { get; set; } = new List<Tuple<string, string>>();
    }

    public interface IViewConfiguration
    {
        string Id { get; }

        string ImplementingType { get; }

        bool SingleInstance { get; }

        Dictionary<string, object> PropertyBag { get; }
    }

    public class ViewConfiguration : IViewConfiguration
    {
        public string Id { get; set; }
        public string ImplementingType { get; set; }
        public bool SingleInstance { get; set; }
        public Dictionary<string, object> PropertyBag { get; set; } = new Dictionary<string, object>();
        public string ViewNameGeneratorType { get; set; }
        public string ViewSecurityPolicyType { get; set; }
    }

    public interface IViewRegistrar
    {
        IActionRegistrar WithCommand(ShowViewCommandConfiguration commandConfiguration);
    }

    /// <summary>
    /// Where modules register their string resources, actions, views, commands and features.
    /// </summary>
    public interface IRegistrar
    {
        void RegisterStringResources(ResourceManager resourceManager);

        void RegisterAction(ActionConfiguration actionConfiguration);

        IViewRegistrar RegisterView(ViewConfiguration viewConfiguration);

        IActionRegistrar RegisterCommand(CommandConfiguration commandConfiguration);

        void RegisterFeature<T>() where T : IFeature, new();
    }

    /// <summary>
    /// The registered actions by id.
    /// </summary>
    public interface IActionService
    {
        void Register(ActionConfiguration actionConfiguration);

        IEnumerable<ActionConfiguration> GetChildren(string parentId);
    }
}
