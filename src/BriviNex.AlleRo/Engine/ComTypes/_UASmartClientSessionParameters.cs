#nullable enable

using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    #region _UASmartClientSessionParameters Interface

    /// <summary>
    /// Interface defining members of type <c>UASmartClientSessionParameters</c> that are visible from COM.
    /// </summary>
    [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("2056DFDF-FEF9-41D7-9A27-C580BAA7D5B1")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_UAEnhancedClientSessionParameters))]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Reflected)]
    [Description("Contains parameters that influence the behavior of the component on the smart session level.")]
    public interface _UASmartClientSessionParameters
    {
        #region object

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [JetBrains.Annotations.CanBeNull]
        [Description("Gets the Type of the current instance.")]
        System.Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0),BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(ToString))]
        [JetBrains.Annotations.CanBeNull]
        [Description("The display string for the current object.")]
        string DisplayString { get; }

        #endregion

        #region ICloneable (IClone)

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion

        #region UAClientSessionParameters

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [JetBrains.Annotations.NotNull]
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        string StandardName { get; [param: JetBrains.Annotations.CanBeNull][BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]set; }

        #endregion

        #region ClientSessionBaseParameters

        /// <summary>
        /// Maximum number of acknowledged sequence numbers kept on the client.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(0, int.MaxValue)]
        [Description("Maximum number of acknowledged sequence numbers kept on the client.")]
        int AcknowledgedMessagesLimit { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// Determines whether the component can interact with the user when checking the host name in the endpoint URL with the domain names in the server certificate.
        /// </summary>
        [Description("Determines whether the component can interact with the user when checking the host name in the endpoint URL with the domain names in the server certificate.")]
        bool AllowEndpointDomainPrompt { get; set; }

        /// <summary>
        /// Determines whether the component will always attempt to select the best endpoint before creating the session.
        /// </summary>
        [Description("Determines whether the component will always attempt to select the best endpoint before creating the session.")]
        bool AlwaysPreselectEndpoint { get; set; }

        /// <summary>
        /// Check the available sequence numbers in the Publish or Republish response.
        /// </summary>
        [Description("Check the available sequence numbers in the Publish or Republish response.")]
        bool CheckAvailableSequenceNumbers { get; set; }

        /// <summary>
        /// Check that browse results have a good status.
        /// </summary>
        [Description("Check that browse results have a good status.")]
        bool CheckBrowseResults { get; set; }

        /// <summary>
        /// Check that the host name in the endpoint URL matches with the domain names in the server certificate.
        /// </summary>
        [Description("Check that the host name in the endpoint URL matches with the domain names in the server certificate.")]
        bool CheckEndpointDomain { get; set; }

        /// <summary>
        /// Check the notification message in Publish or Republish responses.
        /// </summary>
        [Description("Check the notification message in Publish or Republish responses.")]
        bool CheckNotificationMessage { get; set; }

        /// <summary>
        /// Check the session ID.
        /// </summary>
        [Description("Check the session ID.")]
        bool CheckSessionId { get; set; }

        /// <summary>
        /// A timeout for closing the session (in milliseconds).
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        [Description("A timeout for closing the session (in milliseconds).")]
        int CloseTimeout { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// The types of vendor-specific diagnostics to be returned by the server in the responses.
        /// </summary>
        [Description("The types of vendor-specific diagnostics to be returned by the server in the responses.")]
        BriviNex.EasyOpc.UA.Engine.UADiagnosticsMasks DiagnosticsMasks { get; set; }

        /// <summary>
        /// Configures checks on an endpoint description.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        [Description("Configures checks on an endpoint description.")]
        BriviNex.EasyOpc.UA.Engine.UAEndpointDescriptionChecks EndpointDescriptionChecks { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]set; }

        /// <summary>
        /// Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        [Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
        BriviNex.EasyOpc.UA.Engine.UAEndpointSelectionPolicy EndpointSelectionPolicy { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]set; }

        /// <summary>
        /// A timeout for endpoint selection (in milliseconds).
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        [Description("A timeout for endpoint selection (in milliseconds).")]
        int EndpointSelectionTimeout { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// How frequently the server is pinged to see if communication is still working (in milliseconds).
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        [Description("How frequently the server is pinged to see if communication is still working (in milliseconds).")]
        int KeepAliveInterval { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// Keep alive interval used when a debugger is attached (in milliseconds).
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        [Description("Keep alive interval used when a debugger is attached (in milliseconds).")]
        int KeepAliveIntervalDebug { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// Locale id to be used by the server for localized strings.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Description("Locale id to be used by the server for localized strings.")]
        string LocaleId { get; [param: JetBrains.Annotations.CanBeNull]set; }

        /// <summary>
        /// Maximum of references the server has to return per browse node, or zero for no limitation.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(0, int.MaxValue)]
        [Description("Maximum of references the server has to return per browse node, or zero for no limitation.")]
        int MaximumReferencesPerBrowseNode { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// Timeout used when sending requests (in milliseconds).
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        [Description("Timeout used when sending requests (in milliseconds).")]
        int OperationTimeout { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// Maximum number of messages kept that are not OK to receive again.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(0, int.MaxValue)]
        [Description("Maximum number of messages kept that are not OK to receive again.")]
        int PendingMessagesLimit { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// Determines for how long it is possible to reuse a previously preselected endpoint.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(-1, int.MaxValue)]
        [Description("Determines for how long it is possible to reuse a previously preselected endpoint.")]
        int PreselectedEndpointValidityPeriod { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// Enforces that the server must provide software certificates matching the product URIs.
        /// </summary>
        [Description("Enforces that the server must provide software certificates matching the product URIs.")]
        bool RequireMatchingServerSoftwareCertificates { get; set; }

        /// <summary>
        /// Enforce that the server returns a non-empty signature.
        /// </summary>
        [Description("Enforce that the server returns a non-empty signature.")]
        bool RequireNonEmptyServerSignature { get; set; }

        /// <summary>
        /// Enforce that the endpoints returned by the server when creating a session match those returned from the discovery endpoint.
        /// </summary>
        [Description("Enforce that the endpoints returned by the server when creating a session match those returned from the discovery endpoint.")]
        bool RequireServerEndpointsMatchDiscovery { get; set; }

        /// <summary>
        /// Enforce that the server provides the source and/or server timestamps as requested.
        /// </summary>
        [Description("Enforce that the server provides the source and/or server timestamps as requested.")]
        bool RequireTimestampsAsRequested { get; set; }

        /// <summary>
        /// Enforce that the server provides a unique authentication token.
        /// </summary>
        [Description("Enforce that the server provides a unique authentication token.")]
        bool RequireUniqueAuthenticationToken { get; set; }

        /// <summary>
        /// Enforce that the server provides a unique server nonce.
        /// </summary>
        [Description("Enforce that the server provides a unique server nonce.")]
        bool RequireUniqueServerNonce { get; set; }

        /// <summary>
        /// Enforce that the server provides a valid authentication token.
        /// </summary>
        [Description("Enforce that the server provides a valid authentication token.")]
        bool RequireValidAuthenticationToken { get; set; }

        /// <summary>
        /// Enforce that the server provides a valid server nonce.
        /// </summary>
        [Description("Enforce that the server provides a valid server nonce.")]
        bool RequireValidServerNonce { get; set; }

        /// <summary>
        /// A delay before the component will try to reconnect the session (in milliseconds).
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        [Description("A delay before the component will try to reconnect the session (in milliseconds).")]
        int RetrialDelay { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// Sanitize the reference descriptions (from browsing).
        /// </summary>
        [Description("Sanitize the reference descriptions (from browsing).")]
        bool SanitizeReferenceDescriptions { get; set; }

        /// <summary>
        /// A session connect timeout (in milliseconds).
        /// </summary>
        [Description("A session connect timeout (in milliseconds).")]
        int SessionConnectTimeout { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]set; }

        /// <summary>
        /// A session timeout (in milliseconds).
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        [Description("A session timeout (in milliseconds).")]
        int SessionTimeout { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// A session timeout used when a debugger is attached (in milliseconds).
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        [Description("A session timeout used when a debugger is attached (in milliseconds).")]
        int SessionTimeoutDebug { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// Shortest allowed revised session timeout (in milliseconds).
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(0, double.MaxValue)]
        [Description("Shortest allowed revised session timeout (in milliseconds).")]
        double ShortestAllowedRevisedSessionTimeout { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// Whether to update the endpoint description with information from the server's discovery endpoint.
        /// </summary>
        [Description("Whether to update the endpoint description with information from the server's discovery endpoint.")]
        bool UpdateEndpointBeforeConnect { get; set; }

        /// <summary>
        /// Specifies user's identity info, using one or more user token infos.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        [Description("Specifies user's identity info, using one or more user token infos.")]
        BriviNex.BaseLib.IdentityModel.Subject.UserIdentityInfo UserIdentityInfo { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]set; }

        /// <summary>
        /// When writing to nodes of OPC UA data type Integer or UInteger and the type is not given explicitly, use the narrowest type available.
        /// </summary>
        [Description("When writing to nodes of OPC UA data type Integer or UInteger and the type is not given explicitly, use the narrowest type available.")]
        bool WriteNarrowestIntegerType { get; set; }

        /// <summary>
        /// When writing to nodes of OPC UA data type Number and the type is not given explicitly, use the narrowest type available.
        /// </summary>
        [Description("When writing to nodes of OPC UA data type Number and the type is not given explicitly, use the narrowest type available.")]
        bool WriteNarrowestRealType { get; set; }

        /// <summary>
        /// Sets the object properties back to their defaults.
        /// </summary>
        [Description("Sets the object properties back to their defaults.")]
        void Reset();

        #endregion

        #region UAEnhancedClientSessionParameters

        /// <summary>
        /// Determines whether the server status monitoring subscription will be enabled.
        /// </summary>
        [Description("Determines whether the server status monitoring subscription will be enabled.")]
        bool EnableStatusSubscription { get; set; }

        /// <summary>
        /// The maximum number of monitored items the client will put into one subscription.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        [Description("The maximum number of monitored items the client will put into one subscription.")]
        int MaximumMonitoredItemsPerSubscription { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// Retrial delay after server shutdown (in milliseconds).
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        [Description("Retrial delay after server shutdown (in milliseconds).")]
        int ServerShutdownRetrialDelay { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// How frequently the client samples the server status information (in milliseconds).
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(-1, int.MaxValue)]
        [Description("How frequently the client samples the server status information (in milliseconds).")]
        int StatusSubscriptionSamplingInterval { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        #endregion

        #region AutomaticObjectControlParameters

        /// <summary>
        /// After a session object is disconnected, its data will be maintained in memory at least for the time period specified here. In milliseconds.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(0, long.MaxValue)]
        [Description("After a session object is disconnected, its data will be maintained in memory at least for the time period specified here. In milliseconds.")]
        long DormancyPeriod { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// After a session object is disconnected, its data will be maintained in memory at least for the time period specified here. In milliseconds. Expressed as Double.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing, BriviNex.BaseLib.Annotations.ValueLimits(0, 9.2233720368547758E+18)]
        [Description("After a session object is disconnected, its data will be maintained in memory at least for the time period specified here. In milliseconds. Expressed as Double.")]
        double DormancyPeriodDouble { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// After a session object is released, it will be maintained at least for the time period specified here. In milliseconds.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(0, int.MaxValue)]
        [Description("After a session object is released, it will be maintained at least for the time period specified here. In milliseconds.")]
        int HoldPeriod { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        #endregion
    }

    #endregion
}
