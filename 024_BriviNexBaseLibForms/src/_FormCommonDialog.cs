using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <remarks>
    /// All comments for the [ComVisible(true)] public and protected members of this interface should be identical
    /// to similar comments in the main class, <see cref="FormCommonDialog"/>.
    /// </remarks>
    [InterfaceKind(ComInterfaceKind.DualInterface)]
    [ComVisible(true)]
    // ReSharper disable InconsistentNaming
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Guid("3DBA1256-F61E-4A70-B54C-6B5D37AAB4DD")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [Description("Internal.")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    // ReSharper restore InconsistentNaming
    [CLSCompliant(false)]
    public interface _FormCommonDialog
    {
        /// <summary>Returns a string that represents the current object.</summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new string ToString();

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        new bool Equals([CanBeNull] object obj);

        /// <summary>Serves as a hash function for a particular type.</summary>
        [Description("Returns a hash code for the current object.")]
        // ReSharper disable once RedundantNameQualifier
        new int GetHashCode();

        /// <summary>Gets the Type of the current instance.</summary>
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        new Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        /// <remarks>
        /// VBScript and possibly other languages do not reference <see cref="Object.ToString"/> when an object is
        /// requested converted to a string. To alleviate this, we explicitly provide a string conversion method.
        /// However, as we do not distinguish between "ToString" and "DisplayString", the "ToString" would appear
        /// in scripting auto-lists, etc., creating an annoyance of having to type in "ToString". To remedy this,
        /// we specify that this is this object's default member.
        /// </remarks>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get;  }

        /// <summary>
        /// Gets or sets an object that contains data about the control.
        /// </summary>
        [CanBeNull]
        object Tag { [Description("Gets or sets an object that contains data about the control.")] get; set; }

        /// <summary>
        /// Resets the properties of a common dialog to their default values.
        /// </summary>
        [Description("Resets the properties of a common dialog to their default values.")]
        void Reset();

        /// <summary>
        /// Runs a common dialog box, optionally parented to the given IWin32Window.
        /// </summary>
        /// <param name="owner">A window implementing the 'IWin32Window' interface, representing any window
        /// owned by this application.</param>
        /// <returns>
        /// The dialog result from the dialog box.
        /// </returns>
        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

        /// <summary>
        /// Determines whether the dialog should retain its appearance (such as location and size) between invocations.
        /// </summary>
        bool RetainAppearance { [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")] get; set; }

        /// <summary>
        /// Reverts the dialog's appearance (such as its location and size) to the configured settings.
        /// </summary>
        [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
        void RevertAppearance();
    }
}
