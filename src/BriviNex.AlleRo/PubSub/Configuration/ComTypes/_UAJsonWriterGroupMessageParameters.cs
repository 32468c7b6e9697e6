/*
 * Declares the COM primary interface for the JSON network message parameters of a writer group. It
 * repeats the object members, the default display string, cloning and the standard name from the
 * general writer group parameters, then adds one JSON network message content mask. Clients bind
 * through the IUnknown vtable, so the declaration order is part of the contract.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// The MembersFrom type supplies members that are copied here in place of inheritance, giving
    /// each one a vtable slot. Changing the Guid or the member order breaks compiled clients.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("Represents the JSON network message mapping specific writer group parameters.")]
    [Guid("2688FC99-7DB9-4D3D-88E5-3DD6C7B1FC93")]
    [InterfaceKind(ComInterfaceKind.Primary)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAWriterGroupMessageParameters))]
    public interface _UAJsonWriterGroupMessageParameters
    {
        // Base members.

        [Description("Returns a string that represents the current object.")]
        [NotNull]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing, CanBeNull]
        Type GetType();

        /// <summary>
        /// DispId 0 marks the default member. Its text comes from object.ToString, as declared by
        /// ImplementedThrough.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();


        // Members from _UAWriterGroupMessageParameters.

        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [ThrowsNothing]
            get;
            // The setter takes a nullable string and is declared to throw ArgumentException. The
            // getter is marked as throwing nothing and never returns null.
            [Throws(typeof(ArgumentException))]
            [param: CanBeNull]
            set;
        }

        // Properties.

        UAJsonNetworkMessageContentMask NetworkMessageContentMask
        {
            // This property is the writer group counterpart of the network message mask that the
            // JSON dataset reader also exposes.
            [Description("Defines the optional header fields to be included in the network messages produced by the writer group.")]
            get;
            set;
        }
    }
}
