namespace Jalbeno.DataClasses.Security
{
    public partial class ts_DataUser
    {
        /// <summary>
        /// The user may write to a resource group of the orchestra, whose instruments the person tab shows.
        /// </summary>
        public bool CanWriteResources() => CanWriteResources(ts_Module.Orchestra);
    }
}
