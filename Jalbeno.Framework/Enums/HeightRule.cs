namespace Jalbeno.Framework.Enums
{
    /// <summary>
    /// How a row height is taken: at least that height, or exactly it.
    /// </summary>
    public enum HeightRule
    {
        Auto,
        AtLeast,
        Exactly
    }
}
