/*
 * Hosts a selectable tree of OPC nodes on top of the generic BrowseControl and hands the actual
 * node lookups to an OpcBrowseSupport object. Construction wires up the state objects first (Mode,
 * then the inputs and outputs), then builds the browse support from them and checks the license,
 * and keeps the support only if all of that succeeds. When the base control asks for the current
 * node or the selection, the work goes to BrowseSupport. The results land in InputsOutputs, which
 * holds descriptors, and Outputs, which holds elements. Changes to Mode or Simulated trigger a
 * refresh, except while the control is initializing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.Forms.Browsing
{

/// <summary>
/// A control with various OPC nodes from which the user can select.
/// This control can be configured to serve many different purposes.
/// </summary>

[ComVisible(false)]
[Designable]
[Description("A control with various OPC nodes from which the user can select. This control can be configured to serve many different purposes.")]
[LicenseProvider(typeof(EasyOpcLicenseProvider))]
[ToolboxBitmap(typeof(OpcBrowseControl))]
[ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcClassicToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public partial class OpcBrowseControl : BrowseControl
{
	     #region Constructors and Destructor

	/// <summary>
	/// An instance constructor.
	/// </summary>

	public OpcBrowseControl() : base()
	{
		Construct();
	}

	     #endregion

	     #region Public Properties

	/// <summary>
	/// Contains inputs to the browsing.
	/// </summary>

	[Description("Contains inputs to the browsing.")]
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	public OpcBrowseInputs Inputs
	{
		// The contract check guarantees callers never get null back; the field is expected to be
		// filled during construction, before the browse support is created from it.
		get
		{
			ContractUtils.EnsuresNotNullResult<OpcBrowseInputs>();

			return _inputs;
		}
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		set
		{
			// A null value is rejected here, which keeps the object invariant that _inputs is
			// never null.
			ContractUtils.RequiresNotNull(value, "value");

			_inputs = value;

			// The handler is attached to each object assigned, so the control hears property
			// changes of whatever inputs object is current.
			_inputs.PropertyChanged += InputsOnPropertyChanged;
		}
	}

	/// <summary>
	/// Contains inputs/outputs to/from the browsing.
	/// </summary>

	[Description("Contains inputs/outputs to/from the browsing.")]
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	public OpcBrowseInputsOutputs InputsOutputs
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<OpcBrowseInputsOutputs>();

			return _inputsOutputs;
		}
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		set
		{
			ContractUtils.RequiresNotNull(value, "value");

			// Assign first, then subscribe, so both event handlers are attached to the object the
			// getter now returns.
			_inputsOutputs = value;

			_inputsOutputs.CurrentNodeDescriptorChanged += InputsOutputsOnCurrentNodeDescriptorChanged;
			_inputsOutputs.SelectionDescriptorsChanged += InputsOutputsOnSelectionDescriptorsChanged;
		}
	}

	/// <summary>
	/// Determines the browsing mode.
	/// </summary>

	[Category("Browsing")]
	[Description("Determines the browsing mode.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[NotNull]
	[SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
	public OpcBrowseMode Mode
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<OpcBrowseMode>();

			// Mode can be replaced only from inside the class (through ResetMode); designers edit
			// its content because of the Content serialization visibility.
			return _mode;
		}
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private set
		{
			ContractUtils.RequiresNotNull(value, "value");

			_mode = value;

			// Property changes inside the mode object reach ModeOnPropertyChanged, which refreshes
			// the whole control.
			_mode.PropertyChanged += ModeOnPropertyChanged;
		}
	}

	/// <summary>
	/// Contains outputs from the browsing.
	/// </summary>

	[Description("Contains outputs from the browsing.")]
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[NotNull]
	public OpcBrowseOutputs Outputs { get; private set; }

	/// <summary>
	/// Determines whether the underlying browseable data for this control will be simulated.
	/// </summary>

	[Category("Browsing")]
	[DefaultValue(false)]
	[Description("Determines whether the underlying browseable data for this control will be simulated.")]
	public bool Simulated
	{
		get
		{
			return _simulated;
		}
		// Only a real change calls OnSimulatedChange, so assigning the same value twice does not
		// cause a refresh.
		set
		{
			// Remember the old value
			bool oldValue = _simulated;

			// Assign the field before doing further actions.
			_simulated = value;

			// If changed, perform specific actions.
			if (_simulated != oldValue)
				OnSimulatedChange(oldValue);
		}
	}

	     #endregion

	     #region Protected Properties

	/// <summary>
	/// Does the node retrieval for this control; it is set only once Construct has succeeded, and
	/// the setter rejects null.
	/// </summary>
	[NotNull]
	protected OpcBrowseSupport BrowseSupport
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<OpcBrowseSupport>();

			return _browseSupport;
		}
		set
		{
			ContractUtils.RequiresNotNull(value, "value");

			_browseSupport = value;
		}
	}

	     #endregion

	     #region Protected Methods

	/// <summary>
	/// Retrieves the information about the current node, based on the specified path,
	/// and store it in the <see cref="OpcBrowseNodeDescriptor"/> and <see cref="OpcBrowseNodeElement"/>.
	/// </summary>

	protected override void RetrieveCurrentNode(
		System.Collections.Generic.IEnumerable<object> currentPath)
	{
		// The browse support fills both out values from the path; the descriptor is kept as
		// input/output state and the element as pure output.
		OpcBrowseNodeDescriptor currentNodeDescriptor;
		OpcBrowseNodeElement currentNodeElement;
		BrowseSupport.RetrieveNode(
			currentPath,
			out currentNodeDescriptor,
			out currentNodeElement);
		InputsOutputs.CurrentNodeDescriptor = currentNodeDescriptor;
		Outputs.CurrentNodeElement = currentNodeElement;
	}

	/// <summary>
	/// Retrieves the information about the selected nodes in the control, based on the specified
	/// paths, and store it in the corresponding <see cref="OpcBrowseNodeDescriptor"/> and
	/// the <see cref="OpcBrowseNodeElement"/> arrays.
	/// </summary>

	protected override void RetrieveSelection(
		System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<object>> selectedNodePaths)
	{
		// The existing selection collections are passed in to be filled by the browse support; no
		// new collections are assigned to InputsOutputs or Outputs here.
		BrowseSupport.RetrieveNodes(
			selectedNodePaths,
			InputsOutputs.SelectionDescriptors,
			Outputs.SelectionElements);
	}

	/// <summary>
	/// Together with ShouldSerializeMode, this follows the designer's Reset/ShouldSerialize naming
	/// pattern, so the designer can restore and detect the default mode.
	/// </summary>
	protected void ResetMode()
	{
		Mode = OpcBrowseMode.Default;
	}

	protected bool ShouldSerializeMode()
	{
		// The mode is written to designer code only when it differs from OpcBrowseMode.Default.
		return (Mode != OpcBrowseMode.Default);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
			components.Dispose();
		// The null-conditional call covers a control whose Construct threw before BrowseSupport
		// was assigned.
		if (disposing)
			_browseSupport?.Dispose();
		base.Dispose(disposing);
	}

	     #endregion

	     #region Private Properties

	private ServerFamilies ServerFamilies
	{
		// Combines Mode and Inputs through OpcBrowseSupport, so the result follows both objects
		// and is not stored.
		get { return OpcBrowseSupport.GetEffectiveServerFamilies(Mode, Inputs); }
	}

	     #endregion

	     #region Constructing and Destructing

	private void Construct()
	{
		InitializeComponent();

		// Mode and the arguments must be set before the browse support is created, because its
		// constructor receives Mode, Inputs and InputsOutputs.
		ResetMode();
		ResetArguments();

		// browse support
		OpcBrowseSupport browseSupport = null;
		try
		{
			browseSupport = new OpcBrowseSupport(Mode, Inputs, InputsOutputs);
			// At construction _simulated is still false, so the support starts simulated only in
			// design-time mode; later changes arrive through OnSimulatedChange.
			browseSupport.Simulated = LicenseManagerUtilities.IsDesigntimeMode() || Simulated;

			EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType<OpcBrowseControl>(), this,
				"BrowsingControls", "Browsing controls license (for OPC Classic) is not granted. Obtain and install proper license to resolve this error.");
		}
		catch (Exception)
		{
			// A failure in either the construction or the license check disposes the partly built
			// support, so it is never left undisposed, and the exception is rethrown unchanged.
			browseSupport?.Dispose();
			throw;
		}
		// Assigned only after the license check passes, so BrowseSupport is never set for an
		// unlicensed control.
		BrowseSupport = browseSupport;
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.SuspendLayout();
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Name = "OpcBrowseControl";
		this.Size = new System.Drawing.Size(450, 300);
		this.ResumeLayout(false);
	}

	     #endregion

	     #region Event Handlers

	private void InputsOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
	{
		ContractUtils.RequiresNotNull(sender, "sender");
		ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
	}

	private void InputsOutputsOnCurrentNodeDescriptorChanged([NotNull] object sender, [NotNull] System.EventArgs eventArgs)
	{
		ContractUtils.RequiresNotNull(sender, "sender");
		ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
	}

	private void InputsOutputsOnSelectionDescriptorsChanged([NotNull] object sender, [NotNull] System.EventArgs eventArgs)
	{
		ContractUtils.RequiresNotNull(sender, "sender");
		ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
	}

	private void ModeChanged()
	{
		// Changes made during initialization are not refreshed here, so building a control does
		// not cause repeated refreshes.
		if (! Initializing)
			RefreshAll();
	}

	private void ModeOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
	{
		ContractUtils.RequiresNotNull(sender, "sender");
		ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");

		ModeChanged();
	}

	[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
	private void OnModeChange([NotNull] OpcBrowseMode oldValue)
	{
		ContractUtils.RequiresNotNull(oldValue, "oldValue");

		if (! Initializing)
			ModeChanged();
	}

	[ContractInvariantMethod]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		Contract.Invariant(_inputs != null);
		Contract.Invariant(_inputsOutputs != null);
		Contract.Invariant(_mode != null);
		Contract.Invariant(Outputs != null);
	}

	[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
	private void OnSimulatedChange(bool oldValue)
	{
		// Saves the effective value before changing it, so the refresh below happens only when the
		// effective mode really changes.
		bool browseSupportSimulated = BrowseSupport.Simulated;

		// Consider the simulation mode by the license should be in respect
		bool browseSupportSimulatedNow = LicenseManagerUtilities.IsDesigntimeMode() || Simulated;

		// Set simulation mode in the browse support correspondingly
		BrowseSupport.Simulated = browseSupportSimulatedNow;

		// If changed, perform further actions so that the effect is immediately observable
		if (BrowseSupport.Simulated != browseSupportSimulated)
			RefreshBrowseable();
	}

	     #endregion

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private OpcBrowseInputs _inputs;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private OpcBrowseInputsOutputs _inputsOutputs;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private OpcBrowseMode _mode;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _simulated;

    /// <summary>
    /// Null until Construct finishes and set only through the BrowseSupport setter; Dispose
    /// disposes it when disposing is true.
    /// </summary>
    private OpcBrowseSupport _browseSupport;

    /// <summary>
    /// Created in InitializeComponent and disposed together with the control.
    /// </summary>
    [CanBeNull]
    private System.ComponentModel.IContainer components;
}

}
