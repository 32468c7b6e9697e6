using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Provides support for lazy initialization, as <see cref="Lazy{T}"/> but backed by a background
    /// thread.
    /// </summary>

    [PublicAPI]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    public class ThreadBackground : Background
    {
        /// <summary>
        /// The constructor is internal, so only types in this assembly can derive from it.
        /// </summary>
        internal ThreadBackground()
        {
        }

        /// <summary>
        /// To be called before creation, in case this class would be made public.
        /// </summary>

        protected static bool EnterConcurrencyLevel()
        {
            // The caller is included in the count, and every Enter must be paired with a Leave,
            // even when Enter returns false.
            int concurrencyLevel = Interlocked.Increment(ref _concurrencyLevel);

            if (concurrencyLevel > _peakConcurrencyLevel)
            {
                Interlocked.Exchange(ref _peakConcurrencyLevel, concurrencyLevel);
            }

            // For example, with 8 processors the eighth concurrent entry returns true and the
            // ninth returns false.
            return concurrencyLevel <= MaximumConcurrencyLevel;
        }

        /// <summary>
        /// To be called after value creation, in case this class would be made public.
        /// </summary>

        protected static void LeaveConcurrencyLevel()
        {
            Interlocked.Decrement(ref _concurrencyLevel);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly int MaximumConcurrencyLevel = Math.Max(1, Environment.ProcessorCount);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static int _concurrencyLevel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static int _peakConcurrencyLevel;
    }
}
