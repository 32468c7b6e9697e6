/*
 * Debugger view of a Lazy2<T> exposing its creation state, thread-safety mode and value, each read
 * straight from the wrapped instance, with the value taken from its ValueForDebugDisplay member.
 */
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal
{
    internal sealed class Lazy2DebuggerTypeProxy<T>
    {
        public Lazy2DebuggerTypeProxy([NotNull] Lazy2<T> lazy2)
        {
            _lazy2 = Check.PassThroughNonNull(lazy2, nameof(lazy2));
        }

        public bool IsValueCreated
        {
            get { return _lazy2.IsValueCreated; }
        }

        [CanBeNull]
        public T Value
        {
            get { return _lazy2.ValueForDebugDisplay; }
        }

        public LazyThreadSafetyMode ThreadSafetyMode
        {
            get { return _lazy2.ThreadSafetyMode; }
        }

        [NotNull]
        private readonly Lazy2<T> _lazy2;
    }
}
