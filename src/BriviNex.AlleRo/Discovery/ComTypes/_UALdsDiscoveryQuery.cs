/*
 * Declares the COM contract for a discovery query answered through an LDS or LDS-ME service: the
 * host that runs the discovery server, the discovery URI strings, the application types wanted and
 * whether results are flattened per discovery URI. _UALocalApplicationDiscoveryQuery and
 * _UANetworkServerDiscoveryQuery name this interface in MembersFrom and repeat its members in the
 * same order.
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
    [Description("Specifies an OPC UA discovery query performed using a LDS or LDS-ME service.")]
    [Guid("7654C2C4-D1C6-4E17-82E2-0AFFF078981C")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAApplicationDiscoveryQuery))]
    public interface _UALdsDiscoveryQuery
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
        /// By its description, Flat set to true returns one element for each discovery URI, so a
        /// server listing three discovery URIs appears three times.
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
        /// The list itself cannot be null: assigning null is declared invalid with
        /// ArgumentNullException. Each item in the list is declared non-null.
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
