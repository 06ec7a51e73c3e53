namespace Jalbeno.Core
{
    /// <summary>
    /// The colours the program gives fixed things; each can be set in the global settings (section "SystemColors").
    /// </summary>
    public enum SystemColorType
    {
        MaTimeplanProduction,
        Holiday,
        Sunday
    }
}
