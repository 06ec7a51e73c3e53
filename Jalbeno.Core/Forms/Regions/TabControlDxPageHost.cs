/*
 * Hosts pages on a WinForms tab control. Each added page gets a tab page with its caption, and the
 * page's control fills that tab. Selection changes on the tab control are passed on as
 * SelectedPageChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Regions;

namespace Jalbeno.Core.Forms.Regions
{
    /// <summary>
    /// Shows each page on a tab of the tab control.
    /// </summary>
    public class TabControlDxPageHost : IPageHost
    {
        private readonly TabControl m_tabControl;
        private readonly List<IPage> m_pages = new List<IPage>();

        public TabControlDxPageHost(TabControl tabControl)
        {
            m_tabControl = tabControl;
            m_tabControl.SelectedIndexChanged += (s, e) => SelectedPageChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler SelectedPageChanged;

        /// <summary>
        /// Looks the page up by the tab index. This works because AddPage appends the page and its
        /// tab in the same order. An index of -1, meaning no tab is selected, gives null.
        /// </summary>
        public IPage SelectedPage => m_tabControl.SelectedIndex < 0 ? null : m_pages[m_tabControl.SelectedIndex];

        public IEnumerable<IPage> Pages => m_pages.ToList();

        public void AddPage(IPage page)
        {
            m_pages.Add(page);
            var tab = new TabPage(page.Caption);
            page.PageControl.Dock = DockStyle.Fill;
            tab.Controls.Add(page.PageControl);
            m_tabControl.TabPages.Add(tab);
        }
    }
}
