using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Persistence;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Implementation.NetSdk;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Administration.Internal
{
	/// <summary>
	/// Administration of UA client/server applications and associated configurations.
	/// </summary>
	[System.CLSCompliant(true)]
	[System.Runtime.InteropServices.ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class UAApplicationsAdministration
	{
		/// <summary>
		/// Creates a client/server application object from an SDK application configuration.
		/// </summary>
		[NotNull]
		[ThrowsNothing]
		private static IEasyUAClientServerApplication FromSdkApplicationConfiguration(
			[NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
			[NotNull] string applicationExecutableFile,
			[CanBeNull] IStorageProvider stateStorageProvider,
			[NotNull] IGenericStore<string, string> privateKeyPasswordGenericStore,
			[NotNull] CertificateGenerationParameters certificateGenerationParameters,
			[NotNull] UACertificateRequestParameters certificateRequestParameters)
		{
			// The client core is created fresh for each application object and handed to it; it is
			// not shared with other applications built here.
			var clientCore = new EasyUAClientCore();

			// Collect the host names used in the server base addresses, if any
			Opc.Ua.ServerConfiguration sdkServerConfiguration = sdkApplicationConfiguration.ServerConfiguration;
			// Without a server configuration the set is empty, so a client-only configuration
			// yields no host names rather than failing.
			HashSet<string> hostNameSet = (sdkServerConfiguration == null)
				? new HashSet<string>()
				: sdkServerConfiguration.BaseAddresses
					.Concat(sdkServerConfiguration.AlternateBaseAddresses)
					.Select(address => UriUtilities.SafeExtractHost(address))
					.Where(s => !string.IsNullOrEmpty(s))
					.ToHashSet();
			// Base and alternate addresses often share a host, and the hash set keeps each host
			// once; addresses whose host cannot be extracted are dropped by the empty-string
			// filter.
			var hostNames = new StringCollection(hostNameSet);

			// The lambdas are evaluated on demand by the application object, so the captured
			// configuration and parameter objects must stay alive and are read as they are at call
			// time, not at construction.
			ISdkClientServerApplication sdkClientServerApplication = new SdkApplicationConfigurationClientServerApplication(
				sdkApplicationConfiguration,
				() => applicationExecutableFile,
				PerformSdkAction,
				() => UAClientServerEngineBase.CreateApplicationStoreGroup(sdkApplicationConfiguration),
				new UAApplicationState(stateStorageProvider, () => sdkApplicationConfiguration.ApplicationUri, null),
				privateKeyPasswordGenericStore,
				() => certificateGenerationParameters,
				() => certificateRequestParameters,
				() => hostNames,
				names => names ?? hostNames);

			// The same client core instance is passed to the result, binding the application
			// object to it.
			return new NetSdkEasyUAClientServerApplication(clientCore, sdkClientServerApplication);
		}

		/// <summary>
		/// Performs an SDK action and returns the exception it has thrown, if any.
		/// </summary>
		/// <param name="name">Name of the action.</param>
		/// <param name="action">The action to be performed.</param>
		/// <returns>The exception thrown by the action, or <c>null</c> if the action has succeeded.</returns>
		[CanBeNull]
		private static Exception PerformSdkAction([NotNull] string name, [NotNull] Action action)
		{
			// Every exception is caught and returned instead of thrown, so callers decide how to
			// wrap it; the name argument plays no part in the outcome.
			try
			{
				action();
			}
			catch (Exception exception)
			{
				// Returning the exception object keeps its original type and stack trace for the
				// caller to wrap.
				return exception;
			}
			return null;
		}

		/// <summary>
		/// Flag indicating whether to observe UA application announcements.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _observeAnnouncements = true;

		/// <summary>
		/// Gets or sets the flag indicating whether to observe UA application announcements.
		/// </summary>
		public bool ObserveAnnouncements
		{
			get => _observeAnnouncements;
			set
			{
				// Setting the same value again is a no-op, so the change handler runs only on an
				// actual transition.
				if (value == _observeAnnouncements) return;
				var oldValue = _observeAnnouncements;
				_observeAnnouncements = value;
				// The field is updated before the handler runs, so the handler sees the new value
				// in the field and the previous one in its argument.
				OnObserveAnnouncementsChange(oldValue);
			}
		}

		/// <summary>
		/// Called when the <see cref="ObserveAnnouncements"/> property has changed.
		/// </summary>
		private void OnObserveAnnouncementsChange(bool oldValue)
		{
		}

		/// <summary>
		/// Discovers observed UA applications announced on the network via Local Discovery Server (LDS) Multicast
		/// registration.
		/// </summary>
		/// <returns>
		/// List of instances of <see cref="UAApplicationElement"/> containing information about found UA applications.
		/// </returns>
		[ItemNotNull]
		[NotNull]
		[ThrowsNothing]
		public IReadOnlyList<UAApplicationElement> DiscoverAnnounced()
		{
			// This always throws, despite the ThrowsNothing attribute on the method.
			throw new NotImplementedException().SetErrorId("BriviNex.{535E0FC8}");
		}

		/// <summary>
		/// Gets a UA client/server application based on its announcement (by its application URI).
		/// </summary>
		/// <param name="applicationUriString">Application URI as a string.</param>
		/// <returns>
		/// <see cref="IEasyUAClientServerApplication"/> object representing the specified UA client/server application.
		/// </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(UAException))]
		public IEasyUAClientServerApplication GetAnnounced([NotNull] string applicationUriString)
		{
			// The null check runs first, so a null argument raises ArgumentNullException rather
			// than NotImplementedException.
			Always.RequiresNotNull(applicationUriString, nameof(applicationUriString));

			throw new NotImplementedException().SetErrorId("BriviNex.{B4462996}");
		}

		/// <summary>
		/// Gets a UA client/server application based on its announcement (by its application URI).
		/// </summary>
		/// <param name="applicationUri">Application URI as an instance of <see cref="Uri"/>.</param>
		/// <returns>
		/// <see cref="IEasyUAClientServerApplication"/> object representing the specified UA client/server application.
		/// </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(UAException))]
		public IEasyUAClientServerApplication GetAnnounced([NotNull] Uri applicationUri)
		{
			// OriginalString keeps the URI text exactly as given, without the normalization that
			// ToString or AbsoluteUri may apply.
			return GetAnnounced(Always.PassThroughNonNull(applicationUri, nameof(applicationUri)).OriginalString);
		}

		/// <summary>
		/// Creates a new instance of <see cref="IEasyUAClientServerApplication"/> from the specified OPC UA application configuration file.
		/// </summary>
		/// <param name="filePath">Path of the application configuration file (XML).</param>
		/// <param name="applicationExecutableFile">Path of the application executable file.</param>
		/// <param name="stateStorageProvider">Storage provider for the application state; may be <c>null</c>.</param>
		/// <param name="privateKeyPasswordGenericStore">Store for private key passwords.</param>
		/// <param name="certificateGenerationParameters">Certificate generation parameters.</param>
		/// <param name="certificateRequestParameters">Certificate request parameters.</param>
		/// <returns>Instance of the application.</returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(UAException))]
		public IEasyUAClientServerApplication FromApplicationConfigurationFile(
			[NotNull] string filePath,
			[NotNull] string applicationExecutableFile,
			[CanBeNull] IStorageProvider stateStorageProvider,
			[NotNull] IGenericStore<string, string> privateKeyPasswordGenericStore,
			[NotNull] CertificateGenerationParameters certificateGenerationParameters,
			[NotNull] UACertificateRequestParameters certificateRequestParameters)
		{
			Always.RequiresNotNull(filePath, nameof(filePath));
			Always.RequiresNotNull(applicationExecutableFile, nameof(applicationExecutableFile));
			Always.RequiresNotNull(privateKeyPasswordGenericStore, nameof(privateKeyPasswordGenericStore));
			Always.RequiresNotNull(certificateGenerationParameters, nameof(certificateGenerationParameters));
			Always.RequiresNotNull(certificateRequestParameters, nameof(certificateRequestParameters));

			// Path syntax problems surface here as a UAException before any attempt to load the
			// file.
			Exception exception = FileInfoUtilities.TryNew(filePath, out System.IO.FileInfo fileInfo);
			if (exception != null)
				throw UAException.Create(exception);

			Type systemType = typeof(Opc.Ua.ApplicationConfiguration);
			Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration = null;
			// Loading without validation means certificates and stores referenced by the file are
			// not checked at this point; any load failure, including a missing or malformed file,
			// is rethrown wrapped in UAException.
			exception = PerformSdkAction("ApplicationConfiguration.LoadWithNoValidation", () =>
			{
				sdkApplicationConfiguration = Opc.Ua.ApplicationConfiguration.LoadWithNoValidation(fileInfo, systemType);
			});
			if (exception != null)
				throw UAException.Create(exception);

			// The configuration is non-null here, because a failed load has already thrown.
			return FromSdkApplicationConfiguration(sdkApplicationConfiguration, applicationExecutableFile, stateStorageProvider,
				privateKeyPasswordGenericStore, certificateGenerationParameters, certificateRequestParameters);
		}
	}
}
