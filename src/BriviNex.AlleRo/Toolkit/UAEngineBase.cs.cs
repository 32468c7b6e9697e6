using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Utilities;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Extensions.Logging;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Reflection.Utilities;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;

using Opc.Ua;
using Opc.Ua.Configuration;

using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.Utilities;
using BriviNex.BaseLib.Algorithms;

namespace BriviNex.EasyOpc.UA.Toolkit
{
	/// <summary>
	/// Base class for all OPC UA engines.
	/// </summary>
	/// <remarks>
	/// This class is thread-safe.
	/// </remarks>
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[ComVisible(false)]
	[System.ComponentModel.Description("OPC UA engine base.")]
	public abstract class UAEngineBase : IDisposable
	{
		#region Private Fields

		private const int ActivityEventListLengthLimit = 25;
		private const string SdkProfilingActivitySourceName = "BriviNex.EasyOpc.UA.Sdk.Profiling";
		private const string SdkLogTraceSourceName = "BriviNex.EasyOpc.UA.UAEngineBase.SdkLog"; // Property needs to use constants...
		private const string TraceSourceName = "BriviNex.EasyOpc.UA.UAEngineBase"; // Property needs to use constants...

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static int _connectionCount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static bool _sdkEncodeableFactoryRootIsInitialized;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static bool _sdkIsInitialized;
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static UAEngineBase _sdkEventGatheringEngine;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly NestedThreadActivityEventGatherer<object> _nestedThreadActivityEventGatherer = new NestedThreadActivityEventGatherer<object>(() => "*Event list length limit exceeded*", ActivityEventListLengthLimit);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Assembly _applicationAssembly;
		private readonly IServiceProvider _serviceProvider;

		private CompositeLogger _toolkitLogger;
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Action _externalConnectAction;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _connectCount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _connected;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _disposed;
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object _engineRecord;
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly LockingRetriableState _engineState;
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Lazy<ISystemClock> _lazySystemClock;
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Lazy<ITiming> _lazyTiming;
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private SdkMessageDlg _sdkMessageDlg;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly object _serializeReconnectionsWorker = new object();

		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private PeriodicWorker _reconnectionWorker;

		#endregion

