/*
 * A selection dialog that lists part entries grouped under their resource, with a price column,
 * and lets the user pick some or all of them. The caller fills it with SetPartList before showing
 * it and reads the chosen entries back through GetSelected after OK. Each list item carries its
 * source entry in Tag, and groups are matched to items by a name built from the resource id.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Order.Forms.Commands
{
    public class AddCostumePartsToOrder : Form
    {
        private IContainer components;
        private ListView lvCast;
        private ColumnHeader colPrice;
        private ColumnHeader colDescription;
        private Label lblDescription;
        private Button btnCancel;
        private Button btnOk;
        private LinkLabel lblSelectAll;

        public AddCostumePartsToOrder()
        {
            InitializeComponent();
        }
        public void SetPartList(IList<ts_DataResourceCreationPartList> partlist)
        {
            // Only items are cleared here; groups added by an earlier call stay in the list.
            lvCast.Items.Clear();

            // One group is created per distinct Resource value found in the entries.
            foreach (var group in partlist.GroupBy(n => n.Resource))
            {
                lvCast.Groups.Add(new ListViewGroup
                {
                    Name = "ResourceId:" + group.Key.ResourceId,
                    Header = group.Key.ResourceType.Name.AddWithBrackets(group.Key.Note)
                });

                foreach (var part in group)
                {
                    // Item text is built by extension helpers from the description, the reference
                    // number and the options, the last two joined with " / ".
                    var item = lvCast.Items.Add(part.Description.AddWithBrackets(part.ReferenceNo.Add(part.Options, " / ")));
                    // A null Price leaves the price cell empty; otherwise "N" formats it with the
                    // current culture's separators and decimals.
                    item.SubItems.Add(part.Price?.ToString("N"));
                    // The entry is kept on the item so GetSelected can return it directly.
                    item.Tag = part;
                    // The lookup uses the same "ResourceId:" name given to the group above.
                    item.Group = lvCast.Groups["ResourceId:" + group.Key.ResourceId];
                }
            }
        }
        private void lblSelectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            foreach (var item in lvCast.Items)
            {
                ((ListViewItem)item).Selected = true;
            }
            // Moves focus from the link back to the list.
            lvCast.Select();
        }
        public IEnumerable<ts_DataResourceCreationPartList> GetSelected()
        {
            // This is a lazy iterator, so the selection is read when the caller enumerates it, not
            // when the method is called.
            for (int i = 0; i < lvCast.SelectedItems.Count; i++)
            {
                yield return (ts_DataResourceCreationPartList)lvCast.SelectedItems[i].Tag;
            }
        }
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Control sizes, positions and texts are loaded from the form's resources through
        /// ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddCostumePartsToOrder));
            this.lvCast = new System.Windows.Forms.ListView();
            this.colDescription = new System.Windows.Forms.ColumnHeader();
            this.colPrice = new System.Windows.Forms.ColumnHeader();
            this.lblDescription = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblSelectAll = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lvCast
            // 
            resources.ApplyResources(this.lvCast, "lvCast");
            this.lvCast.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDescription,
            this.colPrice});
            this.lvCast.FullRowSelect = true;
            this.lvCast.HideSelection = false;
            this.lvCast.Name = "lvCast";
            this.lvCast.UseCompatibleStateImageBehavior = false;
            this.lvCast.View = System.Windows.Forms.View.Details;
            // 
            // colDescription
            // 
            resources.ApplyResources(this.colDescription, "colDescription");
            // 
            // colPrice
            // 
            resources.ApplyResources(this.colPrice, "colPrice");
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblSelectAll
            // 
            resources.ApplyResources(this.lblSelectAll, "lblSelectAll");
            this.lblSelectAll.Name = "lblSelectAll";
            this.lblSelectAll.TabStop = true;
            this.lblSelectAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSelectAll_LinkClicked);
            // 
            // AddCostumePartsToOrder
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvCast);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblSelectAll);
            this.MinimizeBox = false;
            this.Name = "AddCostumePartsToOrder";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
