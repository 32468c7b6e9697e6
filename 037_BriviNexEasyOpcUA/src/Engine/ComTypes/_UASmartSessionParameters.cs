/*
 * Declares the COM interface for session settings at the smart session level. It carries every
 * member of the enhanced session interface plus DormancyPeriod, its double form, and HoldPeriod,
 * which set how long a session is kept after it disconnects or is released. Unlike the two other
 * interfaces, it derives from IUnknown only, so callers bind through the vtable, and name-based
 * IDispatch calls do not reach it through this interface. As elsewhere, Clone copies the settings
 * and Reset restores the defaults.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.IdentityModel.User;
using BriviNex.BaseLib.Testing;
// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    /// <summary>
    /// Contains parameters that influence the behavior of the component on the smart session level.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains parameters that influence the behavior of the component on the smart session level.")]
    [Guid("2056DFDF-FEF9-41D7-9A27-C580BAA7D5B1")]
    [InterfaceKind(ComInterfaceKind.Class)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAEnhancedSessionParameters))]
    // ReSharper disable once ArrangeNamespaceBody
    public interface _UASmartSessionParameters
    {
        /// <summary>
        /// Declaration order fixes the vtable slots under this Guid. OperationTimeout here comes
        /// before MaximumReferencesPerBrowseNode, the reverse of the enhanced interface, so slot
        /// positions must not be assumed equal across the two.
        /// </summary>
        [CanBeNull]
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
        /// DispId 0 is the automation id of the default member. Here it marks DisplayString, which
        /// is tied to object.ToString.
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
        /// The getter yields an empty string, never null, when no preset matches. The setter
        /// accepts null and is declared to throw ArgumentException.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [ThrowsNothing]
            get;
            [CanBeNull]
            [Throws(typeof(ArgumentException))]
            set;
        }

        /// <summary>
        /// This is a count of acknowledged sequence numbers, not a duration. PendingMessagesLimit
        /// is likewise a count.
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

        bool AlwaysPreselectEndpoint
        {
            [Description("Determines whether the component will always attempt to select the best endpoint before creating the session.")]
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
        /// Every int millisecond value here can hold at most 2,147,483,647 ms, about 24.8 days.
        /// DormancyPeriod is a long for a larger range.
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

        /// <summary>
        /// Assigning null is declared to throw ArgumentNullException, the same as for
        /// EndpointDescriptionChecks and UserIdentity.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UAEndpointSelectionPolicy EndpointSelectionPolicy
        {
            [Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
            get;
            set;
        }

        int EndpointSelectionTimeout
        {
            [Description("A timeout for endpoint selection (in milliseconds).")]
            get;
            set;
        }

        int KeepAliveInterval
        {
            [Description("How frequently the server is pinged to see if communication is still working (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// According to the descriptions, the Debug variants of the keep-alive interval and session
        /// timeout apply when a debugger is attached. The engine's DebuggerDetectionOverride can
        /// force either case.
        /// </summary>
        int KeepAliveIntervalDebug
        {
            [Description("Keep alive interval used when a debugger is attached (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// The getter is annotated never to return null, even though the setter accepts null.
        /// </summary>
        [NotNull]
        string LocaleId
        {
            [Description("Locale id to be used by the server for localized strings.")]
            get;
            [CanBeNull]
            set;
        }

        int OperationTimeout
        {
            [Description("Timeout used when sending requests (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// Zero removes the limit. For example, 50 caps the server at 50 references for each
        /// browsed node.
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

        /// <summary>
        /// Reuse of a preselected endpoint is bounded by this period, which ties it to
        /// AlwaysPreselectEndpoint.
        /// </summary>
        int PreselectedEndpointValidityPeriod
        {
            [Description("Determines for how long it is possible to reuse a previously preselected endpoint.")]
            get;
            set;
        }

        /// <summary>
        /// Each Require flag makes the client insist on one property of the server's responses or
        /// credentials.
        /// </summary>
        bool RequireMatchingServerSoftwareCertificates
        {
            [Description("Enforces that the server must provide software certificates matching the product URIs.")]
            get;
            set;
        }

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

        int SessionConnectTimeout
        {
            [Description("A session connect timeout (in milliseconds).")]
            get;
            set;
        }

        int SessionTimeout
        {
            [Description("A session timeout (in milliseconds).")]
            get;
            set;
        }

        int SessionTimeoutDebug
        {
            [Description("A session timeout used when a debugger is attached (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// This value is a double, unlike its int neighbours, and gives the lowest accepted session
        /// timeout after revision.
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
        /// The identity holds one or more user token infos, and null is declared invalid.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UserIdentity UserIdentity
        {
            [Description("Specifies user's identity, using one or more user token infos.")]
            get;
            set;
        }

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

        /// <summary>
        /// Reset overwrites this object in place. Clone first to keep the earlier settings.
        /// </summary>
        [Description("Sets the object properties back to their defaults.")]
        void Reset();

        bool EnableStatusSubscription
        {
            [Description("Determines whether the server status monitoring subscription will be enabled.")]
            get;
            set;
        }

        /// <summary>
        /// Unlike the enhanced interface, these two setters carry no declared
        /// ArgumentOutOfRangeException.
        /// </summary>
        int ServerShutdownRetrialDelay
        {
            [Description("Retrial delay after server shutdown (in milliseconds).")]
            get;
            set;
        }

        int StatusSubscriptionSamplingInterval
        {
            [Description("How frequently the client samples the server status information (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// As a long, this millisecond period can far exceed the int range. For example, 86,400,000
        /// ms keeps a disconnected session's data for at least one day.
        /// </summary>
        long DormancyPeriod
        {
            [Description("After a session object is disconnected, its data will be maintained in memory at least for the time period specified here. In milliseconds.")]
            get;
            set;
        }

        /// <summary>
        /// This presents the same period as DormancyPeriod, typed as double. A double holds whole
        /// numbers exactly only up to 2^53, so very large long values may not round-trip. The
        /// setter is declared to throw ArgumentOutOfRangeException, and the getter never throws.
        /// </summary>
        double DormancyPeriodDouble
        {
            [Description("After a session object is disconnected, its data will be maintained in memory at least for the time period specified here. In milliseconds. Expressed as Double.")]
            [ThrowsNothing]
            get;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// HoldPeriod starts when a session object is released, whereas DormancyPeriod starts when
        /// it is disconnected. It is an int, so it is limited to about 24.8 days.
        /// </summary>
        int HoldPeriod
        {
            [Description("After a session object is released, it will be maintained at least for the time period specified here. In milliseconds.")]
            get;
            set;
        }
    }
}
