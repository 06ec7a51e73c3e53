// Stand-in for the DevExpress WinForms controls (not served): the alert control shows toast windows at the screen's corner.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Alerter
{
    public delegate void AlertClickEventHandler(object sender, AlertClickEventArgs e);
    public delegate void AlertButtonClickEventHandler(object sender, AlertButtonClickEventArgs e);
    public delegate void AlertFormLoadEventHandler(object sender, AlertFormLoadEventArgs e);
    public delegate void AlertFormClosingEventHandler(object sender, AlertFormClosingEventArgs e);

    public class AlertInfo
    {
        public string Caption { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }
    }

    public class AlertButton
    {
        public string Name { get; set; }
        public Image Image { get; set; }
        public string Hint { get; set; }
        public bool Down { get; private set; }
        public void SetDown(bool down) { Down = down; }
    }

    public class AlertButtonCollection : List<AlertButton>
    {
        public AlertButton PinButton { get; } = new AlertButton { Name = "pin" };
    }

    public class AlertClickEventArgs : EventArgs
    {
        public AlertClickEventArgs(AlertInfo info, AlertFormCore form) { Info = info; AlertForm = form; }
        public AlertInfo Info { get; }
        public AlertFormCore AlertForm { get; }
    }

    public class AlertButtonClickEventArgs : EventArgs
    {
        public AlertButtonClickEventArgs(string buttonName, AlertInfo info, AlertFormCore form) { ButtonName = buttonName; Info = info; AlertForm = form; }
        public string ButtonName { get; }
        public AlertInfo Info { get; }
        public AlertFormCore AlertForm { get; }
    }

    public class AlertFormLoadEventArgs : EventArgs
    {
        public AlertFormLoadEventArgs(AlertFormCore form) { AlertForm = form; }
        public AlertFormCore AlertForm { get; }
    }

    public class AlertFormClosingEventArgs : EventArgs
    {
        public AlertFormClosingEventArgs(AlertFormCore form) { AlertForm = form; }
        public AlertFormCore AlertForm { get; }
    }

    public class AlertFormCore : Form
    {
        public AlertInfo AlertInfo { get; internal set; }
        public AlertButtonCollection Buttons { get; } = new AlertButtonCollection();
        public void LayoutChanged() { PerformLayout(); }
    }

    public class AlertForm : AlertFormCore
    {
    }

    public class AlertControl : Component
    {
        public AlertControl() { }
        public AlertControl(IContainer container) { container?.Add(this); }

        public AppearanceObject AppearanceText { get; } = new AppearanceObject();
        public int AutoFormDelay { get; set; } = 7000;
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public List<AlertButton> Buttons { get; } = new List<AlertButton>();
        public List<AlertForm> AlertFormList { get; } = new List<AlertForm>();

        public event AlertClickEventHandler AlertClick;
        public event AlertButtonClickEventHandler ButtonClick;
        public event AlertFormLoadEventHandler FormLoad;
        public event AlertFormClosingEventHandler FormClosing;

        /// <summary>
        /// The hotTrackedText argument is ignored, and AppearanceText and LookAndFeel are never
        /// applied to the window, unlike DevExpress, which uses all three.
        /// </summary>
        public void Show(Form owner, string caption, string text, string hotTrackedText, Image image, object tag)
        {
            var info = new AlertInfo { Caption = caption, Text = text, Image = image, Tag = tag };
            var form = new AlertForm
            {
                AlertInfo = info,
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.Manual,
                Size = new Size(300, 100),
                Text = caption
            };
            var label = new Label { Text = text, Dock = DockStyle.Fill, Image = image, ImageAlign = ContentAlignment.MiddleLeft };
            label.Click += (s, e) => AlertClick?.Invoke(this, new AlertClickEventArgs(info, form));
            var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 28 };
            foreach (var alertButton in Buttons)
            {
                var button = new Button { Text = alertButton.Hint ?? alertButton.Name, Image = alertButton.Image, AutoSize = true, Tag = alertButton.Name };
                button.Click += (s, e) => ButtonClick?.Invoke(this, new AlertButtonClickEventArgs((string)((Button)s).Tag, info, form));
                buttonPanel.Controls.Add(button);
            }
            form.Controls.Add(label);
            form.Controls.Add(buttonPanel);
            form.Load += (s, e) =>
            {
                FormLoad?.Invoke(this, new AlertFormLoadEventArgs(form));
                var area = Screen.FromControl(owner ?? form).WorkingArea;
                // Every window is placed at the same bottom right spot, so several alerts cover
                // one another, unlike DevExpress, which stacks them.
                form.Location = new Point(area.Right - form.Width, area.Bottom - form.Height);
            };
            form.FormClosing += (s, e) => FormClosing?.Invoke(this, new AlertFormClosingEventArgs(form));
            form.FormClosed += (s, e) => AlertFormList.Remove(form);
            var timer = new Timer { Interval = Math.Max(1, AutoFormDelay) };
            timer.Tick += (s, e) =>
            {
                timer.Dispose();
                // No pin button is ever shown, so only code calling SetDown can pin a window,
                // unlike DevExpress, which shows one the user can press; a window pinned when this
                // single tick fires stays open until closed another way.
                if (!form.Buttons.PinButton.Down && !form.IsDisposed)
                {
                    form.Close();
                }
            };
            AlertFormList.Add(form);
            form.Show(owner);
            timer.Start();
        }
    }
}

namespace DevExpress.XtraBars.Docking
{
    public class DockManager : Component
    {
        public Control Form { get; set; }
    }
}
