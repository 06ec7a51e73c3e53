namespace Jalbeno.Kontakt.Services
{
    /// <summary>
    /// Streets and cities of a post code, from the address service; null when it cannot be reached.
    /// </summary>
    public interface IAddressService
    {
        string[] GetStreets(string postCode);

        string[] GetCities(string postCode);
    }
}
