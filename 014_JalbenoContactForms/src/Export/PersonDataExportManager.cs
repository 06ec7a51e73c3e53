using System.IO;
using Jalbeno.Core.FileTransfer;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Export;
using Jalbeno.DataClasses.FileTransfer;
using Jalbeno.Framework.Tools;
using Jalbeno.Kontakt.Export;

namespace Jalbeno.Contact.Forms.Export
{
    /// <summary>
    /// Runs a person data export profile through the provider registered under its provider name; with transfer
    /// settings the file written is then uploaded, under its name, through the file transfer provider they name.
    /// </summary>
    public class PersonDataExportManager : IPersonDataExportManager
    {
        public string RunExport(ts_DataExportProfile exportProfile)
        {
            var fileName = Dependency.Resolve<IPersonDataExportProvider>(exportProfile.ExportProvider).RunExport(exportProfile);
            var transferSettings = (FileTransferSettings)ts_Serialization.DeserializeFromXmlString(typeof(FileTransferSettings), exportProfile.TransferSettings);
            if (transferSettings != null)
            {
                using (var client = Dependency.Resolve<IFileTransferProvider>(transferSettings.FileTransferProviderId).CreateClient(transferSettings))
                {
                    client.Connect();
                    client.UploadFile(fileName, Path.GetFileName(fileName));
                    client.Disconnect();
                }
            }
            return fileName;
        }
    }
}
