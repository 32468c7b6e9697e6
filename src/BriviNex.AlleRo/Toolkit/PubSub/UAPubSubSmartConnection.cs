using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Pub/Sub "smart" connection.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class UAPubSubSmartConnection : UAPubSubSmartObject
    {
        /// <summary>
        /// The number of instantiations of this class since the program started.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static int _instantiationCount=0;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="smartConnectionKey">Smart connection key.</param>
        public UAPubSubSmartConnection(
            [NotNull] UAPubSubSmartConnectionKey smartConnectionKey)
        {
            Always.RequiresNotNull(smartConnectionKey, nameof(smartConnectionKey));

            // Each new instance takes the next number atomically, so two instances never share a
            // number, even across threads.
            InstantiationNumber = Interlocked.Increment(ref _instantiationCount);
            SmartConnectionKey = smartConnectionKey;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private OperationResult _connectionResult = OperationResult.Success;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private readonly  Dictionary<UAPubSubSmartReaderGroupKey, UAPubSubSmartReaderGroup> _smartReaderGroupDictionary = new Dictionary<UAPubSubSmartReaderGroupKey, UAPubSubSmartReaderGroup>();

        [NotNull]
        public OperationResult ConnectionResult
        {
            get { return _connectionResult; }
            private set
            {
                // Reassigning an equal result is ignored, so children are not pushed the same
                // value again.
                if (value == _connectionResult) return;

                var oldValue = _connectionResult;
                _connectionResult = value;
                OnConnectionResultChange(oldValue);
            }
        }

        [PublicAPI, CanBeNull]
        public PubSubConnection PubSubConnection
        {
            get;
            internal set;
        }

        [PublicAPI, NotNull]
        public UAPubSubSmartConnectionKey SmartConnectionKey { get; }

        /// <summary>
        /// Instantiation number.
        /// This can be used to uniquely identify an instance even after releasing.
        /// </summary>
        [PublicAPI]
        public int InstantiationNumber { get; }


        /// <summary>
        /// This count is not interlocked or locked here, so callers that change it from several
        /// threads must synchronize themselves.
        /// </summary>
        private int _usageCount;

        /// <summary>
        /// Usage count.
        /// How many times this object has been requested and not yet released.
        /// </summary>
        [PublicAPI]
        public int UsageCount
        {
            get { return _usageCount; }
            set { _usageCount = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private UAPubSubSmartEngine _smartEngine;

        /// <summary>
        /// The smart engine to which this smart connection is bound.
        /// </summary>
        [PublicAPI, CanBeNull]
        public UAPubSubSmartEngine SmartEngine
        {
            get => _smartEngine;
            internal set
            {
                var oldValue = _smartEngine;
                _smartEngine = value;

                if (!ReferenceEquals(_smartEngine, oldValue))
                    OnSmartEngineChange(oldValue);
            }
        }

        /// <summary>
        /// Collection of <see cref="UAPubSubSmartReaderGroup"/> objects within this smart connection that are currently allocated.
        /// </summary>
        [NotNull]
        public IEnumerable<UAPubSubSmartReaderGroup> SmartReaderGroups
        {
            get
            {
                lock (_smartReaderGroupDictionary)
                {
                    // A copy is returned so callers can enumerate while groups are added or
                    // removed under the lock.
                    return _smartReaderGroupDictionary.Values.ToList();
                }
            }
        }

        /// <summary>
        /// Releases a <see cref="UAPubSubSmartReaderGroup"/> object.
        /// </summary>
        /// <param name="smartReaderGroup">The <see cref="UAPubSubSmartReaderGroup"/> object to release.</param>
        public void ReleaseSmartReaderGroup([NotNull] UAPubSubSmartReaderGroup smartReaderGroup)
        {
            Always.RequiresNotNull(smartReaderGroup, nameof(smartReaderGroup));
            // Only a group that this connection handed out may be released here, because the count
            // and the dictionary entry both belong to this connection.
            Always.Requires(ReferenceEquals(smartReaderGroup.SmartConnection, this), "smartReaderGroup.SmartConnection");

            var smartReaderGroupKey = smartReaderGroup.SmartReaderGroupKey;

            // The group is torn down only when its last user releases it. Any further release
            // after that drives the count negative and is not caught here.
            // The count is changed, the entry removed and the group torn down under the same lock
            // that RequestSmartReaderGroup takes, so a concurrent request cannot get a group that
            // is being torn down.
            lock (_smartReaderGroupDictionary)
            {
                if (--smartReaderGroup.UsageCount == 0)
                {
                    _smartReaderGroupDictionary.RemoveExisting(smartReaderGroupKey);
                    DestroySmartReaderGroup(smartReaderGroup);
                }
            }
        }

        /// <summary>
        /// Obtains a <see cref="UAPubSubSmartReaderGroup"/> object.
        /// If no such object exists yet, a new one gets created.
        /// </summary>
        /// <param name="smartReaderGroupKey">Smart reader group key.</param>
        [NotNull]
        public UAPubSubSmartReaderGroup RequestSmartReaderGroup([NotNull] UAPubSubSmartReaderGroupKey smartReaderGroupKey)
        {
            Always.RequiresNotNull(smartReaderGroupKey, nameof(smartReaderGroupKey));

            lock (_smartReaderGroupDictionary)
            {
                // The group is created and added under the lock, so concurrent requests for an
                // equal key share one group instead of creating two.
                if (!_smartReaderGroupDictionary.TryGetValue(smartReaderGroupKey, out var smartReaderGroup))
                {
                    smartReaderGroup = CreateSmartReaderGroup(smartReaderGroupKey);

                    _smartReaderGroupDictionary.AddNew(
                        smartReaderGroupKey, smartReaderGroup);
                }
                // Every successful request adds one use. Each request needs a matching release
                // before the group is destroyed.
                smartReaderGroup.UsageCount++;
                return smartReaderGroup;
            }
        }

        #region Callbacks
        /// <summary>
        /// Triggered when data set metadata is discovered.
        /// </summary>
        [field:NonSerialized]
        [PublicAPI]
        public event DataEventHandler<(object, ushort, string, DataSetMetaDataType, StatusCode)> DiscoveryDataSetMetaData;

        /// <summary>
        /// Triggered when a data set writer configuration is discovered.
        /// </summary>
        [field:NonSerialized]
        [PublicAPI]
        public event DataEventHandler<(object, ushort, WriterGroupDataType, DataSetWriterDataType, StatusCode)> DiscoveryDataSetWriterConfiguration;
        #endregion

        /// <summary>
        /// Derived classes override this to supply transport-specific message settings. The base
        /// returns none.
        /// </summary>
        [CanBeNull]
        protected virtual ReaderGroupMessageDataType CreateSdkReaderGroupMessageData(
            [NotNull] UAPubSubSmartReaderGroupKey smartReaderGroupKey)
        {
            Always.RequiresNotNull(smartReaderGroupKey, nameof(smartReaderGroupKey));
            return null;
        }

        /// <summary>
        /// Derived classes override this to supply transport-specific transport settings. The base
        /// returns none.
        /// </summary>
        [CanBeNull]
        protected virtual ReaderGroupTransportDataType CreateSdkReaderGroupTransportData(
            [NotNull] UAPubSubSmartReaderGroupKey smartReaderGroupKey)
        {
            Always.RequiresNotNull(smartReaderGroupKey, nameof(smartReaderGroupKey));
            return null;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _readerGroupCount;

        [NotNull]
        protected virtual ReaderGroupDataType CreateSdkReaderGroupData(
            [NotNull] UAPubSubSmartReaderGroupKey smartReaderGroupKey)
        {
            Always.RequiresNotNull(smartReaderGroupKey, nameof(smartReaderGroupKey));

            // The counter only grows, so names stay distinct even after groups are released, e.g.
            // ReaderGroup1, ReaderGroup2. It is only incremented from under the dictionary lock
            // via RequestSmartReaderGroup.
            _readerGroupCount++;
            var name = FormattableString.Invariant($"ReaderGroup{_readerGroupCount}");

            // This requires SmartEngine to be set. It is dereferenced here without a null check.
            var groupProperties = PropertyMap.FromUAKeyValueDictionary(smartReaderGroupKey.GroupPropertyValueDictionary, SmartEngine.PubSubConfiguration.DataTypeSchemaHeader.Namespaces);

            // Create the specific settings structure.
            var messageSettings = CreateSdkReaderGroupMessageData(smartReaderGroupKey);
            // Both settings may be null by default. They are wrapped into extension objects as
            // they are.
            var transportSettings = CreateSdkReaderGroupTransportData(smartReaderGroupKey);

            var sdkReaderGroupData = new ReaderGroupDataType
            {
                Enabled = true,
                GroupProperties = groupProperties.KeyValuePairCollection,
                MaxNetworkMessageSize = (uint)smartReaderGroupKey.MaximumNetworkMessageSize,
                MessageSettings = new ExtensionObject(messageSettings),
                Name = name,
                TransportSettings = new ExtensionObject(transportSettings),
            };
            return sdkReaderGroupData;
        }

        [NotNull]
        protected virtual UAPubSubSmartReaderGroup
            NewSmartReaderGroup(
            [NotNull] UAPubSubSmartReaderGroupKey smartReaderGroupKey)
        {
            return new UAPubSubSmartReaderGroup(Always.PassThroughNonNull(smartReaderGroupKey, nameof(smartReaderGroupKey)));
        }

        /// <summary>
        /// Callback invoked after the value of <see cref="ConnectionResult"/> property has changed.
        /// </summary>
        protected virtual void OnConnectionResultChange([NotNull] OperationResult oldValue)
        {
            // This propagates the new result to every currently allocated group, possibly in
            // parallel.
            Always.RequiresNotNull(oldValue, nameof(oldValue));

            // Reflect to children
            ParallelUtilities.OptimizedForEach(SmartReaderGroups, group => group.ParentResult = ConnectionResult);
        }

        /// <summary>
        /// Callback invoked after the value of <see cref="SmartEngine"/> property has changed.
        /// </summary>
        protected virtual void OnSmartEngineChange([CanBeNull] UAPubSubSmartEngine oldValue)
        {
        }

        protected virtual void SetupSmartReaderGroup([NotNull] UAPubSubSmartReaderGroup smartReaderGroup)
        {
            Always.RequiresNotNull(smartReaderGroup, nameof(smartReaderGroup));
            // A group may be set up only once, and only while it is not bound to any connection.
            Always.Requires(smartReaderGroup.SmartConnection == null, "smartReaderGroup.SmartConnection");

            // Check if PubSubConnection is yet constructed.
            var existingGroupStatusEnabled = false;
            ReaderGroup sdkReaderGroup=null;
            // With no PubSubConnection yet, the group is still bound to this connection, but it
            // has no SDK reader group.
            if (PubSubConnection != null)
            {
                // Now construct the SDK objects.
                var readerGroupData = CreateSdkReaderGroupData(smartReaderGroup.SmartReaderGroupKey);
                // The requested Enabled flag is remembered, and the group is added disabled. It is
                // enabled only after the smart group is fully wired, so it cannot run before its
                // parent and result are known.
                existingGroupStatusEnabled = readerGroupData.Enabled;
                readerGroupData.Enabled = false; // Disable first
                PubSubConnection.AddReaderGroupData(readerGroupData);
                sdkReaderGroup = PubSubConnection.GetReaderGroup(readerGroupData);
                // The SDK group keeps a back reference to the smart group through its State.
                sdkReaderGroup.State = smartReaderGroup;
            }

            smartReaderGroup.ReaderGroup = sdkReaderGroup;
            smartReaderGroup.SmartConnection = this;
            // The group starts from the connection's current result, so it does not sit at the
            // default Success while the connection has failed.
            smartReaderGroup.ParentResult = ConnectionResult;

            // Engage the object according to previous Enabled status
            if (sdkReaderGroup != null && existingGroupStatusEnabled)
                sdkReaderGroup.Status.Enable();
        }

        protected virtual void TeardownSmartReaderGroup([NotNull] UAPubSubSmartReaderGroup smartReaderGroup)
        {
            Always.RequiresNotNull(smartReaderGroup, nameof(smartReaderGroup));
            Always.Requires(
                ReferenceEquals(smartReaderGroup.SmartConnection, this), "smartReaderGroup");

            // Disengage the object (state managed at ReaderGroup level) and remove it from SDK
            var sdkReaderGroup = smartReaderGroup.ReaderGroup;
            if (sdkReaderGroup != null)
            {
                // The group is disabled before its data is removed from the connection, reversing
                // the order used in setup.
                sdkReaderGroup.Status.Disable();
                // PubSubConnection is assumed to be still set whenever an SDK group exists.
                PubSubConnection.RemoveReaderGroupData(sdkReaderGroup.Data);
            }

            smartReaderGroup.ReaderGroup = null;
            smartReaderGroup.SmartConnection = null;
        }

        /// <summary>
        /// Updates the value of <see cref="UAPubSubSmartObject.Result"/> property.
        /// </summary>
        /// <remarks>
        /// Typically, this should set <see cref="Result"/> to some "merge" of <see cref="InternalResult"/> and <see cref="UAPubSubSmartObject.ParentResult"/>.
        /// </remarks>
        protected override void UpdateObjectResult()
        {
            // An internal failure takes precedence. Otherwise the parent's result passes through,
            // so a failed engine shows on the connection.
            ConnectionResult = InternalResult.Succeeded ? ParentResult : InternalResult;
        }

        /// <summary>
        /// Raises the <see cref="DiscoveryDataSetMetaData"/> event.
        /// </summary>
        protected internal virtual void OnDiscoveryDataSetMetaData(
            [NotNull] object publisherId,
            ushort dataSetWriterId,
            [CanBeNull] string dataSetWriterName,
            [CanBeNull] DataSetMetaDataType sdkDataSetMetaData,
            StatusCode sdkStatusCode)
        {
            Always.RequiresNotNull(publisherId, nameof(publisherId));

            DiscoveryDataSetMetaData?.Invoke(this,
                new DataEventArgs<(object, ushort, string, DataSetMetaDataType, StatusCode)>(
                    (publisherId, dataSetWriterId, dataSetWriterName, sdkDataSetMetaData, sdkStatusCode)));
        }

        /// <summary>
        /// Raises the <see cref="DiscoveryDataSetWriterConfiguration"/> event.
        /// </summary>
        protected internal virtual void OnDiscoveryDataSetWriterConfiguration(
            [NotNull] object publisherId,
            ushort dataSetWriterId,
            [CanBeNull] WriterGroupDataType sdkWriterGroupData,
            [CanBeNull] DataSetWriterDataType sdkDataSetWriterData,
            StatusCode sdkStatusCode)
        {
            Always.RequiresNotNull(publisherId, nameof(publisherId));

            DiscoveryDataSetWriterConfiguration?.Invoke(this,
                new DataEventArgs<(object, ushort, WriterGroupDataType, DataSetWriterDataType, StatusCode)>(
                    (publisherId, dataSetWriterId, sdkWriterGroupData, sdkDataSetWriterData, sdkStatusCode)));
        }

        [NotNull]
        private UAPubSubSmartReaderGroup CreateSmartReaderGroup([NotNull] UAPubSubSmartReaderGroupKey smartReaderGroupKey)
        {
            // The key is copied so later changes to the caller's key cannot change the dictionary
            // key or the group.
            var smartReaderGroup = NewSmartReaderGroup(new UAPubSubSmartReaderGroupKey(smartReaderGroupKey));
            SetupSmartReaderGroup(smartReaderGroup);
            return smartReaderGroup;
        }

        private void DestroySmartReaderGroup([NotNull] UAPubSubSmartReaderGroup smartReaderGroup)
        {
            TeardownSmartReaderGroup(smartReaderGroup);
        }

        /// <summary>
        /// Technical invariant for this class.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
