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
                default:
                    return ".xlsx";
            }
        }
    }
}
