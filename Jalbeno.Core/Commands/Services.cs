using System.Windows.Forms;

namespace Jalbeno.Core.Commands
{
    public class CommandService : ICommandService
    {
        public void ExecuteAutoStartCommands()
        {
        }
    }

    public class ActionService : IActionService
    {
    }

    public class ToolbarFactory : IToolbarFactory
    {
        public T CreateToolbar<T>(string toolbarId, ToolbarType toolbarType) where T : ToolStrip, new()
        {
            return new T { Name = toolbarId };
        }
    }

    public class Registrar : IRegistrar
    {
    }
}
