namespace BriviNex.DotProlog.Terms;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

using JetBrains.Annotations;

using BaseLib.Collections.Generic;
using BaseLib.Collections.Generic.Internal;
using BaseLib.Collections.Generic.Internal.Extensions;
using BaseLib.Diagnostics;
using BriviNex.DotProlog.Terms.Extensions;

/// <summary>
/// Concrete class of a term comprising an atom and one or more arguments.
/// </summary>
[Serializable]
public class Compound : Term, INonNullEnumerable<Term>
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="atom">Atom.</param>
    /// <param name="arguments">Arguments.</param>
    public Compound([NotNull] Atom atom, [ItemNotNull] [NotNull] IList<Term> arguments)
    {
        Always.RequiresNotNull(atom, nameof(atom));
        Always.RequiresAllNotNull(arguments, nameof(arguments));
        // A name with no arguments cannot be built as a Compound.
        Always.Requires(arguments.Count >= 1, "Prolog compound term must have at least one argument.");

        this.atom = atom;
        // The list is stored as given, not copied. Later changes to it by the caller alter this
        // term, its hash and its equality.
        this.arguments = arguments;
    }

    #endregion

    #region Public operators

    /// <summary>
    /// Equals.
    /// </summary>
    /// <param name="left">Left side.</param>
    /// <param name="right">Right side.</param>
    /// <returns>Returns <see langword="true"/> if left and right sides are equal.</returns>
    public static bool operator==([CanBeNull] Compound left, [CanBeNull] Compound right)
    {
        // Both null counts as equal, one null as unequal; otherwise the virtual Equals decides.
        return object.Equals(left, right);
    }

    /// <summary>
    /// Not equals.
    /// </summary>
    /// <param name="left">Left side.</param>
    /// <param name="right">Right side.</param>
    /// <returns>Returns <see langword="true"/> if left and right sides are not equal.</returns>
    public static bool operator!=([CanBeNull] Compound left, [CanBeNull] Compound right)
    {
        return !object.Equals(left, right);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the arity of the term.
    /// </summary>
    /// <returns>The length of the term structure.</returns>
    public int Arity { [Pure] get => Arguments.Count; }

    /// <summary>
    /// Gets the atom.
    /// </summary>
    [NotNull]
    public Atom Atom { [Pure] get => this.atom; }

    /// <summary>
    /// Gets the collection of arguments.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    public IList<Term> Arguments { [Pure] get => this.arguments; }

    /// <summary>
    /// Gets the functor of the term.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public new Functor Functor { [Pure] get => base.Functor; }

    /// <summary>
    /// Gets a value indicating whether the term is ground, recursively throughout its structure.
    /// </summary>
    public override bool IsGround => Arguments.All(term => term.IsGround);

    /// <summary>
    /// Gets the type of the term.
    /// </summary>
    public sealed override TermType TermType => TermType.Compound;

    #endregion

    #region Overrides

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <param name="obj">An object to compare with this instance.</param>
    /// <returns>
    /// <see langword="true"/> if the specified object is equal to this instance; otherwise, <see langword="false"/>.
    /// </returns>
    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        if (obj.GetType() != GetType())
            return false;

        return Equals((Compound) obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Uses the same parts as Equals, the atom and the arguments in order, so equal terms hash
        // alike.
        return (this.Atom.GetHashCode() * 397) ^ Arguments.HashCodeOfElements();
    }

    /// <summary>
    /// Returns a string that represents this instance.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Prints, for example, foo(a,b), with no space after the commas.
        return string.Format(
            provider: CultureInfo.InvariantCulture,
            format: "{0}({1})",
            arg0: this.Atom,
            arg1: string.Join(",", this.Arguments.Select(argument => argument.ToString())));
    }
    
    /// <summary>
    /// Compare to another instance.
    /// </summary>
    /// <param name="other">Other instance to compare to.</param>
    [MustUseReturnValue]
    public override int CompareTo(Term other)
    {
        other.RequiresNotNull(nameof(other));

        // The base comparison decides first; the functor and argument checks below run only when
        // it returns zero.
        var result = base.CompareTo(other);
        if (result != 0)
            return result;

        Compound compoundOther = other.GetCompound();
        result = Functor.CompareTo(compoundOther.Functor);
        if (result != 0)
            return result;

        // Arguments are compared left to right and the first difference decides. For example,
        // f(a,b) against f(a,c) is settled by comparing b with c.
        for (var index = 0; index < Arity; index++)
        {
            result = this.GetArgument(index).CompareTo(other.GetArgument(index));
            if (result != 0)
                return result;
        }

        return 0;
    }
    #endregion

    #region Interface INonNullEnumerable

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    public IEnumerator<Term> GetEnumerator()
    {
        // Enumerates the stored argument list itself, so changes to that list show up during
        // enumeration.
        return Arguments.GetEnumerator();
    }

    #endregion

    #region Interface IEnumerable

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>
    /// <see langword="true"/> if the current object is equal to the <paramref name="other"/> parameter; otherwise, <see langword="false"/>.
    /// </returns>
    protected bool Equals([NotNull] Compound other)
    {
        other.RequiresNotNull(nameof(other));

        // Argument order matters: f(a,b) does not equal f(b,a).
        return Atom.Equals(other.Atom) && Arguments.SequenceEqual(other.Arguments);
    }

    #endregion

    #region Internal methods

    /// <summary>
    /// The dictionary maps each original term to its copy. A term met a second time returns its
    /// earlier copy, so shared structure stays shared in the result.
    /// </summary>
    internal override Term CreateRenamedCopy(IDictionary<Term, Term> renamingDictionary)
    {
        // Is this an existing rename?
        if (renamingDictionary.TryGetValue(this, out Term renamedCopy))
            return renamedCopy;

        // Each argument is dereferenced before it is copied. The same dictionary is passed down,
        // so all nested copies share one renaming.
        renamedCopy = new Compound(Atom, Arguments.Select(term => term.Dereference().CreateRenamedCopy(renamingDictionary)).ToList());

        // Remember the newly renamed copy in the renaming dictionary
        renamingDictionary.AddNew(this, renamedCopy);

        return renamedCopy;
    }


    #endregion

    #region Private methods

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Private fields

    private readonly Atom atom;

    /// <summary>
    /// Readonly guards only the reference; the list contents can still change through Arguments.
    /// </summary>
    private readonly IList<Term> arguments;

    #endregion
}
