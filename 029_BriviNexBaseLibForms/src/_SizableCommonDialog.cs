using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms;

/// <summary>
/// COM interface of a sizable common dialog.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[ContractClass(typeof(SizableCommonDialogContract))]
[Description("Internal.")]
[Guid("2D1A7708-B1E5-41A5-963F-8E7AFBCC6E86")]
[InterfaceKind(ComInterfaceKind.Dispatch)]
[MembersFrom(typeof(_FormCommonDialog))]
[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
public interface _SizableCommonDialog
{
    /// <summary>
    /// Gets the <see cref="Type"/> of the current instance.
    /// </summary>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
    Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [DispId(0)]
    [CanBeNull]
    string DisplayString
    {
        // The members from _FormCommonDialog are repeated here because dispatch interfaces do not
        // inherit; keep them the same as in _FormCommonDialog.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Gets or sets an object that contains data about the control.
    /// </summary>
    [CanBeNull]
    object Tag
    {
        // Holds caller data only; its meaning matches Tag on _FormCommonDialog.
        [Description("Gets or sets an object that contains data about the control.")]
        get;
        // Any object may be stored, including null.
        set;
    }

    /// <summary>
    /// Resets the properties of a common dialog to their default values.
    /// </summary>
    [Description("Resets the properties of a common dialog to their default values.")]
    void Reset();

    /// <summary>
    /// Runs a common dialog box, optionally parented to the given <see cref="IWin32Window"/>.
    /// </summary>
    /// <param name="owner">The owner window; can be <see langword="null"/>.</param>
    /// <returns>The result of the dialog.</returns>
    [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
    [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

    /// <summary>
    /// Determines whether the dialog should retain its appearance (such as location and size) between invocations.
    /// </summary>
    bool RetainAppearance
    {
        // Same meaning as on _FormCommonDialog, exposed again for dispatch clients of this
        // interface.
        [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")]
        get;
        // Setting this affects later invocations of the dialog.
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
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    SizeF SizeFactor
    {
        // A SizeF is not a script-friendly type, which is why the VBScript compatibility rule is
        // suppressed here.
        [Description("Determines the (initial) size of the dialog.")]
        get;
        // The new size factor applies to the initial size of the dialog.
        set;
    }

    /// <summary>
    /// The name of the size factor. Empty if none of the standard factors.
    /// </summary>
    [CanBeNull]
    string SizeFactorName
    {
        // Empty when the current factor matches none of the standard factors.
        [Description("The name of the size factor. Empty if none of the standard factors.")]
        get;
        // May be null as well as empty.
        set;
    }
}
