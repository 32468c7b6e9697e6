using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Drawing;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.EasyOpc.UA.OperationModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
/// <summary>
/// Displays a dialog
/// with various UA nodes (elements) from which the user can select.
/// </summary>
/// <seealso cref="UABrowseOutputs.SelectionElements">UABrowseOutputs.SelectionElements Property</seealso>
/// <seealso cref="UABrowseInputsOutputs.SelectionDescriptors">UABrowseInputsOutputs.SelectionDescriptors Property</seealso>
/// <completionlist cref="BriviNex.EasyOpc.UA.Forms.Browsing.UABrowseDialog"/>
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UABrowseDialog))]
[CLSCompliant(true)]
[ToolboxBitmap(typeof(UABrowseDialog))]
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible", Justification = "The base's base is marked as COM Visible.")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "The base exposes only one public constructor.")]
[System.ComponentModel.ToolboxItem("BriviNex.EasyOpc.UA.Toolbox.FormsToolboxItem, BriviNex.AlleRoToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Guid("D5E91058-41DF-40D9-8DCC-795F166D0311")]
[Description("Displays a dialog with various OPC-UA nodes (elements) from which the user can select.")]
[Designable]
[System.Serializable]
public partial class UABrowseDialog : BrowseDialog, _UABrowseDialog, ISupportInitialize
{
[NotNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)] private UABrowseInputs _inputs;
[NotNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)] private UABrowseInputsOutputs _inputsOutputs;
[NotNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)] private UABrowseMode _mode;
[NonSerialized, NotNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)] private UABrowseOutputs _outputs;
/// <summary>
/// Constructor.
/// </summary>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public UABrowseDialog()
{
Construct();
}
/// <summary>
/// Constructor
/// that supports the
/// <see href="https://msdn.microsoft.com/en-us/library/3evk1e17.aspx">Component Designer</see>
/// in Visual Studio.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Validated, but compiler doesn't recognize.")]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public UABrowseDialog([NotNull] IContainer container)
{
ContractUtils.RequiresNotNull(container, "container");
Construct();
container.Add(this);
}
/// <summary>
/// Determines the browsing mode.
/// </summary>
[Category("Browsing"), Description("Determines the browsing mode.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
[SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter", Justification = "Reset must be able to set it.")]
public UABrowseMode Mode
{
get { return _mode; }
private set
{
ContractUtils.RequiresNotNull(value, "value");
}
}
/// <summary>
/// Contains inputs to the browsing.
/// </summary>
[Category("Browsing"), Description("Contains inputs to the browsing.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
[SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter", Justification = "Reset must be able to set it.")]
public UABrowseInputs Inputs
{
get { return _inputs; }
private set
{
ContractUtils.RequiresNotNull(value, "value");
}
}
/// <summary>
/// Contains inputs/outputs to/from the browsing.
/// </summary>
[Category("Browsing"), Description("Contains inputs/outputs to/from the browsing.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
[SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter", Justification = "Reset must be able to set it.")]
public UABrowseInputsOutputs InputsOutputs
{
get { return _inputsOutputs; }
private set
{
ContractUtils.RequiresNotNull(value, "value");
}
}
/// <summary>
/// Contains outputs from the browsing.
/// </summary>
[Category("Browsing"), Description("Contains outputs from the browsing.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter", Justification = "Reset must be able to set it.")]
public UABrowseOutputs Outputs
{
get { return _outputs; }
private set
{
ContractUtils.RequiresNotNull(value, "value");
}
}
/// <summary>
/// Determines whether the underlying browseable data for this dialog will be simulated.
/// </summary>
[Category("Browsing"), DefaultValue(false), Description("Determines whether the underlying browseable data for this dialog will be simulated.")]
public bool Simulated
{
// The dialog keeps no value of its own here. The setting lives in BrowseSupport, and
// DefaultValue(false) tells the designer to omit it from generated code when it is false.
get { return BrowseSupport.Simulated; }
set { BrowseSupport.Simulated = value; }
}
/// <summary>
/// Resets custom arguments that can be set in the property grid.
/// </summary>
public override void Reset()
{
// Only the arguments the property grid can set are restored here.
ResetArguments();
}
#region Implementation of ISupportInitialize
/// <summary>
/// Signals the object that initialization is starting.
/// </summary>
public void BeginInit()
{
// Reset runs at the start of designer initialization so the designer-generated property
// assignments that follow are applied on top of defaults, not on top of earlier values.
Reset();
}
/// <summary>
/// Signals the object that initialization is complete.
/// </summary>
public void EndInit()
{
}
#endregion
/// <summary>
/// Gets a string that represents the dialog.
/// </summary>
string _UABrowseDialog.DisplayString
{
// COM clients get a text form of the dialog through this property, since the interface does not
// expose Object.ToString.
get { return ToString(); }
}
/// <summary>
/// Link to the <see cref="UABrowseSupport"/> object that represents the settings and operations.
/// </summary>
[NotNull]
protected UABrowseSupport BrowseSupport
{
get
{
ContractUtils.EnsuresNotNullResult<UABrowseSupport>();
return default(UABrowseSupport);
}
set { ContractUtils.RequiresNotNull(value, "value"); }
}
/// <summary>
/// Stores the form values to the dialog.
/// </summary>
/// <param name="browseNodesForm"></param>
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
protected override void RetrieveResults(BrowseNodesForm browseNodesForm)
{
// The base stores its own results before the UA-specific node data is looked up from the same
// form.
base.RetrieveResults(browseNodesForm);
UABrowseNodeDescriptor currentNodeDescriptor;
UABrowseNodeElement currentNodeElement;
// The focused path is resolved into both a descriptor and an element. The descriptor goes into
// InputsOutputs, so it can be supplied again as an input next time. The element goes only to
// Outputs.
BrowseSupport.RetrieveNode(browseNodesForm.CurrentPath, out currentNodeDescriptor, out currentNodeElement);
InputsOutputs.CurrentNodeDescriptor = currentNodeDescriptor;
Outputs.CurrentNodeElement = currentNodeElement;
// Retrieve the selection
BrowseSupport.RetrieveNodes(browseNodesForm.SelectedNodePaths, InputsOutputs.SelectionDescriptors, Outputs.SelectionElements);
}
/// <summary>
/// Sets up the browse form.
/// </summary>
/// <param name="browseNodesForm"></param>
/// <param name="refreshAppearance"></param>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "Parameter is validated in the base.")]
protected override void SetupForm(BrowseNodesForm browseNodesForm, bool refreshAppearance)
{
// The base sets up the form first, and the sizing below then overrides whatever size it chose.
base.SetupForm(browseNodesForm, refreshAppearance);
// The size is set only on an appearance refresh, so a size the user has already chosen is
// otherwise kept.
if (refreshAppearance)
{
// The 800×600 base size is scaled by SizeFactor; with a factor of 1.25 the form opens at 1000×750.
browseNodesForm.Size = new Size(800, 600).Multiply(SizeFactor);
}
// The minimum size is applied on every setup and is not scaled by SizeFactor.
browseNodesForm.MinimumSize = new Size(480, 320);
}
/// <summary>
/// Resets the <see cref="Inputs"/> member to its default value.
/// </summary>
protected void ResetInputs()
{
Inputs = UABrowseInputs.Default;
}
/// <summary>
/// Signals the form designer that the <see cref="Inputs"/> member should be serialized.
/// </summary>
protected bool ShouldSerializeInputs()
{
// The designer writes Inputs to generated code only when it differs from UABrowseInputs.Default,
// so untouched dialogs produce no extra code.
return Inputs != UABrowseInputs.Default;
}
/// <summary>
/// Resets the <see cref="InputsOutputs"/> member to its default value.
/// </summary>
protected void ResetInputsOutputs()
{
InputsOutputs = UABrowseInputsOutputs.Default;
}
/// <summary>
/// Signals the form designer that the <see cref="InputsOutputs"/> member should be serialized.
/// </summary>
protected bool ShouldSerializeInputsOutputs()
{
// Same rule as Inputs: InputsOutputs is written only when it differs from its default.
return InputsOutputs != UABrowseInputsOutputs.Default;
}
/// <summary>
/// Resets the <see cref="Mode"/> member to its default value.
/// </summary>
protected void ResetMode()
{
Mode = UABrowseMode.Default;
}
/// <summary>
/// Signals the form designer that the <see cref="Mode"/> member should be serialized.
/// </summary>
protected bool ShouldSerializeMode()
{
// Mode is written only when it differs from UABrowseMode.Default.
return Mode != UABrowseMode.Default;
}
/// <summary>
/// Resets the <see cref="Outputs"/> member to its default value.
/// </summary>
protected void ResetOutputs()
{
Outputs = UABrowseOutputs.Default;
}
/// <summary>
/// Signals the form designer that the <see cref="Outputs"/> member should be serialized.
/// </summary>
protected bool ShouldSerializeOutputs()
{
// Outputs is also marked Hidden for designer serialization and NonSerialized for runtime
// serialization, because it holds results that exist only at run time.
return Outputs != UABrowseOutputs.Default;
}
/// <summary>
/// Code Contracts checks these four fields for null after each public member runs. Every path that
/// sets them must therefore assign a non-null value.
/// </summary>
[ContractInvariantMethod]
[UsedImplicitly]
private void ObjectInvariant()
{
Contract.Invariant(_inputs != null);
Contract.Invariant(_inputsOutputs != null);
Contract.Invariant(_mode != null);
Contract.Invariant(_outputs != null);
}
#region Component Designer generated code
[CanBeNull] private IContainer components = null;
protected override void Dispose(Boolean disposing)
{
// When disposing is false the call comes from the finalizer, and managed members such as
// components must not be touched.
if (disposing)
{
// components is null unless InitializeComponent has run.
if (components != null)
{
components.Dispose();
}
}
base.Dispose(disposing);
}
private void InitializeComponent()
{
this.components = new System.ComponentModel.Container();
}
#endregion
#region Explicit Interface Implementations
/// <summary>
/// With ClassInterfaceType.None, COM clients see only _UABrowseDialog. These explicit members
/// forward to inherited members so that interface can reach them.
/// </summary>
System.Type _UABrowseDialog.GetType()
{
return base.GetType();
}
object _UABrowseDialog.Tag
{
get { return base.Tag; }
set { base.Tag = value; }
}
/// <summary>
/// The owner is passed to the base so the dialog is modal to that window.
/// </summary>
DialogResult _UABrowseDialog.ShowDialog(IWin32Window owner)
{
return base.ShowDialog(owner);
}
#endregion
}
}
