/*
 * Holds the values for one travel expense position. It defaults to an outward-travel position
 * dated today, and Start and End keep DateTime's default value.
 */
using System;

namespace Jalbeno.Order
{
	public class TravelExpensePositionSettings
	{
		public TravelExpensePositionSettings()
		{
			Date = DateTime.Today;
			PositionType = TravelExpensePositionType.OutwardTravel;
		}
		public TravelExpensePositionType PositionType { get; set; }
		public DateTime Date { get; set; }
		public DateTime End { get; set; }
		public DateTime Start { get; set; }
		public string TransportMode { get; set; }
	}
}
