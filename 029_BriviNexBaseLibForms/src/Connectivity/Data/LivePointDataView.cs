/*
 * A Windows Forms user control that shows point definitions as rows of a virtual-mode DataGridView
 * and routes the Read, Write, Release, Online, edit and file commands to them through methods
 * marked as command handlers. Row definitions are paired with DataRowEntry objects, looked up
 * either by definition in _dataRowEntryDictionary or by grid row index in
 * _virtualDataRowEntryArray; each entry tracks which arguments are active and whether they
 * override the read or subscribe ones. The column layout comes from
 * DataColumnDefinitionCollection, seeded from the default set by InitializeDataColumns and turned
 * into grid columns by MakeDataColumn. Point services are taken from the IConnectivity and may
 * only be swapped while offline. Online is chosen from OnlineDesign or OnlineRuntime in EndInit
 * and forced off when the handle is destroyed or the control is disposed. The file commands keep a
 * current path and a dirty flag, so New, Open and exit can offer to save first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Drawing;
using BriviNex.BaseLib.Drawing.Design.Utilities;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.CommandRouting;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Serialization;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
/// <summary>
/// Provides a view of an array of data (points).
/// </summary>
/// <remarks>
/// Although nicknamed "live", the actual state of the control should always be whatever makes sense.
/// What, for example, does it make to re-read the data from the point when
/// one has changed the point arguments to the data grid?<br/>
/// <b>Cells:</b> Arguments properties are read-write. These properties are binded to control input properties.
/// Point data and Parameters properties are read-only, and are binded to control output properties.<br/>
/// </remarks>
[Designable]
[ComVisible(false)]
[ToolboxItem(false)]
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public partial class LivePointDataView : UserControl, ISupportInitialize
{
    /// <summary>
    /// The default value of the <see cref="OnlineDesign"/> property.
    /// </summary>
    public const bool DefaultOnlineDesign = false;

    /// <summary>
    /// The default value of the <see cref="OnlineRuntime"/> property.
    /// </summary>
    public const bool DefaultOnlineRuntime = true;

    /// <summary>
    /// The default value of the <see cref="ParseEnteredValues"/> property.
    /// </summary>
    public const bool DefaultParseEnteredValues = true;

    private const string RtdProgId = "BriviNex.Office.Excel.ConnectivityRtdServer";
    private const string RtdServerName = null;

    /// <summary>
    /// Static invariant for code contracts: the shared path-segment cache is created in its static
    /// initializer and must never be null, because every instance uses the same dictionary.
    /// </summary>
    [System.Diagnostics.Contracts.ContractInvariantMethod] [UsedImplicitly]
    private static void ClassInvariant()
    {
        Contract.Invariant(TargetPathSegmentArrayCache != null);
    }

    /// <summary>
    /// The connectivity whose services OnConnectivityChange queries; null means no point services
    /// are available, so the commands that need them stay disabled.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IConnectivity _connectivity;

    /// <summary>
    /// Taken from the connectivity in OnConnectivityChange alongside the point services; null when
    /// the connectivity is null or does not offer the service.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ICreateParametersService _createParametersService;

    /// <summary>
    /// Keyed by row definition; created empty in the constructor and never replaced, so the
    /// reference is stable for the life of the control.
    /// </summary>
    [NotNull]
    private readonly Dictionary<PointDataRowDefinition, object> _handleDictionary;

    /// <summary>
    /// Reader used by ReadRows, which requires it to be non-null together with ReadPointService.
    /// </summary>
    [CanBeNull]
    private IPointReader _pointReader;

    /// <summary>
    /// Subscriber object kept alongside SubscribePointService; null while nothing has been set up
    /// for subscriptions.
    /// </summary>
    [CanBeNull]
    private IPointSubscriber _pointSubscriber;

    /// <summary>
    /// Writer used by WriteRows, which requires it to be non-null together with WritePointService.
    /// </summary>
    [CanBeNull]
    private IPointWriter _pointWriter;

    /// <summary>
    /// Backing field of ReadPointService; EnableRead, EnableRelease and EnableReleaseAll test it
    /// for null before anything else.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IReadPointService _readPointService;

    /// <summary>
    /// Backing field of SubscribePointService; when non-null, DataRowEntry.IsOverriden compares
    /// against the subscribe arguments instead of the read arguments.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ISubscribePointService _subscribePointService;

    /// <summary>
    /// Backing field of Online; the setter only acts when the new value differs, so this holds the
    /// last applied state.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _online;

    /// <summary>
    /// Design-time preference, applied to Online only while DesignMode is true, either at once by
    /// its setter or by EndInit.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _onlineDesign;

    /// <summary>
    /// Runtime preference, applied to Online only while DesignMode is false, either at once by its
    /// setter or by EndInit.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _onlineRuntime;

    /// <summary>
    /// Backing field of WritePointService; EnableWrite requires it non-null and EnableRelease
    /// accepts it in place of the read service.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IWritePointService _writePointService;

    /// <summary>
    /// Taken from the connectivity in OnConnectivityChange; null when there is no connectivity or
    /// it lacks the service.
    /// </summary>
    [CanBeNull]
    private ITypeAliasing _typeAliasing;

    /// <summary>
    /// Taken from the connectivity in OnConnectivityChange; null when there is no connectivity or
    /// it lacks the service.
    /// </summary>
    [CanBeNull]
    private IXmlSerializationHints _xmlSerializationHints;

    /// <summary>
    /// Mouse and selection state shared between the grid mouse handlers and the selection save and
    /// restore methods; SelectionRecord holds lists of cells, columns and rows.
    /// </summary>
    private Rectangle _dragBoxFromMouseDown;
    private bool _mouseDownSelection;
    [CanBeNull]
    private SelectionRecord _newSelection;
    [CanBeNull]
    private SelectionRecord _oldSelection;
    private bool _restoringSelection;

    /// <summary>
    /// Takes a member of the point, parameters or arguments type; its contract promises a non-null
    /// string to callers.
    /// </summary>
    [NotNull]
    private static string GetHeaderText([NotNull] MemberInfo memberInfo)
    {
        if (memberInfo == null)
            throw new ArgumentNullException("memberInfo");
        Contract.Ensures(Contract.Result<string>() != null);
        return null;
    }

    [NotNull]
    private static string GetTooltipText([NotNull] MemberInfo memberInfo)
    {
        if (memberInfo == null)
            throw new ArgumentNullException("memberInfo");
        Contract.Ensures(Contract.Result<string>() != null);
        return null;
    }

    /// <summary>
    /// Argument checks for a target implementing ISynchronizeInvoke and the action to run on it;
    /// both are mandatory.
    /// </summary>
    private static void SynchronizeAction([NotNull] ISynchronizeInvoke synchronizeInvoke, [NotNull] Action action)
    {
        if (synchronizeInvoke == null)
            throw new ArgumentNullException("synchronizeInvoke");
        if (action == null)
            throw new ArgumentNullException("action");
    }

    /// <summary>
    /// The data columns displayed by this view.
    /// </summary>
    [Description("The data columns displayed by this view.")]
    [NotNull]
    [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
    public PointDataColumnDefinitionCollection DataColumnDefinitionCollection
    {
        // The collection is created once in the constructor and never replaced, so callers may
        // keep the reference; its CollectionChanged event is handled by
        // DataColumnDefinitionCollectionOnCollectionChanged.
        get
        {
            Contract.Ensures(Contract.Result<PointDataColumnDefinitionCollection>() != null);
            return _dataColumnDefinitionCollection;
        }
    }

    /// <summary>
    /// Readonly backing store of DataColumnDefinitionCollection; InitializeDataColumns clears and
    /// refills it in place rather than assigning a new one.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly PointDataColumnDefinitionCollection _dataColumnDefinitionCollection;

    /// <summary>
    /// Gets the number of data rows displayed.
    /// </summary>
    [Description("Gets the number of data rows displayed.")]
    [DefaultValue(0)]
    public int DataRowCount
    {
        // Reads the grid's RowCount directly, so the value follows whatever row count the virtual
        // grid currently has; RemoveAllColumns snapshots it before clearing columns.
        get { return dataGridView.RowCount; }
        private set
        {
            Contract.Requires(value >= 0);
        }
    }

    /// <summary>
    /// Set of types whose columns have already been managed; InitializeDataColumns empties it
    /// together with the column definitions so both start over in step.
    /// </summary>
    [NotNull]
    private readonly HashSet<Type> _dataColumnsAlreadyManagedTypes;

    /// <summary>
    /// Set by InitializeDataColumns to the first default Arguments column with an empty
    /// ResultValueSelector, or null when the defaults contain none.
    /// </summary>
    [CanBeNull]
    private PointDataColumnDefinition _initialArgumentsDataColumnDefinition;

    /// <summary>
    /// Set by InitializeDataColumns to the first default SubscribeParameters column with an empty
    /// ResultValueSelector, or null when there is none.
    /// </summary>
    [CanBeNull]
    private PointDataColumnDefinition _initialParametersDataColumnDefinition;

    /// <summary>
    /// Set by InitializeDataColumns to the first default Point column with an empty
    /// ResultValueSelector, or null when there is none.
    /// </summary>
    [CanBeNull]
    private PointDataColumnDefinition _initialPointDataColumnDefinition;

    /// <summary>
    /// True when the row definitions differ from what was last saved; SaveIfNeeded prompts only
    /// when it is set, and ExecuteFileNew and ExecuteQueryExit reset it.
    /// </summary>
    private bool _documentDirty;

    /// <summary>
    /// Path of the current document; an empty string means none yet, which makes UserSave fall back
    /// to the Save As dialog.
    /// </summary>
    [NotNull]
    private string _filePath;

    /// <summary>
    /// The arguments defining the points displayed.
    /// </summary>
    [Description("The arguments defining the points displayed.")]
    [NotNull]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
    public PointDataRowDefinitionCollection DataRowDefinitionCollection
    {
        // Returns the readonly collection built in the constructor; its CollectionChanged event is
        // handled by DataRowDefinitionCollectionOnCollectionChanged, and ExecuteEditDelete changes
        // the same instance.
        get
        {
            Contract.Ensures(Contract.Result<PointDataRowDefinitionCollection>() != null);
            return _dataRowDefinitionCollection;
        }
    }

    /// <summary>
    /// Readonly backing store of DataRowDefinitionCollection; clearing or removing from it is how
    /// rows are deleted.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly PointDataRowDefinitionCollection _dataRowDefinitionCollection;

    /// <summary>
    /// Scrolls the grid view so that it shows the data row corresponding
    /// to the passed point data row definition.
    /// </summary>
    public void ScrollToDataRow([NotNull] PointDataRowDefinition pointDataRowDefinition)
    {
        // The definition is mandatory; a null argument throws before any grid access.
        if (pointDataRowDefinition == null)
            throw new ArgumentNullException("pointDataRowDefinition");
    }

    /// <summary>
    /// Handlers wired to the virtual grid in InitializeComponent; with VirtualMode on, the grid
    /// asks for values, formatting and tooltips per cell through these events instead of storing
    /// data itself.
    /// </summary>
    private void dataGridView_CellFormatting([NotNull] object sender, [NotNull] DataGridViewCellFormattingEventArgs e)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (e == null)
            throw new ArgumentNullException("e");
    }

    private void dataGridView_CellToolTipTextNeeded([NotNull] object sender, [NotNull] DataGridViewCellToolTipTextNeededEventArgs e)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (e == null)
            throw new ArgumentNullException("e");
    }

    private void dataGridView_CellValueNeeded([NotNull] object sender, [NotNull] DataGridViewCellValueEventArgs e)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (e == null)
            throw new ArgumentNullException("e");
    }

    /// <summary>
    /// Maps a grid column index, within a given row, to its column definition; ResetCellError and
    /// SetCellError use the result as half of the error-dictionary key.
    /// </summary>
    [CanBeNull]
    private PointDataColumnDefinition GetDataColumnDefinition([NotNull] DataRowEntry dataRowEntry, int columnIndex)
    {
        if (dataRowEntry == null)
            throw new ArgumentNullException("dataRowEntry");
        return null;
    }

    [CanBeNull]
    private object GetItemValue([NotNull] DataRowEntry dataRowEntry, [NotNull] PointDataColumnDefinition dataColumnDefinition)
    {
        if (dataRowEntry == null)
            throw new ArgumentNullException("dataRowEntry");
        if (dataColumnDefinition == null)
            throw new ArgumentNullException("dataColumnDefinition");
        return null;
    }

    /// <summary>
    /// Checks used to tell editable argument cells from read-only data cells, matching the remarks
    /// on the class about input and output bindings.
    /// </summary>
    private bool IsInputCell([NotNull] DataRowEntry dataRowEntry, int columnIndex)
    {
        if (dataRowEntry == null)
            throw new ArgumentNullException("dataRowEntry");
        return false;
    }

    private bool IsOutputCell([NotNull] DataRowEntry dataRowEntry, int columnIndex)
    {
        if (dataRowEntry == null)
            throw new ArgumentNullException("dataRowEntry");
        return false;
    }

    /// <summary>
    /// Takes a target object and an element path string; the path-segment cache below is keyed by
    /// object type and split path, so repeated lookups on the same type can share work.
    /// </summary>
    [CanBeNull]
    private object RetrieveValue([NotNull] object targetObject, [NotNull] string elementPath)
    {
        if (targetObject == null)
            throw new ArgumentNullException("targetObject");
        if (elementPath == null)
            throw new ArgumentNullException("elementPath");
        return null;
    }

    [CanBeNull]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private object RetrieveValueForException([NotNull] Exception exception)
    {
        if (exception == null)
            throw new ArgumentNullException("exception");
        return null;
    }

    /// <summary>
    /// Maps each row definition to its DataRowEntry; GetRowsOverridenForWrite scans its values
    /// rather than the grid, so Write covers rows regardless of selection.
    /// </summary>
    [NotNull]
    private readonly Dictionary<PointDataRowDefinition, DataRowEntry> _dataRowEntryDictionary;
    /// <summary>
    /// Holds the text the user typed into a cell that failed validation, keyed by the (entry,
    /// column definition) pair; Tuple equality compares both components, so a new tuple with the
    /// same pair finds the entry.
    /// </summary>
    [NotNull]
    private readonly Dictionary<Tuple<DataRowEntry, PointDataColumnDefinition>, object> _cellInvalidFormattedValueDictionary;
    /// <summary>
    /// Parallel to the grid rows: index i holds the entry for grid row i, which is how
    /// GetDataRowEntry, GetDataRowEntries and GetRowsInSelectionOrCurrent translate row indexes;
    /// starts as an empty array.
    /// </summary>
    [NotNull]
    private DataRowEntry[] _virtualDataRowEntryArray;
    /// <summary>
    /// Row count captured by RemoveAllColumns just before the columns are cleared, since a
    /// DataGridView with no columns also holds no rows.
    /// </summary>
    private int _dataRowCountBeforeColumnsCleared;

    /// <summary>
    /// Per-row state behind a grid row: the definition, the read, write and subscribe argument
    /// objects it was built with, and the currently active Arguments, which may be replaced and
    /// later released.
    /// </summary>
    internal class DataRowEntry
    {
        [CanBeNull]
        private object _argumentsToBeReleased;
        private bool _successToBeReleased;

        /// <summary>
        /// The definition must not be null; any or all of the three argument objects may be null.
        /// </summary>
        public DataRowEntry([NotNull] PointDataRowDefinition definition,
            [CanBeNull] object readArguments, [CanBeNull] object writeArguments, [CanBeNull] object subscribeArguments)
        {
            if (definition == null)
                throw new ArgumentNullException("definition");
            Definition = definition;

            ReadArguments = readArguments;
            WriteArguments = writeArguments;
            SubscribeArguments = subscribeArguments;
            // Picks the first non-null in the order read, write, subscribe; for example, with read
            // null, write W and subscribe S, Arguments starts as W.
            Arguments = readArguments ?? writeArguments ?? subscribeArguments;
        }

        /// <summary>
        /// Contract invariants: the definition is always set and RowIndex is never below -1.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
            Contract.Invariant(Definition != null);
            Contract.Invariant(RowIndex >= -1);
        }

        /// <summary>
        /// Arguments defining the point (both for Read or Write operation).
        /// </summary>
        [CanBeNull]
        public object Arguments { get; private set; }

        /// <summary>
        /// The point data row definition object.
        /// </summary>
        [NotNull]
        public PointDataRowDefinition Definition { get; private set; }

        /// <summary>
        /// Determines whether the arguments were overriden. In such case, we must not change the <see cref="Arguments"/> property
        /// on a Read operation.
        /// </summary>
        public bool IsOverriden
        {
            // A row counts as overridden when its active arguments are not the very object it
            // started from; reference identity is compared, not value equality.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // When subscribe arguments exist they are the baseline. Example: read R and
                // subscribe S given, so Arguments starts as R; R is not S, so the row reports
                // overridden from construction.
                if (SubscribeArguments != null)
                    return (Arguments != null) && (!ReferenceEquals(Arguments, SubscribeArguments));

                // Without subscribe arguments the baseline is the read arguments, and a row with
                // no read arguments is never overridden; with only write W given, Arguments is W
                // but the result is false.
                return (ReadArguments != null) && (Arguments != null) && (!ReferenceEquals(Arguments, ReadArguments));
            }
        }

        /// <summary>
        /// Arguments defining the point for a Read operation.
        /// </summary>
        [CanBeNull]
        public object ReadArguments { get; private set; }

        /// <summary>
        /// The index of the row in the data grid view.
        /// </summary>
        public int RowIndex { get; set; }

        /// <summary>
        /// Arguments defining the point for a Subscribe operation.
        /// </summary>
        [CanBeNull]
        public object SubscribeArguments { get; private set; }

        /// <summary>
        /// Read-only to callers; the private setter means only DataRowEntry itself can change it.
        /// </summary>
        public bool Success { get; private set; }

        /// <summary>
        /// Arguments defining the point for a Write operation.
        /// </summary>
        [CanBeNull]
        public object WriteArguments { get; private set; }

        /// <summary>
        /// Produces text such as "DataRowEntry: 3" for debugging, showing only the type name and
        /// grid row index.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0}: {1}", GetType().Name, RowIndex);
        }

        /// <summary>
        /// Drops the overriding arguments; callers must check IsOverriden first, because calling
        /// this on a row that is not overridden throws InvalidOperationException.
        /// </summary>
        internal void Release()
        {
            if (!IsOverriden)
                throw new InvalidOperationException();
            Contract.Ensures(!IsOverriden);
            // Nulling Arguments makes IsOverriden false under both rules, since each requires
            // non-null Arguments.
            Arguments = null;
        }

        /// <summary>
        /// Restores the read arguments as the active ones after a read; without subscribe arguments
        /// this also clears any override, because Arguments and ReadArguments become the same
        /// reference.
        /// </summary>
        internal void SignalReadUpdate([NotNull] IReadPointService readPointService)
        {
            if (readPointService == null)
                throw new ArgumentNullException("readPointService");
            // A row built without read arguments must not be signalled for a read update.
            Contract.Requires(ReadArguments != null);
            Arguments = ReadArguments;
        }

        /// <summary>
        /// Counterparts of SignalReadUpdate for subscribe and write updates; each requires the
        /// matching arguments to exist on the row.
        /// </summary>
        internal void SignalSubscribeUpdate([NotNull] ISubscribePointService subscribePointService)
        {
            if (subscribePointService == null)
                throw new ArgumentNullException("subscribePointService");
            Contract.Requires(SubscribeArguments != null);
        }

        internal void SignalWriteUpdate([NotNull] IWritePointService writePointService)
        {
            if (writePointService == null)
                throw new ArgumentNullException("writePointService");
            Contract.Requires(WriteArguments != null);
        }
    }

    /// <summary>
    /// Dictionary key for the path-segment cache: a type and an array of path elements, compared by
    /// content rather than by array reference.
    /// </summary>
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Local")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    private struct TargetPathSegmentArrayCacheKey
    {
        /// <summary>
        /// Both parts are mandatory; the array is stored as given, not copied, so the caller must
        /// not change it after it becomes a key.
        /// </summary>
        public TargetPathSegmentArrayCacheKey([NotNull] Type objectType, [NotNull] string[] pathElements)
            : this()
        {
            if (objectType == null)
                throw new ArgumentNullException("objectType");
            if (pathElements == null)
                throw new ArgumentNullException("pathElements");
            ObjectType = objectType;
            PathElements = pathElements;
        }

        [NotNull]
        public Type ObjectType { get; private set; }

        [NotNull]
        public string[] PathElements { get; private set; }

        /// <summary>
        /// Objects of any other type never match; the exact runtime type is compared before
        /// unboxing.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (obj.GetType() != GetType())
                return false;
            return Equals((TargetPathSegmentArrayCacheKey)obj);
        }

        /// <summary>
        /// Combines the type hash multiplied by 397 with a hash over the path elements, so two
        /// different arrays holding the same strings hash alike, as Equals requires.
        /// </summary>
        public override int GetHashCode()
        {
            return (ObjectType.GetHashCode() * 397) ^ PathElements.HashCodeOfElements();
        }

        /// <summary>
        /// Equal when the types are equal and the path arrays match element by element in order;
        /// path a.b is therefore different from b.a.
        /// </summary>
        private bool Equals(TargetPathSegmentArrayCacheKey other)
        {
            return ObjectType.Equals(other.ObjectType) && PathElements.SequenceEqual(other.PathElements);
        }

        /// <summary>
        /// Contract invariants: neither key part is ever null once constructed.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(ObjectType != null);
            Contract.Invariant(PathElements != null);
        }
    }

    /// <summary>
    /// Cache value that can record the exception raised while building the segment array as well as
    /// the array itself; either may be null.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    private struct TargetPathSegmentArrayCacheValue
    {
        public TargetPathSegmentArrayCacheValue([CanBeNull] Exception makeException,
            [CanBeNull] ElementPathSegment[] targetPathSegmentArray)
            : this()
        {
            MakeException = makeException;
            TargetPathSegmentArray = targetPathSegmentArray;
        }

        [CanBeNull]
        public Exception MakeException
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get;
            private set;
        }

        [CanBeNull]
        public ElementPathSegment[] TargetPathSegmentArray
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get;
            private set;
        }
    }

    /// <summary>
    /// Snapshot of the grid's selection as separate lists of selected cells, columns and rows,
    /// produced by SaveSelection and applied by RestoreSelection.
    /// </summary>
    private class SelectionRecord
    {
        /// <summary>
        /// All three lists are created up front so an empty selection is represented by empty lists
        /// rather than nulls.
        /// </summary>
        public SelectionRecord()
        {
            CellList = new List<DataGridViewCell>();
            ColumnList = new List<DataGridViewColumn>();
            RowList = new List<DataGridViewRow>();
        }

        [NotNull]
        public List<DataGridViewCell> CellList { get; private set; }

        [NotNull]
        public List<DataGridViewColumn> ColumnList { get; private set; }

        [NotNull]
        public List<DataGridViewRow> RowList { get; private set; }

        /// <summary>
        /// Contract invariants: none of the three lists is ever null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(CellList != null);
            Contract.Invariant(ColumnList != null);
            Contract.Invariant(RowList != null);
        }
    }

    /// <summary>
    /// Returns the data row definition corresponding to the given data grid row.
    /// </summary>
    [NotNull]
    private DataRowEntry GetDataRowEntry(int rowIndex)
    {
        // The row index maps directly onto _virtualDataRowEntryArray, which is kept parallel to
        // the grid rows.
        Contract.Requires(rowIndex <= DataRowCount);
        Contract.Ensures(Contract.Result<DataRowEntry>() != null);
        DataRowEntry result = _virtualDataRowEntryArray[rowIndex];
        return result;
    }

    /// <summary>
    /// Retrieves a linking target object corresponding to the given data grid cell.
    /// </summary>
    /// <returns>
    /// A non-<c>null</c> value indicates that the cell is an input cell, and contains the corresponding
    /// linking target object.<br/>
    /// A <c>null</c> value indicates that the cell is not an input cell.
    /// </returns>
    [CanBeNull]
    private LinkingTarget GetInputLinkingTarget([NotNull] DataRowEntry dataRowEntry, int columnIndex)
    {
        // A null result means the cell takes no input; a non-null one is the linking target bound
        // to that input cell.
        if (dataRowEntry == null)
            throw new ArgumentNullException("dataRowEntry");
        return null;
    }

    /// <summary>
    /// Returns the data row definitions corresponding to data grid rows that a command should be applied to.
    /// </summary>
    [NotNull]
    private IEnumerable<DataRowEntry> GetRowsInSelectionOrCurrent()
    {
        // Result is evaluated lazily, so the grid's selection is read when the caller enumerates
        // it, not when this method returns.
        Contract.Ensures(Contract.Result<IEnumerable<DataRowEntry>>() != null);

        // If there are no selected cells, use the current row.
        if (dataGridView.SelectedCells.Count == 0)
        {
            // With nothing selected and no current cell, an empty sequence is returned and the
            // Enable methods report the command as unavailable.
            if (dataGridView.CurrentCell == null)
                return Enumerable.Empty<DataRowEntry>();
            // Falls back to the single row holding the current cell.
            return IEnumerableUtils.MakeOneElement(_virtualDataRowEntryArray[dataGridView.CurrentCell.RowIndex]);
        }

        // Use the rows that have at least one cell selected.
        IEnumerable<DataRowEntry> result =
            from cell in dataGridView.SelectedCells.Cast<DataGridViewCell>()
            select _virtualDataRowEntryArray[cell.OwningRow.Index];

        // Several selected cells in one row would yield that row once per cell; for example, cells
        // in rows 2, 2 and 5 give entries for rows 2 and 5 only.
        return result.Distinct();
    }

    /// <summary>
    /// Returns the data row definitions which were overriden for a Write operation.
    /// </summary>
    [NotNull]
    private IEnumerable<DataRowEntry> GetRowsOverridenForWrite()
    {
        // Picks rows whose active arguments are non-null and not the same object as their write
        // arguments; a row built with read R and no write arguments qualifies at once, since R is
        // not null.
        Contract.Ensures(Contract.Result<IEnumerable<DataRowEntry>>() != null);
        return
            from definition in _dataRowEntryDictionary.Values
            where (definition.Arguments != null) && !ReferenceEquals(definition.Arguments, definition.WriteArguments)
            select definition;
    }

    /// <summary>
    /// Wired to the control's Load event in InitializeComponent; both arguments are mandatory.
    /// </summary>
    private void LivePointDataView_Load([NotNull] object sender, [NotNull] EventArgs e)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (e == null)
            throw new ArgumentNullException("e");
    }

    [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters",
        MessageId = "System.Windows.Forms.ToolStripItem.set_Text(System.String)")]
    private void UpdateStatusRowCount()
    {
        // Shows the grid's row count formatted with the current culture, for example "Rows: 12".
        pointCountToolStripStatusLabel.Text = String.Format(CultureInfo.CurrentCulture, "Rows: {0}", dataGridView.RowCount);
    }

    /// <summary>
    /// Clears both the visible error on the cell and the stored invalid text for the same (entry,
    /// column) pair, keeping the two in step; removing a missing key is harmless.
    /// </summary>
    private void ResetCellError(int rowIndex, int columnIndex)
    {
        DataGridViewRow dataGridViewRow = dataGridView.Rows[rowIndex];
        dataGridViewRow.Cells[columnIndex].ErrorText = String.Empty;
        DataRowEntry dataRowEntry = GetDataRowEntry(rowIndex);
        PointDataColumnDefinition dataColumnDefinition = GetDataColumnDefinition(dataRowEntry, columnIndex);
        _cellInvalidFormattedValueDictionary.Remove(Tuple.Create(dataRowEntry, dataColumnDefinition));
    }

    /// <summary>
    /// Shows the error on the cell and remembers the rejected value under the (entry, column) pair;
    /// a null invalid value is still stored as an entry, and a repeated call for the same cell
    /// overwrites it.
    /// </summary>
    private void SetCellError(int rowIndex, int columnIndex, [NotNull] string errorText, [CanBeNull] object invalidFormattedValue)
    {
        if (errorText == null)
            throw new ArgumentNullException("errorText");

        DataGridViewRow dataGridViewRow = dataGridView.Rows[rowIndex];
        dataGridViewRow.Cells[columnIndex].ErrorText = errorText;
        DataRowEntry dataRowEntry = GetDataRowEntry(rowIndex);
        PointDataColumnDefinition dataColumnDefinition = GetDataColumnDefinition(dataRowEntry, columnIndex);
        _cellInvalidFormattedValueDictionary[Tuple.Create(dataRowEntry, dataColumnDefinition)] = invalidFormattedValue;
    }

    /// <summary>
    /// Designer reset and serialize pair for the row collection: Reset empties it, and it is
    /// serialized only when it holds at least one row.
    /// </summary>
    private void ResetDataRowDefinitionCollection()
    {
        DataRowDefinitionCollection.Clear();
    }

    private bool ShouldSerializeDataRowDefinitionCollection()
    {
        return DataRowDefinitionCollection.Count != 0;
    }

    /// <summary>
    /// Restores the size captured in the constructor right after InitializeComponent, which is 600
    /// by 150 from the designer code.
    /// </summary>
    [UsedImplicitly]
    private void ResetSize()
    {
        Size = _initialSize;
    }

    /// <summary>
    /// Size is serialized only when it differs from that initial size, so a view left at 600 by 150
    /// writes nothing.
    /// </summary>
    [UsedImplicitly]
    private bool ShouldSerializeSize()
    {
        return Size != _initialSize;
    }

    /// <summary>
    /// Row state transitions for read and write; each requires the matching point service to be
    /// present.
    /// </summary>
    private bool RowEnterReadState([NotNull] DataRowEntry dataRowEntry)
    {
        if (dataRowEntry == null)
            throw new ArgumentNullException("dataRowEntry");
        Contract.Requires(ReadPointService != null);
        return false;
    }

    private bool RowEnterWriteState([NotNull] DataRowEntry dataRowEntry)
    {
        if (dataRowEntry == null)
            throw new ArgumentNullException("dataRowEntry");
        Contract.Requires(WritePointService != null);
        return false;
    }

    /// <summary>
    /// The Connectivity object to use with this LivePointDataView.
    /// </summary>
    [CanBeNull]
    [Description("The connectivity to use with this live point data view.")]
    [DefaultValue((string)null)]
    [TypeConverter(typeof(ReferenceConverter))]
    [PropertyBehavior(true)]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public IConnectivity Connectivity
    {
        // Setting the connectivity is refused while Online is true: the setter throws
        // InvalidOperationException, so callers must go offline first.
        get { return _connectivity; }
        set
        {
            if (!(!Online))
                throw new InvalidOperationException(
                    "The connectivity cannot be changed while the live point data view is online.");
        }
    }

    /// <summary>
    /// Returns or sets a value indicating whether the live result view is in online mode.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool Online
    {
        // Assigning the current value again does nothing; only a real change stores the flag and
        // calls OnOnlineChanged, so the change logic never runs twice for one state.
        get { return _online; }
        set
        {
            if (value == _online)
                return;
            _online = value;
            OnOnlineChanged();
        }
    }

    /// <summary>
    /// Indicates whether the design is made in online mode.
    /// </summary>
    [Description("Indicates whether the design is made in online mode.")]
    [DefaultValue(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool OnlineDesign
    {
        // The preference is always stored, but it only drives Online in design mode; at runtime it
        // is kept for serialization and for EndInit.
        [EditorBrowsable(EditorBrowsableState.Never)]
        get { return _onlineDesign; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        set
        {
            _onlineDesign = value;
            if (DesignMode)
                Online = _onlineDesign;
        }
    }

    /// <summary>
    /// Determines whether the control is online when in runtime mode.
    /// </summary>
    [Description("Determines whether the control is online when in runtime mode.")]
    [DefaultValue(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool OnlineRuntime
    {
        // Mirror of OnlineDesign: always stored, applied to Online only outside design mode.
        [EditorBrowsable(EditorBrowsableState.Never)]
        get { return _onlineRuntime; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        set
        {
            _onlineRuntime = value;
            if (!DesignMode)
                Online = _onlineRuntime;
        }
    }

    /// <summary>
    /// Raised when the Online property changes a value.
    /// </summary>
    [Description("Raised when the Online property changes a value.")]
    [field: NonSerialized]
    public event EventHandler OnlineChanged;

    /// <summary>
    /// Handler for the "Online" command, which the context menu item tagged "Online" carries; the
    /// value comes from the command router, and EnableOnline supplies the current checked state.
    /// </summary>
    [UIExecuteCommand("Online")]
    [UsedImplicitly]
    protected void ExecuteOnline(bool online)
    {
        Online = online;
    }

    /// <summary>
    /// Queries each service from the current connectivity; with a null connectivity every service
    /// becomes null through the ?. operator. Because the service setters require the view to be
    /// offline, this must run only while Online is false.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnConnectivityChange([CanBeNull] IConnectivity oldValue)
    {
        _createParametersService = _connectivity?.GetService<ICreateParametersService>();
        ReadPointService = _connectivity?.GetService<IReadPointService>();
        SubscribePointService = _connectivity?.GetService<ISubscribePointService>();
        WritePointService = _connectivity?.GetService<IWritePointService>();
        _typeAliasing = _connectivity?.GetService<ITypeAliasing>();
        _xmlSerializationHints = _connectivity?.GetService<IXmlSerializationHints>();
    }

    /// <summary>
    /// Private service accessors; each setter requires Online to be false, so services are swapped
    /// only while the view is offline.
    /// </summary>
    [CanBeNull]
    private IReadPointService ReadPointService
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get { return _readPointService; }
        set
        {
            Contract.Requires(!Online);
        }
    }

    /// <summary>
    /// Change hooks for the three point services; like the setters, they may only run while the
    /// view is offline.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnReadPointServiceChange([CanBeNull] IReadPointService oldValue)
    {
        Contract.Requires(!Online);
    }

    [CanBeNull]
    private ISubscribePointService SubscribePointService
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get { return _subscribePointService; }
        set
        {
            Contract.Requires(!Online);
        }
    }

    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnSubscribePointServiceChange([CanBeNull] ISubscribePointService oldValue)
    {
        Contract.Requires(!Online);
    }

    [CanBeNull]
    private IWritePointService WritePointService
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get { return _writePointService; }
        set
        {
            Contract.Requires(!Online);
        }
    }

    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnWritePointServiceChange([CanBeNull] IWritePointService oldValue)
    {
        Contract.Requires(!Online);
    }

    /// <summary>
    /// Generic PointChanged event handler.
    /// </summary>
    private void PointSubscriberOnPointChanged([NotNull] object sender, [NotNull] PointChangedEventArgs pointChangedEventArgs)
    {
        // Handler for point change notifications from a subscriber; both arguments are mandatory
        // and a subscribe service must be present.
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (pointChangedEventArgs == null)
            throw new ArgumentNullException("pointChangedEventArgs");
        Contract.Requires(SubscribePointService != null);
    }

    /// <summary>
    /// Raises OnlineChanged with the given arguments, which must not be null.
    /// </summary>
    private void RaiseOnlineChanged([NotNull] EventArgs e)
    {
        if (e == null)
            throw new ArgumentNullException("e");
    }

    /// <summary>
    /// Subscribing and unsubscribing every row both require a subscribe service; without one
    /// neither may be called.
    /// </summary>
    private void SubscribeAllRows()
    {
        Contract.Requires(SubscribePointService != null);
    }

    private void UnsubscribeAllRows()
    {
        Contract.Requires(SubscribePointService != null);
    }

    /// <summary>
    /// Gets or sets a value indicating how the cells of the data grid can be selected.
    /// </summary>
    [Description("Gets or sets a value indicating how the cells of the data grid can be selected.")]
    [DefaultValue(DataGridViewSelectionMode.RowHeaderSelect)]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public DataGridViewSelectionMode GridSelectionMode
    {
        // Passes straight through to the grid's SelectionMode; the declared default,
        // RowHeaderSelect, is also the grid's own default.
        get { return dataGridView.SelectionMode; }
        set { dataGridView.SelectionMode = value; }
    }

    /// <summary>
    /// Takes the definition of the row to select; a null argument throws.
    /// </summary>
    public void SelectSingleDataRow([NotNull] PointDataRowDefinition pointDataRowDefinition)
    {
        if (pointDataRowDefinition == null)
            throw new ArgumentNullException("pointDataRowDefinition");
    }

    /// <summary>
    /// Mouse handlers wired to the grid in InitializeComponent; they share _dragBoxFromMouseDown
    /// and the selection fields, and a drag ends in DoDragDrop.
    /// </summary>
    private void dataGridView_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (e == null)
            throw new ArgumentNullException("e");
    }

    private void dataGridView_MouseMove([NotNull] object sender, [NotNull] MouseEventArgs e)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (e == null)
            throw new ArgumentNullException("e");
    }

    private void dataGridView_MouseUp([NotNull] object sender, [NotNull] MouseEventArgs e)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (e == null)
            throw new ArgumentNullException("e");
    }

    /// <summary>
    /// Wired to the grid's SelectionChanged event; the selection records and _restoringSelection
    /// are kept for this path.
    /// </summary>
    private void dataGridView_SelectionChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (e == null)
            throw new ArgumentNullException("e");
    }

    /// <summary>
    /// Applies a previously saved selection record, which must not be null.
    /// </summary>
    private void RestoreSelection([NotNull] SelectionRecord selectionRecord)
    {
        Contract.Requires(selectionRecord != null);
    }

    /// <summary>
    /// Captures the current selection; its contract promises a non-null record.
    /// </summary>
    [NotNull]
    private SelectionRecord SaveSelection()
    {
        Contract.Ensures(Contract.Result<SelectionRecord>() != null);
        return null;
    }

    /// <summary>
    /// Copies the point data to the given event argument object.
    /// </summary>
    private void SetEventArgs([NotNull] PointChangedEventArgs eventArgs)
    {
        // Fills the given change arguments from point data; requires a subscribe service.
        if (eventArgs == null)
            throw new ArgumentNullException("eventArgs");
        Contract.Requires(SubscribePointService != null);
    }

    /// <summary>
    /// Refreshes a single grid row from its entry; argumentsOnly selects whether only the arguments
    /// cells are refreshed.
    /// </summary>
    private void UpdateDataGridRow([NotNull] DataRowEntry dataRowEntry, bool argumentsOnly)
    {
        if (dataRowEntry == null)
            throw new ArgumentNullException("dataRowEntry");
    }

    /// <summary>
    /// Redraws the given rows, by calling the data grid view's <c>InvalidateRow</c> method.
    /// </summary>
    private void RedrawRows(int startIndex, int endIndex)
    {
        // Both ends are inclusive and must lie inside the grid, with start not after end.
        Contract.Requires((0 <= startIndex) && (startIndex < dataGridView.RowCount));
        Contract.Requires((0 <= endIndex) && (endIndex < dataGridView.RowCount));
        Contract.Requires(startIndex <= endIndex);
        // Invalidates each row so the virtual grid asks for its values again on the next paint;
        // for start 2 and end 4 rows 2, 3 and 4 are redrawn.
        for (int rowIndex = startIndex; rowIndex <= endIndex; rowIndex++)
        {
            dataGridView.InvalidateRow(rowIndex);
        }
    }

    /// <summary>
    /// Raised to obtain parameters for the Read operation.
    /// </summary>
    [Description("Raised to obtain parameters for the Read operation.")]
    [field: NonSerialized]
    public event EventHandler<ParametersNeededEventArgs> ReadParametersNeeded;

    /// <summary>
    /// Raised to obtain parameters for the Write operation.
    /// </summary>
    [Description("Raised to obtain parameters for the Write operation.")]
    [field: NonSerialized]
    public event EventHandler<ParametersNeededEventArgs> WriteParametersNeeded;

    /// <summary>
    /// Read is offered only when a read service exists and there is at least one selected or
    /// current row to apply it to.
    /// </summary>
    [UICheckCommandEnabled("Read")]
    protected bool EnableRead()
    {
        return (ReadPointService != null) && GetRowsInSelectionOrCurrent().Any();
    }

    /// <summary>
    /// Release needs a read or a write service and at least one selected or current row whose
    /// arguments are overridden.
    /// </summary>
    [UICheckCommandEnabled("Release")]
    protected bool EnableRelease()
    {
        if ((ReadPointService == null) && (WritePointService == null))
            return false;
        IEnumerable<DataRowEntry> overridenEntries = GetRowsInSelectionOrCurrent().Where(entry => entry.IsOverriden);
        return overridenEntries.Any();
    }

    /// <summary>
    /// Like EnableRelease, but scans every row in the grid rather than only the selection.
    /// </summary>
    [UICheckCommandEnabled("ReleaseAll")]
    protected bool EnableReleaseAll()
    {
        if ((ReadPointService == null) && (WritePointService == null))
            return false;
        // Enumerates the whole row array, so the cost grows with the total row count.
        IEnumerable<DataRowEntry> overridenEntries = _virtualDataRowEntryArray.Where(entry => entry.IsOverriden);
        return overridenEntries.Any();
    }

    /// <summary>
    /// Write is offered only with a write service and at least one row whose active arguments
    /// differ from its write arguments, regardless of selection.
    /// </summary>
    [UICheckCommandEnabled("Write")]
    protected bool EnableWrite()
    {
        return (WritePointService != null) && GetRowsOverridenForWrite().Any();
    }

    /// <summary>
    /// Each Execute method re-checks its Enable method first, so invoking a command directly while
    /// it is unavailable does nothing.
    /// </summary>
    [UIExecuteCommand("Read")]
    [UsedImplicitly]
    protected void ExecuteRead()
    {
        if (!EnableRead())
            return;
        // Re-reads the selection here, since the earlier enumeration in EnableRead was only used
        // for Any().
        IEnumerable<DataRowEntry> dataRowEntries = GetRowsInSelectionOrCurrent();
        ReadRows(dataRowEntries);
    }

    [UIExecuteCommand("Release")]
    [UsedImplicitly]
    protected void ExecuteRelease()
    {
        if (!EnableRelease())
            return;
        ReleaseRows(GetRowsInSelectionOrCurrent());
    }

    [UIExecuteCommand("ReleaseAll")]
    [UsedImplicitly]
    protected void ExecuteReleaseAll()
    {
        if (!EnableReleaseAll())
            return;
        // Passes the whole row array, so every row is a release candidate, not just the selected
        // ones.
        ReleaseRows(_virtualDataRowEntryArray);
    }

    [UIExecuteCommand("Write")]
    [UsedImplicitly]
    protected void ExecuteWrite()
    {
        // Clearing the current cell and then putting it back makes the grid end the edit in
        // progress, so a value still being typed is committed before rows are gathered.
        if (!EnableWrite())
            return;
        // Commit the cell being edited.
        DataGridViewCell currentCell = dataGridView.CurrentCell;
        dataGridView.CurrentCell = null;
        dataGridView.CurrentCell = currentCell;
        // Gathered after the commit so a value just entered counts when choosing which rows to
        // write.
        IEnumerable<DataRowEntry> dataRowEntries = GetRowsOverridenForWrite();
        WriteRows(dataRowEntries);
    }

    /// <summary>
    /// Row operations behind Read, Release and Write; read and write each require their service and
    /// their reader or writer object to be present.
    /// </summary>
    private void ReadRows([NotNull] IEnumerable<DataRowEntry> dataRowEntries)
    {
        if (dataRowEntries == null)
            throw new ArgumentNullException("dataRowEntries");
        Contract.Requires(ReadPointService != null);
        Contract.Requires(_pointReader != null);
    }

    private void ReleaseRows([NotNull] IEnumerable<DataRowEntry> dataRowEntries)
    {
        if (dataRowEntries == null)
            throw new ArgumentNullException("dataRowEntries");
    }

    private void WriteRows([NotNull] IEnumerable<DataRowEntry> dataRowEntries)
    {
        if (dataRowEntries == null)
            throw new ArgumentNullException("dataRowEntries");
        Contract.Requires(WritePointService != null);
        Contract.Requires(_pointWriter != null);
    }

    /// <summary>
    /// Reads information regarding all data row definitions from the user.
    /// </summary>
    /// <param name="path">The full path to the source file.</param>
    [CanBeNull]
    private static PointDataRowDefinitionCollection UserReadDataRows([NotNull] string path)
    {
        // The path must be a non-empty string.
        Contract.Requires(!String.IsNullOrEmpty(path));

        return null;
    }

    [UIExecuteCommand("FileInsertFrom")]
    [UsedImplicitly]
    protected void ExecuteFileInsertFrom()
    {
        // Clears the file name so the dialog does not open pre-filled with the placeholder name
        // the designer gave it.
        insertFromFileDialog.FileName = String.Empty;
        if (insertFromFileDialog.ShowDialog(this) != DialogResult.OK)
            return;
        // A dialog closed with OK supplies a name; the ?? guard only turns a null into an empty
        // string.
        UserInsertFrom(insertFromFileDialog.FileName ?? String.Empty);
    }

    [UIExecuteCommand("FileNew")]
    [UsedImplicitly]
    protected void ExecuteFileNew()
    {
        // New goes ahead only if any unsaved changes were saved or discarded; Cancel or a failed
        // save leaves the current rows untouched.
        if (!SaveIfNeeded())
            return;
        ClearAll();
        // An empty path means the next Save will ask for a file name.
        _filePath = String.Empty;
        _documentDirty = false;
    }

    [UIExecuteCommand("FileOpen")]
    [UsedImplicitly]
    protected void ExecuteFileOpen()
    {
        // Offers to save before replacing the rows, then shows the open dialog with a cleared file
        // name; cancelling either step leaves the document as it was.
        if (!SaveIfNeeded())
            return;
        openFileDialog1.FileName = String.Empty;
        if (openFileDialog1.ShowDialog(this) != DialogResult.OK)
            return;
        UserOpen(openFileDialog1.FileName ?? String.Empty);
    }

    /// <summary>
    /// Save and Save As commands; the bool results of UserSave and UserSaveAs are ignored here.
    /// </summary>
    [UIExecuteCommand("FileSave")]
    [UsedImplicitly]
    protected void ExecuteFileSave()
    {
        UserSave();
    }

    [UIExecuteCommand("FileSaveAs")]
    [UsedImplicitly]
    protected void ExecuteFileSaveAs()
    {
        UserSaveAs();
    }

    /// <summary>
    /// Clears all data row definitions and initializes data columns.
    /// </summary>
    private void ClearAll()
    {
        // Empties the rows, then rebuilds the column definitions from the defaults, which also
        // resets the initial column fields and the managed-type set.
        DataRowDefinitionCollection.Clear();
        InitializeDataColumns();
    }

    /// <summary>
    /// Asks the user whether the current definition should be save, and saves if so.
    /// </summary>
    /// <returns>
    /// True if the user responded with "Save" or "No" and no error occurred. False if the user responded with "Cancel" or if an error occurred while trying to save
    /// the file.
    /// </returns>
    private bool SaveIfNeeded()
    {
        // A clean document needs no prompt and counts as success.
        if (!_documentDirty)
            return true;
        // Asks Yes, No or Cancel: Yes saves, No continues without saving, Cancel stops the caller.
        DialogResult questionResult = RtlAwareMessageBox.Show(this,
            Resource1.LivePointDataView_SaveIfNeeded_MessageBox_Text,
            Resource1.LivePointDataView_SaveIfNeeded_MessageBox_Caption,
            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand);
        switch (questionResult)
        {
            case DialogResult.Cancel:
                return false;
            // Saving can still fail when the user cancels the Save As dialog on a document that
            // has no path yet; that is reported as false, just like Cancel.
            case DialogResult.Yes:
                if (!UserSave())
                    return false;
                break;
        }
        // Reached for No and for a successful Yes.
        return true;
    }

    /// <summary>
    /// Reads (inserts) information regarding refernces to point definition sources read from the user.
    /// </summary>
    /// <param name="path">The full path to the source file.</param>
    private void UserInsertFrom([NotNull] string path)
    {
        // File operations on a path that must be a non-empty string.
        Contract.Requires(!String.IsNullOrEmpty(path));
    }

    /// <summary>
    /// Reads information regarding data row definitions read from the user.
    /// </summary>
    /// <param name="path">The full path to the source file.</param>
    private void UserOpen([NotNull] string path)
    {
        Contract.Requires(!String.IsNullOrEmpty(path));
    }

    /// <summary>
    /// Writes information regarding data row definitions to the user.
    /// </summary>
    /// <param name="path">The full path to the destination file.</param>
    private void UserSave([NotNull] string path)
    {
        Contract.Requires(!String.IsNullOrEmpty(path));
    }

    /// <summary>
    /// Write to the same file the data row definitions was last read from or saved to.
    /// </summary>
    /// <returns>True on success (written), false on failure (canceled by user).</returns>
    private bool UserSave()
    {
        // With no known path, Save acts as Save As and returns its result.
        if (String.IsNullOrEmpty(_filePath))
            return UserSaveAs();
        // Writes to the remembered path and reports success.
        UserSave(_filePath);
        return true;
    }

    /// <summary>
    /// Writes information regarding data row definitions to the user.
    /// </summary>
    /// <returns>True on success (written), false on failure (canceled by user).</returns>
    private bool UserSaveAs()
    {
        // Pre-fills the dialog with the current path, which is empty for a new document.
        saveFileDialog1.FileName = _filePath;
        if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
            return false;
        // The chosen path is stored before writing so later Save commands reuse it.
        _filePath = saveFileDialog1.FileName ?? String.Empty;
        UserSave(_filePath);
        return true;
    }

    /// <summary>
    /// Takes an optional operate service and the point type; the type is mandatory.
    /// </summary>
    [CanBeNull]
    private static object InstantiateArguments([CanBeNull] IOperatePointService operatePointService, [NotNull] Type pointType)
    {
        if (pointType == null)
            throw new ArgumentNullException("pointType");
        return null;
    }

    /// <summary>
    /// Returns a row to its normal state; the entry is mandatory.
    /// </summary>
    private static bool RowLeaveSpecialStates([NotNull] DataRowEntry dataRowEntry)
    {
        if (dataRowEntry == null)
            throw new ArgumentNullException("dataRowEntry");
        return false;
    }

    /// <summary>
    /// Determines whether the entered values will be parsed before use.
    /// </summary>
    [Description("Determines whether the entered values will be parsed before use.")]
    [DefaultValue(true)]
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool ParseEnteredValues { get; set; }

    /// <summary>
    /// Adds columns based on the type of the point: Point columns and Parameters columns if desired.
    /// </summary>
    private void ManageDataColumns([NotNull] object point)
    {
        // Column management for a point instance, for a type with a column kind, and for
        // parameters; the point or type argument is mandatory in each.
        if (point == null)
            throw new ArgumentNullException("point");
    }

    private void ManageDataColumns([NotNull] Type type, PointDataColumnKind columnKind, bool defaultAutoGenerated)
    {
        if (type == null)
            throw new ArgumentNullException("type");
    }

    private void ManageParametersDataColumns([NotNull] Type pointType, [CanBeNull] IOperatePointService operatePointService)
    {
        if (pointType == null)
            throw new ArgumentNullException("pointType");
    }

    private void RemoveAllColumns()
    {
        // The row count must be read before Columns.Clear, since removing every column also
        // empties the grid's rows.
        _dataRowCountBeforeColumnsCleared = DataRowCount;
        dataGridView.Columns.Clear();
        // The stored invalid values refer to column definitions, so they are dropped with the
        // columns.
        _cellInvalidFormattedValueDictionary.Clear();
    }

    /// <summary>
    /// Designer reset and serialize pair for the columns: Reset empties the collection.
    /// </summary>
    private void ResetDataColumnDefinitionCollection()
    {
        DataColumnDefinitionCollection.Clear();
    }

    private bool ShouldSerializeDataColumnDefinitionCollection()
    {
        // Serialized only when the collection differs from the default set, compared element by
        // element in order with each element's Equals.
        return !DataColumnDefinitionCollection.SequenceEqual(DefaultDataColumnDefinitionCollection);
    }

    /// <summary>
    /// Size right after InitializeComponent, used by ResetSize and ShouldSerializeSize.
    /// </summary>
    private readonly Size _initialSize;
    /// <summary>
    /// Lock object taken by ExecuteEditDelete to keep row deletion from running at the same time as
    /// updates from another thread.
    /// </summary>
    [NotNull]
    private readonly object _serialize;

    /// <summary>Initializes a new instance of the <see cref="LivePointDataView"/> class.</summary>
    public LivePointDataView()
    {
        // Creates the designer controls first, so the grid and the menu items exist before any
        // field or handler touches them.
        InitializeComponent();
        _handleDictionary = new Dictionary<PointDataRowDefinition, object>();
        _dataColumnDefinitionCollection = new PointDataColumnDefinitionCollection();
        _dataColumnsAlreadyManagedTypes = new HashSet<Type>();
        _dataRowDefinitionCollection = new PointDataRowDefinitionCollection();
        _dataRowEntryDictionary = new Dictionary<PointDataRowDefinition, DataRowEntry>();
        _cellInvalidFormattedValueDictionary = new Dictionary<Tuple<DataRowEntry, PointDataColumnDefinition>, object>();
        // Starts with no entries, matching the empty row collection.
        _virtualDataRowEntryArray = new DataRowEntry[0];
        _serialize = new object();
        // No document path yet, so the first save asks for a file.
        _filePath = String.Empty;
        // Captured after InitializeComponent so it holds the designer size, 600 by 150.
        _initialSize = Size;
        _onlineDesign = DefaultOnlineDesign;
        _onlineRuntime = DefaultOnlineRuntime;
        // These properties are set explicitly to true so runtime values match their
        // DefaultValue(true) attributes; the others default to false as auto-properties.
        AutoManageArgumentsColumns = true;
        ParseEnteredValues = DefaultParseEnteredValues;
        CopyInExcelFormat = true;
        CopyDataAsDynamic = true;
        UseRtdFriendlyFormat = true;

        // Create an event handler to synchronize data changes caused by other threads.
        DataRowDefinitionCollection.CollectionChanged += DataRowDefinitionCollectionOnCollectionChanged;
        // Both handlers are attached before InitializeDataColumns, so adding the default column
        // definitions already goes through the column handler.
        DataColumnDefinitionCollection.CollectionChanged += DataColumnDefinitionCollectionOnCollectionChanged;
        // Seeds the column definitions from the default set and records the first Arguments,
        // SubscribeParameters and Point columns.
        InitializeDataColumns();
    }

    /// <summary>
    /// Performs application-defined tasks associated with
    /// backwards-compatible Begin/End initialization.
    /// </summary>
    public void BeginInit()
    {
        // Nothing.
    }

    /// <summary>
    /// Performs application-defined tasks associated with
    /// backwards-compatible Begin/End initialization.
    /// </summary>
    public void EndInit()
    {
        // Online is chosen once all designer properties have been applied: in design mode from
        // OnlineDesign, otherwise from OnlineRuntime; with the defaults the view is offline in the
        // designer and online at runtime.
        Online = DesignMode ? OnlineDesign : OnlineRuntime;
    }

    /// <summary>
    /// Releases the unmanaged resources used by the System.Windows.Forms.UserControl and
    /// optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">
    /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        // Stop reading.
        Online = false;

        // Online is switched off before the components container is disposed, so going offline
        // still finds the components in place.
        if (disposing && (components != null))
            components.Dispose();
        // OnHandleDestroyed also sets Online to false; the second assignment finds the value
        // unchanged and does nothing.
        base.Dispose(disposing);
    }

    [UICheckCommandEnabled("EditCopy")]
    [UsedImplicitly]
    protected bool EnableEditCopy()
    {
        // Copy needs at least one selected cell and a clipboard copy mode other than Disable.
        return (dataGridView.SelectedCells.Count != 0) && (dataGridView.ClipboardCopyMode != DataGridViewClipboardCopyMode.Disable);
    }

    [UICheckCommandEnabled("EditDelete")]
    [UsedImplicitly]
    protected bool EnableEditDelete()
    {
        // Delete is offered only when whole rows are selected; selecting cells alone does not
        // enable it.
        return dataGridView.SelectedRows.Count != 0;
    }

    [UICheckCommandEnabled("Online")]
    [UsedImplicitly]
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "0#")]
    protected bool EnableOnline(out bool value)
    {
        // Always enabled; the out value reports the current online state, for example to set the
        // Online menu item's check mark.
        value = Online;
        return true;
    }

    /// <summary>
    /// Copies the selection to the clipboard.
    /// </summary>
    [UIExecuteCommand("EditCopy")]
    [UsedImplicitly]
    protected void ExecuteEditCopy()
    {
        DataObject dataObject;
        try
        {
            // Builds clipboard content from the grid's selected cells using the grid's own copy
            // mode.
            dataObject = dataGridView.GetClipboardContent();
        }
        catch (NotSupportedException exception)
        {
            // A NotSupportedException from the grid is shown to the user instead of propagating,
            // and nothing is copied.
            RtlAwareMessageBox.Show(this, exception.Message, Resource1.LivePointDataView_ExecuteEditCopy_Error_Caption,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }
        // Nothing is placed on the clipboard when the grid produced no content.
        if (dataObject != null)
            Clipboard.SetDataObject(dataObject);
    }

    /// <summary>
    /// Deletes the selected rows.
    /// </summary>
    [UIExecuteCommand("EditDelete")]
    [UsedImplicitly]
    protected void ExecuteEditDelete()
    {
        // Multi-threading: Protect the method from concurrent execution with the update thread.
        // This is all right since all but the most specific methods run at Normal priority.
        lock (_serialize)
        {
            // When every cell, hidden ones included, is selected, the row collection is simply
            // cleared instead of removing rows one by one.
            if (dataGridView.AreAllCellsSelected(true))
            {
                // Use Clear on all cells to speed up - zoom to the limit: The whole grid!
                _dataRowDefinitionCollection.Clear();
                return;
            }

            // The selected rows are copied to a list first, so the count check and the lookups
            // below work on a fixed snapshot.
            List<DataGridViewRow> list = dataGridView.SelectedRows.Cast<DataGridViewRow>().ToList();
            if (list.Count == 0)
                return;

            // Delete rows in one fell swoop, for better performance.
            IEnumerable<DataRowEntry> entries = GetDataRowEntries(list);
            // Removes all selected definitions in one RemoveRange call rather than one removal per
            // row.
            _dataRowDefinitionCollection.RemoveRange(entries.Select(entry => entry.Definition));
        }
    }

    [NotNull]
    private IEnumerable<DataRowEntry> GetDataRowEntries([NotNull] IEnumerable<DataGridViewRow> dataGridViewRows)
    {
        if (dataGridViewRows == null)
            throw new ArgumentNullException("dataGridViewRows");
        Contract.Ensures(Contract.Result<IEnumerable<DataRowEntry>>() != null);
        // Maps each grid row to its entry by row index into the parallel array; the mapping is
        // deferred until the result is enumerated.
        IEnumerable<DataRowEntry> result = dataGridViewRows.Select(row => _virtualDataRowEntryArray[row.Index]);
        return result;
    }

    /// <summary>
    /// Selects all cells and rows in the grid.
    /// </summary>
    /// <remarks>
    /// Simulates the default (not customized) behavior of the SelectAll command.
    /// </remarks>
    [UIExecuteCommand("EditSelectAll")]
    [UsedImplicitly]
    protected void ExecuteEditSelectAll()
    {
        // Uses the grid's built-in select-all.
        dataGridView.SelectAll();
    }

    /// <summary>
    /// Unselects all cells and rows in the grid.
    /// </summary>
    [UIExecuteCommand("EditSelectNone")]
    [UsedImplicitly]
    protected void ExecuteEditSelectNone()
    {
        // Uses the grid's built-in clear-selection.
        dataGridView.ClearSelection();
    }

    /// <summary>
    /// Called when the "Exit" command is to be executed.
    /// </summary>
    /// <returns>True if the execution should be vetoed, false if the execution should proceed.</returns>
    [UIExecuteCommand("QueryExit")]
    [UsedImplicitly]
    protected bool ExecuteQueryExit()
    {
        // If the user saved or chose not to save, the dirty flag is cleared so later checks will
        // not ask again, and false lets exit proceed.
        if (SaveIfNeeded())
        {
            _documentDirty = false;
            return false;
        }
        // True vetoes the exit, after Cancel or a failed save.
        return true;
    }

    /// <summary>Called when the control's handle is destroyed.</summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected override void OnHandleDestroyed([NotNull] EventArgs e)
    {
        // Going offline before the base handling runs, so the view does not stay online once it
        // has no window handle.
        NoContract.RequiresNotNull(e, "e");

        Online = false;
        base.OnHandleDestroyed(e);
    }

    /// <summary>
    /// Parses the <paramref name="formattedValueString"/> from an edited cell.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(FormatException))]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    protected virtual object ParseFormattedValueString([NotNull] string formattedValueString)
    {
        // The default implementation returns the text unchanged; overrides may parse it and may
        // throw FormatException for bad input.
        if (formattedValueString == null)
            throw new ArgumentNullException("formattedValueString");

        return formattedValueString;
    }

    /// <summary>
    /// Editing and keyboard handlers wired to the grid in InitializeComponent, plus a handler for
    /// the grid's handle being destroyed; all arguments are mandatory.
    /// </summary>
    private void dataGridView_CellBeginEdit([NotNull] object sender, [NotNull] DataGridViewCellCancelEventArgs e)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (e == null)
            throw new ArgumentNullException("e");
    }

    private void dataGridView_CellValidating([NotNull] object sender, [NotNull] DataGridViewCellValidatingEventArgs e)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (e == null)
            throw new ArgumentNullException("e");
    }

    private void dataGridView_CurrentCellChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (e == null)
            throw new ArgumentNullException("e");
    }

    private void dataGridView_KeyPress([NotNull] object sender, [NotNull] KeyPressEventArgs e)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (e == null)
            throw new ArgumentNullException("e");
    }

    private void DataGridViewOnHandleDestroyed([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (eventArgs == null)
            throw new ArgumentNullException("eventArgs");
    }

    /// <summary>
    /// Reacts to changes in the row definition collection.
    /// </summary>
    private void DataRowDefinitionCollectionOnCollectionChanged(
        [NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (notifyCollectionChangedEventArgs == null)
            throw new ArgumentNullException("notifyCollectionChangedEventArgs");
        // The event arguments must be consistent: Add carries new items, Remove carries old items,
        // Replace carries both; Reset and Move are not constrained.
        Contract.Requires(notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Add ||
            notifyCollectionChangedEventArgs.NewItems != null);
        Contract.Requires(notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Remove ||
            notifyCollectionChangedEventArgs.OldItems != null);
        Contract.Requires(notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Replace ||
            notifyCollectionChangedEventArgs.OldItems != null);
        Contract.Requires(notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Replace ||
            notifyCollectionChangedEventArgs.NewItems != null);
    }

    /// <summary>
    /// Read by InitializeDataColumns to seed the columns and by
    /// ShouldSerializeDataColumnDefinitionCollection as the baseline; its contract promises a
    /// non-null collection.
    /// </summary>
    [NotNull]
    public static PointDataColumnDefinitionCollection DefaultDataColumnDefinitionCollection
    {
        get
        {
            Contract.Ensures(Contract.Result<PointDataColumnDefinitionCollection>() != null);
            return null;
        }
    }

    /// <summary>
    /// Static default column definitions for the Arguments, Parameters and Point kinds, each with a
    /// non-null contract.
    /// </summary>
    [NotNull]
    private static PointDataColumnDefinition DefaultArgumentsDataColumnDefinition
    {
        get
        {
            Contract.Ensures(Contract.Result<PointDataColumnDefinition>() != null);
            return null;
        }
    }

    [NotNull]
    private static PointDataColumnDefinition DefaultParametersDataColumnDefinition
    {
        get
        {
            Contract.Ensures(Contract.Result<PointDataColumnDefinition>() != null);
            return null;
        }
    }

    [NotNull]
    private static PointDataColumnDefinition DefaultPointDataColumnDefinition
    {
        get
        {
            Contract.Ensures(Contract.Result<PointDataColumnDefinition>() != null);
            return null;
        }
    }

    /// <summary>
    /// Determines whether adding rows causes the appropriate arguments columns be configured as well.
    /// </summary>
    [Description("Determines whether adding rows causes the appropriate arguments columns be configured as well.")]
    [DefaultValue(true)]
    public bool AutoManageArgumentsColumns { get; set; }

    /// <summary>
    /// Determines whether adding rows causes the appropriate parameters columns be configured as well.
    /// </summary>
    [Description("Determines whether adding rows causes the appropriate parameters columns be configured as well.")]
    [DefaultValue(false)]
    public bool AutoManageParametersColumns { get; set; }

    /// <summary>
    /// Determines whether adding rows causes the appropriate point columns be configured as well.
    /// </summary>
    [Description("Determines whether adding rows causes the appropriate point columns be configured as well.")]
    [DefaultValue(false)]
    public bool AutoManagePointColumns { get; set; }

    /// <summary>
    /// Determines whether the column widths adjust to fit the contents.
    /// </summary>
    [Description("Determines whether the column widths adjust to fit the contents.")]
    [DefaultValue(false)]
    public bool AutoSizeColumns { get; set; }

    [System.Security.SecuritySafeCritical]
    [UIExecuteCommand("CustomizeColumns")]
    [UsedImplicitly]
    protected void ExecuteCustomizeColumns()
    {
        // Opens the property editor for the column collection at runtime by the property name as a
        // string; renaming DataColumnDefinitionCollection without updating this literal would
        // break the command.
        UITypeEditorUtilities.EditProperty(RuntimeServiceProvider.SharedInstance, this, "DataColumnDefinitionCollection");
    }

    /// <summary>
    /// Wired to the grid's ColumnDisplayIndexChanged event, raised when the user drags a column to
    /// a new position; AllowUserToOrderColumns is on.
    /// </summary>
    private void dataGridView_ColumnDisplayIndexChanged([NotNull] object sender, [NotNull] DataGridViewColumnEventArgs e)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (e == null)
            throw new ArgumentNullException("e");
    }

    /// <summary>
    /// Reacts to changes in the column definition collection, including the adds made by
    /// InitializeDataColumns.
    /// </summary>
    private void DataColumnDefinitionCollectionOnCollectionChanged(
        [NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
        if (sender == null)
            throw new ArgumentNullException("sender");
        if (notifyCollectionChangedEventArgs == null)
            throw new ArgumentNullException("notifyCollectionChangedEventArgs");
        // Same consistency rules as for the row collection: Add needs new items, Remove needs old
        // items, Replace needs both.
        Contract.Requires(notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Add ||
            notifyCollectionChangedEventArgs.NewItems != null);
        Contract.Requires(notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Remove ||
            notifyCollectionChangedEventArgs.OldItems != null);
        Contract.Requires(notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Replace ||
            notifyCollectionChangedEventArgs.OldItems != null);
        Contract.Requires(notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Replace ||
            notifyCollectionChangedEventArgs.NewItems != null);
    }

    /// <summary>
    /// Initializes the point data grid column definitions. Avoid repeated sorting of the collection unless neccessary,
    /// and avoid repeated search for columns.
    /// </summary>
    private void InitializeDataColumns()
    {
        // Clears in place instead of replacing the collection, so the CollectionChanged
        // subscription made in the constructor stays attached.
        _dataColumnDefinitionCollection.Clear();
        _dataColumnsAlreadyManagedTypes.Clear();
        // Copies the defaults one by one, so each Add raises CollectionChanged.
        foreach (PointDataColumnDefinition dataColumnDefinition in DefaultDataColumnDefinitionCollection)
        {
            _dataColumnDefinitionCollection.Add(dataColumnDefinition);
        }
        // Picks the first Arguments column whose ResultValueSelector is null or empty; for
        // example, defaults ordered Arguments(empty), Point(empty) give this field the first and
        // the Parameters field null.
        _initialArgumentsDataColumnDefinition =
            _dataColumnDefinitionCollection.FirstOrDefault(
                definition => definition.ColumnKind == PointDataColumnKind.Arguments &&
                    String.IsNullOrEmpty(definition.ResultValueSelector));
        // Same lookup for the SubscribeParameters kind.
        _initialParametersDataColumnDefinition =
            _dataColumnDefinitionCollection.FirstOrDefault(
                definition => definition.ColumnKind == PointDataColumnKind.SubscribeParameters &&
                    String.IsNullOrEmpty(definition.ResultValueSelector));
        // Same lookup for the Point kind.
        _initialPointDataColumnDefinition =
            _dataColumnDefinitionCollection.FirstOrDefault(
                definition => definition.ColumnKind == PointDataColumnKind.Point &&
                    String.IsNullOrEmpty(definition.ResultValueSelector));
    }

    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private DataGridViewColumn MakeDataColumn([NotNull] PointDataColumnDefinition dataColumnDefinition)
    {
        if (dataColumnDefinition == null)
            throw new ArgumentNullException("dataColumnDefinition");
        Contract.Ensures(Contract.Result<DataGridViewColumn>() != null);
        // Every column uses a text box cell template, whatever the definition's data type.
        DataGridViewCell dataGridViewCell = new DataGridViewTextBoxCell();

        DataGridViewColumn dataGridViewColumn = new DataGridViewColumn(dataGridViewCell);

        // ReadOnly
        dataGridViewColumn.ReadOnly = dataColumnDefinition.ReadOnly;

        // Selected
        dataGridViewColumn.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
        // Selected cells use the system highlight colours explicitly.
        dataGridViewColumn.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;

        // Visible
        dataGridViewColumn.Visible = dataColumnDefinition.Visible;

        // AutoSizeMode
        dataGridViewColumn.AutoSizeMode =
            AutoSizeColumns ? DataGridViewAutoSizeColumnMode.AllCells : DataGridViewAutoSizeColumnMode.None;

        // MinimumWidth
        dataGridViewColumn.MinimumWidth = dataColumnDefinition.MinimumWidth;

        // Resizable
        dataGridViewColumn.Resizable = dataColumnDefinition.Resizable;
        // Sortable definitions get automatic sorting on header click; others cannot be sorted.
        dataGridViewColumn.SortMode =
            dataColumnDefinition.Sortable ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;

        // FillWeight
        dataGridViewColumn.FillWeight = dataColumnDefinition.FillWeight;
        dataGridViewColumn.Frozen = dataColumnDefinition.Frozen;
        // The header shows the caption, and the definition's description becomes the header
        // tooltip.
        dataGridViewColumn.HeaderCell.Value = dataColumnDefinition.Caption;
        dataGridViewColumn.HeaderCell.ToolTipText = dataColumnDefinition.Description;

        return dataGridViewColumn;
    }

    /// <summary>
    /// Sets up Arguments columns for a point type; the type is mandatory.
    /// </summary>
    private void ManageArgumentsDataColumns([NotNull] Type pointType, [CanBeNull] IOperatePointService operatePointService)
    {
        if (pointType == null)
            throw new ArgumentNullException("pointType");
    }

    /// <summary>
    /// The first XmlFieldAttribute on the member decides; without one the caller's default applies,
    /// so an attribute can exclude a field even when the default is true.
    /// </summary>
    private static bool AutoGenerateField([NotNull] MemberInfo memberInfo, bool defaultAutoGenerated)
    {
        if (memberInfo == null)
            throw new ArgumentNullException("memberInfo");
        XmlFieldAttribute dataFieldAttribute = EnumerableUtils.OfType<XmlFieldAttribute>(
            Attribute.GetCustomAttributes(memberInfo)).FirstOrDefault();
        if (dataFieldAttribute != null)
            return dataFieldAttribute.AutoGenerated;
        return defaultAutoGenerated;
    }

    /// <summary>
    /// Looks only at public instance fields, not properties or static fields, and keeps those
    /// AutoGenerateField accepts; evaluation is deferred until enumeration.
    /// </summary>
    [NotNull]
    private static IEnumerable<MemberInfo> GetAutoGeneratedFields([NotNull] Type type, bool defaultAutoGenerated)
    {
        if (type == null)
            throw new ArgumentNullException("type");
        Contract.Ensures(Contract.Result<IEnumerable<MemberInfo>>() != null);
        IEnumerable<MemberInfo> result = from info in type.GetFields(BindingFlags.Instance | BindingFlags.Public)
                                         where AutoGenerateField(info, defaultAutoGenerated)
                                         select info;
        return result;
    }

    /// <summary>
    /// Width and order follow the same rule: the first XmlFieldAttribute's value if present,
    /// otherwise the supplied default.
    /// </summary>
    private static int GetMinimumWidth([NotNull] MemberInfo memberInfo, int defaultValue)
    {
        if (memberInfo == null)
            throw new ArgumentNullException("memberInfo");
        XmlFieldAttribute dataFieldAttribute = EnumerableUtils.OfType<XmlFieldAttribute>(
            Attribute.GetCustomAttributes(memberInfo)).FirstOrDefault();
        if (dataFieldAttribute != null)
            return dataFieldAttribute.MinimumWidth;
        return defaultValue;
    }

    private static int GetOrder([NotNull] MemberInfo memberInfo, int defaultValue)
    {
        if (memberInfo == null)
            throw new ArgumentNullException("memberInfo");
        XmlFieldAttribute dataFieldAttribute = EnumerableUtils.OfType<XmlFieldAttribute>(
            Attribute.GetCustomAttributes(memberInfo)).FirstOrDefault();
        if (dataFieldAttribute != null)
            return dataFieldAttribute.Order;
        return defaultValue;
    }

    /// <summary>
    /// Builds a selector rooted at "Subscribe", adding the member and then an arguments segment for
    /// the type; the builder assembles the string.
    /// </summary>
    [NotNull]
    private static string MakeResultValueSelector([NotNull] Type type, [NotNull] MemberInfo memberInfo,
        PointDataColumnKind columnKind, [CanBeNull] string selectorForOutputOnFailure)
    {
        if (type == null)
            throw new ArgumentNullException("type");
        if (memberInfo == null)
            throw new ArgumentNullException("memberInfo");
        Contract.Ensures(Contract.Result<string>() != null);
        string resultValueSelector = new PointFieldTargetSelectorBuilder("Subscribe")
            .AddFieldInfo(memberInfo)
            .AddArgumentsSegment(type)
            .ResultValueSelector;
        return resultValueSelector;
    }

    /// <summary>
    /// Determines whether the values will be copied to the clipboard in Excel format.
    /// </summary>
    [Description("Determines whether the values will be copied to the clipboard in Excel format.")]
    [DefaultValue(true)]
    public bool CopyInExcelFormat { get; set; }

    /// <summary>
    /// Determines whether the dynamic values will be pasted as dynamic.
    /// </summary>
    [Description("Determines whether the dynamic values will be pasted as dynamic.")]
    [DefaultValue(true)]
    public bool CopyDataAsDynamic { get; set; }

    /// <summary>
    /// Generate RTD identifiers in friendly format if possible.
    /// </summary>
    [Description("Generate RTD identifiers in friendly format if possible.")]
    [DefaultValue(true)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Rtd")]
    public bool UseRtdFriendlyFormat { get; set; }

    /// <summary>
    /// Retrieves a cell display text using dynamic syntax.
    /// </summary>
    [CanBeNull]
    internal string GetCellTextDynamic(int rowIndex, [NotNull] PointDataColumnDefinition dataColumnDefinition)
    {
        // The row index must lie inside the grid and the column must be of the Arguments kind.
        Contract.Requires((0 <= rowIndex) && (rowIndex < DataRowCount));
        if (dataColumnDefinition == null)
            throw new ArgumentNullException("dataColumnDefinition");
        Contract.Requires(dataColumnDefinition.ColumnKind == PointDataColumnKind.Arguments);
        string result = null;
        return result;
    }

    /// <summary>
    /// Performs a copy-type drag and drop operation.
    /// </summary>
    private void DoDragDrop()
    {
        // Copy the cell content into a data object that will be used as our drag data
        DataObject dataObject = dataGridView.GetClipboardContent();
        // Check to ensure the drag started within the data.
        if (dataObject == null)
            return;
        // Do the actual drop.
        DragDropEffects allowedEffects = DragDropEffects.Copy;
        // Copy is always allowed; Link is added only when CopyDataAsDynamic is true.
        if (CopyDataAsDynamic)
            allowedEffects |= DragDropEffects.Link;
        // Two-argument call, so it resolves to Control.DoDragDrop rather than this method; it
        // blocks until the drag completes.
        DoDragDrop(dataObject, allowedEffects);
        // No more processing needed because DoDragDrop blocks until drag operation
        // is complete.
    }

    /// <summary>
    /// Retrieves a cell display text using dynamic syntax.
    /// </summary>
    [CanBeNull]
    private string GetCellTextDynamic([NotNull] DataRowEntry dataRowEntry, [NotNull] PointDataColumnDefinition dataColumnDefinition)
    {
        // Entry-based variant of the dynamic cell text; both arguments are mandatory and the
        // column must be of the Arguments kind.
        if (dataRowEntry == null)
            throw new ArgumentNullException("dataRowEntry");
        if (dataColumnDefinition == null)
            throw new ArgumentNullException("dataColumnDefinition");
        Contract.Requires(dataColumnDefinition.ColumnKind == PointDataColumnKind.Arguments);
        string result = null;
        return result;
    }

    /// <summary>
    /// Takes a point, its subscribe parameters, a selector and a list to receive identifiers; all
    /// four are mandatory.
    /// </summary>
    [CanBeNull]
    private Exception GenerateIdentifiers([NotNull] object point, [NotNull] object subscribeParameters,
        [NotNull] string resultValueSelector, [NotNull] IList<string> identifiers)
    {
        if (point == null)
            throw new ArgumentNullException("point");
        if (subscribeParameters == null)
            throw new ArgumentNullException("subscribeParameters");
        if (resultValueSelector == null)
            throw new ArgumentNullException("resultValueSelector");
        if (identifiers == null)
            throw new ArgumentNullException("identifiers");
        Exception result = null;
        return result;
    }

    /// <summary>
    /// Serializers for the identifiers of a point, one per format; each needs the point,
    /// parameters, selector and output list.
    /// </summary>
    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider",
        MessageId = "System.String.Format(System.String,System.Object)")]
    private void SerializeFriendlyFormat([NotNull] object point, [NotNull] object parameters,
        [NotNull] string resultValueSelector, [NotNull] IList<string> identifiers)
    {
        if (point == null)
            throw new ArgumentNullException("point");
        if (parameters == null)
            throw new ArgumentNullException("parameters");
        if (resultValueSelector == null)
            throw new ArgumentNullException("resultValueSelector");
        if (identifiers == null)
            throw new ArgumentNullException("identifiers");
    }

    private void SerializeIdentifiers([NotNull] object point, [NotNull] object parameters,
        [NotNull] string resultValueSelector, [NotNull] IList<string> identifiers)
    {
        if (point == null)
            throw new ArgumentNullException("point");
        if (parameters == null)
            throw new ArgumentNullException("parameters");
        if (resultValueSelector == null)
            throw new ArgumentNullException("resultValueSelector");
        if (identifiers == null)
            throw new ArgumentNullException("identifiers");
    }

    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider",
        MessageId = "System.String.Format(System.String,System.Object)")]
    private void SerializeXmlFormat([NotNull] object point, [NotNull] object parameters,
        [NotNull] string resultValueSelector, [NotNull] IList<string> identifiers)
    {
        if (point == null)
            throw new ArgumentNullException("point");
        if (parameters == null)
            throw new ArgumentNullException("parameters");
        if (resultValueSelector == null)
            throw new ArgumentNullException("resultValueSelector");
        if (identifiers == null)
            throw new ArgumentNullException("identifiers");
    }

    /// <summary>
    /// Takes a point and a selector, both mandatory.
    /// </summary>
    private bool ShouldSerializeResultValueSelector([NotNull] object point, [NotNull] string resultValueSelector)
    {
        if (point == null)
            throw new ArgumentNullException("point");
        if (resultValueSelector == null)
            throw new ArgumentNullException("resultValueSelector");
        return false;
    }

    /// <summary>
    /// Asks the command router, when one is attached, to refresh command states so the Enable
    /// methods are queried again; with no router this does nothing.
    /// </summary>
    private void UICommandStateDirty()
    {
        UICommandRouter router = uiCommandTarget1.Router;
        if (router != null)
            router.NotifyStateDirty();
    }

    /// <summary>
    /// Static cache shared by every instance of the view, keyed by object type and path elements.
    /// </summary>
    [NotNull]
    private static readonly Dictionary<TargetPathSegmentArrayCacheKey, TargetPathSegmentArrayCacheValue>
        TargetPathSegmentArrayCache =
            new Dictionary<TargetPathSegmentArrayCacheKey, TargetPathSegmentArrayCacheValue>();
}
}
