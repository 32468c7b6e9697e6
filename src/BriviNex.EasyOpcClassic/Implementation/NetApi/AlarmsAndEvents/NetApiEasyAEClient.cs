// The OPC-A&E technology client on the OPC .NET API, like NetApiEasyDAClient for OPC-DA (used by EasyAEClientCore,
// NetApiAeSubscriptions, NetApiOpcAeServer).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents
{
    /// <summary>
    /// Allows communication with OPC Alarms and Events servers using the OPC .NET API (OPC-COM "opcae" servers).
    /// </summary>
    /// <remarks>
    /// Operations are passed to <see cref="NetApiEasyToOpcNetApiAe"/>; events subscriptions get handles from this
    /// client's handle manager, and their notifications come back through <see cref="RaiseMessage"/>.
    /// </remarks>
    internal sealed class NetApiEasyAEClient : IEasyAEClient, IEasyAEClientSettings, IDisposable,
        INetApiEasyClientWithHandler<EasyAENotificationEventArgs, EasyAENotificationEventHandler>
    {
        #region Construction and disposal

        public NetApiEasyAEClient()
        {
            _instanceParameters = EasyAEInstanceParameters.Default;
            _isolatedParameters = new EasyAEAdaptableParameters();
            _netApiEasyToOpc = new NetApiEasyToOpcNetApiAe(this, _subscriptionHandleManager);
        }

        static NetApiEasyAEClient()
        {
            // The static data follows later changes of the static storage.
            _staticData = StaticStorage.Value<NetApiEasyAEClientStaticData>();
            StaticStorage.Changed += (sender, args) => _staticData = StaticStorage.Value<NetApiEasyAEClientStaticData>();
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
        public static EasyAEAdaptableParameters AdaptableParameters
        {
            get => _staticData.AdaptableParameters;
            set => _staticData.AdaptableParameters = value;
        }

        /// <summary>
        /// Parameters that are always shared by all instances of the component.
        /// </summary>
        [NotNull]
        public static EasyAESharedParameters SharedParameters
        {
            get => _staticData.SharedParameters;
            set => _staticData.SharedParameters = value;
        }

        #endregion

        #region Argument checks

        /// <summary>
        /// Returns an exception when the node descriptor cannot be used with the OPC .NET API (it has no qualified
        /// name), otherwise <c>null</c>.
        /// </summary>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="allowEmpty">Whether a descriptor with no qualified name (the root area) is allowed.</param>
        [CanBeNull]
        public static Exception TryCheckNodeDescriptor([NotNull] AENodeDescriptor nodeDescriptor, bool allowEmpty)
        {
            if (allowEmpty || !string.IsNullOrEmpty(nodeDescriptor.QualifiedName))
                return null;
            return new ArgumentException("The OPC-A&E node descriptor has no qualified name.", nameof(nodeDescriptor))
                .SetErrorId("BriviNex.{C1E58B02}");
        }

        #endregion

        #region INetApiEasyClient

        public string Name => "OPC-A&E .NET API client";

        public EasyClientConnectDataParameters EasyClientConnectDataParameters =>
            new EasyClientConnectDataParameters(Isolated ? IsolatedParameters : AdaptableParameters,
                SharedParameters.MachineParameters.ComInstantiationParameters,
                SharedParameters.ClientParameters.GetEffectiveComInstantiationParameters(ComManagement.Instance.Configuration));

        public Guid IsolatedGuid => Isolated ? _instanceGuid : Guid.Empty;

        public int ServerDetach => InstanceParameters.HoldPeriods.ServerDetach;

        public int TopicRetrialDelay => SharedParameters.LinkParameters.LinkRetrialDelay;

        public Exception TryCheckAllowedMode()
        {
            return null;
        }

        public void RaiseMessage(EasyAENotificationEventArgs eventArgs, EasyAENotificationEventHandler callback)
        {
            try
            {
                callback?.Invoke(this, eventArgs);
                Notification?.Invoke(this, eventArgs);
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
            if (serviceType == typeof(IDisposable) || serviceType == typeof(IEasyAEClient) ||
                serviceType == typeof(IEasyAEClientSettings))
                return this;
            return null;
        }

        #endregion

        #region IEasyAEClientSettings

        public EasyAEInstanceParameters InstanceParameters
        {
            get => _instanceParameters;
            set => _instanceParameters = value ?? throw new ArgumentNullException(nameof(value));
        }

        public EasyAEAdaptableParameters IsolatedParameters
        {
            get => _isolatedParameters;
            set => _isolatedParameters = value ?? throw new ArgumentNullException(nameof(value));
        }

        public bool Isolated { get; set; }

        #endregion

        #region IEasyAEClient

        public int PullNotificationQueueCapacity { get; set; }

        public OpcTechnologies SupportedTechnologies => OpcTechnologies.Com;

        public EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
        {
            CheckNotDisposed();
            NetApiAeSubscriptions subscription = _subscriptionHandleManager.GetSubscription(handle);
            return subscription is null ? null : _netApiEasyToOpc.GetEventsSubscriptionArguments(handle, subscription);
        }

        public bool IsKnownEventsSubscriptionHandle(int handle)
        {
            return _subscriptionHandleManager.IsKnownItemSubscriptionHandle(handle);
        }

        public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, long[] attributes)
        {
            CheckNotDisposed();
            return _netApiEasyToOpc.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, DateTime activeTime, long cookie, string acknowledgerId, string comment)
        {
            CheckNotDisposed();
            _netApiEasyToOpc.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
                acknowledgerId, comment);
        }

        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            CheckNotDisposed();
            return (technologies & OpcTechnologies.Com) != 0
                ? _netApiEasyToOpc.BrowseComServers(location)
                : new ServerElementCollection();
        }

        public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor,
            AEBrowseParameters browseParameters)
        {
            CheckNotDisposed();
            return _netApiEasyToOpc.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
        {
            CheckNotDisposed();
            return _netApiEasyToOpc.QueryEventCategories(serverDescriptor, eventTypes);
        }

        public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceNodeDescriptor)
        {
            CheckNotDisposed();
            return _netApiEasyToOpc.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }

        public int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
        {
            CheckNotDisposed();
            // The subscription goes into the subscription set active now, even if it changes meanwhile.
            Guid activeSubscriptionSetId = _netApiEasyToOpc.ActiveSubscriptionSetId;
            int handle = _subscriptionHandleManager.AllocateHandle();
            _netApiEasyToOpc.SubscribeEventsFromOneServer(
                new[] { new KeyValuePair<int, EasyAEEventsSubscriptionArguments>(handle, arguments) },
                arguments.ServerDescriptor, activeSubscriptionSetId);
            return handle;
        }

        public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
        {
            CheckNotDisposed();
            _netApiEasyToOpc.ChangeEventSubscription(handle, notificationRate, filter, active, GetKnownSubscription(handle));
        }

        public void RefreshEventSubscription(int handle)
        {
            CheckNotDisposed();
            _netApiEasyToOpc.RefreshEventSubscription(handle, GetKnownSubscription(handle));
        }

        public void UnsubscribeEvents(int handle)
        {
            CheckNotDisposed();
            _netApiEasyToOpc.UnsubscribeEvents(handle, GetKnownSubscription(handle));
        }

        public void UnsubscribeAllEvents()
        {
            CheckNotDisposed();
            // Only the subscription sets existing now are unsubscribed.
            Guid[] subscriptionIds = _netApiEasyToOpc.BeforeUnsubscribeAll();
            foreach (Guid subscriptionId in subscriptionIds)
                _netApiEasyToOpc.UnsubscribeAllEvents(subscriptionId);
        }

        public EasyAENotificationEventArgs[] PullMultipleNotifications(int maximumCount, int millisecondsTimeout)
        {
            // Pulling is provided by the queueing segment of the client pipeline, not by the technology clients.
            throw new NotSupportedException().SetErrorId("BriviNex.{7F3B9D1C}");
        }

        public event EasyAENotificationEventHandler Notification;

        public event FailureEventHandler EventingFailure;

        #endregion

        #region Private members

        private void CheckNotDisposed()
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);
        }

        [NotNull]
        private NetApiAeSubscriptions GetKnownSubscription(int handle)
        {
            return _subscriptionHandleManager.GetSubscription(handle) ?? throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture, "The events subscription handle {0} is not known.", handle),
                nameof(handle)).SetErrorId("BriviNex.{2E84C6A0}");
        }

        /// <summary>
        /// The handles of this client do not overlap with those of the OPC-DA client and other technology clients.
        /// </summary>
        private const int HandleOffset = -2118120080;

        [NotNull]
        private readonly NetApiSubscriptionHandleManager<NetApiAeSubscriptions> _subscriptionHandleManager =
            new NetApiSubscriptionHandleManager<NetApiAeSubscriptions>(HandleOffset);

        [NotNull]
        private readonly NetApiEasyToOpcNetApiAe _netApiEasyToOpc;

        private readonly Guid _instanceGuid = Guid.NewGuid();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyAEInstanceParameters _instanceParameters;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyAEAdaptableParameters _isolatedParameters;

        private volatile bool _disposing;
        private volatile bool _disposed;
        private int _disposeEntered;

        [NotNull]
        private static volatile NetApiEasyAEClientStaticData _staticData;

        #endregion
    }
}
