using System.Globalization;

namespace Jalbeno.Framework.Wpf.Localization
{
    /// <summary>
    /// UI culture of the WPF parts; no WPF window is in this build, so it only keeps the culture.
    /// </summary>
    public static class CultureManager
    {
        public static CultureInfo UICulture { get; set; }

        public static bool SynchronizeThreadCulture { get; set; } = true;
    }
}
