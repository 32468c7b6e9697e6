using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <remarks>
    /// All comments for the [ComVisible(true)] public and protected members of this interface should be identical
    /// to similar comments in the main class, <see cref="SizableCommonDialog"/>.
    /// </remarks>
    [InterfaceKind(ComInterfaceKind.DualInterface)]
    [ComVisible(true)]
    // ReSharper disable InconsistentNaming
    [Guid("2D1A7708-B1E5-41A5-963F-8E7AFBCC6E86")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [Description("Internal.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    // ReSharper restore InconsistentNaming
    [CLSCompliant(false)]
    [MembersFrom(typeof (_FormCommonDialog))]
    public interface _SizableCommonDialog
    {
        /// <summary>Returns a string that represents the current object.</summary>
        [Description("Returns a string that represents the current object.")]
        [JetBrains.Annotations.CanBeNull]
        // ReSharper disable once RedundantNameQualifier
        new string ToString();

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        new bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        /// <summary>Serves as a hash function for a particular type.</summary>
        [Description("Returns a hash code for the current object.")]
        // ReSharper disable once RedundantNameQualifier
        new int GetHashCode();

        /// <summary>Gets the Type of the current instance.</summary>
        [Description("Gets the Type of the current instance.")]
        [JetBrains.Annotations.CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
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
        [JetBrains.Annotations.CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get;  }

        /// <summary>
        /// Gets or sets an object that contains data about the control.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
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
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        DialogResult ShowDialog([JetBrains.Annotations.CanBeNull] IWin32Window owner = null);

        /// <summary>
        /// Determines whether the dialog should retain its appearance (such as location and size) between invocations.
        /// </summary>
        bool RetainAppearance { [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")] get; set; }

        /// <summary>
        /// Reverts the dialog's appearance (such as its location and size) to the configured settings.
        /// </summary>
        [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
        void RevertAppearance();

        /// <summary>
        /// Determines the (initial) size of the dialog.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        SizeF SizeFactor { [Description("Determines the (initial) size of the dialog.")] get; set; }

        /// <summary>
        /// The name of the size factor. Empty if none of the standard factors.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        string SizeFactorName { [Description("The name of the size factor. Empty if none of the standard factors.")] get; set; }
    }
}
