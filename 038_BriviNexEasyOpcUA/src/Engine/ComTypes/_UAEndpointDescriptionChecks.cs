namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    #region Used Namespaces

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.ComponentModel;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;

    #endregion

    /// <summary>
    /// Configures checks on an endpoint description.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UAEndpointDescriptionChecksContract))]
    [Guid("DC62DE51-E00E-449B-879C-920F16E4B4A3")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Description("Configures checks on an endpoint description.")]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [InterfaceKind(ComInterfaceKind.Customer)]
    public interface _UAEndpointDescriptionChecks
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        System.Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)] // Default indexed property. Useful for Visual Basic 6 scripting, for example.
        [CanBeNull]
        string DisplayString
        {
            // Unlike the session and subscription interfaces, this one has no InterfaceIsDual
            // attribute, so it uses the default COM interface type.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            // Null may be assigned, but the getter is declared never to return null.
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Check the endpoint URL.
        /// </summary>
        bool CheckEndpointUrl
        {
            // Each Check flag here turns on one check of the endpoint description, one field at a
            // time.
            [Description("Check the endpoint URL.")]
            get;
            set;
        }

        /// <summary>
        /// Check the server application description.
        /// </summary>
        bool CheckServerApplication
        {
            [Description("Check the server application description.")]
            get;
            set;
        }

        /// <summary>
        /// Check the server certificate.
        /// </summary>
        bool CheckServerCertificate
        {
            [Description("Check the server certificate.")]
            get;
            set;
        }

        /// <summary>
        /// Check the security mode.
        /// </summary>
        bool CheckSecurityMode
        {
            [Description("Check the security mode.")]
            get;
            set;
        }

        /// <summary>
        /// Check the security policy URI.
        /// </summary>
        bool CheckSecurityPolicyUri
        {
            [Description("Check the security policy URI.")]
            get;
            set;
        }

        /// <summary>
        /// Check the user identity tokens.
        /// </summary>
        bool CheckUserIdentityTokens
        {
            [Description("Check the user identity tokens.")]
            get;
            set;
        }

        /// <summary>
        /// Check the transport profile URI.
        /// </summary>
        bool CheckTransportProfileUri
        {
            [Description("Check the transport profile URI.")]
            get;
            set;
        }

        /// <summary>
        /// Enforces that the host name in the endpoint URL returned by the server must match with the domain names in the server certificate.
        /// </summary>
        bool RequireHostMatchCertificate
        {
            // Compares the endpoint URL from the server's description; CheckEndpointDomain at
            // session level does the same comparison for the session's endpoint.
            [Description("Enforces that the host name in the endpoint URL returned by the server must match with the domain names in the server certificate.")]
            get;
            set;
        }

        /// <summary>
        /// Enforce that the server provides a valid server nonce.
        /// </summary>
        bool RequireValidDiscoveryUrls
        {
            // The description talks about a server nonce while the member is about discovery URLs;
            // the text is shown to tools as written.
            [Description("Enforce that the server provides a valid server nonce.")]
            get;
            set;
        }

        /// <summary>
        /// Match URLs strictly.
        /// </summary>
        bool UseStrictUrlMatch
        {
            // Changes how URLs are compared when CheckEndpointUrl is on.
            [Description("Match URLs strictly.")]
            get;
            set;
        }
    }
}
