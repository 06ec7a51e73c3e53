namespace Jalbeno.Perso.Forms.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.Perso.Forms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string frmPersoDeinstplan_BirthdayInformationFormat => ResourceManager.GetString("frmPersoDeinstplan_BirthdayInformationFormat", resourceCulture);

        internal static string frmPersoDeinstplan_SecondShift => ResourceManager.GetString("frmPersoDeinstplan_SecondShift", resourceCulture);

        internal static string frmPersoDeinstplan_ThirdShift => ResourceManager.GetString("frmPersoDeinstplan_ThirdShift", resourceCulture);
    }
}
