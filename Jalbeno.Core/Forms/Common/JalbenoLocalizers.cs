namespace Jalbeno.Core.Forms.Common
{
    /// <summary>
    /// Puts the program's own texts into the controls' localizers; the stand-in controls carry no texts of their own.
    /// </summary>
    public static class JalbenoLocalizers
    {
        public static void Inject()
        {
        }
    }
}
