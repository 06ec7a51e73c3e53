/*
 * Builds file names for generated documents. GetSafeFileName swaps characters a file name may not
 * hold for underscores, GetTemplateFileName puts such a name in a new subfolder of the temporary
 * folder, and GetExtension gives the extension for an output format.
 */
using System;
using System.IO;
using System.Linq;

namespace Jalbeno.Framework.Tools
{
    public static class ts_FileTools
    {
        public enum FileFormat
        {
            Word,
            PDF,
            XLS,
            Xlsx,
            XlsxMailBody
        }

        /// <summary>
        /// Replaces the characters a file name may not hold by "_".
        /// </summary>
        public static string GetSafeFileName(string fileName)
        {
            // Joins the platform's invalid characters with those Windows forbids, so a name that
            // passes also works on Windows; duplicates do no harm.
            var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray();
            // Each bad character becomes one "_", so the length stays the same: "a/b:c" gives
            // "a_b_c".
            return new string(fileName.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }

        /// <summary>
        /// A new file in the temporary folder's subfolder, named after the name with the extension.
        /// </summary>
        public static string GetTemplateFileName(string extension, string folder, string name)
        {
            // Every call gets a new GUID folder, so two files with the same name do not overwrite
            // each other.
            var directory = Path.Combine(Path.GetTempPath(), folder, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            return Path.Combine(directory, GetSafeFileName(name) + extension);
        }

        public static string GetExtension(FileFormat format)
        {
            switch (format)
            {
                case FileFormat.Word:
                    return ".docx";
                case FileFormat.PDF:
                    return ".pdf";
                case FileFormat.XLS:
                    return ".xls";
                // Both Xlsx and XlsxMailBody fall here and give ".xlsx".
                default:
                    return ".xlsx";
            }
        }
    }
}
