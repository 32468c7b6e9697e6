/*
 * Shows points as rows of a virtual-mode grid and lets the user read, write, subscribe to and
 * release their arguments. Each row definition gets a DataRowEntry held both in
 * _virtualDataRowEntryArray, indexed by grid row, and in _dataRowEntryDictionary, keyed by
 * definition reference. The grid requests every cell through CellValueNeeded, which resolves the
 * column's selector against the row's point, parameters or displayed arguments. Services come from
 * Connectivity, and switching Online creates the reader, writer and subscriber. CellValidating
 * parses typed values into write arguments, GetCellTextDynamic builds RTD formulas, and the file
 * commands load and save row definitions as XML.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using BriviNex.BaseLib.Internal;
using System.Xml;
using Microsoft.Extensions.DependencyInjection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.ComponentModel.Linking.Internal;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Connectivity.Point.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.CommandRouting;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Forms.Design.Utilities;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Office.Excel;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Transfer.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Serialization;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
	/// <summary>
	/// Live Point Data View.
	/// </summary>
	/// <remarks>
	/// This control displays points, and allows reading and writing their arguments. You can
	/// dynamically add and remove rows (e.g.
	/// points). Arbitrary columns can be configured to display aspects interesting for you. For
	/// example,
	/// <see cref="PointDataColumnDefinition.ColumnKind">kind of data to display</see>,
	/// whether the
	/// <see cref="PointDataColumnDefinition.ResultValueSelector"> value should be a result of the
	/// operation</see>
	/// or rather before or after its execution,
	/// or a specific
	/// <see
	///		cref="PointDataColumnDefinition.ResultValueSelector">element within the composite result value</see>
	/// .
	/// See
	/// <see langword="Columns"/>
	/// See
	/// <see langword="Rows"/>
	/// </remarks>
	[ToolboxItem(false)]
	[BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[ComVisible(false)]
	[Designable]
	[DisplayName("Live Point Data View")]
	public partial class LivePointDataView : UserControl, IServiceScope, ISupportInitialize
	{
		#region Constants

		/// <summary>
		/// Placed as the first RTD argument by GetCellTextDynamic.
		/// </summary>
		private const string RtdProgId = "BriviNex.Office.Excel.ConnectivityRtdServer";

		private const string RtdServerName = null;

		/// <summary>
		/// Public defaults that match the initial values: _onlineRuntime starts true, and the
		/// constructor sets ParseEnteredValues to true.
		/// </summary>
		public const bool DefaultOnlineDesign = false;

		public const bool DefaultOnlineRuntime = true;

		public const bool DefaultParseEnteredValues = true;

		#endregion

		#region Infrastructure

		/// <summary>
		/// Provides the row context menu, replacing any previously added dynamic items with those of the row.
		/// </summary>
		private void dataGridView_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
		{
			// Fix up context menu
			if (e.ContextMenuStrip == null)
				e.ContextMenuStrip = dataGridView.ContextMenuStrip;
			// The items are copied into a list so they can be removed while looping. Any item that
			// is not in the designer snapshot taken by the constructor was added for a row on an
			// earlier opening.
			foreach (var toolStripItem in new List<ToolStripItem>(e.ContextMenuStrip.Items.Cast<ToolStripItem>()))
			{
				if (!_initialContextMenuStripItemList.Contains(toolStripItem))
				{
					e.ContextMenuStrip.Items.Remove(toolStripItem);
				}
			}
			// The new items come from CreateRowContextMenuItems handlers for this row's
			// definition, or none when no handler returns any.
			var dynamicRowContextMenuItems = GetDynamicRowContextMenuItems(e.RowIndex);
			e.ContextMenuStrip.Items.AddRange(dynamicRowContextMenuItems.ToArray());
		}

		#endregion

		/// <summary>
		/// Set by every change to the row definition collection; cleared by a successful save, by
		/// open, by new and by QueryExit.
		/// </summary>
		private bool _documentDirty;

		/// <summary>
		/// Snapshot of the designer's menu items, taken in the constructor so that dynamic row
		/// items can be told apart and removed.
		/// </summary>
		[ItemNotNull, NotNull]
		private List<ToolStripItem> _initialContextMenuStripItemList;

		/// <summary>
		/// The size right after InitializeComponent, used by ResetSize and ShouldSerializeSize.
		/// </summary>
		private readonly Size _initialSize;

		#region Clipboard data generation

		/// <summary>
		/// Maps a grid row index to its entry. The index must be within _virtualDataRowEntryArray.
		/// </summary>
		[CanBeNull]
		internal
			string GetCellTextDynamic(int rowIndex,
				[NotNull] PointDataColumnDefinition dataColumnDefinition)
		{
			var dataRowEntry = GetDataRowEntry(rowIndex);
			return GetCellTextDynamic(dataRowEntry, dataColumnDefinition);
		}
		#endregion

		#region Mouse handling

		/// <summary>
		/// Empty means no drag is armed; MouseDown arms it only when the click lands on something
		/// already selected.
		/// </summary>
		private Rectangle _dragBoxFromMouseDown;

		/// <summary>
		/// Drags the grid's clipboard content of the selection. Link is offered in addition to Copy
		/// when CopyDataAsDynamic is set.
		/// </summary>
		private void DoDragDrop()
		{
			var dataObject = dataGridView.GetClipboardContent();
			if (dataObject is null)
				return;

			var dragDropEffects = DragDropEffects.Copy;

			if (CopyDataAsDynamic)
				dragDropEffects |= DragDropEffects.Link;

			DoDragDrop(dataObject, dragDropEffects);
		}

		/// <summary>
		/// Builds an RTD formula for one cell from the row's point, its subscribe parameters and
		/// the column's selector. If serialization throws SerializationException, the exception
		/// message is returned in clipboard text form instead of a formula.
		/// </summary>
		[CanBeNull]
		private
			string GetCellTextDynamic(
			[NotNull] DataRowEntry dataRowEntry,
			[NotNull] PointDataColumnDefinition dataColumnDefinition)
		{
			// The first two RTD arguments: the program id constant and a null server entry.
			// SerializeIdentifiers appends the topics after them.
			var identifiers = new List<string> {RtdProgId, null};

			var pointSourceDescriptor = dataRowEntry.Definition.SourceDescriptor;

			var parameters = pointSourceDescriptor.SubscribeParameters;

			var exception = GenerateIdentifiers(pointSourceDescriptor.Point, parameters, dataColumnDefinition.ResultValueSelector,
				identifiers);
			if (exception is not null)
			{
				return ExcelUtilities.GetClipboardText(exception.Message);
			}

			var formula = ExcelUtilities.FormatFormula(ExcelUtilities.FormatFunction("RTD", identifiers));

			return formula;
		}

		/// <summary>
		/// Turns a SerializationException into a return value so the caller can show its message.
		/// Other exceptions propagate.
		/// </summary>
		[CanBeNull]
		private Exception GenerateIdentifiers(
			[NotNull] object point,
			[NotNull] object subscribeParameters,
			[NotNull] string resultValueSelector,
			[ItemCanBeNull, NotNull] IList<string> identifiers)
		{
			try
			{
				SerializeIdentifiers(point, subscribeParameters, resultValueSelector, identifiers);
				return null;
			}
			catch (SerializationException exception)
			{
				return exception;
			}
		}

		/// <summary>
		/// Writes the point, then the parameters, then the selector. A part whose runtime type is
		/// exactly object is skipped. Each written part must implement IStringListSerializable, and
		/// if it does not, NotSupportedSerializationException is thrown, which makes
		/// SerializeIdentifiers fall back to XML. The flag passed to each writer is true only when
		/// no later part follows.
		/// </summary>
		private void SerializeFriendlyFormat(
			[NotNull] object point,
			[NotNull] object parameters,
			[NotNull] string resultValueSelector,
			[ItemNotNull, NotNull] IList<string> identifiers)
		{
			var pointType = point.GetType();
			bool serializePoint = pointType != typeof (object);

			var parametersType = parameters.GetType();
			bool serializeParameters = parametersType != typeof (object);

			bool serializeResultValueSelector = ShouldSerializeResultValueSelector(point, resultValueSelector);

			if (serializePoint)
			{
				var pointStringListSerializable = point as IStringListSerializable;
				if (!(point is IStringListSerializable))
				{
					throw new NotSupportedSerializationException(string.Format(Resource1.LivePointDataView_SerializeFriendlyFormat_PointDoesNotSupportStringListSerialization, pointType)).SetErrorId("BriviNex.{CC9AA269}");
				}
				pointStringListSerializable.WriteStringList(identifiers, !serializeParameters && !serializeResultValueSelector);
			}

			if (serializeParameters)
			{
				var parametersStringListSerializable = parameters as IStringListSerializable;
				if (!(parameters is IStringListSerializable))
				{
					throw new NotSupportedSerializationException(string.Format(Resource1.LivePointDataView_SerializeFriendlyFormat_ParametersDoNotSupportStringListSerialization, parametersType)).SetErrorId("BriviNex.{6159D377}");
				}
				parametersStringListSerializable.WriteStringList(identifiers, !serializeResultValueSelector);
			}

			if (serializeResultValueSelector)
			{
				identifiers.Add(resultValueSelector);
			}
		}

		/// <summary>
		/// Example: a point type with the aliases P and PointA is named PointA. If friendly
		/// serialization is off or throws NotSupportedSerializationException, the name becomes
		/// PointA/xml. When the splitter returns a length list, '#' and the formatted spans are
		/// appended to the main identifier, which is followed by the split identifiers.
		/// </summary>
		private void SerializeIdentifiers(
			[NotNull] object point,
			[NotNull] object parameters,
			[NotNull] string resultValueSelector,
			[ItemCanBeNull, NotNull] IList<string> identifiers)
		{
			var pointType = point.GetType();

			// Get the longest alias or the full type name
			string pointTypeAlias = null;
			if (_typeAliasing is not null)
			{
				// The longest alias wins; with no aliases FirstOrDefault gives null, and the full
				// type name is used.
				pointTypeAlias = _typeAliasing.GetAliases(pointType).OrderByDescending(s => s.Length).FirstOrDefault();
			}
			var pointTypeName = pointTypeAlias ?? pointType.FullName;

			// Try the RTD-friendly format first, and fall back to the XML format
			var rtdIdentifierFormat = "";
			var otherIdentifiers = new List<string>();
			bool useXmlFormat = true;
			if (this.UseRtdFriendlyFormat)
			{
				try
				{
					SerializeFriendlyFormat(point, parameters, resultValueSelector, otherIdentifiers);
					useXmlFormat = false;
				}
				catch (NotSupportedSerializationException)
				{
					// Do nothing
				}
			}
			if (useXmlFormat)
			{
				rtdIdentifierFormat = "xml";
				// The friendly writer may have added entries before it threw, so the list is
				// emptied before the XML output.
				otherIdentifiers.Clear();
				SerializeXmlFormat(point, parameters, resultValueSelector, otherIdentifiers);
			}

			var mainIdentifier = pointTypeName;
			if (!string.IsNullOrEmpty(rtdIdentifierFormat))
				mainIdentifier += "/" + rtdIdentifierFormat;

			// Do the identifier splitting
			List<int> lengths;
			List<string> subsequentIdentifiers;
			RtdUtilities.SplitIdentifiersByLength(otherIdentifiers, out lengths, out subsequentIdentifiers);

			string identifierSpans = mainIdentifier;
			if (lengths is not null)
			{
				string identifierSpansSuffix = RtdUtilities.FormatIdentifierSpans(lengths);
				identifierSpans += "#" + identifierSpansSuffix;
			}

			identifiers.Add(identifierSpans);
			identifiers.AddRange(subsequentIdentifiers);
		}

		/// <summary>
		/// XML-serializes the point and the parameters under the element names Point and
		/// Parameters, using namespaces from the connectivity's hints when there are any, and then
		/// adds the selector when it differs from the default.
		/// </summary>
		private void SerializeXmlFormat(
			[NotNull] object point,
			[NotNull] object parameters,
			[NotNull] string resultValueSelector,
			[ItemNotNull, NotNull] IList<string> identifiers)
		{
			// Find the XML serialization hints
			List<XmlQualifiedName> namespaces = null;
			if (_xmlSerializationHints is not null)
			{
				namespaces = _xmlSerializationHints.Namespaces.ToList();
			}

			if (point.GetType() != typeof (object))
			{
				identifiers.SerializeXml("Point", point, namespaces);
			}

			if (parameters.GetType() != typeof(object))
			{
				identifiers.SerializeXml("Parameters", parameters, namespaces);
			}

			if (ShouldSerializeResultValueSelector(point, resultValueSelector))
			{
				identifiers.Add(resultValueSelector);
			}
		}

		/// <summary>
		/// Decides whether the selector must travel with the identifiers. It compares against the
		/// default selector of the arguments type, taken from the subscribe service or else from
		/// the read service. With neither service it always returns true.
		/// </summary>
		private bool ShouldSerializeResultValueSelector([NotNull] object point, [NotNull] string resultValueSelector)
		{
			// First try the subscribe service
			IOperatePointService operateService = this.SubscribePointService;

			// Nope? then to a read service
			if (operateService is null)
				operateService = this.ReadPointService;

			// Still nothing? assume we need to serialize
			if (operateService is null)
				return true;

			var resultValueSelectorDefault = ResultValueSelector.GetDefault(operateService.GetArgumentsType(point.GetType()));
			return resultValueSelector != resultValueSelectorDefault;
		}

		#endregion

		#region "Online" command implementation

		/// <summary>
		/// Tells the command target to query the Enable methods again so that menu states follow
		/// the data.
		/// </summary>
		private void UICommandStateDirty()
		{
			uiCommandTarget1.CommandStateDirty();
		}

		/// <summary>
		/// Any DisplayAttribute on a member makes it a column, whatever the attribute's settings;
		/// otherwise defaultDisplay decides. ManageDataColumns passes false, so only members with
		/// the attribute become columns.
		/// </summary>
		private static bool DisplayField([NotNull] MemberInfo memberInfo, bool defaultDisplay)
		{
			var displayAttribute = memberInfo.GetCustomAttribute<DisplayAttribute>(true);
			// ReSharper disable once MergeIntoPattern
			if (displayAttribute is null)
				return defaultDisplay;
			return true; // Okay, we will show this property as a column
		}

		/// <summary>
		/// Opens the property editor for DataColumnDefinitionCollection with a runtime service
		/// provider for this control. Edits reach the grid through CollectionChanged.
		/// </summary>
		[UsedImplicitly]
		[UIExecuteCommand("CustomizeColumns")]
		protected void ExecuteCustomizeColumns()
		{
			UITypeEditorUtilities.EditProperty(new RuntimeServiceProvider(this), this, nameof(DataColumnDefinitionCollection));
		}
		#endregion

		#region Infrastructure

		/// <summary>
		/// Read by CellValidating. When false, typed strings are stored as they are, without
		/// ParseFormattedValueString.
		/// </summary>
		[DefaultValue(true)]
		[Description("Determines whether the entered values will be parsed before use.")]
		[DisplayName("Parse Entered Values")]
		[BaseLib.Testing.PropertyBehavior(true)]
		[BaseLib.Testing.ValidValue(false)]
		[BaseLib.Testing.ValidValue(true)]
		public bool ParseEnteredValues { get; set; }

		#endregion

		#region Properties

		[DefaultValue(true)]
		[Description(
			"Determines whether the values will be copied to the clipboard in Excel format."
		)]
		[DisplayName("Copy In Excel Format")]
		public bool CopyInExcelFormat { get; set; } = true;

		/// <summary>
		/// Read by DoDragDrop, which adds Link to the allowed drag effects when it is set.
		/// </summary>
		[DefaultValue(true)]
		[Description(
			"Determines whether the dynamic values will be pasted as dynamic."
		)]
		[DisplayName("Copy Data As Dynamic")]
		public bool CopyDataAsDynamic { get; set; } = true;

		/// <summary>
		/// Read by SerializeIdentifiers. When false, the XML format is used directly.
		/// </summary>
		[DefaultValue(true)]
		[Description(
			"Generate RTD identifiers in friendly format if possible."
		)]
		[DisplayName("Use RTD-friendly Format")]
		public bool UseRtdFriendlyFormat { get; set; } = true;

		/// <summary>
		/// Changing the connectivity while online throws via RequiresState, so the services never
		/// change under an active reader, writer or subscriber. Setting the same reference does
		/// nothing.
		/// </summary>
		[DefaultValue(null)]
		[Description("The connectivity to use with this live point data view.")]
		[DisplayName("Connectivity")]
		[BaseLib.Testing.PropertyBehavior(true)]
		[TypeConverter(typeof(ReferenceConverter))]
		[CanBeNull]
		public IConnectivity? Connectivity
		{
			get { return _connectivity; }
			set
			{
				Always.RequiresState(!Online, "The connectivity cannot be changed while the live point data view is online.");
				if (ReferenceEquals(value, _connectivity))
					return;

				var oldConnectivity = _connectivity;
				_connectivity = value;
				OnConnectivityChange(oldConnectivity);
			}
		}

		/// <summary>
		/// Passes straight through to the grid's SelectionMode.
		/// </summary>
		[DefaultValue(DataGridViewSelectionMode.RowHeaderSelect)]
		[Description("Gets or sets a value indicating how the cells of the data grid can be selected.")]
		[DisplayName("Grid Selection Mode")]
		public DataGridViewSelectionMode GridSelectionMode
		{
			get { return dataGridView.SelectionMode; }
			set { dataGridView.SelectionMode = value; }
		}
		#endregion

		[CanBeNull]
		private IConnectivity? _connectivity;

		#region Private member variables

		/// <summary>
		/// Supplies type aliases for RTD identifiers; null when the connectivity does not offer
		/// them.
		/// </summary>
		[CanBeNull]
		private ITypeAliasing? _typeAliasing;

		[CanBeNull]
		private IXmlSerializationHints? _xmlSerializationHints;

		/// <summary>
		/// Placeholder definitions recorded by InitializeDataColumns. They are set to null once
		/// ManageDataColumns removes them.
		/// </summary>
		[CanBeNull]
		private PointDataColumnDefinition? _initialArgumentsDataColumnDefinition;

		[CanBeNull]
		private PointDataColumnDefinition? _initialParametersDataColumnDefinition;

		[CanBeNull]
		private PointDataColumnDefinition? _initialPointDataColumnDefinition;

		/// <summary>
		/// Current online state; changed only through Online so that OnOnlineChanged runs.
		/// </summary>
		private bool _online;

		private bool _onlineDesign;

		private bool _onlineRuntime = true;

		/// <summary>
		/// Column definitions. The constructor hooks CollectionChanged, which creates and removes
		/// the matching grid columns.
		/// </summary>
		[NotNull, ItemNotNull]
		private readonly PointDataColumnDefinitionCollection _dataColumnDefinitionCollection =
			new PointDataColumnDefinitionCollection();

		/// <summary>
		/// Types whose members have already produced columns, so each type is reflected only once
		/// until InitializeDataColumns clears the set.
		/// </summary>
		[NotNull, ItemNotNull] private readonly HashSet<Type> _dataColumnsAlreadyManagedTypes =
			new HashSet<Type>();

		/// <summary>
		/// Subscription handle per row definition, compared by reference. A definition is present
		/// only while its row is subscribed.
		/// </summary>
		[NotNull, ElementsCanBeNull]
		private readonly Dictionary<PointDataRowDefinition, object?> _handleDictionary =
			new Dictionary<PointDataRowDefinition, object?>(ReferenceEqualityComparer<PointDataRowDefinition>.Default);

		/// <summary>
		/// Row definitions. The constructor hooks CollectionChanged, which adds and removes grid
		/// rows and entries.
		/// </summary>
		[NotNull, ItemNotNull] private readonly PointDataRowDefinitionCollection _dataRowDefinitionCollection =
			new PointDataRowDefinitionCollection();

		/// <summary>
		/// -1 means no row count is waiting to be restored after the columns were cleared.
		/// </summary>
		private int _dataRowCountBeforeColumnsCleared = -1;
		/// <summary>
		/// Holds the same entries as _virtualDataRowEntryArray, but looked up by definition
		/// reference rather than by row index.
		/// </summary>
		[NotNull, ElementsNotNull]
		private readonly Dictionary<PointDataRowDefinition, DataRowEntry> _dataRowEntryDictionary = new Dictionary<PointDataRowDefinition, DataRowEntry>(ReferenceEqualityComparer<PointDataRowDefinition>.Default);

		/// <summary>
		/// Values the user typed that could not be stored, keyed by row entry and column
		/// definition, so CellValueNeeded can show them again.
		/// </summary>
		[NotNull, ElementsCanBeNull]
		private readonly Dictionary<Tuple<DataRowEntry, PointDataColumnDefinition>, object?> _cellInvalidFormattedValueDictionary = new Dictionary<Tuple<DataRowEntry, PointDataColumnDefinition>, object?>();

		/// <summary>
		/// Guards the row array, the entry dictionary and the column lookups across the grid
		/// handlers and the subscription callbacks.
		/// </summary>
		[NotNull]
		private readonly object _serialize = new object();

		/// <summary>
		/// Grid row index equals array index, and each entry's RowIndex equals its position;
		/// AddRows and RemoveRows keep both in step.
		/// </summary>
		[ItemNotNull, NotNull]
		private DataRowEntry[] _virtualDataRowEntryArray = Array.Empty<DataRowEntry>();
		#endregion

		#region Implementation

		/// <summary>
		/// Designer reset: clearing raises Reset, which removes every grid column.
		/// </summary>
		private void ResetDataColumnDefinitionCollection()
		{
			DataColumnDefinitionCollection.Clear();
		}

		/// <summary>
		/// The columns are serialized only when they differ from the three defaults, compared
		/// element by element.
		/// </summary>
		private bool ShouldSerializeDataColumnDefinitionCollection()
		{
			return !DataColumnDefinitionCollection.SequenceEqual(DefaultDataColumnDefinitionCollection);
		}
		#endregion

		#region Live connection & source handling

		/// <summary>
		/// OnOnlineChanged runs only on an actual change, so setting the same value twice does not
		/// resubscribe.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Online
		{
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
		/// Stored always, but applied to Online only in design mode; EndInit applies it as well.
		/// </summary>
		[DefaultValue(false), Description("Indicates whether the design is made in online mode.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DisplayName("Online Design"), EditorBrowsable(EditorBrowsableState.Never)]
		public bool OnlineDesign
		{
			[EditorBrowsable(EditorBrowsableState.Never)]
			get { return _onlineDesign; }
			[EditorBrowsable(EditorBrowsableState.Never)]
			set
			{
				_onlineDesign = value;

				if (this.DesignMode)
				{
					this.Online = _onlineDesign;
				}
			}
		}

		/// <summary>
		/// Stored always, but applied to Online only outside design mode; EndInit applies it as
		/// well.
		/// </summary>
		[DefaultValue(true)]
		[Description("Determines whether the control is online when in runtime mode.")]
		[DisplayName("Online Runtime")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OnlineRuntime
		{
			[EditorBrowsable(EditorBrowsableState.Never)]
			get { return _onlineRuntime; }
			[EditorBrowsable(EditorBrowsableState.Never)]
			set
			{
				_onlineRuntime = value;

				if (!this.DesignMode)
				{
					this.Online = _onlineRuntime;
				}
			}
		}

		[Description("Raised when the Online property changes a value."), DisplayName("Online Changed")]
		[field: NonSerialized]
		public event EventHandler OnlineChanged;

		/// <summary>
		/// The Online menu item uses CheckOnClick, and its checked state arrives here as the new
		/// value.
		/// </summary>
		[UsedImplicitly]
		[UIExecuteCommand("Online")]
		protected void ExecuteOnline(bool online)
		{
			this.Online = online;
		}

		/// <summary>
		/// Always enabled; the out value gives the menu item its checked state.
		/// </summary>
		[UsedImplicitly]
		[UICheckCommandEnabled("Online")]
		protected bool EnableOnline(out bool value)
		{
			value = Online;
			return true;
		}

		/// <summary>
		/// Set only by OnConnectivityChange. The change hooks below are empty.
		/// </summary>
		[CanBeNull]
		private IReadPointService? ReadPointService
		{
			[Pure]
			get { return this._readPointService; }
			set
			{
				if (ReferenceEquals(value, _readPointService))
					return;
				var oldValue = _readPointService;
				_readPointService = value;
				OnReadPointServiceChange(oldValue);
			}
		}

		[CanBeNull]
		private ISubscribePointService? SubscribePointService
		{
			[Pure]
			get { return this._subscribePointService; }
			set
			{
				if (ReferenceEquals(value, _subscribePointService))
					return;
				var oldValue = _subscribePointService;
				_subscribePointService = value;
				OnSubscribePointServiceChange(oldValue);
			}
		}

		[CanBeNull]
		private IWritePointService? WritePointService
		{
			[Pure]
			get { return this._writePointService; }
			set
			{
				if (ReferenceEquals(value, _writePointService))
					return;
				var oldValue = _writePointService;
				_writePointService = value;
				OnWritePointServiceChange(oldValue);
			}
		}
		#endregion

		[CanBeNull]
		private ICreateParametersService? _createParametersService;

		[CanBeNull]
		private IPointReader? _pointReader;

		[CanBeNull]
		private IPointSubscriber? _pointSubscriber;

		[CanBeNull]
		private IPointWriter? _pointWriter;

		[CanBeNull]
		private IReadPointService? _readPointService;

		[CanBeNull]
		private ISubscribePointService? _subscribePointService;

		[CanBeNull]
		private IWritePointService? _writePointService;

		/// <summary>
		/// Refetches every service from the new connectivity. A null connectivity clears them all.
		/// </summary>
		private void OnConnectivityChange([CanBeNull] IConnectivity? oldValue)
		{
			_createParametersService = _connectivity?.GetService<ICreateParametersService>();

			ReadPointService = _connectivity?.GetService<IReadPointService>();
			SubscribePointService = _connectivity?.GetService<ISubscribePointService>();
			WritePointService = _connectivity?.GetService<IWritePointService>();
			_typeAliasing = _connectivity?.GetService<ITypeAliasing>();
			_xmlSerializationHints = _connectivity?.GetService<IXmlSerializationHints>();
		}

		/// <summary>
		/// Recreates the reader and writer on every toggle, even when going offline. With a
		/// subscribe service, going online creates a subscriber, hooks its event and subscribes all
		/// rows. Going offline unhooks, unsubscribes and drops the subscriber. Command states and
		/// the OnlineChanged event follow in both cases.
		/// </summary>
		private void OnOnlineChanged()
		{
			_pointReader = ReadPointService?.CreateReader();
			_pointWriter = WritePointService?.CreateWriter();

			if (this.SubscribePointService is not null)
			{
				if (this.Online)
				{
					_pointSubscriber = this.SubscribePointService.CreateSubscriber();
					_pointSubscriber.PointChanged += PointSubscriberOnPointChanged;
					SubscribeAllRows();
				}
				else
				{
					_pointSubscriber.PointChanged -= PointSubscriberOnPointChanged;
					UnsubscribeAllRows();
					_pointSubscriber = null;
				}
			}

			UICommandStateDirty();
			RaiseOnlineChanged(EventArgs.Empty);
		}

		private void OnReadPointServiceChange([CanBeNull] IReadPointService? oldValue)
		{
		}

		private void OnSubscribePointServiceChange([CanBeNull] ISubscribePointService? oldValue)
		{
		}

		private void OnWritePointServiceChange([CanBeNull] IWritePointService? oldValue)
		{
		}

		/// <summary>
		/// Subscriber callback; SetEventArgs finds the row from the state object passed to
		/// Subscribe.
		/// </summary>
		private void PointSubscriberOnPointChanged(
			[NotNull] object sender, [NotNull] PointChangedEventArgs pointChangedEventArgs)
		{
			SetEventArgs(pointChangedEventArgs);
		}

		private void RaiseOnlineChanged([NotNull] EventArgs e)
		{
			OnlineChanged?.Invoke(this, e);
		}

		/// <summary>
		/// The snapshot lets SubscribeRows add to _handleDictionary while the rows are being
		/// enumerated.
		/// </summary>
		private void SubscribeAllRows()
		{
			// The array is a snapshot of the current entries
			var array = _dataRowEntryDictionary.Values.ToArray();
			SubscribeRows(array);
		}

		/// <summary>
		/// Subscribes each row that has subscribe arguments in one frozen batch. The row entry is
		/// passed as the state so SetEventArgs can find the row, and the returned handle is stored
		/// for UnsubscribeRows.
		/// </summary>
		private void SubscribeRows([NotNull] IEnumerable<DataRowEntry> dataRowEntries)
		{
			var dataRowEntriesList = dataRowEntries.ToList();
			_pointSubscriber.OptimizedFreezePerformAndThaw(dataRowEntriesList.Count,
			() =>
			{
				foreach (var dataRowEntry in dataRowEntries)
				{
					var pointDataRowDefinition = dataRowEntry.Definition;
					var arguments = dataRowEntry.SubscribeArguments;
					// A null value means the subscribe service did not support the point type when
					// the row was added.
					if (arguments is not null)
					{
						var pointSourceDescriptor = pointDataRowDefinition.SourceDescriptor;
						var subscribeParameters = pointSourceDescriptor.SubscribeParameters;
						var handle = _pointSubscriber.Subscribe(dataRowEntry, pointSourceDescriptor.Point, subscribeParameters,
							arguments);
						_handleDictionary.AddNew(pointDataRowDefinition, handle);
					}
				}
			}
			);
		}

		private void UnsubscribeAllRows()
		{
			// The list creation is required because _handleDictionary is changed at enumeration inside
			var pointDataRowDefinitionList = _handleDictionary.Keys.ToList();
			UnsubscribeRows(pointDataRowDefinitionList);
		}

		/// <summary>
		/// Collects and removes the handles first, then unsubscribes them in one frozen batch.
		/// Definitions without a stored handle are ignored.
		/// </summary>
		private void UnsubscribeRows([NotNull] IEnumerable<PointDataRowDefinition> pointDataRowDefinitions)
		{
			var handleList = new List<object?>();
			foreach (var pointDataRowDefinition in pointDataRowDefinitions)
			{
				object handle;
				if (_handleDictionary.TryGetValue(pointDataRowDefinition, out handle))
				{
					handleList.Add(handle);
					_handleDictionary.RemoveExisting(pointDataRowDefinition);
				}
			}

			_pointSubscriber.OptimizedFreezePerformAndThaw(handleList.Count,
			() =>
			{
				foreach (var handle in handleList)
				{
					_pointSubscriber.Unsubscribe(handle);
				}
			}
			);
		}

		#region Edit commands

		/// <summary>
		/// Enabled when cells are selected and the grid's clipboard copy mode is not Disable.
		/// </summary>
		[UsedImplicitly]
		[UICheckCommandEnabled("EditCopy")]
		protected bool EnableEditCopy()
		{
			return dataGridView.SelectedCells.Count != 0 &&
				dataGridView.ClipboardCopyMode != DataGridViewClipboardCopyMode.Disable;
		}

		/// <summary>
		/// Requires whole selected rows; selected cells alone do not enable delete.
		/// </summary>
		[UsedImplicitly]
		[UICheckCommandEnabled("EditDelete")]
		protected bool EnableEditDelete()
		{
			return dataGridView.SelectedRows.Count != 0;
		}

		/// <summary>
		/// A NotSupportedException from the grid is shown in an error box and nothing is copied.
		/// </summary>
		[UsedImplicitly]
		[UIExecuteCommand("EditCopy")]
		protected void ExecuteEditCopy()
		{
			DataObject dataObject;
			try
			{
				dataObject = dataGridView.GetClipboardContent();
			}
			catch (NotSupportedException exception)
			{
				ErrorBox.ShowText(this, Resource1.LivePointDataView_ExecuteEditCopy_Error_Caption, exception.Message ?? "");
				return;
			}

			if (dataObject is not null)
				Clipboard.SetDataObject(dataObject);
		}

		/// <summary>
		/// Deletion works on the row definition collection. Its CollectionChanged handler then
		/// removes the grid rows and entries.
		/// </summary>
		[UsedImplicitly]
		[UIExecuteCommand("EditDelete")]
		protected void ExecuteEditDelete()
		{
			// C# locks are reentrant on the same thread, so the row handlers that take _serialize
			// again can run inside this block.
			lock (_serialize)
			{
				// Everything is selected, simply remove all rows
				if (dataGridView.AreAllCellsSelected(true))
				{
					_dataRowDefinitionCollection.Clear();
					return;
				}

				var selectedRowList = dataGridView.SelectedRows.Cast<DataGridViewRow>().ToList();
				if (selectedRowList.Count == 0)
					return;

				var dataRowEntries = GetDataRowEntries(selectedRowList);
				// Maps the selected grid rows to their entries and removes their definitions,
				// which raises Remove for RemoveRows.
				_dataRowDefinitionCollection.RemoveRange(dataRowEntries.Select(entry => entry.Definition));
			}
		}

		[UsedImplicitly]
		[UIExecuteCommand("EditSelectAll")]
		protected void ExecuteEditSelectAll()
		{
			dataGridView.SelectAll();
		}

		[UsedImplicitly]
		[UIExecuteCommand("EditSelectNone")]
		protected void ExecuteEditSelectNone()
		{
			dataGridView.ClearSelection();
		}
		#endregion

		#region Mouse-down selection

		/// <summary>
		/// True between a left-button press and its release. SelectionChanged uses it to hold back
		/// the click's own selection change.
		/// </summary>
		private bool _mouseDownSelection;

		/// <summary>
		/// The selection the click produced, applied on mouse up.
		/// </summary>
		[CanBeNull]
		private SelectionRecord _newSelection;

		[CanBeNull]
		private SelectionRecord _oldSelection;

		/// <summary>
		/// Set while RestoreSelection changes the selection, so SelectionChanged does not save or
		/// restore again.
		/// </summary>
		private bool _restoringSelection;

		/// <summary>
		/// Handles the <see
		///		cref="Control.MouseDown">UserControl.MouseDown</see>
		/// event.
		/// </summary>
		private void dataGridView_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
		{
			// Only the left button takes part in selection holding and dragging.
			if ((e.Button & MouseButtons.Left) == 0)
				return;

			_oldSelection = SaveSelection();
			_mouseDownSelection = true;
			// Get the indexes of the item the mouse is below.
			DataGridView.HitTestInfo hitTestInfo = dataGridView.HitTest(e.X, e.Y);
			// True when the click lands on an already selected cell, column header or row header.
			// Only then is a drag box armed; anywhere else clears it.
			bool shouldResetDragBox;
			switch (hitTestInfo.Type)
			{
				case DataGridViewHitTestType.Cell:
					// If the user clicked on one of the selected cells, do not lose the current selection
					shouldResetDragBox = dataGridView.SelectedCells.Cast<DataGridViewCell>().Any(cell =>
					cell.RowIndex == hitTestInfo.RowIndex && cell.ColumnIndex == hitTestInfo.ColumnIndex);
					break;
				case DataGridViewHitTestType.ColumnHeader:
					// If the user clicked on one of the selected columns, do not lose the current selection
					shouldResetDragBox = dataGridView.SelectedColumns.Cast<DataGridViewColumn>().Any(column =>
						column.Index == hitTestInfo.ColumnIndex);
					break;
				case DataGridViewHitTestType.RowHeader:
					// If the user clicked on one of the selected row (headers), do not lose the current selection
					shouldResetDragBox = dataGridView.SelectedRows.Cast<DataGridViewRow>().Any(row =>
						row.Index == hitTestInfo.RowIndex);
					break;
				default:
					shouldResetDragBox = false;
					break;
			}
			if (!shouldResetDragBox)
			{
				_dragBoxFromMouseDown = Rectangle.Empty;
				return;
			}
			// Remember when the mouse left button was pressed.
			Size dragSize = SystemInformation.DragSize;
			// The box is centred on the click. Example: a 4 by 4 drag size at (100, 50) gives a
			// box from (98, 48) that is 4 by 4.
			_dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width/2), e.Y - (dragSize.Height/2)), dragSize);
		}

		/// <summary>
		/// Starts a drag once the mouse leaves the armed box with the left button held.
		/// </summary>
		private void dataGridView_MouseMove([NotNull] object sender, [NotNull] MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Left) == 0)
				return;

			// If the mouse moves outside the rectangle, start the drag.
			if ((_dragBoxFromMouseDown != Rectangle.Empty) &&
				!_dragBoxFromMouseDown.Contains(e.X, e.Y))
			{
				DoDragDrop();
			}
		}

		/// <summary>
		/// Applies the selection the click would have made, now that no drag started during the
		/// press.
		/// </summary>
		private void dataGridView_MouseUp([NotNull] object sender, [NotNull] MouseEventArgs e)
		{
			if (_mouseDownSelection)
			{
				if (_newSelection is not null)
				{
					RestoreSelection(_newSelection);
					_newSelection = null;
				}
				_mouseDownSelection = false;
			}
		}

		/// <summary>
		/// During a press, the new selection is saved and the old one put back at once, so a drag
		/// carries the previously selected cells. Command states are refreshed for every selection
		/// change.
		/// </summary>
		private void dataGridView_SelectionChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			if (!_restoringSelection && _mouseDownSelection)
			{
				_newSelection = SaveSelection();
				if (_oldSelection is not null)
				{
					RestoreSelection(_oldSelection);
					_oldSelection = null;
				}
			}

			UICommandStateDirty();
		}

		/// <summary>
		/// The flag is reset in finally, so an exception while selecting cannot leave
		/// SelectionChanged disabled.
		/// </summary>
		private void RestoreSelection([NotNull] SelectionRecord selectionRecord)
		{
			_restoringSelection = true;
			try
			{
				dataGridView.ClearSelection();

				selectionRecord.CellList.ForEach(cell => cell.Selected = true);
				selectionRecord.RowList.ForEach(row => row.Selected = true);
				selectionRecord.ColumnList.ForEach(column => column.Selected = true);
			}
			finally
			{
				_restoringSelection = false;
			}
		}

		/// <summary>
		/// Copies the selected cells, rows and columns into lists so they outlive the grid's
		/// selection collections.
		/// </summary>
		[NotNull]
		private SelectionRecord SaveSelection()
		{
			var selectionRecord = new SelectionRecord();
			selectionRecord.CellList.AddRange(dataGridView.SelectedCells.Cast<DataGridViewCell>());
			selectionRecord.RowList.AddRange(dataGridView.SelectedRows.Cast<DataGridViewRow>());
			selectionRecord.ColumnList.AddRange(dataGridView.SelectedColumns.Cast<DataGridViewColumn>());
			return selectionRecord;
		}

		private class SelectionRecord
		{
			[UsedImplicitly]
			private void ObjectInvariant()
			{
			}

			[ItemNotNull, NotNull]
			public List<DataGridViewCell> CellList { get; } = new List<DataGridViewCell>();

			[ItemNotNull, NotNull]
			public List<DataGridViewColumn> ColumnList { get; } = new List<DataGridViewColumn>();

			[ItemNotNull, NotNull]
			public List<DataGridViewRow> RowList { get; } = new List<DataGridViewRow>();
		}
		#endregion

		/// <summary>
		/// InitializeComponent must run first, because the menu snapshot and the grid hooks need
		/// the designer fields.
		/// </summary>
		public LivePointDataView()
		{
			InitializeComponent();

			_initialContextMenuStripItemList = new List<ToolStripItem>(contextMenuStrip1.Items.Cast<ToolStripItem>());
			_initialSize = this.Size;

			// When the grid handle goes away, every row is removed and unsubscribed; the row
			// definitions themselves are kept.
			dataGridView.HandleDestroyed += DataGridViewOnHandleDestroyed;
			// This is essential - it makes the ghostly screen refreshes when selecting/deselecting controls go away
			dataGridView.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dataGridView, true, null);

			AutoManageArgumentsColumns = true;
			ParseEnteredValues = true;

			// Not the most comfortable way to do it, but we should not expose these two events from the object model
			_dataColumnDefinitionCollection.CollectionChanged +=
				DataColumnDefinitionCollectionOnCollectionChanged;
			_dataRowDefinitionCollection.CollectionChanged +=
				DataRowDefinitionCollectionOnCollectionChanged;

			// The collection hooks are attached before this call, so the default definitions
			// create their grid columns through the handler.
			InitializeDataColumns();
		}

		/// <summary>
		/// Takes the first part of the column's selector as an element path and asks for a linking
		/// target on the arguments object. It returns false when linking throws
		/// MemberLinkingException. The target may still come back null when the member offers no
		/// access in the requested direction.
		/// </summary>
		private static bool DetermineArgumentLinkingTarget(ArgumentDirections argumentDirections, [NotNull] object arguments, [NotNull] PointDataColumnDefinition dataColumnDefinition, out ArgumentDirections effectiveDirections, [CanBeNull] out LinkingTarget? argumentLinkingTarget)
		{
			effectiveDirections = 0;
			argumentLinkingTarget = null;

			// Get target path string
			ResultValueSelector.Parse(dataColumnDefinition.ResultValueSelector, out var displayName, out var _);

			// Get relative element path
			var elementPath = ElementPath.ElementsFromPath(displayName).ToArray();

			// Check directions and make linking target
			try
			{
				ArgumentLinkingUtilities.MakeArgumentLinkingTarget(argumentDirections, arguments, elementPath, false, out effectiveDirections, out argumentLinkingTarget);
			}
			catch (MemberLinkingException)
			{
				// NOP
				return false;
			}

			return true;
		}

		#region Value parsing

		/// <summary>
		/// Example: [3]{a,b,c} gives the array a, b, c, and {x, y} gives x and " y", since elements
		/// are not trimmed. [0]{} gives an empty array, and 42 is returned unchanged as a string. A
		/// length prefix that does not match the element count, or a missing closing brace, throws
		/// FormatException, which CellValidating shows as a cell error.
		/// </summary>
		[CanBeNull]
		[Throws(typeof(FormatException))]
		protected virtual object? ParseFormattedValueString([NotNull] string formattedValueString)
		{
			Always.RequiresNotNull(formattedValueString, nameof(formattedValueString));

			// Optional array length prefix, e.g. "[3]{a,b,c}"
			int length = -1;
			if (formattedValueString.StartsWith("[", StringComparison.CurrentCulture))
			{
				int closingIndex = formattedValueString.IndexOf("]", StringComparison.CurrentCulture);
				if (closingIndex < 0)
					throw new FormatException("Array dimensions must be terminated by ']'.").SetErrorId("BriviNex.{BA56C0C8}");

				// The text between the brackets is read as an invariant-culture integer.
				string lengthString = formattedValueString.Mid(1, closingIndex - 1).Trim();
				if (!lengthString.IsEmpty())
				{
					if (!int.TryParse(lengthString, NumberStyles.Integer, CultureInfo.InvariantCulture, out length))
						throw new FormatException("Cannot parse array dimensions.").SetErrorId("BriviNex.{8E180510}");
					if (length < 0)
						throw new FormatException("Length must not be negative.").SetErrorId("BriviNex.{7FFDDF00}");

					formattedValueString = formattedValueString.Mid(closingIndex + 1).TrimStart();
					if (!formattedValueString.StartsWith("{", StringComparison.CurrentCulture))
						throw new FormatException("Array dimensions must be followed by '{'.").SetErrorId("BriviNex.{BA583FE8}");
				}
			}

			// Not an array, use the string as is
			if (!formattedValueString.StartsWith("{", StringComparison.CurrentCulture))
				return formattedValueString;

			if (!formattedValueString.EndsWith("}", StringComparison.CurrentCulture))
				throw new FormatException("Array value string must end with '}'.").SetErrorId("BriviNex.{1E634892}");

			string[] elements = formattedValueString.Substring(1, formattedValueString.Length - 2).Split(new[] {','}, StringSplitOptions.None);
			// Braces with nothing between them split into one blank element. It becomes an empty
			// array only when the prefix asked for length 0.
			if (length == 0 && elements.Length == 1 && string.IsNullOrWhiteSpace(elements[0]))
				elements = Array.Empty<string>();

			if (length != -1 && elements.Length != length)
				throw new FormatException("Array does not have the correct length.").SetErrorId("BriviNex.{578DD77D}");

			return elements;
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// Marshals the action to the grid's thread when InvokeIfRequired finds that needed;
		/// otherwise it runs the action directly.
		/// </summary>
		private static void SynchronizeAction([NotNull] ISynchronizeInvoke synchronizeInvoke, [NotNull] Action action)
		{
			synchronizeInvoke.InvokeIfRequired(action);
		}
		#endregion

		#region Data columns & rows

		[Description("The data columns displayed by this view."), DisplayName("Data Column Definition Collection")]
		[ItemNotNull, NotNull]
		public PointDataColumnDefinitionCollection DataColumnDefinitionCollection
		{
			get { return this._dataColumnDefinitionCollection; }
		}

		/// <summary>
		/// Equals the grid's row count, which in virtual mode equals the length of
		/// _virtualDataRowEntryArray.
		/// </summary>
		[DefaultValue(0)]
		[Description("Gets the number of data rows displayed.")]
		[DisplayName("Data Row Count")]
		public int DataRowCount
		{
			[Pure]
			get
			{
				return dataGridView.RowCount;
			}
			// Setting the count directly cancels any pending restore from AddColumns, so an older
			// saved count cannot overwrite this one.
			private set
			{
				// We want the row count after adding a column to be the very last step of the update
				_dataRowCountBeforeColumnsCleared = -1;
				dataGridView.RowCount = value;
			}
		}

		[Description("The arguments defining the points displayed."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DisplayName("Data Row Definition Collection")]
		[ItemNotNull, NotNull]
		public PointDataRowDefinitionCollection DataRowDefinitionCollection => _dataRowDefinitionCollection;

		#endregion

		#region Rows

		/// <summary>
		/// Generates columns for the new points first, then appends entries under the lock, giving
		/// each entry read, write and subscribe arguments from the current services. The grid row
		/// count grows to match. When online with a subscribe service, only the new entries are
		/// subscribed afterwards.
		/// </summary>
		private void AddRows([NotNull, ItemNotNull] PointDataRowDefinition[] dataRowDefinitionArray)
		{
			// Determine the number of rows to be added
			int count = dataRowDefinitionArray.Length;
			if (count == 0)
				return;

			// Manage the columns
			dataRowDefinitionArray.Select(definition => (object)definition.SourceDescriptor.Point).ForEach(ManageDataColumns);

			// Cache some values
			var online = this.Online;
			// Collects the new entries only when online, because only then are they subscribed.
			DataRowEntry[]? newDataRowEntries = null;
			if (online)
				newDataRowEntries = new DataRowEntry[count];

			lock (_serialize)
			{
				// New rows go at the end. Example: three existing rows plus two new ones gives
				// rows 3 and 4 and a count of 5.
				int oldRowCount = _virtualDataRowEntryArray.Length;
				int newRowCount = oldRowCount + count;
				Array.Resize(ref _virtualDataRowEntryArray, newRowCount);

				for (int localIndex = 0; localIndex < count; localIndex++)
				{
					var definition = dataRowDefinitionArray[localIndex];

					var pointType = definition.SourceDescriptor.Point.GetType();

					var globalIndex = oldRowCount + localIndex;
					var entry = new DataRowEntry(definition, InstantiateArguments(this.ReadPointService, pointType), InstantiateArguments(this.WritePointService, pointType),
						InstantiateArguments(this.SubscribePointService, pointType))
					{
						RowIndex = globalIndex,
					};
					_virtualDataRowEntryArray[globalIndex] = entry;
					_dataRowEntryDictionary.AddNew(definition, entry);
					if (online)
						newDataRowEntries[localIndex] = entry;
				}

				DataRowCount = newRowCount;
			}

			// Update row count indication
			UpdateStatusRowCount();

			// Synchronize with Read/Subscribe (new data have been added)
			if (online)
			{
				if (this.SubscribePointService is not null)
				{
					// In a synchronous object, this synchronously adds the new rows to the subscribe query
					SubscribeRows(newDataRowEntries!);
				}
			}
		}

		#endregion

		#region Data grid

		/// <summary>
		/// Cancels editing in cells that cannot be input cells. Otherwise the row switches to its
		/// write arguments, and if that changed its overridden state, the row is redrawn and
		/// command states are refreshed.
		/// </summary>
		private void dataGridView_CellBeginEdit([NotNull] object sender, [NotNull] DataGridViewCellCancelEventArgs e)
		{
			var rowIndex = e.RowIndex;
			var dataRowEntry = GetDataRowEntry(rowIndex);

			// General check
			if (!IsInputCell(dataRowEntry, e.ColumnIndex))
			{
				e.Cancel = true;
				return;
			}

			// Set up work arguments
			if (RowEnterWriteState(dataRowEntry))
			{
				UpdateDataGridRow(dataRowEntry, false);
				UICommandStateDirty();
			}
		}

		/// <summary>
		/// Stores the typed value into the write arguments through the column's linking target. A
		/// parse or store failure keeps the typed text as a cell error so CellValueNeeded shows it
		/// again. Validation is never cancelled, so the current cell still moves.
		/// </summary>
		private void dataGridView_CellValidating(
			[NotNull] object sender, [NotNull] DataGridViewCellValidatingEventArgs e)
		{
			var columnIndex = e.ColumnIndex;
			var value = e.FormattedValue;
			var rowIndex = e.RowIndex;

			// Get the data row entry
			var dataRowEntry = GetDataRowEntry(rowIndex);

			// Do not modify user-specified values
			if (!object.ReferenceEquals(dataRowEntry.Arguments, dataRowEntry.WriteArguments))
				return;

			#region Find out about input linking target

			// Null for columns that are not Arguments columns, for rows without write arguments,
			// and for members that offer no linking target.
			var linkingTarget = GetInputLinkingTarget(dataRowEntry, columnIndex);
			// Is this column configured as an argument input?
			if (linkingTarget is null)
				// No
				return;
			#endregion

			#region Convert the formatted value to object value that we will try to store

			// Get the object value and put it to the column
			object objectValue;

			// Is the object a string?
			var formattedValueString = value as string;
			// ReSharper disable once MergeIntoPattern
			if (formattedValueString is null || !ParseEnteredValues)
			{
				// No, use the object value as is
				objectValue = value;
			}
			else
			{
				// Yes, try to parse it
				try
				{
					// For example, {1,2} becomes a string array with two elements, while plain
					// text stays a string.
					objectValue = ParseFormattedValueString(formattedValueString);
				}
				catch (FormatException exception)
				{
					var errorText = exception.GetBaseMessage();
					SetCellError(rowIndex, columnIndex, errorText, value);
					return;
				}
			}
			#endregion

			#region Store object value into linking target

			try
			{
				// TargetAccessException from the store is shown as a cell error, just as a parse
				// failure is.
				linkingTarget.SetValue(typeof(string), objectValue);
			}
			catch (TargetAccessException exception)
			{
				var errorText = exception.GetBaseMessage();
				SetCellError(rowIndex, columnIndex, errorText, value);
				return;
			}

			#endregion

			// A successful store clears both the error text and any kept invalid value.
			ResetCellError(rowIndex, columnIndex);
		}

		private void dataGridView_CurrentCellChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			UICommandStateDirty();
		}

		/// <summary>
		/// 27 is the Escape character; it releases the chosen rows, as the Release menu item shows
		/// with (Esc).
		/// </summary>
		private void dataGridView_KeyPress([NotNull] object sender, [NotNull] KeyPressEventArgs e)
		{
			if (e.KeyChar == 27)
			{
				uiCommandTarget1.Router.ExecuteCommand("Release");
			}
		}

		private void DataGridViewOnHandleDestroyed([NotNull] object sender, [NotNull] EventArgs eventArgs)
		{
			// This is a little cleaning up so that we do not have leftover data grid row handles (from subscribe part)
			RemoveAllRows();
		}

		/// <summary>
		/// Any row change marks the document dirty, even one made while loading. Replace becomes a
		/// remove and then an add, Reset clears every row, and Move is ignored.
		/// </summary>
		private void DataRowDefinitionCollectionOnCollectionChanged(
			[NotNull] object sender,
			[NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
		{
			// Mark the document as dirty
			_documentDirty = true;

			switch (notifyCollectionChangedEventArgs.Action)
			{
				case NotifyCollectionChangedAction.Add:
					AddRows(notifyCollectionChangedEventArgs.NewItems.Cast<PointDataRowDefinition>().ToArray());
					break;
				case NotifyCollectionChangedAction.Remove:
					RemoveRows(notifyCollectionChangedEventArgs.OldItems.Cast<PointDataRowDefinition>().ToArray());
					break;
				case NotifyCollectionChangedAction.Replace:
					RemoveRows(notifyCollectionChangedEventArgs.OldItems.Cast<PointDataRowDefinition>().ToArray());
					AddRows(notifyCollectionChangedEventArgs.NewItems.Cast<PointDataRowDefinition>().ToArray());
					break;
				case NotifyCollectionChangedAction.Reset:
					RemoveAllRows();
					break;
				case NotifyCollectionChangedAction.Move:
					break;
			}
		}

		/// <summary>
		/// Lazy: indexes into the array only when enumerated, so the rows must still exist at that
		/// time.
		/// </summary>
		[NotNull]
		private IEnumerable<DataRowEntry> GetDataRowEntries([NotNull] IEnumerable<DataGridViewRow> dataGridViewRows)
		{
			return dataGridViewRows.Select(row => _virtualDataRowEntryArray[row.Index]);
		}

		[NotNull]
		private DataRowEntry GetDataRowEntry(int rowIndex)
		{
			return _virtualDataRowEntryArray[rowIndex];
		}

		[NotNull]
		private IEnumerable<ToolStripItem> GetDynamicRowContextMenuItems(int rowIndex)
		{
			var dataRowEntry = GetDataRowEntry(rowIndex);
			return GetDynamicRowContextMenuItems(dataRowEntry.Definition);
		}

		/// <summary>
		/// A null result from the handlers becomes an empty array.
		/// </summary>
		[NotNull]
		private IEnumerable<ToolStripItem> GetDynamicRowContextMenuItems(
			[NotNull] PointDataRowDefinition pointDataRowDefinition)
		{
			var result = FunctionEventArgs.Invoke(this, CreateRowContextMenuItems, pointDataRowDefinition);
			return result ?? Array.Empty<ToolStripItem>();
		}

		[CanBeNull]
		private LinkingTarget? GetInputLinkingTarget([NotNull] DataRowEntry dataRowEntry, int columnIndex)
		{
			if (_dataColumnDefinitionCollection.Count == 0)
				return null;

			// Rows without write arguments never have input cells.
			var arguments = dataRowEntry.WriteArguments;
			if (null == arguments)
				return null;

			var dataColumnDefinition = _dataColumnDefinitionCollection[columnIndex];
			// Is this column configured as an Arguments designated column?
			if (dataColumnDefinition.ColumnKind != PointDataColumnKind.Arguments)
				// No
				return null;
			ArgumentDirections effectiveDirections;
			LinkingTarget? linkingTarget;
			// Requests the Output direction from DetermineArgumentLinkingTarget; a failed lookup
			// or a null target means the cell takes no input.
			if (!DetermineArgumentLinkingTarget(ArgumentDirections.Output, arguments, dataColumnDefinition, out effectiveDirections, out linkingTarget))
				return null;
			// Does it support input?
			if (linkingTarget is null)
				// No, at least not on this object
				return null;
			return linkingTarget;
		}

		/// <summary>
		/// Uses the union of selected rows and the owning rows of selected cells, each entry once.
		/// With no selection it uses the current row, and with neither it returns empty. Example:
		/// row 2 selected by its header plus cells in rows 2 and 5 gives the entries of rows 2 and
		/// 5.
		/// </summary>
		[NotNull]
		private IEnumerable<DataRowEntry> GetRowsInSelectionOrCurrent()
		{
			if (dataGridView.SelectedRows.Count > 0 || dataGridView.SelectedCells.Count > 0)
			{
				var rowsFromRowsSelection = GetDataRowEntries(dataGridView.SelectedRows.Cast<DataGridViewRow>());
				var rowsFromCellsSelection =
					GetDataRowEntries(dataGridView.SelectedCells.Cast<DataGridViewCell>().Select(cell => cell.OwningRow));
				return rowsFromRowsSelection.Concat(rowsFromCellsSelection).Distinct(ReferenceEqualityComparer<DataRowEntry>.Default);
			}

			var currentRow = dataGridView.CurrentRow;
			if (currentRow == null)
				return Array.Empty<DataRowEntry>();

			var rowIndex = currentRow.Index;
			return EnumerableUtilities.One(GetDataRowEntry(rowIndex));
		}

		/// <summary>
		/// Compares with == on object, which here is reference equality, so the result holds rows
		/// whose displayed arguments are their write arguments.
		/// </summary>
		[NotNull]
		private IEnumerable<DataRowEntry> GetRowsOverridenForWrite()
		{
			return _virtualDataRowEntryArray.Where(entry => entry.Arguments == entry.WriteArguments);
		}

		/// <summary>
		/// Sets the status bar text once the control is loaded.
		/// </summary>
		private void LivePointDataView_Load([NotNull] object sender, [NotNull] EventArgs e)
		{
			UpdateStatusRowCount();
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// Unsubscribes first if online, then under the lock marks every entry as out of the grid.
		/// It clears kept values and the selection, sets the row count to zero and empties both row
		/// stores.
		/// </summary>
		private void RemoveAllRows()
		{
			if (this.Online && (this.SubscribePointService is not null))
			{
				UnsubscribeAllRows();
			}

			lock (this._serialize)
			{
				foreach (var dataRowEntry in _dataRowEntryDictionary.Values)
				{
					dataRowEntry.RowIndex = -1;
				}
				_cellInvalidFormattedValueDictionary.Clear();

				// This should be required for the case when we are clearing the rows for a reason different than clicking the Clear menu item
				// (at that time the rows in the grid are selected)
				dataGridView.ClearSelection();

				// The count drops before the stores are emptied; DataRowCount's setter also
				// cancels any pending restore.
				DataRowCount = 0;
				_dataRowEntryDictionary.Clear();
				_virtualDataRowEntryArray = new DataRowEntry[0];
			}

			UpdateStatusRowCount();
		}

		/// <summary>
		/// Unsubscribes the rows, then under the lock compacts the array and renumbers the
		/// survivors. Example: with five rows, deleting rows 1 and 3 gives sorted indexes 1 and 3,
		/// rows 0, 2 and 4 move to 0, 1 and 2, the new count is 3, and rows 1 through 2 are
		/// redrawn. Each definition must have an entry, or the dictionary lookup throws.
		/// </summary>
		private void RemoveRows([NotNull, ItemNotNull] PointDataRowDefinition[] oldDefinitionArray)
		{
			int count = oldDefinitionArray.Length;
			if (count == 0)
				return;

			// Unsubscribe
			if (this.Online && (this.SubscribePointService is not null))
			{
				UnsubscribeRows(oldDefinitionArray);
			}

			// Rows will go away, clear selection
			dataGridView.ClearSelection();

			lock (_serialize)
			{
				// Determine the entries being deleted
				var oldDeletedDataRowEntryList =
					oldDefinitionArray.Select(definition => _dataRowEntryDictionary[definition]).ToList();
				var oldDeletedIndexes = oldDeletedDataRowEntryList.Select(entry => entry.RowIndex).ToArray();
				Array.Sort(oldDeletedIndexes);

				// Clear deleted indexes
				oldDeletedDataRowEntryList.ForEach(entry => entry.RowIndex = -1);

				// Create an array of new rows without deleted
				var oldRowCount = _virtualDataRowEntryArray.Length;
				var newRowCount = oldRowCount - count;
				var newDataRowEntries = new DataRowEntry[newRowCount];

				// Iterate over existing rows, ignore deleted, mark others
				var oldToNewRowIndexMapping = new int[oldRowCount];
				// Counts the deleted rows passed so far, which is also how far each surviving row
				// moves up.
				int oldDeletedIndex = 0;
				for (int oldIndex = 0; oldIndex < oldRowCount; oldIndex++)
				{
					// Works because the deleted indexes were sorted and the old array is walked in
					// order.
					if ((oldDeletedIndex < count) && (oldIndex == oldDeletedIndexes[oldDeletedIndex]))
					{
						oldDeletedIndex++;
					}
					else
					{
						var newIndex = oldIndex - oldDeletedIndex;
						newDataRowEntries[newIndex] = _virtualDataRowEntryArray[oldIndex];
						oldToNewRowIndexMapping[oldIndex] = newIndex;
					}
				}

				_virtualDataRowEntryArray = newDataRowEntries;

				// Remove rows from the dictionary
				for (int oldIndex = 0; oldIndex < count; oldIndex++)
				{
					var dataRowDefinitionEntry = oldDefinitionArray[oldIndex];
					_dataRowEntryDictionary.RemoveExisting(dataRowDefinitionEntry);
				}

				// Update row indexes in the dictionary
				foreach (var pair in _dataRowEntryDictionary)
				{
					var entry = pair.Value;
					var oldRowIndex = entry.RowIndex;
					// Only survivors remain in the dictionary at this point, so every old index
					// looked up here was filled in the mapping.
					var newRowIndex = oldToNewRowIndexMapping[oldRowIndex];
					entry.RowIndex = newRowIndex;
				}

				// Clean up cell errors - we should do it before changing row count as we rely on existing rows
				var oldDeletedDataRowEntrySet = new HashSet<DataRowEntry>(oldDeletedDataRowEntryList);
				// The key list is copied so entries can be removed inside the loop.
				foreach (var key in _cellInvalidFormattedValueDictionary.Keys.ToList())
				{
					if (oldDeletedDataRowEntrySet.Contains(key.Item1))
						_cellInvalidFormattedValueDictionary.RemoveExisting(key);
				}

				// Update grid row count - changing this causing modes to change as well
				DataRowCount = newRowCount;

				// With no rows left the grid is simply invalidated. Otherwise rows from the first
				// deleted index to the new last row are redrawn when the first lies below the
				// last.
				if (newRowCount == 0)
				{
					// Necessary cleanup of the grid
					dataGridView.InvokeIfRequired(() =>
					{
						dataGridView.Invalidate();
					});
				}
				else
				{
					// Shift and update data grid rows content
					var minOldDeletedIndex = oldDeletedIndexes[0];
					var maxOldDeletedIndex = newRowCount - 1;
					if (minOldDeletedIndex < maxOldDeletedIndex)
					{
						RedrawRows(minOldDeletedIndex, maxOldDeletedIndex);
					}
				}
			}

			UpdateStatusRowCount();
		}

		/// <summary>
		/// Clears the cell's error text and any kept invalid value for its row and column
		/// definition.
		/// </summary>
		private void ResetCellError(int rowIndex, int columnIndex)
		{
			// Remove standard errors
			dataGridView.Rows[rowIndex].Cells[columnIndex].ErrorText = String.Empty;
			// Remove entered values
			var dataRowEntry = GetDataRowEntry(rowIndex);
			PointDataColumnDefinition? dataColumnDefinition = GetDataColumnDefinition(dataRowEntry, columnIndex);
			_cellInvalidFormattedValueDictionary.Remove(
				Tuple.Create(dataRowEntry, dataColumnDefinition));
		}

		/// <summary>
		/// An empty message is replaced by a fixed placeholder so the error glyph still shows. The
		/// typed value is kept for display.
		/// </summary>
		private void SetCellError(int rowIndex, int columnIndex, [NotNull] string errorText, [CanBeNull] object? invalidFormattedValue)
		{
			// Use standard errors
			dataGridView.Rows[rowIndex].Cells[columnIndex].ErrorText = errorText.IsEmpty() ? "****" : errorText;
			// Allow repetitive entering
			var dataRowEntry = GetDataRowEntry(rowIndex);
			PointDataColumnDefinition? dataColumnDefinition = GetDataColumnDefinition(dataRowEntry, columnIndex);
			_cellInvalidFormattedValueDictionary[
				Tuple.Create(dataRowEntry, dataColumnDefinition)] = invalidFormattedValue;
		}
		#endregion

		#region Design support

		private void ResetDataRowDefinitionCollection()
		{
			DataRowDefinitionCollection.Clear();
		}

		/// <summary>
		/// Row definitions are serialized whenever there are any.
		/// </summary>
		private bool ShouldSerializeDataRowDefinitionCollection()
		{
			return DataRowDefinitionCollection.Count != 0;
		}
		#endregion

		#region Resetting & serialization

		/// <summary>
		/// Restores the size captured in the constructor.
		/// </summary>
		[UsedImplicitly]
		private void ResetSize()
		{
			Size = _initialSize;
		}

		[UsedImplicitly]
		private bool ShouldSerializeSize()
		{
			return Size != _initialSize;
		}

		/// <summary>
		/// Shows the read arguments and reports whether the overridden state flipped.
		/// </summary>
		private bool RowEnterReadState([NotNull] DataRowEntry dataRowEntry)
		{
			var oldIsOverriden = dataRowEntry.IsOverriden;
			dataRowEntry.SignalReadUpdate(ReadPointService);
			return dataRowEntry.IsOverriden != oldIsOverriden;
		}

		/// <summary>
		/// Shows the write arguments and reports whether the overridden state flipped.
		/// </summary>
		private bool RowEnterWriteState([NotNull] DataRowEntry dataRowEntry)
		{
			var oldIsOverriden = dataRowEntry.IsOverriden;
			dataRowEntry.SignalWriteUpdate(WritePointService);
			return dataRowEntry.IsOverriden != oldIsOverriden;
		}
		#endregion

		#region ScrollToDataRow

		/// <summary>
		/// Throws KeyNotFoundException from the dictionary when the definition has no row.
		/// </summary>
		public void ScrollToDataRow([NotNull] PointDataRowDefinition pointDataRowDefinition)
		{
			Always.RequiresNotNull(pointDataRowDefinition, "pointDataRowDefinition");

			var dataRowEntry = _dataRowEntryDictionary[pointDataRowDefinition];
			dataGridView.EnsureRowDisplayed(dataRowEntry.RowIndex);
		}
		#endregion

		#region SelectSingleDataRow

		/// <summary>
		/// Clears the grid selection and then selects only the row of the given definition; an
		/// unknown definition throws.
		/// </summary>
		public void SelectSingleDataRow([NotNull] PointDataRowDefinition pointDataRowDefinition)
		{
			Always.RequiresNotNull(pointDataRowDefinition, "pointDataRowDefinition");

			dataGridView.ClearSelection();

			var dataRowEntry = _dataRowEntryDictionary[pointDataRowDefinition];
			dataGridView.Rows[dataRowEntry.RowIndex].Selected = true;
		}
		#endregion

		#region Events impacting cell appearance

		/// <summary>
		/// Input cells take the same color as the Write menu item, and output cells a light grey.
		/// In overridden rows the font becomes bold when a subscribe service exists and italic when
		/// the row shows its write arguments. A new Font is created on each formatting pass.
		/// </summary>
		private void dataGridView_CellFormatting(
			[NotNull] object sender, [NotNull] DataGridViewCellFormattingEventArgs e)
		{
			var columnIndex = e.ColumnIndex;
			var rowIndex = e.RowIndex;
			var dataRowEntry = GetDataRowEntry(rowIndex);

			var cellStyle = e.CellStyle;
			if (IsInputCell(dataRowEntry, columnIndex))
			{
				cellStyle.BackColor = Color.FromArgb(255, 204, 153);
			}
			else if (IsOutputCell(dataRowEntry, columnIndex))
			{
				cellStyle.BackColor = Color.FromArgb(242, 242, 242);
			}

			if (dataRowEntry.IsOverriden)
			{
				var fontStyle = FontStyle.Regular;
				if (this.SubscribePointService is not null)
				{
					fontStyle |= FontStyle.Bold;
				}
				if (ReferenceEquals(dataRowEntry.Arguments, dataRowEntry.WriteArguments))
				{
					fontStyle |= FontStyle.Italic;
				}

				// A row that is overridden but has no subscribe service and is not showing write
				// arguments keeps the regular style.
				cellStyle.Font = new Font(cellStyle.Font, fontStyle);
			}

			// This suppresses showing [object Object] in cells that would otherwise do that
			if (e.DesiredType == typeof(string) && e.Value != null && e.Value.GetType() == typeof(object))
			{
				e.Value = String.Empty;
				e.FormattingApplied = true;
			}
		}

		/// <summary>
		/// A negative row index means a header row, and a negative column index means a row header;
		/// each case goes to its own hook, and every hook currently leaves the text unchanged.
		/// </summary>
		private void dataGridView_CellToolTipTextNeeded(
			[NotNull] object sender, [NotNull] DataGridViewCellToolTipTextNeededEventArgs e)
		{
			var tooltip = e.ToolTipText;

			if (e.RowIndex < 0)
			{
				if (e.ColumnIndex < 0)
				{
					ModifyGridHeaderTooltip(ref tooltip);
				}
				else
				{
					ModifyColumnHeaderTooltip(e.ColumnIndex, ref tooltip);
				}
			}
			else
			{
				if (e.ColumnIndex < 0)
				{
					ModifyRowHeaderTooltip(e.RowIndex, ref tooltip);
				}
				else
				{
					ModifyCellTooltip(e.ColumnIndex, e.RowIndex, ref tooltip);
				}
			}

			e.ToolTipText = tooltip;
		}
		#endregion

		/// <summary>
		/// Supplies each virtual-mode cell. Columns without a definition get no value.
		/// </summary>
		private void dataGridView_CellValueNeeded(
			[NotNull] object sender, [NotNull] DataGridViewCellValueEventArgs e)
		{
			var columnIndex = e.ColumnIndex;
			var rowIndex = e.RowIndex;

			var dataRowEntry = GetDataRowEntry(rowIndex);
			var dataColumnDefinition = GetDataColumnDefinition(dataRowEntry, columnIndex);

			if (dataColumnDefinition is null)
				return;

			// Value(s) entered continuously?
			object value;
			// While the row shows its write arguments, a kept invalid value is shown instead of
			// the stored one so the user can correct what they typed.
			if (object.ReferenceEquals(dataRowEntry.Arguments, dataRowEntry.WriteArguments) &&
				_cellInvalidFormattedValueDictionary.TryGetValue(Tuple.Create(dataRowEntry, dataColumnDefinition),
					out value))
			{
				e.Value = value;
			}
			else
			{
				// Get the item value from the collection and put it to the column
				var itemValue = GetItemValue(dataRowEntry, dataColumnDefinition);
				e.Value = itemValue;
			}
		}

		#region Item cell values

		/// <summary>
		/// Reads the definition from the grid column's Tag under the lock; the row entry does not
		/// affect the result.
		/// </summary>
		[CanBeNull]
		private PointDataColumnDefinition GetDataColumnDefinition(
			[NotNull] DataRowEntry dataRowEntry, int columnIndex)
		{
			lock (_serialize)
			{
				return (PointDataColumnDefinition) dataGridView.Columns[columnIndex].Tag;
			}
		}

		/// <summary>
		/// Picks the starting object by column kind and resolves the column's selector against it.
		/// An Arguments column on a row with no displayed arguments gives null.
		/// </summary>
		[CanBeNull]
		private object? GetItemValue(
			[NotNull] DataRowEntry dataRowEntry, [NotNull] PointDataColumnDefinition dataColumnDefinition)
		{
			var pointSourceDescriptor = dataRowEntry.Definition.SourceDescriptor;

			var isOutputSelector = true;

			object? targetObject = null;
			// Determine the object to start the selection with.
			// ReSharper disable once SwitchStatementMissingSomeCases
			switch (dataColumnDefinition.ColumnKind)
			{
				case PointDataColumnKind.Point:
					targetObject = pointSourceDescriptor.Point;
					break;
				case PointDataColumnKind.SubscribeParameters:
					targetObject = pointSourceDescriptor.SubscribeParameters;
					break;
				case PointDataColumnKind.Arguments:
					targetObject = dataRowEntry.Arguments;
					if (targetObject is null)
						return null;
					// Arguments columns use the first selector part while the last operation
					// succeeded or the row shows its write arguments, and the second part after a
					// failure. Point and parameters columns always use the first part.
					isOutputSelector = dataRowEntry.Success || (dataRowEntry.Arguments == dataRowEntry.WriteArguments);
					break;
			}

			string resultValueSelectorBeforeExecution;
			string resultValueSelectorAfterExecution;
			ResultValueSelector.Parse(dataColumnDefinition.ResultValueSelector, out resultValueSelectorBeforeExecution, out resultValueSelectorAfterExecution);
			var resultValueSelector = isOutputSelector ? resultValueSelectorBeforeExecution : resultValueSelectorAfterExecution;

			return RetrieveValue(targetObject, resultValueSelector);
		}

		private void ModifyCellTooltip(int columnIndex, int rowIndex, [NotNull] ref string tooltip)
		{
		}

		/// <summary>
		/// True only for editable columns in rows with write arguments whose selector yields an
		/// input linking target.
		/// </summary>
		private bool IsInputCell(
			[NotNull] DataRowEntry dataRowEntry, int columnIndex)
		{
			var result = false;
			var writeArguments = dataRowEntry.WriteArguments;
			var readOnly = dataGridView.Columns[columnIndex].ReadOnly;
			if (!readOnly)
			{
				if (writeArguments is not null)
				{
					result = GetInputLinkingTarget(dataRowEntry, columnIndex) is not null;
				}
			}
			return result;
		}

		/// <summary>
		/// Every Arguments column counts; CellFormatting checks input first, so input cells keep
		/// their own color.
		/// </summary>
		private bool IsOutputCell(
			[NotNull] DataRowEntry dataRowEntry, int columnIndex)
		{
			PointDataColumnDefinition? dataColumnDefinition = GetDataColumnDefinition(dataRowEntry, columnIndex);
			return ((dataColumnDefinition is not null) && (dataColumnDefinition.ColumnKind == PointDataColumnKind.Arguments));
		}

		private void ModifyColumnHeaderTooltip(int columnIndex, [NotNull] ref string tooltip)
		{
		}

		private void ModifyGridHeaderTooltip([NotNull] ref string tooltip)
		{
		}

		private void ModifyRowHeaderTooltip(int rowIndex, [NotNull] ref string tooltip)
		{
		}

		#endregion

		#region Put it in consolidated style

		/// <summary>
		/// Invalidates rows from startIndex to endIndex inclusive on the grid's thread.
		/// </summary>
		private void RedrawRows(int startIndex, int endIndex)
		{
			SynchronizeAction(dataGridView, () =>
			{
				for (int rowIndex = startIndex; rowIndex <= endIndex; rowIndex++)
				{
					dataGridView.InvalidateRow(rowIndex);
				}
			});
		}

		/// <summary>
		/// Resolves a selector path against the object and returns null for any linking or access
		/// failure. Path segments are cached per runtime type and path.
		/// </summary>
		[CanBeNull]
		private object? RetrieveValue([NotNull] object targetObject, [NotNull] string elementPath)
		{
			// A path with no elements returns the starting object itself.
			var elementsArray = ElementPath.ElementsFromPath(elementPath).ToArray();
			if (elementsArray.Length == 0)
			{
				return targetObject;
			}

			// This is a literal (string , currently)
			if (elementPath.StartsWith("\"", StringComparison.Ordinal))
			{
				// A path starting with a double quote is a string literal, such as the fallback
				// part added by MakeResultValueSelector, and is parsed instead of looked up.
				return ArgumentLinkingUtilities.ParseStringLiteral(elementPath);
			}

			// Look up the target path in the cache, or make it and store it there
			var cacheKey = new TargetPathSegmentArrayCacheKey(targetObject.GetType(), elementsArray);
			TargetPathSegmentArrayCacheValue cacheValue;
			// Both success and failure are cached, so a path that cannot be made for a type is not
			// tried again.
			if (!TargetPathSegmentArrayCache.TryGetValue(cacheKey, out cacheValue))
			{
				// Determine the target path first, then the object
				try
				{
					var targetPathSegmentArray = ArgumentLinkingUtilities.MakeTargetPathSegmentArray(cacheKey.ObjectType, elementsArray, false);
					cacheValue = new TargetPathSegmentArrayCacheValue(null, targetPathSegmentArray);
				}
				catch (MemberLinkingException exception)
				{
					cacheValue = new TargetPathSegmentArrayCacheValue(exception, null);
				}
				TargetPathSegmentArrayCache.AddNew(cacheKey, cacheValue);
			}

			if (cacheValue.MakeException is not null)
			{
				return this.RetrieveValueForException(cacheValue.MakeException);
			}

			LinkingTarget? linkingTarget;
			try
			{
				// The cached segments are reused for each target instance of the same type.
				linkingTarget = LinkingTarget.Create(targetObject, cacheValue.TargetPathSegmentArray!);
			}
			catch (MemberLinkingException exception)
			{
				return this.RetrieveValueForException(exception);
			}

			try
			{
				return linkingTarget.GetValue(typeof (object));
			}
			catch (TargetAccessException exception)
			{
				return this.RetrieveValueForException(exception);
			}
		}

		/// <summary>
		/// Every failure shows as an empty cell.
		/// </summary>
		[CanBeNull]
		private object? RetrieveValueForException([NotNull] Exception exception)
		{
			return null;
		}

		/// <summary>
		/// The state is the row entry that SubscribeRows passed to Subscribe. The callback may come
		/// from the subscriber's side, so the redraw is marshalled to the grid's thread.
		/// </summary>
		private void SetEventArgs([NotNull] PointChangedEventArgs eventArgs)
		{
			var dataRowEntry = (DataRowEntry) ((PointChangedEventArgs<object, object, object>) eventArgs).State;

			dataRowEntry.SignalSubscribeUpdate(SubscribePointService);

			// We do not want to tamper with overridden arguments...
			if (!dataRowEntry.IsOverriden)
			{
				// Overridden rows take the update only into their stash, so nothing visible
				// changes and no redraw is needed.
				SynchronizeAction(dataGridView, () => { UpdateDataGridRow(dataRowEntry, true); });
			}
		}

		/// <summary>
		/// Invalidates the row only when it is still in the grid and within the displayed range;
		/// argumentsOnly limits this to Arguments columns. Example: with the first displayed row at
		/// 10 and 20 rows displayed, only rows 10 through 29 are redrawn.
		/// </summary>
		private void UpdateDataGridRow([NotNull] DataRowEntry dataRowEntry, bool argumentsOnly)
		{
			int rowIndex;
			lock (_serialize)
			{
				// See if the item is still in our list
				rowIndex = dataRowEntry.RowIndex;
				if (rowIndex < 0)
					return;

				// Detect whether the row is visible, update if it is displayed
				var firstDisplayedIndex = dataGridView.FirstDisplayedScrollingRowIndex;
				if (rowIndex < firstDisplayedIndex)
					// It is above the display
					return;
				// Counting partly visible rows too makes a half-shown bottom row refresh as well.
				var displayedRowCount = dataGridView.DisplayedRowCount(true);
				if (rowIndex >= firstDisplayedIndex + displayedRowCount)
					// It is below the display
					return;

				if (argumentsOnly)
				{
					// Only update arguments part of the row
					var columnIndexes = new List<int>();
					// Column indexes come from the definition collection, which matches grid
					// column order.
					var columnCount = _dataColumnDefinitionCollection.Count;
					for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
					{
						// Is it an argument column?
						if (_dataColumnDefinitionCollection[columnIndex].ColumnKind == PointDataColumnKind.Arguments)
						{
							// Yes, update it
							columnIndexes.Add(columnIndex);
						}
					}
					SynchronizeAction(dataGridView, () =>
					{
						foreach (var columnIndex in columnIndexes)
						{
							dataGridView.InvalidateCell(columnIndex, rowIndex);
						}
					});
				}
				else
				{
					SynchronizeAction(dataGridView, () =>
					{
						var columnCount = _dataColumnDefinitionCollection.Count;
						for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
						{
							dataGridView.InvalidateCell(columnIndex, rowIndex);
						}
					});
				}
			}
		}
		#endregion

		#region  Open, save, etc.

		#region Saving

		/// <summary>
		/// Returns false when the user cancels or the chosen save does not complete. It returns
		/// true when the document was clean, when the user declines to save, or when the save
		/// clears the dirty flag.
		/// </summary>
		public bool SaveIfNeeded()
		{
			if (!_documentDirty)
				return true;
			var result = RtlAwareMessageBox.Show(this, Resource1.LivePointDataView_Save_MessageBox_Text, Resource1.LivePointDataView_Save_MessageBox_Caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand);
			if (result is DialogResult.Cancel)
				return false;
			if (result is DialogResult.Yes)
			{
				if (!UserSave())
					return false;
			}
			return true;
		}
#endregion

		#region FileInsert event handlers

		/// <summary>
		/// Adds the rows from the chosen file to the current ones, leaving the current file path
		/// unchanged.
		/// </summary>
		[UIExecuteCommand("FileInsertFrom")]
		[UsedImplicitly]
		protected void ExecuteFileInsertFrom()
		{
			insertFromFileDialog.FileName = "";
			if (insertFromFileDialog.ShowDialog(this) != DialogResult.OK)
				return;
			UserInsertFrom(insertFromFileDialog.FileName);
		}
		#endregion

		#region QueryExit event handler

		/// <summary>
		/// Returns true only when SaveIfNeeded fails, meaning the user cancelled or the save
		/// failed. Otherwise it clears the dirty flag and returns false.
		/// </summary>
		[UIExecuteCommand("QueryExit")]
		[UsedImplicitly]
		protected bool ExecuteQueryExit()
		{
			// Helps the user not to shoot him/herself in his/her own foot
			if (SaveIfNeeded())
			{
				_documentDirty = false;
				return false;
			}
			return true;
		}
		#endregion

		#region FileNew event handler

		/// <summary>
		/// Clears the rows and resets the columns to the three defaults, so that columns are
		/// generated again for the next rows.
		/// </summary>
		private void ClearAll()
		{
			DataRowDefinitionCollection.Clear();
			InitializeDataColumns();
		}

		/// <summary>
		/// Resets the rows, the columns and the file path after the user agrees to discard or save
		/// changes.
		/// </summary>
		[UIExecuteCommand("FileNew")]
		[UsedImplicitly]
		protected void ExecuteFileNew()
		{
			if (!SaveIfNeeded())
				return;
			ClearAll();
			_filePath = String.Empty;
			_documentDirty = false;
		}
		#endregion

		#region FileOpen event handler

		// ReSharper disable once InconsistentNaming
		[NotNull]
		private string _filePath = String.Empty;

		/// <summary>
		/// An empty _filePath means no file has been chosen yet, so a later save goes to Save As.
		/// </summary>
		[UIExecuteCommand("FileOpen")]
		[UsedImplicitly]
		protected void ExecuteFileOpen()
		{
			if (!SaveIfNeeded())
				return;
			openFileDialog1.FileName = "";
			if (openFileDialog1.ShowDialog(this) != DialogResult.OK)
				return;
			UserOpen(openFileDialog1.FileName);
		}

		/// <summary>
		/// Returns null after showing an error box when reading throws the library's custom
		/// exception.
		/// </summary>
		[CanBeNull, ItemNotNull]
		private PointDataRowDefinitionCollection? UserReadDataRows([NotNull] string path)
		{
			try
			{
				return XmlUtilities.ReadData<PointDataRowDefinitionCollection>(path);
			}
			catch (BriviNex.BaseLib.Portable.CustomException exception)
			{
				ErrorBox.ShowException(this, Resource1.LivePointDataView_UserReadDataRows_PointDataRowDefinitions_ErrorBox_Title, exception);
				return null;
			}
		}

		private void UserInsertFrom([NotNull] string path)
		{
			var dataRowDefinitionCollection = UserReadDataRows(path);
			if (dataRowDefinitionCollection is null)
				return;
			this.DataRowDefinitionCollection.AddRange(dataRowDefinitionCollection);
		}

		private void UserOpen([NotNull] string path)
		{
			var dataRowDefinitionCollection = UserReadDataRows(path);
			if (dataRowDefinitionCollection is null)
				return;
			// Adding the loaded rows marks the document dirty, so the flag is cleared after the
			// path is set.
			ClearAll();
			this.DataRowDefinitionCollection.AddRange(dataRowDefinitionCollection);
			_filePath = path;
			_documentDirty = false;
		}
		#endregion

		#region FileSave event handler

		[UIExecuteCommand("FileSave")]
		[UsedImplicitly]
		protected void ExecuteFileSave()
		{
			UserSave();
		}
		#endregion

		#region FileSaveAs event handler

		[UIExecuteCommand("FileSaveAs")]
		[UsedImplicitly]
		protected void ExecuteFileSaveAs()
		{
			UserSaveAs();
		}

		/// <summary>
		/// With no file path, it asks for one first. It returns true only when the dirty flag ended
		/// up cleared.
		/// </summary>
		private bool UserSave()
		{
			if (string.IsNullOrEmpty(_filePath))
				return UserSaveAs();
			UserSave(_filePath);
			return !_documentDirty;
		}

		/// <summary>
		/// On the library's custom exception the error is shown and the dirty flag stays set, which
		/// tells the callers the save failed.
		/// </summary>
		private void UserSave([NotNull] string path)
		{
			try
			{
				XmlUtilities.WriteData(DataRowDefinitionCollection, path);
				_documentDirty = false;
			}
			catch (BriviNex.BaseLib.Portable.CustomException exception)
			{
				ErrorBox.ShowException(this, Resource1.LivePointDataView_UserSave_PointDataRowDefinitions_ErrorBox_Title, exception);
			}
		}

		/// <summary>
		/// Starts the dialog at the current path. A cancelled dialog returns false without saving.
		/// </summary>
		private bool UserSaveAs()
		{
			saveFileDialog1.FileName = _filePath;
			if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
				return false;
			_filePath = saveFileDialog1.FileName ?? "";
			UserSave(_filePath);
			return !_documentDirty;
		}
		#endregion
		#endregion
	}
}
