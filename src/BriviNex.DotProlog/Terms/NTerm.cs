/*
 * Wraps one Prolog term built from a double, a long, an atom name, or an atom name with arguments,
 * and lets numbers and strings convert implicitly into that wrapper. Add grows the wrapped term:
 * an atom is replaced by a new one-argument compound named by that atom, while a compound gets the
 * argument appended to its own argument list. The Term setter is private and reached only from
 * Add, so apart from construction that is the one place the wrapped term changes. Enumeration is
 * delegated to the wrapped term taken as a compound.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Terms {
/// <summary>
/// Constructs a Prolog term.
/// </summary>
public class NTerm : INonNullEnumerable<Term> {

    // CONSTRUCTION //

    public NTerm(double floatValue) => this._term = new PFloat(floatValue);

    public NTerm(long integerValue) => this._term = new PInteger(integerValue);

    public NTerm([NotNull] string atomName) {
        Always.RequiresNotNull(atomName, nameof(atomName));

        this._term = Atom.Add(atomName);
    }

    /// <summary>
    /// An empty argument list gives a plain atom, not a zero-arity compound: ("foo", []) yields
    /// foo, while ("foo", [X]) yields foo(X).
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1061:DoNotHideBaseClassMethods", Justification = "G.")]
    public NTerm([NotNull] string atomName, [NotNull] [ItemNotNull] IList<Term> arguments) {
        Always.RequiresNotNull(atomName, nameof(atomName));
        Always.RequiresAllNotNull(arguments, nameof(arguments));

        if (arguments.Count == 0) {
            this._term = Atom.Add(atomName);
        }
        else {
            this._term = new Compound((Atom) atomName, arguments);
        }
    }

    /// <summary>
    /// Forwards the params array as the argument list, so calling with only a name gives an atom
    /// through the empty-list branch.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "G.")]
    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "False positive.")]
    public NTerm([NotNull] string atomName, [NotNull] [ItemNotNull] params Term[] argumentArray) : this(
        Always.PassThroughNonNull(atomName, nameof(atomName)),
        (IList<Term>) Always.PassThroughAllNonNull(argumentArray, nameof(argumentArray))) { }

    // INTERFACE //

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public Term Term {
        get => this._term;
        private set => this._term = Check.PassThroughNonNull(value, nameof(value));
    }

    [ContractAnnotation("null => null; notnull => notnull")]
    [CanBeNull]
    public static implicit operator Term?([CanBeNull] NTerm? nTerm) => ToTerm(nTerm);

    [NotNull]
    public static implicit operator NTerm(double floatValue) => FromDouble(floatValue);

    [NotNull]
    public static implicit operator NTerm(float singleValue) => FromDouble(singleValue);

    /// <summary>
    /// Also covers int values, since C# applies the standard int-to-long widening before this
    /// user-defined conversion, so an int literal can stand where an NTerm is expected.
    /// </summary>
    [NotNull]
    public static implicit operator NTerm(long integerValue) => FromInt64(integerValue);

    [ContractAnnotation("null => null; notnull => notnull")]
    [CanBeNull]
    public static implicit operator NTerm?([CanBeNull] string? atomName) => FromString(atomName);

    [NotNull]
    public static NTerm FromDouble(double floatValue) => new(floatValue);

    [NotNull]
    public static NTerm FromInt64(long integerValue) => new(integerValue);

    /// <summary>
    /// Resolves to the double constructor, because float widens implicitly to double but not to
    /// long.
    /// </summary>
    [NotNull]
    public static NTerm FromSingle(float singleValue) => new(singleValue);

    [ContractAnnotation("null => null; notnull => notnull")]
    [CanBeNull]
    public static NTerm? FromString([CanBeNull] string? atomName) => atomName is null ? null : new NTerm(atomName);

    [ContractAnnotation("null => null; notnull => notnull")]
    [SuppressMessage("Microsoft.Performance", "CA1803:AvoidCostlyCallsWherePossible", Justification = "Readability.")]
    [CanBeNull]
    public static Term? ToTerm([CanBeNull] NTerm? nTerm) => nTerm?.Term;

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Null-OK.")]
    public void Add([NotNull] NTerm argument) {
        Always.RequiresNotNull(argument, nameof(argument));
        // Only atoms and compounds pass; a number, string or unbound variable fails this check.
        Always.RequiresState(this.Term.IsAtom || this.Term.IsCompound,
            @"You can only add an argument to a Prolog atom or a compound.");

        Term element = argument;
        this.Add(element);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Null-OK.")]
    public void Add([NotNull] Term argument) {
        Always.RequiresNotNull(argument, nameof(argument));
        Always.RequiresState(this.Term.IsAtom || this.Term.IsCompound,
            @"You can only add an argument to a Prolog atom or a compound.");

        // The atom case makes a new Compound object; a Term read from this NTerm before the call
        // still holds the bare atom.
        if (this.Term.IsAtom) {
            this.Term = new Compound(this.Term.GetAtom(),
                new List<Term> { argument });
        }
        else {
            // A compound is extended in place by appending to its argument list rather than being
            // rebuilt.
            this.Term.GetCompound().Arguments.Add(argument);
        }
    }

    [NotNull]
    [ItemNotNull]
    public IEnumerator<Term> GetEnumerator() => this.Term.GetCompound().GetEnumerator();

    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Null-OK.")]
    IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

    // IMPLEMENTATION //

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Term _term;

    #region Consistency checking

    [UsedImplicitly]
    [AssertionMethod]
    private void ObjectInvariant() {
    }

    #endregion Consistency checking
}

} // namespace BriviNex.DotProlog.Terms
