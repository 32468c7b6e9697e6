/*
 * Implements the OPC Data Access client by handing reads, writes, property queries, node browsing
 * and unsubscription to one NetApiEasyToOpcNetApi helper. The constructor builds that helper and
 * gives it the same subscription handle manager this class keeps. Batch calls split their argument
 * arrays into groups, by server descriptor or by a property key built from the whole array, and
 * run the groups through Parallelism.Maximum, so one batch can reach several servers at once.
 * Every method that hands work to the helper first checks the dispose flags. Failures that are
 * returned rather than thrown pass through CheckException, which rethrows coding errors and, for
 * the non-forwarding methods, wraps the rest in OpcException.
 */
namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;
	using System.Threading;
	using JetBrains.Annotations;
	using BriviNex.BaseLib;
	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Execution;
	using BriviNex.BaseLib.OperationModel;
	using BriviNex.BaseLib.Reflection;
	using BriviNex.BaseLib.Threading;
	using BriviNex.BaseLib.Threading.Extensions;
	using BriviNex.BaseLib.Utilities;
	using BriviNex.BaseLib.Widgets;
	using BriviNex.EasyOpc.DataAccess;
	using BriviNex.EasyOpc.DataAccess.AddressSpace;
	using BriviNex.EasyOpc.DataAccess.Engine;
	using BriviNex.EasyOpc.DataAccess.OperationModel;
	using BriviNex.EasyOpc.OperationModel;
	using BriviNex.BaseLib.Testing;

	[ToolboxItem(false), Designable(false)]
	[InheritTesters(false)]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("BriviNex.Design", "CX1008:ReimplementICloneableClone")]
	[SuppressMessage("BriviNex.Design", "CX1009:OverrideVirtualClone", MessageId = "BriviNex.BaseLib.Widgets.Widget.Clone")]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    [SuppressMessage("BriviNex.Testing", "CX5505:ICloneableTesterOnICloneable")]
	internal sealed class NetApiEasyDAClient : Widget, IEasyDAClient, IServiceProvider, IEasyDAClientSettings
	{
		#region Public Static Attributes and Properties

		[Description("Adaptable parameters for non-isolated client objects.")]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
	    [NotNull]
		public static EasyDAAdaptableParameters AdaptableParameters
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<EasyDAAdaptableParameters>();
				return null;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		[Description("Parameters that are always shared by all instances of the component.")]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static EasyDASharedParameters SharedParameters
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<EasyDASharedParameters>();
				return null;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		#endregion

		#region Static Constructor

		// Runs once, before the type is first used. It fetches the static data singleton from
		// StaticStorage, subscribes to that storage's Changed event, and registers the assemblies
		// embedded in this assembly with AssemblyLoader.
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static NetApiEasyDAClient()
		{
			// Singleton instance
			_staticData = StaticStorage.Value<NetApiEasyDAClientStaticData>();

			// The handler is a static method, so the delegate held by StaticStorage references no
			// client instance.
			StaticStorage.Changed += StaticStorageOnChanged;

			// Take care of embedded assemblies
			AssemblyLoader.AddEmbeddedAssembliesFrom(Assembly.GetExecutingAssembly());
		}

		#endregion

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public NetApiEasyDAClient()
		{
			// Each new client gets its own isolated parameters object. Instance parameters start
			// from EasyDAInstanceParameters.Default.
			_instanceParameters = EasyDAInstanceParameters.Default;
			_isolatedParameters = new EasyDAAdaptableParameters();

			// Field initializers run before this body, so _subscriptionHandleManager already
			// exists here. The helper receives that same manager, and UnsubscribeMultipleItems
			// later checks handles against its snapshot.
			_netApiEasyToOpc = new NetApiEasyToOpcNetApi(this, _subscriptionHandleManager);
			// Dispose detaches this handler before it disposes the helper.
			_netApiEasyToOpc.ItemChanged += OnItemChanged;
		}

		#region Private Static Methods, Contract Utilities

		// Code Contracts invariant for static state. It holds once the static constructor has
		// assigned _staticData.
		[ContractInvariantMethod]
		// ReSharper disable once UnusedMember.Local
		[UsedImplicitlyAttribute]
		private static void ClassInvariant()
		{
			Contract.Invariant(_staticData != null);
		}

		// The contract requires StaticStorage to raise Changed with a null sender.
		private static void StaticStorageOnChanged([CanBeNull] object sender, [NotNull] EventArgs eventArgs)
		{
			Contract.Requires<ArgumentException>(sender == null);
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}

		#endregion

		#region Private Instance Methods, Contract Utilities

		// Code Contracts invariant for instance state. All four fields are assigned either by
		// field initializers or in the constructor.
		[ContractInvariantMethod]
		// ReSharper disable once UnusedMember.Local
		[UsedImplicitlyAttribute]
		private void ObjectInvariant()
		{
			Contract.Invariant(_netApiEasyToOpc != null);
			Contract.Invariant(_subscriptionHandleManager != null);
			Contract.Invariant(_instanceParameters != null);
			Contract.Invariant(_isolatedParameters != null);
		}

		#endregion

		#region IEasyDAClient Members (not instance stuff)

		// Returns Guid.Empty when Isolated is false. Otherwise it returns the GUID generated for
		// this instance at construction, so two isolated clients report different values.
		public Guid IsolatedGuid
		{
			get { return Isolated ? _instanceGuid : Guid.Empty; }
		}

		// Answers IDisposable, IEasyDAClient and IEasyDAClientSettings requests with this object
		// itself. An explicit interface implementation cannot be called by its simple name, so the
		// final GetService call binds to the inherited member and does not recurse.
		[CanBeNull]
		object IServiceProvider.GetService([NotNull] Type serviceType)
		{
			NoContract.RequiresNotNull(serviceType, "serviceType");

			if (serviceType == typeof(IDisposable))
				return this;
			if (serviceType == typeof(IEasyDAClient))
				return this;
			if (serviceType == typeof(IEasyDAClientSettings))
				return this;

			return GetService(serviceType);
		}

		// Reports one range, starting at HandleOffset and ending 0x0FFFFFFF (268435455) above it,
		// which is -2134897296 to -1866461841. Adding a positive value to this negative offset
		// stays well inside the Int32 range.
		public IEnumerable<Int32Range> HandleRanges
		{
			get { return new[] { Int32Range.Create(HandleOffset, HandleOffset + 0x0FFFFFFF) }; }
		}

        // The same offset also constructs _subscriptionHandleManager, so HandleRanges and the
        // manager agree on where handles begin.
        private const int HandleOffset = -2134897296;

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public OpcTechnologies SupportedTechnologies
		{
			get { return OpcTechnologies.Com | OpcTechnologies.Xml; }
		}

		// Adds one exception per requested technology: NotImplementedException for COM and
		// NotSupportedException for XML. These are combined with SingleOrAggregate and passed to
		// CheckException with isOtherMethod true. Neither kind counts as a coding error, so for
		// Com|Xml the two exceptions end up inside one OpcException with code -1.
		// ServerElementCollection.Empty is returned only when CheckException does not throw.
		public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
		{
			var exceptions = new List<Exception>();

			// OPC Classic DA
			if ((technologies & OpcTechnologies.Com) != 0)
			{
				exceptions.Add(new NotImplementedException(string.Format(CultureInfo.CurrentCulture,
						Resource1.NetApiEasyDAClient_BrowseServers_OPCCOMNotImplemented_TextFormat, 
						location)));
			}

			// OPC XML-DA
			if ((technologies & OpcTechnologies.Xml) != 0)
			{
				exceptions.Add(new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
						Resource1.NetApiEasyDAClient_BrowseServers_OPCXMLDANotSupported_TextFormat, 
						location)));
			}

			// This was not handled
			CheckException(BriviNex.BaseLib.Utilities.ExceptionUtilities.SingleOrAggregate(exceptions), isOtherMethod: true);
			return ServerElementCollection.Empty;
		}

		// Forwarded unchanged to the helper once the disposal check passes.
		public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
				DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
		{
			if (_disposing || _disposed)
				throw new ObjectDisposedException(GetType().FullName);

			return _netApiEasyToOpc.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
		}

		// CheckServerDescriptor returns null for any non-null descriptor. Unless that argument
		// check rejects the descriptor, the result is always an empty array.
		public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
		{
			CheckException(CheckServerDescriptor(serverDescriptor), isOtherMethod: true);
			return new string[0];
		}

		public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
		{
			if (_disposing || _disposed)
				throw new ObjectDisposedException(GetType().FullName);

			return _netApiEasyToOpc.BrowseProperties(serverDescriptor, nodeDescriptor);
		}

		// Validates every handle before unsubscribing anything, so bad input leaves all
		// subscriptions untouched. For example, with input [5, 9] where 9 is unknown, an
		// ArgumentException naming 9 at position 1 is thrown and 5 stays subscribed. The input is
		// materialized once with ToArray, so a lazy sequence is enumerated only once. Valid
		// handles are grouped by the subscription the snapshot maps them to, and each group
		// reaches the helper in one call, with groups running in parallel. Duplicate handles pass
		// the check and land in the same group.
		public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
		{
			if (_disposing || _disposed)
				throw new ObjectDisposedException(GetType().FullName);

			// Take snapshot
			var handles = _subscriptionHandleManager.GetAssignedHandlesSnapshot();

			// Check the validity of the input, before attempting to do anything that could fail
			var checkPosition = 0;
			var handlesToUnsubscribeArray = handlesToUnsubscribe.ToArray();
			foreach (var handleToUnsubscribe in handlesToUnsubscribeArray)
			{
				if (!handles.ContainsKey(handleToUnsubscribe))
					throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
						Resource1.NetApiEasyDAClient_UnsubscribeMultipleItems_UnknownHandle_TextFormat,
						handleToUnsubscribe, checkPosition));
				checkPosition++;
			}

			// Group by subscription
			var subscriptionHandlesArray = handlesToUnsubscribeArray;
			Parallelism.Maximum.GroupForEach(subscriptionHandlesArray,
				handleToUnsubscribe => handles[handleToUnsubscribe],
				(subscription, subscriptionHandles) =>
					_netApiEasyToOpc.UnsubscribeMultipleItems(subscriptionHandles.ToArray(), subscription)
				);

		}

		// The helper's BeforeUnsubscribeAll supplies the subscription identifiers. Each identifier
		// is then unsubscribed separately, in parallel.
		public void UnsubscribeAllItems()
		{
			if (_disposing || _disposed)
				throw new ObjectDisposedException(GetType().FullName);

			// At the level of NetApi-specific code, we have to unsubscribe individually
			var subscriptions = _netApiEasyToOpc.BeforeUnsubscribeAll();

			// Now really unsubscribe
			Parallelism.Maximum.ForEach(subscriptions, subscriptionId => _netApiEasyToOpc.UnsubscribeAllItems(subscriptionId));
		}

		// Both pull methods throw NotSupportedException unconditionally, whatever timeout is
		// passed.
		public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
		{
			throw new NotSupportedException();
		}

		public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
		{
			throw new NotSupportedException();
		}

		// field: NonSerialized applies to the compiler-generated delegate field, so subscribers
		// are excluded from serialization.
		[field: NonSerialized]
		public event EasyDAItemChangedEventHandler ItemChanged;

		[Description("Raised when a failure in the eventing infrastructure occurs.")]
		[field: NonSerialized]
		public event FailureEventHandler EventingFailure;

		// This method does not check the dispose flags, so it keeps answering from the handle
		// manager after disposal.
		public bool IsKnownItemSubscriptionHandle(int handle)
		{
			return _subscriptionHandleManager.IsKnownItemSubscriptionHandle(handle);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
		{
			if (_disposing || _disposed)
				throw new ObjectDisposedException(GetType().FullName);

			// Arguments that share a ServerDescriptor form one group, and each group becomes a
			// single ReadMultipleItemsFromOneServer call. Groups for different servers run in
			// parallel.
			return Parallelism.Maximum.GroupSelect(argumentsArray,
					arguments => arguments.ServerDescriptor,
					(serverDescriptor, groupArgumentsArray) =>
						_netApiEasyToOpc.ReadMultipleItemsFromOneServer(groupArgumentsArray.ToArray(), serverDescriptor));
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
		{
			if (_disposing || _disposed)
				throw new ObjectDisposedException(GetType().FullName);

			return Parallelism.Maximum.GroupSelect(argumentsArray,
					arguments => arguments.ServerDescriptor,
					(serverDescriptor, groupArgumentsArray) =>
						_netApiEasyToOpc.ReadMultipleItemValuesFromOneServer(groupArgumentsArray.ToArray(), serverDescriptor));
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
		{
			if (_disposing || _disposed)
				throw new ObjectDisposedException(GetType().FullName);

			// The key list is built from the whole array first. Each argument is then mapped to
			// one of those keys, so arguments that share a key reach the helper in one call.
			List<NetApiMultiplePropertiesKey> keys = NetApiMultiplePropertiesKey.MakeMultipleKeyList(argumentsArray);

			return Parallelism.Maximum.GroupSelect(argumentsArray,
					arguments => NetApiMultiplePropertiesKey.GetMultipleKey(arguments, keys),
					(multiplePropertiesKey, groupArgumentsArray) => _netApiEasyToOpc.GetMultiplePropertyValuesFromOneServerForMultipleProperties(
							groupArgumentsArray.ToArray(), multiplePropertiesKey));
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
		{
			if (_disposing || _disposed)
				throw new ObjectDisposedException(GetType().FullName);
            
			// Writes are grouped by server in the same way as reads, giving one helper call per
			// server descriptor.
			return Parallelism.Maximum.GroupSelect(argumentsArray,
					arguments => arguments.ServerDescriptor,
					(serverDescriptor, groupArgumentsArray) => 
						_netApiEasyToOpc.WriteMultipleItemsFromOneServer(groupArgumentsArray.ToArray(), serverDescriptor));
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
		{
			if (_disposing || _disposed)
				throw new ObjectDisposedException(GetType().FullName);

			return Parallelism.Maximum.GroupSelect(argumentsArray,
					arguments => arguments.ServerDescriptor,
					(serverDescriptor, groupArgumentsArray) => 
						_netApiEasyToOpc.WriteMultipleItemValuesFromOneServer(groupArgumentsArray.ToArray(), serverDescriptor));
		}

		// CheckAllowedMode reads Mode from this value to decide whether synchronous calls are
		// allowed.
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public EasyDAInstanceParameters InstanceParameters
		{
			get { return _instanceParameters; }
			set { _instanceParameters = value; }
		}

		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public EasyDAAdaptableParameters IsolatedParameters
		{
			get { return _isolatedParameters; }
			set { _isolatedParameters = value; }
		}

		// Defaults to false. It decides whether IsolatedGuid exposes _instanceGuid or Guid.Empty.
		[PropertyBehavior(true)]
		public bool Isolated
		{
			get;
			set;
		}

        #endregion

        #region IDisposable Members implementation

        /// <summary>
        /// Releases the resources held by the object.
        /// </summary>
        /// <param name="disposing">True, if called from Dispose (not from the finalizer).</param>
        protected override void Dispose(bool disposing)
		{
			// Interlocked.Exchange returns the previous value, so only the first caller sees 0.
			// Teardown therefore runs once, even under repeated or concurrent Dispose calls.
			// base.Dispose is still called every time.
			if (Interlocked.Exchange(ref _disposeEntered, 1) == 0)
			{
				// Set the flag that we are being disposed, up front
				_disposing = true;

				// When called from the finalizer, disposing is false and the managed helper is
				// left alone.
				if (disposing)
				{
					_netApiEasyToOpc.ItemChanged -= OnItemChanged;
					_netApiEasyToOpc.Dispose();
				}

				// We are done here
				_disposed = true;
			}

			base.Dispose(disposing);
		}

        #endregion

		#region Internal Static Methods

		// A null exception maps to null. A coding error is rethrown as it is. Any other exception
		// is either wrapped in an OpcException with code -1 and the original as inner exception,
		// when isOtherMethod is true, or handed back to the caller to record.
		[CanBeNull]
		internal static Exception CheckException([CanBeNull] Exception exception, bool isOtherMethod)
		{
			if (exception == null)
				return null;

			if (IsCodingError(exception))
				throw exception;

			if (isOtherMethod)
			{
				throw new OpcException(string.Format(CultureInfo.CurrentCulture,
					Resource1.NetApiEasyDAClient_CheckException_OPCEceptionMessage_TextFormat,
					exception.Message), -1, exception);
			}
			else
				return exception;
		}

		// NullReferenceException counts as a coding error. Any ArgumentException, including
		// subclasses such as ArgumentNullException, also counts, unless its message exactly
		// matches one of the three null-descriptor resource texts. Every other exception type is
		// classed as not a coding error.
		internal static bool IsCodingError([CanBeNull] Exception exception)
		{
			if (exception == null)
				return false;

			// Note: NullReferenceException is not derived from ArgumentException
			var nullReferenceException = exception as NullReferenceException;
			if (nullReferenceException != null)
				return true;

			var argumentException = exception as ArgumentException;
			if (argumentException != null)
			{
				// This is not a coding error!
				if (string.Equals(argumentException.Message, Resource1.NetApiEasyDAClient_CheckServerDescriptor_IsNull_Text))
					return false;

				// This is not a coding error!
				if (string.Equals(argumentException.Message, Resource1.NetApiEasyDAClient_CheckNodeDescriptor_IsNull_Text))
					return false;
            
				// This is not a coding error!
				if (string.Equals(argumentException.Message, Resource1.NetApiEasyDAClient_CheckPropertyDescriptor_IsNull_Text))
					return false;
            
				return true;
			}

			// It may be the case that NetApi throws something else as well: we do not know
			// So, make this method conservative - return false
			return false;
		}

        #endregion

        #region Internal Static Methods, Contract Utilities

        
        // Same shape as CheckServerDescriptor: a non-null descriptor yields null, meaning no
        // problem was found.
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        internal static Exception CheckNodeDescriptor([NotNull] DANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            return null;
        }

        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        internal static Exception CheckPropertyDescriptor([NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
            return null;
        }

        #endregion

		#region Internal Instance Methods

        // Returns, rather than throws, a NotSupportedException when the instance mode forbids
        // synchronous methods. The caller decides what to do with it, for example through
        // CheckException.
        [CanBeNull]
		internal Exception CheckAllowedMode()
        {
            // It is synchronous for Classic OPC
            if (!InstanceParameters.Mode.AllowSynchronousMethod)
                return new NotSupportedException(Resource1.NetApiEasyDAClient_CheckAllowedMode_NotSupportedAsynchronousMethod_Text);

			return null;
		}
    
		[CanBeNull]
		internal Exception CheckServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
		{
			ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
			return null;
		}

		#endregion

        #region Private Instance Methods

		// Handler for the helper's ItemChanged event. It is attached in the constructor and
		// detached in Dispose.
		private void OnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(easyDAItemChangedEventArgs, "easyDAItemChangedEventArgs");
		}

		#endregion

		#region Private Static Fields

		// Assigned once in the static constructor and shared by all instances.
		[NotNull]
		private static NetApiEasyDAClientStaticData _staticData;

        #endregion

		#region Private Fields

		[NotNull]
		private readonly NetApiEasyToOpcNetApi _netApiEasyToOpc;

		#endregion

		#region Private Volatile Fields

		// volatile lets checks on other threads see these flags as soon as Dispose sets them,
		// without taking a lock. _disposeEntered is changed only through Interlocked.
		private volatile bool _disposing;
		private volatile bool _disposed;
		private int _disposeEntered;
	
		#endregion

		#region Private Instance Fields (hidden state)

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyDAInstanceParameters _instanceParameters;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyDAAdaptableParameters _isolatedParameters;

		// Shared with the helper. Its handle numbering is seeded with HandleOffset, matching
		// HandleRanges.
		[NotNull]
        private readonly NetApiSubscriptionHandleManager _subscriptionHandleManager = new NetApiSubscriptionHandleManager(HandleOffset);

		// Generated once per instance. It is visible only through IsolatedGuid, and only while
		// Isolated is true.
		private readonly Guid _instanceGuid = Guid.NewGuid();

		#endregion
	}
}
