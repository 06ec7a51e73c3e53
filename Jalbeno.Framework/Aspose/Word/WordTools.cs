using WordDocument = global::Aspose.Words.Document;
using WordSaveFormat = global::Aspose.Words.SaveFormat;

namespace Jalbeno.Framework.Aspose.Word
{
    public static class WordTools
    {
        public static void Save(WordDocument document, string fileName)
        {
            document.Save(fileName, WordSaveFormat.Docx);
        }
    }
}
