/*
 * Wraps one data item with a text, a default apply choice and collected warnings; Apply and Reject
 * raise the matching event with the item and pass on its result.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// One data object with its warnings; applying or rejecting it runs the handler given for that.
    /// </summary>
    public class CheckObject<T> : ICheckObjects
    {
        public CheckObject(T data, string text, bool applyByDefault)
        {
            Data = data;
            Text = text;
            ApplyByDefault = applyByDefault;
        }

        public T Data { get; }

        public string Text { get; }

        public string Message => Text;

        public bool ApplyByDefault { get; }

        public IList<string> Warnings { get; } = new List<string>();

        public event PerformActionEventHandler<T> PerformApply;

        public event PerformActionEventHandler<T> PerformReject;

        public void AddWarning(string warning)
        {
            Warnings.Add(warning);
        }

        public bool Apply()
        {
            // With no handler attached the result is false; with several handlers, the delegate
            // returns the last handler's result.
            return PerformApply?.Invoke(this, new PerformActionEventArgs<T>(Data)) ?? false;
        }

        public bool Reject()
        {
            return PerformReject?.Invoke(this, new PerformActionEventArgs<T>(Data)) ?? false;
        }
    }
}
