// Stand-in for DevExpress.XtraEditors.Controls.LookUpColumnInfo (DevExpress is not served): a column of a look-up list.
namespace DevExpress.XtraEditors.Controls
{
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; set; }

        public int Width { get; set; }
    }
}
