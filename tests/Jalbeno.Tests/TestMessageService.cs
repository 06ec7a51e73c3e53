/*
 * Each overload that takes a caption or a confirmation text drops it and passes the message to one
 * of a few recorders, so every call ends up as a prefixed string in a single list. All questions,
 * including warnings and yes/no/cancel questions, go through AskYesNoQuestion and share one answer
 * queue.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core;

namespace Jalbeno.Tests
{
    /// <summary>
    /// Records what the program said ("info: ", "warning: ", "error: ", "question: ") and answers each question with
    /// the next of Answers, then with Answer, so tests run without message boxes. With ThrowErrors an error ends the
    /// call that shows it.
    /// </summary>
    public class TestMessageService : IMessageService
    {
        public readonly List<string> Messages = new List<string>();

        public readonly Queue<MessageServiceResult> Answers = new Queue<MessageServiceResult>();

        /// <summary>
        /// Yes by default; tests set No to decline.
        /// </summary>
        public MessageServiceResult Answer { get; set; } = MessageServiceResult.Yes;

        public bool ThrowErrors { get; set; }

        public void ShowInformation(string message) => Messages.Add("info: " + message);

        public void ShowWarning(string message) => Messages.Add("warning: " + message);

        /// <summary>
        /// The cast selects the overload that takes an exception, so both short overloads record
        /// the message, and with ThrowErrors throw, the same way.
        /// </summary>
        public void ShowError(string message) => ShowError(message, (Exception)null);

        public void ShowError(string message, string caption) => ShowError(message, (Exception)null);

        public void ShowError(string message, Exception error)
        {
            Messages.Add("error: " + message);
            // The thrown exception carries the message and wraps the given error, which is null
            // when the call came from a shorter overload.
            if (ThrowErrors)
                throw new InvalidOperationException(message, error);
        }

        public MessageServiceResult AskYesNoQuestion(string question)
        {
            Messages.Add("question: " + question);
            // Example: with No and Yes queued and Answer Yes, successive questions get No, Yes,
            // Yes, Yes.
            return Answers.Count > 0 ? Answers.Dequeue() : Answer;
        }

        public void ShowWarningTopMost(string message) => Messages.Add("warning: " + message);

        public MessageServiceResult AskYesNoWarning(string question) => AskYesNoQuestion(question);

        public MessageServiceResult AskYesNoQuestionTopMost(string question, string caption) => AskYesNoQuestion(question);

        public void ShowInformation(string message, string caption) => Messages.Add("info: " + message);

        public MessageServiceResult AskYesNoQuestion(string question, string caption) => AskYesNoQuestion(question);

        public MessageServiceResult AskYesNoCancelQuestion(string question) => AskYesNoQuestion(question);

        public MessageServiceResult AskYesNoCancelQuestion(string question, string caption) => AskYesNoQuestion(question);

        /// <summary>
        /// Confirmed only on Yes; the confirmation text is ignored.
        /// </summary>
        public bool AskConfirmationQuestion(string question, string caption, string confirmation) => AskYesNoQuestion(question) == MessageServiceResult.Yes;
    }
}
