/*
 * Hosts views in two regions of one control: a tab control that fills the area, and a panel on the
 * right that has zero width while it is empty. Each region maps every added view to the control
 * that hosts it, so removal and activation can find that host. For documents the host is a tab
 * page; for the dock it is the view itself. Forms are turned into borderless child controls before
 * they are hosted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Framework.Composite.Regions;

namespace Jalbeno.Core.Forms.Regions
{
    /// <summary>
    /// The main window's work area: documents as tabs, and a dock panel on the right.
    /// </summary>
    public class DevExpressDocumentView : UserControl
    {
        // Not a tab stop: Mono's tab control fails when it takes the focus from a page that is being removed.
        private readonly TabControl m_documents = new TabControl { Dock = DockStyle.Fill, TabStop = false };
        /// <summary>
        /// Width 0 hides the dock until a view is added; Add sets it to 300, and Remove sets it
        /// back to 0 when the last view leaves.
        /// </summary>
        private readonly Panel m_dock = new Panel { Dock = DockStyle.Right, Width = 0 };

        public DevExpressDocumentView()
        {
            Controls.Add(m_documents);
            Controls.Add(m_dock);
            DocumentManagerRegion = new ControlRegion(this, true);
            DockManagerRegion = new ControlRegion(this, false);
        }

        public IRegion DocumentManagerRegion { get; }

        public IRegion DockManagerRegion { get; }

        private class ControlRegion : IRegion
        {
            private readonly DevExpressDocumentView m_owner;
            private readonly bool m_documents;
            private readonly Dictionary<IView, Control> m_hosts = new Dictionary<IView, Control>();

            public ControlRegion(DevExpressDocumentView owner, bool documents)
            {
                m_owner = owner;
                m_documents = documents;
            }

            public string Name { get; set; }

            public IEnumerable<IView> Views => m_hosts.Keys.ToList();

            /// <summary>
            /// For documents, this is the view whose page is selected, or null when none matches.
            /// </summary>
            public IView ActiveView => m_documents ? m_hosts.FirstOrDefault(h => h.Value == m_owner.m_documents.SelectedTab).Key : m_hosts.Keys.LastOrDefault();

            public void Add(IView view)
            {
                var control = (Control)view;
                control.Dock = DockStyle.Fill;
                // A top-level form cannot be placed inside another control, so it is made a child
                // first. It is also shown, because a hidden form would leave an empty host.
                if (control is Form form)
                {
                    form.TopLevel = false;
                    form.FormBorderStyle = FormBorderStyle.None;
                    form.Visible = true;
                }
                if (m_documents)
                {
                    var page = new TabPage(view.Title);
                    page.Controls.Add(control);
                    m_owner.m_documents.TabPages.Add(page);
                    m_owner.m_documents.SelectedTab = page;
                    m_hosts.Add(view, page);
                }
                else
                {
                    m_owner.m_dock.Controls.Add(control);
                    m_owner.m_dock.Width = 300;
                    m_hosts.Add(view, control);
                }
            }

            public void Remove(IView view)
            {
                // Views that are not in this region are ignored. Disposing the host of a document
                // also disposes the view on its page.
                if (m_hosts.TryGetValue(view, out var host))
                {
                    m_hosts.Remove(view);
                    host.Parent?.Controls.Remove(host);
                    host.Dispose();
                    if (!m_documents && m_hosts.Count == 0)
                    {
                        m_owner.m_dock.Width = 0;
                    }
                }
            }

            public void Activate(IView view)
            {
                // Only documents can be activated; for the dock this does nothing.
                if (m_documents && m_hosts.TryGetValue(view, out var host))
                {
                    m_owner.m_documents.SelectedTab = (TabPage)host;
                }
            }
        }
    }
}
