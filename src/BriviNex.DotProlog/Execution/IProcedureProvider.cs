using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// A provider of procedures based on predicate indicator or procedure functor.
    /// </summary>

    public interface IProcedureProvider
    {
        /// <summary>
        /// Finds a procedure based on predicate indicator or procedure functor.
        /// </summary>
        /// <param name="functor">The functor of the procedure to look for.</param>
        /// <returns>The procedure, or null (if the procedure with specified functor could not be found).</returns>

        [CanBeNull]
        IProcedure FindProcedure([NotNull] Functor functor);
    }
}
