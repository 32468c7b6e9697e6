/*
 * Builds the OPC UA client engine on top of the shared client/server engine. It supplies
 * client-specific parameters, configuration names and application type, and extends the base
 * engine's bulk operations (disconnect, retry, reconnect, remove, exception notification) so they
 * also reach every client session, always calling the base first. For HTTPS channels it swaps the
 * HttpClientHandler's server certificate callback for a chain: any earlier callback, then a
 * memoized validation that logs the SSL errors and asks the acceptance policy's fallback, then
 * acceptance only of error-free certificates. Instance certificate fallback outcomes and errors
 * from the base are mirrored to the event source set in the constructor.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Algorithms.Extensions;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Net.Http;
using BriviNex.BaseLib.Net.Security;
using BriviNex.BaseLib.Security.Cryptography;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Toolkit.Client.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;
using Opc.Ua;
using Opc.Ua.Bindings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{

[Description("OPC UA client engine base.")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal partial class UAClientEngineBase : UAClientServerEngine
{
    /// <summary>
    /// Also returned by EventSourceName and used to build StaticEventSource, so the shared source
    /// and the engine report the same name.
    /// </summary>
    public const string StaticEventSourceName = "BriviNex-UAClientEngine";

    private static void FinalizeCertificates()
    {
        FinalizeHttpsCertificates();
    }

    private static void InitializeCertificates()
    {
        InitializeHttpsCertificates();
    }

    internal static bool IsCustomHttpsCertificateValidationSupported => HttpClientHandlerUtilities.IsCustomCertificateValidationSupported;

    private static void FinalizeHttpsCertificates()
    {
    }

    private static void InitializeHttpsCertificates()
    {
    }

    [NotNull]
    private static readonly X509Certificate2 EmptyCertificate = new();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly UAClientEngineEventSource StaticEventSource = new(StaticEventSourceName);

    /// <summary>
    /// Unpacks the input and calls the instance method on the engine it carries; the engine travels
    /// inside the key, so the memoized function can take a single argument.
    /// </summary>
    private static bool? ValidateServerHttpsCertificate(ValidateServerCertificateInput input) => input.ClientEngine.ValidateServerHttpsCertificate(
        input.HttpRequestMessage, input.Certificate, input.Chain, input.SslPolicyErrors, input.SdkApplicationConfiguration);

    protected override Exception CreateSdkCertificateValidatorForHttps(out CertificateValidator sdkCertificateValidator)
    {
        sdkCertificateValidator = null;

        // The HTTPS-specific policy wins; when it is null the general acceptance policy applies,
        // the same rule ValidateServerHttpsCertificate uses, so both paths judge by one policy.
        var certificateValidationPolicy = ClientEngineParameters.HttpsCertificateAcceptancePolicy ?? ClientEngineParameters.CertificateAcceptancePolicy;
        var sdkCertificateValidatorShim = new CertificateValidatorShim(default(ITelemetryContext));
        var applicationManifest = this.EffectiveApplicationManifest;
        // The shim gets the HTTPS issuer and trusted store paths plus the shared rejected store,
        // and is then wrapped in the toolkit validator handed back through the out parameter.
        certificateValidationPolicy.ApplyToSdkCertificateValidator(applicationManifest.HttpsIssuerStorePath, applicationManifest.HttpsTrustedStorePath,
            applicationManifest.RejectedStorePath, sdkCertificateValidatorShim);
        var toolkitCertificateValidatorForHttps = new ToolkitCertificateValidatorForHttps(sdkCertificateValidatorShim, certificateValidationPolicy, null);
        sdkCertificateValidator = toolkitCertificateValidatorForHttps;
        // A null return signals success; the validator itself is delivered through the out
        // parameter.
        return null;
    }

    /// <summary>
    /// The parameters object is built with its parameterless constructor on the first read of
    /// ClientEngineParameters, not in the engine constructor.
    /// </summary>
    [NotNull]
    private readonly Lazy<UAClientEngineParameters> _lazyClientEngineParameters = new();

    [NotNull]
    private readonly Func<ValidateServerCertificateInput, bool?> _validateServerHttpsCertificateCachedFunction =
        MemoizedComputation.FromFunc<ValidateServerCertificateInput, bool?>(ValidateServerHttpsCertificate,
            new ValidateServerCertificateInputEqualityComparer()).ToFunc();

    /// <summary>
    /// Only HTTPS transport channels are touched; any other channel type returns unchanged.
    /// </summary>
    internal void SetupSdkTransportChannelForHttpsValidation([NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] ITransportChannel sdkTransportChannel)
    {
        if (sdkTransportChannel is not HttpsTransportChannel httpsTransportChannel)
            return;

        var httpClientHandler = (HttpClientHandler) httpsTransportChannel.GetClient().GetHandler();

        // With custom validation turned off, the callback is cleared so the handler falls back to
        // its default platform validation, discarding any callback already installed.
        if (!ClientEngineParameters.UseCustomHttpsCertificateValidation)
        {
            httpClientHandler.ServerCertificateCustomValidationCallback = null;
            return;
        }

        // The existing callback, if any, is captured before being replaced, so the wrapper can
        // still consult it first.
        var originalServerCertificateCustomValidationCallback = httpClientHandler.ServerCertificateCustomValidationCallback;

        // The lambda captures this channel's SDK configuration and the previous callback, so each
        // handler validates against its own configuration.
        httpClientHandler.ServerCertificateCustomValidationCallback = (httpRequestMessage, x509Certificate2, x509Chain, sslPolicyErrors) 
            => VerifyServerCertificate(httpRequestMessage, x509Certificate2, x509Chain, sslPolicyErrors, sdkApplicationConfiguration,
                originalServerCertificateCustomValidationCallback);
    }

    /// <summary>
    /// Builds the application store group from the SDK configuration and passes only its HTTPS
    /// part, with user-interaction parameters, a fixed title and an error summary, to the shared
    /// fallback; a null result means no decision.
    /// </summary>
    private bool? FallbackAcceptServerHttpsCertificate([NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy,
        [NotNull] HttpRequestMessage httpRequestMessage, SslPolicyErrors sslPolicyErrors,
        [CanBeNull] X509ChainStatus[] chainStatusArray, [NotNull] IPkiCertificate certificate, [NotNull] ApplicationConfiguration sdkApplicationConfiguration)
    {
        string url = httpRequestMessage.RequestUri.AbsoluteUri;
        var applicationStoreGroup = CreateApplicationStoreGroup(sdkApplicationConfiguration);
        var httpsCommunicationStoreGroup = applicationStoreGroup.HttpsGroup;
        return FallbackAcceptCertificate(certificateAcceptancePolicy, url, true, certificate,
            httpsCommunicationStoreGroup, ClientServerEngineParameters.UserInteractionParameters, "OPC-UA Server HTTPS Certificate Not Validated",
            sslPolicyErrors.GetSummary(chainStatusArray), null);
    }

    private bool? ValidateServerCertificate([NotNull] HttpRequestMessage httpRequestMessage, [NotNull] X509Certificate certificate,
        [NotNull] X509Chain chain, SslPolicyErrors sslPolicyErrors, [NotNull]  ApplicationConfiguration sdkApplicationConfiguration)
    {
        // A fresh PkiCertificate wrapper is made on each call; the comparer matches it by
        // certificate hash, so the new wrapper still meets earlier inputs for the same
        // certificate.
        var input = new ValidateServerCertificateInput
        {
            ClientEngine = this,
            HttpRequestMessage = httpRequestMessage,
            Certificate = new PkiCertificate(certificate),  // Note that the comparer uses SafeGetCertHash as identity.
            Chain = chain,
            SdkApplicationConfiguration = sdkApplicationConfiguration,
            SslPolicyErrors = sslPolicyErrors,
        };
        return this._validateServerHttpsCertificateCachedFunction(input);
    }

    private bool? ValidateServerHttpsCertificate([NotNull] HttpRequestMessage httpRequestMessage, [NotNull] IPkiCertificate certificate,
        [NotNull] X509Chain chain, SslPolicyErrors sslPolicyErrors, [NotNull] ApplicationConfiguration sdkApplicationConfiguration)
    {
        // No SSL errors means no decision here; VerifyServerCertificate then accepts because the
        // errors are None.
        if (sslPolicyErrors == SslPolicyErrors.None)
            return null;

        var uri = httpRequestMessage.RequestUri;

        var certificateAcceptancePolicy = ClientEngineParameters.HttpsCertificateAcceptancePolicy ?? ClientEngineParameters.CertificateAcceptancePolicy;

        var chainStatusArray = chain.ChainStatus;
        string url = uri.AbsoluteUri;
        string subjectName = certificate.SafeToString(true) ?? "";
        string errorsSummary = sslPolicyErrors.GetSummary(chainStatusArray);

        // When the HTTPS validator exposes no exception, the description states that OPC UA
        // validation was skipped.
        var exception = ToolkitCertificateValidatorForHttps.HttpsValidationException;
        string description = "OPC UA validation skipped.";
        if (exception != null)
        {
            description = exception.Message ?? string.Empty;
            // Only ServiceResultException messages get a trailing period added, e.g. "Bad
            // certificate" becomes "Bad certificate."; other messages are kept as they are.
            if (exception is ServiceResultException)
                if (!description.EndsWith(".", StringComparison.InvariantCulture))
                    description += ".";
        }

        // The event source can be null because its setter accepts null, hence the null-conditional
        // calls throughout.
        EventSource?.ServerHttpsCertificateValidationError(url, subjectName, errorsSummary, description);

        var result = FallbackAcceptServerHttpsCertificate(certificateAcceptancePolicy,
            httpRequestMessage, sslPolicyErrors, chainStatusArray, certificate, sdkApplicationConfiguration);

        // Three outcomes are logged separately: true as accepted, false as rejected, null as
        // inconclusive.
        if (result != null)
        {
            if (result ?? false)
                EventSource?.ServerHttpsCertificateFallbackAccepted(url, subjectName);
            else
                EventSource?.ServerHttpsCertificateFallbackRejected(url, subjectName);
        }
        else
        {
            EventSource?.ServerHttpsCertificateFallbackInconclusive(url, subjectName);
        }

        return result;
    }

    /// <summary>
    /// Returns the final verdict to HttpClientHandler, so unlike the helpers it must reduce the
    /// tri-state result to a plain bool.
    /// </summary>
    private bool VerifyServerCertificate(
        [NotNull] HttpRequestMessage httpRequestMessage, [NotNull] X509Certificate2 x509Certificate2,
        [NotNull] X509Chain x509Chain, SslPolicyErrors sslPolicyErrors, [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [CanBeNull] Func<HttpRequestMessage, X509Certificate2, X509Chain?, SslPolicyErrors, bool>? originalServerCertificateCustomValidationCallback)
    {
        // A previous callback that returns true accepts the certificate outright, with no engine
        // validation or logging; false or no callback moves on.
        if (originalServerCertificateCustomValidationCallback?.Invoke(httpRequestMessage, x509Certificate2, x509Chain, sslPolicyErrors) ?? false)
            return true;

        var validationResult = ValidateServerCertificate(httpRequestMessage, x509Certificate2, x509Chain, sslPolicyErrors, sdkApplicationConfiguration);
        // A decisive fallback result, true or false, overrides the SSL error state.
        if (validationResult != null)
            return validationResult.Value;

        // Inconclusive case: e.g. RemoteCertificateChainErrors with a null fallback result yields
        // false, while no errors yields true.
        return sslPolicyErrors == SslPolicyErrors.None;
    }

    protected override void OnSdkInstanceCertificateFallbackAccepted(IPkiCertificate pkiCertificate,
        UAEndpointDescriptor? endpointDescriptor)
    {
        // Each of these overrides runs the base first and then logs with the endpoint URL (empty
        // without a descriptor) and the certificate subject.
        base.OnSdkInstanceCertificateFallbackAccepted(pkiCertificate, endpointDescriptor);

        string url = endpointDescriptor?.UrlString ?? "";
        string subjectName = pkiCertificate.SafeToString(true) ?? "";
        EventSource?.ServerInstanceCertificateFallbackAccepted(url, subjectName);
    }

    protected override void OnSdkInstanceCertificateFallbackInconclusive(IPkiCertificate pkiCertificate,
        UAEndpointDescriptor? endpointDescriptor)
    {
        base.OnSdkInstanceCertificateFallbackInconclusive(pkiCertificate, endpointDescriptor);

        string url = endpointDescriptor?.UrlString ?? "";
        string subjectName = pkiCertificate.SafeToString(true) ?? "";
        EventSource?.ServerInstanceCertificateFallbackInconclusive(url, subjectName);
    }

    protected override void OnSdkInstanceCertificateFallbackRejected(IPkiCertificate pkiCertificate,
        UAEndpointDescriptor? endpointDescriptor)
    {
        base.OnSdkInstanceCertificateFallbackRejected(pkiCertificate, endpointDescriptor);

        string url = endpointDescriptor?.UrlString ?? "";
        string subjectName = pkiCertificate.SafeToString(true) ?? "";
        EventSource?.ServerInstanceCertificateFallbackRejected(url, subjectName);
    }

    protected override void OnSdkInstanceCertificateValidationError(ServiceResult sdkError,
        UACertificateAcceptancePolicy certificateAcceptancePolicy, UAEndpointDescriptor? endpointDescriptor)
    {
        base.OnSdkInstanceCertificateValidationError(sdkError, certificateAcceptancePolicy, endpointDescriptor);

        string url = endpointDescriptor?.UrlString ?? "";
        uint errorCode = sdkError.Code;
        // The numeric status code and the full error text are logged together with the endpoint
        // URL.
        EventSource?.ServerInstanceCertificateValidationError(url, errorCode, sdkError.ToString() ?? "");
    }

    protected override bool? SdkAcceptInstanceCertificate(ServiceResult sdkError, IPkiCertificate pkiCertificate,
        ApplicationConfiguration sdkApplicationConfiguration, UACertificateAcceptancePolicy certificateAcceptancePolicy, UAEndpointDescriptor? endpointDescriptor)
    {
        // Delegates to the shared core, adding the user-interaction parameters from the
        // client/server parameters.
        return this.SdkAcceptInstanceCertificateCore(sdkError, pkiCertificate, sdkApplicationConfiguration,
            certificateAcceptancePolicy, endpointDescriptor, ClientServerEngineParameters.UserInteractionParameters);
    }

    // ------------------------------------------------------------------------
    //
    // Initialization and finalization
    //
    // ------------------------------------------------------------------------

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }


    // ------------------------------------------------------------------------
    //
    // Constructors
    //
    // ------------------------------------------------------------------------

    public UAClientEngineBase()
        : this(NullServiceProvider.Instance)
    {
    }

    /// <summary>
    /// The service provider is null-checked before reaching the base; every instance then logs
    /// through the one shared static event source.
    /// </summary>
    public UAClientEngineBase([NotNull] IServiceProvider serviceProvider)
        : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
    {
        this.EventSource = StaticEventSource;
    }


    // ------------------------------------------------------------------------
    //
    // Properties
    //
    // ------------------------------------------------------------------------

    [NotNull]
    protected static IEnumerable<UAClientEngineBase> ClientEnginesConnectedToSdk =>
        EnginesConnectedToSdk.Cast<UAClientEngineBase>();

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public virtual UAClientEngineParameters ClientEngineParameters
    {
        [Pure]
        get => _lazyClientEngineParameters.Value;
    }

    /// <summary>
    /// ClientServerEngineParameters and EngineParameters both return the same lazily created client
    /// parameters object.
    /// </summary>
    public override UAClientServerEngineParameters ClientServerEngineParameters => ClientEngineParameters;

    [CanBeNull]
    protected internal new UAClientEngineEventSource EventSource
    {
        // The base value is cast, so it must be a UAClientEngineEventSource or null; the
        // constructor only ever assigns StaticEventSource.
        get => (UAClientEngineEventSource) base.EventSource;
        protected set => base.EventSource = value;
    }


    // ------------------------------------------------------------------------
    //
    // Public methods
    //
    // ------------------------------------------------------------------------

    public void DisconnectSessions([NotNull] IEnumerable<UASession> sessions)
    {
        // The sequence is copied to a list before any session is disconnected; each element must
        // be a UAClientSession or the cast throws InvalidCastException.
        foreach (var clientSession in sessions.ToList())
            ((UAClientSession) clientSession).ExternalDisconnect();
    }

    // ------------------------------------------------------------------------
    //
    // Protected properties
    //
    // ------------------------------------------------------------------------

    protected override string AppConfigSectionName => "UAClientEngine";

    /// <summary>
    /// Adds the Client flag to whatever types the base reports.
    /// </summary>
    protected override UAApplicationTypes AutomaticApplicationType =>
        base.AutomaticApplicationType | UAApplicationTypes.Client;

    [NotNull]
    protected override UAClientServerEngineParameters EngineParameters => ClientEngineParameters;

    protected override string EventSourceName => StaticEventSourceName;

    protected override Assembly InternalConfigurationAssembly => Assembly.GetExecutingAssembly();

    protected override string InternalConfigurationResourceName =>
        @"BriviNex.EasyOpc.UA.Toolkit.Client.UAClientEngine.Config.xml";

    protected override ApplicationType SdkApplicationType => ApplicationType.Client;


    // ------------------------------------------------------------------------
    //
    // Protected methods
    //
    // ------------------------------------------------------------------------

    protected internal override void ApplicationCertificatesChanged(StringSet ownCertificatesChangedSubIdSet, bool trustListsChanged,
        StringSet privateKeyPasswordChangedSubIdSet)
    {
        base.ApplicationCertificatesChanged(ownCertificatesChangedSubIdSet, trustListsChanged, privateKeyPasswordChangedSubIdSet);
        // Retries only when own certificates or trust lists changed; a change to private key
        // passwords alone triggers no retry.
        if (ownCertificatesChangedSubIdSet.Count != 0 || trustListsChanged)
            ForceRetrialAll();
    }

    /// <summary>
    /// Base connections are disconnected first, then all client sessions in parallel.
    /// </summary>
    protected override void DisconnectAll()
    {
        base.DisconnectAll();
        this.DisconnectAllSessions();
    }

    /// <summary>
    /// Certificates are finalized before the base SDK teardown, mirroring InitializeSdk, which sets
    /// them up after the base.
    /// </summary>
    protected override void FinalizeSdk()
    {
        FinalizeCertificates();
        base.FinalizeSdk();
    }

    protected override void ForceRetrialAll()
    {
        base.ForceRetrialAll();
        this.ForceRetrialAllSessions();
    }

    protected override void InitializeSdk()
    {
        base.InitializeSdk();
        InitializeCertificates();
    }

    /// <summary>
    /// Virtual so derived engines can narrow the set of sessions ReconnectAll waits on; by default
    /// it is every client session.
    /// </summary>
    [NotNull]
    protected virtual IEnumerable<UAClientSession> GetClientSessionsToReconnect() => ClientSessionSet;

    /// <summary>
    /// Does nothing in this class; being virtual, an override receives each monitored item's data
    /// change with its error and warnings.
    /// </summary>
    protected internal virtual void OnDataChangeNotification([NotNull] UAClientMonitoredItem clientMonitoredItem,
        [CanBeNull] Exception exception, [CanBeNull] UAAttributeData attributeData,
        [CanBeNull, ItemNotNull] List<Exception> warnings)
    {
    }

    /// <summary>
    /// After the base handles the change, each client session is told about it along with the
    /// previous exception.
    /// </summary>
    protected override void OnEngineExceptionChange(Exception oldValue)
    {
        base.OnEngineExceptionChange(oldValue);
        this.NotifySessionsEngineExceptionChanged(oldValue);
    }

    /// <summary>
    /// Does nothing in this class; an override receives event notifications with their refresh
    /// flags, error and warnings.
    /// </summary>
    protected internal virtual void OnEventNotification([NotNull] UAClientMonitoredItem clientMonitoredItem,
        [CanBeNull] Exception exception, bool refresh, bool refreshComplete, bool refreshInitiated,
        [CanBeNull] UAEventData eventData, [CanBeNull, ItemNotNull] List<Exception> warnings)
    {
    }

    /// <summary>
    /// Base reconnect runs first; ReconnectAllSessions then blocks until every started session
    /// reconnection signals.
    /// </summary>
    protected override void ReconnectAll()
    {
        base.ReconnectAll();
        this.ReconnectAllSessions();
    }

    /// <summary>
    /// Base entries are removed first, then all sessions.
    /// </summary>
    protected override void RemoveAll()
    {
        base.RemoveAll();
        this.RemoveAllSessions();
    }

    protected override Exception? SetupSdkServerConfiguration(ApplicationConfiguration sdkApplicationConfiguration,
        ServerConfiguration sdkServerConfiguration)
    {
        // An error from the base configuration short-circuits, leaving the server addresses unset.
        var precedentError = base.SetupSdkServerConfiguration(sdkApplicationConfiguration, sdkServerConfiguration);
        if (precedentError != null)
            return precedentError;

        // No base or alternate addresses are given; only the application's host names feed the
        // address setup.
        this.SetupSdkBaseAndAlternateAddresses(Array.Empty<string>(), Array.Empty<string>(), this.ApplicationParameters.HostNames, sdkServerConfiguration);
        return null;
    }

    // ------------------------------------------------------------------------
    //
    // Internal methods
    //
    // ------------------------------------------------------------------------

    // ReSharper disable once UnusedMethodReturnValue.Global
    [CanBeNull]
    internal Exception TryGetConnectedClientServerEngineRecord(
        [CanBeNull] out UAClientServerEngineRecord clientServerEngineRecord)
    {
        // Set first so the out parameter has a value on the error path too.
        clientServerEngineRecord = null;  // Keep compiler happy
        var clientServerEngineRecordObject = this.UnsynchronizedEngineRecord;
        // Without an engine record the method returns an engine exception and the out parameter
        // stays null; otherwise it returns null with the record cast to
        // UAClientServerEngineRecord.
        if (clientServerEngineRecordObject == null)
            return UAEngineException.Create(4404);
        clientServerEngineRecord = (UAClientServerEngineRecord) clientServerEngineRecordObject;
        return null;
    }

    // ------------------------------------------------------------------------
    //
    // Nested types
    //
    // ------------------------------------------------------------------------

    private struct ValidateServerCertificateInput
    {
        /// <summary>
        /// Bundles every argument of the validation so the memoized function can take one value and
        /// the comparer can choose which parts form its identity.
        /// </summary>
        [NotNull]
        public UAClientEngineBase ClientEngine;

        [NotNull]
        public HttpRequestMessage HttpRequestMessage;

        [NotNull]
        public IPkiCertificate Certificate;

        [NotNull]
        public X509Chain Chain;

        [NotNull]
        public ApplicationConfiguration SdkApplicationConfiguration;

        public SslPolicyErrors SslPolicyErrors;

        /// <summary>
        /// Combines the request URI and certificate text, so two inputs can be told apart when
        /// shown.
        /// </summary>
        [MustUseReturnValue]
        public override string ToString() => $"{HttpRequestMessage.RequestUri}|{Certificate}";
    }

    private class ValidateServerCertificateInputEqualityComparer : IEqualityComparer<ValidateServerCertificateInput>
    {
        /// <summary>
        /// Engine and configuration are compared by reference, the URI only by scheme and
        /// authority, and the certificate by hash bytes.
        /// </summary>
        public bool Equals(ValidateServerCertificateInput x, ValidateServerCertificateInput y) =>
            ReferenceEquals(x.ClientEngine, y.ClientEngine) &&
            x.HttpRequestMessage.RequestUri.GetSchemeAndAuthority() == y.HttpRequestMessage.RequestUri.GetSchemeAndAuthority() &&
            EnumerableUtilities.SequenceEqual(x.Certificate.SafeGetCertHash(), y.Certificate.SafeGetCertHash()) &&
            ReferenceEquals(x.SdkApplicationConfiguration, y.SdkApplicationConfiguration);

        /// <summary>
        /// Hashes only scheme and authority, which agrees with Equals; different certificates on
        /// one host share a bucket and are separated by Equals.
        /// </summary>
        public int GetHashCode(ValidateServerCertificateInput obj) =>
            obj.HttpRequestMessage.RequestUri.GetSchemeAndAuthority().GetHashCode();
    }
}
}
