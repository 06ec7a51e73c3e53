// Stand-in for DevExpress.XtraEditors.Controls.LookUpColumnInfo (DevExpress WinForms, not served): a column of the
// lookup's drop-down list.
namespace DevExpress.XtraEditors.Controls
{
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; set; }
    }
}
