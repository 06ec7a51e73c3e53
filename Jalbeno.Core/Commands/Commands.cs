using System.Windows.Forms;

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

    public interface ICommandService
    {
        void ExecuteAutoStartCommands();
    }

    public interface IActionService
    {
    }

    public interface IToolbarFactory
    {
        T CreateToolbar<T>(string toolbarId, ToolbarType toolbarType) where T : ToolStrip, new();
    }

    public interface IRegistrar
    {
    }
}
