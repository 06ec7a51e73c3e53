using Jalbeno.Core.Forms.Warnings;

namespace Jalbeno.Dispo.Forms.Cast.ActivityCastPlan.SettingPages
{
    /// <summary>
    /// Registered by the modules of TS_Collective.Forms; its own members come with the part of the program that holds it.
    /// </summary>
    public class CastOverviewReportSettingsPage : System.Windows.Forms.UserControl, IPrintActivityCastSettings
    {
    }
}
