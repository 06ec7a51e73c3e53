using System;

namespace Jalbeno.Framework
{
    /// <summary>
    /// The outcome of an operation: success, failure with a message, or cancelled by the user.
    /// </summary>
    public class OperationResult
    {
        public bool Success { get; private set; }
        public bool CanceledByUser { get; private set; }
        public string Message { get; private set; }
        public Exception Exception { get; private set; }

        public static OperationResult Succeeded() => new OperationResult { Success = true };

        public static OperationResult Failed(string message, Exception exception = null) => new OperationResult { Message = message, Exception = exception };

        public static OperationResult Canceled() => new OperationResult { CanceledByUser = true };
    }
}
