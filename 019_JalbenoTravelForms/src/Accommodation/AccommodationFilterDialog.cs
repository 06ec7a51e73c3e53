/*
 * Modal dialog for choosing a period. Period reads and writes the picker directly, so callers set
 * it before showing the dialog and read it after OK. Both buttons set DialogResult and close.
 */
using System;
using System.Windows.Forms;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Travel.Forms.Accommodation
{
    public partial class AccommodationFilterDialog : Form
    {
        public AccommodationFilterDialog()
        {
            InitializeComponent();
        }

        private void AccommodationFilterDialog_Load(object sender, EventArgs e)
        {

        }

        public Zeitraum Period
        {
            get { return esppPeriodPicker.Period; }
            set { esppPeriodPicker.Period = value; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Callers check DialogResult.OK before reading Period.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
