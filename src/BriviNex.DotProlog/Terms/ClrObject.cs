namespace BriviNex.DotProlog.Terms;

using System;

using JetBrains.Annotations;

/// <summary>
/// An atomic term that carries a .NET (CLR) object, possibly <c>null</c>.
/// </summary>
[Serializable]
public sealed class ClrObject : Atomic
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="value">The CLR object, or <c>null</c>.</param>
    public ClrObject([CanBeNull] object value)
    {
        Value = value;
    }

    /// <summary>
    /// Gets the CLR object.
    /// </summary>
    [CanBeNull]
    public object Value { get; }

    public override TermType TermType => TermType.ClrObject;

    /// <summary>
    /// Two wrappers are equal when the objects they carry are equal (<see cref="object.Equals(object, object)"/>).
    /// </summary>
    [MustUseReturnValue]
    public override bool Equals(object obj) =>
        ReferenceEquals(this, obj) || obj is Term term && term.Dereference() is ClrObject other && object.Equals(Value, other.Value);

    [MustUseReturnValue]
    public override int GetHashCode() => Value?.GetHashCode() ?? 0;

    [MustUseReturnValue]
    public override string ToString() => $"clr_object({Value})";
}
