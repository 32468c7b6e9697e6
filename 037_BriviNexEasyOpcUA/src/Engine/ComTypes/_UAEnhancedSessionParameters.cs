/*
 * Declares the dual COM interface through which COM and automation clients read and write the
 * session-level settings of an OPC UA client. These cover timeouts and intervals in milliseconds,
 * endpoint selection and checks, consistency checks on server responses, the user identity, and
 * how untyped writes pick a numeric type. Being dual, each member is reachable both through the
 * vtable and by name through IDispatch. Clone copies a settings object, Reset returns the
 * properties to their defaults, and StandardName reports whether the current combination matches a
 * named preset.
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
    /// Contains parameters that influence the behavior of the component on the enhanced session level.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains parameters that influence the behavior of the component on the enhanced session level.")]
    [Guid("2EAA2DB0-9563-4509-8E3B-42DD933A6B59")]
    [InterfaceKind(ComInterfaceKind.Class)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_UAClientSessionParameters))]
    // ReSharper disable once ArrangeNamespaceBody
    public interface _UAEnhancedSessionParameters
    {
        /// <summary>
        /// Declaration order fixes each member's vtable slot, and the Guid identifies this layout,
        /// so early-bound clients rely on members keeping their order. The object members are
        /// redeclared because COM callers can only reach what the interface itself lists.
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
        /// DispId 0 is the default member in COM automation, so a late-bound client that reads the
        /// object as a plain value receives this string. ImplementedThrough pairs it with
        /// object.ToString.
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
        /// The getter is declared never to return null and never to throw, and it yields an empty
        /// string when no preset matches. The setter accepts null and is declared to throw
        /// ArgumentException.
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
        /// This is a count of sequence numbers, not a time. It and PendingMessagesLimit bound how
        /// many message records the client keeps for the Publish and Republish exchange.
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

        /// <summary>
        /// The Check flags switch individual consistency checks on responses on or off; none of
        /// them changes what is sent to the server.
        /// </summary>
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
        /// Timeouts and intervals held as int milliseconds top out at 2,147,483,647 ms, about 24.8
        /// days.
        /// </summary>
        int CloseTimeout
        {
            [Description("A timeout for closing the session (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// These masks choose which vendor-specific diagnostics the server is asked to put in its
        /// responses.
        /// </summary>
        UADiagnosticsMasks DiagnosticsMasks
        {
            [Description("The types of vendor-specific diagnostics to be returned by the server in the responses.")]
            get;
            set;
        }

        /// <summary>
        /// InvalidValue declares that assigning null throws ArgumentNullException, which matches
        /// the NotNull getter. EndpointSelectionPolicy and UserIdentity follow the same rule.
        /// </summary>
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

        int EndpointSelectionTimeout
        {
            [Description("A timeout for endpoint selection (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// The descriptions pair KeepAliveInterval with KeepAliveIntervalDebug, and SessionTimeout
        /// with SessionTimeoutDebug, to apply when a debugger is attached, so a change to one value
        /// may need the same change in its Debug twin.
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
        /// The setter is annotated to accept null, while the getter is annotated never to return
        /// null.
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
        /// Zero means no limit. A value of 100 asks the server to return at most 100 references for
        /// each node browsed.
        /// </summary>
        int MaximumReferencesPerBrowseNode
        {
            [Description("Maximum of references the server has to return per browse node, or zero for no limitation.")]
            get;
            set;
        }

        int OperationTimeout
        {
            [Description("Timeout used when sending requests (in milliseconds).")]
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
        /// This period governs how long an endpoint that was already preselected may be reused,
        /// which matters alongside AlwaysPreselectEndpoint and EndpointSelectionTimeout.
        /// </summary>
        int PreselectedEndpointValidityPeriod
        {
            [Description("Determines for how long it is possible to reuse a previously preselected endpoint.")]
            get;
            set;
        }

        /// <summary>
        /// The Require flags make the client insist on specific properties of the server's
        /// certificates, signature, endpoints, timestamps, tokens and nonces.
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
        /// Unlike the other millisecond settings, this one is a double. It sets a floor on the
        /// session timeout as revised by the server.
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

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UserIdentity UserIdentity
        {
            [Description("Specifies user's identity, using one or more user token infos.")]
            get;
            set;
        }

        /// <summary>
        /// These flags apply only when a write does not state its type explicitly.
        /// WriteNarrowestIntegerType covers Integer and UInteger nodes, and WriteNarrowestRealType
        /// covers Number nodes.
        /// </summary>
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
        /// Reset restores the defaults on this same object. Call Clone first to keep the previous
        /// values.
        /// </summary>
        [Description("Sets the object properties back to their defaults.")]
        void Reset();

        /// <summary>
        /// The status subscription flag works with the two members that follow. Both of their
        /// setters are declared to throw ArgumentOutOfRangeException.
        /// </summary>
        bool EnableStatusSubscription
        {
            [Description("Determines whether the server status monitoring subscription will be enabled.")]
            get;
            set;
        }

        int ServerShutdownRetrialDelay
        {
            [Description("Retrial delay after server shutdown (in milliseconds).")]
            get;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        int StatusSubscriptionSamplingInterval
        {
            [Description("The sampling interval the client uses when subscribing to server status information (in milliseconds).")]
            get;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }
    }
}
