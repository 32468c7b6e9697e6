namespace BriviNex.DotProlog.Terms;

using System;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.DotProlog.Terms.Extensions;

/// <summary>
/// Represents a Prolog integer (64-bit).
/// </summary>
[Serializable]
public sealed class PInteger : Atomic
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="value">The integer value.</param>
    public PInteger(long value)
    {
        Value = value;
    }

    /// <summary>
    /// Gets the integer value.
    /// </summary>
    public long Value { get; }

    public override TermType TermType => TermType.Integer;

    /// <summary>
    /// Integers are equal when their values are; an integer never equals a float.
    /// </summary>
    [MustUseReturnValue]
    public override bool Equals(object obj) =>
        ReferenceEquals(this, obj) || obj is Term term && term.Dereference() is PInteger other && Value == other.Value;

    [MustUseReturnValue]
    public override int GetHashCode() => Value.GetHashCode();

    [MustUseReturnValue]
    public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// Integers sort among themselves by value.
    /// </summary>
    [MustUseReturnValue]
    public override int CompareTo(Term other)
    {
        int result = base.CompareTo(other);
        return result != 0 ? result : Value.CompareTo(other.GetIntegerValue());
    }
}
