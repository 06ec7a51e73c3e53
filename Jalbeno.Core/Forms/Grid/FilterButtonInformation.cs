using System;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// A toggle button beside a lookup's list that switches its filter; its caption names what a click shows next.
    /// </summary>
    public class FilterButtonInformation : ButtonInformation
    {
        private readonly Action<object, FilterButtonInformation> m_toggled;
        private readonly string m_uncheckedCaption;
        private readonly string m_checkedCaption;

        public FilterButtonInformation(Action<object, FilterButtonInformation> toggled, string uncheckedCaption, string checkedCaption)
        {
            m_toggled = toggled;
            m_uncheckedCaption = uncheckedCaption;
            m_checkedCaption = checkedCaption;
        }

        public void Toggle(object sender)
        {
            Checked = !Checked;
            Caption = Checked ? m_uncheckedCaption : m_checkedCaption;
            m_toggled(sender, this);
        }
    }
}
