using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.EasyOpc.DataAccess.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.Forms.Implementation;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
	/// <summary>
	/// Displays a dialog box from which the user can select an OPC Data Access property.
	/// </summary>
	/// <seealso cref="DAProperty"/>
	/// <remarks>
	/// <section title="Remarks">
	/// 	<para>
	/// 		Upon return from the dialog box, the following properties contain the selection
	/// 		from the dialog: <see cref="PropertyElement"/>, <see cref="PropertyDescriptor"/>.
	/// 	</para>
	/// </remarks>
	[CLSCompliant(true)]
	[Description("Displays a dialog box from which the user can select an OPC Data Access property.")]
	[Designable]
	[Guid("AF3A7D04-C2CB-4BCF-97DA-11AAFC09B004")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._DAPropertyDialog))]
	[ComVisible(true)]
	[ToolboxBitmap(typeof(DAPropertyDialog))]
	[ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcClassicToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	#region Licensing
	[LicenseProvider(typeof(EasyOpcLicenseProvider))]
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	#endregion
	public partial class DAPropertyDialog : DADialog, _DAPropertyDialog
	{
		#region Construction and Destruction

		/// <summary>
		/// Creates a new instance of the <see cref="DAPropertyDialog"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAPropertyDialog()
		{
			// Shared setup for both constructors; the container overload registers with the
			// container before running it.
			Construct();
		}

		/// <summary>
		/// Creates a new instance of the <see cref="DAPropertyDialog"/> class.
		/// </summary>
		/// <param name="container">
		/// An <see cref="IContainer"/> that represents the container for the component.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAPropertyDialog([NotNull] IContainer container)
		{
			// A null container is rejected before Add is attempted on it.
			ContractUtils.RequiresNotNull(container, "container");
			container.Add(this);
			Construct();
		}

		#endregion

		// ------------------------------------------------------------------------

		#region Private Fields

		[CanBeNull]
		private IContainer components;

		/// <summary>
		/// One browse form is reused for every invocation; RunDialog reassigns its inputs each time
		/// so no earlier state leaks into the next run.
		/// </summary>
		[NotNull]
		private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

		#endregion

		// ------------------------------------------------------------------------

		#region "Defaults"

		/// <summary>
		/// Gets the default OPC node descriptor value.
		/// </summary>
		/// <value>
		/// The default OPC node descriptor value.
		/// </value>
		[NotNull]
		public static DANodeDescriptor DefaultNodeDescriptor
		{
			get
			{
				// The result is declared non-null; the returned value only satisfies the contract
				// shape.
				ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
				return new DANodeDescriptor();
			}
		}

		/// <summary>
		/// Gets the default OPC property descriptor value.
		/// </summary>
		/// <value>
		/// The default OPC property descriptor value.
		/// </value>
		[NotNull]
		public static DAPropertyDescriptor DefaultPropertyDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
				return DAPropertyDescriptor.Null;
			}
		}

		#endregion

		// ------------------------------------------------------------------------

		#region Public Properties

		/// <summary>
		/// Gets or sets OPC server where the OPC item is located.
		/// </summary>
		[Category("Inputs")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[Description("Gets or sets OPC server where the OPC item is located.")]
		[DefaultValue(typeof(ServerDescriptor), "")]
		[RefreshProperties(RefreshProperties.All)]
		public ServerDescriptor ServerDescriptor { get; set; }

		/// <summary>
		/// Gets or sets the OPC node (usually given by its Item ID) that is to be browsed for OPC properties.
		/// </summary>
		[Category("Inputs")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[Description("Gets or sets the OPC node (usually given by its Item ID) that is to be browsed for OPC properties.")]
		[RefreshProperties(RefreshProperties.All)]
		// We need this attribute so that the property viewer expands this property, and shows us the sub-property
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DANodeDescriptor NodeDescriptor { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="DAPropertyDescriptor"/> structure describing the
		/// selected OPC property.
		/// </summary>
		[Category("Inputs/Outputs")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[Description("The identification assigned by the OPC server to the property.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public DAPropertyDescriptor PropertyDescriptor { get; set; }

		/// <summary>
		/// Gets the information about the OPC property selected in the dialog box.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The value is only set when the dialog box invocation ends with a selection.
		/// </para>
		/// </remarks>
		[Category("Outputs")]
		[Description("Gets the information about the OPC property selected in the dialog box.")]
		[DefaultValue(null)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DAPropertyElement PropertyElement { get; private set; }

		#endregion

		// ------------------------------------------------------------------------

		#region Overriden Methods

		/// <summary>
		/// Resets the state of the object.
		/// </summary>
		public override void Reset()
		{
			ResetArguments();
		}

		/// <summary>
		/// Puts up the dialog box, specifying the specified window as an owner window.
		/// </summary>
		/// <param name="hwndOwner">The window handle that owns the dialog box.
		/// This may be of <see cref="IntPtr.Zero"/> if there is no owner window.</param>
		/// <returns>True if the dialog has been successfully executed, false otherwise.</returns>
		protected override bool RunDialog(IntPtr hwndOwner)
		{
			// The dialog must be licensed
			if (!CommonUtilities.PerformLicensedAction(Win32Window.FromIntPtr(hwndOwner), () => Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context)))
				return false;

			// The client is obtained from the client selector, behind the licence checks above.
			return RunDialog(hwndOwner, ObtainClient());
		}

		/// <summary>
		/// Shows the dialog that browses with the given OPC-DA client, and takes over the choice.
		/// </summary>
		internal bool RunDialog(IntPtr hwndOwner, [NotNull] IEasyDAClient client)
		{

			// The path always starts at the node being browsed; the property is appended only when
			// one is already set, so the browser opens on the current selection.
			var initialNodePath = new List<object>{new DANodeBrowseNode(ServerDescriptor, NodeDescriptor)};
			if (!PropertyDescriptor.IsNull)
			{
				initialNodePath.Add(new DAPropertyBrowseNode(ServerDescriptor, NodeDescriptor, PropertyDescriptor));
			}

			// While the appearance needs a refresh, Windows chooses the location; otherwise the
			// form keeps its manual position from earlier runs.
			_browseNodesForm.StartPosition = AppearanceNeedsRefresh
				? FormStartPosition.WindowsDefaultLocation
				: FormStartPosition.Manual;
			if (AppearanceNeedsRefresh)
			{
				// Base size is scaled by SizeFactor, so a factor of 1.5 gives 1080 by 672.
				_browseNodesForm.Size = new Size(720, 448).Multiply(SizeFactor);
			}
			// Applied on every run regardless of the refresh branch, so the user can never shrink
			// the form below this.
			_browseNodesForm.MinimumSize = new Size(305, 300);

			// Prepare browseable
			_browseNodesForm.Browseable =
				new DAPropertyBrowseable(() => client).TypeMatch(new HashSet<Type> { typeof (DANodeBrowseNode) });

			// Setup form
			_browseNodesForm.MultiSelect = false;
			_browseNodesForm.CurrentPath = initialNodePath;
			// Level 1 keeps the user from navigating above the starting node.
			_browseNodesForm.MinimumLevel = 1;
			_browseNodesForm.NodePresentation = new CompositeNodePresentation
				{
					new DAItemNodePresentation(),
					new DAPropertyNodePresentation()
				};
			// Prevent preselect, we want the current node to be shown
			_browseNodesForm.SelectedNodePaths = Enumerable.Empty<IEnumerable<object>>();
			// Presentation uses the same server and node as the initial path so the header matches
			// what is listed.
			_browseNodesForm.BrowsePresentation = new DAPropertyBrowsePresentation(ServerDescriptor, NodeDescriptor);
			var controlOptions = CreateControlOptions();
			_browseNodesForm.Options = controlOptions;

			// Show the dialog
			if (_browseNodesForm.ShowDialog(hwndOwner) != DialogResult.OK)
				return false;

			// MultiSelect is false, so exactly one path is expected; its last element is the
			// property node chosen.
			var selectedNode = (IDAPropertyBrowseNode)_browseNodesForm.SelectedNodePaths
				.NonNullSingle()
				.NonNullLast();

			// Outputs are updated only after an OK result; a cancelled dialog leaves both
			// untouched.
			PropertyElement = selectedNode.PropertyElement;
			PropertyDescriptor = selectedNode.PropertyDescriptor;

			return true;
		}

		#endregion

		// ------------------------------------------------------------------------

		#region Data Persistence

		/// <summary>
		/// Resets the <see cref="NodeDescriptor"/> property to its default value.
		/// </summary>
		protected void ResetNodeDescriptor()
		{
			// Used by the designer's Reset command, paired with ShouldSerializeNodeDescriptor.
			NodeDescriptor = DefaultNodeDescriptor;
		}

		/// <summary>
		/// Determines if the NodeDescriptor property needs to be converted to code or
		/// serialized within a Visual Basic .NET form.
		/// </summary>
		/// <returns>
		/// True if the property needs to be serialized because it is different from its
		/// default value; false if it is the same as default.
		/// </returns>
		/// <remarks>
		/// The method is used by Visual Basic Designer to determine whether the property
		/// should be serialized or not.
		/// </remarks>
		protected bool ShouldSerializeNodeDescriptor()
		{
			// Compared with the default so the designer writes code only for a changed value.
			return NodeDescriptor != DefaultNodeDescriptor;
		}

		/// <summary>
		/// Resets the <see cref="PropertyDescriptor"/> property to its default value.
		/// </summary>
		protected void ResetPropertyDescriptor()
		{
			// Used by the designer's Reset command, paired with ShouldSerializePropertyDescriptor.
			PropertyDescriptor = DefaultPropertyDescriptor;
		}

		/// <summary>
		/// Determines if the PropertyDescriptor property needs to be converted to code or
		/// serialized within a Visual Basic .NET form.
		/// </summary>
		/// <returns>
		/// True if the property needs to be serialized because it is different from its
		/// default value; false if it is the same as default.
		/// </returns>
		/// <remarks>
		/// The method is used by Visual Basic Designer to determine whether the property
		/// should be serialized or not.
		/// </remarks>
		protected bool ShouldSerializePropertyDescriptor()
		{
			// Compared with the default so the designer writes code only for a changed value.
			return PropertyDescriptor != DefaultPropertyDescriptor;
		}

		#endregion

		// ------------------------------------------------------------------------

		#region Overrides of CommonDialog

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private ServerFamilies ServerFamilies
		{
			get { return ServerFamilies.OpcDataAccess; }
		}
		#endregion

		// ------------------------------------------------------------------------

		#region Private and Internal Methods

		private void Construct()
		{
			// Components must exist before ResetArguments runs.
			InitializeComponent();
			ResetArguments();
		}

		/// <summary>
		/// Creates browse nodes control options.
		/// </summary>
		/// <returns>The browse nodes control options.</returns>
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private BrowseNodesControlOptions CreateControlOptions()
		{
			// Declares a non-null result; callers assign it directly to the form options.
			ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
			// Single selection from a flat list of properties: no tree, no selected-nodes list, no filters.
			return new BrowseNodesControlOptions
			{
				ShowFormInformationBox = true,
				ShowListWithLeaves = true,
				ShowTreeWithBranches = false,
				ShowSelectedNodesList = false,
				ShowImagesInNodesList = true,
				ShowBranchesFilter = false,
				ShowLeavesFilter = false,
				ShowNodeInformationLabel = true,
				ShowNodeInformationBox = true,
				ShowStatusInformation = true,
				ListAllowAllViews = true,
				ToolBarLocation = BrowseNodesToolBarLocation.TopOnForm,
				FormInformationBoxHeight = 2 * BrowseNodesControlOptions.DefaultLineHeight + 3,
				NodeInformationBoxHeight = 5 * BrowseNodesControlOptions.DefaultLineHeight + 3,
			};
		}

		/// <summary>
		/// Resets the inputs and the outputs.
		/// </summary>
		private void ResetArguments()
		{
			ServerDescriptor = ServerDescriptor.Null;
			ResetNodeDescriptor();
			ResetPropertyDescriptor();
			PropertyElement = null;
		}

		#endregion

		// ------------------------------------------------------------------------

		#region Baseclass Contract

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// The field is set during construction and never cleared, so the check holds for the
			// object's lifetime.
			Contract.Invariant(_browseNodesForm != null);
		}

		#region Interface implementations

		#region Class _DAPropertyDialog

		/// <summary>
		/// Returns the <see cref="Type"/> of the current instance.
		/// </summary>
		/// <returns>
		/// The exact runtime type of the current instance.
		/// </returns>
		Type _DAPropertyDialog.GetType()
		{
			// Explicit implementation forwards to the runtime type so COM clients see the concrete
			// dialog class.
			return base.GetType();
		}

		string _DAPropertyDialog.DisplayString
		{
			get { return ToString(); }
		}

		#endregion // Class _DAPropertyDialog

		#region Inherited Classes

		#region Class Component

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="DAPropertyDialog"/> and
		/// optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to release only
		/// unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on explicit disposal, never from a finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// The base call always runs, even when components is null.
			base.Dispose(disposing);
		}

		#endregion // Class Component

		#region Class CommonDialog

		#region Overrides of CommonDialog

		object _DAPropertyDialog.Tag
		{
		    get { return Tag; }
		    set { Tag = value; }
		}

		/// <summary>
		/// Explicit forwarding exposes the owner-window overload through the COM interface.
		/// </summary>
		DialogResult _DAPropertyDialog.ShowDialog(IWin32Window owner)
		{
			return base.ShowDialog(owner);
		}

		#endregion

		#region New public Members

		string _DAPropertyDialog.SizeFactorName
		{
			get { return base.SizeFactorName; }
			set { base.SizeFactorName = value; }
		}

		#endregion

		#endregion Class CommonDialog

		#endregion Inherited Classes

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion // Component Designer generated code

		#endregion // Interface implementations

		#endregion // Baseclass Contract
	}
}
