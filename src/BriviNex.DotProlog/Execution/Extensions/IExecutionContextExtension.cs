using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Errors;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

// ReSharper disable once CheckNamespace
namespace BriviNex.DotProlog.Execution.Extensions
{
    /// <summary>
    /// Provides useful extension methods for the <see cref="IExecutionContext" /> interface.
    /// </summary>
    public static class IExecutionContextExtension
    {
        /// <summary>
        /// Aggregates over a Prolog list.
        /// </summary>
        /// <typeparam name="TAccumulate">
        /// The type of the accumulated result.
        /// </typeparam>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="list">
        /// The Prolog list.
        /// </param>
        /// <param name="seed">
        /// The value to use as the initial accumulated result.
        /// </param>
        /// <param name="func">
        /// The accumulation function.
        /// </param>
        /// <returns>
        /// null if the function should return a failure.
        /// </returns>
        /// <exception cref="PrologException">
        /// Prolog exception was raised: A Prolog type error occurred.
        /// </exception>
        [CanBeNull]
        [Throws(typeof(PrologException))]
        public static TAccumulate AggregateList<TAccumulate>([NotNull] this IExecutionContext executionContext, [NotNull] Term list,
            [NotNull] TAccumulate seed, [NotNull] Func<TAccumulate, Term, TAccumulate> func)
            where TAccumulate : class
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(list, nameof(list));
            Always.RequiresNotNull(seed, nameof(seed));
            Always.RequiresNotNull(func, nameof(func));

            // The two callbacks handle the non-list cases: the first runs when a variable is met
            // where a list cell or the empty list is expected, the second when a non-list tail is
            // met. Each raises the matching Prolog error, so the null they return is never reached
            // in practice.
            return list.AggregateList(seed, func,
                term =>
                {
                    executionContext.InstantiationError();
                    return null;
                },
                (s, term) =>
                {
                    // The error names the whole list as culprit, not the offending tail, so the
                    // reported term is what the caller passed in.
                    executionContext.TypeError(ValidTypes.List, list);
                    return null;
                });
        }

        /// <summary>
        /// Calls a goal represented by a Prolog term.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="goal">
        /// The goal.
        /// </param>
        /// <returns>
        /// The sequence of solutions.
        /// </returns>
        [NotNull]
        [Throws(typeof(PrologException))]
        public static IEnumerable<Solution> CallGoal([NotNull] this IExecutionContext executionContext, [NotNull] Term goal)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(goal, nameof(goal));

