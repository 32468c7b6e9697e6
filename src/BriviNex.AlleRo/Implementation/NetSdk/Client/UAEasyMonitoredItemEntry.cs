using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.Client;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

/// <summary>
/// Represents information about a monitored item and its related objects in an OPC UA client session.
/// </summary>
/// <remarks>
/// <para> Typically this class groups a client session, subscription, and monitored item previously registered for data
/// change tracking - operation for the purpose of unsubscribing.</para>
/// </remarks>
internal sealed class UAEasyMonitoredItemEntry
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UAEasyMonitoredItemEntry"/> class with the specified
    /// <paramref name="easyClient"/>, <paramref name="smartClientSession"/>, <paramref name="smartClientSubscription"/>,
    /// <paramref name="smartClientMonitoredItem"/> and <paramref name="monitoredItemArguments"/>.
    /// </summary>
    /// <param name="easyClient">An <see cref="NetSdkEasyUAClient"/> object used to make requests to an OPC UA server.</param>
    /// <param name="smartClientSession">An <see cref="UASmartClientSession"/> object representing the client session
    /// with the UA server.</param>
    /// <param name="smartClientSubscription">An <see cref="UASmartClientSubscription"/> object representing
    /// the subscription for monitoring value changes.</param>
    /// <param name="smartClientMonitoredItem">An <see cref="UASmartClientMonitoredItem"/> object representing
    /// the monitored item.</param>
    /// <param name="monitoredItemArguments">An <see cref="EasyUAMonitoredItemArguments"/> object containing arguments
    /// of the operation registering monitored item.</param>
    public UAEasyMonitoredItemEntry(
        [NotNull] NetSdkEasyUAClient easyClient,
        [NotNull] UASmartClientSession smartClientSession,
        [NotNull] UASmartClientSubscription smartClientSubscription,
        [NotNull] UASmartClientMonitoredItem smartClientMonitoredItem,
        [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
    {
        // The constructor stores the references as given and does no null checks of its own, so
        // the NotNull annotations are the only guard; the entry does not own or dispose these
        // objects.
        EasyClient = easyClient;
        SmartClientSession = smartClientSession;
        // Subscription and monitored item are the only members with internal setters, so they may
        // later be set to null once unsubscribed, while client, session and arguments stay fixed
        // for the entry's lifetime.
        SmartClientSubscription = smartClientSubscription;
        SmartClientMonitoredItem = smartClientMonitoredItem;
        // The original arguments are kept so that the registration being undone can be matched
        // back to the request that created it.
        MonitoredItemArguments = monitoredItemArguments;
    }

    /// <summary>
    /// Gets the an <see cref="NetSdkEasyUAClient"/> object.
    /// </summary>
    /// <returns> An <see cref="NetSdkEasyUAClient"/> object used to make requests to an OPC UA server.</returns>
    [NotNull]
    public NetSdkEasyUAClient EasyClient { get; }

    /// <summary>
    /// Gets the <see cref="EasyUAMonitoredItemArguments"/> object.
    /// </summary>
    /// <returns> A <see cref="EasyUAMonitoredItemArguments"/> object containing the arguments of the operation
    /// which registered the monitored item.</returns>
    [NotNull]
    public EasyUAMonitoredItemArguments MonitoredItemArguments { get; }

    /// <summary>
    /// Gets the <see cref="UASmartClientSession"/> object.
    /// </summary>
    /// <returns>An <see cref="UASmartClientSession"/> object representing the client session with the UA server.</returns>
    /// <remarks>Returns the value provided in the constructor.</remarks>
    [NotNull]
    public UASmartClientSession SmartClientSession { get; }

    /// <summary>
    /// Gets the <see cref="UASmartClientSubscription"/> object.
    /// </summary>
    /// <returns>An <see cref="UASmartClientSubscription"/> object representing the subscription,
    /// or <b>null</b> if not existing.</returns>
    [CanBeNull]
    public UASmartClientSubscription SmartClientSubscription { get; internal set; }

    /// <summary>
    /// Gets the <see cref="UASmartClientMonitoredItem"/> object.
    /// </summary>
    /// <returns>An <see cref="UASmartClientMonitoredItem"/> object representing the recently registered monitored item,
    /// or <b>null</b> if not existing.</returns>
    [CanBeNull]
    public UASmartClientMonitoredItem SmartClientMonitoredItem { get; internal set; }

    /// <summary>
    /// Defines the object invariant.
    /// </summary>
    // ReSharper disable once UnusedMember.Local
    [UsedImplicitlyAttribute]
    private void ObjectInvariant()
    {
    }

}
