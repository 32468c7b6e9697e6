/*
 * A RichTextBox that serves as a DataGridView cell editor. The grid assigns
 * EditingControlDataGridView, then calls ApplyCellStyleToEditingControl, which also copies
 * per-cell settings from a DataGridViewRichTextBoxCell, and then PrepareEditingControlForEdit.
 * During editing, each text change marks the value as changed and writes Rtf or Text straight into
 * the grid's current cell, as IsRtf chooses. While TextInitializing is set, this write-back does
 * not happen. The formatted value reported to the grid makes the same IsRtf choice.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    [ToolboxItem(false)]
    internal class DataGridViewRichTextBoxEditingControl : RichTextBox, IDataGridViewEditingControl
    {
        /// <summary>
        /// The grid that owns this editor; it stays null until the grid assigns
        /// EditingControlDataGridView.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataGridView _dataGridView;

        [SecuritySafeCritical]
        public DataGridViewRichTextBoxEditingControl()
        {
            // The handler only checks its arguments, so clicking a detected link has no further
            // effect here.
            LinkClicked += DataGridViewRichTextBoxEditingControl_LinkClicked;
            // The editor draws without a border inside the cell, with 3 pixels of padding and
            // margin on each side.
            BorderStyle = BorderStyle.None;
            Padding = new Padding(3);
            Margin = new Padding(3);
        }

        /// <summary>
        /// While true, OnTextChanged returns at once, so text set from code neither marks a change
        /// nor is copied into the cell.
        /// </summary>
        public bool TextInitializing { get; set; }

        /// <summary>
        /// Chooses whether the formatted value and the cell write-back use the Rtf markup or the
        /// plain Text.
        /// </summary>
        public bool IsRtf { get; set; }

        [SecurityCritical]
        private void DataGridViewRichTextBoxEditingControl_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, nameof(sender));
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, nameof(e));
        }

        /// <inheritdoc cref="IDataGridViewEditingControl" />
        [CanBeNull]
        public DataGridView EditingControlDataGridView
        {
            get { return _dataGridView; }
            set { _dataGridView = value; }
        }

        /// <inheritdoc cref="IDataGridViewEditingControl" />
        [CanBeNull]
        public object EditingControlFormattedValue
        {
            get { return IsRtf ? Rtf : Text; }
            set
            {
                // Only string values are accepted; null and other types leave the text as it is.
                // The string always goes through Text, even when IsRtf is true, and that
                // assignment raises OnTextChanged unless TextInitializing is set.
                if (value is string val)
                {
                    Text = val;
                }
            }
        }

        /// <inheritdoc cref="IDataGridViewEditingControl" />
        public int EditingControlRowIndex { get; set; }

        /// <inheritdoc cref="IDataGridViewEditingControl" />
        public bool EditingControlValueChanged { get; set; }

        /// <inheritdoc cref="IDataGridViewEditingControl" />
        [SuppressMessage("BriviNex.Annotations", "CX5000:MemberNullness")]
        public Cursor EditingPanelCursor { get { return Cursor; } }

        /// <inheritdoc cref="IDataGridViewEditingControl" />
        public bool RepositionEditingControlOnValueChange
        {
            // Returning false tells the grid not to move or resize the editor when its value
            // changes.
            get { return false; }
        }

        /// <inheritdoc cref="IDataGridViewEditingControl" />
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public void ApplyCellStyleToEditingControl([CanBeNull] DataGridViewCellStyle dataGridViewCellStyle)
        {
            // A null style, or a style with a null Font, keeps the current font.
            if (dataGridViewCellStyle != null)
            {
                if (dataGridViewCellStyle.Font != null)
                {
                    Font = dataGridViewCellStyle.Font;
                }
            }
            if (_dataGridView != null)
            {
                // The cell-specific URL detection, read-only state and context menu are applied
                // only when the current cell is a DataGridViewRichTextBoxCell.
                if (_dataGridView.CurrentCell is DataGridViewRichTextBoxCell attributeCell)
                {
                    DetectUrls = attributeCell.DetectUrls;
                    ReadOnly = attributeCell.ContentReadOnly;
                    ContextMenuStrip = attributeCell.CellContextMenuStrip;
                }
            }
        }

        /// <inheritdoc cref="IDataGridViewEditingControl" />
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode drops the modifiers, so Shift+Left matches Left. Only Home,
            // End, Left and Right stay in the editor. Every other key returns false whatever
            // dataGridViewWantsInputKey says, so the grid handles keys such as Up, Down and Tab.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Home:
                case Keys.End:
                case Keys.Left:
                case Keys.Right:
                    return true;
                default:
                    return false;
            }
        }

        /// <inheritdoc cref="IDataGridViewEditingControl" />
        [CanBeNull]
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // The error context is ignored; this returns the same Rtf-or-Text value as the
            // property.
            return EditingControlFormattedValue;
        }

        /// <inheritdoc cref="IDataGridViewEditingControl" />
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                SelectAll();
            }
            else
            {
                // Puts the caret at the start with nothing selected.
                SelectionStart = 0;
                SelectionLength = 0;
            }
        }

        /// <summary>
        /// Overrides the <!-- CRef -->
        /// <see cref="RichTextBox.OnTextChanged">RichTextBox.OnTextChanged</see>
        /// method.
        /// </summary>
        /// <param name="e">
        /// An <see cref="EventArgs">EventArgs</see> that contains the event data.
        /// </param>

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        protected override void OnTextChanged([NotNull] EventArgs e)
        {
            // This returns before the base call, so TextChanged subscribers are not raised either.
            if (TextInitializing)
            {
                return;
            }

            base.OnTextChanged(e);

            EditingControlValueChanged = true;
            // Notify the DataGridView that the contents of the cell have changed.
            if (EditingControlDataGridView != null && EditingControlDataGridView.CurrentCell != null)
            {
                // The cell value is replaced on every keystroke, not only when the edit is
                // committed.
                EditingControlDataGridView.CurrentCell.Value = IsRtf ? Rtf : Text;
            }
        }
    }
}