            return executionContext.Engine.Call(goal, executionContext);
        }

        /// <summary>
        /// Converts a Prolog list of characters to a string.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="list">
        /// A Prolog list of characters.
        /// </param>
        /// <returns>
        /// A string with all characters from the list if the assignment succeeded;
        /// <c>null</c> if it failed.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(PrologException))]
        public static string AtomFromChars([NotNull] this IExecutionContext executionContext, [NotNull] Term list)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(list, nameof(list));

            // The seed is the empty string, so an empty Prolog list yields "" rather than null.
            // Returning null from the callback signals failure and makes the whole result null;
            // each step builds a new string, so long lists cost quadratic copying.
            return executionContext.AggregateList(list, "", (s, term) =>
                {
                    // GetCharValue raises an instantiation or type error on a bad element, so the
                    // false branch here only passes failure up.
                    if (!executionContext.GetCharValue(term, out char character))
                        return null;
                    // For example, the list [a,b] gives "" then "a" then "ab".
                    return s + character.ToString();
                });
        }

        /// <summary>
        /// Checks that the value represented by a Prolog term is not a variable (uninstantiated).
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="argument">
        /// A Prolog term representing the value that is being checked whether it is not a variable.
        /// </param>
        /// <returns>
        /// <c>true</c> if the value is not a variable; otherwise, <c>false</c> meaning
        /// that the failure action should be performed.
        /// </returns>
        /// <seealso cref="GetAtomName(IExecutionContext,Term,out string)"/>
        [Throws(typeof(PrologException))]
        public static bool CheckArgumentInstantiated([NotNull] this IExecutionContext executionContext, [NotNull] Term argument)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(argument, nameof(argument));

            // The error helpers raise and do not return, so the second operand only serves to make
            // the expression compile; the method returns true or throws.
            return (! argument.IsVariable) || (executionContext.InstantiationError() is { })
                ? true : false; // Never reached
        }

        /// <summary>
        /// Prepares a Prolog <see cref="Solution" /> reporting that a CLR object used was not a valid object.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="exception">
        /// The CLR exception.
        /// </param>
        /// <returns>
        /// The Prolog <see cref="Solution" /> representing the <c>clr_error(...)</c> error.
        /// </returns>
        [CanBeNull]
        [ItemNotNull]
        [Throws(typeof(PrologException))]
        public static Solution ClrError([NotNull] this IExecutionContext executionContext, [NotNull] object exception)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(exception, nameof(exception));

            // RaiseError is expected to throw a PrologException, which is why every helper of this
            // kind ends with an unreachable null return.
            executionContext.RaiseError(ErrorTerms.ClrError(exception));
            return null; // Never reached
        }

        /// <summary>
        /// Prepares a Prolog <see cref="Solution" /> reporting that a Prolog object was not found.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="objectType">
        /// The type of the object.
        /// </param>
        /// <param name="culprit">
        /// A Prolog term representing the culprit (the object that caused the failure).
        /// </param>
        /// <returns>
        /// The Prolog <see cref="Solution" /> representing the <c>existence_error(...)</c> error.
        /// </returns>
        [CanBeNull]
        [ItemNotNull]
        [Throws(typeof(PrologException))]
        public static Solution ExistenceError([NotNull] this IExecutionContext executionContext, [NotNull] Atom objectType,
            [NotNull] Term culprit)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(objectType, nameof(objectType));
            Always.RequiresNotNull(culprit, nameof(culprit));

            executionContext.RaiseError(ErrorTerms.ExistenceError(objectType, culprit));
            return null; // Never reached
        }

        /// <summary>
        /// Prepares a Prolog <see cref="Solution" /> reporting that a Prolog object was not found.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="objectType">
        /// The type of the object.
        /// </param>
        /// <param name="term">
        /// A Prolog term in which the culprit resides.
        /// </param>
        /// <param name="culprit">
        /// A Prolog term representing the culprit (the object that caused the failure).
        /// </param>
        /// <returns>
        /// The Prolog <see cref="Solution" /> representing the <c>existence_error(...)</c> error.
        /// </returns>
        [CanBeNull]
        [ItemNotNull]
        public static Solution ExistenceError([NotNull] this IExecutionContext executionContext, [NotNull] Atom objectType,
            [NotNull] Term term, [NotNull] Term culprit)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(objectType, nameof(objectType));
            Always.RequiresNotNull(term, nameof(term));
            Always.RequiresNotNull(culprit, nameof(culprit));

            executionContext.RaiseError(ErrorTerms.ExistenceError(objectType, term, culprit));
            return null; // Never reached
        }

        /// <summary>
        /// Prepares a Prolog <see cref="Solution" /> reporting that the value of the term is outside
        /// of the valid domain.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="validDomain">
        /// The valid domain.
        /// </param>
        /// <param name="culprit">
        /// A Prolog term representing the culprit (the object that caused the failure).
        /// </param>
        /// <returns>
        /// The Prolog <see cref="Solution" /> representing the <c>domain_error(...)</c> error.
        /// </returns>
        [CanBeNull]
        [ItemNotNull]
        [Throws(typeof(PrologException))]
        public static Solution DomainError([NotNull] this IExecutionContext executionContext, [NotNull] Atom validDomain,
            [NotNull] Term culprit)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(validDomain, nameof(validDomain));
            Always.RequiresNotNull(culprit, nameof(culprit));

            executionContext.RaiseError(ErrorTerms.DomainError(validDomain, culprit));
            return null; // Never reached
        }

        /// <summary>
        /// Evaluates the result of an arithmetical expression represented as a Prolog term.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="term">
        /// A Prolog term representing the arithmetical expression.
        /// </param>
        /// <returns>
        /// A Prolog term; or <c>null</c> if the failure action should be performed.
        /// </returns>
        [CanBeNull]
        public static Term EvaluateTerm([NotNull] this IExecutionContext executionContext, [NotNull] Term term)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(term, nameof(term));

            return executionContext.Engine.Evaluator.Evaluate(term, executionContext);
        }

        /// <summary>
        /// Prepares a Prolog <see cref="Solution" /> reporting that an evaluation error occured.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="evaluationError">
        /// The evaluation error.
        /// </param>
        /// <returns>
        /// The Prolog <see cref="Solution" /> representing the <c>evaluation_error(...)</c> error.
        /// </returns>
        [CanBeNull]
        [ItemNotNull]
        [Throws(typeof(PrologException))]
        public static Solution EvaluationError([NotNull] this IExecutionContext executionContext, [NotNull] Atom evaluationError)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(evaluationError, nameof(evaluationError));

            executionContext.RaiseError(ErrorTerms.EvaluationError(evaluationError));
            return null; // Never reached
        }

        /// <summary>
        /// Gets the name of an atom represented by a Prolog term.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="argument">
        /// A Prolog term containing the atom.
        /// </param>
        /// <param name="atomName">
        /// When this method returns, contains a <see cref="System.String" /> with the atom name if the conversion
        /// succeeded or <c>null</c> if the conversion failed. This parameter is passed uninitialized.
        /// </param>
        /// <returns>
        /// <c>true</c> if the conversion succeeded; otherwise, <c>false</c> meaning
        /// that the failure action should be performed.
        /// </returns>
        [Throws(typeof(PrologException))]
        public static bool GetAtomName([NotNull] this IExecutionContext executionContext, [NotNull] Term argument,
            [CanBeNull] out string atomName)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(argument, nameof(argument));

            // Uses the atom type as the expected type, so a non-atom argument reports
            // type_error(atom, ...).
            return executionContext.GetAtomName(argument, ValidTypes.Atom, out atomName);
        }

        /// <summary>
        /// Gets the name of an atom represented by a Prolog term.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="argument">
        /// A Prolog term containing the atom.
        /// </param>
        /// <param name="validType">
        /// The name of a valid type of the argument.
        /// </param>
        /// <param name="atomName">
        /// When this method returns, contains a <see cref="System.String" /> with the atom name if the conversion
        /// succeeded or <c>null</c> if the conversion failed. This parameter is passed uninitialized.
        /// </param>
        /// <returns>
        /// <c>true</c> if the conversion succeeded; otherwise, <c>false</c> meaning
        /// that the failure action should be performed.
        /// </returns>
        [Throws(typeof(PrologException))]
        public static bool GetAtomName([NotNull] this IExecutionContext executionContext, [NotNull] Term argument,
            [NotNull] Atom validType,
            [CanBeNull] out string atomName)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(argument, nameof(argument));
            Always.RequiresNotNull(validType, nameof(validType));

            // Set before any check so the out parameter is null on every path that leaves without
            // success.
            atomName = null;
            if (argument.IsVariable)
                return executionContext.InstantiationError() is { }
                    ? true : false; // Never reached
            // TryGetAtomName fills atomName on success; on a non-atom the type error throws, so
            // false is never actually returned.
            return argument.TryGetAtomName(out atomName)
                ? true : executionContext.TypeError(validType, argument) is { }
                    ? true : false; // Never reached
        }

        /// <summary>
        /// Gets the character value of a character that is represented by a Prolog term.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="term">
        /// A Prolog term with represents a character.
        /// </param>
        /// <param name="character">
        /// When this method returns, contains the character if the conversion succeeded,
        /// or zero if the conversion failed. This parameter is passed uninitialized.
        /// </param>
        /// <returns>
        /// <c>true</c> if the value represented a character; otherwise, <c>false</c> meaning
        /// that the failure action should be performed.
        /// </returns>
        [Throws(typeof(PrologException))]
        public static bool GetCharValue([NotNull] this IExecutionContext executionContext, [NotNull] Term term,
            out char character)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(term, nameof(term));

            // The variable check comes first so an unbound argument gives an instantiation error
            // rather than a type error about characters.
            character = default(char);
            if (term.IsVariable)
                return executionContext.InstantiationError() is { }
                    ? true : false; // Never reached
            // Passing the character type makes a non-atom report type_error(character, ...)
            // instead of type_error(atom, ...).
            if (!executionContext.GetAtomName(term, ValidTypes.Character, out string atomName))
                return false;
            // A character is an atom of exactly one UTF-16 unit; the empty atom and longer atoms
            // both raise a type error with the original term as culprit.
            if (atomName.Length != 1)
                return executionContext.TypeError(ValidTypes.Character, term) is { }
                    ? true : false; // Never reached
            character = atomName[0];
            return true;
        }

        /// <summary>
        /// Gets the .NET CLR object value represented by a Prolog term.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="argument">
        /// A Prolog term representing the CLR object that should be converted.
        /// </param>
        /// <param name="clrObjectValue">
        /// When this method returns, contains the result of the conversion if the conversion succeeded,
        /// or <c>null</c> if the conversion failed. This parameter is passed uninitialized.
        /// </param>
        /// <returns>
        /// <c>true</c> if the value represented a .NET CLR object; otherwise, <c>false</c> meaning
        /// that the failure action should be performed.
        /// </returns>
        [Throws(typeof(PrologException))]
        public static bool GetClrObjectValue([NotNull] this IExecutionContext executionContext, [NotNull] Term argument,
            [CanBeNull] out object clrObjectValue)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(argument, nameof(argument));

            clrObjectValue = null;
            // The same pattern as the other getters: variable first for instantiation_error, then
            // the typed conversion or a type error.
            if (argument.IsVariable)
                return executionContext.InstantiationError() is { }
                    ? true : false; // Never reached
            return argument.TryGetClrObjectValue(out clrObjectValue)
                ? true : executionContext.TypeError(ValidTypes.ClrObject, argument) is { }
                    ? true : false; // Never reached
        }

        /// <summary>
        /// Gets the <see cref="Compound"/> represented by a Prolog term.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="argument">
        /// A Prolog term containing the compound term.
        /// </param>
        /// <param name="compound">
        /// When this method returns, contains the <see cref="Compound"/> if the conversion succeeded,
        /// or <c>null</c> if the conversion failed. This parameter is passed uninitialized.
        /// </param>
        /// <returns>
        /// <c>true</c> if the value represented an <see cref="Compound"/>; otherwise, <c>false</c> meaning
        /// that the failure action should be performed.
        /// </returns>
        [Throws(typeof(PrologException))]
        public static bool GetCompound([NotNull] this IExecutionContext executionContext, [NotNull] Term argument,
            [CanBeNull] out Compound compound)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(argument, nameof(argument));

            compound = null;
            if (argument.IsVariable)
                return executionContext.InstantiationError() is { }
                    ? true : false; // Never reached
            return argument.TryGetCompound(out compound)
                ? true : executionContext.TypeError(ValidTypes.Compound, argument) is { }
                    ? true : false; // Never reached
        }

        /// <summary>
        /// Gets the integer value of an integer that is represented by a Prolog term.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="argument">
        /// A Prolog term which represents an integer.
        /// </param>
        /// <param name="integerValue">
        /// When this method returns, contains the integer value if the value represents an integer,
        /// zero otherwise. This parameter is passed uninitialized.
        /// </param>
        /// <returns>
        /// <c>true</c> if the value represents an integer; otherwise, <c>false</c> meaning
        /// that the failure action should be performed.
        /// </returns>
        [Throws(typeof(PrologException))]
        public static bool GetIntegerValue([NotNull] this IExecutionContext executionContext, [NotNull] Term argument,
            out long integerValue)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(argument, nameof(argument));

            // Zero is left in the out value when the conversion does not succeed.
            integerValue = default(long);
            if (argument.IsVariable)
                return executionContext.InstantiationError() is { }
                    ? true : false; // Never reached
            return argument.TryGetIntegerValue(out integerValue)
                ? true : executionContext.TypeError(ValidTypes.Integer, argument) is { }
                    ? true : false; // Never reached
        }

        /// <summary>
        /// Gets the goal expansion level for a given <see cref="IExecutionContext" />.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        public static int GetLevel([NotNull] this IExecutionContext executionContext)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Counts how many parents lie above this context; a root context has level 0, its
            // child 1, and so on.
            int level = 0;
            while (executionContext.Parent is { })
            {
                level++;
                // Reassigning the parameter is local only; the caller's reference is unchanged.
                executionContext = executionContext.Parent;
            }
            return level;
        }

        /// <summary>
        /// Gets the unifiable elements of a Prolog term list.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="argument">
        /// A Prolog term representing a list.
        /// </param>
        /// <param name="list">
        /// When this method returns, contains a <see cref="List{T}"/>, with
        /// each item in the list represented as a <see cref="Term"/>
        /// if the conversion succeeded, or <c>null</c> if the conversion failed.
        /// This parameter is passed uninitialized.
        /// </param>
        /// <returns>
        /// <c>true</c> if the value represented a list; otherwise, <c>false</c> meaning
        /// that the failure action should be performed.
        /// </returns>
        [Throws(typeof(PrologException))]
        public static bool GetList([NotNull] this IExecutionContext executionContext, [NotNull] Term argument,
            [CanBeNull][ItemNotNull] out List<Term> list)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(argument, nameof(argument));

            list = null;
            // Items are collected into a separate list and only published to the out parameter
            // after the whole chain is checked, so a partial list is never exposed.
            var resultList = new List<Term>();
            Term tail = argument;
            for (;;)
            {
                // A variable anywhere in the spine, including a partial list like [a|T], raises an
                // instantiation error.
                if (tail.IsVariable)
                    return executionContext.InstantiationError() is { }
                        ? true : false; // Never reached
                // The empty-list atom ends the walk, so [] yields an empty list and true.
                if (tail.Equals(TermAtoms.EmptyList))
                    break;
                // Any other tail, such as [a|b], is a type error reporting the whole argument as
                // culprit.
                if (!tail.HasFunctor(TermFunctors.Dot_2))
                    return executionContext.TypeError(ValidTypes.List, argument) is { }
                        ? true : false; // Never reached
                Term head = tail.GetArgument(0);
                Term tailTail = tail.GetArgument(1);
                resultList.Add(head);
                // The walk follows the tail iteratively, so long lists do not deepen the stack; a
                // cyclic term would loop forever.
                tail = tailTail;
            }
            list = resultList;
            return true;
        }

        /// <summary>
        /// Gets the double-precision floating-point number value represented by a Prolog term.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="argument">
        /// A Prolog term representing the number that should be converted.
        /// </param>
        /// <param name="floatValue">
        /// When this method returns, contains the result of the conversion if the conversion succeeded,
        /// or zero if the conversion failed. This parameter is passed uninitialized.
        /// </param>
        /// <returns>
        /// <c>true</c> if the value represents a number; otherwise, <c>false</c> meaning
        /// that the failure action should be performed.
        /// </returns>
        [Throws(typeof(PrologException))]
        public static bool GetNumberValue([NotNull] this IExecutionContext executionContext, [NotNull] Term argument,
            out double floatValue)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(argument, nameof(argument));

            floatValue = default(double);
            if (argument.IsVariable)
                return executionContext.InstantiationError() is { }
                    ? true : false; // Never reached
            return argument.TryGetNumberValue(out floatValue)
                ? true : executionContext.TypeError(ValidTypes.Number, argument) is { }
                    ? true : false; // Never reached
        }

        /// <summary>
        /// Gets the string value represented by a Prolog term.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="argument">
        /// A Prolog term representing the string that should be converted.
        /// </param>
        /// <param name="stringValue">
        /// When this method returns, contains the result of the conversion if the conversion succeeded,
        /// or <c>null</c> if the conversion failed. This parameter is passed uninitialized.
        /// </param>
        /// <returns>
        /// <c>true</c> if the value represents a string; otherwise, <c>false</c> meaning
        /// that the failure action should be performed.
        /// </returns>
        [Throws(typeof(PrologException))]
        public static bool GetStringValue([NotNull] this IExecutionContext executionContext, [NotNull] Term argument,
            [CanBeNull] out string stringValue)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(argument, nameof(argument));

            stringValue = null;
            if (argument.IsVariable)
                return executionContext.InstantiationError() is { }
                    ? true : false; // Never reached
            return argument.TryGetStringValue(out stringValue)
                ? true : executionContext.TypeError(ValidTypes.String, argument) is { }
                    ? true : false; // Never reached
        }

        /// <summary>
        /// Prepares a Prolog <see cref="Solution" /> reporting that the instantiation of the term being examined
        /// was not sufficient.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <returns>
        /// The Prolog <see cref="Solution" /> representing the <c>instantiation_error</c> error.
        /// </returns>
        [CanBeNull]
        [ItemNotNull]
        [Throws(typeof(PrologException))]
        public static Solution InstantiationError([NotNull] this IExecutionContext executionContext)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            executionContext.RaiseError(ErrorTerms.InstantiationError);
            return null; // Never reached
        }

        /// <summary>
        /// Prepares a Prolog <see cref="Solution" /> reporting that a particular operation is not permitted
        /// to be performed on the culprit.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="operation">
        /// The operation.
        /// </param>
        /// <param name="permissionType">
        /// The permission type.
        /// </param>
        /// <param name="culprit">
        /// A Prolog term representing the culprit (the object that caused the failure).
        /// </param>
        /// <returns>
        /// The Prolog <see cref="Solution" /> representing the <c>permission_error(...)</c> error.
        /// </returns>
        [CanBeNull]
        [ItemNotNull]
        [Throws(typeof(PrologException))]
        public static Solution PermissionError([NotNull] this IExecutionContext executionContext, [NotNull] Atom operation,
            [NotNull] Atom permissionType, [NotNull] Term culprit)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(operation, nameof(operation));
            Always.RequiresNotNull(permissionType, nameof(permissionType));
            Always.RequiresNotNull(culprit, nameof(culprit));

            executionContext.RaiseError(ErrorTerms.PermissionError(operation, permissionType, culprit));
            return null; // Never reached
        }

        /// <summary>
        /// Prepares a Prolog <see cref="Solution" /> reporting that a particular representation (external representation of an object)
        /// could not be created.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="representationFlag">
        /// The representation flag that could not be created.
        /// </param>
        /// <returns>
        /// The Prolog <see cref="Solution" /> representing the <c>representation_error(...)</c> error.
        /// </returns>
        [CanBeNull]
        [ItemNotNull]
        [Throws(typeof(PrologException))]
        public static Solution RepresentationError([NotNull] this IExecutionContext executionContext, [NotNull] Atom representationFlag)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(representationFlag, nameof(representationFlag));

            executionContext.RaiseError(ErrorTerms.RepresentationError(representationFlag));
            return null; // Never reached
        }

        /// <summary>
        /// Prepares a Prolog <see cref="Solution" /> reporting that there were insufficient resources (e.g. memory).
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="resource">
        /// The resource.
        /// </param>
        /// <returns>
        /// The Prolog <see cref="Solution" /> representing the <c>resource_error(...)</c> error.
        /// </returns>
        [CanBeNull]
        [ItemNotNull]
        [Throws(typeof(PrologException))]
        public static Solution ResourceError([NotNull] this IExecutionContext executionContext, [NotNull] Atom resource)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(resource, nameof(resource));

            executionContext.RaiseError(ErrorTerms.ResourceError(resource));
            return null; // Never reached
        }

        /// <summary>
        /// Prepares a Prolog <see cref="Solution" /> reporting that the scanner or the parser detected a
        /// syntax error.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="syntaxError">
        /// The syntax error.
        /// </param>
        /// <returns>
        /// The Prolog <see cref="Solution" /> representing the <c>syntax_error</c> error.
        /// </returns>
        [CanBeNull]
        [ItemNotNull]
        [Throws(typeof(PrologException))]
        public static Solution SyntaxError([NotNull] this IExecutionContext executionContext, [NotNull] Atom syntaxError)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(syntaxError, nameof(syntaxError));

            executionContext.RaiseError(ErrorTerms.SyntaxError(syntaxError));
            return null; // Never reached
        }

        /// <summary>
        /// Prepares a Prolog <see cref="Solution" /> reporting that the system has detected some sort
        /// of internal error that is probably not the result of a user action.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <returns>
        /// The Prolog <see cref="Solution" /> representing the <c>system_error</c> error.
        /// </returns>
        [CanBeNull]
        [ItemNotNull]
        [Throws(typeof(PrologException))]
        public static Solution SystemError([NotNull] this IExecutionContext executionContext)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            executionContext.RaiseError(ErrorTerms.SystemError);
            return null; // Never reached
        }

        /// <summary>
        /// Prepares a Prolog <see cref="Solution" /> reporting that the value of the term is not of the
        /// valid type.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="validType">
        /// The valid type.
        /// </param>
        /// <param name="culprit">
        /// A Prolog term representing the culprit (the object that caused the failure).
        /// </param>
        /// <returns>
        /// The Prolog <see cref="Solution" /> representing the <c>type_error(...)</c> error.
        /// </returns>
        [CanBeNull]
        [ItemNotNull]
        [Throws(typeof(PrologException))]
        public static Solution TypeError([NotNull] this IExecutionContext executionContext, [NotNull] Atom validType, [NotNull] Term culprit)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(validType, nameof(validType));
            Always.RequiresNotNull(culprit, nameof(culprit));

            executionContext.RaiseError(ErrorTerms.TypeError(validType, culprit));
            return null; // Never reached
        }

        /// <summary>
        /// Unifies two Prolog terms.
        /// </summary>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// </param>
        /// <param name="first">
        /// The first Prolog term.
        /// </param>
        /// <param name="second">
        /// The second Prolog term.
        /// </param>
        [CanBeNull]
        [ItemNotNull]
        public static Solution Unify([NotNull] this IExecutionContext executionContext, [NotNull] Term first,
            [NotNull] Term second)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            Always.RequiresNotNull(first, nameof(first));
            Always.RequiresNotNull(second, nameof(second));

            // The occurs check is off, so a variable can be bound to a term containing itself; the
            // result comes straight from Term.Unify.
            return Term.Unify(first, second, OccursCheckFlag.False);
        }
    }
}
