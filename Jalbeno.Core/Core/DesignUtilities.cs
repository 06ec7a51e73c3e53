namespace Jalbeno.Core
{
    /// <summary>
    /// Whether forms are built by a designer, without data; Program.Main turns it off.
    /// </summary>
    public static class DesignUtilities
    {
        public static bool InDesignMode { get; set; } = true;
    }
}
