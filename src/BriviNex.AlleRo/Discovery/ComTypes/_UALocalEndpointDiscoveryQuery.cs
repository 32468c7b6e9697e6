/*
 * Declares the COM contract for a query that asks a server's discovery endpoints for the server's
 * endpoints, narrowed by URL scheme and transport profile. Its first six members repeat
 * _UADiscoveryQuery, named in MembersFrom, in the same order. It then adds a single discovery URI
 * string, a list of them, a scheme-matching switch and a transport profile filter.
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
    [Description("An OPC UA discovery query for local endpoints.")]
    [Guid("07E1C12C-DF98-4A54-820D-FF4A36C777FF")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UADiscoveryQuery))]
    public interface _UALocalEndpointDiscoveryQuery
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
        /// The setter accepts null while the getter is declared non-null. This single URL sits
        /// beside the DiscoveryUriStrings list that follows.
        /// </summary>
        [NotNull]
        string DiscoveryUriString
        {
            [Description("The discovery endpoint URL string of the server.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Assigning null is declared invalid and paired with ArgumentNullException, and the list's
        /// items are declared non-null.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ItemNotNull]
        [NotNull]
        StringCollection DiscoveryUriStrings
        {
            [Description("List of discovery endpoint URLs of the server.")]
            get;
            set;
        }

        /// <summary>
        /// By its description, when this is true a discovery URL that uses the opc.tcp scheme
        /// returns only endpoints whose URLs also use opc.tcp.
        /// </summary>
        bool MatchDiscoveryUriSchemes
        {
            [Description("Determines whether only endpoints with the same URL scheme will be returned.")]
            get;
            set;
        }

        /// <summary>
        /// Returned endpoints must support the listed transport profile URIs. Both the list and its
        /// items are declared non-null, and a null assignment is paired with ArgumentNullException.
        /// </summary>
        [ItemNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        StringCollection TransportProfileUriStringFilter
        {
            [Description("List of transport profile URIs that the returned endpoints shall support.")]
            get;
            set;
        }
    }
}
