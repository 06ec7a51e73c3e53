using System;

namespace Jalbeno.Framework.Enums
{
    /// <summary>
    /// Thrown where a switch meets an enum value it does not handle.
    /// </summary>
    public class UnexpectedEnumValueException : Exception
    {
        public UnexpectedEnumValueException(string message)
            : base(message)
        {
        }

        public static UnexpectedEnumValueException Build<T>(T value) where T : struct
        {
            return new UnexpectedEnumValueException(string.Format("The value {0} of {1} is not handled.", value, typeof(T).Name));
        }
    }
}
