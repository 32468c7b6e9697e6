/*
 * Defines the COM-visible dual interface of a dialog for picking a computer, so clients can call
 * it late-bound through IDispatch or early-bound through the vtable. It redeclares the
 * System.Object members so that COM callers can reach them. Tag, Reset and ShowDialog follow, then
 * the computer-specific SelectedName and Description. Because the interface is dual and has a
 * fixed Guid, the order of its members fixes the vtable layout. Reordering, inserting or removing
 * members, or changing the Guid, breaks clients built against it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Forms.Browsing.Specialized;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes
{
    [Guid("44E3A85F-78F7-42E7-B014-3BA014D94A8E")]
    [InterfaceKind(ComInterfaceKind.Exclusive)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Description("Displays a dialog box from which the user can select a computer.")]
    public interface _ComputerBrowserDialog
    {
        /// <summary>
        /// Returns the display name of the object.
        /// </summary>
        /// <returns>The display name.</returns>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        [CanBeNull]
        Type GetType();

        /// <summary>
        /// DispId(0) makes DisplayString the default member, which late-bound clients get when they
        /// use the object as a plain value.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(object.ToString))]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        [CanBeNull]
        object Tag { [Description("Gets or sets an object that contains data about the control.")] get; set; }

        [Description("Resets the properties of a common dialog to their default values.")]
        void Reset();

        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [VBScriptCompatible(false)]
        System.Windows.Forms.DialogResult ShowDialog([CanBeNull] System.Windows.Forms.IWin32Window owner = null);

        [NotNull]
        string SelectedName { [Description("The name of the computer selected in the dialog box.")] get; }

        /// <summary>
        /// The getter is NotNull while the setter accepts null, so assigning null must still leave
        /// a non-null value to read back.
        /// </summary>
        [NotNull]
        string Description { [Description("The descriptive text displayed above the tree view control in the dialog box.")] get; [param: CanBeNull] set; }

        [Description("Sets an object associated with the dialog.")]
        void SetTag([CanBeNull] object tag);
    }
}
