using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Forms.Common
{

/// <summary>
/// Control for entering a type and a type-coded value.
/// </summary>
[PublicAPI]
[ToolboxItem(false)]
[ComVisible(false)]
[BriviNex.BaseLib.Annotations.Designable(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.70.1352.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class TypedValueControl : UserControl, IDataGridViewEditingControl
{

    /// <summary>
    /// The value of the control.
    /// </summary>
    [CanBeNull]
    private object? _value;

    /// <summary>
    /// Designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    [NotNull]
    private TextBox valueTextBox;

    [NotNull]
    private ComboBox typeCodeComboBox;

    [NotNull]
    private ErrorProvider errorProvider1;

    /// <summary>
    /// Initializes a new instance of the <see cref="TypedValueControl"/> class.
    /// </summary>
    public TypedValueControl()
    {
        InitializeComponent();
        // Starts on "Empty"; the SelectedIndexChanged handler then clears and disables the text
        // box and raises OnValueChanged.
        typeCodeComboBox.SelectedIndex = 0;
    }

    /// <summary>
    /// The combo items follow TypeCode order but skip the unassigned value 17, so codes from String
    /// on sit one index lower: DateTime 16 → 16, String 18 → 17.
    /// </summary>
    private static int SelectedIndexFromTypeCode(TypeCode typeCode)
    {
        if ((int) typeCode >= (int) TypeCode.String)
        {
            return (int) typeCode - 1;
        }
        else
        {
            return (int) typeCode;
        }
    }

    /// <summary>
    /// Inverse of SelectedIndexFromTypeCode: index 17 → String (18). No selection (-1) yields
    /// (TypeCode)(-1), which is no defined member.
    /// </summary>
    private static TypeCode TypeCodeFromSelectedIndex(int selectedIndex)
    {
        if (selectedIndex >= 17)
        {
            return (TypeCode) (selectedIndex + 1);
        }
        else
        {
            return (TypeCode) selectedIndex;
        }
    }

    /// <summary>
    /// The value of the control.
    /// </summary>
    [CanBeNull]
    public object? Value
    {
        // Re-parses the text on every read and overwrites _value; any parse failure gives null, so
        // null covers both Empty and invalid text.
        get
        {
            TypeCode typeCode = TypeCodeFromSelectedIndex(typeCodeComboBox.SelectedIndex);
            string text = valueTextBox.Text ?? "";
            try
            {
                _value = ObjectUtilities.ParseTypeCodedScalarValue(typeCode, text);
            }
            catch (Exception)
            {
                _value = null;
            }
            return _value;
        }
        set
        {
            // Assigning null while the last read or set already gave null and the type is already
            // Empty changes nothing in the UI and raises no change.
            if ((value == null) && (_value == null)
                && (typeCodeComboBox.SelectedIndex == SelectedIndexFromTypeCode(TypeCode.Empty)))
            {
                return; // probably does not change
            }
            _value = value;
            TypeCode typeCode = TypeCodeUtilities.FromValue(_value);
            // The type must be set before the text: its handler enables the text box, or clears it
            // for Empty and DBNull.
            typeCodeComboBox.SelectedIndex = SelectedIndexFromTypeCode(typeCode);
            valueTextBox.Text = ObjectUtilities.FormatTypedValue(typeCode, _value);
            // The text was just formatted from a value, so an error left from earlier typing no
            // longer applies.
            errorProvider1.SetError(valueTextBox, null);
            // Together with the combo and text handlers this can mark the cell dirty up to three
            // times for one assignment.
            OnValueChanged();
        }
    }

    #region IDataGridViewEditingControl Members

    /// <summary>
    /// Gets or sets the formatted value of the cell that the editing control is currently editing.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public object EditingControlFormattedValue
    {
        get {
            // Each read of Value parses the text again, so this formats from a second parse.
            if (Value != null)
            {
                return ObjectUtilities.FormatTypedValue(Value);
            }
            return "";
        }
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            IGetTypeService getTypeService = SystemGetTypeService.Instance;
            // Only strings are applied; any other non-null value leaves the control unchanged.
            if (value is string text)
            {
                ObjectUtilities.TryParseTypedValue(
                    text,
                    getTypeService,
                    true,
                    true,
                    out object? value_);
                Value = value_;
            }
        }
    }

    /// <summary>
    /// Gets or sets the index of the hosting cell's parent row.
    /// </summary>
    public int EditingControlRowIndex
    { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the value of a cell has been edited in an editing control.
    /// </summary>
    public bool EditingControlValueChanged
    { get; set; }

    /// <summary>
    /// Gets the cursor used when the mouse pointer is over the editing panel of the cell.
    /// </summary>
    [NotNull]
    public Cursor EditingPanelCursor => Cursor;

    /// <summary>
    /// Gets a value indicating whether the cell contents need to be repositioned whenever the value changes.
    /// </summary>
    public bool RepositionEditingControlOnValueChange => false;

    /// <summary>
    /// Gets or sets the <see cref="T:System.Windows.Forms.DataGridView"/> that contains the cell.
    /// </summary>
    [CanBeNull]
    public DataGridView EditingControlDataGridView { get; set; }

    /// <summary>
    /// Prepares the currently selected cell for editing.
    /// </summary>
    /// <param name="selectAll">
    /// Value indicating whether to select the cell's entire contents.
    /// </param>
    public void PrepareEditingControlForEdit(bool selectAll)
    {
        valueTextBox.SelectAll();
        valueTextBox.Select();
    }

    /// <summary>
    /// Determines whether the specified key is a regular input key or a special key that requires preprocessing.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the specified key is a regular input key that should be handled by the editing control; otherwise, <c>false</c>.
    /// </returns>
    /// <param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys"/> values that represents the key that was pressed.</param>
    /// <param name="dataGridViewWantsInputKey"><c>true</c> when the <see cref="T:System.Windows.Forms.DataGridView"/> wants to process the <see cref="T:System.Windows.Forms.Keys"/> in <paramref name="keyData"/>; otherwise, <c>false</c>.</param>
    public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
    {
        // We ALWAYS want the input key
        return true;
    }

    /// <summary>
    /// Retrieves the formatted value of the cell.
    /// </summary>
    /// <returns>
    /// An <see cref="T:System.Object"/> that represents the formatted value of the cell, or null if the cell is not in editing mode.
    /// </returns>
    /// <param name="context">
    /// A bitwise combination of <see cref="T:System.Windows.Forms.DataGridViewDataErrorContexts"/> values that specifies the context in which the data is needed.
    /// </param>
    [NotNull]
    public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
    {
        // Return the value of the editing control as appropriate for the context.
        return EditingControlFormattedValue;
    }

    /// <summary>
    /// Changes the control's user interface (UI) to be consistent with the specified cell style.
    /// </summary>
    /// <param name="dataGridViewCellStyle">
    /// The <see cref="T:System.Windows.Forms.DataGridViewCellStyle"/> to use as the model for the UI.
    /// </param>
    public void ApplyCellStyleToEditingControl([NotNull] DataGridViewCellStyle dataGridViewCellStyle)
    {
        Always.RequiresNotNull(dataGridViewCellStyle, nameof(dataGridViewCellStyle));

        // A null cell font keeps the control's current font.
        if (dataGridViewCellStyle.Font != null)
        {
            Font = dataGridViewCellStyle.Font;
        }
        ForeColor = dataGridViewCellStyle.ForeColor;
        BackColor = dataGridViewCellStyle.BackColor;
    }

    #endregion

    /// <summary>
    /// Called when <see cref="Value"/> has changed.
    /// </summary>
    protected virtual void OnValueChanged()
    {
        // Marks the hosting cell dirty so the grid commits the edit; runs on every keystroke and
        // type change.
        EditingControlValueChanged = true;
        EditingControlDataGridView?.NotifyCurrentCellDirty(true);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void typeCodeComboBox_SelectedIndexChanged
    (
        [NotNull] object sender,
        [NotNull] EventArgs e)
    {
        TypeCode typeCode = TypeCodeFromSelectedIndex(typeCodeComboBox.SelectedIndex);
        // Empty and DBNull take no text, so the box is cleared and disabled; clearing non-empty
        // text also raises TextChanged.
        if ((typeCode == TypeCode.Empty) || (typeCode == TypeCode.DBNull))
        {
            valueTextBox.Text = "";
            valueTextBox.Enabled = false;
        }
        else
        {
            valueTextBox.Enabled = true;
        }
        OnValueChanged();
    }

    private void valueTextBox_TextChanged
    (
        [NotNull] object sender,
        [NotNull] EventArgs e)
    {
        OnValueChanged();
    }

    /// <summary>
    /// The combo has CausesValidation off, so the user can still switch the type while the text is
    /// invalid for the current one.
    /// </summary>
    private void valueTextBox_Validating
    (
        [NotNull] object sender,
        [NotNull] System.ComponentModel.CancelEventArgs e)
    {
        string text = valueTextBox.Text ?? "";
        // Only the exception matters here; the parsed value is discarded and read again through
        // Value.
        var exception = ObjectUtilities.TryParseTypeCodedValue(
            TypeCodeFromSelectedIndex(typeCodeComboBox.SelectedIndex), text, out _);
        if (exception == null)
        {
            errorProvider1.SetError(valueTextBox, null);
            return;
        }

        // Cancel the event and select the text to be corrected by the user.
        e.Cancel = true;
        valueTextBox.SelectAll();
        // Set the ErrorProvider error with the text to display.
        errorProvider1.SetError(valueTextBox, exception.GetBaseMessage());
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if(disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.valueTextBox = new System.Windows.Forms.TextBox();
        this.typeCodeComboBox = new System.Windows.Forms.ComboBox();
        this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
        this.SuspendLayout();
        // 
        // valueTextBox
        // 
        this.valueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.valueTextBox.Enabled = false;
        this.valueTextBox.Location = new System.Drawing.Point(118, 0);
        this.valueTextBox.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.valueTextBox.MinimumSize = new System.Drawing.Size(4, 28);
        this.valueTextBox.Multiline = true;
        this.valueTextBox.Name = "valueTextBox";
        this.valueTextBox.Size = new System.Drawing.Size(264, 28);
        this.valueTextBox.TabIndex = 3;
        this.valueTextBox.TextChanged += new System.EventHandler(this.valueTextBox_TextChanged);
        this.valueTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.valueTextBox_Validating);
        // 
        // typeCodeComboBox
        // 
        this.typeCodeComboBox.CausesValidation = false;
        this.typeCodeComboBox.Dock = System.Windows.Forms.DockStyle.Left;
        this.typeCodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.typeCodeComboBox.FormattingEnabled = true;
        this.typeCodeComboBox.Items.AddRange(new object[] {
            "Empty",
            "Object",
            "DBNull",
            "Boolean",
            "Char",
            "SByte",
            "Byte",
            "Int16",
            "UInt16",
            "Int32",
            "UInt32",
            "Int64",
            "UInt64",
            "Single",
            "Double",
            "Decimal",
            "DateTime",
            "String"});
        this.typeCodeComboBox.Location = new System.Drawing.Point(0, 0);
        this.typeCodeComboBox.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
        this.typeCodeComboBox.Name = "typeCodeComboBox";
        this.typeCodeComboBox.Size = new System.Drawing.Size(112, 28);
        this.typeCodeComboBox.TabIndex = 2;
        this.typeCodeComboBox.SelectedIndexChanged += new System.EventHandler(this.typeCodeComboBox_SelectedIndexChanged);
        // 
        // errorProvider1
        // 
        this.errorProvider1.ContainerControl = this;
        // 
        // TypedValueControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.valueTextBox);
        this.Controls.Add(this.typeCodeComboBox);
        this.Name = "TypedValueControl";
        this.Size = new System.Drawing.Size(414, 30);
        ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

}

}
