/*
 * Sends each notification to two observers: first the inner observer through the
 * ForwardingObserver base, then the side observer.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Reactive
{
    internal class TeeObserver<T> : ForwardingObserver<T>
    {
        [NotNull]
        private readonly IObserver<T> _sideObserver;

        public TeeObserver([NotNull] IObserver<T> innerObserver, [NotNull] IObserver<T> sideObserver) : base(Check.PassThroughNonNull(innerObserver, nameof(innerObserver)))
        {
            _sideObserver = sideObserver;
        }

        public override void OnNext(T value)
        {
            // The inner observer gets the value first; if that call throws, the side observer does
            // not receive it.
            base.OnNext(value);
            _sideObserver.OnNext(value);
        }

        public override void OnError(Exception error)
        {
            base.OnError(error);
            _sideObserver.OnError(error);
        }

        public override void OnCompleted()
        {
            base.OnCompleted();
            _sideObserver.OnCompleted();
        }
    }
}
