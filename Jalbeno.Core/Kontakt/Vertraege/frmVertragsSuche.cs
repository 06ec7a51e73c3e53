using Jalbeno.Framework.Composite.Regions;

namespace Jalbeno.Kontakt.Vertraege
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; its own members come with the part of the program that holds it.
    /// </summary>
    public class frmVertragsSuche : IView
    {
        public string Title => string.Empty;

        public bool CanClose() => true;
    }
}
