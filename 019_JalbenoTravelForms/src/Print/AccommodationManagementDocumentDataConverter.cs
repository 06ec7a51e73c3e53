/*
 * Supplies the merge fields of the accommodation list from one
 * AccommodationManagementDocumentData: the period and the count at the top level, and a region of
 * stays below it, each value looked up by field name.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Travel.Print
{
    /// <summary>
    /// The merge fields of the accommodation list: the period, and the region "Accommodations" with one record per stay,
    /// by apartment and start.
    /// </summary>
    public class AccommodationManagementDocumentDataConverter : ConverterBase<AccommodationManagementDocumentData>
    {
        public AccommodationManagementDocumentDataConverter(AccommodationManagementDocumentData data)
            : base(new[] { data })
        {
        }

        public override string FieldNamePrefix => "Accommodation";

        public override IList<string> FieldNames { get; } = new[] { "Period", "Count" };

        /// <summary>
        /// Unknown field names give null.
        /// </summary>
        public override object GetValue(string fieldName)
        {
            switch (fieldName)
            {
                case "Period":
                    return Current.Period.ToString();
                case "Count":
                    return Current.TravelSteps.Count;
            }
            return null;
        }

        public override IDictionary<string, IConverter> Regions =>
            new Dictionary<string, IConverter> { { "Accommodations", new StayConverter(Current.TravelSteps.OrderBy(s => s.Apartment?.Name).ThenBy(s => s.StartDate)) } };

        private class StayConverter : ConverterBase<ts_DataTravelStep>
        {
            public StayConverter(IEnumerable<ts_DataTravelStep> stays)
                : base(stays)
            {
            }

            public override IList<string> FieldNames { get; } = new[] { "Apartment", "Person", "Start", "End", "Notes" };

            public override object GetValue(string fieldName)
            {
                switch (fieldName)
                {
                    case "Apartment":
                        return Current.Apartment?.Name;
                    case "Person":
                        return Current.Travel?.Person?.Fullname;
                    case "Start":
                        return Current.StartDate.ToShortDateString();
                    case "End":
                        // A stay with no end date ends on its start day; both dates use the
                        // current culture's short date format.
                        return (Current.EndDate ?? Current.StartDate).ToShortDateString();
                    case "Notes":
                        return Current.Notes;
                }
                return null;
            }
        }
    }
}
