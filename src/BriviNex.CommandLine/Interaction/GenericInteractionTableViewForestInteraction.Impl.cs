/*
 * Shows a forest of nodes as a console table. Each node gets one row group: an optional key column
 * holding its index path in brackets, a node column drawn with tree indentation, and value columns
 * read from the node type's members. ViewForest cuts the forest to Parameters.MaximumDepth levels.
 * InternalViewForest then creates one TableInteractionContext, builds the Document through
 * CreateDocument and CreateTableGrid, and renders it. Columns, header cells and data cells come
 * from parallel methods that each add a key item only when ShowKeyColumn is set, which keeps them
 * aligned. The constructor registers format specifiers, ProcessFormatElement reads them into
 * parameters, and FormatFormat writes back only non-default values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

using Alba.CsConsoleFormat;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

using static BriviNex.BaseLib.Collections.Generic.Utilities.EnumerableUtilities;

namespace BriviNex.CommandLine.Interaction
{
    /// <summary>
    /// Table-based IViewForestInteraction whose display options come from
    /// TableViewForestInteractionParameters, set either directly or through format specifiers.
    /// </summary>
    public class GenericInteractionTableViewForestInteraction :
        GenericInteractionTableInteractionBase<TableViewForestInteractionParameters>,
        IViewForestInteraction,
        IInteraction,
        ICloneable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericInteractionTableViewForestInteraction"/> class.
        /// </summary>
        /// <param name="genericInteraction">The generic interaction.</param>
        public GenericInteractionTableViewForestInteraction([NotNull] IGenericInteraction genericInteraction)
            : this(Always.PassThroughNonNull(genericInteraction, nameof(genericInteraction)),
                new TableViewForestInteractionParameters())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericInteractionTableViewForestInteraction"/> class.
        /// </summary>
        /// <param name="genericInteraction">The generic interaction.</param>
        /// <param name="parameters">The GenericInteractionTableViewForestInteraction parameters.</param>
        public GenericInteractionTableViewForestInteraction([NotNull] IGenericInteraction genericInteraction,
            [NotNull] TableViewForestInteractionParameters parameters)
            : base(Always.PassThroughNonNull(genericInteraction, nameof(genericInteraction)),
                Always.PassThroughNonNull(parameters, nameof(parameters)))
        {
            // These four specifier strings are the cases matched in ProcessFormatElement.
            // FormatFormat writes the matching letters D, I, K and T followed by a number.
            FormatParser.AddSpecifier("!D#");
            FormatParser.AddSpecifier("!I#");
            FormatParser.AddSpecifier("!K1");
            FormatParser.AddSpecifier("!T#");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericInteractionTableViewForestInteraction"/> class.
        /// </summary>
        /// <param name="genericInteractionTableViewForestInteraction">The GenericInteractionTableViewForestInteraction.</param>
        public GenericInteractionTableViewForestInteraction(
            [NotNull] GenericInteractionTableViewForestInteraction genericInteractionTableViewForestInteraction)
            : this(Always.PassThroughNonNull(genericInteractionTableViewForestInteraction, nameof(genericInteractionTableViewForestInteraction)).GenericInteraction,
                new TableViewForestInteractionParameters(Always.PassThroughNonNull(genericInteractionTableViewForestInteraction, nameof(genericInteractionTableViewForestInteraction)).Parameters))
        {
        }

        #endregion

        #region Interface ICloneable implementation

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        public virtual object Clone()
        {
            // The copy goes through the copy constructor, so the new instance gets its own
            // parameters object but shares the same GenericInteraction reference.
            return DeepClone();
        }

        #endregion

        #region Interface IViewForestInteraction implementation

        /// <summary>
        /// Views the given forest as a table.
        /// </summary>
        /// <param name="serviceProvider">The service provider object. Must not be <c>null</c>.</param>
        /// <param name="nodeType">The type of the nodes. Must not be <c>null</c>.</param>
        /// <param name="forestTraversable">The forest to be viewed. Must not be <c>null</c>.</param>
        /// <param name="title">The title. Must not be <c>null</c>.</param>
        public void ViewForest([NotNull] IServiceProvider serviceProvider, [NotNull] Type nodeType,
            [NotNull] IForestTraversable forestTraversable, [NotNull] string title)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(nodeType, nameof(nodeType));
            Always.RequiresNotNull(forestTraversable, nameof(forestTraversable));
            Always.RequiresNotNull(title, nameof(title));

            // The caption text is taken from the forest as passed in, before it is cast and
            // limited by depth.
            string captionText = forestTraversable.DisplayText();
            // Nodes deeper than MaximumDepth levels are dropped before any table building, so the
            // later steps only ever see the limited forest.
            IForestTraversable<object> treeLevelsLimited = forestTraversable.Cast<object>().TakeLevels(Parameters.MaximumDepth);
            InternalViewForest(serviceProvider, nodeType, treeLevelsLimited, title, captionText);
        }

        #endregion

        #region Methods overriding DocumentGenerator members

        /// <summary>
        /// Gets the cell padding.
        /// </summary>
        protected override Thickness CellPadding => new Thickness(1, 0);

        /// <summary>
        /// Gets the data horizontal line widths.
        /// </summary>
        protected override LineWidth[][] DataHorizontalLineWidthArray { get; } =
            new LineWidth[][] { new LineWidth[3], new LineWidth[3] };

        /// <summary>
        /// Gets the data vertical line width.
        /// </summary>
        protected override LineWidth DataVerticalLineWidth => 0;

        /// <summary>
        /// Gets the grid line thickness.
        /// </summary>
        protected override LineThickness GridLineThickness => LineThickness.None;

        /// <summary>
        /// Gets the header horizontal line widths.
        /// </summary>
        protected override LineWidth[] HeaderHorizontalLineWidthArray { get; } = new LineWidth[4];

        /// <summary>
        /// Gets the header vertical line width.
        /// </summary>
        protected override LineWidth HeaderVerticalLineWidth => 0;

        #endregion

        #region Methods overriding ParameterizedParameterContainerInteractionBase<TNonStandardParameters>

        /// <summary>
        /// Gets text representing supplied format, taking into account supplied parameters.
        /// </summary>
        protected override string FormatFormat(TableViewForestInteractionParameters parameters)
        {
            // A freshly built instance supplies the default values, and only parameters that
            // differ from it are written.
            var defaultParameters = new TableViewForestInteractionParameters();

            string format = base.FormatFormat(parameters);
            // For example, MaximumDepth 3 with every other value at its default gives the base
            // format followed by "D3".
            if (parameters.MaximumDepth != defaultParameters.MaximumDepth)
                format += FormattableString.Invariant($"D{parameters.MaximumDepth}");
            if (parameters.IndentWidth != defaultParameters.IndentWidth)
                format += FormattableString.Invariant($"I{parameters.IndentWidth}");
            if (parameters.ShowKeyColumn != defaultParameters.ShowKeyColumn)
                format += FormattableString.Invariant($"K{parameters.ShowKeyColumn.To0Or1Integer()}");
            if (parameters.MaximumNodeColumnWidth != defaultParameters.MaximumNodeColumnWidth)
                format += FormattableString.Invariant($"T{parameters.MaximumNodeColumnWidth}");
            return format;
        }

        #endregion

        #region Methods overriding TableDataInteractionBase<TNonStandardParameters>

        /// <summary>
        /// Gets qualifications for title.
        /// </summary>
        protected override string GetTitleQualifications()
        {
            // int.MaxValue adds no qualification; a depth of 2 yields "maximum depth 2".
            if (Parameters.MaximumDepth != int.MaxValue)
                return $"maximum depth {Parameters.MaximumDepth}";
            else
                return "";
        }

        /// <summary>
        /// Process a <see cref="FormatElement"/>.
        /// </summary>
        /// <param name="formatElement">Format element. Must not be <c>null</c>.</param>
        /// <param name="parameters">Parameters. Must not be <c>null</c>.</param>
        protected override void ProcessFormatElement(FormatElement formatElement,
            TableViewForestInteractionParameters parameters)
        {
            Always.RequiresNotNull(parameters, nameof(parameters));
            Always.RequiresNotNull(formatElement, nameof(formatElement));

            // Each case below reads cardinal.Value, so one of these specifiers arriving without a
            // cardinal throws InvalidOperationException.
            int? cardinal = formatElement.Cardinal;

            switch (formatElement.CustomSpecifier)
            {
                case "!D#":
                    parameters.MaximumDepth = cardinal.Value;
                    break;
                case "!I#":
                    parameters.IndentWidth = cardinal.Value;
                    break;
                case "!K1":
                    // Any nonzero cardinal turns the key column on; only 0 turns it off.
                    parameters.ShowKeyColumn = cardinal.Value != 0;
                    break;
                case "!T#":
                    parameters.MaximumNodeColumnWidth = cardinal.Value;
                    break;
                default:
                    // Specifiers not registered by this class are handled by the base class.
                    base.ProcessFormatElement(formatElement, parameters);
                    break;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Column order is the optional key column, then the node column, then the value columns.
        /// CreateHeaderCells and CreateDataCells build their cells in the same order and must stay
        /// matched with it.
        /// </summary>
        private IEnumerable<Column> CreateColumns(MemberInfo nodeColumnMemberInfo, IEnumerable<IEnumerable<MemberInfo>> memberInfoGroups)
        {
            return (Parameters.ShowKeyColumn ? One(CreateKeyColumn(typeof(string))) : Enumerable.Empty<Column>())
                .AppendOne(CreateNodeColumn(nodeColumnMemberInfo))
                .Concat(CreateValueColumns(memberInfoGroups));
        }

        private IEnumerable<Cell> CreateDataCells(TableInteractionContext tableInteractionContext, int[] key,
            (object Node, bool[] IsLastIndicators) tuple,
            MemberInfo nodeColumnMemberInfo, (MemberInfo, int)[,] memberInfoAndRowSpanArray)
        {
            // The first dimension of the member array is the number of sub-rows per node. The key
            // and node cells each span all of them.
            int subRowCount = memberInfoAndRowSpanArray.GetLength(0);
            return (Parameters.ShowKeyColumn ? One(CreateKeyDataCell(tableInteractionContext,
                        key, subRowCount, true, true, subRowCount)) :
                    Enumerable.Empty<Cell>())
                .AppendOne(CreateNodeDataCell(tableInteractionContext, tuple.IsLastIndicators,
                    tuple.Node, nodeColumnMemberInfo, subRowCount))
                .Concat(CreateValueDataCells(tableInteractionContext, null, tuple.Node, memberInfoAndRowSpanArray));
        }

        /// <summary>
        /// Builds the grid first and passes its index column count to the base CreateDocument
        /// overload, which adds the title and caption.
        /// </summary>
        [NotNull]
        private Document CreateDocument(TableInteractionContext tableInteractionContext, [NotNull] Type nodeType,
            [NotNull] IForestTraversable forestTraversable, [NotNull] string title, [NotNull] string captionText)
        {
            Always.RequiresNotNull(nodeType, nameof(nodeType));
            Always.RequiresNotNull(forestTraversable, nameof(forestTraversable));

            (Grid grid, int indexColumnCount) = CreateTableGrid(tableInteractionContext, nodeType, forestTraversable);
            return CreateDocument(tableInteractionContext, title, captionText, grid, indexColumnCount);
        }

        private IEnumerable<Cell> CreateHeaderCells(TableInteractionContext tableInteractionContext,
            MemberInfo nodeColumnMemberInfo, (MemberInfo, int)[,] memberInfoAndRowSpanArray)
        {
            // Every header cell here spans all header sub-rows given by the first dimension of the
            // member array.
            return
                (Parameters.ShowKeyColumn ?
                    One(CreateKeyTitleCell(tableInteractionContext, memberInfoAndRowSpanArray.GetLength(0), true, true)) :
                    Enumerable.Empty<Cell>())
                .AppendOne(CreateNodeTitleCell(tableInteractionContext, nodeColumnMemberInfo,
                    memberInfoAndRowSpanArray.GetLength(0), true, true))
                .Concat(CreateValueTitleCells(tableInteractionContext, memberInfoAndRowSpanArray, true, true, false));
        }

        private Cell CreateKeyDataCell(TableInteractionContext tableInteractionContext, int[] indexes, int rowSpan,
            bool isFirstSubRow, bool isLastSubRow, int subRowCount)
        {
            // An index path of {0, 2, 1} gives the key text "[0,2,1]"; an empty path gives "[]".
            string keyText = "[" + string.Join(",", indexes) + "]";
            Cell cell = CreateDataCell(tableInteractionContext, isFirstSubRow, isLastSubRow, subRowCount,
                KeyDataStyle, keyText);
            cell.RowSpan = rowSpan;
            return cell;
        }

        private Cell CreateKeyTitleCell(TableInteractionContext tableInteractionContext, int rowSpan, bool isFirst, bool isLast)
        {
            Cell cell = CreateHeaderCell(tableInteractionContext, "Key", TitleStyle, isFirst, isLast, false);
            cell.RowSpan = rowSpan;
            return cell;
        }

        [NotNull]
        protected Column CreateNodeColumn([NotNull] MemberInfo nodeColumnMemberInfo)
        {
            // The node column's width comes only from MaximumNodeColumnWidth; the member argument
            // does not change it.
            return CreateColumn(Parameters.MaximumNodeColumnWidth);
        }

        private Cell CreateNodeDataCell(TableInteractionContext tableInteractionContext, bool[] isLastIndicators,
            object value, MemberInfo memberInfo, int subRowCount)
        {
            int indentationWidth = Parameters.IndentWidth;
            int leadWidth = Parameters.LeadWidth;
            // The tree prefix comes from the node's isLastIndicators together with IndentWidth and
            // LeadWidth. It is drawn in the colors that GridStyle maps to in the context.
            string indentation = StringUtilities.MakeTreeIndentation(isLastIndicators, indentationWidth, leadWidth);
            (ConsoleColor foreground, ConsoleColor background) = tableInteractionContext.GetConsoleColors(GridStyle);
            var cell = CreateDataCell(tableInteractionContext, true, true, subRowCount,
                KeyDataStyle,
                new Span(indentation) { Background = background, Color = foreground });
            // The node cell spans all sub-rows of its row group, like the key cell.
            cell.RowSpan = subRowCount;

            // The node's displayed value follows the indentation span inside the same cell.
            cell.Children.Add(CreateValueElements(tableInteractionContext, value, memberInfo).ToArray());
            return cell;
        }

        private Cell CreateNodeTitleCell(TableInteractionContext tableInteractionContext,
            MemberInfo nodeColumnMemberInfo, int rowSpan, bool isFirst, bool isLast)
        {
            // Without a node property the header reads "Node"; otherwise it uses that property's
            // label text.
            string text = (nodeColumnMemberInfo == null) ? "Node" : GetLabelText(nodeColumnMemberInfo);
            Cell cell = CreateHeaderCell(tableInteractionContext, text, TitleStyle, isFirst, isLast, false);
            cell.RowSpan = rowSpan;
            return cell;
        }

        private (Grid grid, int indexColumnCount) CreateTableGrid(
            TableInteractionContext tableInteractionContext, [NotNull] Type nodeType,
            [NotNull] IForestTraversable forestTraversable)
        {
            Always.RequiresNotNull(nodeType, nameof(nodeType));
            Always.RequiresNotNull(forestTraversable, nameof(forestTraversable));

            // The member found as the node column is removed from the value members, so it is not
            // shown a second time as a value column.
            var valueColumnMemberInfoList = GetValueColumnMemberInfos(nodeType).ToList();
            MemberInfo nodeColumnMemberInfo = FindNodeColumnPropertyInfo(nodeType);
            if (nodeColumnMemberInfo != null)
                valueColumnMemberInfoList.Remove(nodeColumnMemberInfo);
            // The grouped members feed both CreateColumns and the sub-row layout array, so columns
            // and cells are derived from the same grouping.
            var memberInfoGroups = GetMemberInfoGroupList(valueColumnMemberInfoList).ToList();

            var valueColumnMemberInfoAndRowSpanArray = MakeValueColumnMemberInfoAndRowSpanArray(memberInfoGroups);
            // Each node is paired with its isLast indicators and then keyed by its index path. The
            // flattened sequence drives one row group per node.
            IEnumerable<KeyValuePair<int[], (object Node, bool[] IsLastIndicators)>> infoInTuples
                = forestTraversable.Cast<object>().
                    AddIsLastIndicators().AddIndexes().ToEnumerable();

            return CreateTableGrid(tableInteractionContext,
                CreateColumns(nodeColumnMemberInfo, memberInfoGroups),
                CreateHeaderCells(tableInteractionContext, nodeColumnMemberInfo, valueColumnMemberInfoAndRowSpanArray),
                infoInTuples,
                pair => CreateDataCells(tableInteractionContext, pair.Key, pair.Value, nodeColumnMemberInfo,
                    valueColumnMemberInfoAndRowSpanArray),
                exception => CreateErrorCells(tableInteractionContext, exception,
                    1 + valueColumnMemberInfoAndRowSpanArray.GetLength(1)));
        }

        private IEnumerable<object> CreateValueElements(TableInteractionContext tableInteractionContext,
            object value, MemberInfo memberInfo)
        {
            // With no member, the node object itself is the displayed value.
            object targetValue = value;
            Exception exception = null;
            DisplayFormatAttribute displayFormatAttribute = null;
            // The DisplayFormatAttribute is read whenever a member exists, even for a null node.
            // The member value is read only for non-null nodes; a null node keeps targetValue as
            // null.
            if (memberInfo != null)
            {
                displayFormatAttribute = memberInfo.GetCustomAttribute<DisplayFormatAttribute>();
                if (value != null)
                    exception = memberInfo.TryGetValue(value, out targetValue);
            }

            // A failed member read shows failure elements in place of a value rather than stopping
            // the table.
            if (exception != null)
                return CreateFailureElements(tableInteractionContext);
            else
                return One(GetValueObject(targetValue, displayFormatAttribute)?.ToString() ?? "");
        }

        [NotNull]
        private GenericInteractionTableViewForestInteraction DeepClone()
        {
            return new GenericInteractionTableViewForestInteraction(this);
        }

        [CanBeNull]
        private PropertyInfo FindNodeColumnPropertyInfo([NotNull] Type nodeType)
        {
            // A null result at any step means there is no node property: the attribute is missing,
            // its name is null or empty, or the property lookup fails. The node column then shows
            // the node object itself.
            DefaultPropertyAttribute defaultPropertyAttribute = nodeType.GetCustomAttribute<DefaultPropertyAttribute>();
            if (defaultPropertyAttribute == null)
                return null;

            string defaultPropertyName = defaultPropertyAttribute.Name;
            if (string.IsNullOrEmpty(defaultPropertyName))
                return null;

            var exception = nodeType.TryGetRequiredProperty(defaultPropertyName, out PropertyInfo defaultPropertyInfo);
            if (exception != null)
                return null;

            return defaultPropertyInfo;
        }

        private void InternalViewForest(IServiceProvider serviceProvider, [NotNull] Type nodeType,
            [NotNull] IForestTraversable forestTraversable, [NotNull] string title, [NotNull] string captionText)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(nodeType, nameof(nodeType));
            Always.RequiresNotNull(forestTraversable, nameof(forestTraversable));
            Always.RequiresNotNull(title, nameof(title));

            // A new context is made for each view and shared by document building and rendering,
            // so colors resolved while building match those used to render.
            var tableInteractionContext = new TableInteractionContext();
            Document document = CreateDocument(tableInteractionContext, nodeType, forestTraversable, title, captionText);

            RenderDocument(tableInteractionContext, serviceProvider, document);
        }
        #endregion
    }
}
