/*
 * Options page that edits the global contact application settings with two checkboxes, a numeric
 * field and two text boxes. LoadSettings fetches the stored settings, or a new instance, into
 * m_settings and fills the controls from it. SaveSettings copies the control values back into that
 * same object and stores it through the settings service. The advanced-settings link opens a
 * property dialog on the object held in m_settings.
 */
using System.Windows.Forms;
using Jalbeno.Core.Annotations;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Forms.Properties;
using Jalbeno.Core.Settings;
using Jalbeno.Framework.Forms;
using Jalbeno.Kontakt;

namespace Jalbeno.Contact.Forms.Pages;

[UsedImplicitly]
public partial class ContactSettingsPage : UserControl, IOptionsPage
{
    private readonly ISettingsService m_settingsService;

    /// <summary>
    /// Only the service is stored here; the controls are filled later by LoadSettings, not by the
    /// constructor.
    /// </summary>
    public ContactSettingsPage([NotNull] ISettingsService settingsService)
    {
        m_settingsService = settingsService;
        InitializeComponent();
    }

    /// <summary>
    /// Stays null until LoadSettings or SaveSettings has run.
    /// </summary>
    [CanBeNull] private ContactApplicationSettings m_settings;

    public int OrderIndex
    {
        get { return 90; }
    }

    public string PageCaption
    {
        get { return Resources.ContactSettingsPage_PageCaption; }
    }

    public object OptionsControl
    {
        get { return this; }
    }

    public void SaveSettings()
    {
        // SaveSettings can run before LoadSettings, so the stored settings are fetched rather
        // than dereferencing null.
        if (m_settings == null)
        {
            m_settings = m_settingsService.GetGlobalSettingOrNew<ContactApplicationSettings>();
        }

        // Overwrites the fields shown on this page; any other members of the loaded object are
        // kept and written back unchanged.
        m_settings.WriteProtectComEntriesOfContactsWithPersonnelNumber =
            chkWriteProtectComEntriesOfContactsWithPersonnelNumber.Checked;
        m_settings.WriteProtectAddressOfContactsWithPersonnelNumber =
            chkWriteProtectAddressOfContactsWithPersonnelNumber.Checked;
        // NumericUpDown.Value is a decimal, so the cast drops any fractional part.
        m_settings.SearchNameSetting.NumberOfCharsOfFirstName = (int)nudNumberOfCharsFirstname.Value;
        m_settings.SearchNameSetting.FirstNameCharDot = txtDotChar.Text;
        m_settings.SearchNameSetting.NameDelimiter = txtNameDelimiter.Text;


        m_settingsService.SetGlobalSetting(m_settings);
    }


    public void LoadSettings()
    {
        m_settings = m_settingsService.GetGlobalSettingOrNew<ContactApplicationSettings>();

        // Comparing with true means a null stored value shows as unchecked.
        chkWriteProtectComEntriesOfContactsWithPersonnelNumber.Checked =
            m_settings.WriteProtectComEntriesOfContactsWithPersonnelNumber == true;
        chkWriteProtectAddressOfContactsWithPersonnelNumber.Checked =
            m_settings.WriteProtectAddressOfContactsWithPersonnelNumber == true;
        // The Value setter throws if the stored number lies outside the control's range, for
        // example 25 against the designer maximum of 20.
        nudNumberOfCharsFirstname.Value = m_settings.SearchNameSetting.NumberOfCharsOfFirstName;
        txtDotChar.Text = m_settings.SearchNameSetting.FirstNameCharDot;
        txtNameDelimiter.Text = m_settings.SearchNameSetting.NameDelimiter;
    }

    /// <summary>
    /// False matches the page reading and writing only global settings.
    /// </summary>
    public bool IsUserSetting
    {
        get { return false; }
    }


    public string Category
    {
        get { return Jalbeno.Kontakt.Properties.Resources.ContactSettingsPage_Category; }
    }


    /// <summary>
    /// Has no setter and is never assigned, so it is always null.
    /// </summary>
    public string HelpTopic { get; }


    private void lblAdvancedSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // The dialog is handed whatever m_settings holds at that moment, the same instance
        // SaveSettings later stores.
        using (var optionForm = new frmProperties(m_settings))
        {
            optionForm.Text = Properties.Resources.ContactSettingsPage_AdvancedSettingsText;
            optionForm.Caption = Properties.Resources.ContactSettingsPage_AdvancedSettingsText;
            optionForm.Description = string.Empty;
            optionForm.ShowDialog();
        }
    }
}
