namespace BriviNex.DotProlog.Terms;

using System;
using System.Globalization;

using JetBrains.Annotations;

using BaseLib.Diagnostics;

/// <summary>
/// The name and arity of a callable term, such as <c>foo/2</c>; it identifies a predicate.
/// </summary>
[Serializable]
public sealed class Functor : IEquatable<Functor>, IComparable<Functor>
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="atom">The name.</param>
    /// <param name="arity">The number of arguments; zero for an atom.</param>
    public Functor([NotNull] Atom atom, int arity)
    {
        Always.RequiresNotNull(atom, nameof(atom));
        Always.Requires<ArgumentOutOfRangeException>(IsValidArity(arity), nameof(arity));

        Atom = atom;
        Arity = arity;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the number of arguments.
    /// </summary>
    public int Arity { get; }

    /// <summary>
    /// Gets the name.
    /// </summary>
    [NotNull]
    public Atom Atom { get; }

    #endregion

    #region Static members

    /// <summary>
    /// Determines whether the number can be the arity of a functor (it cannot be negative).
    /// </summary>
    [Pure]
    public static bool IsValidArity(int arity) => arity >= 0;

    /// <summary>
    /// Two functors are equal when both name and arity are equal; deals with <c>null</c> too.
    /// </summary>
    public static bool operator ==([CanBeNull] Functor left, [CanBeNull] Functor right) => Equals(left, right);

    /// <summary>
    /// Negation of <see cref="op_Equality"/>.
    /// </summary>
    public static bool operator !=([CanBeNull] Functor left, [CanBeNull] Functor right) => !Equals(left, right);

    #endregion

    #region Overrides and interfaces

    /// <summary>
    /// Orders by arity first, then by name, as the standard order of compound terms does.
    /// </summary>
    [MustUseReturnValue]
    public int CompareTo([CanBeNull] Functor other)
    {
        if (other is null)
            return 1;

        int result = Arity.CompareTo(other.Arity);
        return result != 0 ? result : string.CompareOrdinal(Atom.Name, other.Atom.Name);
    }

    [MustUseReturnValue]
    public bool Equals([CanBeNull] Functor other) =>
        other is not null && Arity == other.Arity && Atom.Equals(other.Atom);

    [MustUseReturnValue]
    public override bool Equals(object obj) => Equals(obj as Functor);

    [MustUseReturnValue]
    public override int GetHashCode() => (Atom.GetHashCode() * 397) ^ Arity;

    /// <summary>
    /// Returns the predicate indicator text, e.g. <c>foo/2</c>.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0}/{1}", Atom, Arity);

    #endregion
}
