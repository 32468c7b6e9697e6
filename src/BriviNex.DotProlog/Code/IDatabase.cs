using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Code
{
    /// <summary>
    /// A Prolog database.
    /// </summary>
    ///
    /// <remarks>
    /// <para>
    /// This is currently just an in-memory database, using the .NET collections.
    /// Another option would be to use a Prolog-native dictionary (that's why the return type is IEnumerable).
    /// </para>
    /// </remarks>

    public interface IDatabase
    {
        /// <summary>
        /// Asserts a new clause.
        /// </summary>
        /// <param name="clause">The clause.</param>
        void Assert([NotNull] Clause clause);

        /// <summary>
        /// Gets all the clauses with given functor.
        /// </summary>
        /// <param name="functor">The functor.</param>
        /// <returns>
        /// A collection of clauses, or null (if no clause is defined for given functor).

        /// </returns>
        [CanBeNull]
        IEnumerable<Clause> Clauses([NotNull] Functor functor);

        /// <summary>
        /// Gets a value indicating whether the database contains given functor.
        /// </summary>
        /// <param name="functor">The functor.</param>
        /// <returns>
        /// <c>true</c> if dictionary contains given functor, <c>false</c> if not.
        /// </returns>
        bool Contains([NotNull] Functor functor);
    }
}
