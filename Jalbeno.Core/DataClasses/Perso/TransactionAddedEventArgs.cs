/*
 * Carries the id of an added transaction to TransactionAddedEventHandler subscribers.
 */
using System;

namespace Jalbeno.DataClasses.Perso
{
    public class TransactionAddedEventArgs : EventArgs
    {
        public TransactionAddedEventArgs(int transactionId)
        {
            TransactionId = transactionId;
        }

        public int TransactionId { get; }
    }
}
