/*
 * Defines the COM-visible dual interface for common dialogs whose size can be set. It does not
 * inherit _FormCommonDialog. Instead it redeclares that interface's members in the same order, as
 * MembersFrom names, and puts SizeFactor and SizeFactorName before SetTag. .NET COM interop does
 * not carry inherited interface members into a COM interface's vtable, so declaring them here
 * gives COM clients one complete interface under this Guid. Clients bound to it depend on the
 * members staying in exactly this order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.ComTypes;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.ComTypes
{
    [Guid("2D1A7708-B1E5-41A5-963F-8E7AFBCC6E86")]
    [InterfaceKind(ComInterfaceKind.Exclusive)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_FormCommonDialog))]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Description("Internal.")]
    public interface _SizableCommonDialog
    {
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

        bool RetainAppearance { [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")] get; set; }

        [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
        void RevertAppearance();

        /// <summary>
        /// SizeF holds separate float factors for width and height, so the two dimensions can scale
        /// differently.
        /// </summary>
        [VBScriptCompatible(false)]
        SizeF SizeFactor { [Description("Determines the (initial) size of the dialog.")] get; set; }

        /// <summary>
        /// The value may be null as well as empty, so readers should test for both.
        /// </summary>
        [CanBeNull]
        string SizeFactorName { [Description("The name of the size factor. Empty if none of the standard factors.")] get; set; }

        /// <summary>
        /// SetTag stays last, after the two sizing members, so its slot here differs from its slot
        /// in _FormCommonDialog.
        /// </summary>
        [Description("Sets an object associated with the dialog.")]
        void SetTag([CanBeNull] object tag);
    }
}
