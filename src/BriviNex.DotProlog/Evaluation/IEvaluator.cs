using JetBrains.Annotations;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Evaluation
{
    /// <summary>
    /// An object that can evaluate terms.
    /// </summary>
    public interface IEvaluator
    {
        /// <summary>
        /// Performs the evaluation.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="executionContext">The execution context.</param>
        /// <returns>The evaluation result (as a Prolog term), or undefined
        /// if the term cannot be evaluated due to some variables in it being unbound.</returns>

        [CanBeNull]
        Term Evaluate([NotNull] Term term, [NotNull] IExecutionContext executionContext);
    }
}
