// Stand-in for Aspose.Words.SaveFormat (Aspose.Words is served only with a paid licence).
namespace Aspose.Words
{
    public enum SaveFormat
    {
        Docx,
        Pdf
    }
}
