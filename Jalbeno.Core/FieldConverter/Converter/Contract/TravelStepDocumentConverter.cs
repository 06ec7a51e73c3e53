/*
 * Fills the travel step document. The traveller's name and the date are answered here; every other
 * field comes from a travel step converter over the selected step.
 */
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.Converter.Person;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Contract
{
    /// <summary>
    /// The merge fields of the travel step document: the step's fields, its traveller and the date.
    /// </summary>
    public class TravelStepDocumentConverter : ConverterBase<TravelStepDocumentData>
    {
        public TravelStepDocumentConverter(TravelStepDocumentData data)
            : base(new[] { data })
        {
        }

        public override IList<string> FieldNames { get; } = new[] { "Person", "StepType", "Period", "From", "Destination", "Apartment", "Notes", "Today" };

        public override object GetValue(string fieldName)
        {
            switch (fieldName)
            {
                case "Person":
                    // A null travel or person gives null.
                    return Current.SelectedTravelStep.Travel?.Person?.Fullname;
                case "Today":
                    return Current.CommonDocumentData.Today.ToShortDateString();
            }
            // A new converter over the single selected step is built on every call, and MoveNext
            // moves it onto that step before its value is read.
            IConverter step = new TravelStepConverter(new[] { Current.SelectedTravelStep });
            step.MoveNext();
            return step.GetValue(fieldName);
        }
    }
}
