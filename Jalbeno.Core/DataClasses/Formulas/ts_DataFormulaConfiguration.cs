using System;
using Jalbeno.DataClasses.Formulas.Interfaces;

namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>
    /// A sum column that can be chosen for departments of its modules: it names its formula by the type's name.
    /// </summary>
    [Table("ts_formulaconfiguration", "formulaconfigurationid")]
    public class ts_DataFormulaConfiguration : ts_DataObject, IFormulaConfiguration
    {
        private IFormula m_formula;

        public int FormulaConfigurationId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string FormulaType { get; set; }
        public string FormulaParameter { get; set; }
        public double WidthFactor { get; set; } = 1;
        public ts_Module Modul { get; set; }

        /// <summary>
        /// One instance per configuration, so that its values stay from the calculation to the display.
        /// </summary>
        public IFormula Formula => m_formula ?? (m_formula = (IFormula)Activator.CreateInstance(Type.GetType(FormulaType, true)));

        object IFormulaConfiguration.FormulaParameter => FormulaParameter;

        public bool IsModule(ts_Module modul) => Modul.IsFlaggedWith(modul);

        public override bool Equals(object obj) => obj is ts_DataFormulaConfiguration other && other.FormulaConfigurationId == FormulaConfigurationId;

        public override int GetHashCode() => FormulaConfigurationId;

        public override string ToString() => Name;
    }
}
