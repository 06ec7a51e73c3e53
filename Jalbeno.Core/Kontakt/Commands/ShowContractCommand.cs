namespace Jalbeno.Kontakt.Commands
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms (by name); its own members come with the part of the program that holds it.
    /// </summary>
    public class ShowContractCommand
    {
    }
}