		#region Construction and Destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <remarks>
		/// Use this constructor when creating <see cref="UAEngineBase"/> subclasses in code that does not have access
		/// to a service provider and has no use of dependency injection. It is equivalent to initializing the class
		/// with a <see cref="Internal.NullServiceProvider"/>.
		/// </remarks>
		protected UAEngineBase()
			: this(NullServiceProvider.Instance)
		{
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serviceProvider">The service provider, e.g. for dependency injection.</param>
		protected UAEngineBase([NotNull] IServiceProvider serviceProvider)
		{
			// Runs first so a null provider fails before any field is set.
			Always.RequiresNotNull(serviceProvider, nameof(serviceProvider)); // ...not placed after Serialize.
			this._applicationAssembly = AssemblyUtilities.ApplicationAssembly;
			_engineState = CreateEngineState();
			_externalConnectAction = ExternalConnect;
			// The clock and timing services are resolved lazily on first use, with the default
			// instances used when the provider has none.
			_lazySystemClock = new Lazy<ISystemClock>(() => ServiceProvider.GetService<ISystemClock>() ?? DefaultSystemClock.Instance);
			_lazyTiming = new Lazy<ITiming>(() => ServiceProvider.GetService<ITiming>() ?? SystemTiming.Instance);
			Serialize = new object();
			this._serviceProvider = serviceProvider;
		}


		/// <summary>
		/// Finalizer.
		/// </summary>
		~UAEngineBase()
		{
			Dispose(false);
		}

		#endregion

		#region Protected Class Methods

		/// <summary>
		/// Formats the message for operation error.
		/// </summary>
		/// <param name="format">The error message format.</param>
		/// <param name="exception">The exception.</param>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		[NotNull]
		protected static string FormatOperationErrorMessage(
			[NotNull] [LocalizationRequired] string format, [NotNull] Exception exception, [NotNull] string name)
		{
			Always.RequiresNotNull(format, nameof(format));
			Always.RequiresNotNull(exception, "exception");
			Always.RequiresNotNull(name, "name");

			// Format placeholders: {0} operation name, {1} exception type, {2} source ("??" when
			// null), {3} exception descent lines.
			return string.Format(CultureInfo.CurrentCulture,
				format,
				name,
				exception.GetType(),
				exception.Source ?? "??",
				exception.GetDescendLines()
				);
		}

		#endregion

		#region Internal Class Methods

		[NotNull]
		internal static string ApplicationNameFromSdk([CanBeNull] LocalizedText sdkApplicationName)
		{
			// A null LocalizedText or a null Text gives an empty string, never null.
			var result = (string) null;
			if ((sdkApplicationName != null))
				result = sdkApplicationName.Text;
			return (result ?? "");
		}

		#endregion

		#region Private Class Methods

		[UsedImplicitly]
		private static void ClassInvariant()
		{
		}


		[NotNull]
		private static System.Diagnostics.BooleanSwitch GetCallAreaSwitch(UASdkCallType callType)
		{
			// Indexed by the enum's integer value, so the order Object, Method, Target,
			// Environment, Client, External must match the UASdkCallType values.
			return CallAreaSwitchArray[(int) callType];
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// When true, the object is connected to the OPC source server.
		/// </summary>
		/// <remarks>
		/// The value can be affected by <see cref="ExternalDisconnect"/> and <see cref="BeginExternalDisconnect"/>.
		/// That is, if the user disconnects, the value may become false at that moment;
		/// as opposed to only becoming false upon external conditions (such as communication disruption or a server restart).
		/// </remarks>
		public bool Connected
		{
			[Pure]
			get { return _connected; }

			private set
			{
				// Accept the new value only if it differs from the old one.
				if (value == _connected)
					return;

				// Assign the new value to the field that backs the property.
				_connected = value;

				// Raise the event
				OnConnectedChanged();
			}
		}


		/// <summary>
		/// The exception, if any (on connected or background error).
		/// </summary>
		[CanBeNull]
		public Exception EngineException
		{
			[Pure]
			get { return _engineState.Exception; }

			// Only the derived class should set this property.
			protected set
			{
				// Setting and change notification happen under the state lock, so handlers of both
				// events run while it is held.
				lock (_engineState)
				{
					var oldValue = _engineState.Exception;
					_engineState.Exception = value;

					// Raise an event if the value really has changed
					// Note the comparison is reference-wise.
					if (!ReferenceEquals(_engineState.Exception, oldValue))
					{
						// Raise an event both in .NET and COM manner.
						OnEngineExceptionChanged();
						OnEngineExceptionChange(oldValue);
					}
				}
			}
		}

		/// <summary>
		/// Determines whether the object is already disposed.
		/// </summary>
		/// <seealso cref="DisposableObject.IsDisposed"/>
		/// <seealso cref="DisposableObject.Dispose()"/>
		public bool IsDisposed
		{
			get { return _disposed; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// <see cref="ExternalConnect"/>: Asynchronously, starts calling the method.
		/// </summary>
		/// <param name="userCallback">
		/// An <see cref="T:System.AsyncCallback"/> delegate that is executed when the method invocation completes. Can be null.
		/// </param>
		/// <returns>
		/// An <see cref="T:System.IAsyncResult"/> that represents the status of the invocation.
		/// Its <see cref="System.IAsyncResult.IsCompleted"/> will only indicate in a reliable way, if retrieved
		/// within the callback <paramref name="userCallback"/>.
		/// </returns>
		/// <remarks>
		/// An active invocation <i>has to</i> be finished by calling <c>EndExternalConnect(<i>result</i>)</c>. This can be done:
		/// <list type="bullet">
		/// <item><description>from within the callback <paramref name="userCallback"/>;</description></item>
		/// <item><description>or by polling <see cref="System.IAsyncResult.IsCompleted">result.IsCompleted</see>, to determine when the method completes, and then calling the <c>End</c> method;</description></item>
		/// <item><description>or using the <see cref="System.IAsyncResult.AsyncWaitHandle">result.AsyncWaitHandle</see>.</description></item>
		/// </list>
		/// </remarks>
		[NotNull]
		public IAsyncResult BeginExternalConnect([CanBeNull] AsyncCallback userCallback)
		{
			return StartGuardedOperation("UAEngineBase.BeginExternalConnect", _externalConnectAction, userCallback);
		}


		/// <summary>
		/// <see cref="ExternalDisconnect"/>: Asynchronously, starts calling the method.
		/// </summary>
		/// <param name="userCallback">
		/// An <see cref="T:System.AsyncCallback"/> delegate that is executed when the method invocation completes. Can be null.
		/// </param>
		/// <returns>
		/// An <see cref="T:System.IAsyncResult"/> that represents the status of the invocation.
		/// Its <see cref="System.IAsyncResult.IsCompleted"/> will only indicate in a reliable way, if retrieved
		/// within the callback <paramref name="userCallback"/>.
		/// </returns>
		/// <remarks>
		/// An active invocation <i>has to</i> be finished by calling <c>EndExternalConnect(<i>result</i>)</c>. This can be done:
		/// <list type="bullet">
		/// <item><description>from within the callback <paramref name="userCallback"/>;</description></item>
		/// <item><description>or by polling <see cref="System.IAsyncResult.IsCompleted">result.IsCompleted</see>, to determine when the method completes, and then calling the <c>End</c> method;</description></item>
		/// <item><description>or using the <see cref="System.IAsyncResult.AsyncWaitHandle">result.AsyncWaitHandle</see>.</description></item>
		/// </list>
		/// </remarks>
		[NotNull]
		public IAsyncResult BeginExternalDisconnect([CanBeNull] AsyncCallback userCallback)
		{
			return StartGuardedOperation("UAEngineBase.BeginExternalDisconnect", ExternalDisconnect, userCallback);
		}


		public void ExternalConnect()
		{
			// Counted per instance, then per process, so application info is emitted once per
			// process on the very first connect.
			EnsureActionsOnFirstConnect();
			Connect();
			// Worker creation is idempotent, so repeated connects keep one reconnection worker.
			StartReconnections();
		}


		public void ExternalDisconnect()
		{
			// Reconnections are stopped first so the periodic worker cannot reconnect the engine
			// between the disconnect and the reset of EngineException.
			StopReconnections();
			DisconnectWait();
			// Clearing EngineException after a user disconnect raises EngineExceptionChanged if an
			// error was set, without the failure diagnostics.
			EngineException = null;
		}


		public void ForceRetrial()
		{
			lock (Serialize)
			{
				InternalForceRetrial();
			}
		}


		/// <summary>
		/// Occurs when the property <see cref="Connected"/> changes.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler ConnectedChanged;

		/// <summary>
		/// Occurs when the property <see cref="EngineException"/> changes.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler EngineExceptionChanged;

		#endregion

		#region Protected Methods

		#region IDisposable Members

		/// <summary>
		/// Releases the resources used by the object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		/// Gets an instance of <see cref="Assembly"/> from which the host application was started.
		/// </summary>
		/// <remarks>
		/// The value returned is the entry assembly of the current thread's domain.
		/// However, if the engine is residing in some user library, rather than in the application executable file,
		/// this may return an erroneous result, as it defers to the framework.
		/// </remarks>
		[CanBeNull]
		protected Assembly ApplicationAssembly
		{
			[Pure]
			get { return _applicationAssembly; }
		}


		/// <summary>
		/// Gets the name of the event source used for diagnostics.
		/// </summary>
		[NotNull]
		protected abstract string EventSourceName
		{
			[Pure]
			get;
		}


		/// <summary>
		/// Gets the value of the "reconnection period" (desired interval between reconnections).
		/// </summary>
		/// <remarks>
		/// The value -1 turns automated reconnections off, as does the value 0, which forces the periodic processing not to be run at all.
		/// Values above the integer <see cref="Int32.MaxValue"/> are not supported.
		/// </remarks>
		protected virtual int ReconnectionPeriod
		{
			get { return (-1); }
		}

		/// <summary>
		/// Gets service provider (for example to support dependency injection).
		/// </summary>
		[NotNull]
		protected IServiceProvider ServiceProvider
		{
			[Pure]
			get { return _serviceProvider; }
		}


		/// <summary>
		/// Gets the composite logger.
		/// </summary>
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected CompositeLogger ToolkitLogger
		{
			[Pure, DebuggerNonUserCode]
			get { return _toolkitLogger; }
			[DebuggerNonUserCode]
			private set { _toolkitLogger = value; }
		}


		/// <summary>
		/// Engine-specific object maintained by the toolkit.
		/// </summary>
		[CanBeNull]
		protected object UnsynchronizedEngineRecord
		{
			get { return _engineRecord; }
		}


		[NotNull]
		protected virtual LockingRetriableState CreateEngineState()
		{
			return new LockingRetriableState();
		}


		/// <summary>
		/// Connects to the UA SDK.
		/// </summary>
		protected void ConnectSdk()
		{
			lock (SerializeSdk)
			{
				// The count is read before the add, so only the engine that moves the set from
				// empty to one initializes the SDK; adding an engine already present leaves the
				// count unchanged.
				var oldCount = EnginesConnectedToSdk.Count;
				EnginesConnectedToSdk.Add(this);
				// The static flag also blocks a second initialization if the set was emptied
				// without finalizing.
				if (oldCount == 0 && !_sdkIsInitialized)
				{
					InitializeSdk();
					_sdkIsInitialized = true;
				}
			}
		}


		[UsedImplicitly]
		protected virtual void DisconnectAll()
		{
		}

		/// <summary>
		/// Disconnects from the OPC-UA SDK.
		/// </summary>
		protected void DisconnectSdk()
		{
			lock (SerializeSdk)
			{
				// The SDK is torn down only when the last connected engine leaves; every other
				// engine just removes itself.
				EnginesConnectedToSdk.RemoveExisting(this);
				if (EnginesConnectedToSdk.Count == 0 && _sdkIsInitialized)
				{
					FinalizeSdk();
					_sdkIsInitialized = false;
				}
			}
		}


		/// <summary>
		/// Performs the object-specific tasks associated with freeing, releasing, or
		/// resetting unmanaged resources.
		/// </summary>
		/// <param name="disposing">True if called from <see cref="Dispose()"/>, false if called from the finalizer.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Repeated Dispose calls do nothing after the first.
			if (_disposed)
				return;

			// Only a connected engine, with a non-null record, is disconnected; from the finalizer
			// this takes locks and can block the finalizer thread.
			if ((_engineRecord != null))
				ExternalDisconnect();
			else
				StopReconnections();

			_disposed = true;
		}


		[UsedImplicitly]
		protected virtual void FinalizeSdk()
		{
			FinalizeSdkEncodeableFactory();
			FinalizeSdkUserInteraction();
			FinalizeSdkEventGathering();
			FinalizeSdkTrace();
		}


		/// <summary>
		/// Steps are done in dependency order, and FinalizeSdk undoes them in reverse.
		/// </summary>
		[UsedImplicitly]
		protected virtual void InitializeSdk()
		{
			InitializeSdkTrace();
			InitializeSdkEventGathering();
			InitializeSdkUserInteraction();
			// The encodeable-factory root is initialized at most once per process by a static
			// flag, and is never reset by FinalizeSdk.
			InitializeSdkEncodeableFactory();
			// The global factory is built on a thread-pool task, so InitializeSdk returns before
			// it finishes; failures there are caught and returned by PerformSdkAction and then
			// discarded.
			EagerlyStartSdkTasks();
		}


		/// <summary>
		/// Creates the engine specific object maintained by the toolkit.
		/// </summary>
		/// <param name="engineRecord">An engine specific object to be kept in the property <see cref="UnsynchronizedEngineRecord"/>.</param>
		/// <returns>
		/// The exception caught (if any). If non-null, <paramref name="engineRecord"/> must be null.
		/// </returns>
		[CanBeNull]
		protected virtual Exception MakeEngineRecord([CanBeNull] out object engineRecord)
		{
			engineRecord = new object();
			return (null);
		}


		protected virtual void OnConnected()
		{
			Connected = true;
		}


		/// <summary>
		/// Raises event <see cref="ConnectedChanged"/>.
		/// </summary>
		protected virtual void OnConnectedChanged()
		{
			ConnectedChanged?.Invoke(this, EventArgs.Empty);
		}


		protected virtual void OnDisconnected()
		{
			Connected = false;
		}


		protected virtual void OnEngineExceptionChange([CanBeNull] Exception oldValue)
		{
			// If there is no exception this time, make no exception-specific notifications...
			var exception = EngineException;
			// Clearing the exception raises EngineExceptionChanged but emits no failure trace or
			// warning.
			if (exception == null)
				return;

			// Emit trace event with the error
			EventSource?.EngineConnectFailure(exception.Message ?? "");
			var innerException = exception.InnerException;
			if (innerException != null)
				EventSource?.EngineConnectFailureDetails("InnerException", innerException.GetDescendLines(true, true, true, includeTargetSites: false, includeInnermostStackTrace: false));

			var stackTrace = exception.StackTrace;
			if (! string.IsNullOrEmpty(stackTrace))
				EventSource?.EngineConnectFailureDetails("StackTrace", stackTrace);

			// Emit diagnostics warning
			DiagnosticsUtilities.InternalWarning(EventSourceName, $"OPC-UA engine '{GetType().Name}' connection failure: {exception.Message}",
				TraceSource, eventKey: exception.GetErrorId());
		}


		protected virtual void OnEngineExceptionChanged()
		{
			EngineExceptionChanged?.Invoke(this, EventArgs.Empty);
		}


		protected virtual void ReconnectAll()
		{
		}


		/// <summary>
		/// Virtual method that is invoked when toolkit requires the object-specific registry removal.
		/// </summary>
		protected virtual void RemoveAll()
		{
		}


		protected virtual void StartReconnections()
		{
			lock (_serializeReconnectionsWorker)
			{
				// ReSharper disable once UseNullPropagation
				if (_reconnectionWorker != null)
					return;

				_reconnectionWorker = new PeriodicWorker(Reconnector, "BriviNex.UAEngineBase.Reconnector");
				// A period of -1 creates the worker without starting it; ReconnectionPeriod is
				// read once, so changes after this point have no effect until the worker is
				// recreated.
				var period = this.ReconnectionPeriod;
				if (period != (-1))
					_reconnectionWorker.Start(period);
			}
		}


		[UsedImplicitly]
		protected virtual void StartWork()
		{
		}


		protected virtual void StopReconnections()
		{
			lock (_serializeReconnectionsWorker)
			{
				// ReSharper disable once UseNullPropagation
				if (_reconnectionWorker == null)
					return;

				// Stop the worker
				if (_reconnectionWorker.IsStarted)
					_reconnectionWorker.Stop();

				// Get rid of the worker
				_reconnectionWorker.Dispose();
				_reconnectionWorker = null;
			}
		}


		[UsedImplicitly]
		protected virtual void StopWork()
		{
		}


		/// <summary>
		/// The event source of any AlleRo stuff that may be of interest to diagnostics.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull]
		protected internal UAEngineEventSource EventSource { [Pure, DebuggerNonUserCode] get; [DebuggerNonUserCode] protected set; }


		[NotNull]
		protected internal IGenericInteraction GenericInteraction
		{
			get { return InteractionProvider.GenericInteraction; }
		}


		[NotNull]
		protected internal IInteractionProvider InteractionProvider
		{
			get
			{
				return ServiceProvider.GetService<IInteractionProvider>() ?? NullInteractionProvider.Instance;
			}
		}


		/// <summary>
		/// An <see cref="object"/> on which to place a lock to ensure serialization. Cannot not be null.
		/// This object should be finalized after all the cleanup on termination of the application is done.
		/// </summary>
		/// <remarks>
		/// It is not recommended to place a lock on the engine componentInstance itself (<see langword="this"/>), as third-party code might place
		/// an unrelated lock on it (the Monitor class does not distinguish individual locks). This may cause a deadlock.
		/// </remarks>
		[NotNull]
		protected internal object Serialize { get; }


		[NotNull]
		protected internal ISystemClock SystemClock
		{
			get { return _lazySystemClock.Value; }
		}


		[NotNull]
		protected internal ITiming Timing
		{
			get { return _lazyTiming.Value; }
		}

		#endregion

		#region Internal Methods

		internal void DisconnectWait()
		{
			// Disconnects wait without a timeout, unlike Connect and Reconnector.
			lock (Serialize)
			{
				// Protection against redundant calls
				if (GetEngineRecord() == null)
					return;

				EventSource?.EngineDisconnecting();
				InternalDisconnect(true);
				EventSource?.EngineDisconnected();
			}
		}


		[UsedImplicitly]
		protected virtual void ForceRetrialAll()
		{
		}


		/// <summary>
		/// affectSdkEngine decides only whether RemoveAll runs; the remaining teardown always runs
		/// in this order, with the record cleared before DisconnectAll and DisconnectSdk.
		/// </summary>
		internal void InternalDisconnect(bool affectSdkEngine)
		{
			// Get current object-specific value of EngineRecord..
			// ReSharper disable once UnusedVariable
			var engineRecord = GetEngineRecord();

			// affectSdkEngine is true when outermost toolkit class is calling; then every regular
			// object can be, and should be, removed from the session/service pool.

			if (affectSdkEngine)
				RemoveAll();
			StopWork();
			SetEngineRecord(null);
			DisconnectAll();
			DisconnectSdk();

			FinalizeSdkLogger();

			// Connected becomes false only after SDK teardown, so ConnectedChanged handlers see a
			// fully disconnected engine.
			OnDisconnected();
		}


		/// <summary>
		/// Formats and raises internal error. 
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="eventKey">The event key.</param>
		internal void InternalError([NotNull] string message, [CanBeNull] object eventKey)
		{
			EventSource?.EngineInternalError(message);
			DiagnosticsUtilities.InternalError(EventSourceName, message, TraceSource, eventKey);
		}

		/// <summary>
		/// Formats and raises internal warning. 
		/// </summary>
		/// <param name="message">The warning message.</param>
		/// <param name="eventKey">The event key.</param>
		internal void InternalWarning([NotNull] string message, [CanBeNull] object eventKey)
		{
			EventSource?.EngineInternalWarning(message);
			DiagnosticsUtilities.InternalWarning(EventSourceName, message, TraceSource, eventKey);
		}


		internal virtual bool IsDebuggerAttached()
		{
			return (Debugger.IsAttached);
		}


		/// <summary>
		/// Performs actions common to guarded COM operations.
		/// All exceptions that might occur in derived classes must be caught here.
		/// </summary>
		internal void PerformGuardedOperation([NotNull] string name, [NotNull] Action action)
		{
			// name is for diagnostics and user display.

			try
			{
				action();
			}
			catch (ThreadAbortException exception)
			{
				Debug.WriteLine(FormatOperationErrorMessage(
					"A thread abort exception from source '{2}' has occurred in OPC-UA guarded operation '{0}'. The exception descend follows.\r\n{3}", exception, name));
				var formattedMessage = FormatOperationErrorMessage(
					"A thread abort exception from source '{2}' has occurred in OPC-UA guarded operation '{0}'. The exception descend follows.\r\n{3}", exception, name);
				// We cannot show the message box, because we are not sure the host won't abort the thread as a result...
				InternalWarning(formattedMessage, eventKey: exception.GetType());
			}
			catch (Exception exception)
			{
				var formattedMessage = FormatOperationErrorMessage(
					"An exception of type \"{1}\" from source \"{2}\" has occurred in OPC-UA guarded operation '{0}'. The exception descend follows.\r\n{3}", exception, name);
				Debug.WriteLine(formattedMessage);
				InternalError(formattedMessage, eventKey: exception.GetType());
			}
		}


		/// <summary>
		/// Performs a callback of the UA SDK.
		/// </summary>
		/// <param name="usingFunction"></param>
		/// <param name="name"></param>
		/// <param name="callback"></param>
		internal void SdkCallbackEnvelope([NotNull] Func<IDisposable> usingFunction, [NotNull] string name, [NotNull] Action callback)
		{
			// Exceptions from the SDK callback, or from the using function, are reported as
			// internal errors and not passed back into the SDK.
			try
			{
				// Note: This code, except for measurement part, may be repeated in other engines.
				using (usingFunction())
					callback();
			}
			catch (Exception exception)
			{
				// Note: This code may be repeated in other engines.
				var formattedMessage = FormatOperationErrorMessage(
					"An exception of type \"{1}\" from source \"{2}\" has occurred in OPC-UA SDK callback '{0}'. The exception descend follows.\r\n{3}", exception, name);
				InternalError(formattedMessage, eventKey: exception.GetType());
			}
		}


		internal void SdkCallbackEnvelope([NotNull] string name, [NotNull] Action callback)
		{
			SdkCallbackEnvelope(() => Call.Diagnostics(AreaSwitches.SdkCallback, name,
				diagnostics => { diagnostics.IsCallback = true; },
				diagnostics => { }), name, callback);
		}


		internal void SdkCallbackEnvelope(
			[NotNull] string name, [NotNull] string details, [NotNull] Action callback)
		{
			SdkCallbackEnvelope(() => Call.Diagnostics(AreaSwitches.SdkCallback, name,
				diagnostics => { diagnostics.Details = details; diagnostics.IsCallback = true; },
				diagnostics => { }), name, callback);
		}


		/// <summary>
		/// Starts guarded operation - usually source of the asynchronous invocations.
		/// </summary>
		/// <param name="name">Name of the operation - for diagnostics and user display.</param>
		/// <param name="action">The action to perform.</param>
		/// <param name="callback">The callback to call on completion, or null.</param>
		/// <returns>Asynchronous-operation result.</returns>
		[NotNull]
		internal IAsyncResult StartGuardedOperation([NotNull] string name, [NotNull] Action action, [CanBeNull] AsyncCallback callback)
		{
			// The guarded operation runs asynchronously; its exceptions are reported through
			// diagnostics, never through the IAsyncResult.
			return Parallelism.Maximum.Start(() => PerformGuardedOperation(name, action), callback);
		}


		/// <summary>
		/// Gets engine-specific object maintained by the toolkit.
		/// </summary>
		[CanBeNull]
		[Pure]
		[MustUseReturnValue]
		protected internal object GetEngineRecord()
		{
			return _engineRecord;
		}


		/// <summary>
		/// Determines whether object is serialized (in thread-safe mode).
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if the engine is serialized; otherwise, <c>false</c>.
		/// </returns>
		[Pure]
		[MustUseReturnValue]
		protected internal bool IsSerialized()
		{
			// True only when the calling thread holds Serialize, not when another thread holds it.
			return (Monitor.IsEntered(Serialize));
		}


		/// <summary>
		/// Processes the SDK execution of a guarded operation.
		/// </summary>
		/// <param name="callType">Type of the call.</param>
		/// <param name="usingFunction">The using function.</param>
		/// <param name="name">The name.</param>
		/// <param name="sdkAction">The SDK action.</param>
		/// <returns>The engine exception caught, if any; otherwise, null.</returns>
		[CanBeNull]
		[MustUseReturnValue]
		protected internal UAEngineException PerformSdkAction(UASdkCallType callType,
			[NotNull] Func<IDisposable> usingFunction, [NotNull] string name, [NotNull] Action sdkAction)
		{
			Always.RequiresNotNull(usingFunction, nameof(usingFunction));
			Always.RequiresNotNull(name, nameof(name));
			Always.RequiresNotNull(sdkAction, nameof(sdkAction));

			// Object calls skip nested activity-event gathering, so their exceptions carry no
			// activity event list and no gathering thread id.
			var effectiveProfilingActivityStartAndEndRequested = (callType != UASdkCallType.Object);
			if (effectiveProfilingActivityStartAndEndRequested)
			{
				// Note that, once Profiling and other event-source-related local functions are removed, this could be
				//   done in the existing try/finally below.
				_nestedThreadActivityEventGatherer.StartActivity(true);
			}

			List<(ValueTuple<int, int>, object)> activityEventList = null;

			try
			{
				try
				{
					using (usingFunction())
					{
						// A profiling activity is started only for Target and Environment calls;
						// for other call types the using statement gets null and does nothing.
						using (callType == UASdkCallType.Target || callType == UASdkCallType.Environment
							? SdkProfilingActivitySource.StartActivity(name, kind: ActivityKind.Server)
							: null)
						{
							sdkAction();
						}
					}
				}
				finally
				{
					// The event list is collected in finally, before the outer catch runs, so it
					// is attached to the exception from that catch; EndActivity must follow the
					// gather in every case to keep the nesting balanced.
					if (effectiveProfilingActivityStartAndEndRequested)
					{
						activityEventList = _nestedThreadActivityEventGatherer.GatherActivityEventList();
						_nestedThreadActivityEventGatherer.EndActivity();
					}
				}
			}
			catch (Exception exception)
			{ // This may not be the right place to catch exceptions...
				// Converting exception could not be placed to the catch block above, because:
				// 1) The host exception intitializer must happen outside the using function.
				// 2) Due to difference in environment, AlleRo's SRs do not work within the SDK (even though the file is linked in the project).
				string FormatMessage() => FormatOperationErrorMessage(
					"An exception of type \"{1}\" from source \"{2}\" has occurred in OPC-UA SDK action '{0}'. The exception descend follows.\r\n{3}",
					exception, name);

				UAEngineException result;
				Exception hostException;
				// Exceptions the SDK utility can map to a host exception become code-1 engine
				// exceptions with only the first message line; all others are reported as internal
				// errors and wrapped as code 2 with the full formatted text.
				if (UAServiceExceptionUtilities.TransformSdkExceptionToHost(exception, callType, out hostException))
				{
					result = UAEngineException.Create(1,
						hostException, hostException.GetErrorId(), name, hostException.Message?.FirstLine());
				}
				else
				{
					var formattedMessage = FormatMessage();
					InternalError(formattedMessage, eventKey: exception.GetType());
					result = UAEngineException.Create(2,
						exception, formattedMessage);
				}
				if (effectiveProfilingActivityStartAndEndRequested)
				{
					var gatheringThreadId = ThreadActivityEventGatherer<TraceEventArgs>.GetCurrentThreadId();
					result.Data[UAEngineException.ActivityEventListExceptionDataKey] = activityEventList;
					result.Data[UAEngineException.GatheringThreadIdExceptionDataKey] = gatheringThreadId;
				}
				// The action name is recorded on every returned exception, whichever branch built
				// it.
				result.Data[UAEngineException.SdkActionNameExceptionDataKey] = name;
				return (result);
			}
			// Null means the SDK action completed without throwing.
			return (null);
		}


		/// <summary>
		/// Processes the SDK execution of a guarded operation.
		/// </summary>
		/// <param name="callType"></param>
		/// <param name="name"></param>
		/// <param name="sdkAction"></param>
		/// <returns>The engine exception caught, if any; otherwise, null.</returns>
		[CanBeNull]
		[MustUseReturnValue]
		protected internal Exception PerformSdkAction(UASdkCallType callType,
			[NotNull] string name, [NotNull] Action sdkAction)
		{
			Always.RequiresNotNull(name, nameof(name));
			Always.RequiresNotNull(sdkAction, nameof(sdkAction));

			return(PerformSdkAction(callType,
				() => Call.Diagnostics(GetCallAreaSwitch(callType), name), name, sdkAction));
		}


		/// <summary>
		/// Processes the SDK execution of a guarded operation.
		/// </summary>
		/// <param name="callType"></param>
		/// <param name="name"></param>
		/// <param name="details"></param>
		/// <param name="sdkAction"></param>
		/// <returns>The engine exception caught, if any; otherwise, null.</returns>
		[CanBeNull]
		[MustUseReturnValue]
		protected internal Exception PerformSdkAction(UASdkCallType callType,
			[NotNull] string name, [NotNull] string details, [NotNull] Action sdkAction)
		{
			Always.RequiresNotNull(name, nameof(name));
			Always.RequiresNotNull(details, nameof(details));
			Always.RequiresNotNull(sdkAction, nameof(sdkAction));

			return(PerformSdkAction(callType, () => Call.Diagnostics(GetCallAreaSwitch(callType), name, details), name, sdkAction));
		}


		/// <summary>
		/// Processes the SDK execution of a guarded operation.
		/// </summary>
		/// <param name="callType"></param>
		/// <param name="name"></param>
		/// <param name="prolog"></param>
		/// <param name="epilogue"></param>
		/// <param name="sdkAction"></param>
		/// <returns>The engine exception caught, if any; otherwise, null.</returns>
		[CanBeNull]
		[MustUseReturnValue]
		protected internal Exception PerformSdkAction(UASdkCallType callType,
			[NotNull] string name, [NotNull] Action<Call> prolog, [NotNull] Action<Call> epilogue, [NotNull] Action sdkAction)
		{
			Always.RequiresNotNull(name, nameof(name));
			Always.RequiresNotNull(prolog, nameof(prolog));
			Always.RequiresNotNull(epilogue, nameof(epilogue));
			Always.RequiresNotNull(sdkAction, nameof(sdkAction));

			return(PerformSdkAction(callType, () => Call.Diagnostics(GetCallAreaSwitch(callType), name, prolog, epilogue), name, sdkAction));
		}

		#endregion

		#region Private Methods

		private void BuildGlobalSdkEncodeableFactory()
		{
			PerformSdkAction(UASdkCallType.Object, "EncodeableFactory.GlobalFactory", InternalBuildGlobalSdkEncodeableFactory); // name is for diagnostics
		}


		private void Connect()
		{
			// Protection against reconnecting from multiple threads.
			var lockTaken = false;
			try
			{
				// Waits at most 5000 ms for the engine lock; if it is not obtained, the connect
				// attempt is dropped silently, with no exception and no EngineException.
				Monitor.TryEnter(Serialize, 5000, ref lockTaken);
				if (!lockTaken)
					return;

				// Protection against redundant calls
				if (GetEngineRecord() != null)
					return;

				EventSource?.EngineConnecting();
				InternalConnect();
				// Success is reported only when InternalConnect left no EngineException.
				if (EngineException == null)
				{
					EventSource?.EngineConnectSuccess();
				}
			}
			finally
			{
				if (lockTaken)
					Monitor.Exit(Serialize);
			}
		}

		
		private void CurrentDomainOnFirstChanceException([CanBeNull] object sender, [NotNull] System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs e)
		{
			_nestedThreadActivityEventGatherer.EventNotification(e);
		}


		private void EagerlyStartSdkTasks()
		{
			// Fire-and-forget; the task is not awaited or observed.
			Task.Factory.StartNew(BuildGlobalSdkEncodeableFactory);
		}


		private void EnsureActionsOnFirstConnect()
		{
			// Interlocked keeps the first-connect check correct when connects run on several
			// threads; the counter is never decremented.
			var result = Interlocked.Increment(ref _connectCount);
			if (result == 1)
				OnFirstConnect();
		}


		private void FinalizeSdkEncodeableFactory()
		{
			// Not resetting Opc.Ua.EncodeableFactory.GlobalFactory = null.
			// If we decide to reset it, it is better to reset only if we were the ones setting it.
		}


		private void FinalizeSdkEventGathering()
		{
			// Must pair with InitializeSdkEventGathering on the same handlers, or the static SDK
			// tracing and the AppDomain keep this engine alive.
			var engine = _sdkEventGatheringEngine ?? this;
			Opc.Ua.Tracing.Instance.TraceEventHandler -= engine.InstanceOnTraceEventHandler;
			AppDomain.CurrentDomain.FirstChanceException -= engine.CurrentDomainOnFirstChanceException;
			_sdkEventGatheringEngine = null;
		}


		private void FinalizeSdkLogger()
		{
			ToolkitLogger = null;
		}


		private void FinalizeSdkTrace()
		{
		}


		private void FinalizeSdkUserInteraction()
		{
			// Clears the SDK's static dialog even if it was set by some other code after
			// initialization.
			ApplicationInstance.MessageDlg = null;
			_sdkMessageDlg = null;
		}


		private void InitializeSdkEncodeableFactory()
		{
			// Since na engine makes use of this, and encodeable factory is shared by all the engines, 
			if (_sdkEncodeableFactoryRootIsInitialized)
				return;

			// Initialize the "global" encodeable factory, used when encoding and decoding messages.
			// Note that we cannot just use Factory.SharedFactory because the L2 stack does a reset that makes it lose the custom types.
			//   (see https://forums.opcfoundation.org/showthread.php?17081-Defining-custom-data-type, https://forums.opcfoundation.org/showthread.php?16002-KB-Complex-Data-Types)
			// This is done by only the library that "owns" the static object. But the decision as to who should do it does not need
			// to be performed in run time - it can be run at design time, based only on the calling code's environment.

			// Only a library with the file EncodeableFactory.cs (from the SDK NuGet packages) can perform the adaptation.
			// That is because it references the SDK-internal _globalFactory field.

			if (typeof(Opc.Ua.EncodeableFactory).Assembly == this.GetType().Assembly)
			{
				var builder = EncodeableFactoryUtilities.GetRoot().Builder;
				// We are adding this engine's assembly types (i.e. "everything" at the time of this writing, unless the EasyOPC UA engine
				//   has been separated from other assemblies)
				var assemblyTypes = typeof(UAEngineBase).Assembly.GetTypes();
				builder.AddEncodeableTypes(assemblyTypes.AsIReadOnlyList());
				builder.Commit();
			}
			_sdkEncodeableFactoryRootIsInitialized = true;
		}


		private void InitializeSdkEventGathering()
		{
			// Handlers are attached per engine instance but only by the engine that initializes
			// the SDK, and are detached in FinalizeSdkEventGathering from that same engine, even
			// when a different engine finalizes the SDK.
			_sdkEventGatheringEngine = this;
			Opc.Ua.Tracing.Instance.TraceEventHandler += InstanceOnTraceEventHandler;
			AppDomain.CurrentDomain.FirstChanceException += CurrentDomainOnFirstChanceException;
		}


		private void InitializeSdkLogger()
		{
			ToolkitLogger = new CompositeLogger();
			ToolkitLogger.Add(new TraceSourceLogger(SdkLogTraceSource));
		}


		private void InitializeSdkTrace()
		{
			// This hijacking of SDK's trace mechanism no longer works, looks like something resets usage of Opc.Ua.Utils.Tracing.
			// Instead of trying to figure out exactly when and how, we use API events for diagnostics.
		}


		private void InitializeSdkUserInteraction()
		{
			_sdkMessageDlg = new SdkMessageDlg(this);
			ApplicationInstance.MessageDlg = _sdkMessageDlg;
		}


		private void InstanceOnTraceEventHandler([NotNull] object sender, [NotNull] TraceEventArgs e)
		{
			// We receive Debug = 32 in ActivationTest.LocaleIdTest
			// The Output (3072...?) does not seem to be used in SDK and it is huge - keep excluding.
			const int mask = 1023;
			// Only trace events whose mask has a bit among the low ten (1023) are gathered; higher
			// bits alone are ignored.
			if ((e.TraceMask & mask) != 0)
				_nestedThreadActivityEventGatherer.EventNotification(e);
		}


		private void InternalBuildGlobalSdkEncodeableFactory()
		{
			EncodeableFactory.Create();
		}


		private void InternalConnect()
		{
			// Initialize remaining stuff
			InitializeSdkLogger();
			// The logger is created before the SDK reference is taken, so SDK initialization can
			// already use ToolkitLogger.
			ConnectSdk();

			Exception exception;
			object engineRecord;
			// MakeEngineRecord reports failure by returning an exception, not by throwing; on
			// failure the record stays null, so the next connect tries again.
			exception = MakeEngineRecord(out engineRecord);
			if (exception != null)
			{
				// Note: We are using DisconnectSdk, because in this scenario we must not remove ourselves from the engine pool.
				// UAServerTest.TryInvalidServerLocallyTest expects this (and InternalDisconnect() would remove the object from the server and start a new worker.
				exception.Data[IsEngineLevelErrorExceptionDataKey] = true;
				exception.AddDetail("This is an engine-level error. It is unrelated to any specific target server or source client connection.");
				EngineException = exception;
				// Only the SDK reference and logger are undone; the full disconnect path, with
				// RemoveAll and OnDisconnected, is not taken here.
				DisconnectSdk();
				FinalizeSdkLogger();
				return;
			}
			// The record is set before OnConnected, so handlers of ConnectedChanged already see
			// the engine as connected.
			SetEngineRecord(engineRecord);
			EngineException = null;
			OnConnected();
			StartWork();
		}


		private void InternalForceRetrial()
		{
			_engineState.ForceRetrial();
			ForceRetrialAll();
		}


		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}


		private void OnFirstConnect()
		{
			// Static counter across all engines: only the first connect in the process sends
			// application info.
			var result = Interlocked.Increment(ref _connectionCount);
			if (result == 1)
				OnVeryFirstConnect();
		}


		private void OnVeryFirstConnect()
		{
			var info = DiagnosticsUtilities.CollectApplicationInfo();
			foreach (var pair in info)
			{
				var key = pair.Key;
				var value = pair.Value;
				string stringValue;
				var subInfo = value as StringObjectDictionary;
				if (subInfo != null)
					stringValue = string.Join(", ", subInfo.Select(innerPair => string.Format(CultureInfo.InvariantCulture, "{0}: {1}",
						innerPair.Key, (innerPair.Value is string) ? "\"" + innerPair.Value + "\"" : innerPair.Value)));
				else
					stringValue = value.ToString() ?? "";
				EventSource?.EngineApplicationInfo(key, stringValue);
			}
		}


		private void Reconnector()
		{
			// Protection against reconnecting from multiple threads.
			var lockTaken = false;
			try
			{
				// Waits at most 1000 ms for the lock so a busy engine only skips one reconnection
				// tick; the tick is traced as a warning and not retried early.
				Monitor.TryEnter(Serialize, 1000, ref lockTaken);
				if (!lockTaken)
				{
					TraceSource.SafeTraceEvent(TraceEventType.Warning, 0, "Could not execute the engine reconnector for {0} ms, the engine is busy.", 1000);
					return;
				}

				ReconnectAll();
				// ExternalConnect runs while Serialize is held; Connect takes the same lock again,
				// which Monitor allows on the same thread.
				if (_engineState.NeedsReconnectNow())
				{
					TraceSource.SafeTraceInformation("UAEngineBase will reconnect now");
					ExternalConnect();
				}
			}
			finally
			{
				if (lockTaken)
					Monitor.Exit(Serialize);
			}
		}


		/// <summary>
		/// Sets engine-specific object maintained by the toolkit.
		/// </summary>
		private void SetEngineRecord([CanBeNull] object value)
		{
			_engineRecord = value;
		}

		#endregion
		
		#region Profiling and Diagnostics

		[SwitchDefault(TraceSourceName, "Error")]
		[TraceSource(TraceSourceName)]
		[Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "OPC UA engine base.")]
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);


