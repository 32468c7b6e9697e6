/*
 * Declares the COM-visible dual interfaces of the general OPC Classic browse dialog and of the
 * objects it exposes. The dialog holds separate client selectors for Alarms and Events and for
 * Data Access, plus four get-only parts: mode, inputs, inputs-outputs and outputs. Because the
 * dialog has no setters for those parts, a client configures a browse by setting members on the
 * returned mode and inputs objects, calls ShowDialog, and then reads the selection back from the
 * inputs-outputs and outputs objects. The node descriptor interface bundles DA, property,
 * access-path, AE and server fields in one object, so a single type can describe any node the
 * dialog shows.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.Forms.Browsing;

namespace BriviNex.EasyOpc.Forms.Browsing.ComTypes
{

#region _OpcBrowseDialog interface

/// <summary>
/// Dialog box from which the user can select various OPC nodes.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Displays a dialog with various OPC nodes from which the user can select.")]
[GeneratedTestCategory("OpcClassic")]
[Guid("0AA07238-D0EB-44A6-B1A4-C18F6BF4DE44")]
[InterfaceKind(ComInterfaceKind.ClassInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface _OpcBrowseDialog
{
    /// <summary>
    /// Object members are redeclared so COM clients can reach them. Their position fixes the vtable
    /// slots that early-bound clients of this dual interface rely on.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// DispId(0) makes DisplayString the default member under IDispatch. The attribute ties it to
    /// object.ToString.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    [CanBeNull]
    object Tag
    {
        [Description("Gets or sets an object that contains data about the control.")]
        get;
        set;
    }

    [Description("Resets the properties of a common dialog to their default values.")]
    void Reset();

    [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
    [VBScriptCompatible(false)]
    DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

    /// <summary>
    /// Two selectors are kept because the dialog covers both Alarms and Events and Data Access.
    /// Each is non-null and picks the client object used for its own specification's operations.
    /// </summary>
    [NotNull]
    EasyAEClientSelector AEClientSelector
    {
        [Description("The selector of the OPC-A&E client object that is used for the dialog operations.")]
        get;
        set;
    }

    [NotNull]
    EasyDAClientSelector DAClientSelector
    {
        [Description("The selector of the OPC-DA client object that is used for the dialog operations.")]
        get;
        set;
    }

    /// <summary>
    /// Mode has no setter, so options such as MultiSelect or the element types are changed by
    /// setting members on the returned object.
    /// </summary>
    [NotNull]
    OpcBrowseMode Mode
    {
        [Description("Determines the browsing mode.")]
        get;
    }

    /// <summary>
    /// Inputs, InputsOutputs and Outputs are likewise get-only and non-null. InputsOutputs exists
    /// apart from the other two because its members carry a node into the browse and selections
    /// back out.
    /// </summary>
    [NotNull]
    OpcBrowseInputs Inputs
    {
        [Description("Contains inputs to the browsing.")]
        get;
    }

    [NotNull]
    OpcBrowseInputsOutputs InputsOutputs
    {
        [Description("Contains inputs/outputs to/from the browsing.")]
        get;
    }

    [NotNull]
    OpcBrowseOutputs Outputs
    {
        [Description("Contains outputs from the browsing.")]
        get;
    }

    bool Simulated
    {
        [Description("Determines whether the underlying browseable data for this dialog will be simulated.")]
        get;
        set;
    }

    [Description("Sets an object associated with the dialog.")]
    void SetTag([CanBeNull] object tag);
}
#endregion

#region _OpcBrowseInputs interface

/// <summary>
/// Inputs to the user interaction with OPC browsing dialog.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains inputs to OPC \"Classic\" user browsing.")]
[GeneratedTestCategory("OpcClassic")]
[Guid("F3B1F692-DFCD-4C63-8C93-930E5D220789")]
[InterfaceKind(ComInterfaceKind.ClassInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_Info))]
public interface _OpcBrowseInputs
{
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// The annotation promises a non-null copy. Because the copy is returned as object, callers
    /// reach its members through late binding or a cast.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// Restricts which server families the dialog may list. Its description allows one family or
    /// several.
    /// </summary>
    ServerFamilies EnabledServerFamilies
    {
        [Description("The server family or families that can appear in the dialog.")]
        get;
        set;
    }
}
#endregion

#region _OpcBrowseInputsOutputs interface

/// <summary>
/// Inputs and outputs to/from the user interaction with OPC browsing dialog.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains inputs/outputs to/from OPC \"Classic\" user browsing.")]
[GeneratedTestCategory("OpcClassic")]
[Guid("2A9A8B80-F43F-4236-B090-0D336DD2A971")]
[InterfaceKind(ComInterfaceKind.ClassInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_Info))]
public interface _OpcBrowseInputsOutputs
{
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// Settable and non-null; null is declared invalid with ArgumentNullException. As part of the
    /// inputs-outputs object it both supplies the current node to the browse and reports it back.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    OpcBrowseNodeDescriptor CurrentNodeDescriptor
    {
        [Description("Contain information necessary to identify the current node.")]
        get;
        set;
    }

    /// <summary>
    /// Get-only, so callers work on the returned collection instead of replacing it. Its entries
    /// are annotated non-null and identify the selected nodes in multi-select mode.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    OpcBrowseNodeDescriptorCollection SelectionDescriptors
    {
        [Description("Contain information that identifies the selected nodes (for multi-select mode).")]
        get;
    }
}
#endregion

#region _OpcBrowseMode interface

/// <summary>
/// Defines the OPC browse mode.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Determines the OPC \"Classic\" user browsing mode.")]
[GeneratedTestCategory("OpcClassic")]
[Guid("F6F1B857-7596-41EA-8260-7F522B314940")]
[InterfaceKind(ComInterfaceKind.ClassInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_Info))]
public interface _OpcBrowseMode
{
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    bool ManualNodes
    {
        [Description("Determines whether the user will be allowed to add nodes (such as computers and OPC servers) manually.")]
        get;
        set;
    }

    bool MultiSelect
    {
        [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
        get;
        set;
    }

    bool ShowListBranches
    {
        [Description("Determines whether the list view will also show the browseable tree branches.")]
        get;
        set;
    }

    /// <summary>
    /// Pairs with SelectElementType: the anchor marks the part of the selection fixed on input, and
    /// the select type marks what the user must reach to finish.
    /// </summary>
    OpcElementType AnchorElementType
    {
        [Description("Type of the anchor element. Determines the part of the selection that is given on input and cannot be changed by the user.")]
        get;
        set;
    }

    OpcElementType SelectElementType
    {
        [Description("The type of the element that the user needs to select in order to finalize the dialog.")]
        get;
        set;
    }

    /// <summary>
    /// Takes any OpcElementType and answers for this mode object, so callers can test a type
    /// against the current settings without showing the dialog.
    /// </summary>
    [Description("Determines whether the given OPC element type is selectable in this browse mode.")]
    bool IsSelectable(OpcElementType elementType);
}
#endregion

#region _OpcBrowseNodeDescriptor interface

/// <summary>
/// Specifies one of the OPC node types that the OPC browse dialog can display.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains descriptor (an object specifying a node) for OPC \"Classic\" user browsing.")]
[GeneratedTestCategory("OpcClassic")]
[Guid("019441F9-BB58-4BD3-B2B9-2E57D4F7A43B")]
[InterfaceKind(ComInterfaceKind.ClassInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_Info))]
public interface _OpcBrowseNodeDescriptor
{
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// Like AENodeDescriptor and ServerDescriptor, these reject null by contract, so a part a given
    /// node does not use is still an object rather than null.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    DANodeDescriptor DANodeDescriptor
    {
        [Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
        get;
        set;
    }

    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    DAPropertyDescriptor DAPropertyDescriptor
    {
        [Description("Contains information necessary to identify an OPC property.")]
        get;
        set;
    }

    /// <summary>
    /// The getter is annotated non-null while the setter accepts null, so callers may assign null
    /// but should not expect to read null back.
    /// </summary>
    [NotNull]
    string DAAccessPath
    {
        [Description("Specifies the access path for the OPC item.")]
        get;
        [CanBeNull]
        set;
    }

    /// <summary>
    /// The AE category and attribute IDs are plain ints with no null state, and nothing here marks
    /// an unset value.
    /// </summary>
    int AECategoryId
    {
        [Description("Event category ID.")]
        get;
        set;
    }

    int AEAttributeId
    {
        [Description("Event attribute ID.")]
        get;
        set;
    }

    /// <summary>
    /// Same contract as DAAccessPath: null may be assigned, but the getter is annotated never to
    /// return null.
    /// </summary>
    [NotNull]
    string AEConditionName
    {
        [Description("Event condition name.")]
        get;
        [CanBeNull]
        set;
    }

    [NotNull]
    string AESubconditionName
    {
        [Description("The name assigned to the event sub-condition.")]
        get;
        [CanBeNull]
        set;
    }

    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    AENodeDescriptor AENodeDescriptor
    {
        [Description("Contains information necessary to identify an OPC Alarms&Events node (area or source).")]
        get;
        set;
    }

    /// <summary>
    /// Non-null by contract, so every node descriptor names a server, whether it describes a DA
    /// item, a property or an AE area or source.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    ServerDescriptor ServerDescriptor
    {
        [Description("Contains information necessary to identify the OPC server.")]
        get;
        set;
    }
}
#endregion

}
