using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Browsing;
using CommonDialog = System.Windows.Forms.CommonDialog;
using Contract = System.Diagnostics.Contracts.Contract;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
	/// <summary>
	/// Displays a dialog box from which the user can select an OPC-UA data node (a Data Variable or a Property).
	/// </summary>
	/// <seealso cref="UANodeElementDialog"/> 
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_UADataDialog))]
	[ComVisible(true)]
	[Description("Displays a dialog box from which the user can select an OPC-UA data node (a Data Variable or a Property).")]
	[BriviNex.BaseLib.Annotations.Designable]
	[Guid("F444999E-AF8E-4EA8-A425-786B468B1380")]
	[LicenseProvider(typeof(EasyOpcLicenseProvider))]
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[System.Drawing.ToolboxBitmap(typeof(UADataDialog))]
	[ToolboxItem("BriviNex.EasyOpc.UA.Toolbox.FormsToolboxItem, BriviNex.AlleRoToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public partial class UADataDialog : SizableCommonDialog, _UADataDialog, ISupportInitialize
	{
		#region Public Constants

		/// <summary>
		/// These constants must match the DefaultValue attributes on the Mode properties. Otherwise
		/// the designer would persist values that Construct already sets.
		/// </summary>
		public const bool DefaultManualNodes = true;
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
		public const bool DefaultMultiSelect = false;
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Pick")]
		public const bool DefaultUserPickEndpoint = false;

		#endregion

		#region Construction and Destruction

		/// <summary>
		/// Initializes a new instance of the <see cref="UADataDialog"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UADataDialog()
		{
			Construct();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UADataDialog"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UADataDialog([NotNull] IContainer container)
		{
			ContractUtils.RequiresNotNull(container, nameof(container));
			Construct();
			container.Add(this);
		}


		#endregion

		#region Private Class Data

		[NotNull]
		private static UAEndpointDescriptor DefaultEndpointDescriptor { [Pure] [System.Diagnostics.Contracts.Pure] get
		{
			ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
			return null;
		} }

		[NotNull]
		private static UANodeDescriptor DefaultStartNodeDescriptor { [Pure] [System.Diagnostics.Contracts.Pure] get
		{
			ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
			return null;
		} }

		[NotNull]
		private static UANodeDescriptor DefaultNodeDescriptor { [Pure] [System.Diagnostics.Contracts.Pure] get
		{
			ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
			return null;
		} }

		#endregion

		
		#region Class Methods

		private static void AddNodePath([NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] AddressSpace.UABrowsePath browsePath, [NotNull] List<object> nodePath)
		{
			ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
			ContractUtils.RequiresNotNull(browsePath, nameof(browsePath));
			ContractUtils.RequiresNotNull(nodePath, nameof(nodePath));
			// The browse path object must be non-null and must also hold a value; a null path
			// value is rejected with ArgumentException.
			Contract.Requires<ArgumentException>(!browsePath.IsNull);
		}

		[Pure]
		[System.Diagnostics.Contracts.Pure]
		private static bool DefaultBranchPredicate([NotNull] AddressSpace.UANodeElement nodeElement)
		{
			ContractUtils.RequiresNotNull(nodeElement, nameof(nodeElement));
			return false;
		}

		[Pure]
		[System.Diagnostics.Contracts.Pure]
		private static bool DefaultLeafPredicate([NotNull] AddressSpace.UANodeElement nodeElement)
		{
			ContractUtils.RequiresNotNull(nodeElement, nameof(nodeElement));
			return false;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Determines whether the user will be allowed to add computers and OPC servers manually.
		/// </summary>
		[Category("Mode")]
		[DefaultValue(true)]
		[Description("Determines whether the user will be allowed to add computers and OPC servers manually.")]
		public bool ManualNodes
		{
			get;
			set;
		}

		/// <summary>
		/// Determines whether the dialog allows the user to select multiple nodes as output.
		/// </summary>
		[Category("Mode")]
		[DefaultValue(false)]
		[Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
		public bool MultiSelect
		{
			get { return _multiSelect; }
			set { _multiSelect = value; }
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _multiSelect;

		/// <summary>
		/// Determines whether the user will be also picking the OPC-UA server endpoint.
		/// </summary>
		[Category("Mode")]
		[DefaultValue(false)]
		[Description("Determines whether the user will be also picking the OPC-UA server endpoint.")]
		public bool UserPickEndpoint
		{
			get;
			set;
		}

		/// <summary>
		/// Contains data defining a connection to the OPC-UA Server (mainly, its URL string).
		/// </summary>
		[Category("Inputs/Outputs")]
		[Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UAEndpointDescriptor EndpointDescriptor
		{
			[Pure] [System.Diagnostics.Contracts.Pure] get
			{
				// The singular property reads through the plural one, so the two always describe
				// the same stored list.
				return EndpointDescriptors.SoloElementOrDefault();
			}
			set
			{
				// A null value clears the list to an empty array rather than storing null, which
				// keeps the backing array non-null. A non-null value replaces the whole list with
				// a single element.
				EndpointDescriptors = value == null ? new UAEndpointDescriptor[0] : new[] { value };
			}
		}

		/// <summary>
		/// Contains information necessary to identify an OPC-UA node, such as its Node Id.
		/// </summary>
		[Category("Inputs/Outputs")]
		[Description("Contains information necessary to identify an OPC-UA node, such as its Node Id.")]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UANodeDescriptor NodeDescriptor
		{
			[Pure] [System.Diagnostics.Contracts.Pure] get
			{
				return NodeDescriptors.SoloElementOrDefault();
			}
			set
			{
				// Same rule as EndpointDescriptor: null gives an empty list, and anything else
				// gives a one-element list.
				NodeDescriptors = value == null ? new UANodeDescriptor[0] : new[] { value };
			}
		}

		/// <summary>
		/// Gets the information about the OPC-UA node selected in the dialog box.
		/// </summary>
		[Category("Outputs")]
		[DefaultValue((string)null)]
		[Description("Gets the information about the OPC-UA node selected in the dialog box.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AddressSpace.UANodeElement NodeElement
		{
			[Pure] [System.Diagnostics.Contracts.Pure] get
			{
				return NodeElements.SoloElementOrDefault();
			}
		}

		/// <summary>
		/// The start node for an endpoint.
		/// </summary>
		[Category("Misc")]
		[Description("The start node for an endpoint.")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public UANodeDescriptor StartNodeDescriptor
		{
			get;
			set;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Resets the dialog to its default state.
		/// </summary>
		public override void Reset()
		{
			ResetArguments();
		}

		public void BeginInit()
		{
			/* ReSharper disable once RedundantCast */
			((CommonDialog)this).Reset();
		}

		public void EndInit()
		{
			// Nothing needed
		}
		#endregion

		#region Explicit Interface Implementation

		#region _UADataDialog Members

		#region Properties

		string _UADataDialog.DisplayString
		{
			get { return ToString(); }
		}

		object[] _UADataDialog.EndpointDescriptors
		{
			// A fresh object array is built on every read, so a COM client that edits the returned
			// array does not change the dialog's list.
			get { return EndpointDescriptors.Cast<object>().ToArray(); }
			// LINQ Cast throws InvalidCastException if any COM-supplied element is not a
			// UAEndpointDescriptor, and ArgumentNullException if the array itself is null.
			set { EndpointDescriptors = value.Cast<UAEndpointDescriptor>().ToArray(); }
		}

		object[] _UADataDialog.NodeDescriptors
		{
			get { return NodeDescriptors.Cast<object>().ToArray(); }
			// Same conversion rules as EndpointDescriptors: a wrongly typed element or a null
			// array throws.
			set { NodeDescriptors = value.Cast<UANodeDescriptor>().ToArray(); }
		}

		object[] _UADataDialog.NodeElements
		{
			get { return NodeElements.Cast<object>().ToArray(); }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// The ref array is assigned as given, with no element conversion, unlike the object[]
		/// property setter.
		/// </summary>
		void _UADataDialog.SetEndpointDescriptors(ref UAEndpointDescriptor[] endpointDescriptors)
		{
			EndpointDescriptors = endpointDescriptors;
		}

		void _UADataDialog.SetNodeDescriptors(ref UANodeDescriptor[] nodeDescriptors)
		{
			NodeDescriptors = nodeDescriptors;
		}

		#endregion Methods

		#endregion _UADataDialog Members

		#endregion Explicit Interface Implementation

		#region Resetting Properties

		/// <summary>
		/// This method indicates to the visual designer whether the <see cref="EndpointDescriptor"/> property should be serialized.
		/// </summary>
		[Pure]
		[System.Diagnostics.Contracts.Pure]
		protected bool ShouldSerializeEndpointDescriptor()
		{
			return (EndpointDescriptor != DefaultEndpointDescriptor);
		}

		/// <summary>
		/// This method resets the <see cref="EndpointDescriptor"/> property to its default value.
		/// </summary>
		protected void ResetEndpointDescriptor()
		{
			EndpointDescriptor = DefaultEndpointDescriptor;
		}


		/// <summary>
		/// This method indicates to the visual designer whether the <see cref="EndpointDescriptors"/> property should be serialized.
		/// </summary>
		[Pure]
		[System.Diagnostics.Contracts.Pure]
		protected bool ShouldSerializeEndpointDescriptors()
		{
			// The plural and singular forms share one list, so the serialization decision is made
			// only once, on the singular form.
			return ShouldSerializeEndpointDescriptor();
		}

		/// <summary>
		/// This method resets the <see cref="EndpointDescriptors"/> property to its default value.
		/// </summary>
		protected void ResetEndpointDescriptors()
		{
			// Resetting through the singular property also empties or replaces the plural list.
			ResetEndpointDescriptor();
		}


		/// <summary>
		/// This method indicates to the visual designer whether the <see cref="NodeDescriptor"/> property should be serialized.
		/// </summary>
		[Pure]
		[System.Diagnostics.Contracts.Pure]
		protected bool ShouldSerializeNodeDescriptor()
		{
			return (NodeDescriptor != DefaultNodeDescriptor);
		}

		/// <summary>
		/// This method resets the <see cref="NodeDescriptor"/> property to its default value.
		/// </summary>
		protected void ResetNodeDescriptor()
		{
			NodeDescriptor = DefaultNodeDescriptor;
		}


		/// <summary>
		/// This method indicates to the visual designer whether the <see cref="NodeDescriptors"/> property should be serialized.
		/// </summary>
		[Pure]
		[System.Diagnostics.Contracts.Pure]
		protected bool ShouldSerializeNodeDescriptors()
		{
			// Same rule as ShouldSerializeEndpointDescriptors: the decision is made on the
			// singular form.
			return ShouldSerializeNodeDescriptor();
		}

		/// <summary>
		/// This method resets the <see cref="NodeDescriptors"/> property to its default value.
		/// </summary>
		protected void ResetNodeDescriptors()
		{
			ResetNodeDescriptor();
		}

		/// <summary>
		/// This method indicates to the visual designer whether the <see cref="NodeElements"/> property should be serialized.
		/// </summary>
		[Pure]
		[System.Diagnostics.Contracts.Pure]
		protected bool ShouldSerializeNodeElements()
		{
			// Only a non-empty selection is persisted. An empty array is the default state.
			return (NodeElements.Length != 0);
		}

		/// <summary>
		/// This method resets the <see cref="NodeElements"/> property to its default value.
		/// </summary>
		protected void ResetNodeElements()
		{
			// The reset value is an empty array, not null, which keeps NodeElements non-null for
			// callers such as SoloElementOrDefault.
			NodeElements = new AddressSpace.UANodeElement[0];
		}


		/// <summary>
		/// This method indicates to the visual designer whether the <see cref="StartNodeDescriptor"/> property should be serialized.
		/// </summary>
		[Pure]
		[System.Diagnostics.Contracts.Pure]
		protected bool ShouldSerializeStartNodeDescriptor()
		{
			return (StartNodeDescriptor != DefaultStartNodeDescriptor);
		}

		/// <summary>
		/// This method resets the <see cref="StartNodeDescriptor"/> property to its default value.
		/// </summary>
		protected void ResetStartNodeDescriptor()
		{
			StartNodeDescriptor = DefaultStartNodeDescriptor;
		}

		#endregion // Resetting Properties

		#region Private Methods

		[NotNull]
		[Pure]
		[System.Diagnostics.Contracts.Pure]
		private UADataBrowsePresentation CreateBrowsePresentation()
		{
			ContractUtils.EnsuresNotNullResult<UADataBrowsePresentation>();
			// An endpoint must already be set unless the user is allowed to pick one in the
			// dialog.
			Contract.Requires(
				(EndpointDescriptor != null) ||
				UserPickEndpoint
			);
			return null;
		}

		[NotNull]
		private IEnumerable<object> GetCurrentPath()
		{
			ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();
			return null;
		}
		#endregion

		#region Redirector

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private bool Filtering
		{
			get { return false; }
		}

		#endregion

		private void Construct()
		{
			// Components and the client are created first, before any property is assigned, and
			// the mode defaults are applied before ResetArguments runs.
			InitializeComponent();
			ManualNodes = DefaultManualNodes;
			MultiSelect = DefaultMultiSelect;
			UserPickEndpoint = DefaultUserPickEndpoint;
			ResetArguments();
		}

		[NotNull]
		[Pure]
		[System.Diagnostics.Contracts.Pure]
		private IBrowseable CreateBrowseable()
		{
			ContractUtils.EnsuresNotNullResult<IBrowseable>();
			return null;
		}

		[NotNull]
		private BrowseNodesControlOptions CreateControlOptions()
		{
			ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
			return null;
		}

		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[Pure]
		[System.Diagnostics.Contracts.Pure]
		private INodePresentation CreateNodePresentation()
		{
			ContractUtils.EnsuresNotNullResult<INodePresentation>();
			return null;
		}

		[NotNull]
		[Pure]
		[System.Diagnostics.Contracts.Pure]
		private List<object> CreateStartNodePath([CanBeNull] UAEndpointDescriptor endpointDescriptor)
		{
			// The same rule as in CreateBrowsePresentation, but a violation is reported as
			// InvalidOperationException.
			Contract.Requires<InvalidOperationException>(
				(endpointDescriptor != null) ||
				UserPickEndpoint
			);
			ContractUtils.EnsuresNotNullResult<List<object>>();
			return null;
		}

		[Pure]
		[System.Diagnostics.Contracts.Pure]
		private bool SelectableFilter([NotNull] object node)
		{
			ContractUtils.RequiresNotNull(node, nameof(node));
			return false;
		}

		protected override void Dispose(bool disposing)
		{
			// The components container may be null, so it is disposed only when present and only
			// on an explicit Dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			easyUAClient1 = new BriviNex.EasyOpc.UA.EasyUAClient(components);
		}
		#region _UADataDialog interface proxies

		/// <summary>
		/// GetType is exposed explicitly so COM clients, which cannot call System.Object.GetType,
		/// can obtain the runtime type.
		/// </summary>
		Type _UADataDialog.GetType()
		{
			return GetType();
		}

		object _UADataDialog.Tag
		{
			// The cast selects the Tag property inherited from CommonDialog, not this interface
			// member.
			get { return ((CommonDialog)this).Tag; }
			set { ((CommonDialog)this).Tag = value; }
		}

		System.Windows.Forms.DialogResult _UADataDialog.ShowDialog(System.Windows.Forms.IWin32Window owner)
		{
			// The call goes to the base implementation so that it does not re-enter this explicit
			// interface member.
			return base.ShowDialog(owner);
		}

		string _UADataDialog.SizeFactorName
		{
			get { return base.SizeFactorName; }
			set { base.SizeFactorName = value; }
		}

		#endregion

		#region Fields

		/// <summary>
		/// This field is excluded from serialization. A deserialized dialog does not run field
		/// initializers, so it would see this field as null.
		/// </summary>
		[NonSerialized]
		[NotNull] private readonly BriviNex.BaseLib.Forms.Browsing.BrowseNodesForm _browseNodesForm = new BriviNex.BaseLib.Forms.Browsing.BrowseNodesForm();
		[NotNull]
		private UAEndpointDescriptor[] _endpointDescriptors;
		[NotNull] private UANodeDescriptor[] _nodeDescriptors;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private AddressSpace.UANodeElement[] _nodeElements;
		#endregion // Fields

		[CanBeNull] private System.ComponentModel.IContainer components;
		[NotNull] private BriviNex.EasyOpc.UA.EasyUAClient easyUAClient1;

		private void ValidateLicense()
		{
			// The check requires the license option named "BrowsingDialogs" for this component.
			EasyOpcCapabilities.Current.ValidateLicenseOption(this, "BrowsingDialogs");
		}
	}
}