		[SwitchDefault(SdkLogTraceSourceName, "Error")]
		[TraceSource(SdkLogTraceSourceName)]
		[Switch(SdkLogTraceSourceName, typeof(SourceSwitch), SwitchDescription = "OPC UA engine SDK log.")]
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static TraceSource SdkLogTraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(SdkLogTraceSourceName);


		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static Guid IsEngineLevelErrorExceptionDataKey = new Guid("{EF601440-74B8-42B7-A72F-9BD0CE097422}");

		private enum ShowType
		{
			/// <summary>
			/// ServerDomainNotInCertificateSinglePrompt marks a prompt whose answer is cached for
			/// later prompts of the same kind.
			/// </summary>
			Other, ServerDomainNotInCertificateSinglePrompt
		}
		
		[ActivitySource(SdkProfilingActivitySourceName, ServiceName = "Sdk", ServiceNamespace = "BriviNex.EasyOpc.UA", TelemetryArea = "Profiling")]
		[CLSCompliant(false)] // Activity
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected static ActivitySource SdkProfilingActivitySource { get; } = ActivitySourceManager.Instance.ProtectedGetActivitySource(name: SdkProfilingActivitySourceName);


		[NotNull]
		[ItemNotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static readonly BooleanSwitch[] CallAreaSwitchArray = new[]
		{
			AreaSwitches.SdkObject, AreaSwitches.SdkMethod, AreaSwitches.SdkTarget, AreaSwitches.SdkEnvironment,
			AreaSwitches.SdkTarget, AreaSwitches.SdkEnvironment
		};

		#endregion

		#region Private Fields
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ItemNotNull]
		[NotNull]
		protected static readonly HashSet<UAEngineBase> EnginesConnectedToSdk = new HashSet<UAEngineBase>(ReferenceEqualityComparer<UAEngineBase>.Default);

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static readonly object SerializeSdk = new object();

