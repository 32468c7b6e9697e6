namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Discovery;

/// <summary>
/// Displays a dialog box from which the user can select an OPC-UA server endpoint.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Displays a dialog box from which the user can select an OPC-UA server endpoint.")]
[GeneratedTestCategory("OpcUA")]
[Guid("3BD24237-FB61-4891-8627-EF6A71D29C87")]
[InterfaceKind(ComInterfaceKind.InterfaceIsDual)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_UADialog))]
public interface _UAEndpointDialog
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
        // Null is not allowed, because discovery is carried out through the selected client.
        [Description("The selector of the client object that is used for the dialog operations.")]
        get;
        set;
    }

    #endregion

    #region Properties

    /// <summary>
    /// The name of the machine that runs the discovery server that will be used for discovery tasks.
    /// </summary>
    [NotNull]
    string DiscoveryHost
    {
        // The getter never returns null, although the setter accepts null. A null value therefore
        // has to be replaced with some default on assignment.
        [Description("The name of the machine that runs the discovery server that will be used for discovery tasks.")]
        get;
        [CanBeNull]
        set;
    }

    /// <summary>
    /// Contains data defining a connection to the OPC-UA Server (mainly, its URL string).
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    UAEndpointDescriptor EndpointDescriptor
    {
        // Null is rejected with ArgumentNullException, so a preset endpoint or a picked endpoint
        // is always available to read.
        [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        get;
        // The value set here acts as the initial selection, and after the user confirms it holds
        // the endpoint that was chosen.
        set;
    }

    /// <summary>
    /// Information about the OPC-UA application (usually a server) selected in the dialog box.
    /// </summary>
    [CanBeNull]
    UADiscoveryElement DiscoveryElement
    {
        // This is read-only, and it is null until the user actually selects an application.
        [Description("Information about the OPC-UA application (usually a server) selected in the dialog box.")]
        get;
    }

    #endregion
}
