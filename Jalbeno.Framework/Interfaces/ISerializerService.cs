/*
 * Turns values of any type into text and back.
 */
namespace Jalbeno.Framework.Interfaces
{
    public interface ISerializerService
    {
        string Serialize<T>(T value);

        T Deserialize<T>(string text);
    }
}
