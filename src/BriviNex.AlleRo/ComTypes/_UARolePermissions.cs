/*
 * Declares the COM-visible interface through which clients read and set a role's node ID and
 * permission mask, next to the standard object members ToString, Equals, GetHashCode, GetType and
 * Clone. Because the interface type is InterfaceIsIUnknown, clients bind through the vtable, so
 * the order of members fixes their slot positions and must stay unchanged once published.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Navigation;

// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable RedundantEmptyNamespaceBody

namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// COM contract pairing a role node with its permission mask.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Specifies a role and the permissions assigned to that role.")]
    [Guid("5ED5B9C7-0E15-4631-9209-F2DDAC8BA877")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Info))]
    public interface _UARolePermissions
    {
        /// <summary>
        /// Declared non-null; DisplayString is served by this method through ImplementedThrough, so
        /// both give the same text.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Accepts a null argument.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DispId 0 makes this the default member, so a late-bound client that reads the object as
        /// a value receives the ToString text; it is declared nullable although ToString is not.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Returns a non-null copy typed as object, so a caller must cast it back to reach RoleId
        /// and Permissions.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// RoleId rejects null with ArgumentNullException; its getter never throws.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UANodeId RoleId
        {
            [Description("The node Id of the role object.")]
            [ThrowsNothing]
            get;
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// Permissions is a flag mask; assigning a value outside the defined enumeration throws
        /// InvalidEnumArgumentException.
        /// </summary>
        UAPermissions Permissions
        {
            [Description("A mask specifying which permissions are available to the role.")]
            [ThrowsNothing]
            get;
            [Throws(typeof(InvalidEnumArgumentException))]
            set;
        }
    }
}
