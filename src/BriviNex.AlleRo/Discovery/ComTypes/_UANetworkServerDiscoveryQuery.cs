/*
 * Declares the COM contract for a query that finds applications on a network through a discovery
 * server. After the six common members it repeats the members of _UALdsDiscoveryQuery, named in
 * MembersFrom, in the same order. It then adds ServerCapabilityFilter as its last member, so its
 * vtable layout matches that interface up to the added slot.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("An OPC UA discovery query for applications on a network.")]
    [Guid("CD4B741D-9B6B-42AD-9274-0FDB53DA6CB7")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UALdsDiscoveryQuery))]
    public interface _UANetworkServerDiscoveryQuery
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
        /// By its description, Flat set to true returns one element for each discovery URI rather
        /// than grouping them per server.
        /// </summary>
        [PropertyBehavior(true)]
        bool Flat
        {
            [Description("Determines whether one element will be returned for each discovery URI.")]
            get;
            set;
        }

        [PropertyBehavior(true)]
        UAApplicationTypes ApplicationTypes
        {
            [Description("The type of application.")]
            get;
            set;
        }

        /// <summary>
        /// The setter accepts null while the getter is declared never to return null.
        /// </summary>
        [NotNull]
        string DiscoveryHost
        {
            [Description("The name of the machine that runs the discovery server that will be used for performing the discovery.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// The list must not be null, since a null assignment is declared invalid with
        /// ArgumentNullException, and its items are declared non-null.
        /// </summary>
        [ItemNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        StringCollection DiscoveryUriStrings
        {
            [Description("Discovery URI strings.")]
            get;
            set;
        }

        /// <summary>
        /// A record must carry every listed capability to be returned. For example, a filter naming
        /// capabilities A and B drops a record that has only A, and keeps a record that has A, B
        /// and C.
        /// </summary>
        [ItemNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        StringCollection ServerCapabilityFilter
        {
            [Description("List of Server capability filters. Only records with all of the specified server capabilities are returned.")]
            get;
            set;
        }
    }
}
