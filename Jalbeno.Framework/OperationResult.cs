/*
 * Properties are set by the static factories or by subclasses, since their setters are protected;
 * OperationResult<T> adds a ReturnValue fixed at construction.
 */
using System;

namespace Jalbeno.Framework
{
    /// <summary>
    /// The outcome of an operation: succeeded, failed with a message, or canceled by the user.
    /// </summary>
    public class OperationResult
    {
        public enum ResultState
        {
            Succeeded,
            PartiallySucceeded,
            Failed
        }

        private bool m_partiallySucceeded;

        /// <summary>
        /// Success outranks the partial flag; a canceled result has neither, so it reports Failed
        /// and CanceledByUser must be checked on its own.
        /// </summary>
        public ResultState State => Success ? ResultState.Succeeded : m_partiallySucceeded ? ResultState.PartiallySucceeded : ResultState.Failed;

        public bool IsSucceeded => State == ResultState.Succeeded;

        public static OperationResult PartiallySucceeded(string message)
        {
            // Success stays false, so IsSucceeded is false for a partial success.
            return new OperationResult { Message = message, m_partiallySucceeded = true };
        }

        public bool Success { get; protected set; }

        public bool CanceledByUser { get; protected set; }

        public string Message { get; protected set; }

        public Exception Error { get; protected set; }

        /// <summary>
        /// Returns the same object as Error under a second name.
        /// </summary>
        public Exception Exception => Error;

        public static OperationResult Succeeded()
        {
            return new OperationResult { Success = true };
        }

        public static OperationResult<T> Succeeded<T>(T value)
        {
            return new OperationResult<T>(value) { Success = true };
        }

        public static OperationResult Failed(string message, Exception error = null)
        {
            // Without a message the exception's message is used; with neither, Message is null.
            return new OperationResult { Message = message ?? error?.Message, Error = error };
        }

        public static OperationResult<T> Failed<T>(string message)
        {
            // The generic failure carries no exception and holds default(T) as ReturnValue.
            return new OperationResult<T>(default(T)) { Message = message };
        }

        public static OperationResult Canceled()
        {
            return new OperationResult { CanceledByUser = true };
        }

        public static OperationResult<T> Canceled<T>()
        {
            return new OperationResult<T>(default(T)) { CanceledByUser = true };
        }
    }

    public class OperationResult<T> : OperationResult
    {
        public OperationResult(T value)
        {
            ReturnValue = value;
        }

        public T ReturnValue { get; }
    }
}
