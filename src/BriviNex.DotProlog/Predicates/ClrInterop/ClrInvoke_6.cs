using System;
using System.Collections.Generic;
using System.Reflection;

using BriviNex.DotProlog.Errors;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Predicates.ClrInterop
{
    // clr_invoke(Type, Name, BindingFlags, Target, Arguments, Result): invokes the member Name of the
    // CLR type Type, as Type.InvokeMember does. BindingFlags is a list of BindingFlags member names
    // as atoms (e.g. [public, static, invoke_method]); Target is the object (a CLR object, or the
    // atom null for a static member); Arguments is a list of terms. Result unifies with the returned
    // value as a CLR object.
    internal class ClrInvoke_6 : SemiDeterministicPredicate
    {
        protected override Solution Perform(Term typeTerm, Term nameTerm, Term bindingFlagsTerm, Term targetTerm,
            Term argumentsTerm, Term resultTerm, IExecutionContext executionContext)
        {
            if (!executionContext.GetClrObjectValue(typeTerm, out object typeValue))
                return null;
            if (!(typeValue is Type type))
                return executionContext.DomainError(Atom.Add("clr_type"), typeTerm);

            if (!executionContext.GetAtomName(nameTerm, out string name))
                return null;

            if (!executionContext.GetList(bindingFlagsTerm, out List<Term> bindingFlagTerms))
                return null;
            var bindingFlags = BindingFlags.Default;
            foreach (Term bindingFlagTerm in bindingFlagTerms)
            {
                if (!executionContext.GetAtomName(bindingFlagTerm, out string flagName))
                    return null;
                // invoke_method stands for InvokeMethod.
                if (!Enum.TryParse(flagName.Replace("_", ""), true, out BindingFlags flag))
                    return executionContext.DomainError(Atom.Add("clr_binding_flag"), bindingFlagTerm);
                bindingFlags |= flag;
            }

            if (!ToClrValue(targetTerm, executionContext, out object target))
                return null;

            if (!executionContext.GetList(argumentsTerm, out List<Term> argumentTerms))
                return null;
            var arguments = new object[argumentTerms.Count];
            for (int i = 0; i < arguments.Length; i++)
                if (!ToClrValue(argumentTerms[i], executionContext, out arguments[i]))
                    return null;

            object result;
            try
            {
                result = type.InvokeMember(name, bindingFlags, null, target, arguments);
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                return executionContext.ClrError(exception.InnerException);
            }
            catch (Exception exception) when (exception is MissingMemberException || exception is ArgumentException
                || exception is MethodAccessException || exception is TargetException || exception is AmbiguousMatchException)
            {
                return executionContext.ClrError(exception);
            }

            return executionContext.Unify(resultTerm, new ClrObject(result));
        }

        // A CLR object passes its value; numbers, strings and the atoms true, false and null map to
        // the CLR values they name, and any other atom to its name.
        private static bool ToClrValue(Term term, IExecutionContext executionContext, out object value)
        {
            value = null;
            if (!executionContext.CheckArgumentInstantiated(term))
                return false;

            if (term.TryGetClrObjectValue(out value))
                return true;
            if (term.TryGetIntegerValue(out long integerValue))
            {
                // An int widens to any numeric parameter, while a long would not narrow to an int
                // one.
                value = integerValue >= int.MinValue && integerValue <= int.MaxValue ? (object)(int)integerValue : integerValue;
                return true;
            }
            if (term.TryGetFloatValue(out double floatValue))
            {
                value = floatValue;
                return true;
            }
            if (term.TryGetStringValue(out string stringValue))
            {
                value = stringValue;
                return true;
            }
            if (term.TryGetAtomName(out string atomName))
            {
                switch (atomName)
                {
                    case "null":
                        value = null;
                        break;
                    case "true":
                        value = true;
                        break;
                    case "false":
                        value = false;
                        break;
                    default:
                        value = atomName;
                        break;
                }
                return true;
            }

            return executionContext.TypeError(ValidTypes.Atomic, term) is { };
        }
    }
}
