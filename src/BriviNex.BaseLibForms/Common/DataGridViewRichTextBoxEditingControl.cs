/*
 * Provides a RichTextBox that a DataGridView hosts as the editing control for a cell. The grid
 * assigns the control to EditingControlDataGridView, then calls ApplyCellStyleToEditingControl and
 * PrepareEditingControlForEdit. Each later text change that happens outside initialization is
 * written straight back to the grid's current cell. IsRtf decides whether RTF markup or plain text
 * goes out to the cell.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Internal;
namespace BriviNex.BaseLib.Forms.Common
{
    [ToolboxItem(false)]
    internal class DataGridViewRichTextBoxEditingControl : RichTextBox, IDataGridViewEditingControl
    {
        /// <summary>
        /// Null until the grid assigns it, and every read of it checks for null first.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataGridView _dataGridView;
        public DataGridViewRichTextBoxEditingControl()
        {
            // A clicked link opens only when DetectUrls is on, which
            // ApplyCellStyleToEditingControl copies from the cell.
            this.LinkClicked += DataGridViewRichTextBoxEditingControl_LinkClicked;

            this.BorderStyle = BorderStyle.None;
            this.Padding = new Padding(3);
            this.Margin = new Padding(3);
        }
        /// <summary>
        /// While this is true, OnTextChanged skips both the event and the write-back, so text
        /// loaded during setup is not counted as an edit.
        /// </summary>
        public bool TextInitializing { get; set; }
        public bool IsRtf { get; set; }
        private void DataGridViewRichTextBoxEditingControl_LinkClicked([NotNull] object sender,
            [NotNull] LinkClickedEventArgs e)
        {
            if (e.LinkText == null)
                return;
            if (this.DetectUrls)
                InternetUtilities.UserStartProcessOrOpenBrowser(this, e.LinkText, true);
        }
        // IDataGridViewEditingControl Members
        [CanBeNull]
        public DataGridView EditingControlDataGridView { get => _dataGridView; set => _dataGridView = value; }

        [CanBeNull]
        public object EditingControlFormattedValue
        {
            get
            {
                return this.IsRtf ? this.Rtf : this.Text;
            }
            set
            {
                // Values that are not strings are ignored and leave the current text unchanged.
                if (value is string stringValue)
                {
                    this.Text = stringValue;
                }
            }
        }

        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }
        public Cursor EditingPanelCursor => this.Cursor;
        public bool RepositionEditingControlOnValueChange => false;

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Sets the font of the control to that of the DataGridViewCellStyle.
            if (dataGridViewCellStyle != null && dataGridViewCellStyle.Font != null)
                this.Font = dataGridViewCellStyle.Font;
            // Sets parameters from current cell.
            if (_dataGridView?.CurrentCell is DataGridViewRichTextBoxCell cell)
            {
                // These settings come only from a current cell of type
                // DataGridViewRichTextBoxCell; with any other cell, the values applied earlier
                // stay in place.
                this.DetectUrls = cell.DetectUrls;
                this.ReadOnly = cell.ContentReadOnly;
                this.ContextMenuStrip = cell.CellContextMenuStrip;
            }
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode drops the modifier bits, so Shift+Left also stays in the
            // editor; all other keys, such as Up, Down and Enter, return false and go to the grid.
            switch (keyData & Keys.KeyCode)
            {
            case Keys.Left:
            case Keys.Right:
            case Keys.Home:
            case Keys.End:
                return true;
            }
            return false;
        }

        [CanBeNull]
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                this.SelectAll();
            }
            else
            {
                // With selectAll false, this clears any selection and puts the caret at the start
                // of the text.
                this.SelectionStart = 0;
                this.SelectionLength = 0;
            }
        }

        /// <remarks>
        /// This seems to be called multiple times during initialization, 
        /// so we need to make it take effect only when requested from independent reasons.
        /// </remarks>
        protected override void OnTextChanged(EventArgs e)
        {
            if (this.TextInitializing)
                return;
            base.OnTextChanged(e);
            // The cell is updated on every change rather than at commit, so with IsRtf false,
            // typing "a" into empty text sets the cell Value to "a" at once.
            this.EditingControlValueChanged = true;
            DataGridView dataGridView = this.EditingControlDataGridView;
            if (dataGridView != null && dataGridView.CurrentCell != null)
                this.EditingControlDataGridView.CurrentCell.Value = this.IsRtf ? this.Rtf : this.Text;
        }
    }
}
