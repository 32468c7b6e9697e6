using System;
using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{

/// <summary>
/// Controls editing a <see cref="DataGridView"/> control cell containing a rich text. Hosts class
/// <see cref="System.Windows.Forms.RichTextBox"/>.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable", Justification="Although this might be tempting, this class is not really designable by users.")]
[System.ComponentModel.ToolboxItem(false)]
internal class DataGridViewRichTextBoxEditingControl : RichTextBox, IDataGridViewEditingControl
{

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [CanBeNull]
    private DataGridView _dataGridView;

    /// <summary>
    /// Constructor.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    public DataGridViewRichTextBoxEditingControl()
    {
        // Link clicks launch the link text through the shell, so the handler is attached once here
        // for the life of the control.
        LinkClicked += DataGridViewRichTextBoxEditingControl_LinkClicked;
        BorderStyle = BorderStyle.None;
        Padding = new Padding(3);
        Margin = new Padding(3);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the text is currently initializing.
    /// </summary>
    public bool TextInitializing { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the text contains rich text.
    /// </summary>
    public bool IsRtf { get; set; }

    /// <summary>
    /// Starting a process from a link requires full trust, hence the critical marking.
    /// </summary>
    [System.Security.SecurityCritical]
    private void DataGridViewRichTextBoxEditingControl_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
    {
        if (e.LinkText == null)
            return;
        // Links are opened only while URL detection is on, which ApplyCellStyleToEditingControl
        // copies from the current cell.
        if (DetectUrls)
            System.Diagnostics.Process.Start(e.LinkText);
    }

    /// <summary>
    /// Gets or sets the <see cref="DataGridView"/> control that the editing control belongs to.
    /// </summary>
    [CanBeNull]
    public DataGridView EditingControlDataGridView
    {
        get { return _dataGridView; }
        set { _dataGridView = value; }
    }

    /// <summary>
    /// Gets or sets the formatted value of the cell currently being edited.
    /// </summary>
    [CanBeNull]
    public object EditingControlFormattedValue
    {
        // The getter always returns plain Text, even when IsRtf is set and the cell value holds
        // Rtf.
        get { return Text; }
        set
        {
            // Values that are not strings, including null, are ignored and the current text is
            // left unchanged.
            var asString = value as string;
            if (asString != null)
                Text = asString;
        }
    }

    /// <summary>
    /// Gets or sets the index of the row containing the cell being edited.
    /// </summary>
    public int EditingControlRowIndex { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the contents of the editing control has changed.
    /// </summary>
    public bool EditingControlValueChanged { get; set; }

    /// <summary>
    /// Gets the mouse cursor that appears when the mouse pointer is over the editing panel.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Annotations", "CX5000:MemberNullness", Justification="The 'Cursor' property is not annotated as NotNull yet.")]
    public Cursor EditingPanelCursor
    {
        get
        {
            return Cursor;
        }
    }

    /// <summary>
    /// Gets a value indicating whether the editing control must be repositioned when its
    /// <see cref="EditingControlFormattedValue"/> property changes.
    /// </summary>
    public bool RepositionEditingControlOnValueChange
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Applies the cell style to the editing control.
    /// </summary>
    /// <param name="dataGridViewCellStyle">Cell style.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId="0#")]
    public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
    {
        if (dataGridViewCellStyle != null && dataGridViewCellStyle.Font != null)
            Font = dataGridViewCellStyle.Font;

        // Without a grid there is no current cell, so only the font is applied.
        if (_dataGridView != null)
        {
            // Bind all relevant properties we can bind
            var cell = _dataGridView.CurrentCell as DataGridViewRichTextBoxCell;
            // ReSharper disable once UseNullPropagation - ambiguity, BriviNex.VSI/CX5007:SimplifyConditionalStatement
            if (cell != null)
            {
                // Cell settings are reapplied each time editing starts because one editing control
                // is reused for every cell.
                DetectUrls = cell.DetectUrls;
                ReadOnly = cell.ContentReadOnly;
                ContextMenuStrip = cell.CellContextMenuStrip;
            }
        }
    }

    /// <summary>
    /// Determines whether the specified key is a regular input key that the editing control should process
    /// or a special key the the <see cref="DataGridView"/> control should process.
    /// </summary>
    /// <param name="keyData">A <see cref="Keys"/> that represents the key that was pressed.</param>
    /// <param name="dataGridViewWantsInputKey">
    /// true when the <see cref="DataGridView"/> control wants to process the <see cref="Keys"/> in keyData; otherwise, false.
    /// </param>
    /// <returns><c>true</c> when the key is a regular input key.</returns>
    public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
    {
        // Only the horizontal caret keys stay with the editor; every other key, including Up,
        // Down, Tab and Enter, goes to the grid for navigation, whatever dataGridViewWantsInputKey
        // says.
        switch (keyData & Keys.KeyCode)
        {
            case Keys.Right:
            case Keys.Left:
            case Keys.Home:
            case Keys.End:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Retrieves the formatted value of the cell currently being edited.
    /// </summary>
    /// <param name="context">A bitwise combination of <see cref="DataGridViewDataErrorContexts"/> values that specifies the context in which the data is needed.</param>
    /// <returns>The formatted value of the cell currently being edited.</returns>
    [CanBeNull]
    public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
    {
        return EditingControlFormattedValue;
    }

    /// <summary>
    /// Prepares the currently selected cell for editing.
    /// </summary>
    /// <param name="selectAll">true to select all of the cell's content; otherwise, false.</param>
    public void PrepareEditingControlForEdit(bool selectAll)
    {
        if (selectAll)
            SelectAll();
        else
        {
            // Without selecting everything, the caret is placed at the start of the text rather
            // than left where the previous cell put it.
            SelectionStart = 0;
            SelectionLength = 0;
        }
    }

    /// <summary>
    /// Raises the <see cref="Control.TextChanged" /> event.
    /// </summary>
    /// <param name="e">A <see cref="T:System.EventArgs" /> that contains the event data.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
    protected override void OnTextChanged([NotNull] System.EventArgs e)
    {
        // While TextInitializing is set, loading the cell's value fires no TextChanged event,
        // marks nothing as changed and does not write back into the cell.
        if (TextInitializing)
            return;

        base.OnTextChanged(e);
        // Every edit is written straight into the current cell, so the cell value follows each
        // keystroke instead of waiting for the edit to be committed.
        EditingControlValueChanged = true;
        if (EditingControlDataGridView != null && EditingControlDataGridView.CurrentCell != null)
            EditingControlDataGridView.CurrentCell.Value = IsRtf ? Rtf : Text;
    }
}

} // namespace BriviNex.BaseLib.Forms
