/*
 * Base wrapper that passes each observer notification unchanged to one inner observer; the three
 * methods are virtual so subclasses such as TeeObserver can add work around the forwarded call.
 */
using System;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Reactive
{
    internal class ForwardingObserver<T> : IObserver<T>
    {
        [NotNull]
        private readonly IObserver<T> _innerObserver;

        public ForwardingObserver([NotNull] IObserver<T> innerObserver)
        {
            _innerObserver = innerObserver;
        }

        public virtual void OnNext([CanBeNull] T value)
        {
            _innerObserver.OnNext(value);
        }

        public virtual void OnError(Exception error)
        {
            _innerObserver.OnError(error);
        }

        public virtual void OnCompleted()
        {
            _innerObserver.OnCompleted();
        }
    }
}
