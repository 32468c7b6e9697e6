/*
 * Shows a UAKeyValueDictionary in a grid with a Key column and a Value column. Setting Value binds
 * the grid to a MutableDictionaryBindingList built over the dictionary. Setting it to null unbinds
 * the grid and disables it. Data errors raised by the grid are shown in an error box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{
    /// <summary>
    /// A view to a <see cref="UAKeyValueDictionary"/>.
    /// </summary>
    [Designable(false), ToolboxItem(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
          + "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UAKeyValueDictionaryView : UserValueControl
    {
        #region ' Control Designer generated code '

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAKeyValueDictionaryView()
        {
            // Must run first; the lines after it configure dataGridView1, which this call creates.
            InitializeComponent();

            // Without this, the grid would add its own columns for the bound items' properties.
            // With it, only the designer's columns appear, and they bind through DataPropertyName
            // "Key" and "Value".
            dataGridView1.AutoGenerateColumns = false;

            // Rows auto-size to their cells, but this keeps each row at least 28 pixels high.
            dataGridView1.RowTemplate.MinimumHeight = 28;
        }

        #region ' Value '

        /// <summary>
        /// Gets or sets the <see cref="UAKeyValueDictionary"/>.
        /// </summary>
        /// <returns>
        /// <see cref="UAKeyValueDictionary"/>, or null.
        /// </returns>
        [CanBeNull, Description("Value of the control data.")]
        public UAKeyValueDictionary Value
        {
            get => _value;
            set
            {
                _value = value;

                // With no dictionary there is nothing to edit, so the grid is emptied and disabled
                // instead of showing stale rows.
                if (_value == null)
                {
                    dataGridView1.DataSource = null;
                    dataGridView1.Enabled = false;

                    return;
                }
                else
                {
                    // The lambda ignores its argument and always yields a fresh default
                    // UAQualifiedName.
                    var dataSource = new MutableDictionaryBindingList<UAQualifiedName, object>(_value,
                        _ => new UAQualifiedName());

                    dataGridView1.DataSource = dataSource;
                    dataGridView1.Enabled = true;
                }
            }
        }
        [CanBeNull]
        private UAKeyValueDictionary _value;

        #endregion

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;
        /// <summary>
        /// Always reports read-write; this control has no read-only mode.
        /// </summary>
        public override bool IsReadWrite => true;

        public override object GetControlValue()
        {
            return Value;
        }

        public override void SetControlValue(object value)
        {
            // Null passes through and clears the grid; an object of any other type throws
            // InvalidCastException.
            Value = (UAKeyValueDictionary) value;
        }

        #region ' Event handlers '

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void dataGridView1_DataError([NotNull] object sender, [NotNull] DataGridViewDataErrorEventArgs e)
        {
            var exception = e.Exception;

            // Handling the event reports the grid's exception to the user in an error box owned by
            // this control, under the title "Data Error".
            ErrorBox.ShowException(this, "Data Error", exception);
        }

        #endregion

        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // No invariants in this control
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new KryptonDataGridView();
            this.KeyColumn = new KryptonDataGridViewTextBoxColumn();
            this.ValueColumn = new DataGridViewTypedValueColumn();
            ((System.ComponentModel.ISupportInitialize) (this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.KeyColumn,
            this.ValueColumn});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.GridStyles.Style = BriviNex.BaseLib.Forms.Krypton.Toolkit.DataGridViewStyle.Mixed;
            this.dataGridView1.GridStyles.StyleBackground = BriviNex.BaseLib.Forms.Krypton.Toolkit.PaletteBackStyle.ControlLowProfile;
            this.dataGridView1.GridStyles.StyleColumn = BriviNex.BaseLib.Forms.Krypton.Toolkit.GridStyle.Custom;
            this.dataGridView1.GridStyles.StyleDataCells = BriviNex.BaseLib.Forms.Krypton.Toolkit.GridStyle.Custom;
            this.dataGridView1.GridStyles.StyleRow = BriviNex.BaseLib.Forms.Krypton.Toolkit.GridStyle.Custom;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 25;
            this.dataGridView1.RowTemplate.Height = 40;
            this.dataGridView1.Size = new System.Drawing.Size(480, 320);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            // 
            // KeyColumn
            // 
            this.KeyColumn.DataPropertyName = "Key";
            this.KeyColumn.HeaderText = "Key";
            this.KeyColumn.MinimumWidth = 8;
            this.KeyColumn.Name = "KeyColumn";
            this.KeyColumn.Width = 97;
            // 
            // ValueColumn
            // 
            this.ValueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ValueColumn.DataPropertyName = "Value";
            this.ValueColumn.HeaderText = "Value";
            this.ValueColumn.MinimumWidth = 8;
            this.ValueColumn.Name = "ValueColumn";
            // 
            // UAKeyValueDictionaryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Name = "UAKeyValueDictionaryView";
            this.Size = new System.Drawing.Size(480, 320);
            ((System.ComponentModel.ISupportInitialize) (this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components;

        [NotNull]
        private KryptonDataGridView dataGridView1;
        [NotNull]
        private KryptonDataGridViewTextBoxColumn KeyColumn;
        [NotNull]
        private DataGridViewTypedValueColumn ValueColumn;
        #endregion
    }
}
