namespace BriviNex.DotProlog.Terms;

using System;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.DotProlog.Terms.Extensions;

/// <summary>
/// Represents a Prolog floating-point number.
/// </summary>
[Serializable]
public sealed class PFloat : Atomic
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="value">The floating-point value.</param>
    public PFloat(double value)
    {
        Value = value;
    }

    /// <summary>
    /// Gets the floating-point value.
    /// </summary>
    public double Value { get; }

    public override TermType TermType => TermType.Float;

    /// <summary>
    /// Floats are equal when their values are; a float never equals an integer.
    /// </summary>
    [MustUseReturnValue]
    public override bool Equals(object obj) =>
        ReferenceEquals(this, obj) || obj is Term term && term.Dereference() is PFloat other && Value.Equals(other.Value);

    [MustUseReturnValue]
    public override int GetHashCode() => Value.GetHashCode();

    /// <summary>
    /// Returns the value with a decimal point always present, e.g. <c>1.0</c>.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        string text = Value.ToString("R", CultureInfo.InvariantCulture);
        return text.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? text + ".0" : text;
    }

    /// <summary>
    /// Floats sort among themselves by value.
    /// </summary>
    [MustUseReturnValue]
    public override int CompareTo(Term other)
    {
        int result = base.CompareTo(other);
        return result != 0 ? result : Value.CompareTo(other.GetFloatValue());
    }
}
