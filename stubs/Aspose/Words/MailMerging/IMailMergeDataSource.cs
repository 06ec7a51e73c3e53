// Stand-in for Aspose.Words.MailMerging.IMailMergeDataSource (served only with a paid licence): the records a mail
// merge takes its field values from.
namespace Aspose.Words.MailMerging
{
    public interface IMailMergeDataSource
    {
        string TableName { get; }

        bool MoveNext();

        bool GetValue(string fieldName, out object fieldValue);
    }
}
