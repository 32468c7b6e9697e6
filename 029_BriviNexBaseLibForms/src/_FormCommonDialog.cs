using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms;

/// <summary>
/// COM interface of a form-based common dialog.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[ContractClass(typeof(FormCommonDialogContract))]
[Description("Internal.")]
[Guid("3DBA1256-F61E-4A70-B54C-6B5D37AAB4DD")]
[InterfaceKind(ComInterfaceKind.Dispatch)]
[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
public interface _FormCommonDialog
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
        // Dispatch ID 0 makes this the default member for COM clients that use late binding.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Gets or sets an object that contains data about the control.
    /// </summary>
    [CanBeNull]
    object Tag
    {
        // The value is kept but never interpreted by the dialog.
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
        // When this is false, each invocation starts from the configured appearance rather than
        // the last one used.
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
}
