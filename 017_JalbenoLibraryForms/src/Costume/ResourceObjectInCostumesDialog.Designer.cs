namespace Jalbeno.Library.Forms.Costume;

partial class ResourceObjectInCostumesDialog
{
    #region Windows-Formular-Designer generierter Code

    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;


    /// <summary>
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
        this.ctrlDataClassGrid1 = new Jalbeno.Core.Forms.Grid.ctrlDataClassGrid();
        this.btnOK = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.ctrlDataClassGrid1)).BeginInit();
        this.SuspendLayout();
        // 
        // ctrlDataClassGrid1
        // 
        this.ctrlDataClassGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.ctrlDataClassGrid1.Location = new System.Drawing.Point(12, 12);
        this.ctrlDataClassGrid1.Name = "ctrlDataClassGrid1";
        this.ctrlDataClassGrid1.Size = new System.Drawing.Size(557, 205);
        this.ctrlDataClassGrid1.TabIndex = 0;
        this.ctrlDataClassGrid1.ToolbarCaption = "";
        this.ctrlDataClassGrid1.TopRowIndex = 0;
        // 
        // btnOK
        // 
        this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnOK.Location = new System.Drawing.Point(493, 223);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(75, 23);
        this.btnOK.TabIndex = 1;
        this.btnOK.Text = "OK";
        this.btnOK.UseVisualStyleBackColor = true;
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // ResourceObjectInCostumesDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(580, 258);
        this.ControlBox = false;
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.ctrlDataClassGrid1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ResourceObjectInCostumesDialog";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Von Darsteller in Kostüm getragen";
        ((System.ComponentModel.ISupportInitialize)(this.ctrlDataClassGrid1)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion

    private Jalbeno.Core.Forms.Grid.ctrlDataClassGrid ctrlDataClassGrid1;
    private System.Windows.Forms.Button btnOK;
}
