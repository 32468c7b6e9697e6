#region Using directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;

#endregion

namespace BriviNex.BaseLib.Forms.Common
{
    public partial class StringObjectDictionaryView
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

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
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.KeyColumn, this.ValueColumn });
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.GridStyles.Style = DataGridViewStyle.Sheet;
            this.dataGridView1.GridStyles.StyleBackground = PaletteBackStyle.GridBackgroundSheet;
            this.dataGridView1.GridStyles.StyleColumn = GridStyle.Sheet;
            this.dataGridView1.GridStyles.StyleDataCells = GridStyle.Sheet;
            this.dataGridView1.GridStyles.StyleRow = GridStyle.Sheet;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 25;
            this.dataGridView1.RowTemplate.Height = 40;
            this.dataGridView1.Size = new Size(480, 320);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.DataError += new DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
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
            this.ValueColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.ValueColumn.DataPropertyName = "Value";
            this.ValueColumn.HeaderText = "Value";
            this.ValueColumn.MinimumWidth = 8;
            this.ValueColumn.Name = "ValueColumn";
            // 
            // StringObjectDictionaryView
            // 
            this.AutoScaleDimensions = new SizeF(9F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Name = "StringObjectDictionaryView";
            this.Size = new Size(480, 320);
            ((System.ComponentModel.ISupportInitialize) (this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #region Private variables

        [CanBeNull, ElementsCanBeNull]
        private BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary _value;

        private System.ComponentModel.IContainer components;

        [NotNull]
        private KryptonDataGridView dataGridView1;

        [NotNull]
        private KryptonDataGridViewTextBoxColumn KeyColumn;

        [NotNull]
        private DataGridViewTypedValueColumn ValueColumn;

        #endregion
    }
}
