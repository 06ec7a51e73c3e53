namespace Jalbeno
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.devExpressDocumentView = new Jalbeno.Core.Forms.Regions.DevExpressDocumentView();
            this.infoBarControl = new Jalbeno.Core.Forms.InfoBarControl();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.tssHandleCounter = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripStatusLabel();
            this.tspProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.tsslblEmpty = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLogin = new System.Windows.Forms.ToolStripStatusLabel();
            this.taskbarAssistant = new DevExpress.Utils.Taskbar.TaskbarAssistant();
            this.handleCounterTimer = new System.Windows.Forms.Timer(this.components);
            this.alertControl = new DevExpress.XtraBars.Alerter.AlertControl(this.components);
            this.cmsStatusLabel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiCopyServerName = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopyDatabaseName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.cmsStatusLabel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer
            // 
            this.toolStripContainer.ContentPanel.Controls.Add(this.devExpressDocumentView);
            this.toolStripContainer.ContentPanel.Controls.Add(this.infoBarControl);
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(784, 515);
            this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer.Name = "toolStripContainer";
            this.toolStripContainer.Size = new System.Drawing.Size(784, 540);
            this.toolStripContainer.TabIndex = 6;
            // 
            // devExpressDocumentView
            // 
            this.devExpressDocumentView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.devExpressDocumentView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.devExpressDocumentView.Location = new System.Drawing.Point(0, 0);
            this.devExpressDocumentView.Name = "devExpressDocumentView";
            this.devExpressDocumentView.Size = new System.Drawing.Size(784, 515);
            this.devExpressDocumentView.TabIndex = 6;
            // 
            // infoBarControl
            // 
            this.infoBarControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoBarControl.ForeColor = System.Drawing.SystemColors.InfoText;
            this.infoBarControl.Location = new System.Drawing.Point(0, 0);
            this.infoBarControl.Name = "infoBarControl";
            this.infoBarControl.Size = new System.Drawing.Size(784, 0);
            this.infoBarControl.TabIndex = 5;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssHandleCounter,
            this.tssStatus,
            this.toolStripProgressBar,
            this.tspProgressBar,
            this.tsslblEmpty,
            this.tssLogin});
            this.statusStrip.Location = new System.Drawing.Point(0, 540);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(784, 22);
            this.statusStrip.TabIndex = 7;
            // 
            // tssHandleCounter
            // 
            this.tssHandleCounter.Name = "tssHandleCounter";
            this.tssHandleCounter.Size = new System.Drawing.Size(0, 17);
            // 
            // tssStatus
            // 
            this.tssStatus.Name = "tssStatus";
            this.tssStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(0, 17);
            // 
            // tspProgressBar
            // 
            this.tspProgressBar.Name = "tspProgressBar";
            this.tspProgressBar.Size = new System.Drawing.Size(100, 16);
            this.tspProgressBar.Visible = false;
            // 
            // tsslblEmpty
            // 
            this.tsslblEmpty.Name = "tsslblEmpty";
            this.tsslblEmpty.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsslblEmpty.Size = new System.Drawing.Size(769, 17);
            this.tsslblEmpty.Spring = true;
            // 
            // tssLogin
            // 
            this.tssLogin.Name = "tssLogin";
            this.tssLogin.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tssLogin.Size = new System.Drawing.Size(0, 17);
            this.tssLogin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tssLogin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tssLogin_MouseDown);
            // 
            // taskbarAssistant
            // 
            this.taskbarAssistant.ParentControl = this;
            // 
            // handleCounterTimer
            // 
            this.handleCounterTimer.Interval = 5000;
            this.handleCounterTimer.Tick += new System.EventHandler(this.handleCounterTimer_Tick);
            // 
            // alertControl
            // 
            this.alertControl.AppearanceText.Options.UseTextOptions = true;
            this.alertControl.AppearanceText.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisWord;
            this.alertControl.AutoFormDelay = 20000;
            this.alertControl.LookAndFeel.SkinName = "Office 2013";
            this.alertControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.alertControl.AlertClick += new DevExpress.XtraBars.Alerter.AlertClickEventHandler(this.AlertControl_AlertClick);
            this.alertControl.ButtonClick += new DevExpress.XtraBars.Alerter.AlertButtonClickEventHandler(this.AlertControl_ButtonClick);
            this.alertControl.FormLoad += new DevExpress.XtraBars.Alerter.AlertFormLoadEventHandler(this.AlertControl_FormLoad);
            this.alertControl.FormClosing += new DevExpress.XtraBars.Alerter.AlertFormClosingEventHandler(this.alertControl_FormClosing);
            // 
            // cmsStatusLabel
            // 
            this.cmsStatusLabel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCopyServerName,
            this.tsmiCopyDatabaseName});
            this.cmsStatusLabel.Name = "cmsStatusLabel";
            this.cmsStatusLabel.Size = new System.Drawing.Size(211, 48);
            // 
            // tsmiCopyServerName
            // 
            this.tsmiCopyServerName.Name = "tsmiCopyServerName";
            this.tsmiCopyServerName.Size = new System.Drawing.Size(210, 22);
            this.tsmiCopyServerName.Text = "Servername kopieren";
            this.tsmiCopyServerName.Click += new System.EventHandler(this.tsmiCopyServerName_Click);
            // 
            // tsmiCopyDatabaseName
            // 
            this.tsmiCopyDatabaseName.Name = "tsmiCopyDatabaseName";
            this.tsmiCopyDatabaseName.Size = new System.Drawing.Size(210, 22);
            this.tsmiCopyDatabaseName.Text = "Datenbankname kopieren";
            this.tsmiCopyDatabaseName.Click += new System.EventHandler(this.tsmiCopyDatabaseName_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.toolStripContainer);
            this.Controls.Add(this.statusStrip);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("MainForm.IconOptions.Icon")));
            this.MinimumSize = new System.Drawing.Size(786, 594);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Jalbeno v4";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.cmsStatusLabel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel tssStatus;
        private System.Windows.Forms.ToolStripStatusLabel toolStripProgressBar;
        private System.Windows.Forms.ToolStripProgressBar tspProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel tssLogin;
        private Jalbeno.Core.Forms.InfoBarControl infoBarControl;
        private DevExpress.Utils.Taskbar.TaskbarAssistant taskbarAssistant;
        private Jalbeno.Core.Forms.Regions.DevExpressDocumentView devExpressDocumentView;
        private System.Windows.Forms.ToolStripStatusLabel tssHandleCounter;
        private System.Windows.Forms.Timer handleCounterTimer;
        private DevExpress.XtraBars.Alerter.AlertControl alertControl;
        private System.Windows.Forms.ContextMenuStrip cmsStatusLabel;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopyServerName;
        private System.Windows.Forms.ToolStripStatusLabel tsslblEmpty;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopyDatabaseName;
    }
}
