namespace Jalbeno.Perso.Forms.EinsatzPlan
{
    /// <summary>
    /// Registered by the modules of TS_Collective.Forms; its own members come with the part of the program that holds it.
    /// </summary>
    public class DailyBonusView : System.Windows.Forms.UserControl, IDailyDepartmentView
    {
    }
}
