/*
 * Maps functors to predefined procedures in a dictionary and answers lookups by exact functor
 * match. Callers register procedures with Add before lookups begin. A lookup for an unregistered
 * functor returns null rather than throwing, which lets a composite provider move on to its next
 * member. Enumeration exposes the registered functor–procedure pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Terms;


namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Represents a procedure provider that serves predefined functions.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class IntrinsicProcedureProvider : INonNullEnumerable<KeyValuePair<Functor, IProcedure>>, IProcedureProvider
    {
        /// <summary>
        /// A dictionary of procedures, indexed by functor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<Functor, IProcedure> _procedureDictionary = new Dictionary<Functor, IProcedure>();

        /// <summary>
        /// Adds the specified procedure under the given functor.
        /// </summary>
        /// <param name="functor"></param>
        /// <param name="procedure"></param>
        public void Add([NotNull] Functor functor, [NotNull] IProcedure procedure)
        {
            Always.RequiresNotNull(functor, "functor");
            Always.RequiresNotNull(procedure, "procedure");

            this._procedureDictionary.AddNew(functor, procedure);
        }

        /// <inheritdoc />
        public IEnumerator<KeyValuePair<Functor, IProcedure>> GetEnumerator()
        {
            // Pairs come back in dictionary order, which need not match the order of the Add
            // calls.
            return this._procedureDictionary.GetEnumerator();
        }

        /// <inheritdoc />
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Non-generic enumeration forwards to the generic one, so both yield the same pairs.
            return this.GetEnumerator();
        }

        /// <inheritdoc />
        public IProcedure FindProcedure(Functor functor)
        {
            // Rejects a null functor up front, because the dictionary lookup cannot take a null
            // key.
            Always.RequiresNotNull(functor, "functor");

            // Matching relies on the dictionary's key equality for Functor; a missing key means
            // this provider does not handle the functor.
            if (!this._procedureDictionary.TryGetValue(functor, out IProcedure result))
                return null;

            return result;
        }
    }
}
