namespace BriviNex.DotProlog.Terms;

using System;

/// <summary>
/// Base class of the atomic (constant) terms: atoms, numbers, strings and wrapped CLR objects.
/// </summary>
/// <remarks>
/// An atomic term has no arguments and contains no variables, so it is always ground; two atomic
/// terms unify exactly when they are equal.
/// </remarks>
[Serializable]
public abstract class Atomic : Term
{
    /// <summary>
    /// Gets whether the term represents a constant; always <c>true</c> for an atomic term.
    /// </summary>
    public sealed override bool IsConstant => true;
}
