// Stand-in for Aspose.Words.MailMerging.IFieldMergingCallback and FieldMergingArgs (served only with a paid licence):
// called for each merged field; Text, if set, is written instead of the value.
namespace Aspose.Words.MailMerging
{
    public interface IFieldMergingCallback
    {
        void FieldMerging(FieldMergingArgs args);
    }

    public class FieldMergingArgs
    {
        public string FieldName { get; internal set; }

        public object FieldValue { get; internal set; }

        public string Text { get; set; }
    }
}
