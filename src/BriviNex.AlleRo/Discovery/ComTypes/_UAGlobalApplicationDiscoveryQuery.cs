/*
 * Declares the COM contract for a discovery query sent to a Global Discovery Server: the GDS
 * endpoint to ask, the filter that selects which applications to return, and whether results are
 * flattened per discovery URI. It begins with the same six common members, in the same order, as
 * the other query interfaces, and is vtable-only, so member order is part of its binary contract.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("An OPC UA discovery query for searching the applications globally in the administrative domain.")]
    [Guid("8455D571-9EE7-4315-A534-AECDEA511114")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAApplicationDiscoveryQuery))]
    public interface _UAGlobalApplicationDiscoveryQuery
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
        /// By its description, setting Flat to true makes a server with two discovery URIs yield
        /// two elements, one for each URI.
        /// </summary>
        [PropertyBehavior(true)]
        bool Flat
        {
            [Description("Determines whether one element will be returned for each discovery URI.")]
            get;
            set;
        }

        /// <summary>
        /// The annotations declare null invalid, paired with ArgumentNullException, and the getter
        /// is declared never to return null, so a query always names the GDS it contacts.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UAEndpointDescriptor GdsEndpointDescriptor
        {
            [Description("The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.")]
            get;
            set;
        }

        /// <summary>
        /// This property follows the same null rule as GdsEndpointDescriptor. The filter's own
        /// criteria are declared in _UAQueryApplicationsFilter.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UAQueryApplicationsFilter QueryApplicationsFilter
        {
            [Description("A filter used to find servers that meet the specified criteria.")]
            get;
            set;
        }
    }
}
