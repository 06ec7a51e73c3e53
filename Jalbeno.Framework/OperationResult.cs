namespace Jalbeno.Framework
{
    /// <summary>
    /// The outcome of an operation with its message.
    /// </summary>
    public class OperationResult
    {
        public enum ResultState
        {
            Succeeded,
            PartiallySucceeded,
            Failed
        }

        private OperationResult(ResultState state, string message)
        {
            State = state;
            Message = message;
        }

        public ResultState State { get; }

        public string Message { get; }

        public bool IsSucceeded => State == ResultState.Succeeded;

        public static OperationResult Succeeded(string message = null) => new OperationResult(ResultState.Succeeded, message);

        public static OperationResult PartiallySucceeded(string message) => new OperationResult(ResultState.PartiallySucceeded, message);

        public static OperationResult Failed(string message) => new OperationResult(ResultState.Failed, message);

        public override string ToString() => State + (string.IsNullOrEmpty(Message) ? string.Empty : ": " + Message);
    }
}
