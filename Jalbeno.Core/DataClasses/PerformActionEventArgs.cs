/*
 * Event arguments carrying one value of type T, fixed at construction.
 */
using System;

namespace Jalbeno.DataClasses
{
    public class PerformActionEventArgs<T> : EventArgs
    {
        public PerformActionEventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }
}
