/*
 * Edits a single scalar as a pair: a drop-down picks a TypeCode and a text box holds the value's
 * text, which Value parses on every read. As an IDataGridViewEditingControl it can sit in a
 * DataGridView cell. There, EditingControlFormattedValue exchanges the value as text, and
 * OnValueChanged marks the current cell dirty whenever the type or the text changes. Typed text is
 * checked on Validating, which keeps focus in the text box and shows an error until the text
 * parses for the chosen type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A base control for the "Value/Type" editor (typically used for editing <see cref="VariantValue"/>).
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [ToolboxItem(false)]
    public class ValueWithTypeControl : UserControl, IDataGridViewEditingControl
    {
        /// <summary>Initializes a new instance.</summary>
        public ValueWithTypeControl()
        {
            this.InitializeComponent();
            // Index 0 is Empty. Changing the selection runs the SelectedIndexChanged handler,
            // which clears and disables the text box.
            this.typeCodeComboBox.SelectedIndex = 0;
        }

        // Note: Here we rely on significant assumptions about TypeCode ordering.
        private static int SelectedIndexFromTypeCode(TypeCode typeCode)
        {
            // The drop-down lists the TypeCode values in enum order but has no entry for the
            // unassigned code 17. Codes up to DateTime (16) therefore map to the same index, and
            // String (18) maps to index 17.
            return (typeCode < TypeCode.String) ? (int)typeCode : (int)typeCode - 1;
        }

        // Note: Here we rely on significant assumptions about TypeCode ordering.
        private static TypeCode TypeCodeFromSelectedIndex(int selectedIndex)
        {
            // Inverse of SelectedIndexFromTypeCode: index 9 gives Int32 (9), and index 17, the
            // last entry, gives String (18).
            return (selectedIndex < 17) ? (TypeCode)selectedIndex : (TypeCode)(selectedIndex + 1);
        }

        /// <summary>
        /// Holds the last value set or parsed; the Value getter refreshes it from the controls on
        /// every read.
        /// </summary>
        [CanBeNull]
        private object _value;

        /// <summary>The value.</summary>
        [CanBeNull]
        public object Value
        {
            get
            {
                var typeCode = TypeCodeFromSelectedIndex(this.typeCodeComboBox.SelectedIndex);
                string s = this.valueTextBox.Text ?? "";
                try
                {
                    // The value is parsed from the current text and the selected type each time,
                    // so it follows what the user typed. Any exception from parsing turns the
                    // result into null instead of propagating.
                    _value = ObjectUtilities.ParseTypeCodedScalarValue(typeCode, s);
                }
                catch (Exception)
                {
                    _value = null;
                }
                return _value;
            }
            set
            {
                // Setting null when the type is already Empty, whose value is always null, is
                // skipped so that no change notification fires.
                if (value == null
                    && this.typeCodeComboBox.SelectedIndex == SelectedIndexFromTypeCode(TypeCode.Empty))
                    return;

                // The type is selected before the text is written because selecting Empty or
                // DBNull clears the text box; writing the text afterwards keeps the formatted
                // value. For example, setting 42 as an Int32 selects index 9 and then fills in its
                // formatted text.
                _value = value;
                var typeCode = TypeCodeUtilities.FromValue(_value);
                this.typeCodeComboBox.SelectedIndex = SelectedIndexFromTypeCode(typeCode);
                this.valueTextBox.Text = ObjectUtilities.FormatTypedValue(typeCode, _value);
                this.errorProvider1.SetError(this.valueTextBox, null);  // clear possible error
                // TextChanged already raises OnValueChanged when the text differs. This call also
                // covers the case where neither the text nor the selection changed.
                this.OnValueChanged();
            }
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public object EditingControlFormattedValue
        {
            get
            {
                // A null Value, including one from a failed parse, shows as the empty string.
                return (this.Value == null) ? "" : ObjectUtilities.FormatTypedValue(this.Value);
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                var getTypeService = SystemGetTypeService.Instance;

                // Only strings are handled; a value of any other type is accepted and ignored,
                // leaving Value unchanged.
                switch (value)
                {
                    case string valueAsString:
                        object parsedValue;
                        // Whatever the call leaves in parsedValue becomes the new Value, which
                        // then updates the drop-down and the text through the Value setter.
                        ObjectUtilities.TryParseTypedValue(valueAsString, getTypeService, true, true, out parsedValue);
                        this.Value = parsedValue;
                        break;
                }
            }
        }

        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }

        /// <summary>The cursor displayed when the editing panel is active.</summary>
        [NotNull]
        public Cursor EditingPanelCursor
        {
            get { return Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl([NotNull] DataGridViewCellStyle dataGridViewCellStyle)
        {
            Always.RequiresNotNull(dataGridViewCellStyle, nameof(dataGridViewCellStyle));

            if (dataGridViewCellStyle.Font != null)
                this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Every key is claimed by this control while it edits, so keys such as arrows stay in
            // the text box instead of moving the grid's current cell.
            return true;
        }

        [NotNull]
        public object GetEditingControlFormattedValue
            (DataGridViewDataErrorContexts context)
        {
            // The context is not used; every context gets the same text.
            return this.EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // The whole text is selected and focused regardless of selectAll.
            this.valueTextBox.SelectAll();
            this.valueTextBox.Select();
        }

        [CanBeNull]
        public DataGridView EditingControlDataGridView { get; set; }

        /// <summary>Notifies the owning <see cref="DataGridView"/> that the current cell is dirty when
        /// the <see cref="Value"/> changes.</summary>
        protected virtual void OnValueChanged()
        {
            // The flag and the dirty notice tell the grid that this cell has an edit to commit.
            // Outside a grid, only the flag is set.
            this.EditingControlValueChanged = true;
            var dataGridView = this.EditingControlDataGridView;
            dataGridView?.NotifyCurrentCellDirty(true);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void typeCodeComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            var typeCode = TypeCodeFromSelectedIndex(this.typeCodeComboBox.SelectedIndex);
            // Empty and DBNull carry no value text, so the box is emptied and locked. Any other
            // type unlocks it.
            if ((typeCode == TypeCode.Empty) || (typeCode == TypeCode.DBNull))
            {
                this.valueTextBox.Text = "";
                this.valueTextBox.Enabled = false;
            }
            else
            {
                this.valueTextBox.Enabled = true;
            }
            this.OnValueChanged();
        }

        private void valueTextBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.OnValueChanged();
        }

        /// <summary>
        /// The drop-down does not cause validation, so switching the type is never blocked by
        /// invalid text. The check runs when focus leaves the text box.
        /// </summary>
        private void valueTextBox_Validating([NotNull] object sender, [NotNull] CancelEventArgs e)
        {
            var s = this.valueTextBox.Text ?? "";
            var typeCode = TypeCodeFromSelectedIndex(this.typeCodeComboBox.SelectedIndex);
            var exception = ObjectUtilities.TryParseTypeCodedValue(typeCode, s, out var _);
            if (exception == null)
            {
                this.errorProvider1.SetError(this.valueTextBox, null);
                return;
            }

            // Invalid input
            e.Cancel = true;
            // Cancelling keeps focus in the text box. Selecting the text and showing the base
            // message of the parse error lets the user type over it.
            this.valueTextBox.SelectAll();
            this.errorProvider1.SetError(this.valueTextBox, exception.GetBaseMessage());
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // errorProvider1 was created with this container, so disposing the container disposes
            // the error provider as well.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
                base.Dispose(disposing);
        }

        [NotNull]
        private System.Windows.Forms.TextBox valueTextBox;

        [NotNull]
        private System.Windows.Forms.ComboBox typeCodeComboBox;

        [NotNull]
        private System.Windows.Forms.ErrorProvider errorProvider1;

        private System.ComponentModel.IContainer components = null;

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
            this.valueTextBox.Location = new System.Drawing.Point(79, 0);
            this.valueTextBox.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.valueTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            this.valueTextBox.Multiline = true;
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new System.Drawing.Size(177, 20);
            this.valueTextBox.TabIndex = 3;
            this.valueTextBox.TextChanged += this.valueTextBox_TextChanged;
            this.valueTextBox.Validating += this.valueTextBox_Validating;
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
            this.typeCodeComboBox.Margin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.typeCodeComboBox.Name = "typeCodeComboBox";
            this.typeCodeComboBox.Size = new System.Drawing.Size(76, 21);
            this.typeCodeComboBox.TabIndex = 2;
            this.typeCodeComboBox.SelectedIndexChanged += this.typeCodeComboBox_SelectedIndexChanged;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ValueWithTypeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.valueTextBox);
            this.Controls.Add(this.typeCodeComboBox);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "ValueWithTypeControl";
            this.Size = new System.Drawing.Size(276, 20);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
