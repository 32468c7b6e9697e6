/*
 * Provides a point subscriber that settles each subscription at once instead of watching the
 * point. It hands the arguments to an action given by the caller, raises PointChanged
 * synchronously and returns a null handle.
 */
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using System;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

[CLSCompliant(true)]
[ComVisible(false)]
[InheritTesters(false)]
public class FailingPointSubscriber : PointActor, IPointSubscriber
{
    private readonly Action<object> _failArgumentsAction;

    public FailingPointSubscriber([NotNull] Action<object> failArgumentsAction)
    {
        // Code Contracts
        Always.RequiresNotNull(failArgumentsAction, nameof(failArgumentsAction));

        _failArgumentsAction = failArgumentsAction;
    }

    [NotNull]
    public Action<object> FailArgumentsAction
    {
        [Pure]
        get => _failArgumentsAction;
    }

    public object Subscribe(object state, object point, object parameters, object arguments)
    {
        // Code Contracts
        Always.RequiresNotNull(point, nameof(point));
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(arguments, nameof(arguments));

        // The action runs before the event, so PointChanged handlers see any change it makes to
        // the arguments object.
        FailArgumentsAction(arguments);

        PointChanged?.Invoke(this, new PointChangedEventArgs(state, point, parameters, arguments));

        // Return null.
        return null;
    }

    /// <summary>
    /// Subscribe always returns a null handle and nothing is held, so there is nothing to release.
    /// </summary>
    public void Unsubscribe(object handle)
    {
    }

    [field: NonSerialized]
    public event EventHandler<PointChangedEventArgs> PointChanged;

    #region Object Invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}

} // namespace BriviNex.BaseLib.Connectivity.Point.Internal
