using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Connectivity.Point.Internal;

namespace BriviNex.BaseLib.Connectivity.Point
{
/// <summary>
/// A point reader for addressing hierarchies that simply calls a callback method for the arguments.
/// <note type="tip">
/// This class can be used in unit testing and API unit testing scenarios.
/// </note>
/// </summary>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[InheritTesters(false)]
public class FailingPointReader : PointActor, IPointReader, IPointActor
{
    #region Private Fields
    /// <summary>
    /// Set once in the constructor and never null.
    /// </summary>
    [NotNull]
    private readonly Action<object> _failArgumentsAction;
    #endregion

    #region Construction
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="failArgumentsAction">
    /// A callback called during any <strong>Read</strong> call, with the arguments
    /// passed to <strong>Read</strong>.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="failArgumentsAction"/> argument is <strong>null</strong>.
    /// </exception>
    /// <exception cref="BriviNex.BaseLib.Licensing.LicensingException">
    /// Current license does not license use of this component.
    /// </exception>
    public FailingPointReader([NotNull] Action<object> failArgumentsAction)
    {
        // A null callback is rejected here, so Read never has to check for one.
        Always.RequiresNotNull(failArgumentsAction, nameof(failArgumentsAction));
        _failArgumentsAction = failArgumentsAction;
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// A callback called during any <strong>Read</strong> call, with the arguments
    /// passed to <strong>Read</strong>.
    /// </summary>
    [NotNull]
    public Action<object> FailArgumentsAction
    {
        [Pure]
        get
        {
            return _failArgumentsAction;
        }
    }
    #endregion

    #region Public Methods
    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">
    /// One or more required arguments are null.
    /// </exception>
    /// <exception cref="BriviNex.BaseLib.Licensing.LicensingException">
    /// Current license does not license use of this component.
    /// </exception>
    public void Read([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
    {
        // All three arguments are checked, but only arguments reaches the callback; point and
        // parameters are not used.
        Always.RequiresNotNull(point, nameof(point));
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(arguments, nameof(arguments));

        // No value is produced; whatever the callback does, including throwing, is the whole
        // result of Read.
        this.FailArgumentsAction.Invoke(arguments);
    }
    #endregion

    #region Private Methods
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion
}
}
