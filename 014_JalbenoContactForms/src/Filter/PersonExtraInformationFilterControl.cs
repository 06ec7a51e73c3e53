/*
 * Lets the user filter persons by additional data: each grid row picks an active additional data
 * type, an exclusion checkbox, an operator and a comparison value. The four columns are created in
 * InitGridPersonExtraInformation, and every other method reads cells by index 0 to 3 in that
 * order. The CellValueChanged handler adapts the operator, the value type and the value cell
 * whenever the chosen type changes. GetExtraInfoDisplayString and GetExtraInfoSqlString walk the
 * same rows with the same operator rules. One produces a readable summary, the other SQL
 * conditions on Persons.PersonId joined with AND.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Contact.Forms.Properties;
using Jalbeno.Core;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Addresses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Contact.Forms.Filter
{
    public class PersonExtraInformationFilterControl : UserControl, IPersonsFilterControl
    {
        private readonly IMessageService m_messageService;

        /// <summary>
        /// Guards InitGridPersonExtraInformation so columns are added once; ResetFilter clears it
        /// to force a rebuild.
        /// </summary>
        private bool m_isInitialized;

        private IContainer components;

        private DataGridView grid_PersonExtraInformations;

        public PersonExtraInformationFilterControl(IMessageService messageService)
        {
            InitializeComponent();
            m_messageService = messageService;
        }

        public string Caption => Resources.PersonExtraInformationFilterControl_Caption;

        public int Sort => 1;

        /// <summary>
        /// Builds one text piece per filled row and joins the pieces with ", ". Example: a number
        /// type named Age with operator "&gt;" and value 30 gives "Age &gt; 30", and an EXISTS row
        /// with the checkbox set gives "ohne Age". Any exception empties the whole result and shows
        /// an error message.
        /// </summary>
        private string GetExtraInfoDisplayString()
        {
            string text = string.Empty;

            try
            {
                // The last row is the grid's new-row placeholder (AllowUserToAddRows is on), so it
                // is excluded; rows without a chosen type are skipped.
                int num = grid_PersonExtraInformations.Rows.Count - 1;

                if (num > 0)
                    for (int i = 0; i < num; i++)
                    {
                        string text2 = string.Empty;

                        if (grid_PersonExtraInformations.Rows[i].Cells[0].Value == null)
                            continue;

                        var key = Convert.ToBoolean(grid_PersonExtraInformations.Rows[i].Cells[1].Value);
                        var zusatzdatenTyp = (ts_DataPersonAdditionalDataType)grid_PersonExtraInformations.Rows[i].Cells[0].Value;
                        text2 += zusatzdatenTyp.Name;

                        string text3 = Convert.ToString(grid_PersonExtraInformations.Rows[i].Cells[2].Value);

                        // AUTO resolves from the value cell: an empty value means the row only
                        // asks whether the data exists, and anything else means equality.
                        if (text3 == "AUTO")
                        {
                            if (string.IsNullOrEmpty(Convert.ToString(grid_PersonExtraInformations.Rows[i].Cells[3].Value)))
                            {
                                text3 = "EXISTS";
                            }
                            else
                            {
                                text3 = "=";
                            }
                        }

                        if (text3 == "EXISTS")
                        {
                            if (key)
                            {
                                text2 = "ohne " + text2;
                            }

                            text = text.Add(text2, ", ");

                            continue;
                        }

                        // Number values follow the operator, and date rows without a value are
                        // dropped entirely. Any other type is shown as "Name : value" without the
                        // operator, and an empty operator leaves just the name.
                        if (!string.IsNullOrEmpty(text3))
                        {
                            if (zusatzdatenTyp.Typ == ts_DataPersonAdditionalDataType.ZusatzdatenTyp.Zahl)
                            {
                                text2 = text2.Add(text3, " ");
                                text2 = text2.Add(Convert.ToString(grid_PersonExtraInformations.Rows[i].Cells[3].Value), " ");
                            }
                            else if (zusatzdatenTyp.Typ == ts_DataPersonAdditionalDataType.ZusatzdatenTyp.Datum)
                            {
                                if (grid_PersonExtraInformations.Rows[i].Cells[3].Value == null) continue;

                                text2 = text2.Add(text3, " ");
                                text2 = text2.Add(grid_PersonExtraInformations.Rows[i].Cells[3].Value.ToString(), " ");
                            }
                            else
                            {
                                text2 = text2.Add(Convert.ToString(grid_PersonExtraInformations.Rows[i].Cells[3].Value), " : ");
                            }
                        }

                        text = text.Add(text2, ", ");
                    }
            }
            catch (Exception e)
            {
                text = string.Empty;
                m_messageService.ShowError(Resources.PersonExtraInformationFilterControl_GetExtraInfoSqlString_ErrorMessage, e);
            }

            return text;
        }

        /// <summary>
        /// True once at least one row exists besides the new-row placeholder, even if that row has
        /// no type chosen yet.
        /// </summary>
        public bool HasCondition => this.grid_PersonExtraInformations.RowCount > 1;

        /// <summary>
        /// Dropping the columns and the init flag lets InitGridPersonExtraInformation recreate the
        /// grid from scratch.
        /// </summary>
        public void ResetFilter()
        {
            this.grid_PersonExtraInformations.Columns.Clear();
            this.m_isInitialized = false;
            this.InitGridPersonExtraInformation();
        }


        /// <summary>
        /// Safe to call repeatedly; only the first call after construction or ResetFilter builds
        /// the columns.
        /// </summary>
        public void LoadData()
        {
            InitGridPersonExtraInformation();
        }

        private void InitGridPersonExtraInformation()
        {
            if (this.m_isInitialized)
                return;

            this.grid_PersonExtraInformations.RowHeadersWidth = 100;
            this.grid_PersonExtraInformations.AllowUserToAddRows = true;

            // Column 0 lists only active additional data types from the basic cache. The casts
            // elsewhere rely on ObjectRef yielding the ts_DataPersonAdditionalDataType object as
            // the cell value.
            this.grid_PersonExtraInformations.Columns.Add(new DataGridViewComboBoxColumn
            {
                HeaderText = Resources.PersonExtraInformationFilterControl_InitGridPersonExtraInformation_DataHeader,
                ValueMember = "ObjectRef",
                ValueType = typeof(ts_DataPersonAdditionalDataType),
                DisplayMember = "FullName",
                DataSource = ts_evt.BasicCache.GetData_C<ts_DataPersonAdditionalDataType_C>(ts_DataClasses.ePersonAdditionalDataType).Where(n => n.IsInactive == false).ToList(),
                Width = 150,
                FlatStyle = FlatStyle.Flat
            });

            // Column 1: when checked, the row is inverted, using NOT IN for existence checks and
            // the invers flag otherwise.
            this.grid_PersonExtraInformations.Columns.Add(new DataGridViewCheckBoxColumn
            {
                HeaderText = Resources.PersonExtraInformationFilterControl_InitGridPersonExtraInformation_RequirementHeader,
                Width = 120
            });

            DataGridViewComboBoxColumn dataGridViewComboBoxColumn3 = new DataGridViewComboBoxColumn
            {
                HeaderText = Resources.PersonExtraInformationFilterControl_InitGridPersonExtraInformation_BonusInfoHeader,
                AutoComplete = true,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing,
                Width = 100,
                FlatStyle = FlatStyle.Flat
            };
            // Column 2 operators. The display and SQL builders compare these strings literally, so
            // renaming one changes their behaviour.
            dataGridViewComboBoxColumn3.Items.AddRange("AUTO", "=", ">", "<", "LIKE", "EXISTS");
            this.grid_PersonExtraInformations.Columns.Add(dataGridViewComboBoxColumn3);

            // Column 3 holds the comparison value; the CellValueChanged handler swaps its cell
            // type and ValueType per row.
            this.grid_PersonExtraInformations.Columns.Add(new DataGridViewTextBoxColumn
            {
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                HeaderText = Resources.PersonExtraInformationFilterControl_InitGridPersonExtraInformation_ValueHeader
            });

            this.grid_PersonExtraInformations.RowHeadersWidth = 25;
            this.m_isInitialized = true;
        }

        /// <summary>
        /// Edits to columns other than the type column only refresh the editor, and if that throws
        /// the edited cell is cleared. Setting cells 2 and 3 below raises this event again for
        /// those columns, which takes this early branch.
        /// </summary>
        private void grid_ZusatzinfoSuche_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 0)
            {
                try
                {
                    grid_PersonExtraInformations.RefreshEdit();
                }
                catch (Exception)
                {
                    grid_PersonExtraInformations.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = null;
                }

                return;
            }

            object newValue = null;
            Type newValueType = null;
            string text = string.Empty;

            var dataGridViewRow = grid_PersonExtraInformations.Rows[e.RowIndex];

            var vgo = Convert.ToString(dataGridViewRow.Cells[2].Value);

            var zusatzdatenTyp = (ts_DataPersonAdditionalDataType)dataGridViewRow.Cells[0].Value;


            // A cleared type leaves the operator untouched but clears the value type, the value
            // and the tooltip.
            if (zusatzdatenTyp != null)
            {
                newValueType = zusatzdatenTyp.NetType;
                text = zusatzdatenTyp.Note;

                // Nachweis types get the EXISTS operator. Other types reset to AUTO and try to
                // keep the old value, converted to the type's representation. The value is dropped
                // when the conversion fails, for example text "abc" for a number type.
                if (zusatzdatenTyp.Typ == ts_DataPersonAdditionalDataType.ZusatzdatenTyp.Nachweis)
                {
                    vgo = "EXISTS";
                }
                else
                {
                    vgo = "AUTO";

                    newValue = dataGridViewRow.Cells[3].Value;

                    if (newValue != null)
                    {
                        try
                        {
                            switch (zusatzdatenTyp.Typ)
                            {
                                case ts_DataPersonAdditionalDataType.ZusatzdatenTyp.Zahl:
                                    newValue = Convert.ToInt32(newValue);
                                    break;
                                case ts_DataPersonAdditionalDataType.ZusatzdatenTyp.Datum:
                                    newValue = Convert.ToDateTime(newValue);
                                    break;
                            }
                        }
                        catch
                        {
                            newValue = null;
                        }
                    }

                    // Lookup types get a combo box cell listing the configured lookup values, left
                    // without entries when none are configured, and any previous value is
                    // discarded. Switching from a lookup type to another type replaces the combo
                    // box with a text box cell, again clearing the value.
                    if (zusatzdatenTyp.Typ == ts_DataPersonAdditionalDataType.ZusatzdatenTyp.Lookup)
                    {
                        var lookupCell = new DataGridViewComboBoxCell();
                        var lookupFieldSettings = zusatzdatenTyp.FieldSettings as LookupValuesFieldSettings;
                        if (lookupFieldSettings != null && lookupFieldSettings.LookupValues != null)
                            lookupCell.DataSource = lookupFieldSettings.LookupValues.Select(n => n.Value).ToList();

                        lookupCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;

                        newValue = null;

                        grid_PersonExtraInformations[3, dataGridViewRow.Index] = lookupCell;
                    }
                    else if (grid_PersonExtraInformations[3, dataGridViewRow.Index] is DataGridViewComboBoxCell)
                    {
                        var textBoxCell = new DataGridViewTextBoxCell();
                        newValue = null;
                        grid_PersonExtraInformations[3, dataGridViewRow.Index] = textBoxCell;
                    }
                }
            }

            // These writes go to whatever cell is now in column 3, which may be the one just
            // swapped in.
            dataGridViewRow.Cells[2].Value = vgo;
            dataGridViewRow.Cells[3].ValueType = newValueType;
            dataGridViewRow.Cells[3].Value = newValue;
            grid_PersonExtraInformations.Rows[e.RowIndex].Cells[0].ToolTipText = text;

            grid_PersonExtraInformations.RefreshEdit();
        }

        private void grid_PersonExtraInformations_KeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Delete removes the current row, except the new-row placeholder.
            if (e.KeyData == Keys.Delete && !((DataGridView)sender).CurrentRow.IsNewRow)
                ((DataGridView)sender).Rows.RemoveAt(((DataGridView)sender).CurrentRow.Index);
        }

        /// <summary>
        /// New rows start with the AUTO operator, so a row with only a type chosen means "has this
        /// data".
        /// </summary>
        private void grid_PersonExtraInformations_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells[2].Value = "AUTO";
        }

        /// <summary>
        /// Returns AND-joined conditions of the form Persons.PersonId IN (or NOT IN) a subquery on
        /// PersonAdditionalData, one per usable row. Each row's lCase entry first matches
        /// PersonAdditionalDataTypeId to the chosen type, and a non-EXISTS operator adds one orCase
        /// comparing the type's value column. Errors, including a non-numeric value for a number
        /// type, empty the whole result and show an error.
        /// </summary>
        private string GetExtraInfoSqlString()
        {
            string text = string.Empty;

            try
            {
                int num = this.grid_PersonExtraInformations.Rows.Count - 1;

                if (num > 0)
                {
                    // Indexed by grid row, so entries for skipped rows stay unused.
                    var lcaseArray = new lCase[num];

                    for (int i = 0; i < num; i++)
                    {
                        if (grid_PersonExtraInformations.Rows[i].Cells[0].Value == null)
                            continue;

                        var key = Convert.ToBoolean(this.grid_PersonExtraInformations.Rows[i].Cells[1].Value);
                        lcaseArray[i].returnField = "PersonAdditionalDataTypeId";
                        var zusatzdatenTyp = (ts_DataPersonAdditionalDataType)this.grid_PersonExtraInformations.Rows[i].Cells[0].Value;
                        lcaseArray[i].Value = zusatzdatenTyp.PersonAdditionalDataTypeId;
                        lcaseArray[i].VGO = "=";
                        lcaseArray[i].op = true;

                        string text3 = Convert.ToString(grid_PersonExtraInformations.Rows[i].Cells[2].Value);

                        if (text3 == "AUTO")
                        {
                            if (string.IsNullOrEmpty(Convert.ToString(grid_PersonExtraInformations.Rows[i].Cells[3].Value)))
                            {
                                text3 = "EXISTS";
                            }
                            else
                            {
                                text3 = "=";
                            }
                        }

                        // Existence rows use only the type match; the checkbox decides between IN
                        // and NOT IN.
                        if (text3 == "EXISTS")
                        {
                            if (key)
                            {
                                text = text.Add("Persons.PersonId NOT IN " +
                                        "(SELECT PersonAdditionalData.PersonId FROM " +
                                        "PersonAdditionalData WHERE " + lcaseArray[i].GetSqlWhere(false) + ")", " AND " + Environment.NewLine);
                            }
                            else
                            {
                                text = text.Add("Persons.PersonId IN " +
                                        "(SELECT PersonAdditionalData.PersonId FROM " +
                                        "PersonAdditionalData WHERE " + lcaseArray[i].GetSqlWhere(false) + ")", " AND " + Environment.NewLine);
                            }

                            continue;
                        }
                        if (!string.IsNullOrEmpty(text3))
                        {
                            // The operator gets a trailing space, and the checkbox sets invers
                            // instead of switching to NOT IN.
                            lcaseArray[i].orCase = new lCase[1];
                            lcaseArray[i].orCase[0].VGO = text3 + " ";

                            lcaseArray[i].invers = key;

                            // Numbers compare against ZDInt, dates against ZDDate and all other
                            // types against ZDText. Rows without a date are skipped rather than
                            // added as type-only conditions.
                            if (zusatzdatenTyp.Typ == ts_DataPersonAdditionalDataType.ZusatzdatenTyp.Zahl)
                            {
                                lcaseArray[i].orCase[0].returnField = "ZDInt";
                                lcaseArray[i].orCase[0].Value = Convert.ToInt32(grid_PersonExtraInformations.Rows[i].Cells[3].Value);
                            }
                            else if (zusatzdatenTyp.Typ == ts_DataPersonAdditionalDataType.ZusatzdatenTyp.Datum)
                            {
                                if (grid_PersonExtraInformations.Rows[i].Cells[3].Value == null) continue;

                                lcaseArray[i].orCase[0].returnField = "ZDDate";
                                lcaseArray[i].orCase[0].Value = Convert.ToDateTime(grid_PersonExtraInformations.Rows[i].Cells[3].Value);
                            }
                            else
                            {
                                lcaseArray[i].orCase[0].returnField = "ZDText";
                                string text6 = Convert.ToString(grid_PersonExtraInformations.Rows[i].Cells[3].Value);

                                // LIKE without a wildcard becomes a contains match: "abc" turns
                                // into "%abc%", while "ab%" stays as entered.
                                if (lcaseArray[i].orCase[0].VGO.Trim() == "LIKE" && text6.IndexOf("%") == -1)
                                {
                                    lcaseArray[i].orCase[0].Value = "%" + text6 + "%";
                                }
                                else
                                {
                                    lcaseArray[i].orCase[0].Value = text6;
                                }
                            }
                        }

                        // Also reached with an empty operator, in which case the condition matches
                        // only the type.
                        text = text.Add("Persons.PersonId IN " +
                                "(SELECT PersonAdditionalData.PersonId FROM " +
                                "PersonAdditionalData WHERE " + lcaseArray[i].GetSqlWhere(false) + ")", " AND " + Environment.NewLine);
                    }
                }
            }
            catch (Exception e)
            {
                text = string.Empty;
                this.m_messageService.ShowError(Resources.PersonExtraInformationFilterControl_GetExtraInfoSqlString_ErrorMessage, e);
            }

            return text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the three grid events; the columns themselves are added later by
        /// InitGridPersonExtraInformation, not here.
        /// </summary>
        private void InitializeComponent()
        {
            grid_PersonExtraInformations = new DataGridView();
            ((ISupportInitialize)grid_PersonExtraInformations).BeginInit();
            SuspendLayout();
            grid_PersonExtraInformations.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grid_PersonExtraInformations.BackgroundColor = SystemColors.Control;
            grid_PersonExtraInformations.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid_PersonExtraInformations.Location = new Point(3, 3);
            grid_PersonExtraInformations.Name = "grid_PersonExtraInformations";
            grid_PersonExtraInformations.RowHeadersWidth = 20;
            grid_PersonExtraInformations.RowTemplate.Height = 18;
            grid_PersonExtraInformations.Size = new Size(676, 160);
            grid_PersonExtraInformations.TabIndex = 1;
            grid_PersonExtraInformations.CellValueChanged += new DataGridViewCellEventHandler(grid_ZusatzinfoSuche_CellValueChanged);
            grid_PersonExtraInformations.DefaultValuesNeeded += new DataGridViewRowEventHandler(grid_PersonExtraInformations_DefaultValuesNeeded);
            grid_PersonExtraInformations.PreviewKeyDown += new PreviewKeyDownEventHandler(grid_PersonExtraInformations_KeyDown);
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grid_PersonExtraInformations);
            Name = "PersonExtraInformationFilterControl";
            Size = new Size(682, 166);
            ((ISupportInitialize)grid_PersonExtraInformations).EndInit();
            ResumeLayout(false);
        }
    }
}
