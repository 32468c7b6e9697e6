namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;

using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Testing;

#endregion

/// <summary>
///   A point subscriber object that works with OPC-DA.
/// </summary>
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
internal class DAPointSubscriber: CumulativePointSubscriber, IPointSubscriber, IPointActor
{
    /// <summary>
    /// Backing field for Client; the class invariant requires it to be non-null once the object is
    /// built, and no code shown here assigns it.
    /// </summary>
    private IEasyDAClient client;

    #region Public Properties

    /// <summary>
    ///   An object that performs the subscribing by using EasyDAClient.
    /// </summary>
    [NotNull]
    public IEasyDAClient Client
    {
        // Callers may rely on a non-null client; this postcondition holds only because the
        // invariant keeps the field set.
        get { Contract.Ensures(Contract.Result<IEasyDAClient>() != null); return this.client; }
        private set { Contract.Requires(value != null); this.client = value; }
    }

    #endregion

    #region Subscribing

    /// <summary>
    ///   Subscribes to the specified OPC-DA item, requesting its value, quality and timestamp.
    /// </summary>
    /// <param name="state">Opaque state.</param>
    /// <param name="itemPoint">Item point.</param>
    /// <param name="itemPointSubscribeParameters">Item point subscribe parameters.</param>
    /// <param name="itemPointSubscribeArguments">Item point subscribe arguments.</param>
    /// <returns>Subscribe request handle.</returns>
    public int Subscribe(
        [CanBeNull] object state,
        [NotNull] DAItemPoint itemPoint, [NotNull] DAItemPointSubscribeParameters itemPointSubscribeParameters,
        [NotNull] DAItemPointSubscribeArguments itemPointSubscribeArguments)
    {
        Contract.Requires<ArgumentNullException>(itemPoint != null, "itemPoint");
        Contract.Requires<ArgumentNullException>(itemPointSubscribeParameters != null, "itemPointSubscribeParameters");
        Contract.Requires<ArgumentNullException>(itemPointSubscribeArguments != null, "itemPointSubscribeArguments");

        // Routes through the explicit interface method so that the typed overload and untyped
        // callers share one path, including its point type check.
        return ((IPointSubscriber)this).Subscribe(state, itemPoint, itemPointSubscribeParameters, itemPointSubscribeArguments);
    }

