namespace Jalbeno.Contract
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; its own members come with the part of the program that holds it.
    /// </summary>
    public interface IContractService
    {
    }
}
