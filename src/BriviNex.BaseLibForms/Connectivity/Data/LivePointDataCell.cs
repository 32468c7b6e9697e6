/*
 * A grid text cell for a LivePointDataView whose Tag holds the column's PointDataColumnDefinition.
 * Array values are turned into text within the column's element limits before the standard
 * formatting runs. Clipboard copies can instead take dynamic text for argument columns or be
 * converted to Excel clipboard text, depending on the view's settings. Clones share the same view.
 */
using System;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Office.Excel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
    /////////////////////////////////////////////////////////////////////////
    // LivePointDataCell class

    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class LivePointDataCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LivePointDataCell"/> class.
        /// </summary>
        public LivePointDataCell([NotNull] LivePointDataCell cell)
        {
            // Copy constructor used by Clone: it copies the cell's display and editing settings
            // and points the new cell at the same View object.
            ContextMenuStrip = cell.ContextMenuStrip;
            ErrorText = cell.ErrorText;
            ReadOnly = cell.ReadOnly;
            Selected = cell.Selected;
            Style = cell.Style;
            Tag = cell.Tag;
            ToolTipText = cell.ToolTipText;
            ValueType = cell.ValueType;
            MaxInputLength = cell.MaxInputLength;
            View = cell.View;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LivePointDataCell"/> class.
        /// </summary>
        public LivePointDataCell([NotNull] LivePointDataView view)
        {
            View = view;
        }

        /// <summary>
        /// The column definition is expected to be stored in Tag; a Tag of any other type makes
        /// this cast throw InvalidCastException.
        /// </summary>
        [NotNull]
        public PointDataColumnDefinition DataColumnDefinition => (PointDataColumnDefinition)Tag;

        [NotNull]
        public LivePointDataView View { get; }

        /// <summary>
        /// Builds the copy through the copy constructor, so the clone keeps its LivePointDataCell
        /// type and its View.
        /// </summary>
        public override object Clone()
        {
            return new LivePointDataCell(this);
        }

        /// <summary>
        /// Only clipboard copying is customised: dynamic argument text is tried first, then the
        /// Excel conversion, and the plain array-aware formatting comes last.
        /// </summary>
        protected override object GetFormattedValue([CanBeNull] object value, int rowIndex,
            [CanBeNull] ref DataGridViewCellStyle cellStyle,
            [CanBeNull] System.ComponentModel.TypeConverter valueTypeConverter,
            [CanBeNull] System.ComponentModel.TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            // If not copying to clipboard, use the standard base implementation
            if ((context & DataGridViewDataErrorContexts.ClipboardContent) == 0)
                return InternalGetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);

            // Specific logic
            if (View.CopyDataAsDynamic && (DataColumnDefinition.ColumnKind == PointDataColumnKind.Arguments))
            {
                // A null result means no dynamic text is available, so the code falls through to
                // the other clipboard paths.
                string result = View.GetCellTextDynamic(rowIndex, DataColumnDefinition);
                if (result != null)
                    return result;
            }

            // The Excel conversion wraps the array-aware formatted text, and the cast expects that
            // formatting to produce a string.
            if (View.CopyInExcelFormat)
                return ExcelUtilities.GetClipboardText((string)InternalGetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context));

            return InternalGetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        [CanBeNull]
        private object BaseGetFormattedValue([CanBeNull] object value, int rowIndex,
            [CanBeNull] ref DataGridViewCellStyle cellStyle,
            [CanBeNull] System.ComponentModel.TypeConverter valueTypeConverter,
            [CanBeNull] System.ComponentModel.TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            // Calls the base formatter directly, so that the override above is not entered again.
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        [CanBeNull]
        private object InternalGetFormattedValue([CanBeNull] object value, int rowIndex,
            [CanBeNull] ref DataGridViewCellStyle cellStyle,
            [CanBeNull] System.ComponentModel.TypeConverter valueTypeConverter,
            [CanBeNull] System.ComponentModel.TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            // If an array, read the elements to the array formatter first
            if (value?.GetType().IsArray == true)
            {
                // Replaces the array with a string formatted in the current culture, capped by the
                // column's limits on total elements and on elements per segment.
                value = value.FormatToString(System.Globalization.CultureInfo.CurrentCulture,
                    new ArrayFormattingParameters(DataColumnDefinition.MaximumFormattedArrayTotalElements, DataColumnDefinition.MaximumFormattedArraySegmentElements, 3));
            }

            // By this point any array has become a string, so the base formatter only sees scalar
            // values or text.
            return BaseGetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
