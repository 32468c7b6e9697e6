using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Threading
{
    /// <summary>
    /// Represents a multithread exclusive execution region.
    /// Provides a method to declare the start of exclusive execution.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class InterlockedExecutionRegion
    {
        /// <summary>
        /// Nesting counter, which the object invariant requires to stay at zero or above. Callers
        /// change it from several threads, so any write must be atomic.
        /// </summary>
        internal int Level;

        /// <summary>
        /// Resets this instance of the <see cref="InterlockedExecutionRegion"/> class.
        /// </summary>
        /// <remarks>
        /// <para>
        /// A <see cref="InterlockedExecutionAlreadyActiveException"/> might be thrown because the exclusion state
        /// has not been, for some reason, properly returned to passive state.
        /// This method resets the exclusion state.
        /// </para>
        /// </remarks>
        /// <exclude/>
        public void Reset()
        {
            // The value is swapped atomically, so a concurrent reader sees either the old level or
            // zero, never a partly written value.
            Interlocked.Exchange(ref Level, 0);
        }

        /// <exclude/>
        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            Contract.Invariant(Level >= 0);
        }

    }
}
