namespace Jalbeno.IpcServer.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("Jalbeno.IpcServer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string RemoteDailyScheduleService_DeleteCastDialogCaption => ResourceManager.GetString("RemoteDailyScheduleService_DeleteCastDialogCaption", resourceCulture);

        internal static string RemoteDailyScheduleService_DeleteActivityQuestionFormat => ResourceManager.GetString("RemoteDailyScheduleService_DeleteActivityQuestionFormat", resourceCulture);

        internal static string RemoteDailyScheduleService_DeleteActivityQuestionCaption => ResourceManager.GetString("RemoteDailyScheduleService_DeleteActivityQuestionCaption", resourceCulture);

        internal static string RemoteDailyScheduleService_FindAndCastPerson_NoPersonsFoundMessage => ResourceManager.GetString("RemoteDailyScheduleService_FindAndCastPerson_NoPersonsFoundMessage", resourceCulture);

        internal static string RemoteDailyScheduleService_CreateFreeDays_NoPersons_Message => ResourceManager.GetString("RemoteDailyScheduleService_CreateFreeDays_NoPersons_Message", resourceCulture);
    }
}
