/*
 * Holds the loaded roster as a matrix with one row per contract and one column per day of the
 * period. Dates turn into column indexes through the offset from the period's start. Entries
 * outside the period are dropped on add and read as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Matrix;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// The loaded duty roster: an entry per contract and day of the period.
    /// </summary>
    public class DutyRoster
    {
        private readonly Zeitraum m_period;
        private readonly DataMatrix<ts_DataContract, IDataDienstplanEintrag> m_matrix;

        public DutyRoster(Zeitraum period, IndexedDataClassList<ts_DataContract> contracts)
        {
            m_period = period;
            // There is one column for each day of the period.
            m_matrix = new DataMatrix<ts_DataContract, IDataDienstplanEintrag>(period.NumDays);
            foreach (var contract in contracts)
            {
                // Each contract's row is requested before any entry is added.
                m_matrix.GetRow(contract);
            }
        }

        public bool ContainsDay(DateTime date)
        {
            return m_period.ContainsDate(date);
        }

        private int Index(DateTime date)
        {
            // Only whole days count: with a period starting on 3 March, 5 March at 14:00 gives
            // index 2.
            return (date.Date - m_period.Start.Date).Days;
        }

        public MatrixRow<IDataDienstplanEintrag> GetRow(ts_DataContract contract)
        {
            return m_matrix.GetRow(contract);
        }

        public Dictionary<ts_DataContract, IDataDienstplanEintrag> GetColumn(DateTime date)
        {
            // Unlike GetEintrag, this does not check the range, so the date must lie in the
            // period.
            return m_matrix.GetColumn(Index(date));
        }

        public IDataDienstplanEintrag GetEintrag(ts_DataContract contract, DateTime date)
        {
            return ContainsDay(date) ? m_matrix.GetRow(contract)[Index(date)] : null;
        }

        public void AddEintrag(IDataDienstplanEintrag entry)
        {
            if (ContainsDay(entry.Date))
            {
                // An entry for a contract and day that is already filled replaces the old one.
                // Dates outside the period are ignored without notice.
                m_matrix.GetRow(entry.Contract)[Index(entry.Date)] = entry;
            }
        }

        public void SetEntry(IDataDienstplanEintrag entry)
        {
            AddEintrag(entry);
        }

        public void AddEintraege<T>(ts_DataContract contract, IEnumerable<T> entries) where T : IDataDienstplanEintrag
        {
            var row = m_matrix.GetRow(contract);
            // Entries outside the period are skipped, and a later entry for the same day
            // overwrites an earlier one.
            foreach (var entry in entries.Where(e => ContainsDay(e.Date)))
            {
                row[Index(entry.Date)] = entry;
            }
        }

        public void DeleteEintraege(ts_DataContract contract)
        {
            m_matrix.GetRow(contract).Clear();
        }
    }
}
