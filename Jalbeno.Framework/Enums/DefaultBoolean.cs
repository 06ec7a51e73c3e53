namespace Jalbeno.Framework.Enums
{
    /// <summary>
    /// A setting that is on, off or left to the default.
    /// </summary>
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }
}
