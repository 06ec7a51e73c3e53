using System;

namespace Jalbeno.Core
{
    public static class MessageServiceExtensions
    {
        /// <summary>
        /// Shows the message with the exception's message below it.
        /// </summary>
        public static void ShowError(this IMessageService messageService, string message, Exception exception)
        {
            messageService.ShowError(message + Environment.NewLine + exception.Message);
        }

        /// <summary>
        /// Asks the question; true when the user answers yes.
        /// </summary>
        public static bool AskConfirmationQuestion(this IMessageService messageService, string question, string caption)
        {
            return messageService.AskYesNoQuestion(question) == MessageServiceResult.Yes;
        }

        /// <summary>
        /// Asks the question as a warning.
        /// </summary>
        public static MessageServiceResult AskYesNoWarning(this IMessageService messageService, string question, string caption)
        {
            return messageService.AskYesNoWarning(question);
        }
    }
}
