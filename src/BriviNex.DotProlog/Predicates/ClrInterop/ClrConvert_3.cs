using System;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Predicates.ClrInterop
{
    /// <preliminary/>
    /// <exception cref="PrologException">Danger: <b>ISO error</b>.</exception>
    // 1st or 3rd argument must be unbound
    internal class ClrConvert_3 : SemiDeterministicPredicate
    {
        /// <summary>
        /// Direction is chosen by the third argument: a bound non-null CLR object converts to
        /// Prolog, otherwise Prolog converts to CLR.
        /// </summary>
        protected override Solution Perform(Term prologTerm, Term typeCodeNameTerm, Term clrObjectTerm,
            IExecutionContext executionContext)
        {
            // If the 3rd argument (ClrObject) is bound and non-null, we do conversion from CLR to Prolog
            //
            if (clrObjectTerm.TryGetClrObjectValue(out var clrObject))
            {
                // About the expression `typeCodeString ?? ""`: 
                // `typeCodeString` will never be null, but compiler does not know it, and it's always
                // better to have *some* output than an exception.
                var clrTypeCode = TypeCodeUtilities.FromValue(clrObject);
                var typeCodeString = clrTypeCode.ToString() ?? "";
                // The type code name is unified first, so a mismatching name fails before any term
                // conversion happens.
                var typeCodeNameSolution = executionContext.Unify(typeCodeNameTerm, new PString(typeCodeString));
                if (typeCodeNameSolution is null)
                {
                    return null;
                }
                // Both unifications must hold, and their bindings are combined into a single
                // solution.
                return typeCodeNameSolution
                    + ClrInteropUtilities.ConvertToPrologTerm(clrObject, clrTypeCode, prologTerm, executionContext);
            }

            // Prerequisites for Prolog to CLR
            //
            if (!executionContext.CheckArgumentInstantiated(prologTerm)
                || !executionContext.CheckArgumentInstantiated(typeCodeNameTerm))
            {
                // Converting to CLR needs both the term and the type code name bound.
                return null;
            }

#pragma warning disable IDE0018 // Inline variable declaration
            string typeCodeNameString;
#pragma warning restore IDE0018 // Inline variable declaration
            if (!executionContext.GetStringValue(typeCodeNameTerm, out typeCodeNameString))
            {
                return null;
            }

            TypeCode typeCode;
            // The name must match a TypeCode member name, such as Int32; anything else throws
            // instead of failing.
            if (!Enum.TryParse(typeCodeNameString, out typeCode))
            {
                throw new NotImplementedException().SetErrorId("BriviNex.{519C565D}");
            }

#pragma warning disable IDE0018 // Inline variable declaration
            object clrValue;
#pragma warning restore IDE0018 // Inline variable declaration
            if (!ClrInteropUtilities.ConvertToClrValue(prologTerm, typeCode, executionContext, out clrValue))
            {
                return null;
            }

            // The converted value is wrapped and unified, so an already bound third argument must
            // match it.
            return executionContext.Unify(clrObjectTerm, new ClrObject(clrValue));
        }
    }
}
