namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Data that is saved, deleted or reset as a whole.
    /// </summary>
    public interface IDataClass
    {
        bool Save(out string message);

        bool IsNew { get; }

        bool IsDirty { get; }

        bool Delete();

        void RejectChanges();
    }
}
