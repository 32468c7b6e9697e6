/*
 * Declares the dual COM interface through which COM and Automation clients read and change the
 * enhanced-session settings of an OPC UA client. These settings are timeouts and delays in
 * milliseconds, message limits, certificate and endpoint policies, and a set of Check and Require
 * switches that turn validation of server behavior on or off. The interface holds no logic and
 * needs no particular call order. Each setting is a plain get/set pair whose Description sits on
 * the getter, so the help text shows up in type-library browsers. The first members expose
 * object-level operations (GetType, DisplayString, Clone, StandardName) through the interface.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    /// <summary>
    /// Contains parameters that influence the behavior of the component on the enhanced session level.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UAEnhancedSessionParametersContract))]
    [Description("Contains parameters that influence the behavior of the component on the enhanced session level.")]
    [Guid("2EAA2DB0-9563-4509-8E3B-42DD933A6B59")]
    [InterfaceKind(ComInterfaceKind.ClassInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_UAClientSessionParameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UAEnhancedSessionParameters
    {
        /// <summary>
        /// GetType is declared on the interface because a COM client sees only interface members,
        /// so without it the runtime type could not be queried this way; CA1716 is suppressed
        /// because GetType is also a Visual Basic keyword.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// Dispatch ID zero makes this read-only property the default member, so late-bound clients
        /// that use the object itself as a value get this string.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The copy is returned as object rather than as this interface, so callers must cast it
        /// before touching its settings.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// The getter is annotated never to return null while the setter accepts null, so readers
        /// need no null check even after null was assigned.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// AcknowledgedMessagesLimit and PendingMessagesLimit are counts of messages, not
        /// durations, unlike most other integers in this interface.
        /// </summary>
        int AcknowledgedMessagesLimit
        {
            [Description("Maximum number of acknowledged sequence numbers kept on the client.")]
            get;
            set;
        }

        bool AllowEndpointDomainPrompt
        {
            [Description("Determines whether the component can interact with the user when checking the host name in the endpoint URL with the domain names in the server certificate.")]
            get;
            set;
        }

        /// <summary>
        /// InvalidValue pairs null with ArgumentNullException, recording that assigning null here
        /// is expected to throw; EndpointDescriptionChecks, EndpointSelectionPolicy and
        /// UserIdentity carry the same pairing, while StandardName and LocaleId accept null
        /// instead.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UACertificateAcceptancePolicy CertificateAcceptancePolicy
        {
            [Description("Determines which server certificates are accepted.")]
            get;
            set;
        }

        bool CheckAvailableSequenceNumbers
        {
            [Description("Check the available sequence numbers in the Publish or Republish response.")]
            get;
            set;
        }

        bool CheckBrowseResults
        {
            [Description("Check that browse results.")]
            get;
            set;
        }

        bool CheckEndpointDomain
        {
            [Description("Check that the host name in the endpoint URL matches with the domain names in the server certificate.")]
            get;
            set;
        }

        bool CheckNotificationMessage
        {
            [Description("Check the notification message in Publish or Republish responses.")]
            get;
            set;
        }

        bool CheckSessionId
        {
            [Description("Check the session ID.")]
            get;
            set;
        }

        /// <summary>
        /// Like the other int durations here, the value is in milliseconds, so 5000 means five
        /// seconds, and the int range caps any of them at 2147483647 ms, about 24.8 days.
        /// </summary>
        int CloseTimeout
        {
            [Description("A timeout for closing the session (in milliseconds).")]
            get;
            set;
        }

        UADiagnosticsMasks DiagnosticsMasks
        {
            [Description("The types of vendor-specific diagnostics to be returned by the server in the responses.")]
            get;
            set;
        }

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UAEndpointDescriptionChecks EndpointDescriptionChecks
        {
            [Description("Configures checks on an endpoint description.")]
            get;
            set;
        }

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UAEndpointSelectionPolicy EndpointSelectionPolicy
        {
            [Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
            get;
            set;
        }

        /// <summary>
        /// This timeout bounds the endpoint choice that EndpointSelectionPolicy and
        /// SelectBestEndpoint control; for example, 10000 allows ten seconds for it.
        /// </summary>
        int EndpointSelectionTimeout
        {
            [Description("A timeout for endpoint selection (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// KeepAliveIntervalDebug is the value described for use with a debugger attached, so the
        /// two intervals can differ; 1000 here pings the server once a second.
        /// </summary>
        int KeepAliveInterval
        {
            [Description("How frequently the server is pinged to see if communication is still working (in milliseconds).")]
            get;
            set;
        }

        int KeepAliveIntervalDebug
        {
            [Description("Keep alive interval used when a debugger is attached (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// LocaleId has the same null asymmetry as StandardName: null may be assigned, but the
        /// getter is annotated never to return null.
        /// </summary>
        [NotNull]
        string LocaleId
        {
            [Description("Locale id to be used by the server for localized strings.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Zero is the special value for no limit, so 100 would cap each browse node at 100
        /// returned references.
        /// </summary>
        int MaximumReferencesPerBrowseNode
        {
            [Description("Maximum of references the server has to return per browse node, or zero for no limitation.")]
            get;
            set;
        }

        int PendingMessagesLimit
        {
            [Description("Maximum number of messages kept that are not OK to receive again.")]
            get;
            set;
        }

        bool RequireMatchingServerSoftwareCertificates
        {
            [Description("Enforces that the server must provide software certificates matching the product URIs.")]
            get;
            set;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "NonEmpty")]
        bool RequireNonEmptyServerSignature
        {
            [Description("Enforce that the server returns a non-empty signature.")]
            get;
            set;
        }

        bool RequireServerEndpointsMatchDiscovery
        {
            [Description("Enforce that the endpoints returned by the server when creating a session match those returned from the discovery endpoint.")]
            get;
            set;
        }

        bool RequireTimestampsAsRequested
        {
            [Description("Enforce that the server provides the source and/or server timestamps as requested.")]
            get;
            set;
        }

        bool RequireUniqueAuthenticationToken
        {
            [Description("Enforce that the server provides a unique authentication token.")]
            get;
            set;
        }

        bool RequireUniqueServerNonce
        {
            [Description("Enforce that the server provides a unique server nonce.")]
            get;
            set;
        }

        bool RequireValidAuthenticationToken
        {
            [Description("Enforce that the server provides a valid authentication token.")]
            get;
            set;
        }

        bool RequireValidServerNonce
        {
            [Description("Enforce that the server provides a valid server nonce.")]
            get;
            set;
        }

        /// <summary>
        /// This delay applies to reconnecting the session; ServerShutdownRetrialDelay near the end
        /// is the separate delay used after a server shutdown.
        /// </summary>
        int RetrialDelay
        {
            [Description("A delay before the component will try to reconnect the session (in milliseconds).")]
            get;
            set;
        }

        bool SanitizeReferenceDescriptions
        {
            [Description("Sanitize the reference descriptions (from browsing).")]
            get;
            set;
        }

        bool SelectBestEndpoint
        {
            [Description("Determines whether the component will automatically attempt to select the best endpoint.")]
            get;
            set;
        }

        int SessionConnectTimeout
        {
            [Description("A session connect timeout (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// In OPC UA the server answers a requested session timeout with a revised one;
        /// ShortestAllowedRevisedSessionTimeout below is described as the shortest revised value
        /// allowed.
        /// </summary>
        int SessionTimeout
        {
            [Description("A session timeout (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// Typed double rather than int, matching the OPC UA Duration type used for the revised
        /// session timeout, so fractional milliseconds such as 1500.5 can be expressed.
        /// </summary>
        double ShortestAllowedRevisedSessionTimeout
        {
            [Description("Shortest allowed revised session timeout (in milliseconds).")]
            get;
            set;
        }

        bool UpdateEndpointBeforeConnect
        {
            [Description("Whether to update the endpoint description with information from the server's discovery endpoint.")]
            get;
            set;
        }

        /// <summary>
        /// The CX5202 suppression lets the word "infos" in the description pass the spelling check.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos")]
        BriviNex.BaseLib.IdentityModel.User.UserIdentity UserIdentity
        {
            [Description("Specifies user's identity, using one or more user token infos.")]
            get;
            set;
        }

        /// <summary>
        /// Both narrowest-type switches matter only when the caller gives no explicit type; the
        /// CX5202 suppression lets the OPC UA type name UInteger pass the spelling check.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UInteger")]
        bool WriteNarrowestIntegerType
        {
            [Description("When writing to nodes of OPC UA data type Integer or UInteger and the type is not given explicitly, use the narrowest type available.")]
            get;
            set;
        }

        bool WriteNarrowestRealType
        {
            [Description("When writing to nodes of OPC UA data type Number and the type is not given explicitly, use the narrowest type available.")]
            get;
            set;
        }

        int ServerShutdownRetrialDelay
        {
            [Description("Retrial delay after server shutdown (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// Also in milliseconds, so 1000 samples the server status once a second.
        /// </summary>
        int StatusSubscriptionSamplingInterval
        {
            [Description("How frequently the client samples the server status information (in milliseconds).")]
            get;
            set;
        }
    }
}