    /// <summary>
    ///   Subscribes to the specified point, which must be an OPC-DA item point.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    int IPointSubscriber.Subscribe(object state, object point, object parameters, object arguments)
    {
        Contract.Requires<ArgumentNullException>(point != null, "point");
        Contract.Requires<ArgumentNullException>(parameters != null, "parameters");
        Contract.Requires<ArgumentNullException>(arguments != null, "arguments");

        // Only DAItemPoint is accepted, because PerformSubscribes later casts every record's point
        // to DAItemPoint without checking; any other type fails here, before it is queued.
        if (!(point is DAItemPoint))
            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                "The OPC-DA point subscriber does not support subscribing to a point of type \"{0}\".", point.GetType()));

        // The base class collects subscribes and later hands them in bulk to PerformSubscribes;
        // the returned handle identifies this request to the caller.
        return base.Subscribe(state, point, parameters, arguments);
    }

    #endregion

    #region Private Methods

    /// <summary>
    ///   Performs all the specified subscribe operations, in one or multiple "related" calls.
    /// </summary>
    /// <param name="subscribes">All subscribes that match this subscriber and should be performed now.</param>
    /// <returns>List of handles necessary to unsubscribe.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override IEnumerable<int> PerformSubscribes(IEnumerable<SubscribeRecord> subscribes)
    {
        Contract.Requires<ArgumentNullException>(subscribes != null, "subscribes");
        Contract.Ensures(Contract.Result<IEnumerable<int>>() != null);

        // Builds one argument object per record so that all pending subscribes go to the client in
        // a single bulk call.
        var itemSubscriptionArgumentsList = new List<OperationModel.EasyDAItemSubscriptionArguments>();
        foreach (var subscribeRecord in subscribes)
        {
            Contract.Assert(subscribeRecord != null);
            // These casts depend on IPointSubscriber.Subscribe having admitted only DAItemPoint,
            // and on the parameters matching that point type; a mismatch throws
            // InvalidCastException here.
            var itemPoint = (DAItemPoint)subscribeRecord.Point;
            var itemPointSubscribeParameters = (DAItemPointSubscribeParameters)subscribeRecord.Parameters;
            // The record itself is passed as the subscription state, so the callback can find the
            // point, parameters and arguments again without a lookup table.
            var itemSubscriptionArguments = new OperationModel.EasyDAItemSubscriptionArguments(
                itemPoint.ServerDescriptor, itemPoint.ItemDescriptor, itemPointSubscribeParameters,
                ClientItemChangedCallback, subscribeRecord);
            itemSubscriptionArgumentsList.Add(itemSubscriptionArguments);
        }
        var argumentsArray = itemSubscriptionArgumentsList.ToArray();

        // The returned handles are what PerformUnsubscribes receives later; the base class keeps
        // them, so their order and count follow what the client returns.
        IEnumerable<int> result = this.Client.SubscribeMultipleItems(argumentsArray);
        return result;
    }

    /// <summary>
    ///   Performs all the specified unsubscribe operations, in one or multiple "related" calls.
    /// </summary>
    /// <param name="unsubscribes">List of handles necessary to unsubscribe.</param>
    protected override void PerformUnsubscribes(IEnumerable<int> unsubscribes)
    {
        Contract.Requires<ArgumentNullException>(unsubscribes != null, "unsubscribes");
        // Materializes the handles once before the bulk unsubscribe call, so a lazy sequence is
        // not enumerated more than once.
        var handles = unsubscribes.ToList();
        Client.UnsubscribeMultipleItems(handles);
    }

    /// <summary>
    ///   Called by OPC-DA client when an item event is received.
    /// </summary>
    private void ClientItemChangedCallback([NotNull] object sender, [NotNull] OperationModel.EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
    {
        Contract.Requires<ArgumentNullException>(sender != null, "sender");
        Contract.Requires<ArgumentNullException>(easyDAItemChangedEventArgs != null, "easyDAItemChangedEventArgs");

        // Get the SubscribeRecord
        var subscribeRecord = (SubscribeRecord)easyDAItemChangedEventArgs.Arguments.State;
        // The state was set to the SubscribeRecord in PerformSubscribes; a null value means the
        // event did not come from a subscription made by this class.
        Contract.Assume(subscribeRecord != null, "Null subscribe record in OPC-DA point subscriber.");

        // Get the DAItemPointSubscribeArguments
        var itemPointSubscribeArguments = (DAItemPointSubscribeArguments)subscribeRecord.Arguments;

        // Assign values and quality properties
        itemPointSubscribeArguments.Assign(easyDAItemChangedEventArgs);

        // Raise the event
        var pointChangedEventArgs = new PointChangedEventArgs<DAItemPoint, DAItemPointSubscribeParameters, DAItemPointSubscribeArguments>(
            subscribeRecord.State,
            (DAItemPoint)subscribeRecord.Point,
            (DAItemPointSubscribeParameters)subscribeRecord.Parameters,
            (DAItemPointSubscribeArguments)subscribeRecord.Arguments);
        // The shared arguments object is updated in place before the event is raised, so handlers
        // read the latest value, quality and timestamp through it.
        OnPointChanged(pointChangedEventArgs);
    }

    #endregion

    #region Public Events

    /// <summary>
    ///   Occurs when a subscribed OPC-DA item changes.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<PointChangedEventArgs<DAItemPoint, DAItemPointSubscribeParameters, DAItemPointSubscribeArguments>> PointChanged;

    #endregion

    #region Protected Methods

    /// <summary>
    /// Raises the <see cref="PointChanged"/> event.
    /// </summary>
    /// <param name="e">
    /// The <see cref="BriviNex.BaseLib.Connectivity.Point.PointChangedEventArgs&lt;TPoint, TPointSubscribeParameters, TPointSubscribeArguments&gt;"/> instance
    /// containing the event data.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected void OnPointChanged([NotNull] PointChangedEventArgs<DAItemPoint, DAItemPointSubscribeParameters, DAItemPointSubscribeArguments> e)
    {
        Contract.Requires<ArgumentNullException>(e != null, "e");
        // The untyped base event is raised first and the typed PointChanged second; generic and
        // DA-specific listeners both see each change, in that order.
        base.OnPointChanged(new PointChangedEventArgs(e.State, e.Point, e.Parameters, e.Arguments));
        PointChanged?.Invoke(this, e);
    }

    #endregion

    /// <summary>
    /// The Code Contracts rewriter checks this invariant after public members run; "new" hides the
    /// base class's invariant method of the same name.
    /// </summary>
    [ContractInvariantMethod]
    [ContractVerification(true)]
    // ReSharper disable once UnusedMember.Local
    private new void ObjectInvariant()
    {
        Contract.Invariant(this.client != null);
    }
}

} // namespace
