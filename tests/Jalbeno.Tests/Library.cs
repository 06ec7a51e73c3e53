/*
 * Builds and saves the linked library rows the tests start from: a score with its own work version
 * and resource type, copies that point to a score, loans that tie a copy to a person, and persons.
 * Each helper saves its row before returning it, so whatever it hands to the next helper is
 * already stored.
 */
using System;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Tests
{
    /// <summary>
    /// Library rows the tests put in through the program's data classes.
    /// </summary>
    public static class Library
    {
        public static ts_DataNoteResource Score(string code, int count = 0)
        {
            var workVersion = new ts_DataWorkVersion { Name = "Carmen (Bizet)" };
            workVersion.Save();
            var type = new ts_DataNoteResourceType { Name = "Violin I" };
            type.Save();
            // The name is built from the code, so code G-1 gives Carmen G-1.
            var score = new ts_DataNoteResource { Name = "Carmen " + code, Code = code, Count = count, WorkVersion = workVersion, ResourceType = type };
            score.Save();
            return score;
        }

        public static ts_DataNoteResourceObject Copy(ts_DataNoteResource score, string name)
        {
            var copy = new ts_DataNoteResourceObject { Resource = score, Name = name };
            copy.Save();
            return copy;
        }

        public static ts_DataResourceObjectBorrow Borrow(ts_DataNoteResourceObject copy, ts_DataPerson person, bool returned = false)
        {
            // The loan is linked by the copy's ResourceObjectId only. It starts a week before
            // today. A returned loan ends today; an open one has no end date.
            var borrow = new ts_DataResourceObjectBorrow { ResourceObjectId = copy.ResourceObjectId, Person = person, StartDate = DateTime.Today.AddDays(-7), EndDate = returned ? DateTime.Today : (DateTime?)null };
            borrow.Save();
            return borrow;
        }

        public static ts_DataPerson Person(string name, string mail = null)
        {
            var person = new ts_DataPerson { LastName = name, Email = mail };
            person.Save();
            return person;
        }
    }
}
