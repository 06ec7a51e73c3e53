/*
 * Fills the merge fields of the travel planning document from one data object.
 */
using System.Collections.Generic;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.Converter.Contract
{
    /// <summary>
    /// The merge fields of the travel planning document: person, contract and date.
    /// </summary>
    public class TravelPlanningDocumentConverter : ConverterBase<TravelPlanningDocumentData>
    {
        /// <summary>
        /// Wraps the data as a one-record sequence, so Current refers to it.
        /// </summary>
        public TravelPlanningDocumentConverter(TravelPlanningDocumentData data)
            : base(new[] { data })
        {
        }

        public override IList<string> FieldNames { get; } = new[] { "Person", "Contract", "Today" };

        /// <summary>
        /// Names match case-sensitively, and any name not in the switch returns null; Today uses
        /// the culture's short date pattern.
        /// </summary>
        public override object GetValue(string fieldName)
        {
            switch (fieldName)
            {
                case "Person":
                    return Current.Person?.Fullname;
                case "Contract":
                    return Current.Contract?.ExternalContractNo;
                case "Today":
                    return Current.CommonDocumentData.Today.ToShortDateString();
            }
            return null;
        }
    }
}
