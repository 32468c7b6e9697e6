using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.BaseLib.Runtime.InteropServices;

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    /// <summary>
    /// Allows communication with OPC Data Access servers using the OPC .NET API (OPC-COM "opcda" and OPC XML-DA
    /// "http" servers).
    /// </summary>
    /// <remarks>
    /// Operations are grouped per server and passed to <see cref="NetApiEasyToOpcNetApiDa"/>; subscriptions get
    /// handles from this client's handle manager, and their changes come back through
    /// <see cref="RaiseMessage"/>.
    /// </remarks>
    internal sealed class NetApiEasyDAClient : IEasyDAClient, IEasyDAClientSettings, IDisposable,
        INetApiEasyClientWithHandler<EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler>
    {
        #region Construction and disposal

        public NetApiEasyDAClient()
        {
            _instanceParameters = EasyDAInstanceParameters.Default;
            _isolatedParameters = new EasyDAAdaptableParameters();
            _netApiEasyToOpc = new NetApiEasyToOpcNetApiDa(this, _subscriptionHandleManager);
        }

        static NetApiEasyDAClient()
        {
            // The static data follows later changes of the static storage.
            _staticData = StaticStorage.Value<NetApiEasyDAClientStaticData>();
            StaticStorage.Changed += (sender, args) => _staticData = StaticStorage.Value<NetApiEasyDAClientStaticData>();
        }

        public void Dispose()
        {
            // Only the first caller tears the engine down.
            if (Interlocked.Exchange(ref _disposeEntered, 1) != 0)
                return;
            _disposing = true;
            _netApiEasyToOpc.Dispose();
            _disposed = true;
        }

        #endregion

        #region Static parameters

        /// <summary>
        /// Adaptable parameters for non-isolated client objects.
        /// </summary>
        [NotNull]
        public static EasyDAAdaptableParameters AdaptableParameters
        {
            get => _staticData.AdaptableParameters;
            set => _staticData.AdaptableParameters = value;
        }

        /// <summary>
        /// Parameters that are always shared by all instances of the component.
        /// </summary>
        [NotNull]
        public static EasyDASharedParameters SharedParameters
        {
            get => _staticData.SharedParameters;
            set => _staticData.SharedParameters = value;
        }

        #endregion

        #region Argument checks

        /// <summary>
        /// Returns an exception when the node descriptor cannot be used with the OPC .NET API, otherwise <c>null</c>.
        /// </summary>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="allowEmpty">Whether a descriptor with no item ID (the root of the address space) is allowed.</param>
        [CanBeNull]
        public static Exception TryCheckNodeDescriptor([NotNull] DANodeDescriptor nodeDescriptor, bool allowEmpty)
        {
            if (allowEmpty || !string.IsNullOrEmpty(nodeDescriptor.ItemId))
                return null;
            return new ArgumentException("The OPC-DA node descriptor has no item ID.", nameof(nodeDescriptor))
                .SetErrorId("BriviNex.{6B1C1E39}");
        }

        /// <summary>
        /// Returns an exception when the property descriptor cannot be used with the OPC .NET API, otherwise
        /// <c>null</c>.
        /// </summary>
        [CanBeNull]
        public static Exception TryCheckPropertyDescriptor([NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            return null;
        }

        #endregion

        #region INetApiEasyClient

        public string Name => "OPC-DA .NET API client";

        public EasyClientConnectDataParameters EasyClientConnectDataParameters =>
            new EasyClientConnectDataParameters(Isolated ? IsolatedParameters : AdaptableParameters,
                SharedParameters.MachineParameters.ComInstantiationParameters,
                SharedParameters.ClientParameters.GetEffectiveComInstantiationParameters(ComManagement.Instance.Configuration));

        public Guid IsolatedGuid => Isolated ? _instanceGuid : Guid.Empty;

        public int ServerDetach => InstanceParameters.HoldPeriods.ServerDetach;

        public int TopicRetrialDelay => SharedParameters.TopicParameters.TopicRetrialDelay;

        public Exception TryCheckAllowedMode()
        {
            if (!InstanceParameters.Mode.AllowSynchronousMethod)
                return new NotSupportedException("Synchronous methods are not allowed in the current mode of the OPC-DA client.")
                    .SetErrorId("BriviNex.{0E3F4D2A}");
            return null;
        }

        public void RaiseMessage(EasyDAItemChangedEventArgs eventArgs, EasyDAItemChangedEventHandler callback)
        {
            try
            {
                callback?.Invoke(this, eventArgs);
                ItemChanged?.Invoke(this, eventArgs);
            }
            catch (Exception exception)
            {
                EventingFailure?.Invoke(this, new FailureEventArgs(exception));
            }
        }

        #endregion

        #region IServiceProvider

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IDisposable) || serviceType == typeof(IEasyDAClient) ||
                serviceType == typeof(IEasyDAClientSettings))
                return this;
            return null;
        }

        #endregion

        #region IEasyDAClientSettings

        public EasyDAInstanceParameters InstanceParameters
        {
            get => _instanceParameters;
            set => _instanceParameters = value ?? throw new ArgumentNullException(nameof(value));
        }

        public EasyDAAdaptableParameters IsolatedParameters
        {
            get => _isolatedParameters;
            set => _isolatedParameters = value ?? throw new ArgumentNullException(nameof(value));
        }

        public bool Isolated { get; set; }

        #endregion

        #region IEasyDAClient

        public int PullItemChangedQueueCapacity { get; set; }

        public OpcTechnologies SupportedTechnologies => OpcTechnologies.Com | OpcTechnologies.Xml;

        public EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
        {
            CheckNotDisposed();
            NetApiDaSubscriptions subscription = _subscriptionHandleManager.GetSubscription(handle);
            return subscription is null ? null : _netApiEasyToOpc.GetItemSubscriptionArguments(handle, subscription);
        }

        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            return _subscriptionHandleManager.IsKnownItemSubscriptionHandle(handle);
        }

        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            CheckNotDisposed();
            return Parallelism.Maximum.GroupSelect<DAReadItemArguments, ServerDescriptor, DAVtqResult>(argumentsArray,
                arguments => arguments.ServerDescriptor,
                (serverDescriptor, group) => _netApiEasyToOpc.ReadMultipleItemsFromOneServer(group.ToArray(), serverDescriptor));
        }

        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            CheckNotDisposed();
            // Arguments sharing a key (server and property set) go to the server in one request.
            List<NetApiMultiplePropertiesKey> keys = NetApiMultiplePropertiesKey.MakeMultipleKeyList(argumentsArray);
            return Parallelism.Maximum.GroupSelect<DAPropertyArguments, NetApiMultiplePropertiesKey, ValueResult>(argumentsArray,
                arguments => NetApiMultiplePropertiesKey.GetMultipleKey(arguments, keys),
                (key, group) => _netApiEasyToOpc.GetMultiplePropertyValuesFromOneServerForMultipleProperties(group.ToArray(), key));
        }

        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            CheckNotDisposed();
            return Parallelism.Maximum.GroupSelect<DAItemVtqArguments, ServerDescriptor, OperationResult>(argumentsArray,
                arguments => arguments.ServerDescriptor,
                (serverDescriptor, group) => _netApiEasyToOpc.WriteMultipleItemsFromOneServer(group.ToArray(), serverDescriptor));
        }

        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            CheckNotDisposed();
            return Parallelism.Maximum.GroupSelect<DAItemValueArguments, ServerDescriptor, OperationResult>(argumentsArray,
                arguments => arguments.ServerDescriptor,
                (serverDescriptor, group) => _netApiEasyToOpc.WriteMultipleItemValuesFromOneServer(group.ToArray(), serverDescriptor));
        }

        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            CheckNotDisposed();
            // Only OPC-COM servers can be enumerated; OPC XML-DA servers have no enumerator.
            return (technologies & OpcTechnologies.Com) != 0
                ? _netApiEasyToOpc.BrowseComServers(location)
                : new ServerElementCollection();
        }

        public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor,
            DABrowseParameters browseParameters)
        {
            CheckNotDisposed();
            return _netApiEasyToOpc.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            CheckNotDisposed();
            return _netApiEasyToOpc.BrowseAccessPath(serverDescriptor, nodeDescriptor);
        }

        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            CheckNotDisposed();
            return _netApiEasyToOpc.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            CheckNotDisposed();
            // All items of this call go into the subscription set active now, even if it changes meanwhile.
            Guid activeSubscriptionSetId = _netApiEasyToOpc.ActiveSubscriptionSetId;
            // Handles are allocated up front and in input order, so the result matches the arguments by index.
            var handleArguments = new KeyValuePair<int, EasyDAItemSubscriptionArguments>[itemSubscriptionArgumentsArray.Length];
            for (int i = 0; i < handleArguments.Length; i++)
                handleArguments[i] = new KeyValuePair<int, EasyDAItemSubscriptionArguments>(
                    _subscriptionHandleManager.AllocateHandle(), itemSubscriptionArgumentsArray[i]);
            Parallelism.Maximum.GroupForEach<KeyValuePair<int, EasyDAItemSubscriptionArguments>, ServerDescriptor>(handleArguments,
                pair => pair.Value.ServerDescriptor,
                (serverDescriptor, group) => _netApiEasyToOpc.SubscribeMultipleItemsFromOneServer(group.ToArray(),
                    serverDescriptor, activeSubscriptionSetId));
            return handleArguments.Select(pair => pair.Key).ToArray();
        }

        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            CheckNotDisposed();
            // A snapshot of the handles, all checked before anything changes.
            Dictionary<int, NetApiDaSubscriptions> handles = _subscriptionHandleManager.GetAssignedHandlesSnapshot();
            for (int i = 0; i < argumentsArray.Length; i++)
                if (!handles.ContainsKey(argumentsArray[i].Handle))
                    throw UnknownHandleException(argumentsArray[i].Handle, i);
            Parallelism.Maximum.GroupForEach<DAHandleGroupArguments, NetApiDaSubscriptions>(argumentsArray,
                arguments => handles[arguments.Handle],
                (subscription, group) => _netApiEasyToOpc.ChangeMultipleItemSubscriptions(group.ToArray(), subscription));
        }

        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            CheckNotDisposed();
            // A snapshot of the handles, all checked before anything is unsubscribed.
            Dictionary<int, NetApiDaSubscriptions> handles = _subscriptionHandleManager.GetAssignedHandlesSnapshot();
            int[] handleArray = handlesToUnsubscribe.ToArray();
            for (int i = 0; i < handleArray.Length; i++)
                if (!handles.ContainsKey(handleArray[i]))
                    throw UnknownHandleException(handleArray[i], i);
            Parallelism.Maximum.GroupForEach<int, NetApiDaSubscriptions>(handleArray,
                handle => handles[handle],
                (subscription, group) => _netApiEasyToOpc.UnsubscribeMultipleItems(group.ToArray(), subscription));
        }

        public void UnsubscribeAllItems()
        {
            CheckNotDisposed();
            // Only the subscription sets existing now are unsubscribed.
            Guid[] subscriptionIds = _netApiEasyToOpc.BeforeUnsubscribeAll();
            Parallelism.Maximum.ForEach(subscriptionIds, subscriptionId => _netApiEasyToOpc.UnsubscribeAllItems(subscriptionId));
        }

        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout)
        {
            // Pulling is provided by the queueing segment of the client pipeline, not by the technology clients.
            throw new NotSupportedException().SetErrorId("BriviNex.{A1D6E0B4}");
        }

        public event EasyDAItemChangedEventHandler ItemChanged;

        public event FailureEventHandler EventingFailure;

        #endregion

        #region Private members

        private void CheckNotDisposed()
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);
        }

        [NotNull]
        private static ArgumentException UnknownHandleException(int handle, int index)
        {
            return new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "The subscription handle {0} (at index {1}) is not known.", handle, index)).SetErrorId("BriviNex.{3F6A22C1}");
        }

        /// <summary>
        /// The handles of this client do not overlap with those of other technology clients.
        /// </summary>
        private const int HandleOffset = -2134897296;

        [NotNull]
        private readonly NetApiSubscriptionHandleManager<NetApiDaSubscriptions> _subscriptionHandleManager =
            new NetApiSubscriptionHandleManager<NetApiDaSubscriptions>(HandleOffset);

        [NotNull]
        private readonly NetApiEasyToOpcNetApiDa _netApiEasyToOpc;

        private readonly Guid _instanceGuid = Guid.NewGuid();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAInstanceParameters _instanceParameters;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAAdaptableParameters _isolatedParameters;

        private volatile bool _disposing;
        private volatile bool _disposed;
        private int _disposeEntered;

        [NotNull]
        private static volatile NetApiEasyDAClientStaticData _staticData;

        #endregion
    }
}
