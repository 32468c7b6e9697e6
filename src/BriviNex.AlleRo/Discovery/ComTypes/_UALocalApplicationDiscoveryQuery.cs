/*
 * Declares the COM contract for a query that discovers applications through the given discovery
 * URIs and host. After the six common members, every member repeats _UALdsDiscoveryQuery, named in
 * its MembersFrom, in the same order, so it adds no members of its own.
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
    [Description("An OPC UA discovery query for applications on the specified endpoints.")]
    [Guid("96493275-7EEE-4214-8BF8-3E410B306E4F")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UALdsDiscoveryQuery))]
    public interface _UALocalApplicationDiscoveryQuery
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
        /// By its description, Flat set to true yields one element for each discovery URI, so a
        /// server with two such URIs gives two elements.
        /// </summary>
        [PropertyBehavior(true)]
        bool Flat
        {
            [Description("Determines whether one element will be returned for each discovery URI.")]
            get;
            set;
        }

        /// <summary>
        /// Unlike the matching member of _UALdsDiscoveryQuery, this property carries no
        /// PropertyBehavior attribute, and it is described as the set of types to be discovered.
        /// </summary>
        UAApplicationTypes ApplicationTypes
        {
            [Description("Application types to be discovered.")]
            get;
            set;
        }

        /// <summary>
        /// The setter accepts null while the getter is declared non-null.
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
        /// Assigning null is declared invalid and paired with ArgumentNullException, and both the
        /// list and its items are declared non-null.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ItemNotNull]
        [NotNull]
        StringCollection DiscoveryUriStrings
        {
            [Description("Discovery URI strings.")]
            get;
            set;
        }
    }
}
