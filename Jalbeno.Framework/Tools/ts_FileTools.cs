namespace Jalbeno.Framework.Tools
{
    public static class ts_FileTools
    {
        public enum FileFormat
        {
            Word,
            Excel,
            PDF,
            XLS
        }

        public static string GetDefaultExtension(FileFormat format)
        {
            switch (format)
            {
                case FileFormat.Excel:
                case FileFormat.XLS:
                    return ".xlsx";
                case FileFormat.PDF:
                    return ".pdf";
                default:
                    return ".docx";
            }
        }
    }
}
