/*
 * Describes, as a COM-visible interface with a fixed Guid, the members a script caller can use on
 * a computer selection dialog: set it up, show it modally, then read SelectedName. The Object
 * methods are declared again here so that COM clients can reach them through this interface.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Displays a dialog box from which the user can select a computer.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [ComVisible(true), CLSCompliant(false)]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [InterfaceKind(ComInterfaceKind.VBScript)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [Guid("44E3A85F-78F7-42E7-B014-3BA014D94A8E")]
    [Description("Displays a dialog box from which the user can select a computer.")]
    public interface _ComputerBrowserDialog
    {
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        // Generates naming conflict, but is crucial in certain cases (allows access to Equals method from scripting code)
        bool Equals([CanBeNull] Object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        // Generates naming conflict, but is crucial in certain cases (allows access to GetType method from scripting code)
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull]
        Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default member, so a COM client that reads the object
        /// itself as a value gets this string.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [CanBeNull]
        object Tag
        {
            [Description("Gets or sets an object that contains data about the control.")]
            get;
            set;
        }

        /// <summary>
        /// Call this before ShowDialog when reusing one instance, so that settings from an earlier
        /// use do not carry over.
        /// </summary>
        [Description("Resets the properties of a common dialog to their default values.")]
        void Reset();

        /// <summary>
        /// The owner defaults to null, so script callers may leave it out. Check the returned
        /// DialogResult before reading SelectedName.
        /// </summary>
        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

        /// <summary>
        /// Annotated as never null, so a script can compare it without a null check.
        /// </summary>
        [NotNull]
        string SelectedName
        {
            [Description("The name of the computer selected in the dialog box.")]
            get;
        }

        [NotNull]
        string Description
        {
            [Description("The descriptive text displayed above the tree view control in the dialog box.")]
            get;
            // The setter accepts null while the getter is annotated never null, so an
            // implementation must turn a null assignment into a non-null value.
            [param: CanBeNull]
            set;
        }
    }
}
