using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    /// <summary>
    /// Allows communication with OPC Data Access servers using .NET API.
    /// </summary>
    [InheritTesters(false)]
    [ToolboxItem(false)]
    [Designable(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.54.1311.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.54.1311.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.54.1311.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.54.1311.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal sealed class NetApiEasyDAClient : Widget, IEasyDAClient, IServiceProvider, IEasyDAClientSettings
    {
        /// <summary>
        /// Initializes a new instance of the client.
        /// </summary>
        public NetApiEasyDAClient()
        {
            _instanceParameters = EasyDAInstanceParameters.Default;
            _isolatedParameters = new EasyDAAdaptableParameters();
            // The engine shares the same handle manager as this client, so handles allocated here
            // are the ones the engine reports in item changes.
            _netApiEasyToOpc = new NetApiEasyToOpcNetApi(this, _subscriptionHandleManager);
            _netApiEasyToOpc.ItemChanged += OnItemChanged;
        }

        /// <summary>
        /// Static constructor.
        /// </summary>
        static NetApiEasyDAClient()
        {
            // The subscription is made once per application domain here, so _staticData follows
            // later storage changes.
            _staticData = StaticStorage.Value<NetApiEasyDAClientStaticData>();
            StaticStorage.Changed += StaticStorageOnChanged;
            // The following is necessary in order for the .NET assembly dynamic loading work without triggering .NET code access security exception
            // when dynamically loaded as 3. party add-in (when the CLR, starting from v2, is hosted by other application).
            AssemblyLoader.AddEmbeddedAssembliesFrom(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Adaptable parameters for non-isolated client objects.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Parameter value must not be a null reference (<c>Nothing</c> in Visual Basic) when setting the property value.
        /// </exception>
        [PropertyBehavior(true)]
        [Description("Adaptable parameters for non-isolated client objects.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static EasyDAAdaptableParameters AdaptableParameters
        {
            get { return _staticData.AdaptableParameters; }
            set { _staticData.AdaptableParameters = value; }
        }


        /// <summary>
        /// Parameters that are always shared by all instances of the component.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Parameter value must not be a null reference (<c>Nothing</c> in Visual Basic) when setting the property value.
        /// </exception>
        [PropertyBehavior(true)]
        [Description("Parameters that are always shared by all instances of the component.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static EasyDASharedParameters SharedParameters
        {
            get { return _staticData.SharedParameters; }
            set { _staticData.SharedParameters = value; }
        }

        /// <summary>
        /// Performs exception checking for a protected or internal method.
        /// </summary>
        [CanBeNull]
        internal static Exception CheckException([CanBeNull] Exception exception, bool isOtherMethod)
        {
            if (exception == null)
                return null;
            // Null references and most argument errors are treated as programming errors and are
            // thrown unwrapped, whatever isOtherMethod says.
            if (IsCodingError(exception))
                throw exception;
            // For other methods any remaining failure is thrown wrapped in OpcException with error
            // code -1, keeping the original as the inner exception; otherwise it is returned to
            // the caller.
            if (isOtherMethod)
                throw new OpcException(String.Format(CultureInfo.CurrentCulture, Resource1.NetApiEasyDAClient_CheckException_OPCEceptionMessage_TextFormat, exception.Message), -1, exception);
            return exception;
        }

        internal static bool IsCodingError([CanBeNull] Exception exception)
        {
            if (exception == null)
                return false;
            if (exception is NullReferenceException)
                return true;
            ArgumentException argumentException = exception as ArgumentException;
            if (argumentException != null)
            {
                // Argument errors carrying one of these three null-descriptor messages count as
                // ordinary operation failures, not coding errors; the match is on the exact
                // message text.
                if (String.Equals(argumentException.Message, Resource1.NetApiEasyDAClient_CheckServerDescriptor_IsNull_Text))
                    return false;
                if (String.Equals(argumentException.Message, Resource1.NetApiEasyDAClient_CheckNodeDescriptor_IsNull_Text))
                    return false;
                if (String.Equals(argumentException.Message, Resource1.NetApiEasyDAClient_CheckPropertyDescriptor_IsNull_Text))
                    return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Validates a node descriptor. Returns an exception if validation fails.
        /// </summary>
        [CanBeNull]
        internal static Exception CheckNodeDescriptor([NotNull] DANodeDescriptor nodeDescriptor)
        {
            return null;
        }

        /// <summary>
        /// Validates a property descriptor. Returns an exception if validation fails.
        /// </summary>
        [CanBeNull]
        internal static Exception CheckPropertyDescriptor([NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            return null;
        }

        /// <summary>
        /// Validates that synchronous methods are allowed if operating in asynchronous mode. Returns an exception if validation fails.
        /// </summary>
        [CanBeNull]
        internal Exception CheckAllowedMode()
        {
            if (!InstanceParameters.Mode.AllowSynchronousMethod)
                return new NotSupportedException(Resource1.NetApiEasyDAClient_CheckAllowedMode_NotSupportedAsynchronousMethod_Text);
            return null;
        }

        /// <summary>
        /// Validates a server descriptor. Returns an exception if validation fails.
        /// </summary>
        [CanBeNull]
        internal Exception CheckServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
        {
            OpcTechnologies technology = serverDescriptor.Technology;
            // A server is accepted if it has at least one technology in common with
            // SupportedTechnologies; a descriptor with no technology bits set is rejected.
            if ((technology & SupportedTechnologies) == 0)
                return new NotSupportedException(String.Format(CultureInfo.CurrentCulture, Resource1.NetApiEasyDAClient_CheckServerDescriptor_NotSupportedTechnology_TextFormat, technology));
            return null;
        }

        /// <summary>
        /// Class invariant method.
        /// </summary>
        [UsedImplicitly]
        private static
            void ClassInvariant()
        {
        }

        private static void StaticStorageOnChanged([CanBeNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // The static data is fetched again whenever static storage changes, so the static
            // parameter properties always read from the current storage.
            _staticData = StaticStorage.Value<NetApiEasyDAClientStaticData>();
        }

        /// <summary>
        /// GUID of this isolated client instance, or empty if this is a non-isolated client instance.
        /// </summary>
        public Guid IsolatedGuid
        {
            get
            {
                // Non-isolated instances report an empty GUID even though every instance has its
                // own _instanceGuid.
                if (!Isolated)
                    return Guid.Empty;
                return _instanceGuid;
            }
        }


        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        [CanBeNull]
        object
            IServiceProvider.GetService([NotNull] Type serviceType)
        {
            if (serviceType == typeof(IDisposable))
                return this;
            if (serviceType == typeof(IEasyDAClient))
                return this;
            if (serviceType == typeof(IEasyDAClientSettings))
                return this;
            // Types not listed here go to the base widget's service lookup.
            return base.GetService(serviceType);
        }


        #region "Implementation of the IEasyDAClient interface"

        /// <summary>
        /// Handle ranges that may be returned by the individual methods. May be empty if not available.
        /// </summary>
        public IEnumerable<Int32Range> HandleRanges
        {
            // The range spans 0x0FFFFFFF values starting at HandleOffset; with the negative offset
            // the upper bound is still well below zero, so the addition does not overflow.
            get { return new Int32Range[] {Int32Range.Create(HandleOffset, HandleOffset + 0x0FFFFFFF)}; }
        }

        public OpcTechnologies SupportedTechnologies
        {
            get { return OpcTechnologies.Com | OpcTechnologies.Xml; }
        }

        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            List<Exception> exceptions = new List<Exception>();
            // Each requested technology adds its own exception, so asking for both gives an
            // aggregate of two, and asking for neither returns an empty collection without
            // throwing.
            if ((technologies & OpcTechnologies.Com) != 0)
                exceptions.Add(new NotImplementedException(String.Format(CultureInfo.CurrentCulture, Resource1.NetApiEasyDAClient_BrowseServers_OPCCOMNotImplemented_TextFormat, location)));
            if ((technologies & OpcTechnologies.Xml) != 0)
                exceptions.Add(new NotSupportedException(String.Format(CultureInfo.CurrentCulture, Resource1.NetApiEasyDAClient_BrowseServers_OPCXMLDANotSupported_TextFormat, location)));
            Exception exception = ExceptionUtilities.NoneOrSingleOrAggregate(exceptions);
            // The exception can be only Engine's internal one (if any), therefore no need to check it - simply raise it.
            CheckException(exception, true);
            return ServerElementCollection.Empty;
        }

        public
            DANodeElementCollection
            BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);
            return _netApiEasyToOpc.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Exception exception;
            // Only the technology is checked; a supported server always gets an empty array.
            exception = CheckServerDescriptor(serverDescriptor);
            CheckException(exception, true);
            return new string[0];
        }

        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);
            return _netApiEasyToOpc.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        public
            int[]
            SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);
            // Read once before any work, so every server group in this call subscribes under the
            // same subscription set, even if the active set changes while the groups run.
            Guid activeSubscriptionSetId = _netApiEasyToOpc.ActiveSubscriptionSetId;
            int itemCount = itemSubscriptionArgumentsArray.Length;
            int[] subscriptionHandles = new int[itemCount];
            for (int i = 0; i < itemCount; i++)
            {
                // All handles are allocated up front and in input order, so the returned array
                // matches the argument array index for index, whatever the per-server grouping
                // does.
                subscriptionHandles[i] = _subscriptionHandleManager.AllocateHandle();
            }
            KeyValuePair<int, EasyDAItemSubscriptionArguments>[] arrayToProcess = new KeyValuePair<int, EasyDAItemSubscriptionArguments>[itemCount];
            for (int i = 0; i < itemCount; i++)
            {
                arrayToProcess[i] = new KeyValuePair<int, EasyDAItemSubscriptionArguments>(subscriptionHandles[i], itemSubscriptionArgumentsArray[i]);
            }
            // Items are grouped by server descriptor and each group is subscribed in parallel with
            // the others; each element keeps its handle, so grouping does not change which handle
            // belongs to which item.
            Parallelism.Maximum.GroupForEach<KeyValuePair<int, EasyDAItemSubscriptionArguments>, ServerDescriptor>(arrayToProcess,
                arguments => arguments.Value.ServerDescriptor,
                (serverDescriptor, groupArgumentsArray) => _netApiEasyToOpc.SubscribeMultipleItemsFromOneServer(groupArgumentsArray.ToArray(),
                    serverDescriptor, activeSubscriptionSetId));
            return subscriptionHandles;
        }

        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            // Make a fixed snapshot of the list of subscription handles (as they are now).
            // This way we prevent possible deadlocks when the user calls methods a bit randomly
            // from different threads.
            Dictionary<int, NetApiSubscription> handles = _subscriptionHandleManager.GetAssignedHandlesSnapshot();

            // Check all handles first, before any actual processing.
            for (int i = 0; i < argumentsArray.Length; i++)
            {
                // Validation runs to the end before any change is made, so an unknown handle fails
                // the whole call with nothing applied; the message gives the handle and its index.
                int handle = argumentsArray[i].Handle;
                if (!handles.ContainsKey(handle))
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                        Resource1.NetApiEasyDAClient_ChangeMultipleItemSubscriptions_UnknownHandle_TextFormat, handle, i));
            }

            {
                // Arguments are grouped by the subscription their handle belongs to, and each
                // subscription is changed in parallel with the others.
                Parallelism.Maximum.GroupForEach<DAHandleGroupArguments, NetApiSubscription>(argumentsArray,
                    arguments => handles[arguments.Handle],
                    (subscription, subscriptionHandles) => _netApiEasyToOpc.ChangeMultipleItemSubscriptions(subscriptionHandles.ToArray(), subscription));
            }
        }

        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            // Make a fixed snapshot of the list of subscription handles (as they are now).
            // This way we prevent possible deadlocks when the user calls methods a bit randomly
            // from different threads.
            Dictionary<int, NetApiSubscription> handles = _subscriptionHandleManager.GetAssignedHandlesSnapshot();

            // Check all handles first, before any actual processing.
            int i = 0;
            // The enumerable is copied once, so validation and processing see the same sequence
            // and a lazy source is not enumerated twice.
            int[] handlesToUnsubscribeArray = handlesToUnsubscribe.ToArray();
            foreach (int handleToUnsubscribe in handlesToUnsubscribeArray)
            {
                // Any unknown handle throws before anything is unsubscribed; i is the position of
                // the failing handle in the input.
                if (!handles.ContainsKey(handleToUnsubscribe))
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                        Resource1.NetApiEasyDAClient_UnsubscribeMultipleItems_UnknownHandle_TextFormat, handleToUnsubscribe, i));

                i++;
            }

            // Do the actual un-subscribing.
            {
                // Handles are grouped by their subscription and each group is unsubscribed in one
                // engine call, in parallel across subscriptions.
                Parallelism.Maximum.GroupForEach<int, NetApiSubscription>(handlesToUnsubscribeArray,
                    handleToUnsubscribe => handles[handleToUnsubscribe],
                    (subscription, subscriptionHandles) => _netApiEasyToOpc.UnsubscribeMultipleItems(subscriptionHandles.ToArray(), subscription));
            }
        }


        public void UnsubscribeAllItems()
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            // The engine reports which subscription sets exist at this moment; each is then
            // unsubscribed in parallel, and sets created after this call are not included.
            Guid[] subscriptionGuids = _netApiEasyToOpc.BeforeUnsubscribeAll();
            Parallelism.Maximum.ForEach(subscriptionGuids,
                subscriptionId => _netApiEasyToOpc.UnsubscribeAllItems(subscriptionId));
        }

        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Raised when the item server sends a new value of a subscribed item,
        /// after a manual refresh or after a change outside the application (for example,
        /// a value change by another OPC client or possibly by the server itself, for example
        /// from a device).
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;


        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [field: NonSerialized]
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        public event FailureEventHandler EventingFailure;


        /// <summary>
        /// Determines whether specified handle is a known handle of a subscribed item.
        /// </summary>
        /// <param name="handle">Handle to test.</param>
        /// <returns>True if subscribed item with the handle exists.</returns>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            return _subscriptionHandleManager.IsKnownItemSubscriptionHandle(handle);
        }

        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);
            // Requests are grouped per server and served in parallel; results come back as one
            // array produced by the grouping helper.
            return Parallelism.Maximum.GroupSelect<DAReadItemArguments, ServerDescriptor, DAVtqResult>(argumentsArray,
                arguments => arguments.ServerDescriptor,
                (serverDescriptor, groupArgumentsArray) => _netApiEasyToOpc.ReadMultipleItemsFromOneServer(groupArgumentsArray.ToArray(), serverDescriptor));
        }

        public
            ValueResult[]
            ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);
            ValueResult[] results = Parallelism.Maximum.GroupSelect<DAReadItemArguments, ServerDescriptor, ValueResult>(argumentsArray,
                arguments => arguments.ServerDescriptor,
                (serverDescriptor, groupArgumentsArray) => _netApiEasyToOpc.ReadMultipleItemValuesFromOneServer(groupArgumentsArray.ToArray(), serverDescriptor));
            return results;
        }

        public
            ValueResult[]
            GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            // The key list is built once from the whole array, so each argument maps to one of a
            // fixed set of keys and arguments sharing a key form one group.
            List<NetApiMultiplePropertiesKey> keys = NetApiMultiplePropertiesKey.MakeMultipleKeyList(argumentsArray);
            ValueResult[] results = Parallelism.Maximum.GroupSelect<DAPropertyArguments, NetApiMultiplePropertiesKey, ValueResult>(argumentsArray,
                arguments => NetApiMultiplePropertiesKey.GetMultipleKey(arguments, keys),
                (multiplePropertiesKey, groupArgumentsArray) => _netApiEasyToOpc.GetMultiplePropertyValuesFromOneServerForMultipleProperties(groupArgumentsArray.ToArray(), multiplePropertiesKey));
            return results;
        }

        public
            OperationResult[]
            WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);
            return Parallelism.Maximum.GroupSelect<DAItemVtqArguments, ServerDescriptor, OperationResult>(argumentsArray,
                arguments => arguments.ServerDescriptor,
                (serverDescriptor, groupArgumentsArray) => _netApiEasyToOpc.WriteMultipleItemsFromOneServer(groupArgumentsArray.ToArray(), serverDescriptor));
        }

        public
            OperationResult[]
            WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);
            return Parallelism.Maximum.GroupSelect<DAItemValueArguments, ServerDescriptor, OperationResult>(argumentsArray,
                arguments => arguments.ServerDescriptor,
                (serverDescriptor, groupArgumentsArray) => _netApiEasyToOpc.WriteMultipleItemValuesFromOneServer(groupArgumentsArray.ToArray(), serverDescriptor));
        }

        #endregion


        /// <summary>
        /// Parameters applied to individual client instances.
        /// </summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyDAInstanceParameters InstanceParameters
        {
            get { return _instanceParameters; }
            set { _instanceParameters = value; }
        }

        /// <summary>
        /// Parameters for isolated client instances.
        /// </summary>
        /// <remarks>
        /// They are ignored for non-isolated client instances.
        /// </remarks>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyDAAdaptableParameters IsolatedParameters
        {
            get { return _isolatedParameters; }
            set { _isolatedParameters = value; }
        }

        /// <summary>
        /// Specifies whether this client instance is an isolated one.
        /// </summary>
        [PropertyBehavior(true)]
        public bool Isolated { get; set; }


        protected override void Dispose(bool disposing)
        {
            // Only the first caller gets past this exchange, so unhooking and disposing the engine
            // happen once even if Dispose runs concurrently or repeatedly; the base class is still
            // called every time.
            if (Interlocked.Exchange(ref _disposeEntered, 1) == 0)
            {
                // Set before the teardown starts, so public methods that check _disposing already
                // refuse new work while the engine is being disposed.
                _disposing = true;
                if (disposing)
                {
                    // The handler is detached before the engine is disposed, so no item change
                    // raised during disposal reaches this client's ItemChanged.
                    _netApiEasyToOpc.ItemChanged -= OnItemChanged;
                    _netApiEasyToOpc.Dispose();
                }
                // Marked disposed even when disposing is false; in that case the engine is left as
                // it is, but the public methods still throw ObjectDisposedException.
                _disposed = true;
            }
            base.Dispose(disposing);
        }

        private void OnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
        {
            // The delegate is copied to a local first, so a handler removed on another thread
            // between the check and the call cannot cause a null invocation.
            EasyDAItemChangedEventHandler handler = ItemChanged;
            if (handler != null)
                handler(this, easyDAItemChangedEventArgs);
        }

        /// <summary>
        /// Object invariant method.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        /// <summary>
        /// This base is shared by the handle manager and HandleRanges; changing it moves the handle
        /// range of every subscription this client issues.
        /// </summary>
        private const int HandleOffset = -2134897296;

        [NotNull]
        private readonly NetApiEasyToOpcNetApi _netApiEasyToOpc;

        private volatile
            bool _disposing;

        private volatile
            bool _disposed;

        private int _disposeEntered;


        [NotNull]
        private readonly NetApiSubscriptionHandleManager _subscriptionHandleManager = new NetApiSubscriptionHandleManager(HandleOffset);

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyDAInstanceParameters _instanceParameters;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyDAAdaptableParameters _isolatedParameters;


        private readonly Guid _instanceGuid = Guid.NewGuid();

        [NotNull]
        private static NetApiEasyDAClientStaticData _staticData;
    }
}
