/*
 * Declares two COM-visible dual interfaces through which automation clients drive the OPC Data
 * Access browsing dialogs: one for choosing items and one for choosing a property of a given node.
 * Both open with the same block of System.Object members, followed by display, tag, reset, show
 * and appearance members, and then add their own inputs and outputs. A client sets the server and
 * input descriptors, calls ShowDialog and reads the get-only element properties that describe the
 * choice. The fixed Guid and dual layout make the member order and identifiers part of the binary
 * contract with registered clients.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing.ComTypes
{

#region _DAItemDialog interface

/// <summary>
/// Interface of a dialog box from which the user can select an OPC item.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Displays a dialog box from which the user can select an OPC Data Access item.")]
[GeneratedTestCategory("OpcClassic")]
[GeneratedTestCategory("OpcDataAccess")]
[Guid("574447AC-4A29-45F6-9AD0-0093FB9170B4")]
[InterfaceKind(ComInterfaceKind.ClassInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_DADialog))]
public interface _DAItemDialog
{
    /// <summary>
    /// Object members are redeclared because COM and script clients see only the members an
    /// interface declares. Keep their order, since early-bound clients of a dual interface call by
    /// vtable slot.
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
    /// DispId(0) makes this the default member under IDispatch, so a late-bound client that uses
    /// the object as a value gets this string. The attribute names object.ToString as its source.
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

    bool RetainAppearance
    {
        [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")]
        get;
        set;
    }

    [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
    void RevertAppearance();

    /// <summary>
    /// SizeF is a struct flagged as not usable from VBScript. SizeFactorName gives a string form of
    /// it, empty when the factor matches none of the standard ones.
    /// </summary>
    [VBScriptCompatible(false)]
    SizeF SizeFactor
    {
        [Description("Determines the (initial) size of the dialog.")]
        get;
        set;
    }

    [CanBeNull]
    string SizeFactorName
    {
        [Description("The name of the size factor. Empty if none of the standard factors.")]
        get;
        set;
    }

    [Description("Sets an object associated with the dialog.")]
    void SetTag([CanBeNull] object tag);

    [NotNull]
    EasyDAClientSelector ClientSelector
    {
        [Description("The selector of the client object that is used for the dialog operations.")]
        get;
        set;
    }

    /// <summary>
    /// Besides MultiSelect, the interface has the singular members NodeDescriptor and NodeElement
    /// and the plural ones NodeDescriptors and NodeElements, with the plural ones described as
    /// covering several selected nodes.
    /// </summary>
    bool MultiSelect
    {
        [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
        get;
        set;
    }

    /// <summary>
    /// Null is declared invalid and paired with ArgumentNullException, matching NotNull. This names
    /// the server whose items are browsed.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    BriviNex.EasyOpc.ServerDescriptor ServerDescriptor
    {
        [Description("Gets or sets OPC server that is to be browsed for OPC items.")]
        get;
        set;
    }

    [CanBeNull]
    DANodeDescriptor NodeDescriptor
    {
        [Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
        get;
        set;
    }

    /// <summary>
    /// Typed object[] so automation clients get a SAFEARRAY of VARIANTs they can read. Its setter
    /// is flagged as not VB6-compatible, and SetNodeDescriptors accepts the typed
    /// DANodeDescriptor[] instead. Entries must not be null, and a null array is declared invalid.
    /// </summary>
    [ItemNotNull]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    object[] NodeDescriptors
    {
        [Description("Array of node descriptor objects.")]
        get;
        [VB6Compatible(false)]
        set;
    }

    [CanBeNull]
    DANodeElement NodeElement
    {
        [Description("Gets the information about the OPC item selected in the dialog box.")]
        get;
    }

    /// <summary>
    /// Read-only output, again typed object[] for automation. The annotations promise a non-null
    /// array with non-null entries, so an empty selection is an empty array rather than null.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    object[] NodeElements
    {
        [Description("Contains information gathered about OPC nodes selected by the user.")]
        get;
    }

    /// <summary>
    /// ref makes the array a by-reference parameter in the COM signature, the form in which
    /// VB6-style clients pass arrays. Entries may be null, but the array itself may not.
    /// </summary>
    [Description("Set the array of node descriptor objects.")]
    [VBScriptCompatible(false)]
    void SetNodeDescriptors([ItemCanBeNull] [NotNull] ref DANodeDescriptor[] nodeDescriptors);
}
#endregion

#region _DAPropertyDialog interface

/// <summary>
/// Interface of a dialog with properties available for a selected OPC item from which the user can select an OPC property.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Displays a dialog box from which the user can select an OPC Data Access property.")]
[GeneratedTestCategory("OpcClassic")]
[GeneratedTestCategory("OpcDataAccess")]
[Guid("9E32D282-E50A-4392-A25C-4A0ECC3B8C5B")]
[InterfaceKind(ComInterfaceKind.ClassInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_DADialog))]
public interface _DAPropertyDialog
{
    /// <summary>
    /// Same Object-member block as the item dialog, repeated because each COM interface exposes
    /// only the members it declares itself.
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

    bool RetainAppearance
    {
        [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")]
        get;
        set;
    }

    [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
    void RevertAppearance();

    [VBScriptCompatible(false)]
    SizeF SizeFactor
    {
        [Description("Determines the (initial) size of the dialog.")]
        get;
        set;
    }

    [CanBeNull]
    string SizeFactorName
    {
        [Description("The name of the size factor. Empty if none of the standard factors.")]
        get;
        set;
    }

    [Description("Sets an object associated with the dialog.")]
    void SetTag([CanBeNull] object tag);

    [NotNull]
    EasyDAClientSelector ClientSelector
    {
        [Description("The selector of the client object that is used for the dialog operations.")]
        get;
        set;
    }

    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    BriviNex.EasyOpc.ServerDescriptor ServerDescriptor
    {
        [Description("Gets or sets OPC server where the OPC item is located.")]
        get;
        set;
    }

    /// <summary>
    /// Unlike the item dialog's nullable NodeDescriptor, this one is non-null, because it is the
    /// input node whose properties the dialog lists.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    DANodeDescriptor NodeDescriptor
    {
        [Description("Gets or sets the OPC node (usually given by its Item ID) that is to be browsed for OPC properties.")]
        get;
        set;
    }

    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    DAPropertyDescriptor PropertyDescriptor
    {
        [Description("The identification assigned by the OPC server to the property.")]
        get;
        set;
    }

    /// <summary>
    /// Read-only, nullable output describing the chosen property. PropertyDescriptor above is its
    /// settable, non-null input counterpart.
    /// </summary>
    [CanBeNull]
    DAPropertyElement PropertyElement
    {
        [Description("Gets the information about the OPC property selected in the dialog box.")]
        get;
    }
}
#endregion

}
