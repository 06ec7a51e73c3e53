/*
 * Signature of handlers told the id of an added transaction.
 */
namespace Jalbeno.DataClasses.Perso
{
    public delegate void TransactionAddedEventHandler(object sender, TransactionAddedEventArgs e);
}
