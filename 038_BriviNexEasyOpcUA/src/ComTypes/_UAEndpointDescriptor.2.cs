/*
 * Declares the COM-visible view of an OPC UA server endpoint: a URL string, its parts as separate
 * read-write properties, and the network security and user identity settings used when connecting.
 * The part properties describe pieces of the same URL that UrlString holds whole. NetworkSecurity
 * and UserIdentity are annotated never null and reject null assignments, while the URL part
 * strings may be null. Argument and result conditions are kept in the class named by
 * ContractClass.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.IdentityModel.User;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA;

#endregion

// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// Contains data defining a connection to an OPC-UA Server. (Mainly, its URL string).
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
    [Guid("39E66E2C-2192-414C-86D8-41022342C186")]
    [InterfaceKind(ComInterfaceKind.Wrapper)]
    [MembersFrom(typeof(_EndpointDescriptor))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    // ReSharper restore InconsistentNaming
    [ContractClass(typeof(_UAEndpointDescriptorContract))]
    public interface _UAEndpointDescriptor
    {
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        [CanBeNull]
        string Authority
        {
            [Description("An authority part of the resource URI.")]
            get;
            set;
        }

        [CanBeNull]
        string PathAndQuery
        {
            [Description("Gets the concatenated Path and Query properties.")]
            get;
            set;
        }

        [CanBeNull]
        string SchemeAndAuthority
        {
            [Description("Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.")]
            get;
            set;
        }

        [CanBeNull]
        string UserInfo
        {
            [Description("Gets the UserName and Password properties separated by a colon (:).")]
            get;
            set;
        }

        /// <summary>
        /// The getter is annotated never null, while the setter accepts null. Code reading the URL
        /// can skip a null check, but code assigning it need not supply one.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string UrlString
        {
            [Description("A URL string of the resource.")]
            get;
            [CanBeNull]
            set;
        }

        [CanBeNull]
        string Fragment
        {
            [Description("The fragment portion of the URI.")]
            get;
            set;
        }

        [CanBeNull]
        string Host
        {
            [Description("The Domain Name System (DNS) host name or IP address of a server.")]
            get;
            set;
        }

        bool IsNull
        {
            [Description("Determines whether the resource descriptor is null.")]
            get;
        }

        [CanBeNull]
        string Password
        {
            [Description("The password associated with the user that accesses the URI.")]
            get;
            set;
        }

        [CanBeNull]
        string Path
        {
            [Description("The path to the resource referenced by the URI.")]
            get;
            set;
        }

        /// <summary>
        /// An int, not nullable, so the port has no null state. In the example URL it is 4840.
        /// </summary>
        int Port
        {
            [Description("The port number of the URI.")]
            get;
            set;
        }

        /// <summary>
        /// Read-only. For the scheme opc.tcp this is opc.tcp: with the trailing colon.
        /// </summary>
        [NotNull]
        string Prefix
        {
            [Description("A scheme name followed by a colon.")]
            get;
        }

        [CanBeNull]
        string Query
        {
            [Description("The query information included in the URI.")]
            get;
            set;
        }

        [CanBeNull]
        string Scheme
        {
            [Description("The scheme name of the URI.")]
            get;
            set;
        }

        [CanBeNull]
        string UserName
        {
            [Description("The user name associated with the user that accesses the URI.")]
            get;
            set;
        }

        /// <summary>
        /// Must always hold a settings object: null is listed as an invalid value paired with
        /// ArgumentNullException.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        NetworkSecurity NetworkSecurity
        {
            [Description("Security settings used when connecting to the endpoint.")]
            get;
            set;
        }

        /// <summary>
        /// Like NetworkSecurity, this property rejects null with ArgumentNullException and is
        /// annotated never to return null.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos")]
        UserIdentity UserIdentity
        {
            [Description("Specifies user's identity, using one or more user token infos.")]
            get;
            set;
        }
    }
}
