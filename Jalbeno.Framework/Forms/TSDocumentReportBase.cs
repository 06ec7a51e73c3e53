using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Forms.Classes;

namespace Jalbeno.Framework.Forms
{
    /// <summary>
    /// Base of the reports shown in the document preview: a settings control, the filter read from it and the
    /// document built from that.
    /// </summary>
    public abstract class TSDocumentReportBase : ITSDocumentReport
    {
        public event EventHandler<StatusChangedEventArgs> ProgressChanged;

        public abstract string Caption { get; }

        public virtual Control SettingsControl => null;

        public virtual Image IconImage => null;

        /// <summary>
        /// Reads the settings; false with a message stops the build.
        /// </summary>
        public virtual bool CreateFilter(out string msg)
        {
            msg = string.Empty;
            return true;
        }

        protected abstract TsDocument CreateDocument();

        /// <summary>
        /// Reads the filter and builds the document; null with msg set when the filter stops it.
        /// </summary>
        public TsDocument BuildDocument(out string msg)
        {
            if (!CreateFilter(out msg))
            {
                return null;
            }
            return CreateDocument();
        }

        protected void OnProgressChanged(int progressPercentage, string statusInfo)
        {
            ProgressChanged?.Invoke(this, new StatusChangedEventArgs(progressPercentage, statusInfo));
        }

        protected virtual void OnPreviewShown()
        {
        }

        protected virtual void OnBeforePreviewClosing(CancelEventArgs e)
        {
        }

        public void PreviewShown()
        {
            OnPreviewShown();
        }

        public void BeforePreviewClosing(CancelEventArgs e)
        {
            OnBeforePreviewClosing(e);
        }
    }
}
