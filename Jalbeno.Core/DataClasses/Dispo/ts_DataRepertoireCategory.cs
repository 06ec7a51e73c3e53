namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A kind of cast (first cast, understudy, ...) by its position in the role's cast, offered in the modules it is
    /// shown in.
    /// </summary>
    [Table("ts_repertoirecategory", "repertoirecategoryid")]
    public class ts_DataRepertoireCategory : ts_DataObject
    {
        public int RepertoireCategoryId { get; set; }
        public string Name { get; set; }
        public ts_Module ShowInModul { get; set; }
        public int UnderstudyPosition { get; set; }

        public override string ToString() => Name;
    }
}
