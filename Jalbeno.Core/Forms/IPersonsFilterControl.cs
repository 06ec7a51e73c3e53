namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// A tab of the person filter, ordered by Sort.
    /// </summary>
    public interface IPersonsFilterControl
    {
        string Caption { get; }

        int Sort { get; }

        bool HasCondition { get; }

        void LoadData();

        void ResetFilter();
    }
}
