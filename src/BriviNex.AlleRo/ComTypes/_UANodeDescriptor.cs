/*
 * Declares the COM-visible interface through which a descriptor of an OPC UA node is reached,
 * pairing a node ID and a browse path with alias, flattening and matching members. Redeclaring the
 * System.Object members places them in this interface's own vtable for COM callers, and the
 * MembersFrom attributes name _Info and _Aliasable as further member sources. The interface holds
 * no state or logic; the implementing class supplies all behavior.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing.ComTypes;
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
    /// InterfaceIsIUnknown exposes a plain IUnknown-based vtable, so member order here is the
    /// binary layout COM clients compile against. Together with the fixed Guid, which is the
    /// interface ID, this means reordering members or changing the Guid breaks existing clients.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains information necessary to identify a node in OPC address space.")]
    [Guid("8687F067-3D6F-41DB-B149-33225CE13A48")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Info))]
    [MembersFrom(typeof(_Aliasable))]
    public interface _UANodeDescriptor
    {
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DispId(0) makes this the default member for late-bound callers, and ImplementedThrough
        /// names object's ToString as its source.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// The getter is annotated NotNull but the setter CanBeNull, and the description gives an
        /// empty string as the value for an unaliased object.
        /// </summary>
        [NotNull]
        string AliasName
        {
            [Description("Name of the alias to be used in place of this object. Empty string if the object is not aliased.")]
            get;
            [CanBeNull]
            set;
        }

        bool IsAliased
        {
            [Description("Determines whether this object is aliased.")]
            get;
        }

        [NotNull]
        string ArgumentString
        {
            [Description("The node descriptor in form of an argument string.")]
            get;
        }

        /// <summary>
        /// InvalidValue pairs a null assignment with ArgumentNullException, matching the setter's
        /// Throws. Because the getter is NotNull, HasBrowsePath is the member to test for an absent
        /// browse path.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UABrowsePath BrowsePath
        {
            [Description("Specifies the browse path for the OPC-UA node.")]
            get;
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        bool HasBrowsePath
        {
            [Description("Determines whether there is a non-null browse path in the descriptor.")]
            get;
        }

        bool HasNodeId
        {
            [Description("Determines whether there is a non-null node ID in the descriptor.")]
            get;
        }

        /// <summary>
        /// Per its description, this is true exactly when the descriptor has neither a node ID nor
        /// a browse path.
        /// </summary>
        bool IsNull
        {
            [Description("Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.")]
            get;
        }

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UANodeId NodeId
        {
            [Description("A node Id. Stores an identifier for a node in a server's address space, together with a complete namespace URI.")]
            get;
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// Pure and MustUseReturnValue mark this as returning a new, equivalent descriptor without
        /// changing the current one, so discarding the result has no effect.
        /// </summary>
        [Description("Computes an equivalent node descriptor that is flattened.")]
        [MustUseReturnValue]
        [NotNull]
        [Pure]
        UANodeDescriptor Flatten();

        /// <summary>
        /// The parameter is typed object rather than a descriptor type, and a null argument is
        /// declared to throw ArgumentNullException.
        /// </summary>
        [Description("Determines whether the node descriptor matches another node descriptor.")]
        [Throws(typeof(ArgumentNullException))]
        bool Match([NotNull] object other);
    }
}
