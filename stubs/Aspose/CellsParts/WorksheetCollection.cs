// Stand-in for Aspose.Cells.WorksheetCollection (served only with a paid licence): the sheets of a workbook.
using System.Collections.Generic;

namespace Aspose.Cells
{
    public class WorksheetCollection : List<Worksheet>
    {
    }
}
