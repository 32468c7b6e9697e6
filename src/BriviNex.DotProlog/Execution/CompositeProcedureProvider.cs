using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Terms;


namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Represents a collection of procedure providers, which behaves as a procedure provider.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class CompositeProcedureProvider : IProcedureProvider, INonNullEnumerable<IProcedureProvider>
    {
        /// <summary>
        /// The procedure providers in the collection, in the order they are consulted.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private readonly List<IProcedureProvider> _list = new List<IProcedureProvider>();

        /// <summary>
        /// Brings the specified procedure provider into being member of the collection.
        /// </summary>
        /// <param name="procedureProvider"></param>
        public void Add([NotNull] IProcedureProvider procedureProvider)
        {
            Always.RequiresNotNull(procedureProvider, "procedureProvider");
            // Providers are consulted in the order they were added, so a provider added earlier
            // takes precedence for the same functor.
            this._list.Add(procedureProvider);
        }

        /// <inheritdoc />
        public IEnumerator<IProcedureProvider> GetEnumerator()
        {
            return this._list.GetEnumerator();
        }

        /// <inheritdoc />
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <inheritdoc />
        public IProcedure FindProcedure(Functor functor)
        {
            Always.RequiresNotNull(functor, "functor");

            // The first provider to return a non-null procedure wins; later providers are not
            // asked, so the order of the list decides which definition shadows another.
            foreach (IProcedureProvider procedureProvider in this._list)
            {
                IProcedure result = procedureProvider.FindProcedure(functor);
                if (result != null)
                    return result;
            }
            // An empty collection, or one where no provider knows the functor, yields null rather
            // than throwing.
            return null;
        }
    }
}
