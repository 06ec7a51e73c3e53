using System.Collections.Generic;
using Jalbeno.Core;

namespace Jalbeno.Tests
{
    /// <summary>
    /// Answers questions with Answer and records what the program said, so tests run without message boxes.
    /// </summary>
    public class TestMessageService : IMessageService
    {
        public readonly List<string> Messages = new List<string>();

        public MessageServiceResult Answer { get; set; } = MessageServiceResult.Yes;

        public void ShowInformation(string message) => Messages.Add("info: " + message);

        public void ShowWarning(string message) => Messages.Add("warning: " + message);

        public void ShowError(string message) => Messages.Add("error: " + message);

        public void ShowError(string message, string caption) => Messages.Add("error: " + message);

        public MessageServiceResult AskYesNoQuestion(string question)
        {
            Messages.Add("question: " + question);
            return Answer;
        }

        public void ShowWarningTopMost(string message) => Messages.Add("warning: " + message);

        public MessageServiceResult AskYesNoWarning(string question) => AskYesNoQuestion(question);

        public MessageServiceResult AskYesNoQuestionTopMost(string question, string caption) => AskYesNoQuestion(question);

        public void ShowError(string message, System.Exception error) => Messages.Add("error: " + message);

        public void ShowInformation(string message, string caption) => Messages.Add("info: " + message);

        public MessageServiceResult AskYesNoQuestion(string question, string caption) => AskYesNoQuestion(question);

        public MessageServiceResult AskYesNoCancelQuestion(string question) => AskYesNoQuestion(question);

        public MessageServiceResult AskYesNoCancelQuestion(string question, string caption) => AskYesNoQuestion(question);

        public bool AskConfirmationQuestion(string question, string caption, string confirmation) => AskYesNoQuestion(question) == MessageServiceResult.Yes;
    }
}
