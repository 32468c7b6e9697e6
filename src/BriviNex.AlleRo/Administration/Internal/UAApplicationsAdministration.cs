using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.BaseLib.Persistence.Stores;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Implementation.NetSdk;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

using Opc.Ua;

using ApplicationConfiguration = Opc.Ua.ApplicationConfiguration;
using StringCollection = BriviNex.BaseLib.Collections.Specialized.StringCollection;

namespace BriviNex.EasyOpc.UA.Administration.Internal;

/// <summary>
/// Implements an object for UA application administration.
/// </summary>
/// See <see cref="EasyUAAdministration.ApplicationsAdministration"/> property.
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UAApplicationsAdministration
{
    /// <summary>
    /// This defaults to true, so announcements are observed unless a caller turns them off.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _observeAnnouncements = true;

    #region Public properties

    /// <summary>
    /// When true, the system will attempt to observe federation or discovery announcement.
    /// </summary>
    public bool ObserveAnnouncements
    {
        get => _observeAnnouncements;
        set
        {
            // Setting the same value returns early, so the change hook runs only on an actual
            // transition.
            if (value == _observeAnnouncements) return;
            bool oldValue = _observeAnnouncements;
            _observeAnnouncements = value;
            // The field is updated before the hook runs, so the hook sees the new value and
            // receives the old one as its argument.
            OnObserveAnnouncementsChange(oldValue);
        }
    }

    private void OnObserveAnnouncementsChange(bool oldValue)
    {
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Discovers the currently announced application using the LDS-ME MDNS protocol.
    /// </summary>
    /// <returns>
    /// The application elements of the currently discovered servers.
    /// </returns>
    [ThrowsNothing]
    [NotNull]
    [ItemNotNull]
    public IReadOnlyList<UAApplicationElement> DiscoverAnnounced()
    {
        throw new NotImplementedException().SetErrorId("BriviNex.{535E0FC8}");
    }

    /// <summary>
    /// Gets a client-server application based on the announcement information.
    /// </summary>
    /// <param name="applicationUriString">
    /// The URI of the application.
    /// </param>
    /// <returns>
    /// An object implementing the <see cref="IEasyUAClientServerApplication"/> interface.
    /// </returns>
    /// <seealso cref="UAApplication.FromAnnounced"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [NotNull]
    public IEasyUAClientServerApplication GetAnnounced([NotNull] string applicationUriString)
    {
        Always.RequiresNotNull(applicationUriString);

        throw new NotImplementedException().SetErrorId("BriviNex.{B4462996}");
    }

    /// <summary>
    /// Gets a client-server application based on the announcement information.
    /// </summary>
    /// <param name="applicationUri">
    /// The URI of the application.
    /// </param>
    /// <returns>
    /// An object implementing the <see cref="IEasyUAClientServerApplication"/> interface.
    /// </returns>
    /// <seealso cref="UAApplication.FromAnnounced"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [NotNull]
    public IEasyUAClientServerApplication GetAnnounced([NotNull] Uri applicationUri)
    {
        // OriginalString keeps the URI text exactly as the caller supplied it, rather than a
        // normalized form.
        return GetAnnounced(applicationUri.PassThroughNonNull(nameof(applicationUri)).OriginalString);
    }
    
    /// <summary>
    /// Creates a client-server application from an OPC UA application configuration (.config) file.
    /// </summary>
    /// <param name="filePath">
    /// The file path of the OPC UA application configuration file (.xml).
    /// </param>
    /// <param name="applicationExecutableFile">
    /// The full path of application executable file (.exe). <para>Will be used as a default value of
    /// the <see cref="UAApplication.ApplicationExecutableFile"/> property in the created application object.</para>
    /// </param>
    /// <param name="stateStorageProvider">
    /// A storage provider to be used for application state persistence. <para>Can be null, in such case, the state
    /// cannot be persisted.</para>
    /// </param>
    /// <param name="privateKeyPasswordGenericStore">
    /// An instance implementing the <see cref="IGenericStore{TKey,TValue}"/> interface where
    /// private key passwords will be read from and written to.
    /// </param>
    /// <param name="certificateGenerationParameters">
    /// The certificate default parameters.
    /// </param>
    /// <param name="certificateRequestParameters">
    /// The certificate request parameters.
    /// </param>
    /// <returns>
    /// An object implementing the <see cref="IEasyUAClientServerApplication"/> interface.
    /// </returns>
    /// Will be used as a default value of the <see cref="UAApplication.CertificateRequestParameters"/> property in the
    /// created application object. The property will include other default values as well.
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [NotNull]
    public IEasyUAClientServerApplication FromApplicationConfigurationFile(
        [NotNull] string filePath,
        [NotNull] string applicationExecutableFile,
        [CanBeNull] IStorageProvider stateStorageProvider,
        [NotNull] IGenericStore<string, string> privateKeyPasswordGenericStore,
        [NotNull] CertificateGenerationParameters certificateGenerationParameters,
        [NotNull] UACertificateRequestParameters certificateRequestParameters
        )
    {
        Always.RequiresNotNull(filePath);
        Always.RequiresNotNull(applicationExecutableFile);
        Always.RequiresNotNull(privateKeyPasswordGenericStore);
        Always.RequiresNotNull(certificateGenerationParameters);
        Always.RequiresNotNull(certificateRequestParameters);

        // An invalid path becomes a UAException here, before the SDK is called, so callers only
        // ever see the declared exception type.
        Exception? exception = FileInfoUtilities.TryNew(filePath, out FileInfo? fileInfo);
        if (exception is not null)
        {
            throw UAException.Create(exception);
        }
        // The SDK loader is told which configuration type to build. Here that is the SDK's own
        // configuration type.
        var sdkApplicationConfiguration_type = typeof(ApplicationConfiguration);
        ApplicationConfiguration? sdkApplicationConfiguration = null;
        // Running the load through PerformSdkAction turns any SDK failure into a returned
        // exception, which is then wrapped as a UAException.
        exception = PerformSdkAction("ApplicationConfiguration.LoadWithNoValidation",
            () =>
                {
                    sdkApplicationConfiguration = ApplicationConfiguration.LoadWithNoValidation(fileInfo, sdkApplicationConfiguration_type, null);
                }
            );
        if (exception is not null)
        {
            throw UAException.Create(exception);
        }
        // No telemetry context is supplied, so a null one is passed on.
        ITelemetryContext? sdkTelemetryContext = null;
        return FromSdkApplicationConfiguration(sdkApplicationConfiguration, sdkTelemetryContext, applicationExecutableFile, stateStorageProvider,
            privateKeyPasswordGenericStore, certificateGenerationParameters, certificateRequestParameters);
    }

    #endregion

    #region Private static methods

    [NotNull]
    [ThrowsNothing]
    private static IEasyUAClientServerApplication FromSdkApplicationConfiguration(
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration, [CanBeNull] ITelemetryContext? sdkTelemetryContext,
        [NotNull] string applicationExecutableFile,
        [CanBeNull] IStorageProvider? stateStorageProvider,
        [NotNull] IGenericStore<string, string> privateKeyPasswordGenericStore,
        [NotNull] CertificateGenerationParameters certificateGenerationParameters,
        [NotNull] UACertificateRequestParameters certificateRequestParameters
        )
    {
        EasyUAClientCore client = new();
        // A configuration without a server section yields an empty host set. Otherwise the hosts
        // come from both the base and the alternate addresses.
        var serverHostNames = sdkApplicationConfiguration.ServerConfiguration is not { } serverConfiguration
            ? new HashSet<string>()
            : serverConfiguration.BaseAddresses
                .Concat(serverConfiguration.AlternateBaseAddresses)
                .Select(UriUtilities.SafeExtractHost)
                .Where(s => !string.IsNullOrEmpty(s))
                .ToHashSet();
        // The host collection is built once here, so the delegates below all return this same
        // snapshot.
        var hostNames = new StringCollection(serverHostNames!);
        var sdkClientServerApplication = new SdkApplicationConfigurationClientServerApplication(
            sdkApplicationConfiguration, sdkTelemetryContext, () => applicationExecutableFile!, PerformSdkAction,
            () => UAClientServerEngineBase.CreateApplicationStoreGroup(sdkApplicationConfiguration),
            new UAApplicationState(stateStorageProvider, () => sdkApplicationConfiguration.ApplicationUri, null), privateKeyPasswordGenericStore,
            () => certificateGenerationParameters, () => certificateRequestParameters,
            () => hostNames, names => names ?? hostNames);
        return new NetSdkEasyUAClientServerApplication(client, sdkClientServerApplication);
    }

    [CanBeNull]
    private static Exception? PerformSdkAction([NotNull] string name, [NotNull] Action action)
    {
        try
        {
            action();
            return null;
        }
        catch (Exception exception)
        {
            return exception;
        }
    }
    
    #endregion
}
