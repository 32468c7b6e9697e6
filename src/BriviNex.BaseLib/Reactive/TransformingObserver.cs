using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Reactive
{
    /// <summary>
    /// Observer wrapper which makes specified transforamtion of the passed values.
    /// </summary>
    [ComVisible(false)]
    public class TransformingObserver<TIn, TOut> : IObserver<TIn>
    {
        /// <summary>
        /// Applies the transformation on every OnNext. Completion and errors pass through
        /// unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IObserver<TOut> _innerObserver;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Func<TIn, TOut> _transformation;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="innerObserver">An inner observer to receive tranformed values.</param>
        /// <param name="transformation">A transformation function to transform the incoming values.</param>
        public TransformingObserver([NotNull] IObserver<TOut> innerObserver, [NotNull] Func<TIn, TOut> transformation)
        {
            Always.RequiresNotNull(innerObserver, nameof(innerObserver));
            Always.RequiresNotNull(transformation, nameof(transformation));

            _innerObserver = innerObserver;
            _transformation = transformation;
        }

        public void OnCompleted()
        {
            _innerObserver.OnCompleted();
        }

        public void OnError(Exception error)
        {
            Always.RequiresNotNull(error, nameof(error));

            _innerObserver.OnError(error);
        }

        public void OnNext([CanBeNull] TIn value)
        {
            // Exceptions thrown by the transformation propagate to the caller, and the inner
            // observer is not notified.
            _innerObserver.OnNext(_transformation(value));
        }
    }
}
