using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Networking.ValueDomains;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;

namespace BriviNex.BaseLib.ComTypes
{
    #region Specialized namespace types

    /// <summary>Contains data defining an endpoint.</summary>
    [ComVisible(true)]
    [Description("Contains data defining an endpoint.")]
    [Guid("918A5091-6735-41E0-985B-9C8114B50BFF")]
    [MembersFrom(typeof(_ResourceDescriptor))]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _EndpointDescriptor
    {
        #region ToString

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        #endregion

        #region Equals

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        #endregion

        #region GetHashCode

        /// <summary>Returns a hash code for the current object.</summary>
        /// <returns>A hash code for the current object.</returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        #endregion

        #region GetType

        /// <summary>Gets the Type of the current instance.</summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        #endregion

        #region DisplayString

        /// <summary>The display string for the current object.</summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(object.ToString))]
        string DisplayString
        {
            // The DispId of 0 on this property makes it the default member for COM clients, so a
            // scripting host that uses the object where a value is expected gets this string.
            // Moving the DispId to another member changes what those clients see.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Clone

        /// <summary>Creates a new object that is a copy of the current instance.</summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion

        #region AliasName

        /// <summary>Name of the alias to be used in place of this object. Empty string if the object is not aliased.</summary>
        [NotNull]
        string AliasName { [Description("Name of the alias to be used in place of this object. Empty string if the object is not aliased.")] get; [param: CanBeNull] set; }

        #endregion

        #region IsAliased

        /// <summary>Determines whether this object is aliased.</summary>
        bool IsAliased
        {
            // This is read-only. Aliasing is controlled by assigning AliasName, which is never
            // null and is empty when the object is not aliased.
            [Description("Determines whether this object is aliased.")]
            get;
        }

        #endregion

        #region Authority

        /// <summary>An authority part of the resource URI.</summary>
        [CanBeNull]
        string Authority
        {
            // The Authority, SchemeAndAuthority, PathAndQuery and UserInfo properties each combine
            // several URL parts. Setting one of them is expected to update the separate parts it
            // covers.
            [Description("An authority part of the resource URI.")]
            get;
            // The setter accepts null, because the property is marked CanBeNull with no
            // InvalidValue rule.
            set;
        }

        #endregion

        #region DescriptorString

        /// <summary>A string that represents the resource descriptor or its relevant parts.</summary>
        [NotNull]
        string DescriptorString
        {
            // DescriptorString is declared never null, even though its setter accepts null. A
            // caller reading it back after assigning null must still get a string.
            [Description("A string that represents the resource descriptor or its relevant parts.")]
            get;
            // Null is accepted here, unlike the Prefix and NetworkSecurity setters, which list
            // null as an invalid value.
            [param: CanBeNull]
            set;
        }

        #endregion

        #region PathAndQuery

        /// <summary>Gets the concatenated Path and Query properties.</summary>
        [CanBeNull]
        string PathAndQuery
        {
            // Per its description, the getter joins Path and Query. For example, Path "/a" and
            // Query "?x=1" give "/a?x=1".
            [Description("Gets the concatenated Path and Query properties.")]
            get;
            set;
        }

        #endregion

        #region SchemeAndAuthority

        /// <summary>Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.</summary>
        [CanBeNull]
        string SchemeAndAuthority
        {
            [Description("Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.")]
            get;
            set;
        }

        #endregion

        #region UserInfo

        /// <summary>Gets the UserName and Password properties separated by a colon (:). Not normally used with OPC UA - see the documentation!</summary>
        [CanBeNull]
        string UserInfo
        {
            // Per its description, the getter joins UserName and Password with a colon. For
            // example, "u" and "p" give "u:p".
            [Description("Gets the UserName and Password properties separated by a colon (:). Not normally used with OPC UA - see the documentation!")]
            get;
            // Credentials set here become part of the URL text, so they can show up wherever
            // UrlString or DisplayString is printed.
            set;
        }

        #endregion

        #region UrlString

        /// <summary>A URL string of the resource.</summary>
        [NotNull]
        string UrlString
        {
            // UrlString is declared never null. Its setter takes null, so an implementation must
            // map null to some non-null string.
            [Description("A URL string of the resource.")]
            get;
            [param: CanBeNull]
            set;
        }

        #endregion

        #region Fragment

        /// <summary>The fragment portion of the URI.</summary>
        [CanBeNull]
        string Fragment
        {
            // The fragment has no separator property of its own. Any leading "#" is left to the
            // implementation.
            [Description("The fragment portion of the URI.")]
            get;
            set;
        }

        #endregion

        #region Host

        /// <summary>The Domain Name System (DNS) host name or IP address of a server.</summary>
        [CanBeNull]
        [ValueDomain(typeof(DnsComputerNameValueDomain))]
        string Host
        {
            // The ValueDomain attribute ties this property to the DNS computer name domain, which
            // tools can use to offer or check values. The setter declares no exception, though.
            [Description("The Domain Name System (DNS) host name or IP address of a server.")]
            get;
            set;
        }

        #endregion

        #region IsNull

        /// <summary>Determines whether the resource descriptor is null.</summary>
        bool IsNull
        {
            // This is read-only and reflects the state of the descriptor as a whole, not any
            // single URL part.
            [Description("Determines whether the resource descriptor is null.")]
            get;
        }

        #endregion

        #region Password

        /// <summary>The password associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!</summary>
        [CanBeNull]
        string Password
        {
            // The password is kept in plain string form on this interface.
            [Description("The password associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!")]
            get;
            set;
        }

        #endregion

        #region Path

        /// <summary>The path to the resource referenced by the URI.</summary>
        [CanBeNull]
        string Path
        {
            // Path and Query are also reachable together through PathAndQuery. Changing one path
            // affects the other.
            [Description("The path to the resource referenced by the URI.")]
            get;
            set;
        }

        #endregion

        #region Port

        /// <summary>The port number of the URI.</summary>
        int Port
        {
            // The port is an int with no declared range or exception, so range checking, if there
            // is any, is left to the implementation.
            [Description("The port number of the URI.")]
            get;
            set;
        }

        #endregion

        #region Prefix

        /// <summary>A scheme name followed by a colon. An empty string if there is no scheme.</summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string Prefix
        {
            // Prefix is the scheme plus a colon, for example "http:". It is the empty string when
            // there is no scheme.
            [Description("A scheme name followed by a colon. An empty string if there is no scheme.")]
            get;
            // The parameter is marked CanBeNull for annotation purposes only. The InvalidValue
            // attribute on the property declares that null throws ArgumentNullException.
            [param: CanBeNull]
            set;
        }

        #endregion

        #region Query

        /// <summary>The query information included in the URI.</summary>
        [CanBeNull]
        string Query
        {
            [Description("The query information included in the URI.")]
            get;
            set;
        }

        #endregion

        #region Scheme

        /// <summary>The scheme name of the URI.</summary>
        [CanBeNull]
        [ValueDomain(typeof(UriSchemeValueDomain))]
        string Scheme
        {
            // The ValueDomain attribute restricts the scheme to the URI scheme domain.
            [Description("The scheme name of the URI.")]
            get;
            // The setter may throw ArgumentException, presumably for values outside that domain.
            // Callers from script should be ready for the failure.
            [Throws(typeof(ArgumentException))]
            set;
        }

        #endregion

        #region UserName

        /// <summary>The user name associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!</summary>
        [CanBeNull]
        string UserName
        {
            [Description("The user name associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!")]
            get;
            set;
        }

        #endregion

        #region NetworkSecurity

        /// <summary>Security settings used when connecting to the endpoint.</summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        NetworkSecurity NetworkSecurity
        {
            // The getter is declared to throw nothing and never to return null, so callers may
            // read it without checks.
            [Description("Security settings used when connecting to the endpoint.")]
            [ThrowsNothing]
            get;
            // Assigning null throws ArgumentNullException. To change the security settings, assign
            // a non-null NetworkSecurity object.
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        #endregion
    }

    #endregion
}
