/*
 * Adapts the generic calendar view to accommodation travel steps: each hook casts the appointment
 * to AccommodationCalendarViewAppointment and works on its TravelStep. Text, tooltip and back
 * colour come from the travel's person, the step's period and the first production assigned to the
 * travel's contract. Saving and deleting ask for confirmation and report errors through the
 * message service, while overlap checks and detail views go through the travel service. CanCopy
 * reports false, and CreateCopy and CreateNewAppointment return null; rent accommodation is added
 * through AddRentAccommodation instead. LoadData sets the season that the production text and
 * travel details depend on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Common.Logging;
using Jalbeno.Core;
using Jalbeno.Core.Forms.CalendarView;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Travel.Forms.Properties;

namespace Jalbeno.Travel.Forms.Accommodation
{
	[UsedImplicitly]
	public class AccommodationManagementCalendarViewController : CalendarViewController, IAccommodationManagementCalendarViewController
	{
		public AccommodationManagementCalendarViewController(IMessageService messageService, ILog log, IColorService colorService, IAppointmentService appointmentService, Core.Interfaces.ITravelService travelService)
			: base(messageService, log, colorService, appointmentService)
		{
			m_messageService = messageService;
			m_travelService = travelService;
		}

		protected override void GetAppointmentToolTip(IAppointment appointment, ToolTipData toolTipData)
		{
			var app = (AccommodationCalendarViewAppointment)appointment;
			// Combines the travel step's display period with any tooltip text the base already
			// produced.
			toolTipData.ToolTip = app.TravelStep.DisplayPeriod.AddLine(toolTipData.ToolTip);
		}

		protected override void CustomizeAppointmentAppearance(IAppointment appointment, AppointmentAppearanceData appearanceData)
		{
			var app = (AccommodationCalendarViewAppointment)appointment;
			var backColor = GetBackColor(app);
			if (backColor == null)
			{
				return;
			}
			appearanceData.BackColor = backColor.Value;
		}

		/// <summary>
		/// Returns null when the travel has no contract, when no production is assigned in the
		/// appointment's period, or when that production's performance back colour equals
		/// Color.Empty. CustomizeAppointmentAppearance then leaves the appearance unchanged.
		/// </summary>
		public Color? GetBackColor(AccommodationCalendarViewAppointment acvApp)
		{
			Color? color = null;
			ts_DataProduction production = null;
			if (acvApp.TravelStep.Travel.Contract != null)
			{
				// Only the first production assigned within the appointment's own period is used.
				production = acvApp.TravelStep.Travel.Contract.GetAssignedProductions(acvApp.Period).FirstOrDefault();
			}

			if (production != null && !production.FormatSettings.PerformanceBackColor.ARGBEquals(Color.Empty))
			{
				color = production.FormatSettings.PerformanceBackColor;
			}
			return color;
		}

		protected override IAppointment CreateCopy(IAppointment appointment)
		{
			return null;
		}

		protected override bool SaveAppointmentChanges(IAppointment appointment, bool letUserConfirm)
		{
			var app = (AccommodationCalendarViewAppointment)appointment;
			// A travel step without changes counts as saved, without asking the user or calling
			// the travel service.
			if (!app.TravelStep.IsDirty)
			{
				return true;
			}

			if (letUserConfirm && m_messageService.AskYesNoQuestion(Resources.AccommodationManagementCalendarViewController_SaveAppointmentChanges_SaveChangesQuestion) != MessageServiceResult.Yes)
			{
				return false;
			}

			try
			{
				// The overlap check runs before Save, and nothing is saved when it does not
				// succeed.
				if (m_travelService.CheckAndConfirmOverlapping(app.TravelStep).Success)
				{
					app.TravelStep.Save();
					return true;
				}
				return false;
			}
			catch (Exception e)
			{
				// Exceptions from the check or from Save are shown to the user and end in a false
				// result instead of propagating.
				m_messageService.ShowError(Resources.AccommodationManagementCalendarViewController_SaveAppointmentChanges_SaveFailedMessage.AddLine(e.Message));
			}
			return false;
		}

		protected override void RejectAppointmentChanges(IAppointment appointment)
		{
			AccommodationCalendarViewAppointment app = (AccommodationCalendarViewAppointment)appointment;
			app.TravelStep.RejectChanges();
		}

		protected override bool CanCopy(IAppointment appointment)
		{
			return false;
		}

		protected override void InitAppointmentDisplayText(IAppointment appointment, AppointmentDisplayData data)
		{
			var app = (AccommodationCalendarViewAppointment)appointment;
			data.Text = GetProductionText(app);
			data.InitText = true;
			data.Description = appointment.Period.ToString().AddLine(data.Text);
			data.InitDescription = true;
			// All-day appointments hide their start and end times; each Init flag marks a value
			// this method has set.
			if (app.AllDay)
			{
				data.ShowStartTime = false;
				data.InitShowStartTime = true;
				data.ShowEndTime = false;
				data.InitShowEndTime = true;
			}
		}

		[NotNull]
		public string GetProductionText(AccommodationCalendarViewAppointment acvApp)
		{
			ts_DataContract contract = acvApp.TravelStep.Travel.Contract;
			var sb = new StringBuilder();
			sb.Append(acvApp.TravelStep.Travel.Person.KeyName);

			ts_DataProduction production = null;
			// Unlike GetBackColor, this looks up the production over the whole season period.
			// Until LoadData has set m_season, the text is only the person's key name; otherwise
			// it reads like "KeyName (Title / ShortName date)", and the premiere part appears only
			// when a premiere exists.
			if (m_season != null && contract != null)
			{
				production = contract.GetAssignedProductions(m_season.Period).FirstOrDefault();
			}
			if(production != null)
			{
				sb.Append(" (").Append(production.Title);
				var premiere = production.Premiere;
				if (premiere != null)
				{
					sb.Append(" / ").Append(premiere.ActivityType.ShortName).Append(" ").Append(premiere.Date.ToShortDateString());
				}
				sb.Append(")");
			}
			return sb.ToString();
		}

		protected override bool CanWrite(IAppointment appointment)
		{
			// Locked travel steps cannot be written through the view.
			return !((AccommodationCalendarViewAppointment)appointment).TravelStep.IsLocked;
		}

		protected override bool OpenDetails(IAppointment appointment)
		{
			var app = (AccommodationCalendarViewAppointment)appointment;
			return ShowTravelStepDetails(app);
		}

		protected override bool DeleteAppointment(IAppointment appointment, bool letUserConfirm)
		{
			var app = (AccommodationCalendarViewAppointment)appointment;
			if (letUserConfirm && m_messageService.AskYesNoQuestion(Resources.AccommodationManagementCalendarViewController_DeleteAppointment_DeleteConfirmation) != MessageServiceResult.Yes)
			{
				return false;
			}

			try
			{
				// Delete runs first, so the step is removed from the travel's TravelSteps only if
				// Delete did not throw.
				app.TravelStep.Delete();
				app.TravelStep.Travel.TravelSteps.Remove(app.TravelStep);
				return true;
			}
			catch (Exception e)
			{
				m_messageService.ShowError(Resources.AccommodationManagementCalendarViewController_DeleteAppointment_DeleteFailedMessage.AddLine(e.Message));
			}

			return false;
		}

		protected override IAppointment CreateNewAppointment(DateTime start, DateTime end, IAppointmentResource resource)
		{
			return null;
		}

		public void LoadData(ts_DataSeason season, IList<IAppointment> appointments, IList<ts_DataHoliday> holidays, IList<IAppointmentResource> resources)
		{
			// The season is stored before the base load; GetProductionText and ShowTravelDetails
			// read it.
			m_season = season;
			base.LoadData(appointments, holidays, resources);
		}

		public bool ShowTravelDetails(AccommodationCalendarViewAppointment appointment)
		{
			// Shows the travels for the loaded season's period, converted to a date period.
			m_travelService.ShowTravelsOfContractOrPerson(appointment.TravelStep.Travel, m_season.Period.GetDatePeriodFromDateTimePeriod());
			return true;
		}

		public bool AddRentAccommodation()
		{
			// The end of the selected interval is moved back one day, so a selection from Monday
			// 00:00 to Wednesday 00:00 becomes Monday to Tuesday.
			var timeframe = new Zeitraum(CalendarView.SelectedInterval.Period.Start, CalendarView.SelectedInterval.Period.End.AddDays(-1));
			// The selected resource must be an AccommodationCalendarViewResource, and its Stage is
			// passed on; a non-null result from the service means success.
			return m_travelService.AddRentAccommodation(CalendarView.Period, timeframe, ((AccommodationCalendarViewResource)CalendarView.SelectedResource).Stage) != null;
		}

		public bool ShowTravelStepDetails(AccommodationCalendarViewAppointment appointment)
		{
			return m_travelService.ShowTravelStepDetailView(appointment.TravelStep);
		}


		private readonly IMessageService m_messageService;
		private readonly Core.Interfaces.ITravelService m_travelService;

		/// <summary>
		/// Set only by LoadData and null before it.
		/// </summary>
		private ts_DataSeason m_season;
	}
}
