using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// A day of a person's absence (illness, leave) in the artistic roster.
    /// </summary>
    public class PersStatusWorkShift : AbsentWorkShift
    {
        public PersStatusWorkShift(ts_DataPersStatus status, Date date)
            : base(date)
        {
            Status = status;
        }

        public ts_DataPersStatus Status { get; }

        public override ts_DataAZTypen ShiftType => Status.ShiftType;

        public override eAppStatus AppStatus => Status.IsCanceled ? eAppStatus.AppStatusDeleted : eAppStatus.AppStatusActive;
    }
}
