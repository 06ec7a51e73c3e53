namespace Jalbeno.Framework.Import
{
    /// <summary>
    /// A field that finds the existing data an imported row belongs to.
    /// </summary>
    public interface IIdentityField<in T>
    {
        string FieldId { get; }

        bool Matches(T data, string value);
    }
}
