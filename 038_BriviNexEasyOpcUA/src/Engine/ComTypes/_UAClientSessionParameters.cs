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
    using BriviNex.BaseLib.IdentityModel.User;

    #endregion

    /// <summary>
    /// Contains parameters that influence the behavior of the component on the session level.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UAClientSessionParametersContract))]
    [Guid("A09524BA-9DE2-4447-99FC-01C4985F7C4D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Description("Contains parameters that influence the behavior of the component on the session level.")]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [InterfaceKind(ComInterfaceKind.Customer)]
    public interface _UAClientSessionParameters
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)] // Default indexed property. Useful for Visual Basic 6 scripting, for example.
        [CanBeNull]
        string DisplayString
        {
            // The Description attribute sits on the accessor rather than the property, so
            // scripting and design tools read it from the getter; dispatch id zero makes this the
            // default member that COM clients get when they use the object itself as a value.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A clone of the object.</returns>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName
        {
            // The getter is marked never null while the setter accepts null, so an implementation
            // has to turn a null assignment into an empty string.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            // Null is allowed here only on the way in; callers reading the property back should
            // expect an empty string instead of null.
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Maximum number of acknowledged sequence numbers kept on the client.
        /// </summary>
        int AcknowledgedMessagesLimit
        {
            // This is a count of sequence numbers, not a time, unlike the millisecond settings
            // further down.
            [Description("Maximum number of acknowledged sequence numbers kept on the client.")]
            get;
            set;
        }

        /// <summary>
        /// Determines whether the component can interact with the user when checking the host name in the endpoint URL with the domain names in the server certificate.
        /// </summary>
        bool AllowEndpointDomainPrompt
        {
            // This only matters when CheckEndpointDomain is on, because the prompt concerns the
            // result of that same comparison.
            [Description("Determines whether the component can interact with the user when checking the host name in the endpoint URL with the domain names in the server certificate.")]
            get;
            set;
        }

        /// <summary>
        /// Determines which server certificates are accepted.
        /// </summary>
        [NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        UACertificateAcceptancePolicy CertificateAcceptancePolicy
        {
            // The test attribute lists null as an invalid value that raises ArgumentNullException,
            // so a policy object must always be assigned.
            [Description("Determines which server certificates are accepted.")]
            get;
            set;
        }

        /// <summary>
        /// Check the available sequence numbers in the Publish or Republish response.
        /// </summary>
        bool CheckAvailableSequenceNumbers
        {
            [Description("Check the available sequence numbers in the Publish or Republish response.")]
            get;
            set;
        }

        /// <summary>
        /// Check that browse results.
        /// </summary>
        bool CheckBrowseResults
        {
            // The description is worded as the tools show it; change it together with the summary
            // above so both stay the same.
            [Description("Check that browse results.")]
            get;
            set;
        }

        /// <summary>
        /// Check that the host name in the endpoint URL matches with the domain names in the server certificate.
        /// </summary>
        bool CheckEndpointDomain
        {
            // AllowEndpointDomainPrompt decides whether a mismatch found here may be put to the
            // user.
            [Description("Check that the host name in the endpoint URL matches with the domain names in the server certificate.")]
            get;
            set;
        }

        /// <summary>
        /// Check the notification message in Publish or Republish responses.
        /// </summary>
        bool CheckNotificationMessage
        {
            [Description("Check the notification message in Publish or Republish responses.")]
            get;
            set;
        }

        /// <summary>
        /// Check the session ID.
        /// </summary>
        bool CheckSessionId
        {
            [Description("Check the session ID.")]
            get;
            set;
        }

        /// <summary>
        /// A timeout for closing the session (in milliseconds).
        /// </summary>
        int CloseTimeout
        {
            // In milliseconds, like every int timeout and interval in this interface.
            [Description("A timeout for closing the session (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// The types of vendor-specific diagnostics to be returned by the server in the responses.
        /// </summary>
        UADiagnosticsMasks DiagnosticsMasks
        {
            // A flags value; several diagnostic kinds can be combined in one setting.
            [Description("The types of vendor-specific diagnostics to be returned by the server in the responses.")]
            get;
            set;
        }

        /// <summary>
        /// Configures checks on an endpoint description.
        /// </summary>
        [NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        UAEndpointDescriptionChecks EndpointDescriptionChecks
        {
            // Assigning null raises ArgumentNullException, as the test attribute declares; change
            // the object's own flags instead of clearing it.
            [Description("Configures checks on an endpoint description.")]
            get;
            set;
        }

        /// <summary>
        /// Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.
        /// </summary>
        [NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        UAEndpointSelectionPolicy EndpointSelectionPolicy
        {
            // Null is rejected with ArgumentNullException; the policy object is what this session
            // uses to pick an endpoint.
            [Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
            get;
            set;
        }

        /// <summary>
        /// A timeout for endpoint selection (in milliseconds).
        /// </summary>
        int EndpointSelectionTimeout
        {
            // In milliseconds, and separate from SessionConnectTimeout, so picking an endpoint and
            // connecting to it each get their own limit.
            [Description("A timeout for endpoint selection (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// How frequently the server is pinged to see if communication is still working (in milliseconds).
        /// </summary>
        int KeepAliveInterval
        {
            [Description("How frequently the server is pinged to see if communication is still working (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// Keep alive interval used when a debugger is attached (in milliseconds).
        /// </summary>
        int KeepAliveIntervalDebug
        {
            // Used in place of KeepAliveInterval only while a debugger is attached, so pausing at
            // a breakpoint does not have to count as a lost connection.
            [Description("Keep alive interval used when a debugger is attached (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// Locale id to be used by the server for localized strings.
        /// </summary>
        [NotNull]
        string LocaleId
        {
            // Like StandardName, null may be assigned but the getter is declared never to return
            // null.
            [Description("Locale id to be used by the server for localized strings.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Maximum of references the server has to return per browse node, or zero for no limitation.
        /// </summary>
        int MaximumReferencesPerBrowseNode
        {
            // Zero is a valid value and means no limit, not "return no references".
            [Description("Maximum of references the server has to return per browse node, or zero for no limitation.")]
            get;
            set;
        }

        /// <summary>
        /// Maximum number of messages kept that are not OK to receive again.
        /// </summary>
        int PendingMessagesLimit
        {
            // A count of messages, not a time value.
            [Description("Maximum number of messages kept that are not OK to receive again.")]
            get;
            set;
        }

        /// <summary>
        /// Enforces that the server must provide software certificates matching the product URIs.
        /// </summary>
        bool RequireMatchingServerSoftwareCertificates
        {
            [Description("Enforces that the server must provide software certificates matching the product URIs.")]
            get;
            set;
        }

        /// <summary>
        /// Enforce that the server returns a non-empty signature.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "NonEmpty")]
        bool RequireNonEmptyServerSignature
        {
            // The suppression only quiets the naming rule about the compound word "NonEmpty" in
            // the member name.
            [Description("Enforce that the server returns a non-empty signature.")]
            get;
            set;
        }

        /// <summary>
        /// Enforce that the endpoints returned by the server when creating a session match those returned from the discovery endpoint.
        /// </summary>
        bool RequireServerEndpointsMatchDiscovery
        {
            // Pairs with UpdateEndpointBeforeConnect; both compare the session endpoints against
            // what the discovery endpoint returns.
            [Description("Enforce that the endpoints returned by the server when creating a session match those returned from the discovery endpoint.")]
            get;
            set;
        }

        /// <summary>
        /// Enforce that the server provides the source and/or server timestamps as requested.
        /// </summary>
        bool RequireTimestampsAsRequested
        {
            [Description("Enforce that the server provides the source and/or server timestamps as requested.")]
            get;
            set;
        }

        /// <summary>
        /// Enforce that the server provides a unique authentication token.
        /// </summary>
        bool RequireUniqueAuthenticationToken
        {
            [Description("Enforce that the server provides a unique authentication token.")]
            get;
            set;
        }

        /// <summary>
        /// Enforce that the server provides a unique server nonce.
        /// </summary>
        bool RequireUniqueServerNonce
        {
            [Description("Enforce that the server provides a unique server nonce.")]
            get;
            set;
        }

        /// <summary>
        /// Enforce that the server provides a valid authentication token.
        /// </summary>
        bool RequireValidAuthenticationToken
        {
            [Description("Enforce that the server provides a valid authentication token.")]
            get;
            set;
        }

        /// <summary>
        /// Enforce that the server provides a valid server nonce.
        /// </summary>
        bool RequireValidServerNonce
        {
            [Description("Enforce that the server provides a valid server nonce.")]
            get;
            set;
        }

        /// <summary>
        /// A delay before the component will try to reconnect the session (in milliseconds).
        /// </summary>
        int RetrialDelay
        {
            // In milliseconds; the subscription has its own RetrialDelay, so the two reconnect
            // delays are set apart.
            [Description("A delay before the component will try to reconnect the session (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// Sanitize the reference descriptions (from browsing).
        /// </summary>
        bool SanitizeReferenceDescriptions
        {
            [Description("Sanitize the reference descriptions (from browsing).")]
            get;
            set;
        }

        /// <summary>
        /// Determines whether the component will automatically attempt to select the best endpoint.
        /// </summary>
        bool SelectBestEndpoint
        {
            [Description("Determines whether the component will automatically attempt to select the best endpoint.")]
            get;
            set;
        }

        /// <summary>
        /// A session connect timeout (in milliseconds).
        /// </summary>
        int SessionConnectTimeout
        {
            [Description("A session connect timeout (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// A session timeout (in milliseconds).
        /// </summary>
        int SessionTimeout
        {
            // SessionTimeout is a requested value, and ShortestAllowedRevisedSessionTimeout below
            // sets the lowest revised value that is still accepted.
            [Description("A session timeout (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// Shortest allowed revised session timeout (in milliseconds).
        /// </summary>
        double ShortestAllowedRevisedSessionTimeout
        {
            // This is a double, unlike the int timeouts, which matches a session timeout the
            // server may revise into a fractional number of milliseconds.
            [Description("Shortest allowed revised session timeout (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// Whether to update the endpoint description with information from the server's discovery endpoint.
        /// </summary>
        bool UpdateEndpointBeforeConnect
        {
            // Related to RequireServerEndpointsMatchDiscovery, which checks the endpoints that
            // come back when the session is created.
            [Description("Whether to update the endpoint description with information from the server's discovery endpoint.")]
            get;
            set;
        }

        /// <summary>
        /// Specifies user's identity, using one or more user token infos.
        /// </summary>
        [NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos")]
        UserIdentity UserIdentity
        {
            // Null raises ArgumentNullException, as declared by the test attribute.
            [Description("Specifies user's identity, using one or more user token infos.")]
            get;
            set;
        }

        /// <summary>
        /// When writing to nodes of OPC UA data type Integer or UInteger and the type is not given explicitly, use the narrowest type available.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UInteger")]
        bool WriteNarrowestIntegerType
        {
            // Applies only when the caller gives no explicit type for a node whose data type is
            // Integer or UInteger.
            [Description("When writing to nodes of OPC UA data type Integer or UInteger and the type is not given explicitly, use the narrowest type available.")]
            get;
            set;
        }

        /// <summary>
        /// When writing to nodes of OPC UA data type Number and the type is not given explicitly, use the narrowest type available.
        /// </summary>
        bool WriteNarrowestRealType
        {
            // The Number counterpart of WriteNarrowestIntegerType, used likewise only when no type
            // is given explicitly.
            [Description("When writing to nodes of OPC UA data type Number and the type is not given explicitly, use the narrowest type available.")]
            get;
            set;
        }
    }
}
