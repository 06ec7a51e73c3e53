/*
 * Wraps a birthday as a date without a time, with Month and Day read from it.
 */
using System;

namespace Jalbeno.DataClasses.Personal
{
    public class PersonBirthday
    {
        public PersonBirthday(DateTime date)
        {
            // The time part is dropped, so 5 Mar 14:30 and 5 Mar 00:00 give the same Date.
            Date = date.Date;
        }

        public DateTime Date { get; }

        public int Month => Date.Month;

        public int Day => Date.Day;

        public override string ToString() => Date.ToShortDateString();
    }
}
