namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Discovery;

/// <summary>
/// Displays a dialog box from which the user can select a host (computer) and an endpoint of an OPC-UA server residing on it.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Displays a dialog box from which the user can select a host (computer) and an endpoint of an OPC-UA server residing on it.")]
[GeneratedTestCategory("OpcUA")]
[Guid("175A791E-4BB5-4731-9EA5-7D87055FA3AE")]
[InterfaceKind(ComInterfaceKind.InterfaceIsDual)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_UADialog))]
public interface _UAHostAndEndpointDialog
{
    #region Common members

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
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
    /// Gets the Type of the current instance.
    /// </summary>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString
    {
        // DispId 0 makes this the default COM member, backed by ToString.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Gets or sets an object that contains data about the control.
    /// </summary>
    [CanBeNull]
    object Tag
    {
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

    /// <summary>
    /// Determines whether the dialog should retain its appearance (such as location and size) between invocations.
    /// </summary>
    bool RetainAppearance
    {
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
        [Description("The name of the size factor. Empty if none of the standard factors.")]
        get;
        set;
    }

    /// <summary>
    /// Sets an object associated with the dialog.
    /// </summary>
    [Description("Sets an object associated with the dialog.")]
    void SetTag([CanBeNull] object tag);

    /// <summary>
    /// The selector of the client object that is used for the dialog operations.
    /// </summary>
    [NotNull]
    EasyUAClientSelector ClientSelector
    {
        [Description("The selector of the client object that is used for the dialog operations.")]
        get;
        set;
    }

    #endregion

    #region Properties

    /// <summary>
    /// The text to display in the title bar of the dialog.
    /// </summary>
    [NotNull]
    string Caption
    {
        // The getter never returns null, although the setter accepts null. A null value is
        // therefore mapped to some default title.
        [Description("The text to display in the title bar of the dialog.")]
        get;
        [CanBeNull]
        set;
    }

    /// <summary>
    /// Determines whether the user will be allowed to add computers and OPC servers manually.
    /// </summary>
    bool ManualNodes
    {
        [Description("Determines whether the user will be allowed to add computers and OPC servers manually.")]
        get;
        // When this is true, the user may type in hosts and servers that discovery did not find.
        set;
    }

    /// <summary>
    /// Contains data defining a connection to the OPC-UA Server (mainly, its URL string).
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    UAEndpointDescriptor EndpointDescriptor
    {
        // Null is rejected with ArgumentNullException. This is both the initial value and the
        // endpoint result.
        [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        get;
        set;
    }

    /// <summary>
    /// Information about the host (computer) selected in the dialog box.
    /// </summary>
    [CanBeNull]
    HostElement HostElement
    {
        // This is read-only and is null when no host was selected, so callers must check it before
        // use.
        [Description("Information about the host (computer) selected in the dialog box.")]
        get;
    }

    /// <summary>
    /// Information about the OPC-UA application (server) selected in the dialog box.
    /// </summary>
    [CanBeNull]
    UADiscoveryElement DiscoveryElement
    {
        // This is read-only and is null when no server was picked, for example after the dialog is
        // cancelled or when the endpoint was entered manually.
        [Description("Information about the OPC-UA application (server) selected in the dialog box.")]
        get;
    }

    #endregion
}
