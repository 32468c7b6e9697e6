/*
 * Holds a Prolog list as a mutable sequence of element terms plus a fixed tail term, and builds
 * the matching nested ./2 compound term only when Term is read. The built term is cached in _term.
 * Add appends an element and drops the cache, so the next read builds a new chain while terms
 * handed out earlier keep their old shape. Enumeration yields the stored elements only, never the
 * tail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.DotProlog.Terms {

/// <summary>
/// Constructs a Prolog term representing a Prolog list.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class NList : INonNullEnumerable<Term> {

    // CONSTRUCTION //

    public NList() : this(new List<Term>(), DefaultTail) { }

    public NList([NotNull] [ItemNotNull] IEnumerable<Term> elements) : this(
        Always.PassThroughNonNull(elements, nameof(elements)), DefaultTail) { }

    /// <summary>
    /// ToList copies the elements, so later changes to the caller's sequence don't reach this list,
    /// and a lazy sequence such as a Select is enumerated once here.
    /// </summary>
    public NList([NotNull] [ItemNotNull] IEnumerable<Term> elements, [NotNull] Term tail) {
        Always.RequiresNotNull(elements, nameof(elements));
        Always.RequiresNotNull(tail, nameof(tail));

        this._list = elements.ToList();
        this._tail = tail;
    }

    /// <summary>
    /// With no elements, Term is the tail itself rather than a compound.
    /// </summary>
    public NList([NotNull] Term tail) : this(new List<Term>(), Always.PassThroughNonNull(tail, nameof(tail))) { }

    // INTERFACE //

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static Atom DefaultTail => TermAtoms.EmptyList;

    // IMPLEMENTATION //

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private Term? _term;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ItemNotNull]
    private readonly IList<Term> _list;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Term _tail;

    [ContractAnnotation("null => null; notnull => notnull")]
    [CanBeNull]
    public static implicit operator Term?([CanBeNull] NList? nList) => ToTerm(nList);

    /// <summary>
    /// Folds from the last element back to the tail: for elements a, b and tail [] it builds '.'(b,
    /// []) then '.'(a, '.'(b, [])); an empty element list returns the tail unchanged.
    /// </summary>
    [NotNull]
    private static Term MakeListTerm([NotNull] [ItemNotNull] IList<Term> elementList, [NotNull] Term tail) {
        Term localResult = tail;
        // The static type is IList, so this is LINQ's Enumerable.Reverse, which leaves _list in
        // its original order.
        foreach (Term element in elementList.Reverse()) {
            localResult = new Compound(TermAtoms.Dot,
                new List<Term>(2) {element, localResult});
        }

        return localResult;
    }

    [ContractAnnotation("null => null; notnull => notnull")]
    [SuppressMessage("Microsoft.Performance", "CA1803:AvoidCostlyCallsWherePossible", Justification = "Readability.")]
    [CanBeNull]
    public static Term? ToTerm([CanBeNull] NList? nList) => nList?.Term;

    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Null-OK.")]
    public Term Term => this._term ??= MakeListTerm(this._list, this._tail);

    public void Add([NotNull] NTerm nElement) {
        Always.RequiresNotNull(nElement, nameof(nElement));

        Term element = nElement;
        this.Add(element);
    }

    public void Add([NotNull] Term element) {
        Always.RequiresNotNull(element, nameof(element));

        this._list.Add(element);
        this._term = null;
    }

    public IEnumerator<Term> GetEnumerator() => this._list.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
}

} // namespace BriviNex.DotProlog.Terms
