namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.ComTypes;

/// <summary>
/// A dialog for OPC-UA.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A dialog for OPC-UA.")]
[GeneratedTestCategory("OpcUA")]
[Guid("F0500DD4-7228-4834-B1C2-B84A3CCEE0CD")]
[InterfaceKind(ComInterfaceKind.InterfaceIsDual)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_SizableCommonDialog))]
public interface _UADialog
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
        // DispId 0 makes this the default COM member, backed by ToString. The derived dialog
        // interfaces repeat this member, so they must stay in agreement with it.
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
        // This property holds caller data only, and the dialog does not interpret it. SetTag sets
        // the same value for clients that cannot use property setters.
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
        // When this is true, the location and size survive between calls to ShowDialog.
        // RevertAppearance discards them again.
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
        // This property is a SizeF, which VBScript cannot handle, so script callers set
        // SizeFactorName instead.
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
        // An empty name means SizeFactor holds a custom value that matches none of the standard
        // factors.
        set;
    }

    /// <summary>
    /// Sets an object associated with the dialog.
    /// </summary>
    [Description("Sets an object associated with the dialog.")]
    void SetTag([CanBeNull] object tag);

    #endregion

    #region Properties

    /// <summary>
    /// The selector of the client object that is used for the dialog operations.
    /// </summary>
    [NotNull]
    EasyUAClientSelector ClientSelector
    {
        [Description("The selector of the client object that is used for the dialog operations.")]
        get;
        // Null is not allowed, because every dialog operation needs a client.
        set;
    }

    #endregion
}
