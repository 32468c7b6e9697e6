/*
 * Wraps an observable so that subscribing to it first writes a value to a point and then attaches
 * the observer to the inner sequence. The point, parameters and arguments are fixed at
 * construction. Every Subscribe call repeats the write, each time through a new writer from the
 * write point service.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Reactive;

namespace BriviNex.BaseLib.Connectivity.Point.Internal.Reactive
{

[ComVisible(false)]
public class PointWriteFirstObservable<T> : ForwardingObservable<T>
{
    /// <summary>
    /// innerObservable is null-checked inside the base call, before the other arguments are
    /// checked.
    /// </summary>
    public PointWriteFirstObservable([NotNull] IObservable<T> innerObservable,
        [NotNull] IWritePointService writePointService, [NotNull] object point, [NotNull] object parameters,
        [NotNull] object arguments)
        : base(innerObservable.PassThroughNonNull(nameof(innerObservable)))
    {
        // Code Contracts
        Always.RequiresNotNull(writePointService, nameof(writePointService));
        Always.RequiresNotNull(point, nameof(point));
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(arguments, nameof(arguments));

        // Assign properties
        _writePointService = writePointService;
        _point = point;
        _parameters = parameters;
        _arguments = arguments;
    }

    [NotNull]
    public object Arguments
    {
        get => _arguments;
    }

    [NotNull]
    public object Parameters
    {
        get => _parameters;
    }

    [NotNull]
    public object Point
    {
        get => _point;
    }

    [NotNull]
    public IWritePointService WritePointService
    {
        get => _writePointService;
    }

    #region IObservable<T> Members

    /// <summary>
    /// If Write throws, base.Subscribe is never reached, so the observer is not attached and the
    /// exception reaches the caller of Subscribe.
    /// </summary>
    public override IDisposable Subscribe(IObserver<T> observer)
    {
        // Code Contracts
        Always.RequiresNotNull(observer, nameof(observer));

        // Write.
        Write();

        // Subscribe.
        return base.Subscribe(observer);
    }

    #endregion

    /// <summary>
    /// Virtual so that a subclass can change how the write is done. It is declared to throw
    /// LicensingException and NotSupportedException.
    /// </summary>
    [Throws(typeof(LicensingException))]
    [Throws(typeof(NotSupportedException))]
    protected virtual void Write()
    {
        // CreateWriter is called on each write, so no writer is kept between subscriptions.
        _writePointService.CreateWriter().Write(_point, _parameters, _arguments);
    }

    #region Fields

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

    #region Object Invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

} // class PointWriteFirstObservable<T>
} // namespace BriviNex.BaseLib.Connectivity.Point.Internal.Reactive
