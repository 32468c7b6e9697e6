using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Connectivity.Point.Internal;

/// <summary>
/// Class that always fails writing.
/// </summary>
/// <threadsafety
/// static="true"
/// instance="true"
/// />
[CLSCompliant(true)]
[ComVisible(false)]
[Testing.InheritTesters(false)]
public class FailingPointWriter : PointActor, IPointWriter
{
    /// <summary>
    /// This is the same contract as the failing subscriber: the action marks the given arguments as
    /// failed.
    /// </summary>
    private readonly Action<object> _failArgumentsAction;

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="FailingPointWriter" /> class.
    /// </summary>
    public FailingPointWriter([NotNull] Action<object> failArgumentsAction)
    {
        // Null is rejected up front, so Write can call the action without a null check.
        Always.RequiresNotNull(failArgumentsAction, nameof(failArgumentsAction));
        _failArgumentsAction = failArgumentsAction;
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Gets an action that will fail writes
    /// </summary>
    /// <value>
    /// An action that will fail writes.
    /// </value>
    /// <threadsafety
    /// static="true"
    /// instance="true"
    /// />
    [NotNull]
    public Action<object> FailArgumentsAction
    {
        [Pure]
        get { return this._failArgumentsAction; }
    }
    #endregion

    #region IPointWriter Members

    /// <summary>
    /// Performs a synchronous write of a point.
    /// </summary>
    /// <param name="point">The point object.</param>
    /// <param name="parameters">The parameters describing how the point is to be written.</param>
    /// <param name="arguments">The arguments of the point.</param>
    /// <remarks>
    /// The parameters and the result of communication are passed in the <paramref name="arguments" />
    /// parameter.
    /// </remarks>
    public void Write(object point, object parameters, object arguments)
    {
        // All inputs are checked before the failure action runs, so a null input throws before any
        // argument is changed.
        Always.RequiresNotNull(point);
        Always.RequiresNotNull(parameters);
        Always.RequiresNotNull(arguments);
        // Nothing is written to any point; the failure is only recorded in the arguments. The
        // method returns normally unless the action itself throws.
        FailArgumentsAction(arguments);
    }

    #endregion

    [UsedImplicitly]
    private void ObjectInvariant()
    { }
}
