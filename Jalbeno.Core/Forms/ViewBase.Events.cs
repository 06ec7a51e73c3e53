using System;
using System.Windows.Forms;
using Jalbeno.Framework.Forms;

namespace Jalbeno.Core.Forms
{
    public partial class ViewBase
    {
        /// <summary>
        /// Called once the view is loaded, outside the designer.
        /// </summary>
        protected virtual void OnViewLoaded()
        {
        }

        /// <summary>
        /// Called when the view is to close; false keeps it open. Forced closes cannot be refused.
        /// </summary>
        public virtual bool CloseView(bool force)
        {
            return force || CanClose();
        }

        /// <summary>
        /// Called for a key pressed in the view; Handled stops its further processing.
        /// </summary>
        protected virtual void ProcessShortCutDown(ShortCutEventArgs e)
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignUtilities.InDesignMode)
            {
                OnViewLoaded();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            var args = new ShortCutEventArgs(keyData);
            ProcessShortCutDown(args);
            return args.Handled || base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
