/*
 * Defines the COM-visible dual interface shared by form-based common dialogs. The System.Object
 * members come first, then DisplayString as the default member, then Tag, Reset and ShowDialog,
 * then the appearance members, and SetTag last. _SizableCommonDialog repeats this list in the same
 * order before adding its own members, so the two layouts line up slot for slot. The fixed Guid
 * and dual type tie COM clients to this exact order. Any change here must also be made in
 * _SizableCommonDialog and must leave existing slots in place.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.ComTypes
{
    [Guid("3DBA1256-F61E-4A70-B54C-6B5D37AAB4DD")]
    [InterfaceKind(ComInterfaceKind.Exclusive)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Description("Internal.")]
    public interface _FormCommonDialog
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
        /// DispId(0) makes DisplayString the default member that late-bound clients read when they
        /// treat the object as a value.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(object.ToString))]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        [CanBeNull]
        object Tag { [Description("Gets or sets an object that contains data about the control.")] get; set; }

        [Description("Resets the properties of a common dialog to their default values.")]
        void Reset();

        /// <summary>
        /// Returns the Windows Forms DialogResult; owner can be left out and then defaults to null.
        /// </summary>
        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [VBScriptCompatible(false)]
        System.Windows.Forms.DialogResult ShowDialog([CanBeNull] System.Windows.Forms.IWin32Window owner = null);

        /// <summary>
        /// Determines whether the dialog should retain its appearance (such as location and size)
        /// between invocations.
        /// </summary>
        bool RetainAppearance { [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")] get; set; }

        /// <summary>
        /// Reverts the dialog's appearance (such as its location and size) to the configured settings.
        /// </summary>
        [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
        void RevertAppearance();

        /// <summary>
        /// SetTag is declared last, so adding a member above it would move its vtable slot for
        /// existing COM clients.
        /// </summary>
        [Description("Sets an object associated with the dialog.")]
        void SetTag([CanBeNull] object tag);
    }
}
