/*
 * A budget row of ts_budget, keyed by budgetid; its name is its display text.
 */
namespace Jalbeno.DataClasses.Budget
{
    [Table("ts_budget", "budgetid")]
    public class ts_DataBudget : ts_DataObject
    {
        public int BudgetId { get; set; }

        public string Name { get; set; }

        public bool Closed { get; set; }

        public override string ToString() => Name;
    }
}
