/*
 * Argument checks that throw the standard exception naming the parameter.
 */
using System;

namespace Jalbeno.Framework.Guard
{
    public static class Ensure
    {
        public static void ArgumentNotNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}
