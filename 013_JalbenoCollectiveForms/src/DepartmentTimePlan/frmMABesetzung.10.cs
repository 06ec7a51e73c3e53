using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms.Regions;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
	public partial class frmMABesetzung : ViewBase, IConfigurable<IViewConfiguration>
	{
	}
}
