using System.Drawing.Printing;

namespace Jalbeno.Framework.Document
{
    public partial class TsDocument
    {
        /// <summary>
        /// Margins in millimetres.
        /// </summary>
        public TsPageMargins PageMargins { get; set; } = new TsPageMargins();

        public PaperKind PaperKind { get; set; } = PaperKind.A4;

        /// <summary>
        /// Columns the elements are laid out in on a page.
        /// </summary>
        public int PrintLayoutColumns { get; set; } = 1;

        public bool UseDefaultFooterInTemplate { get; set; }

        /// <summary>
        /// The footer line of each page; SetDefaultFooter sets it to page number of pages.
        /// </summary>
        public string Footer { get; set; }

        public void SetDefaultFooter()
        {
            Footer = "{PAGE} / {NUMPAGES}";
        }
    }
}
