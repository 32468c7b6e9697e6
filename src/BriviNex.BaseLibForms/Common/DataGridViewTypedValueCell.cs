/*
 * A DataGridView cell that stores a value of any type, shows it as text and edits it through a
 * ValueWithTypeControl. Display text comes from ObjectUtilities.FormatTypedValue, and typed text
 * is turned back into a value by ObjectUtilities.ParseTypedOrUntypedValue; null and the empty
 * string map to each other. When editing starts, the cell loads its stored Value into the editing
 * control. On this instance's first edit it also hooks the grid's CellValidating event, so leaving
 * the cell validates the editor's container and can keep the user in the cell.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Visual type for a strongly-typed value with interactive type editing.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, " +
            "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, " +
            "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DataGridViewTypedValueCell : KryptonDataGridViewTextBoxCell
    {
        /// <summary>
        /// Set on the first InitializeEditingControl so the CellValidating handler is added only
        /// once per cell instance; the copy constructor leaves it false, so a clone adds its own
        /// handler when it is first edited.
        /// </summary>
        private bool _onCellValidatingAttached;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        public DataGridViewTypedValueCell()
        {
        }

        /// <summary>
        /// Creates an instance by copying from an existing one.
        /// </summary>
        public DataGridViewTypedValueCell([NotNull] DataGridViewTypedValueCell dataGridViewTypedValueCell)
        {
            Always.RequiresNotNull(dataGridViewTypedValueCell, nameof(dataGridViewTypedValueCell));

            // A new DataGridViewCellStyle is built from the source style, and only when the source
            // has its own style.
            if (dataGridViewTypedValueCell.HasStyle)
                Style = new DataGridViewCellStyle(dataGridViewTypedValueCell.Style);
            // Only style, tag, error text and max input length are carried over; the cell value is
            // not copied.
            Tag = dataGridViewTypedValueCell.Tag;
            ErrorText = dataGridViewTypedValueCell.ErrorText;
            MaxInputLength = dataGridViewTypedValueCell.MaxInputLength;
        }

        /// <summary>
        /// New rows start with null, which GetFormattedValue shows as an empty string.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get { return null; }
        }

        /// <summary>
        /// The grid creates this control type when the cell enters edit mode, and
        /// InitializeEditingControl then fills it.
        /// </summary>
        public override Type EditType
        {
            get { return typeof(ValueWithTypeControl); }
        }

        [NotNull]
        public override Type ValueType
        {
            // object lets the cell hold a value of any type; conversion to and from text is done
            // by the format and parse overrides.
            get { return typeof(object); }
        }

        public override object Clone()
        {
            return DeepClone();
        }

        public override void InitializeEditingControl(int rowIndex, [CanBeNull] object initialFormattedValue,
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            Always.RequiresNotNull(dataGridViewCellStyle, nameof(dataGridViewCellStyle));

            // The base call runs first so the editing control exists. The control then gets the
            // cell's stored Value, not initialFormattedValue, so it sees the typed object rather
            // than its text.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            ((ValueWithTypeControl) DataGridView.EditingControl).Value = Value;

            if (!_onCellValidatingAttached)
            {
                _onCellValidatingAttached = true;
                DataGridView.CellValidating += DataGridViewOnCellValidating;
            }
        }

        protected override object GetFormattedValue([CanBeNull] object value, int rowIndex,
            [NotNull] ref DataGridViewCellStyle cellStyle, [CanBeNull] TypeConverter valueTypeConverter,
            [CanBeNull] TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            Always.RequiresNotNull(cellStyle, nameof(cellStyle));

            // The style and converters are ignored; all formatting goes through FormatTypedValue.
            return value != null ? ObjectUtilities.FormatTypedValue(value) : "";
        }

        [CanBeNull]
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
            [CanBeNull] TypeConverter formattedValueTypeConverter, [CanBeNull] TypeConverter valueTypeConverter)
        {
            Always.RequiresNotNull(formattedValue, nameof(formattedValue));
            Always.RequiresNotNull(cellStyle, nameof(cellStyle));

            var getTypeService = SystemGetTypeService.Instance;

            var formattedString = formattedValue as string;
            // A string input follows the reverse of GetFormattedValue: "" gives null, and any
            // other text is parsed with both flags set to true. Any other input type goes to the
            // base parser.
            if (formattedString != null)
                return formattedString.Length != 0
                    ? ObjectUtilities.ParseTypedOrUntypedValue(formattedString, getTypeService, true, true)
                    : null;

            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }

        /// <summary>
        /// The grid raises CellValidating for every cell, so the row and column are checked first.
        /// If the editing control has an ancestor container and ValidateChildren on it returns
        /// false, the edit is cancelled.
        /// </summary>
        private void DataGridViewOnCellValidating([NotNull] object sender, [NotNull] DataGridViewCellValidatingEventArgs e)
        {
            // Handle only for our cell.
            if (e.RowIndex == RowIndex && e.ColumnIndex == ColumnIndex)
            {
                // Validate children controls.
                var rootContainerControl = DataGridView.EditingControl?.FindAncestorContainerControl();
                if (rootContainerControl != null)
                {
                    if (!rootContainerControl.ValidateChildren())
                        e.Cancel = true;
                }
            }
        }

        [NotNull]
        private DataGridViewTypedValueCell DeepClone()
        {
            // Clone and DeepClone both go through the copy constructor.
            return new DataGridViewTypedValueCell(this);
        }
    }
}
