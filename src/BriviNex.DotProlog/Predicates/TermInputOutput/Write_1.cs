/*
 * Writes a term to the engine's current output stream using the syntax provider's formatter with
 * default formatting parameters. It then succeeds once with an empty solution.
 */
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Formatting;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.TermInputOutput
{
  internal class Write_1 : DeterministicPredicate
  {
    #region Implementation of abstract methods

    protected override Terms.Solution Perform(Term term, IExecutionContext executionContext)
    {
      ITermFormatter termFormatter = executionContext.Engine.SyntaxProvider.TermFormatter;
      // A fresh parameter object is created on each call, so no options carry over between writes.
      var formattingParameters = new FormattingParameters();
      termFormatter.Format(executionContext.Engine.Environment.CurrentOutputStream, formattingParameters, term);
      return Terms.Solution.Empty;
    } // Perform

    #endregion // Implementation of abstract methods

  } // Write_1
} // BriviNex.DotProlog.Predicates.TermInputOutput
