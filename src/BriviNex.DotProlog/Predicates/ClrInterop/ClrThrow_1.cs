using System;

using BriviNex.DotProlog.Errors;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.ClrInterop
{
    // clr_throw(Exception): raises the CLR exception object as the error clr_error(Exception), which
    // catch/3 can catch and which reaches the host as a PrologException.
    internal class ClrThrow_1 : SemiDeterministicPredicate
    {
        protected override Solution Perform(Term exceptionTerm, IExecutionContext executionContext)
        {
            if (!executionContext.GetClrObjectValue(exceptionTerm, out object value))
                return null;
            if (!(value is Exception exception))
                return executionContext.DomainError(Atom.Add("clr_exception"), exceptionTerm);

            return executionContext.ClrError(exception);
        }
    }
}
