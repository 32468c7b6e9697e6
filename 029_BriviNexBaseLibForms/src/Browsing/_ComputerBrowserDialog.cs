using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    #region Interface _ComputerBrowserDialog
    //------------------------------------------------------------------------
    // Interface _ComputerBrowserDialog
    //------------------------------------------------------------------------
    /// <summary>
    /// Defines late binding interface for the <see cref="ComputerBrowserDialog"/> class.
    /// </summary>
    /// <remarks>
    /// This interface is desired for use in scripting environments, such as VBScript,
    /// which can use late binding (IDispatch) only.
    /// The interface can also be used by languages that use early binding (including .NET languages),
    /// who will then typically get to it using a cast from the <see cref="ComputerBrowserDialog"/> class.
    /// </remarks>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_ComputerBrowserDialogContract))]
    [Description("Displays a dialog box from which the user can select a computer.")]
    [Guid("44E3A85F-78F7-42E7-B014-3BA014D94A8E")]
    [InterfaceKind(ComInterfaceKind.LateBinding)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface _ComputerBrowserDialog
    {
        /// <summary>
        /// Declared on the interface so late-bound callers, which see only interface members, can
        /// still reach the runtime type.
        /// </summary>
        [CanBeNull, Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// Dispatch id 0 makes this the default member, so a script that uses the object where a
        /// value is expected reads this string.
        /// </summary>
        [DispId(0), CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        [CanBeNull]
        object Tag { [Description("Gets or sets an object that contains data about the control.")] get; set; }

        [Description("Resets the properties of a common dialog to their default values.")]
        void Reset();

        /// <summary>
        /// The owner is optional because scripting callers cannot always pass a window handle; null
        /// leaves the parent choice to the dialog.
        /// </summary>
        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility",
            MessageId = "#0")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

        /// <summary>
        /// Never null, so callers can read it after the dialog closes without a null check.
        /// </summary>
        [NotNull]
        string SelectedName { [Description("The name of the computer selected in the dialog box.")] get; }

        /// <summary>
        /// The setter accepts null while the getter never returns it.
        /// </summary>
        [NotNull]
        string Description { [Description("The descriptive text displayed above the tree view control in the dialog box.")] get; [param: CanBeNull] set; }

    }
    #endregion
}
