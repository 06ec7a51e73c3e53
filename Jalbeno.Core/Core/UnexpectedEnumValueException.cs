using System;

namespace Jalbeno.Core
{
    /// <summary>
    /// Thrown by a switch over an enum that met a value it has no case for.
    /// </summary>
    public class UnexpectedEnumValueException : Exception
    {
        public UnexpectedEnumValueException(string message) : base(message)
        {
        }

        public static UnexpectedEnumValueException Build<TEnum>(TEnum value)
        {
            return new UnexpectedEnumValueException($"Unexpected value {value} of enum {typeof(TEnum).FullName}.");
        }
    }
}
