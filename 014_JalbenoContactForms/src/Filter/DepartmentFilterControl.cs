using Jalbeno.Core.Forms;

namespace Jalbeno.Contact.Forms.Filter
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; its own members come with the part of the program that holds it.
    /// Until then it sets no condition.
    /// </summary>
    public class DepartmentFilterControl : IPersonsFilterControl
    {
        public string Caption => string.Empty;

        public int Sort => 0;

        public bool HasCondition => false;

        public void LoadData()
        {
        }

        public void ResetFilter()
        {
        }
    }
}