		#endregion

		/// <summary>
		/// Receives the SDK's application-instance messages while the SDK is initialized, and
		/// routes them to the engine's interaction provider.
		/// </summary>
		private class SdkMessageDlg : IApplicationMessageDlg
		{
			[NotNull]
			private readonly UAEngineBase _engine;
			private bool _ask;

			[NotNull]
			private string _text = string.Empty;

			public SdkMessageDlg([NotNull] UAEngineBase engine)
			{
				_engine = engine;
			}

			/// <summary>
			/// Only stores the text and the ask flag; ShowAsync reads them, so Message must be
			/// called before each ShowAsync.
			/// </summary>
			public override void Message([NotNull] string text, bool ask = false)
			{
				_text = text;
				_ask = ask;
			}

			[NotNull]
			public override Task<bool> ShowAsync()
			{
				// Prompts are given the null service provider, not the engine's own provider.
				var serviceProvider = NullServiceProvider.Instance;
				var showType = ShowType.Other;

				if (_ask)
				{
					// We could not use an interactor defined in the application's code.
					// If the message is ever changed..., we would have to change the interactor as well.

					string helpTopic;
					// Help topics are chosen by matching the SDK's literal message text, so any
					// change to that wording in the SDK makes the message fall through to the
					// general topic.
					if (_text.StartsWith("Thumbprint was explicitly specified in the configuration."))
					{
						helpTopic = "BriviNex.{12FBAADD}";
					}
					else if (_text.StartsWith("Error validating certificate. Exception: "))
					{
						helpTopic = "BriviNex.{874523EC}";
						// Removes the doubled period the SDK text carries before "Use certificate
						// anyway?", in both the line-break and inline forms.
						_text = _text.Replace(".\r\n. Use certificate anyway?", ".\r\nUse certificate anyway?").Replace(".. Use certificate anyway?", ". Use certificate anyway?");
					}
					else if (_text.StartsWith("The key size ("))
					{
						helpTopic = "BriviNex.{D3C8930B}";
					}
					else if (_text == "The Application URI could not be read from the certificate. Use certificate anyway?")
					{
						helpTopic = "BriviNex.{B8D84F59}";
					}
					else if (_text.StartsWith("The server is configured to use domain '"))
					{
						if (ServerDomainNotInCertificateSinglePrompt)
						{
							showType = ShowType.ServerDomainNotInCertificateSinglePrompt;
							// A stored answer means the user was already asked; it is returned as
							// a completed task without showing anything.
							if (_serverDomainNotInCertificateResult != null) // This is the third occurrence
							{
								// Repeat the answer.
								return Task.FromResult(_serverDomainNotInCertificateResult.Value);
							}
							// The domain is taken from the first single-quoted span of the SDK
							// text; if there is none, "??" is shown in its place.
							var matchDomainName = System.Text.RegularExpressions.Regex.Match(_text, @"'([^']*)'");
							var domainName = matchDomainName.Success ? matchDomainName.Groups[1].Value : "??";
							_text = $"The server is configured to use domain '{domainName}' which does not appear in the certificate, and possibly other such domains. Use certificate anyway?";
							helpTopic = "BriviNex.{303345DF}";
						}
						else
						{
							helpTopic = "BriviNex.{3B3D8518}";
						}
					}
					else // no helpTopic
					{
						helpTopic = "BriviNex.{72AD8C1E}";
					}

					// Yes/no prompts go through the engine's interaction provider with a 30000 ms
					// argument; the answer is cached in the continuation only for the
					// single-prompt domain case.
					return _engine.GenericInteraction.AskYesNo(serviceProvider, "OPC UA SDK Application Instance Message", _text, helpTopic, true, 30000)
						.ContinueWith(task =>
							{
								if (showType == ShowType.ServerDomainNotInCertificateSinglePrompt)
									_serverDomainNotInCertificateResult = task.Result;
								return task.Result;
							});
				}

				// Non-question messages are only shown for information, and the result is always
				// true.
				var displayedMessage = "OPC UA SDK Application Instance Message" + Environment.NewLine + Environment.NewLine + _text;
				_engine.GenericInteraction.Information(serviceProvider, displayedMessage);
				return Task.FromResult(true);
			}

			/// <summary>
			/// Holds the first answer to the server-domain prompt so later prompts of that kind in
			/// this dialog reuse it instead of asking again; null until the user has answered once.
			/// </summary>
			private bool? _serverDomainNotInCertificateResult; // When determined once, presented again when the SDK asks a third time. Must not receive 3 dialog prompts!

			private bool ServerDomainNotInCertificateSinglePrompt => true;
			// ReSharper disable once UnusedMember.Local
			[UsedImplicitly]
			private void ObjectInvariant()
			{
			}
		}
	}
}
