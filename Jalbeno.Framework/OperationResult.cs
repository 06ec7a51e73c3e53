using System;

namespace Jalbeno.Framework
{
    /// <summary>
    /// The outcome of an operation: success, or the message and error of its failure.
    /// </summary>
    public class OperationResult
    {
        public bool Success { get; protected set; }

        public bool CanceledByUser { get; protected set; }

        public string Message { get; protected set; }

        public Exception Error { get; protected set; }

        public static OperationResult Succeeded() => new OperationResult { Success = true };

        public static OperationResult Failed(string message, Exception error = null) => new OperationResult { Message = message ?? error?.Message, Error = error };

        public static OperationResult Canceled() => new OperationResult { CanceledByUser = true };
    }
}
