using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug.Implementation
{
    /// <summary>
    /// Sparkplug device definition.
    /// </summary>
    internal class BasicSparkplugDevice : BasicSparkplugProducer, ISparkplugDevice
    {
        /// <summary>
        /// Device id, which is used by default.
        /// </summary>
        public const string DefaultDeviceId = "easyDevice";

        /// <summary>
        /// Until Start replaces it, this holds a default-constructed instance, so the property
        /// never returns null.
        /// </summary>
        [NotNull]
        private EasySparkplugMetricSubscriptionArguments _commandMetricSubscriptionArguments = new EasySparkplugMetricSubscriptionArguments();

        [NotNull]
        private EasySparkplugPayloadSubscriptionArguments _commandPayloadSubscriptionArguments = new EasySparkplugPayloadSubscriptionArguments();

        /// <summary>
        /// Implementation-dependent identification of the Sparkplug device.
        /// </summary>
        [NotNull]
        private string _deviceId = DefaultDeviceId;

        /// <summary>
        /// Freeze count. When zero, the device is not frozen.
        /// </summary>
        private int _freezeCount;

        /// <summary>
        /// Device "alive" - in the sense of serving a valid address space, which allows operation of the client.
        /// </summary>
        private bool _isAlive;

        /// <summary>
        /// Device "frozen" - while frozen, many events are suppressed in their action (as opposed to their raising) for clients.
        /// </summary>
        private bool _isFrozen;



        /// <summary>
        /// Constructor.
        /// </summary>
        public BasicSparkplugDevice([NotNull] SparkplugDevice device)
        {
            this.Device = device;
        }

        /// <summary>
        /// Gets or sets the basic edge node associated with the device.
        /// </summary>
        [CanBeNull]
        public BasicEasySparkplugEdgeNode BasicEdgeNode { get; set; }

        /// <summary>
        /// The command metric subscription arguments.
        /// </summary>
        public override EasySparkplugMetricSubscriptionArguments CommandMetricSubscriptionArguments
        {
            get { return _commandMetricSubscriptionArguments; }
        }

        /// <summary>
        /// The command payload subscription arguments.
        /// </summary>
        public override EasySparkplugPayloadSubscriptionArguments CommandPayloadSubscriptionArguments
        {
            get { return _commandPayloadSubscriptionArguments; }
        }

        /// <summary>
        /// Device id. This can be changed as long as the target group is not started.
        /// It is used when the Sparkplug device is used in client part, to subscribe and publish.
        /// </summary>
        public string DeviceId
        {
            get { return _deviceId; }
            set
            {
                // Null is rejected so the invariant that _deviceId is never null holds.
                _deviceId = Check.PassThroughNonNull(value, "value");
            }
        }

        /// <summary>
        /// Gets the parent edge node associated with the device.
        /// </summary>
        public EasySparkplugEdgeNodeCore EdgeNode
        {
            get { return base.EdgeNode; }
            internal set { base.EdgeNode = value; }
        }

        /// <summary>
        /// Device "alive" - in the sense of serving a valid address space, which allows operation of the client.
        /// This does not imply that the the device is "started" (i.e. "operational").
        /// </summary>
        public bool IsAlive
        {
            get { return _isAlive; }
            private set
            {
                if (value == _isAlive)
                    return;
                _isAlive = value;
                OnIsAliveChanged();
            }
        }

        /// <summary>
        /// Device "frozen" - while frozen, many events are suppressed in their action (as opposed to their raising) for clients.
        /// </summary>
        public bool IsFrozen
        {
            get { return _isFrozen; }
            private set
            {
                if (value == _isFrozen)
                    return;
                _isFrozen = value;
                OnIsFrozenChanged();
            }
        }

        /// <see cref="ISparkplugDevice.Freeze"/>
        public void Freeze()
        {
            // Freezes nest: only the first freeze sets IsFrozen, and only the matching last thaw
            // clears it. For example, two Freeze calls followed by one Thaw leave the count at 1
            // and the device still frozen.
            _freezeCount++;
            if (_freezeCount == 1)
                IsFrozen = true;
        }

        /// <see cref="ISparkplugDevice.Thaw"/>
        public void Thaw()
        {
            // The count is not guarded against going below zero. A Thaw with no matching Freeze
            // leaves it at -1, so a later Freeze only returns it to 0 without freezing.
            _freezeCount--;
            if (_freezeCount == 0)
                IsFrozen = false;
        }

        /// <summary>
        /// Raised when the value of the IsAlive property has changed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler IsAliveChanged;

        /// <summary>
        /// Raised when the value of the IsFrozen property has changed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler IsFrozenChanged;

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        [MustUseReturnValue]
        public override string ToString()
        {
            // The null-conditional operators let this work before the device is attached to a
            // node; missing parts show up empty.
            return "Device(" + EdgeNode?.GroupId + ", " + BasicEdgeNode?.EffectiveEdgeNodeId + ", " + DeviceId + ")";
        }

        /// <see cref="BasicSparkplugProducer.OnControllerOnlineChanged"/>
        protected override void OnControllerOnlineChanged()
        {
            // The base handler runs first, so ControllerOnline already holds its new value when
            // the alive state is recomputed.
            base.OnControllerOnlineChanged();
            UpdateIsAlive();
        }

        /// <see cref="BasicSparkplugProducer.OnDataSourceConnected"/>
        protected override void OnDataSourceConnected()
        {
            // The alive state is updated before the base handler runs, so a birth can go out
            // before the base class reacts to the connection.
            UpdateIsAlive();
            base.OnDataSourceConnected();
        }

        /// <see cref="BasicSparkplugProducer.OnDataSourceDisconnecting"/>
        protected override void OnDataSourceDisconnecting()
        {
            // At this point the data source is still disconnecting, not yet disconnected. If its
            // state is not yet reported as something other than Connected, the device stays alive
            // here.
            UpdateIsAlive();
            base.OnDataSourceDisconnecting();
        }

        /// <summary>
        /// Raises the IsAliveChanged event.
        /// </summary>
        protected virtual void OnIsAliveChanged()
        {
            // Subscribers see the event before the birth or death is published.
            IsAliveChanged?.Invoke(this, EventArgs.Empty);

            // A birth is published on every change to alive and a death on every change to not
            // alive, so births and deaths alternate. The setter's equality check keeps repeated
            // updates from publishing twice.
            if (IsAlive)
                PublishDeviceBirth(false);
            else
                PublishDeviceDeath();
        }

        /// <summary>
        /// Raises the IsFrozenChanged event.
        /// </summary>
        protected virtual void OnIsFrozenChanged()
        {
            IsFrozenChanged?.Invoke(this, EventArgs.Empty);
            UpdateIsAlive();
        }


        internal bool PropagateMetricNotification
        {
            get { return true; }
        }

        internal bool PropagatePayloadNotification
        {
            get { return true; }
        }

        internal void PublishDeviceBirth(bool isRebirth)
        {
            // A birth payload always carries the full current Metrics set.
            var payload = new SparkplugPayload(Metrics);
            PublishDeviceBirthPayload(payload, isRebirth);
        }

        internal void RaiseSystemConnectionStateChanged([NotNull] SparkplugConnectionStateChangedEventArgs e)
        {
            OnSystemConnectionStateChanged(e);
        }

        /// <summary>
        /// Starts the object.
        /// </summary>
        internal void Start()
        {
            // The write lock keeps the swap of arguments and provider, together with the base
            // start, atomic with respect to readers of this lock.
            StartableReaderWriterLockSlim.EnterWriteLock();
            try
            {
                // The subscription arguments are rebuilt from the edge node's current group, edge
                // node id and device id. A DeviceId set after Start is therefore not seen until
                // the next Start. BasicEdgeNode must be set before Start, otherwise this throws.
                this._commandMetricSubscriptionArguments = new EasySparkplugMetricSubscriptionArguments(
                    SparkplugComponentTypes.Device, this.BasicEdgeNode.SystemDescriptor,
                    this.BasicEdgeNode.GroupId, this.BasicEdgeNode.EffectiveEdgeNodeId, this.DeviceId);
                this._commandPayloadSubscriptionArguments = new EasySparkplugPayloadSubscriptionArguments(
                    SparkplugComponentTypes.Device, this.BasicEdgeNode.SystemDescriptor,
                    this.BasicEdgeNode.GroupId, this.BasicEdgeNode.EffectiveEdgeNodeId, this.DeviceId);

                // The provider has to be assigned before base.Start so the producer starts with
                // the node's provider. Stop clears it again only after base.Stop.
                this.EdgeNodeProvider = this.BasicEdgeNode.EdgeNodeProvider;
                base.Start();
            }
            finally
            {
                StartableReaderWriterLockSlim.ExitWriteLock();
            }
        }

        /// <summary>
        /// Stops the object.
        /// </summary>
        internal void Stop()
        {
            StartableReaderWriterLockSlim.EnterWriteLock();
            try
            {
                base.Stop();
                this.EdgeNodeProvider = null;
            }
            finally
            {
                StartableReaderWriterLockSlim.ExitWriteLock();
            }
        }


        /// <see cref="BasicSparkplugProducer.RaiseMetricNotification"/>
        protected internal override void RaiseMetricNotification(EasySparkplugMetricNotificationEventArgs eventArgs)
        {
            base.RaiseMetricNotification(eventArgs);
            // After the device's own handlers run, the notification is forwarded to the owning
            // edge node, if one is set.
            if (PropagateMetricNotification)
                BasicEdgeNode?.RaiseMetricNotification(eventArgs);
        }

        /// <see cref="BasicSparkplugProducer.RaisePayloadNotification"/>
        protected internal override void RaisePayloadNotification(EasySparkplugPayloadNotificationEventArgs eventArgs)
        {
            base.RaisePayloadNotification(eventArgs);
            if (PropagatePayloadNotification)
                BasicEdgeNode?.RaisePayloadNotification(eventArgs);
        }

        [global::System.Diagnostics.Contracts.ContractInvariantMethod, BriviNex.BaseLib.Annotations.ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_commandMetricSubscriptionArguments != null);
            Contract.Invariant(_commandPayloadSubscriptionArguments != null);
            Contract.Invariant(_deviceId != null);
        }

        /// <summary>
        /// Updates IsAlive property value.
        /// </summary>
        private void UpdateIsAlive()
        {
            // Alive needs all three at once: controller online, data source connected, and not
            // frozen. Freezing therefore forces the device dead (publishing a death) even while
            // the connection is up, and thawing can bring it back to life.
            IsAlive = ControllerOnline
                      && DataSourceCondition.ConnectionState == CommunicationConnectionState.Connected
                      && !IsFrozen;
        }
    }
}
