namespace Jalbeno.Framework.Aspose
{
    public static class AsposeTools
    {
        /// <summary>
        /// The Aspose stand-in in stubs/ needs no licence, so there is none to load.
        /// </summary>
        public static void LoadLicense()
        {
        }
    }
}
