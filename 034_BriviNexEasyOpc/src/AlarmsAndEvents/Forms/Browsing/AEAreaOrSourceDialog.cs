/*
 * Defines a sizable common dialog component, exposed to COM and usable from the Windows Forms
 * designer, that holds the inputs and outputs of choosing OPC Alarms&Events areas or sources. It
 * keeps a server descriptor, a multi-select flag, a collection of node descriptors and arrays of
 * area, node and source elements. Both constructors run InitializeComponent before ResetArguments,
 * so the component container and its client exist before the arguments are reset. Designer
 * serialization hooks decide which of these values are written out. COM callers use explicit
 * interface members that forward to inherited members or copy element arrays into object arrays.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
	#region Using directives

	using System;
	using System.ComponentModel;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	using System.Linq;

	using JetBrains.Annotations;

	using System.Drawing;			// For ToolboxBitmap attribute
	using System.Windows.Forms;

	using BriviNex.BaseLib;
	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Collections.Generic.Extensions;
	using BriviNex.BaseLib.ComInterop;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Forms;
	using BriviNex.BaseLib.Testing;
	using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
	using BriviNex.BaseLib.Forms.Browsing;

	#endregion


	/// <summary>
	/// Displays a dialog box from which the user can select OPC-A&E event areas or sources.
	/// </summary>
	[Designable]
	[Description("Displays a dialog box from which the user can select OPC-A&E event areas or sources.")]
	[Guid("2A807383-2668-4CBD-9662-345168250431")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_AEAreaOrSourceDialog))]
	[ComVisible(true)]
	[LicenseProvider(typeof(EasyOpcLicenseProvider))]
	[ToolboxBitmap(typeof(AEAreaOrSourceDialog))]
	[ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcClassicToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[CLSCompliant(true), SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	public partial class AEAreaOrSourceDialog : SizableCommonDialog, _AEAreaOrSourceDialog
	{
		#region Default values

		/// <summary>
		/// Used both as the initializer of _multiSelect and in the DefaultValue attribute of
		/// MultiSelect, so the designer writes MultiSelect out only when it differs from true.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		public const bool DefaultMultiSelect = true;

		#endregion

		#region Fields

		/// <summary>
		/// Marked CanBeNull, unlike _nodeElements, so code reading it has to allow for null.
		/// </summary>
		[CanBeNull]
		private AENodeElement[] _areaElements;

		[NotNull]
		private AENodeElement[] _nodeElements;

		[CanBeNull]
		private AENodeElement[] _sourceElements;

		#endregion

		#region Controls and components

		/// <summary>
		/// Created by InitializeComponent and disposed in Dispose, which releases every component
		/// added to it, including easyAEClient1.
		/// </summary>
		[CanBeNull]
		private IContainer components;

		/// <summary>
		/// Constructed with the components container as its owner, so it is disposed together with
		/// that container.
		/// </summary>
		[NotNull]
		private EasyAEClient easyAEClient1;

		/// <summary>
		/// Created by the field initializer, before either constructor body runs, and never
		/// replaced because it is readonly.
		/// </summary>
		[NotNull]
		private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

		#endregion

		#region Private members

		[NotNull]
		private static AENodeElement[] DefaultNodeElements
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<AENodeElement[]>();
				return default(AENodeElement[]);
			}
		}


		[NotNull]
		private static AENodeDescriptor DefaultNodeDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
				return default(AENodeDescriptor);
			}
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Determines whether the dialog allows the user to select multiple nodes as output.
		/// </summary>
		[Category("Mode")]
		[DefaultValue(DefaultMultiSelect)]
		[Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		public bool MultiSelect
		{
			get { return _multiSelect; }
			set { _multiSelect = value; }
		}

		/// <summary>
		/// Hidden from the debugger so that only the MultiSelect property appears when inspecting
		/// the dialog.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _multiSelect = DefaultMultiSelect;

		/// <summary>
		/// Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.
		/// </summary>
		[Category("Inputs")]
		[DefaultValue(typeof(ServerDescriptor), "")]
		[Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
		[InvalidValue(null, typeof(System.ArgumentNullException))]
		public ServerDescriptor ServerDescriptor { get; set; }

		#endregion

		#region Public properties simulating collections

#pragma warning disable 1591  // note: members are undocumented
		/// <summary>
		/// Browsable(false) hides this from the property grid, and Content visibility makes the
		/// designer serialize the descriptor's contents rather than assigning an instance.
		/// </summary>
		[Browsable(false)]
		[Category("Inputs/Outputs")]
		[Description("Contains information necessary to identify an OPC Alarms&Events node (area or source), such as its QualifiedName.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue(null, typeof(System.ArgumentNullException))]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_QualifiedName")]
#pragma warning restore 1591
		public AENodeDescriptor NodeDescriptor
		{
			// Presents the first-class collection NodeDescriptors as one value; the setter
			// replaces the whole collection, so setting X leaves exactly one descriptor, X, and
			// drops any others.
			get { return NodeDescriptors.SoloElementOrValue(DefaultNodeDescriptor); }
			set { NodeDescriptors = new Collection<AENodeDescriptor> { value }; }
		}
		#endregion

		#region Implementation of _AEAreaOrSourceDialog

		string _AEAreaOrSourceDialog.DisplayString
		{
			get
			{
				// Gives COM clients, which cannot call the .NET ToString directly, a readable
				// description of the dialog.
				return this.ToString();
			}
		}

		object[] _AEAreaOrSourceDialog.AreaElements
		{
			get
			{
				// Cast and ToArray copy the elements into a new object array on every read, so COM
				// sees a plain variant array and changes to it do not reach the dialog.
				return AreaElements.Cast<object>().ToArray();
			}
		}

		object[] _AEAreaOrSourceDialog.NodeElements
		{
			get
			{
				return NodeElements.Cast<object>().ToArray();
			}
		}

		object[] _AEAreaOrSourceDialog.SourceElements
		{
			get
			{
				return SourceElements.Cast<object>().ToArray();
			}
		}

		#endregion

		#region Property serialization

		/// <summary>
		/// Follows the designer's ShouldSerialize pattern: an empty area array is not written out;
		/// Length is read directly, so AreaElements must not be null here.
		/// </summary>
		protected bool ShouldSerializeAreaElements()
		{
			return AreaElements.Length != 0;
		}


		/// <summary>
		/// Paired with ShouldSerializeNodeDescriptor so the property grid's Reset command restores
		/// the default descriptor.
		/// </summary>
		protected void ResetNodeDescriptor()
		{
			NodeDescriptor = DefaultNodeDescriptor;
		}


		protected bool ShouldSerializeNodeDescriptor()
		{
			return !(NodeDescriptor == DefaultNodeDescriptor);
		}


		protected void ResetNodeElements()
		{
			NodeElements = DefaultNodeElements;
		}


		protected bool ShouldSerializeNodeElements()
		{
			// Arrays do not overload ==, so this is a reference comparison: an array with equal
			// contents but a different identity still counts as changed and is serialized.
			return !(NodeElements == DefaultNodeElements);
		}


		protected bool ShouldSerializeSourceElements()
		{
			return SourceElements.Length != 0;
		}

		#endregion

		#region Internal properties

		/// <summary>
		/// RefreshProperties.All makes the property grid re-read every property after a change,
		/// which keeps the derived NodeDescriptor view in step with this collection.
		/// </summary>
		[Category("Inputs/Outputs")]
		[NotNull, RefreshProperties(RefreshProperties.All)]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		internal Collection<AENodeDescriptor> NodeDescriptors { get; set; }


		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private bool Filtering
		{
			// Always true; there is no setting that turns filtering off.
			get { return true; }
		}

		#endregion

		#region Private properties

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		private ServerFamilies ServerFamilies
		{
			// Fixed to Alarms&Events, the only server family this dialog works with.
			get { return ServerFamilies.AlarmsAndEvents; }
		}


		#endregion

		#region Construction and destruction

		private void Construct()
		{
			// Must come first, because it creates the components container and the client that
			// later steps may use.
			InitializeComponent();
			ResetArguments();
		}


		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <category>Constructors</category>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public AEAreaOrSourceDialog()
		{
			Construct();
		}


		/// <summary>
		/// Container constructor (used for CodeDom serialization).
		/// </summary>
		/// <param name="container">
		/// Container to be contained within.
		/// </param>
		/// <category>Constructors</category>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public AEAreaOrSourceDialog([NotNull] IContainer container)
		{
			// The null check runs before Add, so a null container fails before the dialog is
			// registered or initialized; once added, the container disposes the dialog along with
			// itself.
			ContractUtils.RequiresNotNull(container, nameof(container));
			container.Add(this);
			Construct();
		}

		#endregion


		[NotNull]
		private BrowseNodesControlOptions CreateControlOptions()
		{
			ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
			return default(BrowseNodesControlOptions);
		}


		#region Dispose pattern implementation

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">
		/// If true, managed resources should be disposed; otherwise, only unmanaged resources should be released.
		/// </param>
		/// <category>Other methods</category>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on explicit disposal, not from a finalizer
			// path.
			if (disposing)
			{
				// components stays null when InitializeComponent has not run, so it is checked
				// before disposal.
				if (components != null)
				{
					components.Dispose();
				}
			}
			// The base class is disposed last, after this dialog's own components have been
			// released.
			base.Dispose(disposing);
		}

		#endregion


		#region Designer-generated code: Component initialization

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.easyAEClient1 = new EasyAEClient(this.components);
		}

		#endregion


		#region Implementation of _AEAreaOrSourceDialog


		/// <category>Implementation of _AEAreaOrSourceDialog</category>
		Type _AEAreaOrSourceDialog.GetType()
		{
			// Object.GetType is not virtual and returns the runtime type, so a derived dialog
			// reports its own type here.
			return base.GetType();
		}


		/// <category>Implementation of _AEAreaOrSourceDialog</category>
		object _AEAreaOrSourceDialog.Tag
		{
			get { return this.Tag; }
			set { this.Tag = value; }
		}


		/// <category>Implementation of _AEAreaOrSourceDialog</category>
		DialogResult _AEAreaOrSourceDialog.ShowDialog(IWin32Window owner)
		{
			// Forwards to the inherited ShowDialog, so COM callers get the same DialogResult as
			// .NET callers.
			return ShowDialog(owner);
		}


		string _AEAreaOrSourceDialog.SizeFactorName
		{
			// Forwards to the inherited SizeFactorName so COM clients can read and set it through
			// the interface.
			get { return this.SizeFactorName; }
			set { this.SizeFactorName = value; }
		}


		private void ValidateBrowsingDialogsLicense()
		{
			// Asks the current capabilities object to validate the BrowsingDialogs license option
			// for this dialog type.
			EasyOpcCapabilities.Current.ValidateLicenseOption<AEAreaOrSourceDialog>(this,
						"BrowsingDialogs");
		}

		#endregion
	}
}
