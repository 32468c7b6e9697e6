namespace BriviNex.DotProlog.Terms;

using System;
using System.Collections.Concurrent;
using System.Diagnostics;

using JetBrains.Annotations;

using BaseLib.Diagnostics;
using BriviNex.DotProlog.Terms.Extensions;

/// <summary>
/// Represents a Prolog atom: a named constant such as <c>foo</c>, <c>[]</c> or <c>'hello world'</c>.
/// </summary>
/// <remarks>
/// Atoms are interned: <see cref="Add"/> returns the one instance kept for each name. Equality and
/// the hash code follow the name, so an atom that came through serialization still equals the
/// interned one.
/// </remarks>
[Serializable]
public sealed class Atom : Atomic
{
    #region Construction

    private Atom([NotNull] string name)
    {
        this.name = name;
    }

    /// <summary>
    /// Returns the atom with the given name, creating it on first use.
    /// </summary>
    /// <param name="name">The atom name; may be empty.</param>
    [NotNull]
    public static Atom Add([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));

        return AtomTable.GetOrAdd(name, n => new Atom(n));
    }

    #endregion

    #region Operators

    /// <summary>
    /// Converts a string to the atom of that name.
    /// </summary>
    [ContractAnnotation("null => null; notnull => notnull")]
    [CanBeNull]
    public static implicit operator Atom([CanBeNull] string name) => name is null ? null : Add(name);

    /// <summary>
    /// Gets the name of the atom.
    /// </summary>
    [ContractAnnotation("null => null; notnull => notnull")]
    [CanBeNull]
    public static explicit operator string([CanBeNull] Atom atom) => atom?.Name;

    #endregion

    #region Properties

    /// <summary>
    /// Gets the name of the atom.
    /// </summary>
    [NotNull]
    public string Name => this.name;

    /// <summary>
    /// Gets the type of the term.
    /// </summary>
    public override TermType TermType => TermType.Atom;

    #endregion

    #region Overrides

    /// <summary>
    /// Two atoms are equal when their names are equal; a variable bound to an atom counts as that
    /// atom.
    /// </summary>
    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
            return true;

        return obj is Term term && term.Dereference() is Atom other && string.Equals(this.Name, other.Name, StringComparison.Ordinal);
    }

    /// <summary>
    /// Returns the hash code of the name.
    /// </summary>
    [MustUseReturnValue]
    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(this.Name);

    /// <summary>
    /// Returns the name of the atom.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString() => this.Name;

    /// <summary>
    /// Atoms sort after numbers and strings, and among themselves by name (ordinal).
    /// </summary>
    [MustUseReturnValue]
    public override int CompareTo(Term other)
    {
        int result = base.CompareTo(other);
        if (result != 0)
            return result;

        return string.CompareOrdinal(this.Name, other.GetAtomName());
    }

    #endregion

    #region Internal methods

    /// <summary>
    /// Sets the name of an atom instance made by a formatter without running the constructor.
    /// </summary>
    internal void SetName([NotNull] string newName) => this.name = newName;

    #endregion

    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly ConcurrentDictionary<string, Atom> AtomTable = new(StringComparer.Ordinal);

    [NotNull]
    private string name;

    #endregion
}
