using System;
using System.Collections.Generic;

namespace Jalbeno.Core.Regions
{
    /// <summary>
    /// Shows pages, one at a time.
    /// </summary>
    public interface IPageHost
    {
        event EventHandler SelectedPageChanged;

        IPage SelectedPage { get; }

        IEnumerable<IPage> Pages { get; }

        void AddPage(IPage page);
    }
}
