using Jalbeno.Framework.Tools;

namespace Jalbeno.Kontakt.Export
{
    /// <summary>
    /// The provider settings of AddressPlanExportProvider: the address plan (table addressplan) and the file it is
    /// written to, in the format (its extension is the format's).
    /// </summary>
    public class AddressPlanExportSettings
    {
        public int AddressPlanId { get; set; }

        public string OutputPath { get; set; }

        public ts_FileTools.FileFormat Format { get; set; } = ts_FileTools.FileFormat.Xlsx;
    }
}
