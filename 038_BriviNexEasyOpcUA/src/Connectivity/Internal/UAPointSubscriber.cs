using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;

#region Used Namespaces

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.OperationModel;

#endregion

namespace BriviNex.EasyOpc.UA.Connectivity.Internal
{
    /// <summary>
    /// Generic OPC-UA point subscriber.
    /// </summary>
    [InheritTesters(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal
class UAPointSubscriber : CumulativePointSubscriber, IPointSubscriber
{
    /// <summary>
    /// Set when the current client must be replaced; it is only acted on once the last subscription
    /// has been removed.
    /// </summary>
    private bool _needNewClient;

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPointSubscriber"/> class.
    /// </summary>
    /// <param name="connectivity">OPC-UA connectivity.</param>
    public UAPointSubscriber([NotNull] UAConnectivity connectivity)
    {
#pragma warning disable 618,612
        ContractUtils.RequiresNotNull(connectivity, "connectivity");
#pragma warning restore 618,612
        Connectivity = connectivity;
        RenewClient();
    }

    /// <summary>
    /// Gets the OPC-UA connectivity information.
    /// </summary>
    [NotNull]
    public UAConnectivity Connectivity { get; private set; }

    /// <summary>
    /// Performs the subscribing.
    /// </summary>
    /// <param name="state">Caller-associated state.</param>
    /// <param name="attributePoint">OPC-UA attribute point.</param>
    /// <param name="attributePointSubscribeParameters">OPC-UA attribute point subscribe parameters.</param>
    /// <param name="attributePointSubscribeArguments">OPC-UA attribute point subscribe arguments.</param>
    /// <returns>
    /// Identifier of the point that will be passed in the event after the value change.
    /// Note that even the returned value can be <c>null</c>, the change event will be raised nevertheless,
    /// passing an empty string as the identifier.
    /// </returns>
    [CanBeNull]
    public
object Subscribe(
    [CanBeNull] object state,
    [NotNull] UAAttributePoint attributePoint,
    [NotNull] UAAttributePointSubscribeParameters attributePointSubscribeParameters,
    [NotNull] UAAttributePointSubscribeArguments attributePointSubscribeArguments)
{
#pragma warning disable 618,612
    // All three arguments are required; a null fails the contract before any subscription.
    ContractUtils.RequiresNotNull(attributePoint, nameof(attributePoint));
    ContractUtils.RequiresNotNull(attributePointSubscribeParameters, nameof(attributePointSubscribeParameters));
    ContractUtils.RequiresNotNull(attributePointSubscribeArguments, nameof(attributePointSubscribeArguments));
#pragma warning restore 618,612
    // A null identifier is allowed by the contract: the change event still fires, with an empty
    // string as the identifier.
    return default(object);
}
    /// <summary>
    /// Performs the subscribing.
    /// </summary>
    /// <param name="state">Caller-associated state.</param>
    /// <param name="point">Point.</param>
    /// <param name="parameters">Point-specific parameters.</param>
    /// <param name="arguments">Point- and action-specific arguments.</param>
    /// <returns>
    /// Identifier of the point that will be passed in the event after the value change.
    /// Note that even the returned value can be <c>null</c>, the change event will be raised nevertheless,
    /// passing an empty string as the identifier.
    /// </returns>
    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    object IPointSubscriber.Subscribe(object state, object point, object parameters, object arguments)
    {
        // The untyped entry point accepts only UAAttributePoint; other point types raise
        // NotSupportedException naming the runtime type.
        if (!(point is UAAttributePoint))
            throw (new NotSupportedException(String.Format(CultureInfo.CurrentCulture, "The OPC-UA point subscriber does not support subscribing to a point of type \"{0}\".", point.GetType())));

        // The subscription goes through the cumulative base subscriber, which counts subscriptions
        // and later calls PerformUnsubscribes and OnLastUnsubscribe.
        return base.Subscribe(state, point, parameters, arguments);
    }

    /// <summary>
    /// OPC-UA data point changed event.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments>> PointChanged;

    /// <summary>
    /// Called after the subscription count is dropped to zero, in order to clean internals.
    /// </summary>
    protected override void OnLastUnsubscribe()
    {
        // The base cleanup runs first, so the client is swapped only after the base has finished
        // with the old one.
        base.OnLastUnsubscribe();
        // The client is replaced only when flagged and only when no subscription is left, so live
        // monitored items are never moved to a new client.
        if (_needNewClient)
            this.RenewClient();
    }

    /// <summary>
    /// Really performs the ending of monitoring for the supplied list of unsubscribes.
    /// </summary>
    /// <param name="unsubscribes">List of unsubscribes.</param>
    protected override void PerformUnsubscribes(IEnumerable<object> unsubscribes)
    {
        // Each unsubscribe token must be a boxed int client handle; any other type makes Cast
        // throw InvalidCastException. ToList runs the whole sequence before the client is called.
        List<int> clientHandles = unsubscribes.Cast<int>().ToList();
        // All handles go to the client in one call, for example three handles in one request
        // rather than three.
        this.Client.UnsubscribeMultipleMonitoredItems(clientHandles);
    }

    /// <summary>
    /// Client.
    /// </summary>
    [NotNull]
    private IEasyUAClient Client { [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure] get; set; }

    /// <summary>
    /// Both the sender and the notification arguments are required to be non-null.
    /// </summary>
    private
void ClientDataChangeNotificationCallback([NotNull] object sender, [NotNull] BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs easyUADataChangeNotificationEventArgs)
{
#pragma warning disable 618,612
    ContractUtils.RequiresNotNull(sender, nameof(sender));
    ContractUtils.RequiresNotNull(easyUADataChangeNotificationEventArgs, nameof(easyUADataChangeNotificationEventArgs));
#pragma warning restore 618,612
}

    /// <summary>
    /// Configuration change handler; both arguments must be non-null.
    /// </summary>
    private
void ConnectivityOnConfigurationChanged([NotNull] object sender, [NotNull] System.EventArgs eventArgs)
{
#pragma warning disable 618,612
    ContractUtils.RequiresNotNull(sender, nameof(sender));
    ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
#pragma warning restore 618,612
}

    /// <summary>
    /// Handles the object invariants.
    /// </summary>
    [ContractInvariantMethod, UsedImplicitly]
    private
void ObjectInvariant()
{
// Client must be non-null whenever a public member returns, including after RenewClient has
// replaced it.
Contract.Invariant(this.Client != null);
Contract.Invariant(this.Connectivity != null);
}

    /// <summary>
    /// Raises the <see cref="PointChanged"/> event.
    /// </summary>
    /// <param name="e">Event data.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected
void OnPointChanged([NotNull] BriviNex.BaseLib.Connectivity.Point.PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments> e)
{
#pragma warning disable 618,612
    // The event data must not be null.
    ContractUtils.RequiresNotNull(e, nameof(e));
#pragma warning restore 618,612
}

    /// <summary>
    /// Renews the client we have - in case it is the default client for the category.
    /// Reason: just by unsubscribing everything, we cannot get rid of threads in one client instance.
    /// Solution to use different clients fails for the default client.
    /// </summary>
    [BriviNex.BaseLib.Annotations.Throws(typeof(LicensingException))]
    private
void RenewClient()
{
// GetLicensedClient can throw LicensingException; if it throws, the flag below stays set and the
// old client is kept.
Client = Connectivity.GetLicensedClient();
// The flag is cleared only after a new client has been obtained.
_needNewClient = false;
}
}
}
