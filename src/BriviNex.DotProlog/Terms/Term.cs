using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Terms {
/// <summary>
/// Represents a Prolog term (syntactic unit in Prolog programs).
/// </summary>
[Serializable]
public abstract class Term : IComparable<Term> {
    // INTERFACE //

    /// <summary>
    /// Gets the type of term.
    /// </summary>
    [Pure]
    public abstract TermType TermType { get; }

    #region Overridden members

    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to the current one.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    [MustUseReturnValue]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "OK to use on nulls.")]
    public abstract override bool Equals(object obj);

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    [MustUseReturnValue]
    public abstract override int GetHashCode();

    #endregion Overridden members

    #region Comparison, equality

    /// <summary>
    /// Determines the sort order of two terms.
    /// </summary>
    /// <param name="left">The first term.</param>
    /// <param name="right">The second term.</param>
    public static int Compare([CanBeNull] Term? left, [CanBeNull] Term? right) {
        // The same reference, including both null, compares equal before any null check runs.
        if (ReferenceEquals(left, right)) {
            return 0;
        }
        // A null term sorts before every non-null term.
        if (left is null) {
            return -1;
        }
        if (right is null) {
            return 1;
        }
        return left.CompareTo(right);
    }

    /// <summary>
    /// Creates a list of variable bindings that make the two arguments syntactically equivalent.
    /// If the arguments can not be made equivalent, the method returns <c>null</c>.
    /// The occur check is based on the specified <paramref name="occursCheckFlag"/>.
    /// </summary>
    /// <param name="first">First term to unify.</param>
    /// <param name="second">Second term to unify.</param>
    /// <param name="occursCheckFlag">The flag specifying how the occur check should be performed.</param>
    /// <returns>If the two terms can be unified, returns one possible solution (as a list of variables bound to values).
    /// If the terms can not be unified, returns <c>null</c>.</returns>
    [CanBeNull]
    [ItemNotNull]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Complex problem.")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used in closures.")]
    public static Solution? Unify([NotNull] Term first, [NotNull] Term second, OccursCheckFlag occursCheckFlag) {
        Always.RequiresNotNull(first, nameof(first));
        Always.RequiresNotNull(second, nameof(second));

        // Unification recurses once per nesting level through UnifyLists. This throws
        // InsufficientExecutionStackException on very deep terms instead of letting the process
        // die from a stack overflow.
        RuntimeHelpers.EnsureSufficientExecutionStack();

        // Bound variables are followed to what they stand for. After this, a term that reports
        // IsVariable is an unbound variable at the end of its chain.
        first = first.Dereference();
        second = second.Dereference();

        // The same term, or two variables already bound to the same thing, unify with no new
        // bindings.
        if (ReferenceEquals(first, second)) {
            return Solution.Empty;
        }

        // Two constants unify only if they are equal. No variable is involved, so the result is
        // either empty or null.
        if (first.IsConstant && second.IsConstant) {
            Atomic firstAtomic = first.Constant!;
            Atomic secondAtomic = second.Constant!;

            return
                !firstAtomic.Equals(secondAtomic)
                    ? null // No unification possible
                    : Solution.Empty;
        }

        if (first.IsVariable) {
            // Two unbound variables are both bound to one fresh variable rather than to each
            // other. Both bindings are returned, so undoing the solution unbinds both.
            if (second.IsVariable) {
                // Create a new variable
                Variable variable = new();
                // Bind both
                return new Solution {
                    ((Variable) first).Bind(variable),
                    ((Variable) second).Bind(variable),
                };
            }

            // After dereferencing, first is unbound, so the binding lands on first itself.
            return BindVariable((Variable) first, second, occursCheckFlag);
        }

        if (second.IsVariable) {
            return BindVariable((Variable) second, first, occursCheckFlag);
        }

        if (first.IsCompound && second.IsCompound) {
            Compound firstCompound = first.GetCompound();
            Compound secondCompound = second.GetCompound();

            // The functor carries both name and arity, so f(a) against f(a, b) fails here before
            // the argument lists are compared.
            if (firstCompound.Functor != secondCompound.Functor) {
                return null;
            }

            return UnifyLists(firstCompound.Arguments, secondCompound.Arguments, occursCheckFlag);
        }

        // Any remaining mix, such as a constant against a compound, never unifies.
        return null;
    }

    /// <summary>
    /// Compares one <see cref="Term"/> against another for inequality - deals correctly with <c>null</c> references too.
    /// </summary>
    /// <param name="left">The first term.</param>
    /// <param name="right">The second term.</param>
    public static bool operator !=([CanBeNull] Term? left, [CanBeNull] Term? right) => !(left == right);

    /// <summary>
    /// Compares one <see cref="Term"/> against another for sorting - deals correctly with <c>null</c> references too.
    /// </summary>
    /// <param name="left">The first term.</param>
    /// <param name="right">The second term.</param>
    public static bool operator <([CanBeNull] Term? left, [CanBeNull] Term? right) => Term.Compare(left, right) < 0;

    /// <summary>
    /// Compares one <see cref="Term"/> against another for equality - deals correctly with <c>null</c> references too.
    /// </summary>
    /// <param name="left">The first term.</param>
    /// <param name="right">The second term.</param>
    public static bool operator ==([CanBeNull] Term? left, [CanBeNull] Term? right) => 
        left is null ? right is null : left.Equals(right);

    /// <summary>
    /// Compares one <see cref="Term"/> against another for sorting - deals correctly with <c>null</c> references too.
    /// </summary>
    /// <param name="left">The first term.</param>
    /// <param name="right">The second term.</param>
    public static bool operator >([CanBeNull] Term? left, [CanBeNull] Term? right) => Term.Compare(left, right) > 0;

    /// <summary>
    /// Binds a variable to a term, optionally applying the occurs check. With OccursCheckFlag.True,
    /// binding X to a term containing X, e.g. X = f(X), fails with null instead of building a
    /// cyclic term. Flag values without a case here bind without checking.
    /// </summary>
    [CanBeNull]
    [ItemNotNull]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Multiple return points.")]
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "By design.")]
    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "False positive.")]
    protected static Solution? BindVariable([NotNull] Variable variable, [NotNull] Term term, OccursCheckFlag occursCheckFlag) {
        Always.RequiresNotNull(variable, nameof(variable));
        Always.RequiresNotNull(term, nameof(term));

        switch (occursCheckFlag) {
            case OccursCheckFlag.False:
                if (term.Contains(variable)) {
                    throw new NotImplementedException().SetErrorId("BriviNex.{E41CB3B4}");
                }
                break;

            case OccursCheckFlag.True:
                if (term.Contains(variable)) {
                    return null; // No unification possible
                }
                break;
        }

        // OK to bind
        return new Solution {variable.Bind(term)};
    }

    /// <summary>
    /// Unifies two argument lists pairwise, left to right, and lists of different length never
    /// unify. Either every pair unifies and all bindings come back in one solution, or nothing
    /// stays bound.
    /// </summary>
    [CanBeNull]
    [ItemNotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "False positive.")]
    protected static Solution? UnifyLists(
        [NotNull] [ItemNotNull] IList<Term> firstList, [NotNull] [ItemNotNull] IList<Term> secondList, OccursCheckFlag occursCheckFlag) {

        Always.RequiresAllNotNull(firstList, nameof(firstList));
        Always.RequiresAllNotNull(secondList, nameof(secondList));

        int count1 = firstList.Count;
        int count2 = secondList.Count;

        if (count1 != count2) {
            return null; // No unification possible
        }

        int count = count1;

        Solution result = Solution.Empty;

        for (int i = 0; i < count; i++) {
            Term element1 = firstList[i];
            Term element2 = secondList[i];

            Solution? solution = Term.Unify(element1, element2, occursCheckFlag);
            // On the first failing pair, bindings from earlier pairs are undone, so a failed
            // unification leaves no variable bound. Example: f(X, a) against f(b, c) binds X to b,
            // then a against c fails, and X is unbound again before null is returned. A failing
            // nested pair has already undone its own bindings in its own call.
            if (solution is null) {
                // Cancel all bindings so far
                result.UnbindAll();
                return null;
            }

            // Bindings accumulate in order so the caller can undo all of them from the one
            // solution.
            result.AddRange(solution);
        }

        return result;
    }

    #endregion Unification

    // IMPLEMENTATION //

    /// <summary>
    /// Gets the zero-based arguments list.
    /// </summary>
    /// <remarks>For constants, returns an empty list, for unbound variables, return <c>null</c>.</remarks>
    [Pure]
    [CanBeNull]
    [ItemNotNull()]
    public IList<Term>? Arguments => IsConstant ? Array.Empty<Term>() : IsCompound ? this.GetCompound().Arguments : null;

    /// <summary>
    /// Gets the constant represented by the term.
    /// </summary>
    [Pure]
    [CanBeNull]
    public Atomic? Constant => IsConstant ? (Atomic) Dereference() : null;

    /// <summary>
    /// Gets the functor represented by the term.
    /// </summary>
    [Pure]
    [CanBeNull]
    public Functor? Functor => IsAtom ? new Functor(this.GetAtom(), 0) : IsCompound ? new Functor(this.GetCompound().Atom, this.GetCompound().Arity) : null;

    /// <summary>
    /// Gets whether the term represents an atom.
    /// </summary>
    [Pure]
    public bool IsAtom => TermType == TermType.Atom;

    /// <summary>
    /// Gets whether the term represents a callable that can be queried as the top variable.
    /// It also checks dereferences variables; so that, for example, if X is an Atom it will return true.
    /// </summary>
    public virtual bool IsCallable => IsAtom || IsCompound;

    /// <summary>
    /// Gets whether the term represents a <see cref="ClrObject"/>.
    /// </summary>
    [Pure]
    public bool IsClrObject => TermType == TermType.ClrObject;

    /// <summary>
    /// Gets whether the term represents a <see cref="Compound"/>.
    /// </summary>
    [Pure]
    public bool IsCompound => TermType == TermType.Compound;

    /// <summary>
    /// Gets whether the term represents a constant of any known type.
    /// </summary>
    [Pure]
    public virtual bool IsConstant => false;

    /// <summary>
    /// Gets whether the term represents a <see cref="PFloat"/>.
    /// </summary>
    [Pure]
    public bool IsFloat => TermType == TermType.Float;

    /// <summary>
    /// Gets whether the term is a ground term (a term that has no free variable).
    /// </summary>
    [Pure]
    public virtual bool IsGround => true;

    /// <summary>
    /// Gets whether the term represents a <see cref="PInteger"/>.
    /// </summary>
    [Pure]
    public bool IsInteger => TermType == TermType.Integer;

    /// <summary>
    /// Gets whether the term represents a number.
    /// It also checks dereferences variables; so that, for example, if X is a <see cref="PInteger"/> it will return true.
    /// </summary>
    [Pure]
    public virtual bool IsNumber => IsInteger || IsFloat;

    /// <summary>
    /// Gets whether the term represents a <see cref="PString"/>.
    /// </summary>
    [Pure]
    public bool IsString => TermType == TermType.String;

    /// <summary>
    /// Gets whether the <see cref="Term"/> represents a symbolic representation: an atom or a compound.
    /// </summary>
    public virtual bool IsSymbolic => IsAtom || IsCompound;

    /// <summary>
    /// Gets whether the term represents a <see cref="Variable"/>.
    /// </summary>
    [Pure]
    public bool IsVariable => TermType == TermType.Variable;
    /// <summary>
    /// Dereferences the term and returns a copy of it in which the variables are replaced by new variables.
    /// </summary>
    [NotNull]
    public Term CreateRenamedCopy() {
        // Keys are compared by reference, not by Term.Equals, because a bound variable counts as
        // equal to its value. This way each variable instance maps to exactly one copy.
        var renamingDictionary = new Dictionary<Term, Term>(ReferenceEqualityComparer<Term>.Default);
        // The root is dereferenced first, so a bound variable is copied as its value instead of
        // becoming a fresh variable.
        return this.Dereference().CreateRenamedCopy(renamingDictionary);
    }

    /// <summary>
    /// Dereferences the term.
    /// </summary>
    [Pure]
    [NotNull]
    [MustUseReturnValue]
    public virtual Term Dereference() => this;

    /// <summary>
    /// Determines the sort order of this term against another.
    /// </summary>
    /// <param name="other">The other term.</param>
    [Pure]
    [MustUseReturnValue]
    public virtual int CompareTo([NotNull] Term other) {
        // The base ordering sorts by TermType enum order only. Terms of the same type compare
        // equal here, and subclasses refine that. A bound variable reports its value's type, so it
        // sorts among terms of that type.
        Always.RequiresNotNull(other, nameof(other));

        TermType termType = this.TermType;
        TermType otherTermType = other.TermType;
        return termType.CompareTo(otherTermType);
    }

    /// <summary>
    /// The default copy returns the term itself. The dictionary maps each variable met to its
    /// single copy.
    /// </summary>
    [NotNull]
    internal virtual Term CreateRenamedCopy(
        [NotNull] [ElementsNotNull] IDictionary<Term, Term> renamingDictionary) => this;
}

} // namespace BriviNex.DotProlog.Terms
