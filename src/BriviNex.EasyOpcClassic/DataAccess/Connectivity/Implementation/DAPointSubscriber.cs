/*
 * Adapts OPC-DA item and property points to a cumulative subscriber base. Subscribe requests are
 * checked by point type and passed to the base, which later hands batches of SubscribeRecord
 * objects to PerformSubscribes. Item points become client subscriptions whose handles are returned
 * at the record's position in the batch. Property points are read once through
 * GetMultiplePropertyValues and reported as a change immediately. Item changes arrive through
 * ClientItemChangedCallback and are raised both to the base and on ItemPointChanged. When
 * configuration changes while subscriptions exist, client renewal is deferred until the last
 * unsubscribe, and both paths hold the Serialize lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.BaseLib.Connectivity.Point;

namespace BriviNex.EasyOpc.DataAccess.Connectivity.Implementation
{
    /// <summary>
    /// OPC-DA point subscriber.
    /// </summary>
    [Serializable]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class DAPointSubscriber : CumulativePointSubscriber, IPointSubscriber
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [Throws(typeof(LicensingException))]
        public DAPointSubscriber([NotNull] DAConnectivityCore connectivity)
        {
            // Connectivity must be assigned before the event is hooked and before RenewClient,
            // which reads the licensed client from it; a LicensingException from RenewClient
            // propagates out of the constructor.
            Connectivity = connectivity;
            Connectivity.ConfigurationPartsChanged += ConnectivityOnConfigurationPartsChanged;
            // Gives Client a non-null value before any subscribe can reach PerformSubscribes.
            RenewClient();
        }

        #region Public properties
        /// ------------------------------------------------------------------------
        /// <summary>
        /// Object holding configuration information.
        /// </summary>
        /// ------------------------------------------------------------------------
        [NotNull]
        public DAConnectivityCore Connectivity { get; }
        #endregion

        #region Public methods
        /// <summary>
        /// Subscribes a point.
        /// </summary>
        [CanBeNull]
        public object Subscribe(
            [CanBeNull] object state,
            [NotNull] DAItemPoint itemPoint,
            [NotNull] DAItemPointSubscribeParameters itemPointSubscribeParameters,
            [NotNull] DAItemPointSubscribeArguments itemPointSubscribeArguments)
        {
            // Goes through the explicit interface implementation so the point-type check runs
            // before the base records the subscription.
            return ((IPointSubscriber) this).Subscribe(state, itemPoint, itemPointSubscribeParameters,
                itemPointSubscribeArguments);
        }

        /// <summary>
        /// Subscribes a point.
        /// </summary>
        [CanBeNull]
        public object Subscribe(
            [CanBeNull] object state,
            [NotNull] DAPropertyPoint propertyPoint,
            [NotNull] object propertyPointSubscribeParameters,
            [NotNull] DAPropertyPointReadArguments propertyPointSubscribeArguments
        )
        {
            // Same route as the item overload; property points take untyped parameters and read
            // arguments.
            return ((IPointSubscriber) this).Subscribe(state, propertyPoint, propertyPointSubscribeParameters,
                propertyPointSubscribeArguments);
        }
        #endregion

        #region Public events and delegates

        /// ------------------------------------------------------------------------
        /// <summary>
        /// An event that is raised when a point changed its values, including quality
        /// and timestamp.
        /// </summary>
        /// ------------------------------------------------------------------------
        [field: NonSerialized]
        public event EventHandler<PointChangedEventArgs<DAItemPoint, DAItemPointSubscribeParameters, DAItemPointSubscribeArguments>> ItemPointChanged;

        #endregion

        #region IPointSubscriber Members
        /// <summary>
        /// Accepts DAItemPoint and DAPropertyPoint and rejects any other point type with a
        /// NotSupportedException carrying an error id.
        /// </summary>
        object IPointSubscriber.Subscribe(object state, object point, object parameters, object arguments)
        {
            if ((!(point is DAItemPoint)) && (!(point is DAPropertyPoint)))
                throw new NotSupportedException(
                    String.Format(CultureInfo.CurrentCulture,
                        "The OPC-DA point subscriber does not support subscribing to a point of type \"{0}\".",
                        point.GetType()))
                    .SetErrorId("BriviNex.{4CEA8E43}");
            // The base only records the request here; the client calls happen later, in batches,
            // in PerformSubscribes.
            return base.Subscribe(state, point, parameters, arguments);
        }
        #endregion

        #region CumulativePointActor overrides
        /// ------------------------------------------------------------------------
        /// <exclude/>
        /// <summary>
        /// Perform necessary actions when an unsubscription has been performed, and
        /// an operation model does not exist any longer.
        /// </summary>
        /// ------------------------------------------------------------------------
        protected override void OnLastUnsubscribePerformed()
        {
            // Takes the same lock as ConnectivityOnConfigurationPartsChanged, so a configuration
            // change cannot fall between the base's bookkeeping and the _needNewClient check.
            lock (Serialize)
            {
                base.OnLastUnsubscribePerformed();
                // Carries out a renewal that was deferred while subscriptions were active, now
                // that none remain.
                if (_needNewClient)
                    RenewClient();
            }
        }

        #region Private auxiliary methods
        /// ------------------------------------------------------------------------
        /// <summary>
        /// Performs the get-property-values operation.
        /// </summary>
        /// ------------------------------------------------------------------------
        private void PerformGetPropertyValues([ItemNotNull][NotNull] List<DAPropertyArguments> getPropertyValueArgumentsList)
        {
            // Reads every requested property in one client call. Each result's State is the
            // SubscribeRecord set in PerformSubscribes, which is used to fill that record's
            // arguments and report the value as a point change.
            DAPropertyArguments[] getPropertyValueArgumentsArray = getPropertyValueArgumentsList.ToArray();

            IEnumerable<ValueResult> valueResults = Client.GetMultiplePropertyValues(getPropertyValueArgumentsArray);
            foreach (ValueResult valueResult in valueResults)
            {
                var subscribeRecord = (SubscribeRecord) valueResult.State;
                var subscribeArguments = (DAPropertyPointReadArguments) subscribeRecord.Arguments;
                subscribeArguments.Assign(valueResult, (DAPropertyPoint) subscribeRecord.Point);
                var pointChangedEventArgs = new PointChangedEventArgs(subscribeRecord.State, subscribeRecord.Point,
                    subscribeRecord.Parameters, subscribeRecord.Arguments);
                // Each notification is started through Parallelism.Maximum instead of running
                // inline. The inherited non-generic OnPointChanged is used here, so property
                // values are not raised on ItemPointChanged.
                Parallelism.Maximum.Start(
                    () => OnPointChanged(pointChangedEventArgs));
            }
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// Performs the item-subscribe operation.
        /// </summary>
        /// ------------------------------------------------------------------------
        private void PerformSubscribeItems(
            [ItemNotNull][NotNull] List<EasyDAItemSubscriptionArguments> itemSubscriptionArgumentsList,
            [NotNull] List<int> itemSubscriptionIndexList,
            [ItemCanBeNull][NotNull] object[] handleArray
            )
        {
            // The returned handles are matched by position to itemSubscriptionIndexList, which
            // holds each item's place in the original batch. For example, records [item, property,
            // item] give indexes [0, 2]: handles [h1, h2] go to handleArray[0] and handleArray[2],
            // and slot 1 stays null.
            EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray = itemSubscriptionArgumentsList.ToArray();

            int[] clientHandles = Client.SubscribeMultipleItems(itemSubscriptionArgumentsArray);

            int[] itemSubscriptionIndexArray = itemSubscriptionIndexList.ToArray();

            // Store client handles to the result handle array
            for (int index = 0; index < clientHandles.Length; index++)
                handleArray[itemSubscriptionIndexArray[index]] = clientHandles[index];
        }

        /// ------------------------------------------------------------------------
        /// <exclude/>
        /// <summary>
        /// Performs the specified blocks of actions.
        /// </summary>
        /// ------------------------------------------------------------------------
        protected override IEnumerable<object> PerformSubscribes(IEnumerable<SubscribeRecord> subscribes)
        {
            // Prepare operation arguments
            var itemSubscriptionArgumentsList = new List<EasyDAItemSubscriptionArguments>();
            // Each index list records positions in the incoming sequence, so results can be mapped
            // back to the record they belong to.
            var itemSubscriptionIndexList = new List<int>();

            var getPropertyValueArgumentsList = new List<DAPropertyArguments>();
            var getPropertyValueIndexList = new List<int>();

            // Starts at -1 and is incremented before use, so the first record gets 0 and the final
            // value is the last position.
            int index = -1;
            foreach (SubscribeRecord subscribeRecord in subscribes)
            {
                index++;
                switch (subscribeRecord.Point)
                {
                    case DAItemPoint itemPoint:
                    {
                        var itemSubscribeParameters = (DAItemPointSubscribeParameters) subscribeRecord.Parameters;
                        // The SubscribeRecord travels as state with the subscription, so
                        // ClientItemChangedCallback can find the record when the item changes.
                        var itemSubscriptionArguments = new EasyDAItemSubscriptionArguments(
                            itemPoint.ServerDescriptor,
                            itemPoint.ItemDescriptor,
                            itemSubscribeParameters,
                            ClientItemChangedCallback,
                            subscribeRecord
                        );
                        itemSubscriptionArgumentsList.Add(itemSubscriptionArguments);
                        itemSubscriptionIndexList.Add(index);
                        break;
                    }
                    case DAPropertyPoint propertyPoint:
                    {
                        // The SubscribeRecord is passed as state here too, so
                        // PerformGetPropertyValues can link each result back to its record.
                        var propertyValueArguments = new DAPropertyArguments(
                            propertyPoint.ServerDescriptor,
                            propertyPoint.NodeDescriptor,
                            propertyPoint.PropertyDescriptor,
                            subscribeRecord
                        );
                        getPropertyValueArgumentsList.Add(propertyValueArguments);
                        getPropertyValueIndexList.Add(index);
                        break;
                    }
                    default:
                        // Any other point type aborts the whole batch before any client call is
                        // made.
                        throw new ArgumentException("Unknown type of point.").SetErrorId("BriviNex.{7775A42A}");
                }
            }

            // For an empty batch, index stays -1, so the count is 0 and an empty handle array is
            // returned.
            int subscribeCount = index + 1;

            int itemSubscribeCount = itemSubscriptionArgumentsList.Count;
            int getPropertyValueCount = getPropertyValueArgumentsList.Count;

            var actions = new List<Action>();

            // Handles to be allocated and returned
            var handleArray = new object[subscribeCount];

            // An action is added only for a non-empty group, so the client is never called with an
            // empty batch.
            if (itemSubscribeCount != 0)
                actions.Add(
                    () =>
                        PerformSubscribeItems(itemSubscriptionArgumentsList, itemSubscriptionIndexList, handleArray)
                );

            if (getPropertyValueCount != 0)
                actions.Add(
                    () => { PerformGetPropertyValues(getPropertyValueArgumentsList);}
                );

            // The two actions may run concurrently. Only the item action writes to handleArray,
            // and slots for property points keep null.
            ParallelUtilities.OptimizedInvoke(actions.ToArray());

            // Return result
            return handleArray;
        }

        /// ------------------------------------------------------------------------
        /// <exclude/>
        /// <summary>
        /// Performs the specified blocks of actions.
        /// </summary>
        /// ------------------------------------------------------------------------
        protected override void PerformUnsubscribes(IEnumerable<object> unsubscribes)
        {
            // Count the number of "executed" subscribes; the index in OPC Core Components subscription
            // corresponds to "executed" subscribes only (i.e., not including null members).
            // Build list of arguments for OPC Core Components subscription.
            var clientHandles = new List<int>();
            // Null states are the slots of property points, which never received a client handle,
            // and are skipped. Every other state is an int from SubscribeMultipleItems.
            int nullCount = 0;
            foreach (object state in unsubscribes)
            {
                if (ReferenceEquals(state, null))
                    nullCount++;
                else
                    clientHandles.Add((int) state);
            }

            // Releases all collected item handles in one client call.
            Client.UnsubscribeMultipleItems(clientHandles);
        }
        #endregion
        #endregion

        #region Private properties
        /// ------------------------------------------------------------------------
        /// <summary>
        /// Object allowing access to OPC-DA servers.
        /// </summary>
        /// ------------------------------------------------------------------------
        [NotNull]
        private IEasyDAClient Client
        {
            [Pure]
            get { return _client; }
            // Null is rejected, so after construction the getter always returns a client.
            set { _client = Check.PassThroughNonNull(value, nameof(value)); }
        }
        #endregion

        #region Private methods
        /// ------------------------------------------------------------------------
        /// <summary>
        /// Called when a pack of items changed their values.
        /// </summary>
        /// ------------------------------------------------------------------------
        private void ClientItemChangedCallback(
            [NotNull] object sender,
            [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
        {
            // State is the SubscribeRecord that PerformSubscribes attached to the subscription
            // arguments.
            var subscribeRecord = (SubscribeRecord) easyDAItemChangedEventArgs.Arguments.State;
            var subscribeArguments = (DAItemPointSubscribeArguments) subscribeRecord.Arguments;
            // Updates the record's own arguments object in place; the same instance is then
            // carried in the event.
            subscribeArguments.Assign(easyDAItemChangedEventArgs, (DAItemPoint) subscribeRecord.Point);

            var pointChangedEventArgs = new PointChangedEventArgs<DAItemPoint, DAItemPointSubscribeParameters, DAItemPointSubscribeArguments>(
                subscribeRecord.State, (DAItemPoint) subscribeRecord.Point, (DAItemPointSubscribeParameters) subscribeRecord.Parameters, subscribeArguments);
            // Resolves to the private typed overload, which notifies both the base and
            // ItemPointChanged.
            OnPointChanged(pointChangedEventArgs);
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// Called when a configuration artifact with simple type has changed.
        /// </summary>
        /// ------------------------------------------------------------------------
        private void ConnectivityOnConfigurationPartsChanged(
            [NotNull] object sender,
            [NotNull] EventArgs eventArgs)
        {
            lock (Serialize)
            {
                // Existing handles belong to the current client, and PerformUnsubscribes passes
                // them back to Client. Swapping the client now would send them to a different one,
                // so renewal is only flagged.
                if (IsSubscribed)
                {
                    _needNewClient = true;
                    return;
                }
                RenewClient();
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// ------------------------------------------------------------------------
        /// <exclude/>
        /// <summary>
        /// Called when a point has changed.
        /// </summary>
        /// ------------------------------------------------------------------------
        private void OnPointChanged([NotNull] PointChangedEventArgs<DAItemPoint,
            DAItemPointSubscribeParameters, DAItemPointSubscribeArguments> e)
        {
            // The base receives a non-generic copy first, then typed listeners are raised; with no
            // listeners only the base is notified.
            base.OnPointChanged(new PointChangedEventArgs(e.State, e.Point, e.Parameters, e.Arguments));
            ItemPointChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Renews the client; called on creation of this object, and when the configuration has changed.
        /// </summary>
        [Throws(typeof(LicensingException))]
        private void RenewClient()
        {
            // If GetLicensedClient throws, both the client and the flag keep their previous
            // values.
            Client = Connectivity.GetLicensedClient();
            _needNewClient = false;
        }
        #endregion

        #region Private fields
        /// <summary>
        /// Set only when configuration changes while subscribed; cleared by RenewClient.
        /// </summary>
        private bool _needNewClient;
        [NotNull]
        private IEasyDAClient _client;
        #endregion
    }
}
