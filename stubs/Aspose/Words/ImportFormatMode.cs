// Stand-in for Aspose.Words.ImportFormatMode (served only with a paid licence). The stand-in keeps the styles of the
// destination document in either mode.
namespace Aspose.Words
{
    public enum ImportFormatMode
    {
        UseDestinationStyles,
        KeepSourceFormatting
    }
}
