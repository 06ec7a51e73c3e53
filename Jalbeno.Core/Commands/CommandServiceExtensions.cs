using System.Collections.Generic;

namespace Jalbeno.Core.Commands
{
    public static class CommandServiceExtensions
    {
        /// <summary>
        /// True when the command is registered and available to the user.
        /// </summary>
        public static bool CanExecuteCommand(this ICommandService service, string commandId, IDictionary<string, object> parameters = null)
        {
            return service is CommandService commandService && commandService.IsAvailable(commandId);
        }
    }
}
