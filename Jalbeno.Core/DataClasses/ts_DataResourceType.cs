namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The type of a resource, e.g. a costume.
    /// </summary>
    public class ts_DataResourceType
    {
        public string Name { get; set; }

        public override string ToString() => Name;
    }
}
