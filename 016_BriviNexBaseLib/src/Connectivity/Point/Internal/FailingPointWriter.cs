/*
 * Provides a point writer that does no writing of its own. Each Write call checks point,
 * parameters and arguments for null and then passes the arguments to the action given at
 * construction.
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
public class FailingPointWriter : PointActor, IPointWriter
{
    private readonly Action<object> _failArgumentsAction;

    public FailingPointWriter([NotNull] Action<object> failArgumentsAction)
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

    public void Write(object point, object parameters, object arguments)
    {
        // Code Contracts
        Always.RequiresNotNull(point, nameof(point));
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(arguments, nameof(arguments));

        // Point and parameters are checked but not used. Only the arguments reach the action, and
        // Write returns nothing to report an outcome.
        FailArgumentsAction(arguments);
    }

    #region Object Invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}

} // namespace BriviNex.BaseLib.Connectivity.Point.Internal
