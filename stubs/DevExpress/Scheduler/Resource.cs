// Stand-in for DevExpress.XtraScheduler.Resource (DevExpress is not served): a row of the timeline.
using System.Drawing;

namespace DevExpress.XtraScheduler
{
    public class Resource
    {
        public object Id { get; set; }

        public string Caption { get; set; }

        public Color Color { get; set; }
    }
}
