/*
 * Bit flags naming optional person data to read along with persons.
 */
using System;

namespace Jalbeno.DataClasses.Personal
{
    [Flags]
    public enum PersonPreload
    {
        None = 0,
        Birthday = 1
    }
}
