/*
 * Maps six fixed merge field names to values of the base converter's Current travel step. The path
 * goes step type name, display period, from, destination, apartment name, then notes. Any other
 * name gives null.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.Converter.Person
{
    /// <summary>
    /// The merge fields of travel steps, one record each.
    /// </summary>
    public class TravelStepConverter : ConverterBase<ts_DataTravelStep>
    {
        public TravelStepConverter(IEnumerable<ts_DataTravelStep> travelSteps)
            : base(travelSteps)
        {
        }

        public override IList<string> FieldNames { get; } = new[] { "StepType", "Period", "From", "Destination", "Apartment", "Notes" };

        public override object GetValue(string fieldName)
        {
            switch (fieldName)
            {
                case "StepType":
                    return Current.StepType?.Name;
                case "Period":
                    return Current.DisplayPeriod;
                case "From":
                    return Current.From;
                case "Destination":
                    return Current.Destination;
                case "Apartment":
                    return Current.Apartment?.Name;
                case "Notes":
                    return Current.Notes;
            }
            return null;
        }
    }
}
