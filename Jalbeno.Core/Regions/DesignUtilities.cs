namespace Jalbeno.Core.Regions
{
    /// <summary>
    /// Whether a forms designer creates the pages: the program's flag, which Program.Main clears.
    /// </summary>
    public static class DesignUtilities
    {
        public static bool InDesignMode => Framework.Forms.DesignUtilities.InDesignMode;
    }
}
