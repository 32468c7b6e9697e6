using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Reactive;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point.Internal.Reactive;

/// <summary>
/// Provides a push-based notification for value change of a point.
/// The value is written first to the point.
/// </summary>
/// <remarks>
/// This class implements the IObservable (Push) pattern of the reactive extensions (Rx).
/// </remarks>
[ComVisible(false)]
public class PointWriteFirstObservable<T> : ForwardingObservable<T>
{
#region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="PointWriteFirstObservable{T}" /> class.
    /// </summary>
    /// <param name="innerObservable">Inner observable to forward to.</param>
    /// <param name="writePointService">The associated write point service.</param>
    /// <param name="point">The point.</param>
    /// <param name="parameters">The parameters.</param>
    /// <param name="arguments">The arguments.</param>
    public PointWriteFirstObservable([NotNull] IObservable<T> innerObservable, [NotNull] IWritePointService writePointService, [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
        : base(Always.PassThroughNonNull(innerObservable, nameof(innerObservable)))
    {
        Always.RequiresNotNull(writePointService, nameof(writePointService));
        Always.RequiresNotNull(point, nameof(point));
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(arguments, nameof(arguments));
        _writePointService = writePointService;
        _point = point;
        _parameters = parameters;
        _arguments = arguments;
    }
#endregion

#region Public Properties

    /// <summary>
    /// Gets the arguments.
    /// </summary>
    [NotNull]
    public object Arguments
    {
        get { return this._arguments; }
    }

    /// <summary>
    /// Gets the parameters.
    /// </summary>
    [NotNull]
    public object Parameters
    {
        get { return this._parameters; }
    }

    /// <summary>
    /// Gets the point.
    /// </summary>
    [NotNull]
    public object Point
    {
        get { return this._point; }
    }

    /// <summary>
    /// Gets the write point service for this instance.
    /// </summary>
    [NotNull]
    public IWritePointService WritePointService
    {
        get { return this._writePointService; }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Notifies the provider that an observer is to receive notifications.
    /// </summary>
    /// <param name="observer">The object that is to receive notifications.</param>
    /// <returns>
    /// A reference to an interface that allows observers to stop receiving notifications before the provider has finished sending them.
    /// </returns>
    public override IDisposable Subscribe(IObserver<T> observer)
    {
        Always.RequiresNotNull(observer, nameof(observer));
        // The write happens on every Subscribe, before the observer is attached. If the write
        // throws, the observer is never subscribed, and the value produced by the write itself is
        // not observed.
        Write();
        return base.Subscribe(observer);
    }
#endregion

#region Protected Methods

    /// <summary>
    /// Writes to the associated point.
    /// </summary>
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(LicensingException))]
    protected virtual void Write()
    {
        // A new writer is created for each write, and the same stored point, parameters and
        // arguments are used every time.
        this._writePointService.CreateWriter().Write(this._point, this._parameters, this._arguments);
    }
#endregion

#region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _arguments;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _parameters;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _point;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IWritePointService _writePointService;
#endregion

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_writePointService is not null);
    }
}
