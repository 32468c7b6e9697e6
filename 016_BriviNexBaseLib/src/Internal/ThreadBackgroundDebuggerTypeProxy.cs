/*
 * Presents a ThreadBackground<T> to the debugger as three read-only properties that forward to it.
 * Value goes through ValueForDebugDisplay, which gives default until the value exists, so a watch
 * window never joins the producer thread or rethrows its captured exception.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
// ReSharper disable InconsistentNaming
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal
{
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Local")]
    internal sealed class ThreadBackgroundDebuggerTypeProxy<T>
    {
        public ThreadBackgroundDebuggerTypeProxy([NotNull] ThreadBackground<T> threadBackground)
        {
            this._threadBackground = Check.PassThroughNonNull(threadBackground, nameof(threadBackground));
        }


        public bool IsValueCreated => this._threadBackground.IsValueCreated;
        // ReSharper disable once AssignNullToNotNullAttribute
        [CanBeNull]
        public T Value => this._threadBackground.ValueForDebugDisplay;
        /// <summary>
        /// Shows the mode passed to the constructor, while the inner Lazy uses PublicationOnly if
        /// ExecutionAndPublication was asked for and a producer thread started.
        /// </summary>
        public LazyThreadSafetyMode ThreadSafetyMode => this._threadBackground.ThreadSafetyMode;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly ThreadBackground<T> _threadBackground;
    }
}
