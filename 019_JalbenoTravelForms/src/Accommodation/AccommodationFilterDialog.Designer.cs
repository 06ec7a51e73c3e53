using System.ComponentModel;
using System.Windows.Forms;

namespace Jalbeno.Travel.Forms.Accommodation
{
    partial class AccommodationFilterDialog
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Bereinigung nach Verwendung abgeschlossen.
        /// </summary>
        /// <param name="disposing">True bei verwalteten Ressourcen, andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AccommodationFilterDialog));
            esppPeriodPicker = new Core.Forms.ExtendetPeriodPicker.ExtendedSeasonPeriodPicker();
            lblPeriod = new Label();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // esppPeriodPicker
            // 
            resources.ApplyResources(esppPeriodPicker, "esppPeriodPicker");
            esppPeriodPicker.Name = "esppPeriodPicker";
            // 
            // lblPeriod
            // 
            resources.ApplyResources(lblPeriod, "lblPeriod");
            lblPeriod.Name = "lblPeriod";
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += btnOk_Click;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // AccommodationFilterDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(lblPeriod);
            Controls.Add(esppPeriodPicker);
            Name = "AccommodationFilterDialog";
            Load += AccommodationFilterDialog_Load;
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private Core.Forms.ExtendetPeriodPicker.ExtendedSeasonPeriodPicker esppPeriodPicker;
        private Label lblPeriod;
        private Button btnOk;
        private Button btnCancel;
    }
}
