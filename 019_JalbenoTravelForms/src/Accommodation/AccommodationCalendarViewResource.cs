/*
 * Adapts locations and location groups to calendar resources. A stage resource uses its location
 * id and, as ParentId, its group id negated. A group resource uses its group id negated as its Id,
 * so a stage's ParentId equals its group's Id. Each constructor sets only one of Stage and
 * LocationGroup, which is what IsStage and IsStageGroup report. All values are fixed at
 * construction, so PropertyChanged ignores subscribers.
 */
using System.ComponentModel;
using System.Drawing;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;

namespace Jalbeno.Travel.Forms.Accommodation
{
    public class AccommodationCalendarViewResource : IAppointmentResource
    {
        private readonly ts_DataLocationGroup m_locationGroup;
        private readonly ts_DataLocation m_stage;

        public AccommodationCalendarViewResource(ts_DataLocation stage)
        {
            m_stage = stage;
            ParentId = -1 * stage.LocationGroupId;
            Id = stage.LocationId;
            Caption = stage.Name;
            OleColor = GetOleColor(stage.BackColor);
        }

        private int? GetOleColor(Color color)
        {
            // An empty color gives a null OleColor. Any other color is converted to an OLE color
            // integer.
            return !color.IsEmptyColor() ? (int?)ColorTranslator.ToOle(color) : null;
        }

        public AccommodationCalendarViewResource(ts_DataLocationGroup locationGroup, Color color)
        {
            m_locationGroup = locationGroup;
            Id = -1*locationGroup.LocationGroupId;
            Caption = locationGroup.Name;
            OleColor = GetOleColor(color);
        }

        public ts_DataLocation Stage
        {
            get { return m_stage; }
        }

        public ts_DataLocationGroup LocationGroup
        {
            get { return m_locationGroup; }
        }

        #region IAppointmentResource members

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { }
            remove { }
        }

        public int Id { get; }

        public string Caption { get; }

        public int? ParentId { get; }

        public int? OleColor { get; }

        #endregion

        public bool IsStage
        {
            get { return m_stage != null; }
        }

        public bool IsStageGroup
        {
            get { return m_locationGroup != null; }
        }
    }
}
