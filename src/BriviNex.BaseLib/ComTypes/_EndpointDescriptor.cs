/*
 * Declares the COM-visible, IUnknown-based contract for an endpoint descriptor. It covers a URI
 * split into settable parts (scheme, user info, host, port, path, query and fragment), combined
 * views described as joining those parts (UrlString, SchemeAndAuthority, PathAndQuery,
 * DescriptorString), aliasing, and the network security used to connect. Because the interface is
 * IUnknown-based, COM clients bind by vtable slot, so the declaration order of the members is part
 * of the binary contract.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComTypes;

/// <summary>
/// The fixed Guid is the interface identity COM clients ask for. If the member list changes under
/// the same Guid, clients built against a different layout call the wrong slots.
/// </summary>
[ComVisible(true)]
[Description("Contains data defining an endpoint.")]
[Guid("918A5091-6735-41E0-985B-9C8114B50BFF")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_ResourceDescriptor))]
public interface _EndpointDescriptor
{
    // _Object
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();
    /// <summary>
    /// Object members are redeclared with new so that they take slots in this COM vtable, because
    /// COM clients can only call methods that the interface itself declares.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    new bool Equals([CanBeNull] object obj);
    [Description("Returns a hash code for the current object.")]
    new int GetHashCode();
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new Type GetType();
    /// <summary>
    /// DispId 0 marks DisplayString as the default member in the type library, and the
    /// ImplementedThrough attribute names Object.ToString as its implementation.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    // ----------------------------------------------------------------------

    [NotNull]
    string AliasName { [Description("Name of the alias to be used in place of this object. Empty string if the object is not aliased.")] get; [param: CanBeNull]set; }

    bool IsAliased { [Description("Determines whether this object is aliased.")] get; }

    [CanBeNull]
    string Authority { [Description("An authority part of the resource URI.")] get; set; }

    /// <summary>
    /// Like AliasName, UrlString and Prefix, this getter is declared never null while its setter
    /// accepts null.
    /// </summary>
    [NotNull]
    string DescriptorString { [Description("A string that represents the resource descriptor or its relevant parts.")] get; [param: CanBeNull]set; }

    [CanBeNull]
    string? PathAndQuery { [Description(@"Gets the concatenated Path and Query properties.")] get; set; }

    [CanBeNull]
    string? SchemeAndAuthority { [Description(@"Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.")] get; set; }

    [CanBeNull]
    string? UserInfo { [Description("Gets the UserName and Password properties separated by a colon (:). Not normally used with OPC UA - see the documentation!")] get; set; }

    [NotNull]
    string UrlString { [Description("A URL string of the resource.")] get; [param: CanBeNull]set; }

    [CanBeNull]
    string Fragment { [Description("The fragment portion of the URI.")] get; set; }

    [CanBeNull]
    [ValueDomain(typeof(Networking.ValueDomains.DnsComputerNameValueDomain))]
    string? Host { [Description("The Domain Name System (DNS) host name or IP address of a server.")] get; set; }

    bool IsNull { [Description("Determines whether the resource descriptor is null.")] get; }

    [CanBeNull]
    string? Password { [Description("The password associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!")] get; set; }

    [CanBeNull]
    string? Path { [Description("The path to the resource referenced by the URI.")] get; set; }

    /// <summary>
    /// Port is a plain int with no null state, unlike the string parts of the URI.
    /// </summary>
    int Port { [Description("The port number of the URI.")] get; set; }

    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    string Prefix { [Description("A scheme name followed by a colon. An empty string if there is no scheme.")] get; [param: CanBeNull]set; }

    [CanBeNull]
    string? Query { [Description("The query information included in the URI.")] get; set; }

    /// <summary>
    /// The setter is declared to throw ArgumentException, and its values are tied to
    /// UriSchemeValueDomain.
    /// </summary>
    [CanBeNull]
    [ValueDomain(typeof(ValueDomains.UriSchemeValueDomain))]
    string? Scheme { [Description("The scheme name of the URI.")] get; [Throws(typeof(ArgumentException))] set; }

    [CanBeNull]
    string? UserName { [Description("The user name associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!")] get; set; }

    /// <summary>
    /// Unlike the string properties, this setter declares ArgumentNullException for null instead of
    /// accepting it, and its getter is marked as never throwing.
    /// </summary>
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    Security.NetworkSecurity NetworkSecurity { [Description("Security settings used when connecting to the endpoint.")] [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] set; }
}
