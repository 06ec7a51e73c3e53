using System;

namespace Jalbeno.Framework
{
    /// <summary>
    /// The outcome of an operation that returns a value on success.
    /// </summary>
    public class OperationResult<T> : OperationResult
    {
        public T ReturnValue { get; private set; }

        public static OperationResult<T> Succeeded(T returnValue) => new OperationResult<T> { Success = true, ReturnValue = returnValue };

        public new static OperationResult<T> Failed(string message, Exception error = null) => new OperationResult<T> { Message = message ?? error?.Message, Error = error };
    }
}
