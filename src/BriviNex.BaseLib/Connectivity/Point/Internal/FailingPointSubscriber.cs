using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Connectivity.Point.Internal;

/// <summary>
/// A dummy point subscriber that always fails.
/// </summary>
/// <threadsafety
/// static="true"
/// instance="true"
/// />
[CLSCompliant(true)]
[ComVisible(false)]
[Testing.InheritTesters(false)]
public class FailingPointSubscriber : PointActor, IPointSubscriber
{
    /// <summary>
    /// Called with the arguments of every subscribe request; the action is the only place where the
    /// failure gets recorded in them.
    /// </summary>
    private readonly Action<object> _failArgumentsAction;

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="FailingPointSubscriber" /> class.
    /// </summary>
    /// <param name="failArgumentsAction"></param>
    public FailingPointSubscriber([NotNull] Action<object> failArgumentsAction)
    {
        // Null is rejected here, so Subscribe can call the action without a null check.
        Always.RequiresNotNull(failArgumentsAction, nameof(failArgumentsAction));
        _failArgumentsAction = failArgumentsAction;
    }

    #endregion

    #region Public Events

    /// <summary>
    /// Occurs when point is changed.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    [field: NonSerialized]
    public event EventHandler<PointChangedEventArgs>? PointChanged;

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the fail arguments action.
    /// </summary>
    /// <value>
    /// The fail arguments action.
    /// </value>
    /// <threadsafety static="true" instance="true" />
    [NotNull]
    public Action<object> FailArgumentsAction
    {
        [Pure]
        get { return _failArgumentsAction; }
    }

    #endregion

    #region IPointSubscriber Members

    /// <summary>
    /// Subscribes electronically for changes of a point.
    /// </summary>
    /// <param name="state">Optional subscription state. Will be included when OnNext/OnError gets called.</param>
    /// <param name="point">The point object.</param>
    /// <param name="parameters">The parameters describing how the point is to be read.</param>
    /// <param name="arguments">The arguments of the point.</param>
    /// <returns>
    /// The subscription handle.  Should be passed to an appropriate <b>Unsubscribe</b> method when OnCompleted is reached. Can be null.
    /// </returns>
    /// <remarks>
    /// The parameters and the result of previous communication attempt are passed in the <paramref name="arguments" /> parameter.
    /// </remarks>
    /// <threadsafety static="false" instance="true" />
    public object? Subscribe(object? state, object point, object parameters, object arguments)
    {
        // All three inputs are checked before the action runs, so a null input throws before
        // anything gets written into the arguments.
        Always.RequiresNotNull(point);
        Always.RequiresNotNull(parameters);
        Always.RequiresNotNull(arguments);
        // The failure is written into the arguments before PointChanged fires, so handlers already
        // see the failed state.
        FailArgumentsAction(arguments);
        // The event is raised synchronously on the calling thread, and there is one event for each
        // Subscribe call. When there are no handlers, the failure is only recorded in the
        // arguments.
        PointChanged?.Invoke(this, new PointChangedEventArgs(state, point, parameters, arguments));
        // The handle is always null, because no subscription is kept and Unsubscribe has nothing
        // to release.
        return null;
    }

    /// <summary>
    /// Terminates the subscription for changes of a point.
    /// </summary>
    /// <param name="handle">The subscription handle.</param>
    /// <threadsafety static="false" instance="true" />
    public void Unsubscribe(object? handle)
    { }

    #endregion

    [UsedImplicitly]
    private void ObjectInvariant()
    { }
}
