/*
 * Declares the COM-visible, vtable-only contract through which COM clients read and change one
 * discovery result: an OPC UA application or endpoint, with its names, URIs, capabilities,
 * endpoint settings and server certificate. Besides plain properties it offers conversion to an
 * endpoint descriptor, a validity check and derived read-only values such as the capability set
 * and the application-or-server name. Nullability annotations state which members may yield or
 * accept null, and most string properties pair a nullable setter with a non-null getter.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    /// <summary>
    /// InterfaceIsIUnknown exposes the members only through the vtable, so COM clients bind to each
    /// member by its slot position. Inserting, removing or reordering members, or changing the
    /// Guid, breaks clients built against the current layout.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains information gathered about an OPC application (typically, an OPC-UA server) or an endpoint.")]
    [Guid("50FBEB9F-3AB0-4C8F-850B-FE7DE3D9C1A4")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAApplicationElement))]
    public interface _UADiscoveryElement
    {
        /// <summary>
        /// Object's ToString, Equals, GetHashCode and GetType are restated here because COM clients
        /// see only interface members and could not otherwise call them through this interface.
        /// </summary>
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
        /// DispId(0) is the COM convention for an object's default member, and ImplementedThrough
        /// names Object.ToString as the source of its value.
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
        /// The setter accepts null while the getter is declared never to return null, so readers
        /// need no null check; the other string properties here follow the same pattern.
        /// </summary>
        [NotNull]
        string ApplicationName
        {
            [Description("A descriptive name for the application (not necessarily unique).")]
            get;
            [CanBeNull]
            set;
        }

        UAApplicationTypes ApplicationType
        {
            [Description("The type of application.")]
            get;
            set;
        }

        [NotNull]
        string ApplicationUriString
        {
            [Description("A unique identifier for the application instance.")]
            get;
            [CanBeNull]
            set;
        }

        [NotNull]
        string DiscoveryUriString
        {
            [Description("The URL that can be used to reach the application, using discovery.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// This is the list form next to the single DiscoveryUriString. The list and each item in
        /// it are declared non-null, and unlike the string setters this setter carries no CanBeNull
        /// annotation.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        StringCollection DiscoveryUriStrings
        {
            [Description("The URLs that can be used to reach the application, using discovery.")]
            get;
            set;
        }

        [NotNull]
        string ProductUriString
        {
            [Description("A unique identifier for the product.")]
            get;
            [CanBeNull]
            set;
        }

        [ItemNotNull]
        [NotNull]
        StringCollection ServerCapabilities
        {
            [Description("The Server capabilities supported by the Server.")]
            get;
            set;
        }

        /// <summary>
        /// This property is read-only and may return null, unlike the settable, non-null
        /// ServerCapabilities list above, which its description gives as the same capabilities in
        /// set form.
        /// </summary>
        [ItemNotNull]
        [CanBeNull]
        StringSet ServerCapabilitySet
        {
            [Description("The set of Server capabilities supported by the Server.")]
            get;
        }

        /// <summary>
        /// The conversion is declared never to return null, so callers can use the descriptor
        /// directly.
        /// </summary>
        [Description("Converts an application element returned by discovery to an endpoint descriptor.")]
        [NotNull]
        UAEndpointDescriptor ToUAEndpointDescriptor();

        /// <summary>
        /// This value is derived and read-only; by its description it gives the application name
        /// when one is available and the server name otherwise.
        /// </summary>
        [NotNull]
        string ApplicationOrServerName
        {
            [Description("An application name, if available. Otherwise, a server name.")]
            get;
        }

        [NotNull]
        string DiscoveryProfileUriString
        {
            [Description("A URI string that identifies the discovery profile supported by the URLs provided.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// The getter may return null. Unlike the string setters, this setter carries no annotation
        /// saying whether null may be assigned.
        /// </summary>
        [CanBeNull]
        UAEndpointSelectionPolicy EndpointSelectionPolicy
        {
            [Description("The endpoint selection policy associated with the endpoint.")]
            get;
            set;
        }

        [NotNull]
        string EndpointUriString
        {
            [Description("The URL string for the endpoint.")]
            get;
            [CanBeNull]
            set;
        }

        [NotNull]
        string GatewayServerUriString
        {
            [Description("The URI string of the Gateway Server.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// This check is read-only, so callers cannot mark an element valid directly.
        /// </summary>
        bool IsValidServer
        {
            [Description("Determines whether this discovery element describes a valid server application.")]
            get;
        }

        /// <summary>
        /// The setter is declared to throw InvalidCastException, which COM callers should be ready
        /// to handle when they assign a certificate.
        /// </summary>
        [CanBeNull]
        _PkiCertificate ServerCertificate
        {
            [Description("The application instance certificate issued to the server.")]
            get;
            [Throws(typeof(InvalidCastException))]
            set;
        }

        /// <summary>
        /// The property is typed object so that COM clients can pass the encoded certificate as a
        /// variant. Its setter is declared to throw FormatException, InvalidCastException or
        /// OverflowException, so converting the passed value can fail in several distinct ways, and
        /// it is marked not VB6-compatible.
        /// </summary>
        [CanBeNull]
        object ServerCertificateByteArray
        {
            [Description("The encoded application instance certificate issued to the server.")]
            get;
            [Throws(typeof(FormatException))]
            [Throws(typeof(InvalidCastException))]
            [Throws(typeof(OverflowException))]
            [VB6Compatible(false)]
            set;
        }

        /// <summary>
        /// By its description, the name comes from the mDNS announcement, yet the getter is still
        /// declared non-null.
        /// </summary>
        [NotNull]
        string ServerName
        {
            [Description("The name of the Server (specified in the mDNS announcement).")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// This is the method form of the ServerCertificateByteArray setter, and it is declared to
        /// throw only InvalidCastException. It offers a way to set the value without using that
        /// setter, which is marked not VB6-compatible.
        /// </summary>
        [Description("Sets the encoded application instance certificate issued to the server.")]
        [Throws(typeof(InvalidCastException))]
        void SetServerCertificateByteArray([CanBeNull] object value);
    }
}
