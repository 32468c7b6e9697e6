using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.IdentityModel.User;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    /// <summary>
    /// Contains parameters that influence the behavior of the component on the smart session level.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("Contains parameters that influence the behavior of the component on the smart session level.")]
    [MembersFrom(typeof(_UAEnhancedSessionParameters))]
    [Guid("2056DFDF-FEF9-41D7-9A27-C580BAA7D5B1")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ContractClass(typeof(_UASmartSessionParametersContract))]
    [InterfaceKind(ComInterfaceKind.NoAutomation)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UASmartSessionParameters
    {
        #region Non-interface members

        #region Object and Value types basic functionality

        /// <summary>
        /// Gets the <see cref="T:System.Type"/> of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        ///   </returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        Type GetType();

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        /// <returns>
        /// The human readable string representation of the current object.
        ///   </returns>
        [DispId(0)] // DISPID_VALUE
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        ///   </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [return: NotNull]
        Object Clone();

        #endregion

        #endregion

        #region Public properties

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Maximum number of acknowledged sequence numbers kept on the client.
        /// </summary>
        int AcknowledgedMessagesLimit { [Description("Maximum number of acknowledged sequence numbers kept on the client.")] get; set; }

        /// <summary>
        /// Determines whether the component can interact with the user when checking the host name in the endpoint URL with the domain names in the server certificate.
        /// </summary>
        bool AllowEndpointDomainPrompt { [Description("Determines whether the component can interact with the user when checking the host name in the endpoint URL with the domain names in the server certificate.")] get; set; }

        /// <summary>
        /// Determines which server certificates are accepted.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UACertificateAcceptancePolicy CertificateAcceptancePolicy { [Description("Determines which server certificates are accepted.")] get; set; }

        /// <summary>
        /// Check the available sequence numbers in the Publish or Republish response.
        /// </summary>
        bool CheckAvailableSequenceNumbers { [Description("Check the available sequence numbers in the Publish or Republish response.")] get; set; }

        /// <summary>
        /// Check that browse results.
        /// </summary>
        bool CheckBrowseResults { [Description("Check that browse results.")] get; set; }

        /// <summary>
        /// Check that the host name in the endpoint URL matches with the domain names in the server certificate.
        /// </summary>
        bool CheckEndpointDomain { [Description("Check that the host name in the endpoint URL matches with the domain names in the server certificate.")] get; set; }

        /// <summary>
        /// Check the notification message in Publish or Republish responses.
        /// </summary>
        bool CheckNotificationMessage { [Description("Check the notification message in Publish or Republish responses.")] get; set; }

        /// <summary>
        /// Check the session ID.
        /// </summary>
        bool CheckSessionId { [Description("Check the session ID.")] get; set; }

        /// <summary>
        /// A timeout for closing the session (in milliseconds).
        /// </summary>
        int CloseTimeout { [Description("A timeout for closing the session (in milliseconds).")] get; set; }

        /// <summary>
        /// The types of vendor-specific diagnostics to be returned by the server in the responses.
        /// </summary>
        UADiagnosticsMasks DiagnosticsMasks { [Description("The types of vendor-specific diagnostics to be returned by the server in the responses.")] get; set; }

        /// <summary>
        /// Configures checks on an endpoint description.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UAEndpointDescriptionChecks EndpointDescriptionChecks { [Description("Configures checks on an endpoint description.")] get; set; }

        /// <summary>
        /// Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UAEndpointSelectionPolicy EndpointSelectionPolicy { [Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")] get; set; }

        /// <summary>
        /// A timeout for endpoint selection (in milliseconds).
        /// </summary>
        int EndpointSelectionTimeout { [Description("A timeout for endpoint selection (in milliseconds).")] get; set; }

        /// <summary>
        /// How frequently the server is pinged to see if communication is still working (in milliseconds).
        /// </summary>
        int KeepAliveInterval { [Description("How frequently the server is pinged to see if communication is still working (in milliseconds).")] get; set; }

        /// <summary>
        /// Keep alive interval used when a debugger is attached (in milliseconds).
        /// </summary>
        int KeepAliveIntervalDebug { [Description("Keep alive interval used when a debugger is attached (in milliseconds).")] get; set; }

        /// <summary>
        /// Locale id to be used by the server for localized strings.
        /// </summary>
        [NotNull]
        string LocaleId { [Description("Locale id to be used by the server for localized strings.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Maximum of references the server has to return per browse node, or zero for no limitation.
        /// </summary>
        int MaximumReferencesPerBrowseNode { [Description("Maximum of references the server has to return per browse node, or zero for no limitation.")] get; set; }

        /// <summary>
        /// Maximum number of messages kept that are not OK to receive again.
        /// </summary>
        int PendingMessagesLimit { [Description("Maximum number of messages kept that are not OK to receive again.")] get; set; }

        /// <summary>
        /// Enforces that the server must provide software certificates matching the product URIs.
        /// </summary>
        bool RequireMatchingServerSoftwareCertificates { [Description("Enforces that the server must provide software certificates matching the product URIs.")] get; set; }

        /// <summary>
        /// Enforce that the server returns a non-empty signature.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "NonEmpty")]
        bool RequireNonEmptyServerSignature { [Description("Enforce that the server returns a non-empty signature.")] get; set; }

        /// <summary>
        /// Enforce that the endpoints returned by the server when creating a session match those returned from the discovery endpoint.
        /// </summary>
        bool RequireServerEndpointsMatchDiscovery { [Description("Enforce that the endpoints returned by the server when creating a session match those returned from the discovery endpoint.")] get; set; }

        /// <summary>
        /// Enforce that the server provides the source and/or server timestamps as requested.
        /// </summary>
        bool RequireTimestampsAsRequested { [Description("Enforce that the server provides the source and/or server timestamps as requested.")] get; set; }

        /// <summary>
        /// Enforce that the server provides a unique authentication token.
        /// </summary>
        bool RequireUniqueAuthenticationToken { [Description("Enforce that the server provides a unique authentication token.")] get; set; }

        /// <summary>
        /// Enforce that the server provides a unique server nonce.
        /// </summary>
        bool RequireUniqueServerNonce { [Description("Enforce that the server provides a unique server nonce.")] get; set; }

        /// <summary>
        /// Enforce that the server provides a valid authentication token.
        /// </summary>
        bool RequireValidAuthenticationToken { [Description("Enforce that the server provides a valid authentication token.")] get; set; }

        /// <summary>
        /// Enforce that the server provides a valid server nonce.
        /// </summary>
        bool RequireValidServerNonce { [Description("Enforce that the server provides a valid server nonce.")] get; set; }

        /// <summary>
        /// A delay before the component will try to reconnect the session (in milliseconds).
        /// </summary>
        int RetrialDelay { [Description("A delay before the component will try to reconnect the session (in milliseconds).")] get; set; }

        /// <summary>
        /// Sanitize the reference descriptions (from browsing).
        /// </summary>
        bool SanitizeReferenceDescriptions { [Description("Sanitize the reference descriptions (from browsing).")] get; set; }

        /// <summary>
        /// Determines whether the component will automatically attempt to select the best endpoint.
        /// </summary>
        bool SelectBestEndpoint { [Description("Determines whether the component will automatically attempt to select the best endpoint.")] get; set; }

        /// <summary>
        /// A session connect timeout (in milliseconds).
        /// </summary>
        int SessionConnectTimeout { [Description("A session connect timeout (in milliseconds).")] get; set; }

        /// <summary>
        /// A session timeout (in milliseconds).
        /// </summary>
        int SessionTimeout { [Description("A session timeout (in milliseconds).")] get; set; }

        /// <summary>
        /// Shortest allowed revised session timeout (in milliseconds).
        /// </summary>
        double ShortestAllowedRevisedSessionTimeout { [Description("Shortest allowed revised session timeout (in milliseconds).")] get; set; }

        /// <summary>
        /// Whether to update the endpoint description with information from the server's discovery endpoint.
        /// </summary>
        bool UpdateEndpointBeforeConnect { [Description("Whether to update the endpoint description with information from the server's discovery endpoint.")] get; set; }

        /// <summary>
        /// Specifies user's identity, using one or more user token infos.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos")]
        UserIdentity UserIdentity { [Description("Specifies user's identity, using one or more user token infos.")] get; set; }

        /// <summary>
        /// When writing to nodes of OPC UA data type Integer or UInteger and the type is not given explicitly, use the narrowest type available.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UInteger")]
        bool WriteNarrowestIntegerType { [Description("When writing to nodes of OPC UA data type Integer or UInteger and the type is not given explicitly, use the narrowest type available.")] get; set; }

        /// <summary>
        /// When writing to nodes of OPC UA data type Number and the type is not given explicitly, use the narrowest type available.
        /// </summary>
        bool WriteNarrowestRealType { [Description("When writing to nodes of OPC UA data type Number and the type is not given explicitly, use the narrowest type available.")] get; set; }
        
        /// <summary>
        /// Retrial delay after server shutdown (in milliseconds).
        /// </summary>
        int ServerShutdownRetrialDelay { [Description("Retrial delay after server shutdown (in milliseconds).")] get; set; }

        /// <summary>
        /// How frequently the client samples the server status information (in milliseconds).
        /// </summary>
        int StatusSubscriptionSamplingInterval { [Description("How frequently the client samples the server status information (in milliseconds).")] get; set; }

        /// <summary>
        /// After a session object is released, it will be maintained at least for the time period specified here. In milliseconds.
        /// </summary>
        int HoldPeriod { [Description("After a session object is released, it will be maintained at least for the time period specified here. In milliseconds.")] get; set; }

        #endregion
    }
}
