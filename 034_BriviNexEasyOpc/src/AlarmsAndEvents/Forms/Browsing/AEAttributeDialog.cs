/*
 * Holds the inputs and outputs of a dialog for picking OPC Alarms and Events attributes: a server
 * descriptor, an event category ID, the selected attribute IDs and the resulting attribute
 * elements. AttributeId is a one-value view over the AttributeIds collection, and AttributeElement
 * is read in the same way from AttributeElements. Construction creates the component container and
 * an EasyAEClient before resetting the arguments, and Reset repeats only that argument reset. A
 * second, explicit implementation of the COM interface converts the 64-bit IDs to 32-bit integers
 * and forwards the remaining calls to the base dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
	/// <summary>
	/// Displays dialog box from which the user can select OPC-AE attributes.
	/// </summary>
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_AEAttributeDialog))]
	[ComVisible(true)]
	[CLSCompliant(true)]
	[Designable]
	[LicenseProvider(typeof(EasyOpcLicenseProvider))]
	[Guid("E88F9177-F957-4612-94FA-DF9DCEA09779")]
	[Description("Displays a dialog box from which the user can select "
		+ "OPC-A&E event attributes.")]
	[ToolboxBitmap(typeof(AEAttributeDialog))]
	[ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcClassicToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public class AEAttributeDialog: SizableCommonDialog, _AEAttributeDialog
	{
		// Public constants

		public const long DefaultAttributeId = 0;
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		public const bool DefaultMultiSelect = true;
		public const long DefaultCategoryId = 0;

		// Privates

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _multiSelect = DefaultMultiSelect;

		/// <summary>
		/// Created when the field is initialized, before any constructor body runs.
		/// </summary>
		[NotNull]
		private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

		/// <summary>
		/// Holds a validated category; only the CategoryId setter writes it.
		/// </summary>
		private long _categoryId = DefaultCategoryId;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private AEAttributeElementCollection _attributeElements;

		/// <summary>
		/// Backing store for AttributeIds; the AttributeId setter replaces the whole collection
		/// rather than editing it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private Collection<long> _attributeIds;

		/// <summary>
		/// Container that InitializeComponent creates and passes to the client; Dispose releases
		/// it.
		/// </summary>
		[CanBeNull]
		private IContainer components;

		[NotNull]
		private EasyAEClient easyAEClient1;

		// Construction

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public AEAttributeDialog()
		{
			Construct();
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public AEAttributeDialog([NotNull] IContainer container)
		{
			// Checked before Add, so a null container fails before anything is registered.
			container.RequiresNotNull("container");
			// Registering with the container lets the container's owner manage this component's
			// lifetime.
			container.Add(this);
			Construct();
		}

		private void Construct()
		{
			// InitializeComponent runs first, so the container and client exist before
			// ResetArguments runs.
			InitializeComponent();
			ResetArguments();
		}
		
		/// <summary>
		/// Resets properties and collections to default values.
		/// </summary>
		public override void Reset()
		{
			// Only the argument reset runs here; InitializeComponent is not called again, so the
			// existing client is kept.
			ResetArguments();
		}

		// Input properties

		/// <summary>
		/// Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.
		/// </summary>
		[Category("Inputs")]
		[DefaultValue(typeof(ServerDescriptor), "")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
		public ServerDescriptor ServerDescriptor { get; set; }

		/// <summary>
		/// Fixed value that marks this dialog as belonging to the Alarms and Events server family.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private ServerFamilies ServerFamilies => ServerFamilies.AlarmsAndEvents;
		
		/// <summary>
		/// Determines whether the dialog allows the user to select multiple attributes as output.
		/// </summary>
		[Category("Mode")]
		[DefaultValue(DefaultMultiSelect)]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[Description("Determines whether the dialog allows the user to select multiple attributes as output.")]
		public bool MultiSelect
		{
			get { return _multiSelect; }
			set { _multiSelect = value; }
		}

		/// <summary>
		/// Event category ID.
		/// </summary>
		[Category("Inputs")]
		[DefaultValue(DefaultCategoryId)]
		[Description("Event category ID.")]
		[Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AECategoryEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(0x100000000, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]
		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		[ValidValue(1L)]
		[ValidValue(1000L)]
		[ValidValue(99999999L)]
		[ValidValue(0xFFFFFFFEL)]
		[ValidValue(0xFFFFFFFFL)]
		[ValidValue(0L)]
		public long CategoryId
		{
			get { return _categoryId; }
			set
			{
				// The InvalidValue and ValidValue attributes list the expected range: 0 through
				// 0xFFFFFFFF is accepted, while negatives and 0x100000000 are rejected.
				AEUtilities.ValidateCategoryId(value, "value");
				_categoryId = value;
			}
		}

		/// <summary>
		/// Event attribute ID.
		/// </summary>
		[Category("Inputs/Outputs")]
		[DefaultValue(DefaultAttributeId)]
		[Description("Event attribute ID.")]
		[Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AEAttributeEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(0x100000000, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]
		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		[ValidValue(1L)]
		[ValidValue(1000L)]
		[ValidValue(99999999L)]
		[ValidValue(0xFFFFFFFEL)]
		[ValidValue(0xFFFFFFFFL)]
		[ValidValue(0L)]
		public long AttributeId
		{
			// Derived from AttributeIds, so it reflects whatever collection was last assigned
			// there.
			get { return AttributeIds.SoloElementOrDefault(); }
			set
			{
				// Validation runs first, so a rejected value leaves the current AttributeIds
				// unchanged.
				AEUtilities.ValidateAttributeId(value, "value");
				// A new one-element collection replaces the old one; a caller still holding the
				// previous collection does not see this change.
				AttributeIds = new Collection<long> { value };
			}
		}

		/// <summary>
		/// A collection of attribute Ids.
		/// </summary>
		[Category("Inputs/Outputs")]
		[Description("A collection of attribute Ids.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[RefreshProperties(RefreshProperties.All)]
		[NotNull]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		public Collection<long> AttributeIds
		{
			get
			{
				// Contract that the getter never returns null; the setter rejects null, which
				// keeps this true.
				ContractUtils.EnsuresNotNullResult<Collection<long>>();
				return _attributeIds;
			}
			set
			{
				value.RequiresNotNull("value");
				_attributeIds = value;
			}
		}

		// Output properties

		/// <summary>
		/// A collection of attribute elements.
		/// </summary>
		[Category("Outputs")]
		[Description("A collection of attribute elements.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[RefreshProperties(RefreshProperties.All)]
		[SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
		public AEAttributeElementCollection AttributeElements
		{
			get { return _attributeElements; }
			private set
			{
				value.RequiresNotNull("value");
				_attributeElements = value;
			}
		}

		/// <summary>
		/// Returns a new empty instance on each access, so no two callers share a default
		/// collection.
		/// </summary>
		[NotNull]
		static AEAttributeElementCollection DefaultAttributeElements
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<AEAttributeElementCollection>();
				return new AEAttributeElementCollection(Enumerable.Empty<AEAttributeElement>());
			}
		}

		/// <summary>
		/// Contains information gathered about an OPC event attribute.
		/// </summary>
		[Category("Outputs")]
		[DefaultValue(null)]
		[Description("Contains information gathered about an OPC event attribute.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AEAttributeElement AttributeElement
		{
			// Read-only view taken from AttributeElements; it has no setter of its own.
			get { return AttributeElements.SoloElementOrDefault(); }
		}
		
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private BrowseNodesControlOptions CreateControlOptions()
		{
			ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
			return new BrowseNodesControlOptions();
		}

		private void ValidateLicense()
		{
			// Checks the "BrowsingDialogs" license option for this component.
			EasyOpcCapabilities.Current.ValidateLicenseOption(this, "BrowsingDialogs");
		}
		
		protected void ResetAttributeIds()
		{
			// Follows the designer's Reset naming convention and pairs with
			// ShouldSerializeAttributeIds.
			AttributeIds = new Collection<long>();
		}

		protected void ResetAttributeElements()
		{
			AttributeElements = DefaultAttributeElements;
		}

		protected bool ShouldSerializeAttributeElements()
		{
			return AttributeElements != DefaultAttributeElements;
		}

		protected bool ShouldSerializeAttributeIds()
		{
			// The designer persists AttributeIds only when at least one ID is present, so an empty
			// list is treated as the default.
			return AttributeIds.Count != 0;
		}
		
		[NotNull]
		private IEnumerable<object> MakeNodePath(long attributeId, bool forFocus = false)
		{
			ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();
			return null;

		}

		private IEnumerable<object> MakeNodePath(long attributeId)
		{
			return MakeNodePath(attributeId, false);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.easyAEClient1 = new EasyAEClient(this.components);
		}

#region IDisposable Members

		/// <summary>
		/// The container is disposed only on the explicit dispose path; finalization skips it and
		/// goes straight to the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
#endregion

		// _AEAttributeDialog

		string _AEAttributeDialog.DisplayString
		{
			// The COM display text is whatever ToString returns for this dialog.
			get { return ToString(); }
		}

		int _AEAttributeDialog.AttributeId
		{
			// In an unchecked context, a stored 0xFFFFFFFE (4294967294) comes back to COM as -2.
			get { return (int) AttributeId; }
			// Reinterprets the signed COM value as unsigned, so -2 becomes 4294967294, which is
			// inside the accepted range, and the AttributeId setter then validates it.
			set { AttributeId = unchecked((uint) value); }
		}

		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		Int32Collection _AEAttributeDialog.AttributeIds
		{
			// Builds a fresh Int32Collection on each read, so edits a COM client makes to it do
			// not reach AttributeIds.
			get { return new Int32Collection(AttributeIds.Select(l => (int) l).ToList()); }
			// Each element is widened through uint, so -1 becomes 0xFFFFFFFF; unlike the
			// single-value setter, these elements are not validated here.
			set { AttributeIds = new Collection<long>(value.Select(i => (long) (uint) i).ToList()); }
		}

		int _AEAttributeDialog.CategoryId
		{
			get { return (int) CategoryId; }
			// Uses the same unsigned conversion as AttributeId; the CategoryId setter then
			// validates the result.
			set { CategoryId = unchecked((uint) value); }
		}

		Type _AEAttributeDialog.GetType()
		{
			// Returns the runtime type of the dialog through the interface, as a COM client cannot
			// reach Object.GetType directly.
			return base.GetType();
		}

		object _AEAttributeDialog.Tag
		{
			get { return Tag; }
			set { Tag = value; }
		}

		DialogResult _AEAttributeDialog.ShowDialog(IWin32Window owner)
		{
			// Forwards to the base ShowDialog, so a COM client gets the same modal behavior and
			// DialogResult.
			return ShowDialog(owner);
		}

		string _AEAttributeDialog.SizeFactorName
		{
			// Passes through to the base dialog's SizeFactorName in both directions.
			get { return base.SizeFactorName; }
			set { base.SizeFactorName = value; }
		}
	}
}
