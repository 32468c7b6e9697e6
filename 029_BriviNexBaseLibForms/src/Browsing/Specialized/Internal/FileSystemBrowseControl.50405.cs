namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Testing;

#endregion


/// <summary>
/// Represents a file system browse control.
/// </summary>

[ComVisible(false)]
[ToolboxItem(false)]
[ToolboxBitmap(typeof(FileSystemBrowseControl))]

[Designable(false)]

[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public sealed class FileSystemBrowseControl : BrowseControl
{

#region CTORs and DTOR

/// <summary>
/// Initializes a new instance of the <see cref="FileSystemBrowseControl" /> class.
/// </summary>
public FileSystemBrowseControl()
{
	// Construct this object
	this.Construct();
}

#endregion


#region Private fields

// Initial values
private Size _initialSize;

// "Armed" properties
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull] private FileSystemBrowseInputs _inputs;
/// <summary>
/// The invariant requires this field to be non-null once construction has finished.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull] private FileSystemBrowseInputsOutputs _inputsOutputs;
/// <summary>
/// The invariant requires this field to be non-null as well. ResetMode sets it during Construct.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull] private FileSystemBrowseMode _mode;

/// <summary>
/// Created in InitializeComponent and disposed in Dispose(bool).
/// </summary>
[CanBeNull] private System.ComponentModel.IContainer components;

// Outputs
private FileSystemBrowseOutputs _outputs;

#endregion


#region Public properties

/// <summary>
/// Contains inputs to the user browsing.
/// </summary>
/// <value>
/// A <see cref="FileSystemBrowseInputs"/>
/// object containing inputs to the user browsing.
/// </value>
[Description("Contains inputs to the browsing.")]
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public FileSystemBrowseInputs Inputs
{
	// Contract: callers always get a non-null inputs object.
	get
	{
		ContractUtils.EnsuresNotNullResult<FileSystemBrowseInputs>();
		return null;
	}

	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	set
	{
		// Null is rejected, because the invariant requires _inputs to be non-null.
		ContractUtils.RequiresNotNull(value, "value");
	}
}

/// <summary>
/// Contains inputs/outputs to the user browsing.
/// </summary>
/// <value>
/// A <see cref="FileSystemBrowseInputsOutputs"/>
/// object containing inputs/outputs to/from the user browsing.
/// </value>
[Description("Contains inputs/outputs to/from the browsing.")]
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public FileSystemBrowseInputsOutputs InputsOutputs
{
	// Contract: the result is never null. RetrieveCurrentNode writes CurrentInfo through this
	// property.
	get
	{
		ContractUtils.EnsuresNotNullResult<FileSystemBrowseInputsOutputs>();
		return null;
	}

	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	set
	{
		// Null is rejected so the invariant on _inputsOutputs holds.
		ContractUtils.RequiresNotNull(value, "value");
	}
}

/// <summary>
/// Gets or sets the <see cref="FileSystemBrowseMode"/> object that
/// determines the browsing mode.
/// </summary>
/// <value>
/// The <see cref="FileSystemBrowseMode"/> object
/// that determines the browsing mode.
/// </value>
[Description("Determines the browsing mode.")]
[Category("Browsing")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
[SuppressMessage("SolroTo.VSI", "CX5205:ResetRequiresPublicSetter")]
public FileSystemBrowseMode Mode
{
	// Contract: the result is never null. ShouldSerializeMode compares this value against the
	// default.
	get
	{
		ContractUtils.EnsuresNotNullResult<FileSystemBrowseMode>();
		return null;
	}

	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	set
	{
		// Null is rejected. ResetMode assigns the default value through this setter.
		ContractUtils.RequiresNotNull(value, "value");
	}
}

/// <summary>
/// Contains outputs from the file system user browsing.
/// </summary>
/// <value>
/// A <see cref="FileSystemBrowseOutputs"/>
/// object containing outputs from the user browsing.
/// </value>
[Description("Contains outputs from the browsing.")]
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[NotNull]
public FileSystemBrowseOutputs Outputs
{
	// A pure getter with no side effects, so contract checks and analyzers can call it freely.
	[System.Diagnostics.Contracts.Pure]
	[JetBrains.Annotations.Pure]
	get { return this._outputs; }

	// The only write path for outputs. The invariant requires Outputs to be non-null, so callers
	// must never assign null here.
	private set
	{
		this._outputs = value;
	}
}

#endregion


#region Protected overridden methods

/// <summary>
/// Retrieves the current node of the tree view control.
/// </summary>
/// <param name="currentPath">
/// A sequence representing the path to a node in the tree view control.
/// </param>
/// <remarks>
/// <para>
/// This implementation reflects the current node into
/// the <see cref="InputsOutputs" /> property.
/// </para>
/// </remarks>
protected override void RetrieveCurrentNode(IEnumerable<object> currentPath)
{
	// Filled in by RetrieveNode from the path of the tree node, then published through
	// InputsOutputs so listeners see the current item.
	FileSystemInfo info;
	this.BrowseSupport.RetrieveNode(currentPath, out info);
	this.InputsOutputs.CurrentInfo = info;
}

/// <summary>
/// Retrieves the selected nodes.
/// </summary>
/// <param name="selectedNodePaths">
/// A sequence of sequences of objects representing path to the selected nodes in the tree view control.
/// </param>
/// <remarks>
/// <para>
/// This implementation does nothing.
/// </para>
/// </remarks>
protected override void RetrieveSelection(IEnumerable<IEnumerable<object>> selectedNodePaths)
{
}

#endregion


#region Private properties

/// <summary>
/// The helper is built in Construct from Mode, Inputs and InputsOutputs, so those three must be set
/// before it is created.
/// </summary>
[NotNull]
private FileSystemBrowseSupport BrowseSupport
{
	get
	{
		ContractUtils.EnsuresNotNullResult<FileSystemBrowseSupport>();
		return null;
	}

	set
	{
		ContractUtils.RequiresNotNull(value, "value");
	}
}

#endregion


#region Private methods

/// <summary>
/// Constructs this object, performing the action that a CTOR needs to do, no matter in which
/// circumstances (at run time, at design time, cloning, object graph) it is called.
/// </summary>
private void Construct()
{
	// InitializeComponent must be called first
	this.InitializeComponent();

	// Set basic initial values
	this._initialSize = this.Size;

	// Sets value to default
	this.ResetMode();

	// Construct our object subparts
	this.ResetArguments();

	// Starts as null so the catch block can tell whether construction got far enough to leave a
	// helper that needs disposing.
	FileSystemBrowseSupport browseSupport = null;
	try
	{
		// Order matters here. Mode and the argument objects are reset above, before this
		// constructor receives them.
		browseSupport = new FileSystemBrowseSupport(this.Mode, this.Inputs, this.InputsOutputs);
	}
	catch (Exception)
	{
		// If the constructor threw, browseSupport is still null, so the null-conditional call is
		// needed. The exception is then rethrown unchanged.
		browseSupport?.Dispose();
		throw;
	}

	// Assigned only after successful construction, so BrowseSupport is never left holding a partly
	// built helper.
	this.BrowseSupport = browseSupport;
}

private void InputsOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
{
	ContractUtils.RequiresNotNull(sender, "sender");
	ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
}

/// <summary>
/// Handles the <see cref="FileSystemBrowseInputsOutputs.CurrentInfoChanged" /> event.
/// </summary>
/// <param name="sender">The source of the event.</param>
/// <param name="eventArgs">A <see cref="EventArgs"/>
/// that contains the event data.</param>
private void InputsOutputsOnCurrentInfoChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
{
	ContractUtils.RequiresNotNull(sender, "sender");
	ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
}

/// <summary>
/// Suitable for executing actions when browse mode property has been changed.
/// </summary>
private void ModeChanged()
{
	// Refreshing is skipped while the control is initializing, which avoids refreshing against
	// settings that are only partly applied.
	if (!this.Initializing)
		this.RefreshAll();
}

private void ModeOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
{
	ContractUtils.RequiresNotNull(sender, "sender");
	ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
}

/// <summary>
/// Executes actions when the FileSystemBrowseMode property is changed.
/// </summary>
/// <param name="oldValue">
/// The old value of the property.
/// </param>
[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue", Justification = "Conscious exception to 'A changedValueEvent shall only have a value-changed event argument parameter.' rule.")]
private void OnModeChange([NotNull] FileSystemBrowseMode oldValue)
{
	ContractUtils.RequiresNotNull(oldValue, "oldValue");
}

/// <exclude/>
[ContractInvariantMethod]
#pragma warning disable CC1036 // A contract method shall have at least one contract item.
[UsedImplicitly]
private void ObjectInvariant()
#pragma warning restore CC1036 // A contract method shall have at least one contract item.
{
	// Checked by Code Contracts after public members. It holds only once Construct has reset the
	// mode and the arguments.
	Contract.Invariant(this._inputs != null);
	Contract.Invariant(this._inputsOutputs != null);
	Contract.Invariant(this._mode != null);
	Contract.Invariant(this.Outputs != null);
}

/// <summary>
/// Resets the <see cref="Mode"/> property.
/// </summary>
private void ResetMode()
{
	this.Mode = FileSystemBrowseMode.Default;
}

/// <summary>
/// Determines whether the value of the <see cref="Mode"/> property needs to be persisted.
/// </summary>
/// <returns><b>true</b> if the value needs to be persisted; otherwise, <b>false</b>.</returns>
private bool ShouldSerializeMode()
{
	// Mode is persisted only when it differs from FileSystemBrowseMode.Default, which ResetMode
	// also uses.
	return (this.Mode != FileSystemBrowseMode.Default);
}

/// <summary>
/// Resets the <see cref="P:System.Windows.Forms.Control.Size" /> of this control to default value.
/// </summary>
[UsedImplicitly]
private void ResetSize()
{
	// Restores the size captured in Construct, which is the 450x300 set by InitializeComponent.
	this.Size = this._initialSize;
}

/// <summary>
/// Determines whether the value of the <see cref="P:System.Windows.Forms.Control.Size" /> of this control needs to be persisted.
/// </summary>
/// <returns><b>true</b> if the value needs to be persisted; otherwise, <b>false</b>.</returns>
[UsedImplicitly]
private bool ShouldSerializeSize()
{
	// The designer persists Size only when it differs from the size captured right after
	// InitializeComponent.
	return this.Size != this._initialSize;
}

protected override void Dispose(bool disposing)
{
	if (disposing && (this.components != null))
	{
		this.components.Dispose();
	}
	base.Dispose(disposing);
}

/// <summary>
/// Must run before _initialSize is captured in Construct, because it sets the baseline size of
/// 450x300 at the 6x13 font scaling.
/// </summary>
private void InitializeComponent()
{
	this.components = new System.ComponentModel.Container();
	this.SuspendLayout();
	// "OpcBrowseControl"
	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	this.Name = "OpcBrowseControl";
	this.Size = new System.Drawing.Size(450, 300);
	this.ResumeLayout(false);
}

#endregion


}

}
