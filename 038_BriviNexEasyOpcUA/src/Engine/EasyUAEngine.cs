/*
 * Provides one process-wide EasyUA client engine, created lazily, that specializes its base engine
 * by supplying concrete parameter objects and smart sessions. The base class calls the protected
 * Create… overrides. CreateClientIsolator bundles the discovery, host, smart-session, subscription
 * and monitored-item parameters into one EasyUAAdaptableParameters instance, which the
 * AdaptableParameters property later reads back out of ClientIsolator. The static adaptable and
 * shared default parameters are assigned once in the static constructor and must stay non-null.
 * Discovery requests are forwarded to the base engine, and disposal disconnects clients before
 * passivating and stopping licensing.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit;

#endregion

namespace BriviNex.EasyOpc.UA.Engine
{
	/// <summary>
	/// The central core of the EasyUA client component&mdash;an engine that
	/// isolates and manages all OPC clients, and provides
	/// OPC Unified Architecture services, including mass operations and obtaining current item values.
	/// </summary>
	/// <threadsafety static="true" instance="true"/>
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[SecuritySafeCritical]
	internal sealed class EasyUAEngine : EasyUAEngineBase, IEasyUAEngine
	{
		/// <summary>
		/// Runs before any static member is used, so the two default-parameter properties are
		/// non-null by the time ClassInvariant is checked or any caller reads them.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static EasyUAEngine()
		{
			DefaultAdaptableParameters = EasyUAAdaptableParameters.Default;
			DefaultSharedParameters = EasyUASharedParameters.Default;
		}

		/// <summary>
		/// Private so that the Instance property is the only way to obtain an engine.
		/// </summary>
		private EasyUAEngine()
		{
			// no code
		}

		#region Private Invariant

		/// <summary>
		/// Under Code Contracts, this invariant is checked on exit from public members, so the
		/// handle manager must never be replaced with null.
		/// </summary>
		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(_monitoredItemHandleManager != null);
		}

		/// <summary>
		/// Covers the static state. A setter that assigns null to either default property breaks
		/// this invariant, which the InvalidValue attributes on those properties also state.
		/// </summary>
		[ContractInvariantMethod, UsedImplicitly]
		private static void ClassInvariant()
		{
			Contract.Invariant(SyncRoot != null);
			Contract.Invariant(DefaultAdaptableParameters != null);
			Contract.Invariant(DefaultSharedParameters != null);
		}

		#endregion // Private Invariant

		#region Protected Methods (overriding those from the base class)

		/// <summary>
		/// The parameter factories are called in argument order, and each returns a new object, so
		/// every isolator gets its own parameter instances.
		/// </summary>
		[NotNull]
		protected override UASmartClientIsolator CreateClientIsolator()
		{
			Contract.Ensures(Contract.Result<UASmartClientIsolator>() != null);

			// The isolator is the engine's adaptable parameters, which AdaptableParameters returns.
			return new EasyUAAdaptableParameters(CreateDiscoveryParameters(), CreateHostParameters(),
				CreateSmartSessionParameters(), CreateClientSubscriptionParameters(), CreateClientMonitoredItemParameters());
		}

		/// <summary>
		/// Returns a fresh default instance on each call, so callers can change it without
		/// affecting other isolators.
		/// </summary>
		[NotNull]
		protected override UADiscoveryParameters CreateDiscoveryParameters()
		{
			Contract.Ensures(Contract.Result<UADiscoveryParameters>() != null);

			return new UADiscoveryParameters();
		}

		[NotNull]
		protected override UAClientEngineParameters CreateClientEngineParameters()
		{
			Contract.Ensures(Contract.Result<UAClientEngineParameters>() != null);

			return new UAClientEngineParameters();
		}

		[NotNull]
		protected override UAHostParameters CreateHostParameters()
		{
			Contract.Ensures(Contract.Result<UAHostParameters>() != null);

			return new UAHostParameters();
		}

		[NotNull]
		protected override UAClientMonitoredItemParameters CreateClientMonitoredItemParameters()
		{
			Contract.Ensures(Contract.Result<UAClientMonitoredItemParameters>() != null);

			return new UAClientMonitoredItemParameters();
		}

		/// <summary>
		/// Wraps the given descriptor in a new session. Ownership of the session passes to the
		/// caller, which is why the dispose-before-scope warning is suppressed.
		/// </summary>
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		protected override UASmartSession NewSmartSession([NotNull] UASmartSessionDescriptor smartSessionDescriptor)
		{
			Contract.Ensures(Contract.Result<UASmartSession>() != null);

			return new UASmartSession(smartSessionDescriptor);
		}

		/// <summary>
		/// Only two settings differ from the constructor defaults: the cooling-off period, and the
		/// flag that disposes a session when it is deactivated.
		/// </summary>
		[NotNull]
		protected override UASmartSessionParameters CreateSmartSessionParameters()
		{
			Contract.Ensures(Contract.Result<UASmartSessionParameters>() != null);

			var parameters = new UASmartSessionParameters();
			parameters.CoolingOffPeriod = TimeIntervalConstants.Ms30000;
			parameters.DisposeSessionOnDeactivation = true;
			return parameters;
		}

		[NotNull]
		protected override UAClientSubscriptionParameters CreateClientSubscriptionParameters()
		{
			Contract.Ensures(Contract.Result<UAClientSubscriptionParameters>() != null);

			return new UAClientSubscriptionParameters();
		}

		/// <summary>
		/// Follows the standard dispose pattern: the managed cleanup runs only when disposing is
		/// true, not from a finalizer, while the base cleanup runs in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Clients are disconnected first, so licensing is passivated and stopped only
				// after the connections that use it are closed.
				ExternalDisconnect();

				// Passivate and stop licensing
				Licensing.PassivateLicense();
				Licensing.Stop();
			}
			// Called last so the base engine releases its resources after this class has finished
			// its own cleanup.
			base.Dispose(disposing);
		}

		#endregion // Protected Methods (overriding those from the base class)

		#region Private Methods

		/// <summary>
		/// Returns the incoming subscription parameters unchanged; monitoringParameters is only
		/// checked for null.
		/// </summary>
		[NotNull]
		private UASubscriptionParameters DetermineSubscriptionParameters([NotNull] UASubscriptionParameters subscriptionParametersIn,
			[NotNull] UAMonitoringParameters monitoringParameters)
		{
			Contract.Requires(subscriptionParametersIn != null);
			Contract.Requires(monitoringParameters != null);
			Contract.Ensures(Contract.Result<UASubscriptionParameters>() != null);

			return subscriptionParametersIn;
		}

		/// <summary>
		/// Precondition: the event arguments must not be null.
		/// </summary>
		private void PreprocessEventArgs([NotNull] EasyUAMonitoredItemChangedEventArgs easyUAMonitoredItemChangedEventArgs)
		{
			Contract.Requires(easyUAMonitoredItemChangedEventArgs != null);
		}

		#endregion // Private Methods

		#region Implementation of IEasyUAEngine interface

		public EasyUAAdaptableParameters AdaptableParameters
		{
			// The cast through object is a runtime type check. It depends on CreateClientIsolator
			// having produced an EasyUAAdaptableParameters, and it throws InvalidCastException if
			// ClientIsolator holds any other type.
			get { return (EasyUAAdaptableParameters)(object)ClientIsolator; }
		}

		/// <summary>
		/// Static, so it is shared by every user of the engine in the process; assigning null is
		/// declared invalid.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public static EasyUAAdaptableParameters DefaultAdaptableParameters { get; set; }

		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public static EasyUAEngine Instance
		{
			get
			{
				Contract.Ensures(Contract.Result<EasyUAEngine>() != null);

				// The first check avoids taking the lock once the instance exists. The second
				// check, inside the lock, stops two threads that both saw null from each creating
				// an engine.
				if (_instance == null)
				{
					lock (SyncRoot)
					{
						if (_instance == null)
							_instance = new EasyUAEngine();
					}
				}
				return _instance;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
		public Exception DiscoverApplications(string discoveryHost, UAHostParameters hostParameters, UADiscoveryParameters discoveryParameters,
			UAApplicationTypes applicationTypes, out UAApplicationElementCollection applicationElementCollection)
		{
			return base.DiscoverApplications(discoveryHost, hostParameters, base.DiscoveryParameters, applicationTypes, out applicationElementCollection);
		}

		/// <summary>
		/// Forwards all arguments unchanged to the base implementation and returns its exception,
		/// or null, rather than throwing.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
		public Exception FindApplications(IEnumerable<string> discoveryUriStrings, UADiscoveryParameters discoveryParameters,
			UAApplicationTypes applicationTypes, out UAApplicationElementCollection applicationElementCollection)
		{
			return base.FindApplications(discoveryUriStrings, discoveryParameters, applicationTypes, out applicationElementCollection);
		}

		/// <summary>
		/// Like DefaultAdaptableParameters, it is static, set in the static constructor, and must
		/// not be null.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public static EasyUASharedParameters DefaultSharedParameters { get; set; }
		/// <summary>
		/// Volatile so the unlocked read in Instance sees either null or a fully constructed
		/// engine, never a partly published reference.
		/// </summary>
		[CanBeNull]
		private static volatile EasyUAEngine _instance;
		/// <summary>
		/// Static lock object that only the Instance getter uses to serialize creation of the
		/// engine.
		/// </summary>
		[NotNull]
		private static readonly object SyncRoot = new object();

		/// <summary>
		/// Explicit interface implementation that exposes the base engine's disposal state through
		/// IEasyUAEngine.
		/// </summary>
		bool IEasyUAEngine.IsDisposed
		{
			get { return IsDisposed; }
		}

		/// <summary>
		/// Returns a new object on each call, so every caller can change its own monitoring
		/// parameters freely.
		/// </summary>
		[NotNull]
		public static UAMonitoringParameters CreateMonitoringParameters()
		{
			Contract.Ensures(Contract.Result<UAMonitoringParameters>() != null);

			return new UAMonitoringParameters();
		}

		/// <summary>
		/// Returns a new object on each call, like CreateMonitoringParameters.
		/// </summary>
		[NotNull]
		public static UASubscriptionParameters CreateSubscriptionParameters()
		{
			Contract.Ensures(Contract.Result<UASubscriptionParameters>() != null);

			return new UASubscriptionParameters();
		}

		// ReSharper disable AssignNullToNotNullAttribute

		// This field to contain information about monitored items.
		[NotNull]
		private readonly HandleManager<EasyUAMonitoredItem> _monitoredItemHandleManager =
			new HandleManager<EasyUAMonitoredItem>();

		#endregion // Implementation of IEasyUAEngine interface

		#region Private Methods

		/// <summary>
		/// Preconditions: the per-session call lists must contain at least one session entry, and
		/// the result array must not be null.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
		private static void Call([NotNull] ICollection<KeyValuePair<UASmartSession,
			List<KeyValuePair<int, UACallArguments>>>> callListDictionary, [NotNull] ValueArrayResult[] valueArrayResultArray)
		{
			Contract.Requires(callListDictionary != null);
			Contract.Requires(callListDictionary.Any());
			Contract.Requires(valueArrayResultArray != null);
		}

		/// <summary>
		/// Reports problems through the returned Exception instead of throwing. The out value is
		/// assigned before return, and value itself may be null.
		/// </summary>
		[CanBeNull]
		private static Exception ConvertValue([CanBeNull] object value, [NotNull] Type attributeType, [CanBeNull] out object convertedValue)
		{
			Contract.Requires(attributeType != null);

			convertedValue = null;
			return null;
		}

		/// <summary>
		/// Preconditions: at least one session entry must be present in the read lists, and the
		/// result array must not be null.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
		private static void Read([NotNull] ICollection<KeyValuePair<UASmartSession, List<KeyValuePair<int, UAReadArguments>>>> readListDictionary,
			[NotNull] UAAttributeDataResult[] attributeDataResultArray)
		{
			Contract.Requires(readListDictionary != null);
			Contract.Requires(readListDictionary.Any());
			Contract.Requires(attributeDataResultArray != null);
		}

		/// <summary>
		/// Same preconditions as Read, but the write lists are grouped by EasyUASession.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
		private static void Write([NotNull] ICollection<KeyValuePair<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>>> writeListDictionary,
			[NotNull] UAWriteResult[] writeResultArray)
		{
			Contract.Requires(writeListDictionary != null);
			Contract.Requires(writeListDictionary.Any());
			Contract.Requires(writeResultArray != null);
		}

		/// <summary>
		/// Takes one session, the list of writes to resolve, the internal write list and the shared
		/// result array, none of which may be null.
		/// </summary>
		private static void ResolveWriteList([NotNull] EasyUASession session, [NotNull] List<KeyValuePair<int, UAWriteArguments>> resolveWriteList,
			[NotNull] ICollection<KeyValuePair<int, UAWriteArguments>> internalWriteList, [NotNull] UAWriteResult[] writeResultArray)
		{
			Contract.Requires(session != null);
			Contract.Requires(resolveWriteList != null);
			Contract.Requires(internalWriteList != null);
			Contract.Requires(writeResultArray != null);
		}

		#endregion // Private Methods
	}
}
