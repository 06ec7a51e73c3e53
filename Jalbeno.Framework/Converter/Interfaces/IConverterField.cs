namespace Jalbeno.Framework.Converter.Interfaces
{
    public interface IConverterField
    {
        string Name { get; }

        string Description { get; }

        string GetValue(object data, string format);
    }
}
