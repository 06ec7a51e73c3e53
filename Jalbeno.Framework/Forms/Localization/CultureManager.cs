/*
 * Keeps one application-wide UI culture, applies each change to the calling thread and raises an
 * event afterwards. It starts as the UI culture of the thread that first uses the class, and null
 * or an equal culture changes nothing.
 */
using System;
using System.Globalization;
using System.Threading;

namespace Jalbeno.Framework.Forms.Localization
{
    public static class CultureManager
    {
        private static CultureInfo s_applicationUICulture = Thread.CurrentThread.CurrentUICulture;

        public static event Action<CultureInfo> ApplicationUICultureChanged;

        public static bool SynchronizeThreadCulture { get; set; } = true;

        public static CultureInfo ApplicationUICulture
        {
            get => s_applicationUICulture;
            set
            {
                if (value == null || Equals(value, s_applicationUICulture))
                {
                    return;
                }
                s_applicationUICulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
                if (SynchronizeThreadCulture)
                {
                    // A neutral culture is turned into its specific culture before it becomes the
                    // thread's formatting culture.
                    Thread.CurrentThread.CurrentCulture = value.IsNeutralCulture ? CultureInfo.CreateSpecificCulture(value.Name) : value;
                }
                ApplicationUICultureChanged?.Invoke(value);
            }
        }
    }
}
