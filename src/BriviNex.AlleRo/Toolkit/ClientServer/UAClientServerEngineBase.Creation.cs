/*
 * Builds the SDK application instance behind the engine record, plus static helpers used around
 * it. MakeEngineRecord calls MakeSdkApplicationInstance, which logs manifest errors and warnings
 * and then creates an ApplicationInstance. Its configuration comes from the first provider, in the
 * order AppConfig, Internal, Empty, that yields one; that configuration is then set up and checked
 * before being attached. Each step reports failure by returning an exception and leaving its out
 * value null, so callers stop at the first non-null exception. Other helpers build a PKI store
 * group from a security configuration, derive the local host name and trace unhandled app-domain
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using Microsoft.Extensions.Logging;
using Opc.Ua;
using Opc.Ua.Configuration;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Analysis.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Extensions.Logging;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.EasyOpc.UA.Administration.Analysis;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Engine.Internal;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Extensions.Hosting;
using ApplicationInstance = Opc.Ua.Configuration.ApplicationInstance;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

public partial class UAClientServerEngineBase
{
    #region Private Static Methods

    /// <summary>
    /// Maps every store path in the SDK security configuration to a PKI store, using an empty path
    /// when the SDK leaves one unset. The rejected store falls back to a FailingPkiStore when no
    /// rejected-store identifier is configured. The instance store does the same when no single
    /// instance store path can be determined. Both hold a factory for the error, so building the
    /// group itself does not fail.
    /// </summary>
    [NotNull]
    internal static BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiApplicationStoreGroup CreateApplicationStoreGroup(
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration)
    {
        var sdkSecurityConfiguration = sdkApplicationConfiguration.SecurityConfiguration;

        BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore rejectedCertificatePkiStore;
        var sdkRejectedCertificateStoreIdentifier = sdkSecurityConfiguration.RejectedCertificateStore;
        if (sdkRejectedCertificateStoreIdentifier != null)
        {
            rejectedCertificatePkiStore = NetSdkPkiStore.Create(sdkRejectedCertificateStoreIdentifier.StorePath ?? "");
        }
        else
        {
            rejectedCertificatePkiStore = new FailingPkiStore(() => new CustomException("The OPC UA rejected certificate store identifier is not specified in the security configuration.").SetErrorId("BriviNex.{7C6ED2EA}"));
        }

        var exception = UACertificateUtilities.GetSingleSdkApplicationCertificateStorePath(sdkApplicationConfiguration, out var instancePath);
        BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore instanceCertificatePkiStore = exception != null
            ? new FailingPkiStore(() => exception)
            : NetSdkPkiStore.Create(instancePath ?? "");

        var peerTrustedPkiStore = NetSdkPkiStore.Create(sdkSecurityConfiguration.TrustedPeerCertificates.StorePath ?? "");
        var issuerTrustedPkiStore = NetSdkPkiStore.Create(sdkSecurityConfiguration.TrustedIssuerCertificates.StorePath ?? "");

        var userTrustedPkiStore = NetSdkPkiStore.Create(sdkSecurityConfiguration.TrustedUserCertificates?.StorePath ?? "");
        var userIssuerPkiStore = NetSdkPkiStore.Create(sdkSecurityConfiguration.UserIssuerCertificates?.StorePath ?? "");
        var httpsTrustedPkiStore = NetSdkPkiStore.Create(sdkSecurityConfiguration.TrustedHttpsCertificates?.StorePath ?? "");
        var httpsIssuerPkiStore = NetSdkPkiStore.Create(sdkSecurityConfiguration.HttpsIssuerCertificates?.StorePath ?? "");

        return new NetSdkPkiApplicationStoreGroup(rejectedCertificatePkiStore, instanceCertificatePkiStore, peerTrustedPkiStore,
            issuerTrustedPkiStore, userTrustedPkiStore, userIssuerPkiStore, httpsTrustedPkiStore, httpsIssuerPkiStore);
    }

    /// <summary>
    /// Returns empty unless the Server flag is set, and also when the host name cannot be obtained.
    /// Otherwise only the first DNS label is kept and canonicalised, so "pc1.site.lan" reduces to
    /// the canonical form of "pc1".
    /// </summary>
    [NotNull]
    internal static string GetEffectiveHost(UAApplicationTypes applicationTypes)
    {
        if (!applicationTypes.HasFlag(UAApplicationTypes.Server))
            return "";

        var hostName = DnsUtilities.SafeGetHostName();
        if (hostName == null)
            return "";

        return HostNameUtilities.Canonicalize(hostName.Split('.')[0]);
    }

    /// <summary>
    /// Converts the URI to a policy name and checks it against the display names of the OPC UA
    /// SDK's security policies. A policy the linked SDK does not list is therefore dropped from the
    /// automatic list.
    /// </summary>
    [MustUseReturnValue]
    internal static bool IsSecurityPolicySupported([NotNull] string securityPolicyUriString)
    {
        var securityPolicyName = UASecurityPolicyUtilities2.UriStringToName(securityPolicyUriString);
        return Opc.Ua.SecurityPolicies.GetDisplayNames().Contains(securityPolicyName);
    }

    /// <summary>
    /// Code Contracts class invariant for the static registry and the lazy module name.
    /// </summary>
    [UsedImplicitly]
    private static void ClassInvariant()
    {
        System.Diagnostics.Contracts.Contract.Invariant(ClientServerEngineList is not null);
        System.Diagnostics.Contracts.Contract.Invariant(LazyApplicationModuleName is not null);
    }

    /// <summary>
    /// Writes a critical trace event with the domain name and id, the exception object's type and
    /// whether the process is terminating. Only when the object is an Exception is a second event
    /// with its full details written.
    /// </summary>
    private static void StaticCurrentDomainOnUnhandledException([CanBeNull] object sender,
        [NotNull] UnhandledExceptionEventArgs unhandledExceptionEventArgs)
    {
        var exceptionObject = unhandledExceptionEventArgs.ExceptionObject;
        var isTerminating = unhandledExceptionEventArgs.IsTerminating;
        var appDomain = AppDomain.CurrentDomain;
        var exceptionObjectType = exceptionObject?.GetType();

        UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Critical, 0,
            "Exception not caught in application domain \"{0}\", id {1}. Exception object type: '{2}', is terminating: {3}.",
            appDomain.FriendlyName, appDomain.Id, exceptionObjectType, isTerminating);

        if (exceptionObject is Exception exception)
            UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Critical, 0, "Application domain unhandled exception details:\n{0}", exception);
    }

    #endregion

    #region Protected Methods

    protected override LockingRetriableState CreateEngineState() => new UAClientServerEngineState(this);

    // SDK Specific
    [CanBeNull]
    protected Exception CreateSdkApplicationInstance([CanBeNull] out ApplicationInstance sdkApplicationInstance)
    {
        // The out value stays null on every failure path. The instance is published only after its
        // configuration has been built and attached.
        sdkApplicationInstance = null;

        var sdkTelemetryContext = GetSdkTelemetryContext();

        ApplicationInstance sdkTempInstance = null;
        PerformSdkAction(UASdkCallType.Object, "ApplicationInstance..ctor",
            () => sdkTempInstance = new ApplicationInstance(sdkTelemetryContext));

        // The application type comes from the effective manifest, converted to the SDK
        // enumeration. It is set before the configuration is built, and the configuration
        // providers receive this instance.
        sdkTempInstance.ApplicationType = EffectiveApplicationManifest.ApplicationType.ToSdkApplicationType();

        var exception = CreateSdkApplicationConfiguration(sdkTempInstance, sdkTelemetryContext, out var sdkApplicationConfiguration);
        if (exception != null)
            return exception;

        sdkTempInstance.ApplicationConfiguration = sdkApplicationConfiguration;

        sdkApplicationInstance = sdkTempInstance;
        return null;
    }

    // SDK Specific
    [CanBeNull]
    [MustUseReturnValue]
    [Pure]
    protected ApplicationInstance GetSdkApplicationInstance() => GetClientServerEngineRecord()?.SdkApplicationInstance;

    /// <summary>
    /// The record wraps the SDK application instance, and GetClientServerEngineRecord later casts
    /// back to this record type. On failure no record is produced.
    /// </summary>
    protected override Exception MakeEngineRecord(out object engineRecord)
    {
        engineRecord = null;

        var exception = MakeSdkApplicationInstance(out var sdkApplicationInstance);
        if (exception != null)
            return exception;

        engineRecord = new UAClientServerEngineRecord(sdkApplicationInstance);
        return null;
    }

    /// <summary>
    /// Adds one provider per flag set in ConfigurationSources, always in the order AppConfig,
    /// Internal, Empty. MakeSdkApplicationConfiguration uses the first provider that yields a
    /// configuration, so AppConfig combined with Empty tries the app.config section first and falls
    /// back to the Empty provider. With no flags the list is empty.
    /// </summary>
    [NotNull]
    protected virtual IEnumerable<ISdkConfigurationProvider> GetSdkConfigurationProviders()
    {
        var configurationSources = EngineParameters.ConfigurationSources;
        List<ISdkConfigurationProvider> configurationProviders = new();
        if ((configurationSources & UAConfigurationSources.AppConfig) != 0)
        {
            configurationProviders.Add(new AppConfigSdkConfigurationProvider(AppConfigSectionName, EventSource));
        }
        if ((configurationSources & UAConfigurationSources.Internal) != 0)
        {
            configurationProviders.Add(new InternalSdkConfigurationProvider(InternalConfigurationAssembly, InternalConfigurationResourceName));
        }
        if ((configurationSources & UAConfigurationSources.Empty) != 0)
        {
            configurationProviders.Add(new EmptySdkConfigurationProvider());
        }
        return configurationProviders;
    }

    // SDK Specific
    [CanBeNull]
    protected virtual Exception MakeSdkApplicationConfiguration([NotNull] ApplicationInstance sdkApplicationInstance,
        [CanBeNull] ITelemetryContext sdkTelemetryContext, [CanBeNull] out ApplicationConfiguration sdkApplicationConfiguration)
    {
        sdkApplicationInstance.RequiresNotNull(nameof(sdkApplicationInstance));

        sdkApplicationConfiguration = null;

        // Providers are tried in order, and the first configuration returned wins. A provider that
        // returns an exception is logged and skipped, and one that returns neither an exception
        // nor a configuration is skipped without logging.
        var configurationProviders = GetSdkConfigurationProviders();

        var configurationSourceCount = 0;
        // Records each provider's outcome by reference, with null for a silent skip, so the final
        // error can list every provider tried.
        var configurationProviderExceptionMap = new Dictionary<ISdkConfigurationProvider, Exception>(ReferenceEqualityComparer<ISdkConfigurationProvider>.Default);
        foreach (var configurationProvider in configurationProviders)
        {
            configurationSourceCount++;
            var providerText = configurationProvider.ToString() ?? "";
            var internalException = configurationProvider.GetConfiguration(this, sdkApplicationInstance, sdkTelemetryContext,
                out var parsedApplicationConfiguration);
            configurationProviderExceptionMap.AddNew(configurationProvider, internalException);
            if (internalException == null)
            {
                if (parsedApplicationConfiguration == null)
                    continue;
                EventSource?.SdkConfigurationProviderSuccess(providerText);
                sdkApplicationConfiguration = parsedApplicationConfiguration;
                return null;
            }
            EventSource?.SdkConfigurationProviderFailure(providerText, internalException.Message ?? "");
        }
        // Reached only when no provider produced a configuration, including an empty provider
        // list, where the count is 0. The message has one line per provider, such as "ProviderA ->
        // message", or "ProviderB -> " with nothing after the arrow for a provider that returned
        // neither result.
        var fullMessage =
            string.Join("\n", configurationProviderExceptionMap.Select(pair => $"{pair.Key} -> {pair.Value?.GetBaseMessage()}"));
        return UAEngineException.Create(UAClientServerEngineErrorCodes.NoSdkApplicationConfigurationAvailable, null, configurationSourceCount, fullMessage);
    }

    [CanBeNull]
    protected Exception MakeSdkApplicationInstance([CanBeNull] out ApplicationInstance sdkApplicationInstance)
    {
        sdkApplicationInstance = null;

        var effectiveApplicationManifest = EffectiveApplicationManifest;
        // Manifest errors and warnings are only logged, each as an unordered list produced by
        // analysing the manifest again; instance creation still proceeds afterwards.
        if (UAReadOnlyApplicationManifestValueAnalyzer.Instance.HasErrors(effectiveApplicationManifest))
        {
            var message = BaseLib.Utilities.Internal.StringUtilities.UnorderedList(UAReadOnlyApplicationManifestValueAnalyzer.Instance.Analyze(effectiveApplicationManifest)
                .Where(diagnostic => diagnostic.Descriptor.DefaultSeverity == BaseLib.Analysis.GenericDiagnosticSeverity.Error)
                .Select(diagnostic => diagnostic.ToString()));
            EventSource?.EngineApplicationManifestErrors(message);
        }
        if (UAReadOnlyApplicationManifestValueAnalyzer.Instance.HasWarning(effectiveApplicationManifest))
        {
            var message = BaseLib.Utilities.Internal.StringUtilities.UnorderedList(UAReadOnlyApplicationManifestValueAnalyzer.Instance.Analyze(effectiveApplicationManifest)
                .Where(diagnostic => diagnostic.Descriptor.DefaultSeverity == BaseLib.Analysis.GenericDiagnosticSeverity.Warning)
                .Select(diagnostic => diagnostic.ToString()));
            EventSource?.EngineApplicationManifestWarnings(message);
        }

        var exception = CreateSdkApplicationInstance(out var sdkTempApplicationInstance);
        if (exception != null)
            return exception;

        sdkApplicationInstance = sdkTempApplicationInstance;
        return null;
    }

    // SDK Specific
    [CanBeNull]
    protected internal virtual ITelemetryContext GetSdkTelemetryContext()
    {
        // Each call creates a new logger factory whose single provider returns ToolkitLogger for
        // every category name, so all SDK log output reaches the engine's logger.
        return new ToolkitTelemetryContext(Microsoft.Extensions.Logging.LoggerFactory.Create(loggingBuilder =>
            loggingBuilder.AddProvider(new FunctionDefinedLoggerProvider(_ => ToolkitLogger))));
    }

    #endregion

    #region Private Methods

    // SDK Specific
    [CanBeNull]
    private Exception CreateSdkApplicationConfiguration([NotNull] ApplicationInstance sdkApplicationInstance,
        [CanBeNull] ITelemetryContext sdkTelemetryContext, [CanBeNull] out ApplicationConfiguration sdkApplicationConfiguration)
    {
        sdkApplicationConfiguration = null;

        // Three stages in fixed order: obtain the configuration from the providers, apply the
        // engine setup, then check the application name. The first two can stop the chain with an
        // exception, while the check only logs.
        var exception = MakeSdkApplicationConfiguration(sdkApplicationInstance, sdkTelemetryContext, out var sdkTempApplicationConfiguration);
        if (exception != null)
            return exception;

        exception = SetupSdkApplicationConfiguration(sdkTempApplicationConfiguration);
        if (exception != null)
            return exception;

        CheckSdkApplicationConfiguration(sdkTempApplicationConfiguration);

        sdkApplicationConfiguration = sdkTempApplicationConfiguration;
        return null;
    }

    /// <summary>
    /// Keyed by the UAClientServerEngine type name, so every engine asks the running host for a
    /// storage provider under that same name.
    /// </summary>
    [CanBeNull]
    private BaseLib.Persistence.Storage.IStorageProvider CreateCommonStorageProvider() =>
        BaseLib.Extensions.Hosting.ApplicationInstance.Running.GetCommonStorageProvider(nameof(UAClientServerEngine));

    [NotNull]
    private UAClientServerEngineApplication CreateSdkClientServerEngineApplication() => new(this);

    #endregion
}
