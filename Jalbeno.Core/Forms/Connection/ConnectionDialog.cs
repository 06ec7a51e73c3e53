/*
 * Builds a fixed-size dialog of labelled input rows and, on OK, tries to open a TsDBA connection
 * from the trimmed entries. A failure is shown and keeps the dialog open. On success, the dialog
 * finds or creates a matching connection profile in the application config, makes it the user's
 * selected setting and closes with OK. The ref overload of ShowDialog first fills the fields from
 * a ConnectionInfo and hands back the info and the connection only on OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.Core.Forms.Connection
{
    /// <summary>
    /// Asks for server, database, user and password and connects; a failed connection is reported and the dialog stays
    /// open. On success the connection becomes the selected profile of the user settings.
    /// </summary>
    public class ConnectionDialog : Form
    {
        private readonly UserSettings m_userSettings;
        private readonly ApplicationConfig m_applicationConfig;
        private readonly IMessageService m_messageService;
        internal readonly ComboBox cbQuickConnections = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal readonly TextBox txtServer = new TextBox();
        internal readonly ComboBox cbDatabase = new ComboBox();
        internal readonly TextBox txtUser = new TextBox();
        internal readonly TextBox txtPassword = new TextBox { UseSystemPasswordChar = true };
        private ConnectionInfo m_connectionInfo;

        public ConnectionDialog(UserSettings userSettings, ApplicationConfig applicationConfig, IMessageService messageService)
        {
            m_userSettings = userSettings;
            m_applicationConfig = applicationConfig;
            m_messageService = messageService;

            Text = "Connect to database";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 210);
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(layout, "Recent", cbQuickConnections);
            AddRow(layout, "Server", txtServer);
            AddRow(layout, "Database", cbDatabase);
            AddRow(layout, "User", txtUser);
            AddRow(layout, "Password", txtPassword);
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // OK has no DialogResult of its own, so the dialog closes only when OnOk succeeds.
            var btnOk = new Button { Text = "OK" };
            btnOk.Click += (sender, e) => OnOk();
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            // The buttons take the row after the five input rows and span both columns.
            layout.Controls.Add(buttons, 0, layout.RowCount);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            cbQuickConnections.SelectedIndexChanged += (sender, e) =>
            {
                if (cbQuickConnections.SelectedItem is QuickConnectionProfile profile)
                {
                    // Only server and database come from the profile; user and password stay as
                    // typed.
                    txtServer.Text = profile.DatabaseServer;
                    cbDatabase.Text = profile.DatabaseName;
                }
            };
            cbDatabase.DropDown += (sender, e) => LookUpDatabases();
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            // Each call places the label and the control in the row given by the current RowCount
            // and then increases it, so rows appear in call order.
            control.Dock = DockStyle.Fill;
            layout.Controls.Add(new Label { Text = label, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft }, 0, layout.RowCount);
            layout.Controls.Add(control, 1, layout.RowCount);
            layout.RowCount++;
        }

        /// <summary>
        /// Lists the server's databases in the database box, when enabled.
        /// </summary>
        public bool EnableDatabaseLookUp { get; set; }

        public List<QuickConnectionProfile> QuickConnections
        {
            // The cast succeeds only while every item is a QuickConnectionProfile; a null value in
            // the setter just clears the list.
            get => cbQuickConnections.Items.Cast<QuickConnectionProfile>().ToList();
            set
            {
                cbQuickConnections.Items.Clear();
                if (value != null)
                {
                    cbQuickConnections.Items.AddRange(value.Cast<object>().ToArray());
                }
            }
        }

        /// <summary>
        /// The connection opened on OK.
        /// </summary>
        public TsDBA DataBaseAccess { get; private set; }

        public DialogResult ShowDialog(IWin32Window owner, ref ConnectionInfo connectionInfo, ref TsDBA dataBaseAccess)
        {
            // A null info starts from an empty ConnectionInfo; the ref arguments are overwritten
            // only when the dialog ends with OK.
            m_connectionInfo = connectionInfo ?? new ConnectionInfo();
            txtServer.Text = m_connectionInfo.ServerName;
            cbDatabase.Text = m_connectionInfo.DatabaseName;
            txtUser.Text = m_connectionInfo.UserName;
            txtPassword.Text = m_connectionInfo.Password;
            var result = ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                connectionInfo = m_connectionInfo;
                dataBaseAccess = DataBaseAccess;
            }
            return result;
        }

        private void LookUpDatabases()
        {
            // No query is made once the list has entries, while a failed or empty lookup is tried
            // again on the next drop-down.
            if (!EnableDatabaseLookUp || cbDatabase.Items.Count > 0)
            {
                return;
            }
            try
            {
                var info = ReadConnectionInfo();
                // Connects to the postgres database with the entered server and credentials,
                // whatever database name was typed, and lists the names of the non-template
                // databases in order.
                info.DatabaseName = "postgres";
                using (var lookUp = new TsDBA(info))
                {
                    foreach (System.Data.DataRow row in lookUp.ExecuteQuery("select datname from pg_database where not datistemplate order by datname").Rows)
                    {
                        cbDatabase.Items.Add(row[0]);
                    }
                }
            }
            catch (Exception)
            {
                // no list without a connection; the name can still be typed
            }
        }

        private ConnectionInfo ReadConnectionInfo()
        {
            // Trims every field except the password, so leading or trailing spaces in a password
            // are kept; the profile name is carried over from the info given to ShowDialog.
            return new ConnectionInfo
            {
                ServerName = txtServer.Text.Trim(),
                DatabaseName = cbDatabase.Text.Trim(),
                UserName = txtUser.Text.Trim(),
                Password = txtPassword.Text,
                ConnectionProfileName = m_connectionInfo?.ConnectionProfileName
            };
        }

        /// <summary>
        /// Connects; on success stores the connection as the selected profile and closes with OK.
        /// </summary>
        internal bool OnOk()
        {
            var info = ReadConnectionInfo();
            try
            {
                // Any exception from building the connection is shown with server and database and
                // leaves the dialog open; DataBaseAccess then keeps its earlier value.
                DataBaseAccess = new TsDBA(info);
            }
            catch (Exception exception)
            {
                m_messageService.ShowError(string.Format("The connection to {0} / {1} failed: {2}", info.ServerName, info.DatabaseName, exception.Message));
                return false;
            }

            var profileName = info.ServerName + " -> " + info.DatabaseName;
            // Existing profiles match on server and database, ignoring case, and keep their own
            // name; otherwise a new profile for server db01 and database sales is named db01 ->
            // sales.
            var profile = m_applicationConfig.ConnectionProfiles.FirstOrDefault(p =>
                string.Equals(p.DatabaseServer, info.ServerName, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(p.DatabaseName, info.DatabaseName, StringComparison.OrdinalIgnoreCase));
            if (profile == null)
            {
                profile = new ConnectionProfile { Name = profileName, DatabaseServer = info.ServerName, DatabaseName = info.DatabaseName };
                m_applicationConfig.ConnectionProfiles.Add(profile);
            }
            info.ConnectionProfileName = profile.Name;
            m_userSettings.SelectedSetting = profile.Name;
            // Replaces any earlier setting for that profile and stores only the user name, not the
            // password.
            m_userSettings.ConnectionSettings[profile.Name] = new ConnectionSetting { SqlUsername = info.UserName };
            m_connectionInfo = info;
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
            return true;
        }
    }
}
