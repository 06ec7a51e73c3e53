using System;
using System.Diagnostics;
using System.IO;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Documents
{
    /// <summary>
    /// Saves documents into the folder of the global setting Documents/OutputFolder (else the user's documents),
    /// one subfolder per module.
    /// </summary>
    public class DocumentOutputService : IDocumentOutputService
    {
        public string SaveDocument(ts_FileTools.FileFormat format, string module, string name, string templateFileName, Action<string> writer, bool openDocument)
        {
            var root = ts_DataSetting_C.GetGlobalSetting("Documents", "OutputFolder", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            var folder = Path.Combine(root, module);
            Directory.CreateDirectory(folder);
            var fileName = Path.Combine(folder, name + ts_FileTools.GetDefaultExtension(format));
            writer(fileName);
            if (openDocument)
                Process.Start(fileName);
            return fileName;
        }

        public string SaveDocument(ts_FileTools.FileFormat format, string fileName, Action<string> writer)
        {
            var folder = ts_DataSetting_C.GetGlobalSetting("Documents", "OutputFolder", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, fileName);
            writer(file);
            return file;
        }
    }
}
