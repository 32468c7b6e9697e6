namespace BriviNex.BaseLib.Connectivity.Point;

/// <summary>
///    An interface for subscribers, to support subscribing to points under a given technology.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(IPointSubscriberContract))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IPointSubscriber : IPointActor
{
    /// <summary>
    ///    Subscribes a point.
    /// </summary>
    /// <param name="state">
    ///    The state object to be passed in events related to this subscription.
    /// </param>
    /// <param name="point">
    ///    An instance of an object that represents the point to be subscribed for.
    /// </param>
    /// <param name="parameters">
    ///    Parameters of the subscription.
    /// </param>
    /// <param name="arguments">
    ///    Arguments of the subscriber.
    /// </param>
    /// <returns>
    ///    The subscription handle to be used for <see cref="Unsubscribe"/> method.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    object Subscribe([JetBrains.Annotations.CanBeNull] object state, [JetBrains.Annotations.NotNull] object point, [JetBrains.Annotations.NotNull] object parameters,
        [JetBrains.Annotations.NotNull] object arguments);

    /// <summary>
    ///    Unsubscribes the point.
    /// </summary>
    /// <param name="handle">
    ///    The subscription handle as returned by <see cref="Subscribe"/>.
    /// </param>
    void Unsubscribe([JetBrains.Annotations.CanBeNull] object handle);

    /// <summary>
    ///    Occurs when a point changes.
    /// </summary>
    event System.EventHandler<PointChangedEventArgs> PointChanged;
}
