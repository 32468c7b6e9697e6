/*
 * Looks up a service for the CLR Type held by the first argument through the execution context's
 * service provider and unifies the second argument with the result wrapped as a CLR object.
 */
using System;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.ClrInterop
{
    /// <preliminary/>
    /// <exception cref="PrologException">Danger: <b>ISO error</b>.</exception>
    internal class ClrGetService_2 : SemiDeterministicPredicate
    {
        protected override Solution Perform(Term serviceTypeTerm, Term serviceTerm, IExecutionContext executionContext)
        {
            // Fails, with no exception here, when the first argument yields no CLR object value.
            if (!executionContext.GetClrObjectValue(serviceTypeTerm, out var serviceTypeObject))
            {
                return null;
            }

            // A CLR object that is not a Type throws instead of failing.
            if (!(serviceTypeObject is Type serviceType))
            {
                throw new NotImplementedException().SetErrorId("BriviNex.{5C95FC7A}");
            }

            // ReSharper disable once PossibleNullReferenceException
            var service = executionContext.ServiceProvider.GetService(serviceType);

            // GetService returns null for an unregistered type, and that null is wrapped and
            // unified too.
            return executionContext.Unify(serviceTerm, new ClrObject(service));
        }
    }
}
