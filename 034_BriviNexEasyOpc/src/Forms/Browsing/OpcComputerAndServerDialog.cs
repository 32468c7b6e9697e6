/*
 * Turns a sizable common dialog into a COM-visible object for choosing a server family, a computer
 * and an OPC server on it. Callers set ManualNodes, ServerFamilies and ServerDescriptor as inputs;
 * ComputerElement and ServerElement are exposed as outputs that only the class itself can set.
 * Both constructors run Construct, which builds the components, sets the default for ManualNodes
 * and resets the arguments. CreateControlOptions and CreateBrowseable build the pieces a browse
 * form needs from the current ServerFamilies and ManualNodes values.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Implementation;
using BriviNex.BaseLib.Forms.Browsing.Serialization;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Browsing;
using BriviNex.EasyOpc.Forms.Browsing.Serialization;
using BriviNex.EasyOpc.Forms.Services;
using BriviNex.EasyOpc.Forms.Services.Com;

namespace BriviNex.EasyOpc.Forms.Browsing
{

#pragma warning disable 618

#pragma warning disable 1591  // Missing XML comment for publicly visible type or member

/// <summary>
/// OLE Automation object - dialog box for selecting an OPC server family, computer and an OPC server.
/// </summary>

[ComVisible(true)]
[CLSCompliant(true)]
[Guid("D3D40A97-847B-4E86-84C3-1AE9DB949218")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_OpcComputerAndServerDialog))]
[Description("Displays a dialog box from which the user can select a computer and an OPC server residing on it.")]
[Designable]
[LicenseProvider(typeof(EasyOpcLicenseProvider))]
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[ToolboxBitmap(typeof(OpcComputerAndServerDialog))]
[ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcClassicToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public partial class OpcComputerAndServerDialog :
	SizableCommonDialog,
	_OpcComputerAndServerDialog
{
	     #region Constants

	/// <summary>
	/// Used both as the value Construct assigns and in the DefaultValue attribute, so the designer
	/// treats true as the default.
	/// </summary>
	public const bool DefaultManualNodes = true;

	/// <summary>
	/// By default both Data Access and Alarms and Events servers are offered.
	/// </summary>
	public const ServerFamilies DefaultServerFamilies = ServerFamilies.DataAccess | ServerFamilies.AlarmsAndEvents;

	     #endregion

	     #region Constructors and Destructor

	/// <summary>
	/// An instance constructor.
	/// </summary>

	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public OpcComputerAndServerDialog()
	{
		Construct();
	}

	/// <summary>
	/// An instance constructor.
	/// </summary>
	/// <param name="container">An object that implements <see cref="IContainer"/> interface.</param>

	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public OpcComputerAndServerDialog([NotNull] IContainer container)
	{
		// A null container is rejected before any other work happens.
		ContractUtils.RequiresNotNull(container, "container");

		// Required for Windows.Forms Class Composition Designer support
		container.Add(this);

		// Construct runs after the container registration, so the dialog is already owned by the
		// container while its components are created.
		Construct();
	}

	     #endregion

	     #region Public Properties

	/// <summary>
	/// Determines whether the user will be allowed to add computers and OPC servers manually.
	/// </summary>

	[Description("Determines whether the user will be allowed to add computers and OPC servers manually.")]
	[Category("Mode")]
	[DefaultValue(DefaultManualNodes)]
	public bool ManualNodes { get; set; }

	/// <summary>
	/// The server family or families.
	/// </summary>

	[Description("The server family or families.")]
	[Category("Inputs")]
	[DefaultValue(DefaultServerFamilies)]
	public ServerFamilies ServerFamilies { get; set; }

	/// <summary>
	/// Identifies the computer and the OPC server.
	/// </summary>

	[Description("Identifies the computer and the OPC server.")]
	[Category("Inputs/Outputs")]
	[DefaultValue(typeof(ServerDescriptor), "")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	public ServerDescriptor ServerDescriptor { get; set; }

	/// <summary>
	/// Information about the computer selected in the dialog box.
	/// </summary>

	[Description("Information about the computer selected in the dialog box.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Category("Outputs")]
	[DefaultValue(null)]
	public ComputerElement ComputerElement { get; private set; }

	/// <summary>
	/// Information about the OPC server selected in the dialog box.
	/// </summary>

	[Description("Information about the OPC server selected in the dialog box.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Category("Outputs")]
	[DefaultValue(null)]
	public ServerElement ServerElement { get; private set; }

	     #endregion

	     #region Public Methods

	public override void Reset()
	{
		// Reset does nothing more than ResetArguments, the same reset Construct performs.
		ResetArguments();
	}

	     #endregion

	     #region Implementation of _OpcComputerAndServerDialog

	string _OpcComputerAndServerDialog.DisplayString
	{
		// COM clients get the dialog's ToString text as DisplayString.
		get { return ToString(); }
	}

	     #endregion

	     #region Private Properties

	private bool ShowAnyComputer
	{
		// Manual entry of nodes and showing any computer are linked, so turning ManualNodes off
		// also hides arbitrary computers.
		get { return ManualNodes; }
	}

	     #endregion

	     #region Private Methods

	private void Construct()
	{
		InitializeComponent();

		// Set default values
		ManualNodes = DefaultManualNodes;

		ResetArguments();
	}

	[NotNull]
	private BrowseNodesControlOptions CreateControlOptions()
	{
		ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
		#region Body

		// The options are taken from the property values at the moment of the call, so changes
		// made later do not reach options that already exist.
		BrowseNodesControlOptions options = new BrowseNodesControlOptions();
		options.ServerFamilies = ServerFamilies;
		options.ShowAnyComputer = ShowAnyComputer;
		options.ImageSize = BrowseImageSize.Large;
		// Each call creates a new presentation, so the options objects share no presentation
		// state.
		IBrowsePresentation browsePresentation = new OpcBrowsePresentation();
		options.BrowsePresentation = browsePresentation;

		// Done
		return options;

		#endregion
	}

	[NotNull]
	private IBrowseable CreateBrowseable()
	{
		ContractUtils.EnsuresNotNullResult<IBrowseable>();
		#region Body

		// The browse hierarchy is limited to the server families that are set at the moment of the
		// call.
		return new HierarchyInstanceBrowseable(ServerFamilies);

		#endregion
	}

	[ContractInvariantMethod]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		Contract.Invariant(_browseNodesForm != null);
		Contract.Invariant(easyAEClient1 != null);
		Contract.Invariant(easyDAClient1 != null);
	}

	     #endregion

    /// <summary>
    /// Created when the dialog is constructed and never replaced, which is what the invariant about
    /// it relies on.
    /// </summary>
    [NotNull]
    private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();
}   // OpcComputerAndServerDialog

#pragma warning restore 618
#pragma warning restore 1591  // Missing XML comment for publicly visible type or member


}
