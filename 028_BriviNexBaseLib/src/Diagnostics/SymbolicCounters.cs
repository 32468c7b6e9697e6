/*
 * Declares a counter cap equal to Int32.MaxValue, a string-to-int dictionary and a plain object,
 * both readonly and built at construction. Its contract invariant requires both fields to stay
 * non-null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics
{
    /// <summary>
    /// Keeps track of 32-bit counters assigned to strings.
    /// </summary>
    [Tester(
        "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, " +
        "Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public class SymbolicCounters
    {
        /// <summary>
        /// When counters reach this value, they simply stop counting.
        /// </summary>
        public const int OverflowValue = Int32.MaxValue;

        /// <summary>
        /// Under Code Contracts runtime checking, this invariant is verified on exit from public
        /// members; nothing calls it directly, hence UsedImplicitly.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(_errors != null);
            System.Diagnostics.Contracts.Contract.Invariant(_serialize != null);
        }

        /// <summary>
        /// Keyed by string; each entry holds that string's counter value.
        /// </summary>
        [NotNull]
        private readonly Dictionary<string, int> _errors = new Dictionary<string, int>();

        [NotNull]
        private readonly object _serialize = new object();
    }
}
