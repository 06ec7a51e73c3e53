namespace Jalbeno.Core
{
    public static class MessageServiceExtensions
    {
        /// <summary>
        /// Asks the question; true when the user answers yes.
        /// </summary>
        public static bool AskConfirmationQuestion(this IMessageService messageService, string question, string caption)
        {
            return messageService.AskYesNoQuestion(question) == MessageServiceResult.Yes;
        }
    }
}
