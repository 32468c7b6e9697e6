using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
    /// <summary>
    /// Defines a column of <see cref="PointDataPropertyGrid"/> control.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class PointDataColumnDefinition
    {
        #region Public Constants

        /// <summary>
        /// The default value of the <see cref="ColumnKind"/> property.
        /// </summary>
        public const PointDataColumnKind DefaultColumnKind = PointDataColumnKind.Arguments;

        /// <summary>
        /// The default value of the <see cref="HeaderText"/> property.
        /// </summary>
        public const string DefaultHeaderText = "Column";

        /// <summary>
        /// The default value of the <see cref="MaximumFormattedArraySegmentElements"/> property.
        /// </summary>
        public const int DefaultMaximumFormattedArraySegmentElements = 5;

        /// <summary>
        /// The default value of the <see cref="MaximumFormattedArrayTotalElements"/> property.
        /// </summary>
        public const int DefaultMaximumFormattedArrayTotalElements = 20;

        /// <summary>
        /// The default value of the <see cref="MinimumWidth"/> property.
        /// </summary>
        public const int DefaultMinimumWidth = 2;

        /// <summary>
        /// The default value of the <see cref="Order"/> property.
        /// </summary>
        public const int DefaultOrder = 3000;

        /// <summary>
        /// The default value of the <see cref="Visible"/> property.
        /// </summary>
        public const bool DefaultVisible = true;

        /// <summary>
        /// The default value when the <see cref="PointDataColumnKind.Arguments" qualifyHint="true"/> <see cref="ColumnKind"/> is used.
        /// </summary>
        private const int DefaultOrderForArguments = 3000;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="PointDataColumnDefinition"/> class.
        /// </summary>
        public PointDataColumnDefinition()
            : this(PointDataColumnKind.Arguments, string.Empty, DefaultMinimumWidth, DefaultHeaderText)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="PointDataColumnDefinition"/> class.
        /// </summary>
        public PointDataColumnDefinition(PointDataColumnKind columnKind, [NotNull] string resultValueSelector,
            int minimumWidth, [NotNull] string headerText)
        {
            // Both strings are checked before any field is set, so a null argument throws
            // ArgumentNullException and no instance is returned.
            Always.RequiresNotNull(resultValueSelector, nameof(resultValueSelector));
            Always.RequiresNotNull(headerText, nameof(headerText));

            // The parameterless constructor passes Arguments, an empty selector and
            // DefaultHeaderText. These match the [DefaultValue] attributes of ColumnKind,
            // ResultValueSelector and HeaderText.
            ColumnKind = columnKind;
            _headerText = headerText;
            // Both array limits start at their defaults, 5 per segment and 20 in total. Each
            // setter requires a value of at least 1, but the two limits are not checked against
            // each other.
            _maximumFormattedArraySegmentElements = DefaultMaximumFormattedArraySegmentElements;
            _maximumFormattedArrayTotalElements = DefaultMaximumFormattedArrayTotalElements;
            // MinimumWidth is stored as given, with no range check, and the same holds for its
            // setter.
            MinimumWidth = minimumWidth;
            _resultValueSelector = resultValueSelector;
            // Order follows the kind given here, so the parameterless constructor gets 3000, the
            // same as DefaultOrder. Setting ColumnKind later does not recompute Order.
            Order = GetDefaultOrder(ColumnKind);
            // Tooltip text starts empty rather than null, matching its [DefaultValue("")]
            // attribute and keeping the field non-null.
            _tooltipText = string.Empty;
            // Visible starts true, matching DefaultVisible and its [DefaultValue(true)] attribute.
            Visible = true;
        }

        /// <summary>
        /// Maps a column kind to its starting order weight: Point 1000, SubscribeParameters 2000,
        /// Arguments 3000. Any other kind gets 0, the lowest of these weights.
        /// </summary>
        internal static int GetDefaultOrder(PointDataColumnKind columnKind)
        {
            switch (columnKind)
            {
                case PointDataColumnKind.Point:
                    return 1000;
                case PointDataColumnKind.SubscribeParameters:
                    return 2000;
                // This value equals DefaultOrder, so a column made by the parameterless
                // constructor matches the Order [DefaultValue] attribute.
                case PointDataColumnKind.Arguments:
                    return DefaultOrderForArguments;
                default:
                    return 0;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The kind of point data column.
        /// </summary>
        [Category("Data")]
        [DefaultValue(PointDataColumnKind.Arguments)]
        [Description("The kind of point data column.")]
        [DisplayName("Column Kind")]
        public PointDataColumnKind ColumnKind { get; set; }

        /// <summary>
        /// The display index.
        /// </summary>
        [Category("Appearance")]
        [Browsable(false)]
        [DisplayName("Display Index")]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                // Negative indexes are rejected with ArgumentOutOfRangeException. The constructor
                // never sets this field, so it stays 0 until assigned.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value)); // We need this for code analysis (error CA2233).
                _displayIndex = value;
            }
        }

        /// <summary>
        /// The caption text on the column's header cell.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(DefaultHeaderText)]
        [Description("The caption text on the column's header cell.")]
        [DisplayName("Header Text")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public string HeaderText
        {
            get { return _headerText; }
            set
            {
                // Null is rejected with ArgumentNullException, as declared by the [InvalidValue]
                // attribute, so ToString never returns null.
                Always.RequiresNotNull(value, nameof(value));
                _headerText = value;
            }
        }

        /// <summary>
        /// How many elements are displayed for each array segment. A segment is the main array, and any sub-array it has.
        /// Remaining elements are depicted with ellipsis ("...").
        /// </summary>
        [Category("Format")]
        [DefaultValue(DefaultMaximumFormattedArraySegmentElements)]
        [Description("How many elements are displayed for each array segment. A segment is the main array, " +
            "and any sub-array it has. Remaining elements are depicted with ellipsis (\"...\").")]
        [DisplayName("Maximum Formatted Array Segment Elements")]
        public int MaximumFormattedArraySegmentElements
        {
            get { return _maximumFormattedArraySegmentElements; }
            set
            {
                // Zero and negative values are rejected with ArgumentOutOfRangeException, so at
                // least one element per segment is allowed.
                Always.Requires<ArgumentOutOfRangeException>(value >= 1, nameof(value)); // We need this for code analysis (error CA2233).
                _maximumFormattedArraySegmentElements = value;
            }
        }

        /// <summary>
        /// How many elements are displayed in total for an array. Elements in sub-arrays are also counted towards this limit.
        /// Remaining elements are depicted with ellipsis ("...").
        /// </summary>
        [Category("Format")]
        [DefaultValue(DefaultMaximumFormattedArrayTotalElements)]
        [Description("How many elements are displayed in total for an array. " +
            "Elements in sub-arrays are also counted towards this limit. " +
            "Remaining elements are depicted with ellipsis (\"...\").")]
        [DisplayName("Maximum Formatted Array Total Elements")]
        public int MaximumFormattedArrayTotalElements
        {
            get { return _maximumFormattedArrayTotalElements; }
            set
            {
                // Zero and negative values are rejected with ArgumentOutOfRangeException, so at
                // least one element in total is allowed.
                Always.Requires<ArgumentOutOfRangeException>(value >= 1, nameof(value)); // We need this for code analysis (error CA2233).
                _maximumFormattedArrayTotalElements = value;
            }
        }

        /// <summary>
        /// The minimum width, in pixels, of the column.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(DefaultMinimumWidth)]
        [Description("The minimum width, in pixels, of the column.")]
        [DisplayName("Minimum Width")]
        public int MinimumWidth { get; set; }

        /// <summary>
        /// The order weight of the column.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(DefaultOrder)]
        [Description("The order weight of the column.")]
        [DisplayName("Order")]
        public int Order { get; set; }

        /// <summary>
        /// Specifies how to retrieve the displayed value from the result.
        /// </summary>
        [Category("Data")]
        [DefaultValue("")]
        [Description("Specifies how to retrieve the displayed value from the result.")]
        [DisplayName("Result Value Selector")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public string ResultValueSelector
        {
            get { return _resultValueSelector; }
            set
            {
                // An empty string is accepted and is the default; only null is rejected.
                Always.RequiresNotNull(value, nameof(value));
                _resultValueSelector = value;
            }
        }

        /// <summary>
        /// The text used for ToolTips.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("")]
        [Description("The text used for ToolTips.")]
        [DisplayName("Tooltip Text")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public string TooltipText
        {
            get { return _tooltipText; }
            set
            {
                // An empty string is accepted and is the default; only null is rejected.
                Always.RequiresNotNull(value, nameof(value));
                _tooltipText = value;
            }
        }

        /// <summary>
        /// Indicates whether the column is visible.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Indicates whether the column is visible.")]
        [DisplayName("Visible")]
        public bool Visible { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a human-readable string with information about the object, typically to be displayed on a
        /// single line.
        /// </summary>
        /// <returns>
        /// A human-readable string with information about the object, typically to be displayed on a
        /// single line.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // The header text names the column wherever it is shown as text. It is never null,
            // because the constructor and the setter both reject null.
            return HeaderText;
        }

        #endregion

        #region Private Fields

        // ReSharper disable FieldCanBeMadeReadOnly.Local

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _displayIndex;
        /// <summary>
        /// These fields are hidden from the debugger; the matching properties show the same values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _headerText;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _maximumFormattedArraySegmentElements;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _maximumFormattedArrayTotalElements;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _resultValueSelector;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _tooltipText;

        // ReSharper restore FieldCanBeMadeReadOnly.Local

        #endregion

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
