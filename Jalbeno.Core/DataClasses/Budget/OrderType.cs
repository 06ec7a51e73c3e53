/*
 * The kinds of order, with their numbers set explicitly to 0, 1 and 2.
 */
namespace Jalbeno.DataClasses.Budget
{
    public enum OrderType
    {
        Order = 0,
        CashFund = 1,
        TravelExpense = 2
    }
}
