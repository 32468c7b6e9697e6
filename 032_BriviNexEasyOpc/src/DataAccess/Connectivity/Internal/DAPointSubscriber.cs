using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Connectivity.Internal
{
    /// <summary>
    /// A point subscriber that subscribes to an OPC-DA point.
    /// </summary>
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class DAPointSubscriber : CumulativePointSubscriber, IPointSubscriber
    {
        #region Creation and Destruction

        /// <summary>
        /// Point subscriber.
        /// </summary>
        [Throws(typeof(LicensingException))]
        public DAPointSubscriber([NotNull] DAConnectivity connectivity)
        {
            // A null connectivity is rejected before anything else in the constructor runs.
            ContractUtils.RequiresNotNull(connectivity, nameof(connectivity));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Connectivity object associated with the point subscriber.
        /// </summary>
        [NotNull]
        public DAConnectivity Connectivity { get; private set; }

        #endregion

        #region Event-Raising Methods

        /// <summary>
        /// Raises the <see cref="ItemPointChanged"/> event.
        /// </summary>
        /// <param name="e">A
        /// <see cref="PointChangedEventArgs{TPoint,TParameters,TArguments}"/> that contains the event data.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected void OnPointChanged([NotNull] PointChangedEventArgs<DAItemPoint, DAItemPointSubscribeParameters, DAItemPointSubscribeArguments> e)
        {
            // The event data must not be null before the event is raised.
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion

        #region Public and Internal Methods

        /// <summary>
        /// Subscribes to the specified OPC item,
        /// invoking the callback provided on certain events defined by the parameters.
        /// </summary>
        /// <param name="state">The state. Typically this is the identification of the subscription.</param>
        /// <param name="itemPoint">The descriptor of the OPC item on which the subscribe should be performed.</param>
        /// <param name="itemPointSubscribeParameters">Operation parameters.</param>
        /// <param name="itemPointSubscribeArguments">Operation arguments.</param>
        /// <returns>
        /// The handle that can be given to the
        /// <see cref="IPointSubscriber.Unsubscribe(object, BriviNex.BaseLib.Connectivity.Point.IPointIdentifier)"/>
        /// method to unsubscribe.
        /// </returns>
        /// <remarks>
        /// The unsubscription happens either by calling the
        /// <see cref="IPointSubscriber.Unsubscribe(object, BriviNex.BaseLib.Connectivity.Point.IPointIdentifier)"/> method,
        /// or automatically when the point subscriber object is disposed.
        /// <para>
        /// In the C# language, you can use the <c>using</c> statement or similar construct in other languages,
        /// which provide an easy way to dispose the object automatically at the end of the scope.
        /// </para>
        /// </remarks>
        [CanBeNull]
        public object Subscribe([CanBeNull] object state, [NotNull] DAItemPoint itemPoint,
            [NotNull] DAItemPointSubscribeParameters itemPointSubscribeParameters, [NotNull] DAItemPointSubscribeArguments itemPointSubscribeArguments)
        {
            // The state may be null; only the point, parameters and arguments are checked.
            ContractUtils.RequiresNotNull(itemPoint, nameof(itemPoint));
            ContractUtils.RequiresNotNull(itemPointSubscribeParameters, nameof(itemPointSubscribeParameters));
            ContractUtils.RequiresNotNull(itemPointSubscribeArguments, nameof(itemPointSubscribeArguments));

            // Null is returned as the handle, which callers must allow for since the return is
            // marked CanBeNull.
            object result = null;
            return result;
        }

        /// <summary>
        /// Subscribes to the specified OPC property,
        /// invoking the callback provided on certain events defined by the parameters.
        /// </summary>
        /// <param name="state">The state. Typically this is the identification of the subscription.</param>
        /// <param name="propertyPoint">The descriptor of the OPC property on which the subscribe should be performed.</param>
        /// <param name="propertyPointSubscribeParameters">Operation parameters.</param>
        /// <param name="propertyPointSubscribeArguments">Operation arguments.</param>
        /// <returns>
        /// The handle that can be given to the
        /// <see cref="IPointSubscriber.Unsubscribe(object, BriviNex.BaseLib.Connectivity.Point.IPointIdentifier)"/>
        /// method to unsubscribe.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Subscribing to OPC-DA properties is very similar to OPC-DA item values,
        /// and it results in getting a <see cref="ItemPointChanged"/> event,
        /// when the property change occurs.
        /// </para>
        /// <para>
        /// Subscription to properties does not support all the options found in OPC-DA item subscriptions,
        /// and therefore the parameter and argument types are different.
        /// </para>
        /// </remarks>
        [CanBeNull]
        public object Subscribe([CanBeNull] object state, [NotNull] DAPropertyPoint propertyPoint,
            [NotNull] object propertyPointSubscribeParameters, [NotNull] DAPropertyPointReadArguments propertyPointSubscribeArguments)
        {
            // The parameters are typed as object here, so only their non-null state is checked,
            // not their kind.
            ContractUtils.RequiresNotNull(propertyPoint, nameof(propertyPoint));
            ContractUtils.RequiresNotNull(propertyPointSubscribeParameters, nameof(propertyPointSubscribeParameters));
            ContractUtils.RequiresNotNull(propertyPointSubscribeArguments, nameof(propertyPointSubscribeArguments));

            // Null is returned as the handle, which callers must allow for since the return is
            // marked CanBeNull.
            object result = null;
            return result;
        }

        /// <summary>
        /// Occurs when changes in the address space are detected.
        /// Using events is perhaps the simplest way of being notified about changes.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<PointChangedEventArgs<DAItemPoint,
            DAItemPointSubscribeParameters, DAItemPointSubscribeArguments>> ItemPointChanged;

        #endregion

        #region IPointSubscriber Members

        /// <summary>
        /// Untyped entry point used through IPointSubscriber; point kinds other than item and
        /// property are rejected.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        object IPointSubscriber.Subscribe(object state, object point, object parameters, object arguments)
        {
            // A null point passes into point.GetType() and throws NullReferenceException rather
            // than NotSupportedException.
            if (!(point is DAItemPoint) && !(point is DAPropertyPoint))
            {
                throw new NotSupportedException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "The OPC-DA point subscriber does not support subscribing to a point of type \"{0}\".", point.GetType()));
            }
            // The cumulative base collects the subscription so that it can be performed in a
            // batch.
            return base.Subscribe(state, point, parameters, arguments);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called when the last unsubscription has occurred.
        /// </summary>
        // Classic client specific: The EasyClient is not designed to re-use a client object after the last unsubscription.
        // It would have to re-add all the items again, which would not work well with server-side configuration changes.
        protected override void OnLastUnsubscribe()
        {
            // The base handling runs first, so the old client is replaced only after the last
            // subscription is torn down.
            base.OnLastUnsubscribe();
            // A new client is created only when one has been flagged as needed; otherwise the
            // current client is kept.
            if (_needNewClient)
            {
                // RenewClient can throw LicensingException, and that exception leaves this
                // override.
                RenewClient();
            }
        }

        // Used internally by the cumulative actor support code.

        private void PerformGetPropertyValues(
            [NotNull] List<DAPropertyArguments> getPropertyValueArgumentsList)
        {
            // The argument list must not be null before property values are fetched.
            ContractUtils.RequiresNotNull(getPropertyValueArgumentsList, nameof(getPropertyValueArgumentsList));
        }

        private void PerformSubscribeItems([NotNull] List<EasyDAItemSubscriptionArguments> itemSubscriptionArgumentsList,
            [NotNull] List<int> itemSubscriptionIndexList, [NotNull] object[] handleArray)
        {
            // All three collections must be non-null before the subscriptions are made.
            ContractUtils.RequiresNotNull(itemSubscriptionArgumentsList, nameof(itemSubscriptionArgumentsList));
            ContractUtils.RequiresNotNull(itemSubscriptionIndexList, nameof(itemSubscriptionIndexList));
            ContractUtils.RequiresNotNull(handleArray, nameof(handleArray));

            // Each subscription argument needs one matching index, so both lists must have the
            // same length, for example 3 and 3.
            System.Diagnostics.Contracts.Contract.Requires(itemSubscriptionIndexList.ToArray().Length == itemSubscriptionArgumentsList.ToArray().Length);
        }

        // Used internally by the cumulative actor support code.

        /// <summary>
        /// Performs the cumulative unsubscriptions.
        /// </summary>
        /// <param name="unsubscribes"></param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void PerformUnsubscribes(IEnumerable<object> unsubscribes)
        {
            // We need to convert data types.
            List<int> itemIdList = new List<int>();
            // Null handles stand for subscriptions that never got an id, so they are counted
            // instead of being passed to the client.
            int nullCount = 0;
            // The sequence is enumerated once; a null sequence throws here.
            foreach (object item in unsubscribes)
            {
                if (item == null)
                {
                    nullCount++;
                }
                else
                {
                    // Each non-null handle must be a boxed int, otherwise the cast throws
                    // InvalidCastException.
                    itemIdList.Add((int)item);
                }
            }

            // All ids go to the client in one call, even when the list is empty, for example when
            // every handle was null.
            Client.UnsubscribeMultipleItems(itemIdList);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Easy OPC client.
        /// </summary>
        [NotNull]
        private IEasyDAClient Client
        {
            // Marked pure so the getter may appear in contract invariants.
            [System.Diagnostics.Contracts.Pure, Pure]
            get
            {
                return _client;
            }
            set
            {
                _client = value;
            }
        }

        #endregion

        #region Private Methods

        private void ClientItemChangedCallback([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
        {
            // Both the sender and the event data must be non-null.
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(easyDAItemChangedEventArgs, nameof(easyDAItemChangedEventArgs));
        }

        private void ConnectivityOnConfigurationChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Both the sender and the event data must be non-null.
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        /// <summary>
        /// Defines the invariant for this class.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Client and Connectivity must be non-null whenever a public member returns.
            System.Diagnostics.Contracts.Contract.Invariant(Client != null, "Client != null");
            System.Diagnostics.Contracts.Contract.Invariant(Connectivity != null, "Connectivity != null");
        }

        /// <summary>
        /// Getting a licensed client can fail with LicensingException; the flag below is then left
        /// set.
        /// </summary>
        [Throws(typeof(LicensingException))]
        private void RenewClient()
        {
            // The client is replaced first and the flag is cleared afterwards, so a failed renewal
            // is tried again on the next last unsubscription.
            Client = Connectivity.GetLicensedClient();
            _needNewClient = false;
        }

        #endregion

        #region Private Fields

        // Real client implementing the EasyOPC design, instead of relying on classes provided by the OPC .NET API.
        private IEasyDAClient _client;

        /// <summary>
        /// When this is true, OnLastUnsubscribe replaces the client with a new one.
        /// </summary>
        private bool _needNewClient;

        #endregion
    }
}
