namespace Jalbeno.Contact.Forms.Pages;

partial class ContactSettingsPage
{
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactSettingsPage));
        this.chkWriteProtectComEntriesOfContactsWithPersonnelNumber = new System.Windows.Forms.CheckBox();
        this.gbSystemsettings = new System.Windows.Forms.GroupBox();
        this.gbSearchNamePattern = new System.Windows.Forms.GroupBox();
        this.txtDotChar = new System.Windows.Forms.TextBox();
        this.lblNameDelimiter = new System.Windows.Forms.Label();
        this.lblDotChar = new System.Windows.Forms.Label();
        this.lblNumberOfCharsFirstname = new System.Windows.Forms.Label();
        this.txtNameDelimiter = new System.Windows.Forms.TextBox();
        this.nudNumberOfCharsFirstname = new System.Windows.Forms.NumericUpDown();
        this.lblAdvancedSettings = new System.Windows.Forms.LinkLabel();
        this.chkWriteProtectAddressOfContactsWithPersonnelNumber = new System.Windows.Forms.CheckBox();
        this.gbSystemsettings.SuspendLayout();
        this.gbSearchNamePattern.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfCharsFirstname)).BeginInit();
        this.SuspendLayout();
        // 
        // chkWriteProtectComEntriesOfContactsWithPersonnelNumber
        // 
        resources.ApplyResources(this.chkWriteProtectComEntriesOfContactsWithPersonnelNumber, "chkWriteProtectComEntriesOfContactsWithPersonnelNumber");
        this.chkWriteProtectComEntriesOfContactsWithPersonnelNumber.Name = "chkWriteProtectComEntriesOfContactsWithPersonnelNumber";
        this.chkWriteProtectComEntriesOfContactsWithPersonnelNumber.UseVisualStyleBackColor = true;
        // 
        // gbSystemsettings
        // 
        this.gbSystemsettings.Controls.Add(this.chkWriteProtectAddressOfContactsWithPersonnelNumber);
        this.gbSystemsettings.Controls.Add(this.gbSearchNamePattern);
        this.gbSystemsettings.Controls.Add(this.lblAdvancedSettings);
        this.gbSystemsettings.Controls.Add(this.chkWriteProtectComEntriesOfContactsWithPersonnelNumber);
        resources.ApplyResources(this.gbSystemsettings, "gbSystemsettings");
        this.gbSystemsettings.Name = "gbSystemsettings";
        this.gbSystemsettings.TabStop = false;
        // 
        // gbSearchNamePattern
        // 
        this.gbSearchNamePattern.Controls.Add(this.nudNumberOfCharsFirstname);
        this.gbSearchNamePattern.Controls.Add(this.txtNameDelimiter);
        this.gbSearchNamePattern.Controls.Add(this.txtDotChar);
        this.gbSearchNamePattern.Controls.Add(this.lblNameDelimiter);
        this.gbSearchNamePattern.Controls.Add(this.lblDotChar);
        this.gbSearchNamePattern.Controls.Add(this.lblNumberOfCharsFirstname);
        resources.ApplyResources(this.gbSearchNamePattern, "gbSearchNamePattern");
        this.gbSearchNamePattern.Name = "gbSearchNamePattern";
        this.gbSearchNamePattern.TabStop = false;
        // 
        // txtDotChar
        // 
        resources.ApplyResources(this.txtDotChar, "txtDotChar");
        this.txtDotChar.Name = "txtDotChar";
        // 
        // lblNameDelimiter
        // 
        resources.ApplyResources(this.lblNameDelimiter, "lblNameDelimiter");
        this.lblNameDelimiter.Name = "lblNameDelimiter";
        // 
        // lblDotChar
        // 
        resources.ApplyResources(this.lblDotChar, "lblDotChar");
        this.lblDotChar.Name = "lblDotChar";
        // 
        // lblNumberOfCharsFirstname
        // 
        resources.ApplyResources(this.lblNumberOfCharsFirstname, "lblNumberOfCharsFirstname");
        this.lblNumberOfCharsFirstname.Name = "lblNumberOfCharsFirstname";
        // 
        // txtNameDelimiter
        // 
        resources.ApplyResources(this.txtNameDelimiter, "txtNameDelimiter");
        this.txtNameDelimiter.Name = "txtNameDelimiter";
        // 
        // nudNumberOfCharsFirstname
        // 
        resources.ApplyResources(this.nudNumberOfCharsFirstname, "nudNumberOfCharsFirstname");
        this.nudNumberOfCharsFirstname.Maximum = new decimal(new int[] {
        20,
        0,
        0,
        0});
        this.nudNumberOfCharsFirstname.Name = "nudNumberOfCharsFirstname";
        // 
        // lblAdvancedSettings
        // 
        resources.ApplyResources(this.lblAdvancedSettings, "lblAdvancedSettings");
        this.lblAdvancedSettings.Name = "lblAdvancedSettings";
        this.lblAdvancedSettings.TabStop = true;
        this.lblAdvancedSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblAdvancedSettings_LinkClicked);
        // 
        // chkWriteProtectAddressOfContactsWithPersonnelNumber
        // 
        resources.ApplyResources(this.chkWriteProtectAddressOfContactsWithPersonnelNumber, "chkWriteProtectAddressOfContactsWithPersonnelNumber");
        this.chkWriteProtectAddressOfContactsWithPersonnelNumber.Name = "chkWriteProtectAddressOfContactsWithPersonnelNumber";
        this.chkWriteProtectAddressOfContactsWithPersonnelNumber.UseVisualStyleBackColor = true;
        // 
        // ContactSettingsPage
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.gbSystemsettings);
        this.Name = "ContactSettingsPage";
        this.gbSystemsettings.ResumeLayout(false);
        this.gbSystemsettings.PerformLayout();
        this.gbSearchNamePattern.ResumeLayout(false);
        this.gbSearchNamePattern.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfCharsFirstname)).EndInit();
        this.ResumeLayout(false);
    }

    private System.Windows.Forms.CheckBox chkWriteProtectComEntriesOfContactsWithPersonnelNumber;
    private System.Windows.Forms.GroupBox gbSystemsettings;
    private System.Windows.Forms.LinkLabel lblAdvancedSettings;
    private System.Windows.Forms.GroupBox gbSearchNamePattern;
    private System.Windows.Forms.TextBox txtDotChar;
    private System.Windows.Forms.Label lblNameDelimiter;
    private System.Windows.Forms.Label lblDotChar;
    private System.Windows.Forms.Label lblNumberOfCharsFirstname;
    private System.Windows.Forms.TextBox txtNameDelimiter;
    private System.Windows.Forms.NumericUpDown nudNumberOfCharsFirstname;
    private System.Windows.Forms.CheckBox chkWriteProtectAddressOfContactsWithPersonnelNumber;
}
