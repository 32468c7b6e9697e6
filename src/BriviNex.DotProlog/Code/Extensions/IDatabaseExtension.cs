using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Code.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IDatabase"/> interface.
    /// </summary>
    public static class IDatabaseExtension
    {
        #region Extension methods

        /// <summary>
        /// Asserts the specified clause, which consists of the head and body, to the database.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="clauseHead"></param>
        /// <param name="clauseBody"></param>
        public static void Assert([NotNull] this IDatabase database, [NotNull] Term clauseHead, [NotNull] Term clauseBody)
        {
            Always.RequiresNotNull(database, "database");
            Always.RequiresNotNull(clauseHead, nameof(clauseHead));
            Always.RequiresNotNull(clauseBody, nameof(clauseBody));
            // Only an atom or compound term can head a clause; a variable, number or other
            // non-callable term is rejected here, before any clause is built.
            Always.Requires(clauseHead.IsCallable, "Prolog clause head must be a callable term (either an atom or a compound term).");

            // Every clause, fact or rule, is stored through this one call, so the head check above
            // covers all three helpers.
            database.Assert(new Clause(clauseHead, clauseBody));
        }

        /// <summary>
        /// Asserts the specified fact to the database.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="clauseHead"></param>
        public static void AssertFact([NotNull] this IDatabase database, [NotNull] Term clauseHead)
        {
            Always.RequiresNotNull(database, "database");
            Always.RequiresNotNull(clauseHead, nameof(clauseHead));
            Always.Requires(clauseHead.IsCallable, "Prolog clause head must be a callable term (either an atom or a compound term).");

            // A fact is stored as a rule whose body is the always-true atom; Assert repeats the
            // same checks on the way.
            Assert(database, clauseHead, CodeAtoms.True);
        }

        /// <summary>
        /// Asserts the specified rule to the database.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="clauseHead"></param>
        /// <param name="goalSequence"></param>
        public static void AssertRule([NotNull] this IDatabase database, [NotNull] Term clauseHead,
            [NotNull] [ItemNotNull] IEnumerable<Term> goalSequence)
        {
            Always.RequiresNotNull(database, "database");
            Always.RequiresNotNull(clauseHead, nameof(clauseHead));
            Always.Requires(clauseHead.IsCallable, "Prolog clause head must be a callable term (either an atom or a compound term).");
            Always.RequiresNotNull(goalSequence, nameof(goalSequence));

            // The goals are joined into a single body term, so the stored clause holds only one
            // head and one body.
            Assert(database, clauseHead, goalSequence.ToPrologGoal());
        }

        #endregion
    }
}
