/*
 * Maps point subscriptions onto OPC-UA monitored items and republishes data changes as point
 * events. The typed Subscribe method calls the untyped IPointSubscriber.Subscribe, which rejects
 * anything but a UAAttributePoint and hands off to CumulativePointSubscriber.Subscribe.
 * PerformSubscribes creates one EasyUAMonitoredItemArguments per subscribe record, stores the
 * record in State and registers ClientDataChangeNotificationCallback. It returns the handles from
 * SubscribeMultipleMonitoredItems, and PerformUnsubscribes passes such handles back to
 * UnsubscribeMultipleMonitoredItems. On a data change, the callback finds the record through State
 * and updates the caller's arguments object in place. OnPointChanged then raises first the base
 * untyped event and then the typed PointChanged event. The event accessors update the handler
 * field with a lock-free compare-and-swap loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Connectivity
{
    // ReSharper disable once RedundantNameQualifier
    /// <summary>
    /// Implements subscribing to an OPC-UA attribute point.
    /// </summary>
    [InheritTesters(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    class UAPointSubscriber : CumulativePointSubscriber, IPointSubscriber
    {

        #region Client Property

        /// <summary>
        /// Gets or sets the OPC-UA client object to use.
        /// </summary>
        /// <value>A <see cref="IEasyUAClient"/> object to use.</value>
        [NotNull]
        public IEasyUAClient Client
        {
            get
            {
                IEasyUAClient lclient = client;

                System.Diagnostics.Contracts.Contract.Ensures(lclient != null);   // Property of type 'IEasyUAClient' cannot be null.

                return lclient;
            }
            private set
            {
                System.Diagnostics.Contracts.Contract.Requires(value != null);   // Property of type 'IEasyUAClient' cannot be null.

                client = value;
            }
        }
        /// <summary>
        /// Backing field for Client. It must be non-null per ObjectInvariant, and only the private
        /// setter assigns it in the code shown.
        /// </summary>
        private IEasyUAClient client;

        #endregion

        /// <summary>
        /// While this flag is true, ObjectInvariant skips its client check. Subscribe and the event
        /// accessors set it so the check runs once, after the operation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected bool inContractEvaluation;


        /// <summary>
        /// Subscribes to an OPC-UA attribute point.
        /// </summary>
        /// <param name="state">A user-defined object that is passed to the <see cref="PointChanged"/> event.</param>
        /// <param name="attributePoint">An OPC-UA attribute point for subscribing to the data.</param>
        /// <param name="attributePointSubscribeParameters">Additional parameters that specify how the subscribing is performed.</param>
        /// <param name="attributePointSubscribeArguments">Output variable that receives result of the subscribing.</param>
        /// <returns>A <see cref="int"/> that represents the subscription handle.</returns>
        public int Subscribe([CanBeNull] object state, [NotNull] UAAttributePoint attributePoint, [NotNull] UAAttributePointSubscribeParameters attributePointSubscribeParameters, [NotNull] UAAttributePointSubscribeArguments attributePointSubscribeArguments)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(attributePoint != null, "attributePoint");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(attributePointSubscribeParameters != null, "attributePointSubscribeParameters");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(attributePointSubscribeArguments != null, "attributePointSubscribeArguments");

            int result;
            // Saves the previous flag so a nested call does not clear an outer caller's
            // suppression. The invariant is checked only after the flag is restored.
            bool dummy = inContractEvaluation;
            inContractEvaluation = true;
            // The typed overload adds no logic of its own. It gives callers strongly typed
            // parameters and returns the handle produced through the base class.
            result = ((IPointSubscriber)this).Subscribe(state, attributePoint, attributePointSubscribeParameters, attributePointSubscribeArguments);
            inContractEvaluation = dummy;
            this.ObjectInvariant();

            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        int IPointSubscriber.Subscribe(object state, object point, object parameters, object arguments)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(point != null, "point");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(parameters != null, "parameters");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(arguments != null, "arguments");

            if (!(point is UAAttributePoint))
            {
                throw new NotSupportedException(
                    String.Format(CultureInfo.CurrentCulture, "The OPC-UA point subscriber does not support subscribing to a point of type \"{0}\".", point.GetType()));
            }

            // The handle comes from the cumulative base class. The client subscription itself is
            // made later, in PerformSubscribes.
            int result = base.Subscribe(state, point, parameters, arguments);
            return result;
        }


        /// <summary>
        /// Occurs when the connected source data source reports a data change.
        /// </summary>
        public event EventHandler<PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments>> PointChanged
        {
            add
            {
                // Both accessors use the same loop. They read the current delegate, build the
                // combined or reduced one, and store it only if the field still holds what was
                // read. Otherwise they retry with the value CompareExchange returned.
                EventHandler<PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments>> initialValue, desiredValue, actualValue;
                bool dummy = inContractEvaluation;
                inContractEvaluation = true;
                actualValue = pointChanged;
                do
                {
                    initialValue = actualValue;
                    desiredValue = (EventHandler<PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments>>) Delegate.Combine(initialValue, value);
                    actualValue = System.Threading.Interlocked.CompareExchange<EventHandler<PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments>>>(
                            ref pointChanged, desiredValue, initialValue);
                } while (actualValue != initialValue);

                inContractEvaluation = dummy;
                this.ObjectInvariant();
            }
            remove
            {
                EventHandler<PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments>> initialValue, desiredValue, actualValue;
                bool dummy = inContractEvaluation;
                inContractEvaluation = true;
                actualValue = pointChanged;
                do
                {
                    initialValue = actualValue;
                    // Delegate.Remove with a handler that is not present returns the list
                    // unchanged, so the loop then stores an identical delegate and exits.
                    desiredValue = (EventHandler<PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments>>) Delegate.Remove(initialValue, value);
                    actualValue = System.Threading.Interlocked.CompareExchange<EventHandler<PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments>>>(
                            ref pointChanged, desiredValue, initialValue);
                } while (actualValue != initialValue);

                inContractEvaluation = dummy;
                this.ObjectInvariant();
            }
        }
        /// <summary>
        /// Marked NonSerialized so subscribed handlers are not part of any serialized state of this
        /// object.
        /// </summary>
        [NonSerialized]
        private EventHandler<PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments>> pointChanged;


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override IEnumerable<int> PerformSubscribes(IEnumerable<SubscribeRecord> subscribes)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(subscribes != null, "subscribes");

            var list = new List<EasyUAMonitoredItemArguments>();

            // Each record's point, parameters and arguments are cast directly. A record of another
            // type throws InvalidCastException and stops the whole batch before the client is
            // called.
            foreach (SubscribeRecord subscribeRecord in subscribes)
            {
                System.Diagnostics.Contracts.Contract.Assert(subscribeRecord != null);
                var attributePoint = (UAAttributePoint)subscribeRecord.Point;
                var parameters = (UAAttributePointSubscribeParameters)subscribeRecord.Parameters;
                // Converts the point to the UAAttributeArguments form that
                // EasyUAMonitoredItemArguments needs to identify the endpoint, node and attribute.
                var attributeArguments = (BriviNex.EasyOpc.UA.OperationModel.UAAttributeArguments) attributePoint;
                System.Diagnostics.Contracts.Contract.Assert(attributeArguments != null);
                var monitoringParameters = parameters.MonitoringParameters;
                var subscriptionParameters = parameters.SubscriptionParameters;
                // State holds the whole SubscribeRecord. The callback needs it to get back the
                // original point, parameters, caller state and arguments object for each
                // notification.
                var monitoredItemArguments = new EasyUAMonitoredItemArguments(attributeArguments, monitoringParameters, subscriptionParameters)
                {
                    State = subscribeRecord,
                    DataChangeCallback = ClientDataChangeNotificationCallback,
                };
                list.Add(monitoredItemArguments);
            }

            BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments[] monitoredItemsArgumentsArray = list.ToArray();
            {
                // Every item in the batch goes to the client in one bulk call. The returned
                // sequence is what this override gives back as the subscription handles.
                IEnumerable<int> @return = Client.SubscribeMultipleMonitoredItems(monitoredItemsArgumentsArray);
                System.Diagnostics.Contracts.Contract.Ensures(@return != null);
                return @return;
            }
        }

        protected override void PerformUnsubscribes(IEnumerable<int> unsubscribes)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(unsubscribes != null, "unsubscribes");

            // Materializes the handle sequence once, so a lazily built enumerable is not evaluated
            // more than once downstream.
            var unsubscribesList = unsubscribes.ToList();
            Client.UnsubscribeMultipleMonitoredItems(unsubscribesList);
        }

        private void ClientDataChangeNotificationCallback([NotNull] object sender, [NotNull] EasyUADataChangeNotificationEventArgs easyUADataChangeNotificationEventArgs)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(sender != null, "sender");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(easyUADataChangeNotificationEventArgs != null,
                "easyUADataChangeNotificationEventArgs");

            // Recovers the record attached as State in PerformSubscribes. This is the only link
            // from a client notification back to the point subscription that caused it.
            SubscribeRecord subscribeRecord = (SubscribeRecord) easyUADataChangeNotificationEventArgs.Arguments.State;
            System.Diagnostics.Contracts.Contract.Assume(subscribeRecord != null, "Null subscribe record in OPC-UA point subscriber.");
            UAAttributePointSubscribeArguments attributePointSubscribeArguments = (UAAttributePointSubscribeArguments)
                subscribeRecord.Arguments;
            // Updates the caller's arguments object in place, so the same instance returned from
            // Subscribe always holds the latest notification. It is also the instance passed in
            // the event below.
            attributePointSubscribeArguments.Assign(easyUADataChangeNotificationEventArgs);

            // The event args reuse the record's user state and cast the point and parameters back
            // to their UA types for typed handlers.
            var pointChangedEventArgs = new PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments>(
                subscribeRecord.State, (UAAttributePoint) subscribeRecord.Point,
                (UAAttributePointSubscribeParameters) subscribeRecord.Parameters, attributePointSubscribeArguments);

            // Runs on whatever thread the client uses to deliver the callback. Handlers should not
            // assume the thread that subscribed.
            OnPointChanged(pointChangedEventArgs);
        }

        /// <summary>
        /// Raises the <see cref="PointChanged"/> event.
        /// </summary>
        /// <param name="e">A <see cref="PointChangedEventArgs{UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments}" />
        /// that contains the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected void OnPointChanged([NotNull] PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments> e)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(e != null, "e");

            // The untyped base event is raised first, then typed PointChanged handlers are invoked
            // with the same data.
            base.OnPointChanged(
                new BaseLib.Connectivity.Point.PointChangedEventArgs(e.State, e.Point, e.Parameters, e.Arguments));

            // The null-conditional call raises nothing when no typed handler is attached.
            pointChanged?.Invoke(this, e);
        }


        #region Support for code contracts

        /// <summary>
        /// Object invariant.
        /// </summary>
        [ContractInvariantMethod]
        protected override void ObjectInvariant()
        {
            base.ObjectInvariant();

            // The flag prevents re-entry while the client check runs. The finally block resets it
            // to false instead of restoring its earlier value.
            if (!inContractEvaluation)
            {
                inContractEvaluation = true;
                try
                {
                    System.Diagnostics.Contracts.Contract.Invariant(client != null, "Client != null"); // UAPointSubscriber.Client cannot be null.
                }
                finally
                {
                    inContractEvaluation = false;
                }
            }
        }

        #endregion
    }
}
