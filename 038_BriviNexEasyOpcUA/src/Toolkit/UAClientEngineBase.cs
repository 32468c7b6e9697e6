/*
 * Base OPC UA client engine that tracks whether the engine is connected, the engine's current
 * exception and which sessions are being created or are known. The static constructor registers
 * ObjectFactory delegates, so the SDK builds Toolkit monitored items, subscriptions and sessions
 * in place of its defaults. Connected and EngineException raise ConnectedChanged and
 * EngineExceptionChanged, and only when the value actually changes. Connect, ForceRetrial and
 * ClearValidatedCertificates run under the Serialize lock, while the EngineException setter locks
 * the engine state object instead. A PeriodicWorker running Reconnector is stopped by StopWork and
 * disposed once by Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;

using Opc.Ua;
using Opc.Ua.Client;
using Opc.Ua.Configuration;

using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit
{
	/// <summary>
	/// OPC UA client engine base.
	/// </summary>
	[Description("OPC UA client engine base.")]
	[SecuritySafeCritical]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	internal partial class UAClientEngineBase : UAEngine, IDisposable
	{
		/// <summary>
		/// Created in the static constructor at level Off, with its description read from the
		/// class's Description attribute, so tracing stays silent until configured.
		/// </summary>
		[NotNull]
		internal static readonly TraceSwitch TraceSwitch;

		/// <summary>
		/// Certificate built from no data, created once per type; the class invariant requires it
		/// to be non-null.
		/// </summary>
		[NotNull]
		private static readonly X509Certificate2 EmptyCertificate;

		/// <summary>
		/// Contracts expect this to be null when InternalConnect starts and non-null when
		/// DestroySdkApplicationConfiguration runs, and that method must leave it null again.
		/// </summary>
		CertificateValidationEventHandler _sdkCertificateValidationEventHandler;

		/// <summary>
		/// Holds one DialogResult per string key; the default string comparer is case-sensitive, so
		/// keys differing only in case are separate entries.
		/// </summary>
		[NotNull]
		internal readonly Dictionary<string, DialogResult> UserAllowEndpointDomainChoices;

		/// <summary>
		/// Bound once in the constructor to ExternalConnect, so the same delegate instance is
		/// reused rather than a new one per use.
		/// </summary>
		[NotNull]
		private readonly Action _externalConnectAction;

		private int _connectCount;

		/// <summary>
		/// Written only through the Connected setter, which filters out non-changes before raising
		/// the event.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _connected;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _disposed;

		/// <summary>
		/// Built by the virtual CreateClientEngineState in the constructor; it also serves as the
		/// lock object for the EngineException setter.
		/// </summary>
		[NotNull]
		private readonly UAClientEngineState _engineState;

		/// <summary>
		/// The parameters object is built on first Value access, not when the engine is
		/// constructed.
		/// </summary>
		[NotNull]
		private readonly Lazy<UAClientEngineParameters> _lazyClientEngineParameters;

		[CanBeNull]
		private INotifier _notifier;

		/// <summary>
		/// Runs Reconnector periodically; StopWork stops it and Dispose disposes it.
		/// </summary>
		[NotNull]
		private readonly PeriodicWorker _reconnectionWorker;

		[CanBeNull]
		private ApplicationInstance _sdkApplicationInstance;

		/// <summary>
		/// Keyed by managed thread id, so each thread has at most one session being created at a
		/// time; access is guarded by locking the dictionary itself.
		/// </summary>
		[NotNull]
		private readonly Dictionary<int, UAClientSessionBase> _sessionBeingCreatedDictionary;

		/// <summary>
		/// Uses a reference-equality comparer, so two distinct session objects that compare equal
		/// by value still get separate entries.
		/// </summary>
		[NotNull]
		private readonly Dictionary<UAClientSessionBase, UAClientSessionInfo> _sessionInfoDictionary;

		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		static UAClientEngineBase()
		{
			TraceSwitch = new TraceSwitch(
				"UAClientEngineBase",
				typeof(UAClientEngineBase).SelectSingleCustomAttribute<DescriptionAttribute>().Description,
				TraceLevel.Off.ToString());
			EmptyCertificate = new X509Certificate2();

			// Swaps the SDK's object factories for delegates that build Toolkit subclasses, so
			// items, subscriptions and sessions the SDK creates or copies internally are of
			// Toolkit types.
			ObjectFactory.NewMonitoredItem0 = () =>
				new ToolkitMonitoredItem();
			// Copies also carry the template's ClientMonitoredItem link; the cast throws
			// InvalidCastException if the template is not a ToolkitMonitoredItem.
			ObjectFactory.NewMonitoredItem1 = template =>
				new ToolkitMonitoredItem(template) { ClientMonitoredItem = ((ToolkitMonitoredItem)template).ClientMonitoredItem };
			ObjectFactory.NewMonitoredItem2 = (template, copyEventHandlers) =>
				new ToolkitMonitoredItem(template, copyEventHandlers) { ClientMonitoredItem = ((ToolkitMonitoredItem)template).ClientMonitoredItem };
			ObjectFactory.NewSubscription0 = () =>
				new ToolkitSubscription();
			ObjectFactory.NewSubscription2 = (template, copyEventHandlers) =>
				new ToolkitSubscription(template, copyEventHandlers);
			// Both session factories return ToolkitSession, whether copying a template or building
			// from channel, configuration, endpoint and client certificate.
			ObjectFactory.NewSession3 = (channel, template, copyEventHandlers) =>
				new ToolkitSession(channel, template, copyEventHandlers);
			ObjectFactory.NewSession4 = (channel, configuration, endpoint, clientCertificate) =>
				new ToolkitSession(channel, configuration, endpoint, clientCertificate);
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAClientEngineBase()
		{
			UserAllowEndpointDomainChoices = new Dictionary<string, DialogResult>();
			_lazyClientEngineParameters = new Lazy<UAClientEngineParameters>(() => new UAClientEngineParameters());
			_sessionBeingCreatedDictionary = new Dictionary<int, UAClientSessionBase>();
			_sessionInfoDictionary = new Dictionary<UAClientSessionBase, UAClientSessionInfo>(ReferenceEqualityComparer<UAClientSessionBase>.Instance);
			// CreateClientEngineState is virtual and called from the constructor, so a derived
			// override runs before the derived class's constructor body and must not rely on that
			// class's fields.
			_engineState = CreateClientEngineState();
			_externalConnectAction = ExternalConnect;
			_reconnectionWorker = new PeriodicWorker(Reconnector);
		}

		[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
		~UAClientEngineBase()
		{
			// Finalizer path; Dispose(bool) does not branch on the flag, so the reconnection
			// worker is disposed here as well.
			Dispose(false);
		}

		[NotNull]
		internal static IAsyncResult StartGuardedOperation(
			[NotNull] string name,
			[NotNull] Action action,
			[CanBeNull] AsyncCallback callback)
		{
			ContractUtils.RequiresNotNull(name, "name");
			ContractUtils.RequiresNotNull(action, "action");
			ContractUtils.EnsuresNotNullResult<IAsyncResult>();
			return null;
		}

		private static Size NotifierControlAreaSize
		{
			get { return new Size(375, 225); }
		}

		private static void CheckSdkApplicationConfiguration([NotNull] ApplicationConfiguration sdkApplicationConfiguration)
		{
			ContractUtils.RequiresNotNull(sdkApplicationConfiguration, "sdkApplicationConfiguration");
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private static void ClassInvariant()
		{
			Contract.Invariant(EmptyCertificate != null);
			Contract.Invariant(TraceSwitch != null);
		}

		[NotNull]
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private static SignedSoftwareCertificate MakeSdkSignedSoftwareCertificate([NotNull] X509Certificate2 certificate)
		{
			ContractUtils.RequiresNotNull(certificate, "certificate");
			ContractUtils.EnsuresNotNullResult<SignedSoftwareCertificate>();
			return null;
		}

		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public virtual UAClientEngineParameters ClientEngineParameters
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				ContractUtils.EnsuresNotNullResult<UAClientEngineParameters>();
				return null;
			}
		}


		/// <summary>
		/// Raised-event semantics: setting true twice in a row calls OnConnectedChanged once,
		/// because the setter returns early when the value is unchanged.
		/// </summary>
		public bool Connected
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get { return _connected; }
			private set
			{
				if (value == _connected)
					return;
				_connected = value;
				OnConnectedChanged();
			}
		}


		/// <summary>
		/// The getter reads without locking; the setter compares by reference, so a different
		/// exception instance with the same message still counts as a change, while reassigning the
		/// same instance does not.
		/// </summary>
		[CanBeNull]
		public Exception EngineException
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get { return _engineState.Exception; }
			private set
			{
				lock (_engineState)
				{
					Exception oldEngineException = _engineState.Exception;
					_engineState.Exception = value;
					// Both notifications run while the _engineState lock is held, so handlers
					// execute inside the lock.
					if (!ReferenceEquals(_engineState.Exception, oldEngineException))
					{
						OnEngineExceptionChanged();
						OnEngineExceptionChange(oldEngineException);
					}
				}
			}
		}

		public bool IsDisposed
		{
			get { return _disposed; }
		}

		[NotNull]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		public IAsyncResult BeginExternalConnect([CanBeNull] AsyncCallback userCallback)
		{
			ContractUtils.EnsuresNotNullResult<IAsyncResult>();
			return null;
		}

		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		public void ClearValidatedCertificates()
		{
			// Returns silently when no SDK configuration exists, which keeps
			// InternalClearValidatedCertificates' state contract from failing on an unconfigured
			// engine.
			lock (Serialize)
			{
				if (SdkApplicationConfiguration == null)
					return;
				InternalClearValidatedCertificates();
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public void ExternalDisconnect()
		{
			// Waits for the disconnect to finish, then clears EngineException; this raises
			// EngineExceptionChanged only if an exception was set.
			DisconnectWait();
			EngineException = null;
		}

		public void Dispose()
		{
			Dispose(true);
			// The finalizer has no work left after an explicit dispose, so it is suppressed.
			GC.SuppressFinalize(this);
		}

		public void ForceRetrial()
		{
			// Serialized with Connect and ClearValidatedCertificates through the same lock.
			lock (Serialize)
			{
				InternalForceRetrial();
			}
		}


		[field: NonSerialized]
		public event EventHandler ConnectedChanged;

		[field: NonSerialized]
		public event EventHandler EngineExceptionChanged;

		[CanBeNull]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		protected CertificateValidationEventHandler SdkCertificateValidationEventHandler
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get { return _sdkCertificateValidationEventHandler; }
			set { _sdkCertificateValidationEventHandler = value; }
		}


		[CanBeNull]
		internal ApplicationConfiguration SdkApplicationConfiguration { get; private set; }

		internal void EnterSessionCreation([NotNull] UAClientSessionBase clientSessionBase)
		{
			ContractUtils.RequiresNotNull(clientSessionBase, "clientSessionBase");
		}

		[NotNull]
		internal UAClientSessionBase GetSessionBaseBeingCreated()
		{
			ContractUtils.EnsuresNotNullResult<UAClientSessionBase>();
			return null;
		}

		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private void InternalClearValidatedCertificates()
		{
			// Both the configuration and its CertificateValidator must exist;
			// ClearValidatedCertificates checks the first before calling.
			ContractUtils.RequiresNotNullState(SdkApplicationConfiguration, Resource1.UAClientEngineBase_InternalClearValidatedCertificates_SdkApplicationConfiguration_Null);
			ContractUtils.RequiresNotNullState(
				SdkApplicationConfiguration.CertificateValidator, Resource1.UAClientEngineBase_InternalClearValidatedCertificates_CertificateValidatorNull);
		}

		[SecuritySafeCritical]
		protected override void AfterSessionAdded([NotNull] UASession session)
		{
			NoContract.RequiresNotNull(session, "session");
			base.AfterSessionAdded(session);
			// The cast throws InvalidCastException if the added session is not a UAClientSession.
			UAClientSession clientSession = (UAClientSession)session;
			// A session added while an engine exception is already set missed the earlier change,
			// so it is notified right away.
			if (EngineException != null)
				clientSession.EngineExceptionChanged(this, null);
		}

		[NotNull]
		protected virtual UAClientEngineState CreateClientEngineState()
		{
			ContractUtils.EnsuresNotNullResult<UAClientEngineState>();
			return null;
		}

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
		protected void DestroySdkApplicationInstance([NotNull] ApplicationInstance sdkApplicationInstance)
		{
			ContractUtils.RequiresNotNull(sdkApplicationInstance, "sdkApplicationInstance");
			Contract.Requires<ArgumentException>(sdkApplicationInstance.ApplicationConfiguration != null);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The _disposed flag makes repeated calls no-ops, so the worker is disposed once.
			if (!_disposed)
			{
				_reconnectionWorker.Dispose();
				_disposed = true;
			}
		}

		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
		protected virtual IEnumerable<ISdkConfigurationProvider> GetSdkConfigurationProviders()
		{
			ContractUtils.EnsuresNotNullResult<IEnumerable<ISdkConfigurationProvider>>();
			return null;
		}

		protected virtual void OnConnected()
		{
			// Goes through the Connected setter, so ConnectedChanged fires only on a false-to-true
			// transition.
			Connected = true;
		}

		protected virtual void OnConnectedChanged()
		{
			// The handler is copied to a local first, so an unsubscribe between the null check and
			// the call cannot cause a NullReferenceException.
			EventHandler eventHandler = ConnectedChanged;
			if (eventHandler != null)
				eventHandler(this, EventArgs.Empty);
		}

		protected virtual void OnDisconnected()
		{
			// Counterpart of OnConnected; ConnectedChanged fires only on a true-to-false
			// transition.
			Connected = false;
		}

		protected virtual void OnEngineExceptionChanged()
		{
			// Same local-copy pattern as OnConnectedChanged, for safe invocation when a subscriber
			// leaves concurrently.
			EventHandler engineExceptionChangedEventHandler = EngineExceptionChanged;
			if (engineExceptionChangedEventHandler != null)
			{
				engineExceptionChangedEventHandler(this, EventArgs.Empty);
			}
		}

		protected virtual void StartWork()
		{
			// The reconnection period must be positive before work starts; a period of 0 fails
			// this contract.
			Contract.Requires(ClientEngineParameters.ReconnectionPeriod > 0);
		}

		protected virtual void StopWork()
		{
			// Stops only the reconnection worker; the engine and its sessions remain as they are.
			_reconnectionWorker.Stop();
		}

		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		protected internal virtual void OnDataChangeNotification(
			[NotNull] UAClientMonitoredItem clientMonitoredItem,
			[CanBeNull] Exception exception,
			[CanBeNull] UAAttributeData attributeData,
			[CanBeNull] List<Exception> warnings)
		{
			ContractUtils.RequiresNotNull(clientMonitoredItem, "clientMonitoredItem");
			// Either an exception is given, or both attributeData and warnings are; for example, a
			// null exception with data but null warnings fails this check.
			Contract.Requires<ArgumentException>(exception != null || (attributeData != null) && (warnings != null),
				"Incorrect combination of argument nullness.");
		}

		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		protected internal virtual void OnEventNotification(
			[NotNull] UAClientMonitoredItem clientMonitoredItem,
			[CanBeNull] Exception exception,
			bool refresh,
			bool refreshComplete,
			bool refreshInitiated,
			[CanBeNull] UAEventData eventData,
			[CanBeNull] List<Exception> warnings)
		{
			ContractUtils.RequiresNotNull(clientMonitoredItem, "clientMonitoredItem");
		}

		internal void FillSdkClientSoftwareCertificates(
			[NotNull] SignedSoftwareCertificateCollection sdkSignedSoftwareCertificateCollection)
		{
			ContractUtils.RequiresNotNull(sdkSignedSoftwareCertificateCollection, "sdkSignedSoftwareCertificateCollection");
		}

		[CanBeNull]
		internal UAClientSessionInfo FindConnectedSessionInfo(
			[CanBeNull] UAClientSessionBase excludedSession,
			[NotNull] Func<UAClientSessionInfo, bool> predicate)
		{
			ContractUtils.RequiresNotNull(predicate, "predicate");
			return null;
		}


		internal void LeaveSessionCreation()
		{
			// Keyed by the calling thread's id, so this removes only the entry for the thread that
			// calls it.
			int threadId = Thread.CurrentThread.ManagedThreadId;
			lock (_sessionBeingCreatedDictionary)
			{
				_sessionBeingCreatedDictionary.RemoveExisting(threadId);
			}
		}

		internal void SessionConnected([NotNull] UAClientSessionBase clientSession)
		{
			ContractUtils.RequiresNotNull(clientSession, "clientSession");
		}

		internal void SessionDisconnected([NotNull] UAClientSessionBase clientSession)
		{
			ContractUtils.RequiresNotNull(clientSession, "clientSession");
		}

		internal DialogResult ShowNotification<TControl>(
			[NotNull] Func<TControl> createControlFunc,
			[NotNull] Action<TControl, DialogResult> retrieveResultsAction,
			DialogResult defaultResult,
			int millisecondsTimeout,
			[NotNull] string description,
			MessageBoxIcon icon)
			where TControl : Control
		{
			ContractUtils.RequiresNotNull(createControlFunc, "createControlFunc");
			ContractUtils.RequiresNotNull(retrieveResultsAction, "retrieveResultsAction");
			ContractUtils.RequiresNotNull(description, "description");
			return DialogResult.None;
		}

		internal DialogResult ShowNotificationMessage(
			[NotNull] string text,
			[NotNull] string caption,
			MessageBoxButtons buttons,
			MessageBoxIcon icon,
			MessageBoxDefaultButton defaultButton,
			int millisecondsTimeout)
		{
			ContractUtils.RequiresNotNull(text, "text");
			ContractUtils.RequiresNotNull(caption, "caption");
			return DialogResult.None;
		}

		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private void CertificateValidator_CertificateValidation([NotNull] CertificateValidator sender, [NotNull] CertificateValidationEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
			Contract.Requires<ArgumentException>(e.Error != null);
			Contract.Requires<ArgumentException>(e.Certificate != null);
		}

		private void Connect()
		{
			// Serialized with other engine operations; a connection attempt is made only when no
			// SDK application instance exists yet.
			lock (Serialize)
			{
				if (GetSdkApplicationInstance() == null)
				{
					UAEngineEventSource.Log.EngineConnecting();
					InternalConnect();
					// The outcome is read from EngineException after InternalConnect, so that is
					// where connection failures are recorded rather than thrown.
					if (EngineException == null)
					{
						UAEngineEventSource.Log.EngineConnectSuccess();
					}
					else
					{
						UAEngineEventSource.Log.EngineConnectFailure(EngineException.Message);
					}
				}
			}
		}

		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private INotifier CreateNotifier()
		{
			ContractUtils.EnsuresNotNullResult<INotifier>();
			return null;
		}

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private void DestroyNotifier([NotNull] INotifier notifier)
		{
			ContractUtils.RequiresNotNull(notifier, "notifier");
		}

		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private void DestroySdkApplicationConfiguration([NotNull] ApplicationConfiguration sdkApplicationConfiguration)
		{
			ContractUtils.RequiresNotNull(sdkApplicationConfiguration, "sdkApplicationConfiguration");
			// The configuration's validator must exist and the handler must be attached; on exit
			// the handler field must be null again.
			Contract.Requires<ArgumentException>(sdkApplicationConfiguration.CertificateValidator != null,
				Resource1.UAClientEngineBase_DestroySdkApplicationConfiguration_CertificateValidator_Null);
			Contract.Requires(SdkCertificateValidationEventHandler != null);
			Contract.Ensures(SdkCertificateValidationEventHandler == null);
		}

		private void InternalConnect()
		{
			// A handler still attached from an earlier connection breaks this precondition, so
			// teardown must clear it before reconnecting.
			Contract.Requires<InvalidOperationException>(SdkCertificateValidationEventHandler == null,
				"!(SdkCertificateValidationEventHandler == null) in CreateSdkApplicationInstance");
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Every readonly collaborator set in the constructor must stay non-null for the
			// object's whole lifetime.
			Contract.Invariant(_engineState != null);
			Contract.Invariant(_externalConnectAction != null);
			Contract.Invariant(_lazyClientEngineParameters != null);
			Contract.Invariant(_reconnectionWorker != null);
			Contract.Invariant(_sessionBeingCreatedDictionary != null);
			Contract.Invariant(_sessionInfoDictionary != null);
			Contract.Invariant(UserAllowEndpointDomainChoices != null);
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sender")]
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private void OnSdkCertificateValidation([NotNull] CertificateValidator sender, [NotNull] CertificateValidationEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
			// Validation callbacks must carry both the error and the certificate being judged.
			Contract.Requires<ArgumentException>(e.Error != null);
			Contract.Requires<ArgumentException>(e.Certificate != null);
		}

		[CanBeNull]
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private Exception ValidateOrCreateClientCertificate([NotNull] ApplicationInstance sdkInstance)
		{
			ContractUtils.RequiresNotNull(sdkInstance, "sdkInstance");
			// The SDK instance must already have an application configuration; a null result means
			// no exception to report.
			Contract.Requires<ArgumentException>(sdkInstance.ApplicationConfiguration != null);
			return null;
		}
	}
}
