using Aspose.Words;

namespace Jalbeno.Framework.Aspose.Word
{
    public static class WordTools
    {
        public static void Save(Document document, string fileName)
        {
            document.Save(fileName);
        }
    }
}
