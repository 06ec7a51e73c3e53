namespace Jalbeno.DataClasses.Export
{
    /// <summary>
    /// An export profile: its name, the provider that runs it (the provider's registration name) and, as XML, the
    /// provider's settings, the settings of the exported area and the transfer settings (FileTransferSettings) by
    /// which the written file is sent on.
    /// </summary>
    [Table("ts_exportprofile", "exportprofileid")]
    public class ts_DataExportProfile : ts_DataObject
    {
        public int ExportProfileId { get; set; }
        public string Name { get; set; }
        public string ExportProvider { get; set; }
        public string ExportProviderSettings { get; set; }
        public string ExportAreaProviderSettings { get; set; }
        public string TransferSettings { get; set; }
    }
}
