namespace BriviNex.DotProlog.Terms;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BaseLib.Collections.Generic.Extensions;
using BaseLib.Collections.Generic.Internal;
using BaseLib.Collections.Generic.Internal.Extensions;
using BaseLib.Diagnostics;
using BaseLib.Testing;

/// <summary>
/// Solution.
/// </summary>
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class Solution : HashSet<Variable>
{
    #region Construction

    /// <summary>
    /// Default constructor.
    /// </summary>
    public Solution() : base(ReferenceEqualityComparer<Variable>.Default)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Solution"/> class, using variables one by one.
    /// </summary>
    /// <param name="variables">Variables.</param>
    public Solution([NotNull] IEnumerable<Variable> variables) : base(variables.PassThroughNonNull(nameof(variables)), ReferenceEqualityComparer<Variable>.Default)
    {
    }

    /// <summary>
    /// Constructor for deserialization.
    /// </summary>
    protected Solution([NotNull] SerializationInfo info, StreamingContext context) : base(info.PassThroughNonNull(nameof(info)), context)
    {
    }

    #endregion

    /// <summary>
    /// Conjunct.
    /// </summary>
    /// <param name="left">Left value of conjunction.</param>
    /// <param name="right">Right value of conjunction.</param>
    [CanBeNull]
    [ItemNotNull]
    public static Solution operator+([CanBeNull] [ItemNotNull] Solution left, [CanBeNull] [ItemNotNull] Solution right)
    {
        // Null stands for a failed goal, so a failure on either side makes the whole conjunction
        // fail.
        left.RequiresNullOrAllNotNull(nameof(left));
        right.RequiresNullOrAllNotNull(nameof(right));

        return Add(left, right);
    }

    /// <summary>
    /// Are two instances equal?
    /// </summary>
    public static bool operator==([CanBeNull] [ItemNotNull] Solution left, [CanBeNull] [ItemNotNull] Solution right)
    {
        // Both null counts as equal, one null as unequal; otherwise the virtual Equals decides.
        left.RequiresNullOrAllNotNull(nameof(left));
        right.RequiresNullOrAllNotNull(nameof(right));
        return object.Equals(left, right);
    }

    /// <summary>
    /// Are two instances unequal?
    /// </summary>
    public static bool operator!=([CanBeNull] [ItemNotNull] Solution left, [CanBeNull] [ItemNotNull] Solution right)
    {
        left.RequiresNullOrAllNotNull(nameof(left));
        right.RequiresNullOrAllNotNull(nameof(right));
        return !object.Equals(left, right);
    }

    /// <summary>
    /// Cast to bool.
    /// </summary>
    /// <param name="solution">Solution to cast.</param>
    public static implicit operator bool([CanBeNull] [ItemNotNull] Solution solution)
    {
        // Any non-null solution converts to true, including an empty one; only null is false.
        return ToBoolean(solution.PassThroughNullOrAllNonNull(nameof(solution)));
    }

    /// <summary>
    /// Returns a solution combining the variables of both (if left and right are non-<c>null</c>), or none (if not).
    /// </summary>
    /// <param name="left">Left value.</param>
    /// <param name="right">Right value.</param>
    [CanBeNull]
    [ItemNotNull]
    public static Solution Add([CanBeNull] [ItemNotNull] Solution left, [CanBeNull] [ItemNotNull] Solution right)
    {
        left.RequiresNullOrAllNotNull(nameof(left));
        right.RequiresNullOrAllNotNull(nameof(right));

        // Null means no solution; conjunction with a failure is itself a failure, even when the
        // other side holds variables.
        if ((left is null) || (right is null))
            return null;

        // Variables present on both sides are kept once, because the set compares by reference.
        // For example, {X} + {X, Y} gives {X, Y}.
        return new Solution(left.Concat(right));
    }

    /// <summary>
    /// Returns empty solution (for <paramref name="success"/>), or none (if not).
    /// </summary>
    /// <param name="success">Success flag.</param>
    [CanBeNull]
    [ItemNotNull]
    public static Solution EmptyOrNone(bool success)
    {
        // A failed goal yields null, while a successful goal with no bindings yields an empty set,
        // which still converts to true.
        if (!success)
            return null;

        // Empty builds a new set on every call, so callers may add variables to the result without
        // affecting other callers.
        return Empty;
    }

    /// <summary>
    /// Converts the specified <paramref name="solution"/> to a <see langword="bool"/>ean result.
    /// </summary>
    /// <param name="solution">Solution to convert.</param>
    public static bool ToBoolean([CanBeNull] [ItemNotNull] Solution solution)
    {
        return (solution.PassThroughNullOrAllNonNull(nameof(solution)) is { });
    }

    /// <summary>
    /// Gets an empty solution.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    public static Solution Empty =>
        new();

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

        // An instance of a derived type never equals a plain Solution, even when both hold the
        // same variables.
        if (obj.GetType() != GetType())
            return false;

        // SetEquals uses this set's reference comparer, so two distinct variables with the same
        // name and value are not equal.
        return Equals((Solution) obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // The hash depends on the current contents, so a Solution that is changed after being put
        // into a hashed collection can no longer be found there.
        return this.HashCodeOfElements(false);
    }

    /// <summary>
    /// Returns a <see cref="string"/> that represents this instance.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Each line looks like "X = 1", joined by a comma and a line break. An unbound variable
        // prints itself in place of a value.
        return string.Join("," + Environment.NewLine, this.Select(variable => string.Format(
            provider: CultureInfo.InvariantCulture,
            format: "{0} = {1}",
            arg0: variable.Name,
            arg1: variable.Value is null ? variable.ToString() : variable.Value.ToString())));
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
    protected bool Equals([ItemNotNull] [NotNull] Solution other)
    {
        other.RequiresAllNotNull(nameof(other));

        return SetEquals(other);
    }

    #endregion

    #region Internal methods

    internal void UnbindAll()
    {
        // The variables stay in the set after this call; only their bindings are cleared.
        this.ForEach(variable => variable.Unbind());
    }

    #endregion
}
