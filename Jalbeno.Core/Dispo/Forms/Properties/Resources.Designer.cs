namespace Jalbeno.Dispo.Forms.Properties
{
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Core.Dispo.Forms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string ActivityContextMenu_NewActivity => ResourceManager.GetString("ActivityContextMenu_NewActivity", resourceCulture);

        public static string ActivityContextMenu_EditActivity => ResourceManager.GetString("ActivityContextMenu_EditActivity", resourceCulture);

        public static string ActivityContextMenu_DeleteActivity => ResourceManager.GetString("ActivityContextMenu_DeleteActivity", resourceCulture);

        public static string ActivityContextMenu_DeleteActivity_Question => ResourceManager.GetString("ActivityContextMenu_DeleteActivity_Question", resourceCulture);

        public static string frmCastMatrix_ShowActivityTypeFilterEditor_DialogText => ResourceManager.GetString("frmCastMatrix_ShowActivityTypeFilterEditor_DialogText", resourceCulture);

        public static string frmCastMatrix_ShowActivityTypeFilterEditor_DialogCaption => ResourceManager.GetString("frmCastMatrix_ShowActivityTypeFilterEditor_DialogCaption", resourceCulture);
    }
}
