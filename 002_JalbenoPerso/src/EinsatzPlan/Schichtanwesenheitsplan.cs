namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// The presence by shift in a loaded roster.
    /// </summary>
    public class Schichtanwesenheitsplan
    {
        public Schichtanwesenheitsplan(DienstplanManager dutyRosterManager)
        {
            DutyRosterManager = dutyRosterManager;
        }

        public DienstplanManager DutyRosterManager { get; }
    }
}
