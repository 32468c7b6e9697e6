namespace BriviNex.DotProlog.Terms;

using System;

using JetBrains.Annotations;

using BaseLib.Diagnostics;
using BriviNex.DotProlog.Terms.Extensions;

/// <summary>
/// Represents a Prolog string (written in back quotes, e.g. <c>`text`</c>).
/// </summary>
[Serializable]
public sealed class PString : Atomic
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="value">The text.</param>
    public PString([NotNull] string value)
    {
        Always.RequiresNotNull(value, nameof(value));

        Value = value;
    }

    /// <summary>
    /// Gets the text.
    /// </summary>
    [NotNull]
    public string Value { get; }

    public override TermType TermType => TermType.String;

    [MustUseReturnValue]
    public override bool Equals(object obj) =>
        ReferenceEquals(this, obj) || obj is Term term && term.Dereference() is PString other && string.Equals(Value, other.Value, StringComparison.Ordinal);

    [MustUseReturnValue]
    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(Value);

    [MustUseReturnValue]
    public override string ToString() => Value;

    /// <summary>
    /// Strings sort among themselves by ordinal text comparison.
    /// </summary>
    [MustUseReturnValue]
    public override int CompareTo(Term other)
    {
        int result = base.CompareTo(other);
        return result != 0 ? result : string.CompareOrdinal(Value, other.GetStringValue());
    }
}
