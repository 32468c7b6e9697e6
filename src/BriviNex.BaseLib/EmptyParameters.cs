using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib;

/// <summary>
/// An empty parameters object.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("An empty parameters object.")]
[DisplayName("Empty Parameters")]
[Instances(typeof(EmptyParameters))]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
[TestOption("UnequalTest", false)]
public sealed class EmptyParameters : Parameters
{
    // == Constructors ==

    /// <summary>
    /// Initializes a new instance of the <see cref="EmptyParameters"/> class.
    /// </summary>
    public EmptyParameters()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EmptyParameters"/> class - a copy constructor.
    /// </summary>
    /// <param name="emptyParameters">Existing instance.</param>
    public EmptyParameters([NotNull] EmptyParameters emptyParameters)
        : base(Always.PassThroughNonNull(emptyParameters, nameof(emptyParameters)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EmptyParameters" /> class, using serialized data.
    /// </summary>
    /// <param name="info">The serialization (holding) object.</param>
    /// <param name="context">The contextual information.</param>
    private EmptyParameters([NotNull] SerializationInfo info, StreamingContext context) : base(Check.PassThroughNonNull(info, nameof(info)), context) { }

    // == Static properties ==

    /// <summary>
    /// Gets a new instance of <see cref="EmptyParameters"/>.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EmptyParameters Default => new();

    // == Operators ==


    /// <summary>
    /// Indicates whether the values of two specified <see cref="EmptyParameters"/> objects are
    /// equal.
    /// </summary>
    /// <param name="left">
    /// A <see cref="EmptyParameters"/>.
    /// </param>
    /// <param name="right">
    /// A <see cref="EmptyParameters"/>.
    /// </param>
    public static bool operator ==([CanBeNull] EmptyParameters left, [CanBeNull] EmptyParameters right)
    {
        // If left is null to, then Equals() returns true.
        return Equals(left, right);
    }

    /// <summary>
    /// Indicates whether the values of two specified <see cref="EmptyParameters"/> objects are
    /// not equal.
    /// </summary>
    /// <param name="left">
    /// A <see cref="EmptyParameters"/> object.
    /// </param>
    /// <param name="right">
    /// A <see cref="EmptyParameters"/> object.
    /// </param>
    /// <returns>
    /// <c>true</c> if <paramref name="left" /> and <paramref name="right" /> are not equal;
    /// otherwise, <c>false</c>.
    /// </returns>
    public static bool operator !=([CanBeNull] EmptyParameters left, [CanBeNull] EmptyParameters right)
    {
        // Delegates to object.Equals, so two null operands compare equal and a single null operand
        // compares unequal; this keeps != the exact negation of ==.
        return !Equals(left, right);
    }

    // == Class invariant ==

    /// <summary>
    /// Object invariant.
    /// </summary>
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    // == Methods ==

    /// <summary>
    /// Determines whether the specified <see cref="System.Object" /> is
    /// equal to this instance.
    /// It returns <c>true</c> if the specified <see cref="System.Object" /> is
    /// another instance with same parameters.
    /// </summary>
    /// <param name="obj">The specified <see cref="System.Object" /> to compare.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance;
    /// otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        // Rejecting null first ensures the private typed Equals, which expects a non-null
        // argument, is never reached with null.
        if (obj == null)
            return false;

        // A reference match skips the comparison done in the base class.
        if (ReferenceEquals(this, obj))
            return true;

        // Both objects must be of same type; no exception is thrown, we simply return false.
        if (obj is not EmptyParameters emptyParameters)
            return false;

        // Resolves to the private typed overload because the pattern variable is statically
        // EmptyParameters, so this does not recurse into Equals(object).
        return Equals(emptyParameters);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    public override int GetHashCode()
    {
        // Equality is decided wholly by the base class, so the hash must come from there as well
        // to keep equal instances hashing alike.
        return base.GetHashCode();
    }


    /// <summary>
    /// Creates an exact copy of this object.
    /// </summary>
    /// <returns>
    /// The object this method creates, cast as an object reference.
    /// </returns>
    public override object Clone()
    {
        // Goes through the copy constructor, so a clone is equal to its source under the base
        // comparison and never the same reference.
        return DeepClone();
    }

    /// <summary>
    /// Creates a deep semantic copy of this object.
    /// </summary>
    [NotNull]
    private EmptyParameters DeepClone()
    {
        // The copy constructor rejects a null source, but this is never null here.
        return new EmptyParameters(this);
    }

    /// <summary>
    /// Specifies whether this object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">The emptyParameters object to compare with this instance.</param>
    /// <returns><c>true</c> if the specified emptyParameters is equal to this instance; otherwise, <c>false</c>.</returns>
    private bool Equals([NotNull] EmptyParameters other)
    {
        #region Instance value comparison

        // This type adds no fields, so the base comparison is the complete value comparison.
        return base.Equals(other);
        #endregion
    }

    #region Singleton

    /// <summary>
    /// A singleton instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly EmptyParameters Instance = new();

    #endregion
}
