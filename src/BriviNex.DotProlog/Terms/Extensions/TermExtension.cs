using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.DotProlog.Terms.Extensions
{
    /// <summary>
    /// Contains extension methods for the <see cref="Term" /> class.
    /// </summary>
    public static class TermExtension
    {
        /// <summary>Aggregates elements in a Prolog list.</summary>
        /// <typeparam name="TAccumulate">The type of the accumulator.</typeparam>
        /// <param name="list">A list.</param>
        /// <param name="seed">The initial accumulator value.</param>
        /// <param name="func">An accumulator function.</param>
        /// <param name="partialFunc">A partial list function.</param>
        /// <param name="errorFunc">An error function.</param>
        /// <returns>Aggregated list value; <c>null</c> if <paramref name="func" /> returns <c>null</c> at some stage.</returns>
        [CanBeNull]
        public static TAccumulate AggregateList<TAccumulate>(
            [NotNull] this Term list,
            [NotNull] TAccumulate seed, 
            [NotNull] Func<TAccumulate, Term, TAccumulate> func, [NotNull] Func<TAccumulate, TAccumulate> partialFunc,
            [NotNull] Func<TAccumulate, Term, TAccumulate> errorFunc)
            where TAccumulate : class
        {
            Always.RequiresNotNull(list, nameof(list));
            Always.RequiresNotNull(seed, nameof(seed));
            Always.RequiresNotNull(func, nameof(func));
            Always.RequiresNotNull(partialFunc, nameof(partialFunc));
            Always.RequiresNotNull(errorFunc, nameof(errorFunc));

            var accumulator = seed;
            // Each callback below folds into the captured accumulator, so the next call always
            // sees the latest value. A null from any callback makes its wrapper return false. That
            // stops the walk at once and turns the whole result into null, discarding whatever was
            // accumulated so far.
            var result = ProcessList(
                list,
                term =>
                {
                    var funcResult = func(accumulator, term);
                    if (funcResult == null)
                        return false;
                    accumulator = funcResult;
                    return true;
                },
                () =>
                {
                    var partialResult = partialFunc(accumulator);
                    if (partialResult == null)
                        return false;
                    accumulator = partialResult;
                    return true;
                },
                term =>
                {
                    var funcResult = errorFunc(accumulator, term);
                    if (funcResult == null)
                        return false;
                    accumulator = funcResult;
                    return true;
                }
            );
            // For the empty list no callback runs and the seed comes back unchanged. For [a, b |
            // T], func runs for a, then for b, then partialFunc runs once.
            return result ? accumulator : null;
        }

        /// <summary>
        /// Determines whether the given term as a subterm contains a variable.
        /// 
        /// <para>The <b>Contains</b> method checks whether the given term as a subterm contains a variable.
        /// 
        /// This includes the case that the <i>term</i> is equal to the variable.</para>
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="variable">The variable.</param>
        /// <returns><c>true</c> if the <i>term</i> as a subterm contains a <i>variable</i>, <c>false</c> otherwise.</returns>
        public static bool Contains([NotNull] this Term term, [NotNull] Variable variable)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.RequiresNotNull(variable, nameof(variable));

            // A variable term ends the search here, and its arguments are never inspected. The
            // comparison uses the dereferenced term, the same form that GetVariable returns.
            if (term.IsVariable)
                return variable == (Variable) term.Dereference();

            // Recursion depth follows nesting depth, and a list of n elements nests n levels
            // through its tail. Any stops at the first argument that contains the variable. A term
            // with no arguments gives false.
            return term.Arguments.Any(arg => arg.Contains(variable));
        }

        /// <summary>
        /// Gets an argument by its index.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="index">The zero-based index of the argument.</param>
        /// <returns>The argument.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><i>Term</i> is neither a constant nor a compound (see <see cref="Term.IsConstant" /> and <see cref="Term.IsCompound" />).</exception>
        /// <exception cref="ArgumentOutOfRangeException"><i>index</i> is negative or not less than the number of arguments as given by the <see cref="Term.Arity" /> property.</exception>
        [NotNull]
        public static Term GetArgument([NotNull] this Term term, int index)
        {
            Always.RequiresNotNull(term, nameof(term));
            // Prolog sees an atom as a compound of arity zero; we'll simply accept it for convenience.
            Always.Requires(term.IsConstant || term.IsCompound, $"Term is neither a constant nor a compound.");

            // An atom passes the check above, but with arity zero it has no index that lies within
            // range.
            return term.Arguments[index];
        }

        /// <summary>
        /// Gets the dereferenced term as an atom.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>The dereferenced term as an atom.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is not an atom (see <see cref="Term.IsAtom" />).</exception>
        [NotNull]
        public static Atom GetAtom([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.Requires(term.IsAtom, $"Term is not an atom.");

            return (Atom) term.Dereference();
        }

        /// <summary>
        /// Gets the atom name of the dereferenced term.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <exception cref="ArgumentException"><i>Term</i> is not an atom (see <see cref="Term.IsAtom" />).</exception>
        /// <returns>The string with the atom name.</returns>
        [NotNull]
        public static string GetAtomName([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.Requires(term.IsAtom, $"Term is not an atom.");

            return term.GetAtom().Name;
        }

        /// <summary>
        /// Gets the dereferenced term as a CLR object.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>The dereferenced term as a CLR object.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><i>Term</i> is not a CLR object (see <see cref="Term.IsClrObject" />).</exception>
        [NotNull]
        public static ClrObject GetClrObject([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.Requires(term.IsClrObject, $"Term is not a CLR object.");

            return (ClrObject) term.Dereference();
        }

        /// <summary>
        /// Gets the value of a dereferenced CLR object.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>Value of the <i>term</i>.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><i>Term</i> is not a CLR object (see <see cref="Term.IsClrObject" />).</exception>
        [CanBeNull]
        public static object GetClrObjectValue([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.Requires(term.IsClrObject, $"Term is not a CLR object.");

            return term.GetClrObject().Value;
        }

        /// <summary>
        /// Gets the dereferenced term as a compound.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>The dereferenced term as a compound.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is not a compound (see <see cref="Term.IsCompound" />).</exception>
        [NotNull]
        public static Compound GetCompound([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.Requires(term.IsCompound, $"Term is not a compound.");

            return (Compound) term.Dereference();
        }

        /// <summary>
        /// Gets the dereferenced term as a float.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>The dereferenced term as a float.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is not a float (see <see cref="Term.IsFloat" />).</exception>
        [NotNull]
        public static PFloat GetFloat([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.Requires(term.IsFloat, $"Term is not a float.");

            return (PFloat) term.Dereference();
        }

        /// <summary>
        /// Gets the value of a dereferenced float.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>Value of the <i>term</i>.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is not a float (see <see cref="Term.IsFloat" />).</exception>
        public static double GetFloatValue([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.Requires(term.IsFloat, $"Term is not a float.");

            return term.GetFloat().Value;
        }

        /// <summary>
        /// Gets the dereferenced term as an integer.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>The dereferenced term as an integer.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is not an integer (see <see cref="Term.IsInteger" />).</exception>
        [NotNull]
        public static PInteger GetInteger([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.Requires(term.IsInteger, $"Term is not an integer.");

            return (PInteger) term.Dereference();
        }

        /// <summary>
        /// Gets the value of a dereferenced integer.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>Value of the <i>term</i>.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is not an integer (see <see cref="Term.IsInteger" />).</exception>
        public static long GetIntegerValue([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.Requires(term.IsInteger, $"Term is not an integer.");

            return term.GetInteger().Value;
        }

        /// <summary>
        /// Gets the value of the dereferenced term as a number.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>Value of the <i>term</i>.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is not a number (see <see cref="Term.IsNumber" />).</exception>
        public static double GetNumberValue([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.Requires(term.IsNumber, $"Term is not a number.");

            if (term.IsInteger)
                return term.GetIntegerValue();
            if (term.IsFloat)
                return term.GetFloatValue();
            return 0.0;
        }

        /// <summary>
        /// Gets the dereferenced term as a string.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>The dereferenced term as a string.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is not a string (see <see cref="Term.IsString" />).</exception>
        [NotNull]
        public static PString GetString([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.Requires(term.IsString, $"Term is not a string.");

            return (PString) term.Dereference();
        }

        /// <summary>
        /// Gets the value of a dereferenced string.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>Value of the <i>term</i>.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is not a string (see <see cref="Term.IsString" />).</exception>
        [NotNull]
        public static string GetStringValue([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.Requires(term.IsString, $"Term is not a string.");

            return term.GetString().Value;
        }

        /// <summary>
        /// Gets the dereferenced term as a variable.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>The dereferenced term as a variable.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is not a variable (see <see cref="Term.IsVariable" />).</exception>
        [NotNull]
        public static Variable GetVariable([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.Requires(term.IsVariable, $"Term is not a variable.");

            return (Variable) term.Dereference();
        }

        /// <summary>
        /// Determines whether a functor of a dereferenced term is the same as the specified functor name and arity.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="atom">The atom denoting functor name.</param>
        /// <param name="arity">The arity to check.</param>
        /// <returns><c>true</c> if the <i>term</i>&apos;s functor is the same as the specified name and arity, <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><i>Arity</i> is negative (see <see cref="Functor.IsValidArity" />).</exception>
        public static bool HasFunctor([NotNull] this Term term, [NotNull] Atom atom, int arity)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.RequiresNotNull(atom, nameof(atom));
            // Arity is validated before the term is examined, so an invalid arity throws even for
            // a term that has no functor.
            Always.Requires<ArgumentOutOfRangeException>(Functor.IsValidArity(arity), nameof(arity));

            var functor = term.Functor;
            // A term without a functor never matches any name and arity.
            if (functor == null)
                return false;
            // Both the name and the arity must agree, so foo/1 does not match foo/2.
            return functor.Arity == arity && functor.Atom == atom;
        }

        /// <summary>
        /// Determines whether a functor of a dereferenced term is the same as the specified functor.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="functor">The functor to check.</param>
        /// <returns><c>true</c> if the <i>term</i>&apos;s functor is the same as the specified functor, <c>false</c> otherwise.</returns>
        public static bool HasFunctor([NotNull] this Term term, [NotNull] Functor functor)
        {
            Always.RequiresNotNull(term, nameof(term));
            Always.RequiresNotNull(functor, nameof(functor));

            // In the WAM, the [] constant is implemented as an atom, not as a compound. Nevertheless, in this
            // class we will assume that any list has a functor "./2".  This is needed for convenience.
            //
            if (!term.IsSymbolic)
                return false;

            // Only symbolic terms get this far. Every other term returns false before Functor is
            // read.
            return term.Functor == functor;
        }

        /// <summary>
        /// Determines whether the dereferenced term is a list.
        /// 
        /// <para>The <b>IsList</b> checks whether the dereferenced term is a list.
        /// 
        /// Nevertheless, it may be a partial list having an uninstantiated variable at the end.</para>
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns><c>true</c> if the dereferenced <i>term</i> is a list, <c>false</c> otherwise.</returns>
        public static bool IsList([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));

            // Any other empty list syntax will give an error when parsing.
            if (term.IsAtom && term.GetAtom() == TermAtoms.EmptyList)
            {
                // The empty list counts as a list here even though it has no ./2 functor.
                return true;
            }
            // Only the outermost cell is checked, so a partial list [a|T] and an improper one such
            // as [a|b] also yield true.
            if (term.HasFunctor(TermFunctors.Dot_2))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Processes elements in a Prolog list.
        /// 
        /// The method processes each element of a Prolog list, using a processing delegate the caller supplies.
        /// </summary>
        /// <param name="list">A list.</param>
        /// <param name="process">A delegate to be called for every element of the list.</param>
        /// <param name="partialProcess">A delegate to be called for a partial list (ending in a variable).</param>
        /// <param name="errorProcess">A delegate to be called for an error (a list not ending either in a variable nor an empty list).</param>
        /// <returns><c>true</c> if the process went successfully to the end (not breaking by a <c>false</c> of a delegate), otherwise <c>false</c>.</returns>
        public static bool ProcessList(
            [NotNull] this Term list,
            [NotNull] Func<Term, bool> process, [NotNull] Func<bool> partialProcess,
            [NotNull] Func<Term, bool> errorProcess)
        {
            Always.RequiresNotNull(list, nameof(list));
            Always.RequiresNotNull(process, nameof(process));
            Always.RequiresNotNull(partialProcess, nameof(partialProcess));
            Always.RequiresNotNull(errorProcess, nameof(errorProcess));

            for (;;)
            {
                // The variable test comes first so that an unbound tail goes to partialProcess
                // instead of being reported through errorProcess.
                if (list.IsVariable)
                {
                    if (!partialProcess())
                        return false;
                    break;
                }
                // Nevertheless, "[]/0" does not have the structure of a list, since it is not of the form '[|]'(_LIST_HEAD, _LIST_REST).
                // We assume that '[]' is represented as atom for the purpose of this method.
                if (list.Equals(TermAtoms.EmptyList))
                {
                    // A proper list ends here without calling partialProcess or errorProcess.
                    break;
                }
                if (!list.HasFunctor(TermFunctors.Dot_2))
                {
                    // The non-list tail itself is passed, e.g. b for [a|b], after the earlier
                    // elements have already gone to process. A true from this delegate still lets
                    // the method return true.
                    if (!errorProcess(list))
                        return false;

                    break;
                }
                var head = list.GetArgument(0);
                var tail = list.GetArgument(1);
                // Elements reach process head first, in list order. A false stops the walk before
                // the tail is examined.
                if (!process(head))
                    return false;
                // Walking by reassignment keeps the stack depth constant however long the list is.
                list = tail;
            }
            return true;
        }

        /// <summary>
        /// Gets the atom name of the dereferenced term.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="atomName">When a method returns true, the atom name of an atom.</param>
        /// <returns><c>true</c> if <i>Term</i> is an atom, <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is null.</exception>
        public static bool TryGetAtomName([NotNull] this Term term, [CanBeNull] out string atomName)
        {
            Always.RequiresNotNull(term, nameof(term));

            if (term.IsAtom)
            {
                atomName = term.GetAtomName();
                return true;
            }
            // On false the out value is null, not an empty string.
            atomName = null;
            return false;
        }

        /// <summary>
        /// Gets the value of a dereferenced CLR object.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="clrObjectValue">When a method returns true, the value of the CLR object.</param>
        /// <returns><c>true</c> if <i>Term</i> is a CLR object, <c>false</c> otherwise.</returns>
        public static bool TryGetClrObjectValue([NotNull] this Term term, [CanBeNull] out object clrObjectValue)
        {
            Always.RequiresNotNull(term, nameof(term));

            if (term.IsClrObject)
            {
                clrObjectValue = term.GetClrObjectValue();
                return true;
            }
            clrObjectValue = null;
            return false;
        }

        /// <summary>
        /// Gets the dereferenced term as a compound.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="compound">When a method returns true, the dereferenced term as a compound.</param>
        /// <returns><c>true</c> if <i>Term</i> is a compound, <c>false</c> otherwise.</returns>
        public static bool TryGetCompound([NotNull] this Term term, [CanBeNull] out Compound compound)
        {
            Always.RequiresNotNull(term, nameof(term));

            if (term.IsCompound)
            {
                compound = term.GetCompound();
                return true;
            }
            compound = null;
            return false;
        }

        /// <summary>
        /// Gets the value of a dereferenced term as a float.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="floatValue">When a method returns true, the value of the term.</param>
        /// <returns><c>true</c> if <i>Term</i> is a float, <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is null.</exception>
        public static bool TryGetFloatValue([NotNull] this Term term, out double floatValue)
        {
            Always.RequiresNotNull(term, nameof(term));

            if (term.IsFloat)
            {
                floatValue = term.GetFloatValue();
                return true;
            }
            // On false the out value is 0.0, which can only be told apart from a real float zero
            // by the return value.
            floatValue = 0.0;
            return false;
        }

        /// <summary>
        /// Gets the dereferenced term as an integer.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="integerValue">When a method returns true, the value of the term.</param>
        /// <returns><c>true</c> if <i>Term</i> is an integer, <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is null.</exception>
        public static bool TryGetIntegerValue([NotNull] this Term term, out long integerValue)
        {
            Always.RequiresNotNull(term, nameof(term));

            if (term.IsInteger)
            {
                integerValue = term.GetIntegerValue();
                return true;
            }
            // On false the out value is 0, which can only be told apart from a real integer zero
            // by the return value.
            integerValue = 0;
            return false;
        }

        /// <summary>
        /// Gets the value of a dereferenced term as a number.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="floatValue">When a method returns true, the value of the term.</param>
        /// <returns><c>true</c> if <i>Term</i> is an integer or a float, <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is null.</exception>
        public static bool TryGetNumberValue([NotNull] this Term term, out double floatValue)
        {
            Always.RequiresNotNull(term, nameof(term));

            if (term.IsInteger)
            {
                // This is the same widening as in GetNumberValue, exact only for integers up to
                // magnitude 2^53.
                floatValue = term.GetIntegerValue();
                return true;
            }
            if (term.IsFloat)
            {
                floatValue = term.GetFloatValue();
                return true;
            }
            floatValue = 0.0;
            return false;
        }

        /// <summary>
        /// Gets the value of a dereferenced term as a string.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="stringValue">When a method returns true, the value of the term.</param>
        /// <returns><c>true</c> if <i>Term</i> is a string, <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is null.</exception>
        public static bool TryGetStringValue([NotNull] this Term term, [CanBeNull] out string stringValue)
        {
            Always.RequiresNotNull(term, nameof(term));

            if (term.IsString)
            {
                stringValue = term.GetStringValue();
                return true;
            }
            stringValue = null;
            return false;
        }

        /// <summary>
        /// Gets the dereferenced term as a variable.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="variable">When a method returns true, the dereferenced term as a variable.</param>
        /// <returns><c>true</c> if <i>Term</i> is a variable, <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentException"><i>Term</i> is null.</exception>
        public static bool TryGetVariable([NotNull] this Term term, [CanBeNull] out Variable variable)
        {
            Always.RequiresNotNull(term, nameof(term));

            if (term.IsVariable)
            {
                variable = term.GetVariable();
                return true;
            }
            variable = null;
            return false;
        }

        /// <summary>
        /// Gets the collection of variables in the term.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <returns>Sequence of variables.</returns>
        [NotNull]
        public static IEnumerable<Variable> Variables([NotNull] this Term term)
        {
            Always.RequiresNotNull(term, nameof(term));

            // A fresh set is made for each public call, so separate calls never share visited
            // terms.
            return term.Variables(new HashSet<Term>(ReferenceEqualityComparer<Term>.Default));
        }

        /// <summary>
        /// Gets the collection of variables in the term, keeping track of already visited terms to avoid
        /// infinite recursion.
        /// </summary>
        /// <param name="term">The term.</param>
        /// <param name="visitedTermSet">The visited term set.</param>
        /// <returns>Sequence of variables.</returns>
        [NotNull]
        private static IEnumerable<Variable> Variables(
            [NotNull] this Term term,
            [NotNull, ItemNotNull] ISet<Term> visitedTermSet)
        {
            // The set compares by reference. A term object shared at several places yields its
            // variables only once, but two separate yet equal subterms are each walked.
            if (visitedTermSet.Contains(term))
                return Array.Empty<Variable>();
            // The term is marked before the variable test, so a variable object reached twice
            // through the same reference is returned once.
            visitedTermSet.AddNew(term);

            if (term.TryGetVariable(out var variable))
            {
                return new[] { variable };
            }
            if (term.TryGetCompound(out var compound))
            {
                // SelectMany is lazy, so the arguments are visited and added to the shared set
                // only as the caller enumerates the result. The top-level term itself is marked
                // when the method is called.
                return compound.Arguments.SelectMany(argument => argument.Variables(visitedTermSet));
            }
            return Array.Empty<Variable>();
        }
    }
}
