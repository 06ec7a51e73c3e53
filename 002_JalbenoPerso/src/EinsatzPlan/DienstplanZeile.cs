using System;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Matrix;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// The row of a contract in the shown period; day 0 is the period's first day, which lies at rowStart
    /// in the loaded row.
    /// </summary>
    public class DienstplanZeile : IDutyRosterRow
    {
        private readonly MatrixRow<IDataDienstplanEintrag> m_row;
        private readonly int m_rowStart;

        public DienstplanZeile(ts_DataContractDepartment contractPerso, MatrixRow<IDataDienstplanEintrag> row, DateTime formulaSunday, int rowStart, int numDays)
        {
            ContractPerso = contractPerso;
            m_row = row;
            FormulaSunday = formulaSunday;
            m_rowStart = rowStart;
            NumDays = numDays;
        }

        public ts_DataContractDepartment ContractPerso { get; }

        public DateTime FormulaSunday { get; }

        public int NumDays { get; }

        public bool IsStartOfSection { get; set; }

        public bool IsEndOfSection { get; set; }

        /// <summary>
        /// The entry at an index of the loaded row, which starts rowStart days before the period.
        /// </summary>
        public IDataDienstplanEintrag this[int index] => m_row[index];

        /// <summary>
        /// The index of the date in the loaded row, found from an entry of the row; -1 for a row without
        /// entries.
        /// </summary>
        public int GetIndexOfDate(DateTime date)
        {
            for (var i = 0; i < m_row.Count; i++)
            {
                if (m_row[i] != null)
                {
                    return i + (date.Date - m_row[i].Date.Date).Days;
                }
            }
            return -1;
        }

        /// <summary>
        /// The entry of the date in the loaded row, null for a day without entry.
        /// </summary>
        public IDataDienstplanEintrag this[DateTime date]
        {
            get
            {
                for (var i = 0; i < m_row.Count; i++)
                {
                    if (m_row[i] != null && m_row[i].Date.Date == date.Date)
                    {
                        return m_row[i];
                    }
                }
                return null;
            }
        }
    }
}
