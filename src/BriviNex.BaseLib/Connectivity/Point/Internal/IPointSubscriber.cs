using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// <summary>
/// Provides an "subscribe" action for a point service.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IPointSubscriber : IPointActor
{
    /// <summary>
    /// Subscribes the point.
    /// </summary>
    /// <param name="state">
    /// The state. Can be <see langword="null" />.
    /// </param>
    /// <param name="point">
    /// The point.  Cannot be <see langword="null" />.
    /// </param>
    /// <param name="parameters">
    /// The parameters specific to the point implementation.  Cannot be <see langword="null" />.
    /// </param>
    /// <param name="arguments">
    /// The arguments. Cannot be <see langword="null" />.
    /// </param>
    /// <returns>
    /// The handle of the subscription.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(LicensingException))]
    [Throws(typeof(NotSupportedException))]
    [CanBeNull]
    object Subscribe([CanBeNull] object state, [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments);

    /// <summary>
    /// Unsubscribes the specified subscription.
    /// </summary>
    /// <param name="handle">
    /// The handle.
    /// </param>
    [Throws(typeof(LicensingException))]
    void Unsubscribe([CanBeNull] object handle);

    /// <summary>
    /// Indicates a change in value of a point.
    /// </summary>
    event EventHandler<PointChangedEventArgs> PointChanged;

}

}
