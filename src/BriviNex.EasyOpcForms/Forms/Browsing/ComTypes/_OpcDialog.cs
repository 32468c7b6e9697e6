using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.ComTypes;

namespace BriviNex.EasyOpc.Forms.Browsing.ComTypes
{
/// <summary>
/// A dialog for OPC Classic.
/// </summary>
[Description("A dialog for OPC Classic.")]
[Guid("1D016179-EFD8-44BB-AF07-9DEAEFD4044C")]
[ComVisible(true)]
[GeneratedTestCategory("OpcClassic")]
[InterfaceKind(ComInterfaceKind.ValueObject)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_SizableCommonDialog))]
[System.CLSCompliant(false)]
public interface _OpcDialog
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
    object Tag
    {
        // Tag holds caller data only; SetTag sets the same value, for callers that prefer a method
        // to a property setter.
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
    System.Windows.Forms.DialogResult ShowDialog([CanBeNull] System.Windows.Forms.IWin32Window owner = null);

    #endregion

    #region Interface _SizableCommonDialog

    /// <summary>
    /// Determines whether the dialog should retain its appearance (such as location and size) between invocations.
    /// </summary>
    bool RetainAppearance
    {
        // When this is true, location and size are kept between invocations until RevertAppearance
        // is called.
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
    System.Drawing.SizeF SizeFactor
    {
        // This is marked not compatible with VBScript because of the SizeF struct type; use
        // SizeFactorName from script.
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
        // This is empty when the size factor matches none of the standard ones.
        [Description("The name of the size factor. Empty if none of the standard factors.")]
        get;
        set;
    }

    /// <summary>
    /// Sets an object associated with the dialog.
    /// </summary>
    [Description("Sets an object associated with the dialog.")]
    void SetTag([CanBeNull] object tag);

    #endregion

    /// <summary>
    /// Gets or sets the selector of the OPC-A&amp;E client object that is used for the dialog operations.
    /// </summary>
    [NotNull]
    BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClientSelector AEClientSelector
    {
        // The client selectors are declared not null and decide which client objects the dialog
        // uses for its operations.
        [Description("The selector of the OPC-A&E client object that is used for the dialog operations.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the selector of the OPC-DA client object that is used for the dialog operations.
    /// </summary>
    [NotNull]
    BriviNex.EasyOpc.DataAccess.EasyDAClientSelector DAClientSelector
    {
        [Description("The selector of the OPC-DA client object that is used for the dialog operations.")]
        get;
        set;
    }
}
}
