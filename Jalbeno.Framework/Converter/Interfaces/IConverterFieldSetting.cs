namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>
    /// The settings of a converter field; Settings holds the field's own settings object.
    /// </summary>
    public interface IConverterFieldSetting
    {
        object Settings { get; set; }
    }
}
