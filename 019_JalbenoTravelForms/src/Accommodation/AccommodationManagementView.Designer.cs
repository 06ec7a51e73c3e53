using DevExpress.XtraEditors.Controls;
using Jalbeno.Core.Controls.Filter;
using Jalbeno.Core.Forms.CalendarView;
using Jalbeno.Framework.Forms.Controls;

namespace Jalbeno.Travel.Forms.Accommodation
{
    partial class AccommodationManagementView
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AccommodationManagementView));
            calendarViewControl = new CalendarViewControl();
            cmsAppointments = new System.Windows.Forms.ContextMenuStrip(components);
            tsmiOpenDetails = new System.Windows.Forms.ToolStripMenuItem();
            tsmiOpenTravel = new System.Windows.Forms.ToolStripMenuItem();
            tsmiOpenContract = new System.Windows.Forms.ToolStripMenuItem();
            tsmiOpenContact = new System.Windows.Forms.ToolStripMenuItem();
            tsmiRentaccommodation = new System.Windows.Forms.ToolStripMenuItem();
            tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            toolStrip = new System.Windows.Forms.ToolStrip();
            luetsiSeason = new LookUpEditToolStripItem();
            luetsiApartment = new LookUpEditToolStripItem();
            tsbtnRefresh = new System.Windows.Forms.ToolStripButton();
            tsddbtnGoTo = new System.Windows.Forms.ToolStripDropDownButton();
            tsmiGoToToday = new System.Windows.Forms.ToolStripMenuItem();
            tssMonthStart = new System.Windows.Forms.ToolStripSeparator();
            tssMonthEnd = new System.Windows.Forms.ToolStripSeparator();
            tstxtGoToDate = new System.Windows.Forms.ToolStripTextBox();
            tsddbtnPrint = new System.Windows.Forms.ToolStripDropDownButton();
            tsmiAccommodationCalendarViewExport = new System.Windows.Forms.ToolStripMenuItem();
            tsmiPrint = new System.Windows.Forms.ToolStripMenuItem();
            ddtLocations = new DropDownTreeToolStripItem();
            cmsAppointments.SuspendLayout();
            toolStrip.SuspendLayout();
            SuspendLayout();
            // 
            // calendarViewControl
            // 
            calendarViewControl.DayHeaderMenuStrip = null;
            resources.ApplyResources(calendarViewControl, "calendarViewControl");
            calendarViewControl.Name = "calendarViewControl";
            calendarViewControl.PercentageScrolled = 0D;
            calendarViewControl.PopupMenuStrip = cmsAppointments;
            calendarViewControl.ResourceHeaderMenuStrip = null;
            calendarViewControl.ShowDateNavigationBar = true;
            calendarViewControl.TimeScaleWidth = 36;
            // 
            // cmsAppointments
            // 
            cmsAppointments.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmiOpenDetails, tsmiOpenTravel, tsmiOpenContract, tsmiOpenContact, tsmiRentaccommodation, tsmiDelete });
            cmsAppointments.Name = "cmsAppointments";
            resources.ApplyResources(cmsAppointments, "cmsAppointments");
            cmsAppointments.Opening += cmsAppointments_Opening;
            // 
            // tsmiOpenDetails
            // 
            tsmiOpenDetails.Name = "tsmiOpenDetails";
            resources.ApplyResources(tsmiOpenDetails, "tsmiOpenDetails");
            tsmiOpenDetails.Click += tsmiOpenDetails_Click;
            // 
            // tsmiOpenTravel
            // 
            tsmiOpenTravel.Name = "tsmiOpenTravel";
            resources.ApplyResources(tsmiOpenTravel, "tsmiOpenTravel");
            tsmiOpenTravel.Click += tsmiOpenTravel_Click;
            // 
            // tsmiOpenContract
            // 
            tsmiOpenContract.Name = "tsmiOpenContract";
            resources.ApplyResources(tsmiOpenContract, "tsmiOpenContract");
            tsmiOpenContract.Click += tsmiOpenContract_Click;
            // 
            // tsmiOpenContact
            // 
            tsmiOpenContact.Name = "tsmiOpenContact";
            resources.ApplyResources(tsmiOpenContact, "tsmiOpenContact");
            tsmiOpenContact.Click += tsmiOpenContact_Click;
            // 
            // tsmiRentaccommodation
            // 
            tsmiRentaccommodation.Name = "tsmiRentaccommodation";
            resources.ApplyResources(tsmiRentaccommodation, "tsmiRentaccommodation");
            tsmiRentaccommodation.Click += tsmiRentaccommodation_Click;
            // 
            // tsmiDelete
            // 
            tsmiDelete.Name = "tsmiDelete";
            resources.ApplyResources(tsmiDelete, "tsmiDelete");
            tsmiDelete.Click += tsmiDeleteToolStripMenuItem_Click;
            // 
            // toolStrip
            // 
            toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { luetsiSeason, luetsiApartment, tsbtnRefresh, tsddbtnGoTo, tsddbtnPrint, ddtLocations });
            resources.ApplyResources(toolStrip, "toolStrip");
            toolStrip.Name = "toolStrip";
            // 
            // luetsiSeason
            // 
            luetsiSeason.Name = "luetsiSeason";
            resources.ApplyResources(luetsiSeason, "luetsiSeason");
            // 
            // luetsiApartment
            // 
            luetsiApartment.Name = "luetsiApartment";
            resources.ApplyResources(luetsiApartment, "luetsiApartment");
            // 
            // tsbtnRefresh
            // 
            tsbtnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(tsbtnRefresh, "tsbtnRefresh");
            tsbtnRefresh.Name = "tsbtnRefresh";
            tsbtnRefresh.Click += tsbtnRefresh_Click;
            // 
            // tsddbtnGoTo
            // 
            tsddbtnGoTo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsddbtnGoTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmiGoToToday, tssMonthStart, tssMonthEnd, tstxtGoToDate });
            resources.ApplyResources(tsddbtnGoTo, "tsddbtnGoTo");
            tsddbtnGoTo.Name = "tsddbtnGoTo";
            tsddbtnGoTo.DropDownClosed += tsddbtnGoTo_DropDownClosed;
            // 
            // tsmiGoToToday
            // 
            tsmiGoToToday.Name = "tsmiGoToToday";
            resources.ApplyResources(tsmiGoToToday, "tsmiGoToToday");
            tsmiGoToToday.Click += tsmiGoToToday_Click;
            // 
            // tssMonthStart
            // 
            tssMonthStart.Name = "tssMonthStart";
            resources.ApplyResources(tssMonthStart, "tssMonthStart");
            // 
            // tssMonthEnd
            // 
            tssMonthEnd.Name = "tssMonthEnd";
            resources.ApplyResources(tssMonthEnd, "tssMonthEnd");
            // 
            // tstxtGoToDate
            // 
            tstxtGoToDate.Name = "tstxtGoToDate";
            resources.ApplyResources(tstxtGoToDate, "tstxtGoToDate");
            tstxtGoToDate.KeyDown += tstxtGoToDate_KeyDown;
            // 
            // tsddbtnPrint
            // 
            tsddbtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsddbtnPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmiAccommodationCalendarViewExport, tsmiPrint });
            resources.ApplyResources(tsddbtnPrint, "tsddbtnPrint");
            tsddbtnPrint.Name = "tsddbtnPrint";
            // 
            // tsmiAccommodationCalendarViewExport
            // 
            tsmiAccommodationCalendarViewExport.Name = "tsmiAccommodationCalendarViewExport";
            resources.ApplyResources(tsmiAccommodationCalendarViewExport, "tsmiAccommodationCalendarViewExport");
            tsmiAccommodationCalendarViewExport.Click += tsmiAccommodationCalendarViewExport_Click;
            // 
            // tsmiPrint
            // 
            tsmiPrint.Name = "tsmiPrint";
            resources.ApplyResources(tsmiPrint, "tsmiPrint");
            tsmiPrint.Click += tsmiPrint_Click;
            // 
            // ddtLocations
            // 
            ddtLocations.Name = "ddtLocations";
            resources.ApplyResources(ddtLocations, "ddtLocations");
            ddtLocations.NullValuePromptShowForEmptyValue = true;
            ddtLocations.Tree = null;
            // 
            // AccommodationManagementView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(calendarViewControl);
            Controls.Add(toolStrip);
            Name = "AccommodationManagementView";
            cmsAppointments.ResumeLayout(false);
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private CalendarViewControl calendarViewControl;
        private System.Windows.Forms.ToolStrip toolStrip;
        private LookUpEditToolStripItem luetsiSeason;
        private LookUpEditToolStripItem luetsiApartment;
        private System.Windows.Forms.ToolStripButton tsbtnRefresh;
        private System.Windows.Forms.ToolStripDropDownButton tsddbtnGoTo;
        private System.Windows.Forms.ToolStripMenuItem tsmiGoToToday;
        private System.Windows.Forms.ToolStripSeparator tssMonthStart;
        private System.Windows.Forms.ToolStripSeparator tssMonthEnd;
        private System.Windows.Forms.ToolStripTextBox tstxtGoToDate;
        private System.Windows.Forms.ContextMenuStrip cmsAppointments;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenTravel;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenContract;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenContact;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenDetails;
        private System.Windows.Forms.ToolStripMenuItem tsmiRentaccommodation;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        private System.Windows.Forms.ToolStripDropDownButton tsddbtnPrint;
        private System.Windows.Forms.ToolStripMenuItem tsmiAccommodationCalendarViewExport;
        private System.Windows.Forms.ToolStripMenuItem tsmiPrint;
        private DropDownTreeToolStripItem ddtLocations;
    }
}
