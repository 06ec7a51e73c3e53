namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The owner of data: the module it belongs to. The ensemble modules are artistic.
    /// </summary>
    public class ts_DataOwnerGroup
    {
        public ts_DataOwnerGroup(ts_Module modul)
        {
            Modul = modul;
        }

        public ts_Module Modul { get; }

        public bool IsArtistic => (Modul & (ts_Module.Ensemble | ts_Module.Collective | ts_Module.Orchestra)) != 0;
    }
}
