// Placeholders of the types not yet written; each area removes its own.
namespace Jalbeno.Collective.Forms.DepartmentTimePlan {
public interface IFormulaConfiguration {}
}
