using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.Forms.Browsing.ComTypes
{
/// <summary>
/// Displays a dialog box from which the user can select a computer and an OPC server residing on it.
/// </summary>
[CLSCompliant(false)]
[Description("Displays a dialog box from which the user can select a computer and an OPC server residing on it.")]
[Guid("B27210A2-2E46-4417-B549-714B50BC7C86")]
[ComVisible(true)]
[GeneratedTestCategory("OpcClassic")]
[InterfaceKind(ComInterfaceKind.ValueObject)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_OpcDialog))]
public interface _OpcComputerAndServerDialog
{
    #region Interface _Object

    // -- Methods --

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the <see cref="Type"/> of the current instance.
    /// </summary>
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    Type GetType();

    #endregion

    #region Interface _Info

    /// <summary>
    /// Gets the display string for the current object.
    /// </summary>
    [ImplementedThrough(typeof(System.Object), "ToString")] // Needed for setting DispId=0
    [DispId(0)]
    [CanBeNull]
    string DisplayString
    {
        // DispId 0 makes this the default member for COM callers, and it is routed to ToString.
        [Description("The display string for the current object.")]
        get;
    }

    #endregion

    #region Interface _OpcDialog

    /// <summary>
    /// Gets or sets an object that contains data about the control.
    /// </summary>
    [CanBeNull]
    Object Tag
    {
        // Tag holds caller data only; the dialog keeps it and hands it back, and SetTag sets the
        // same value.
        [Description("Gets or sets an object that contains data about the control.")]
        get;
        set;
    }

    /// <summary>
    /// Resets the properties of a common dialog to their default values.
    /// </summary>
    [Description("Resets the properties of a common dialog to their default values.")]
    void Reset();

    /// <summary>
    /// Runs a common dialog box, optionally parented to the given IWin32Window.
    /// </summary>
    [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
    [VBScriptCompatible(false)]
    DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

    #endregion

    #region Interface _SizableCommonDialog

    /// <summary>
    /// Determines whether the dialog should retain its appearance (such as location and size) between invocations.
    /// </summary>
    bool RetainAppearance
    {
        // When this is true, location and size carry over between ShowDialog calls;
        // RevertAppearance restores the configured settings.
        [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")]
        get;
        set;
    }

    /// <summary>
    /// Reverts the dialog's appearance (such as its location and size) to the configured settings.
    /// </summary>
    [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
    void RevertAppearance();

    /// <summary>
    /// Determines the (initial) size of the dialog.
    /// </summary>
    [VBScriptCompatible(false)]
    SizeF SizeFactor
    {
        // This is marked not compatible with VBScript because a SizeF struct cannot be passed
        // there; SizeFactorName is the way to set the size from script.
        [Description("Determines the (initial) size of the dialog.")]
        get;
        set;
    }

    /// <summary>
    /// The name of the size factor. Empty if none of the standard factors.
    /// </summary>
    [CanBeNull]
    string SizeFactorName
    {
        // This is empty when SizeFactor matches none of the standard factors, so a name read back
        // may not round-trip a custom size.
        [Description("The name of the size factor. Empty if none of the standard factors.")]
        get;
        set;
    }

    /// <summary>
    /// Sets an object associated with the dialog.
    /// </summary>
    [Description("Sets an object associated with the dialog.")]
    void SetTag([CanBeNull] Object tag);

    #endregion

    /// <summary>
    /// Gets or sets the selector of the OPC-A&amp;E client object that is used for the dialog operations.
    /// </summary>
    [NotNull]
    EasyAEClientSelector AEClientSelector
    {
        // Both client selectors are declared not null; they pick which client object carries out
        // the browsing behind the dialog.
        [Description("The selector of the OPC-A&E client object that is used for the dialog operations.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the selector of the OPC-DA client object that is used for the dialog operations.
    /// </summary>
    [NotNull]
    EasyDAClientSelector DAClientSelector
    {
        [Description("The selector of the OPC-DA client object that is used for the dialog operations.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets whether the user will be allowed to add computers and OPC servers manually.
    /// </summary>
    bool ManualNodes
    {
        [Description("Determines whether the user will be allowed to add computers and OPC servers manually.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the server family or families.
    /// </summary>
    ServerFamilies ServerFamilies
    {
        // ServerFamilies restricts which kinds of server are listed; a combination lists more than
        // one family.
        [Description("The server family or families.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the ServerDescriptor (i.e. an object that contains a computer name and ProgID or CLSID).
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    ServerDescriptor ServerDescriptor
    {
        // Null is rejected with ArgumentNullException. This value identifies the computer and the
        // server together, so one assignment sets both.
        [Description("Identifies the computer and the OPC server.")]
        get;
        set;
    }

    /// <summary>
    /// Gets information about the computer.
    /// </summary>
    [CanBeNull]
    ComputerElement ComputerElement
    {
        // ComputerElement and ServerElement are read-only and may be null, for example when
        // nothing has been selected.
        [Description("Information about the computer selected in the dialog box.")]
        get;
    }

    /// <summary>
    /// Gets information about the OPC server.
    /// </summary>
    [CanBeNull]
    ServerElement ServerElement
    {
        [Description("Information about the OPC server selected in the dialog box.")]
        get;
    }
}
}
