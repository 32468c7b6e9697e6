using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel
{

#region Class NullableDataAttribute

/// <summary>
/// Specifies whether the information in this project object is nullable.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Event)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class NullableDataAttribute : Attribute
{

#region Construction

/// <summary>
/// Initializes a new instance.
/// </summary>
public NullableDataAttribute()
    : this(true)
{
}

/// <summary>
/// Initializes a new instance.
/// </summary>
/// <param name="nullable"> Determines whether the information in this project object is nullable. </param>
public NullableDataAttribute(bool nullable)
{
    Nullable = nullable;
}

#endregion // Construction

#region Operators

/// <summary>
/// Determines whether two attributes are equal.
/// </summary>
/// <param name="left"> The left operand. </param>
/// <param name="right"> The right operand. </param>
/// <returns>
/// true if the attributes are equal; otherwise, false.
/// </returns>
public static bool operator ==([CanBeNull] NullableDataAttribute? left, [CanBeNull] NullableDataAttribute? right)
{
    // The static object.Equals returns true for two nulls and false when only one is null.
    // Otherwise it calls the virtual override below.
    return Equals(left, right);
}

/// <summary>
/// Determines whether two attributes are not equal.
/// </summary>
/// <param name="left"> The left operand. </param>
/// <param name="right"> The right operand. </param>
/// <returns>
/// true if the attributes are not equal; otherwise, false.
/// </returns>
public static bool operator !=([CanBeNull] NullableDataAttribute? left, [CanBeNull] NullableDataAttribute? right)
{
    // Defined through Equals so that == and != always give opposite answers.
    return !Equals(left, right);
}

#endregion // Operators

#region Object Overrides

/// <summary>
/// Determines whether the specified <see cref="Object"/> is equal to the current attribute.
/// </summary>
/// <param name="obj"> The object to compare with the current attribute. </param>
[MustUseReturnValue]
public override bool Equals([CanBeNull] object? obj)
{
    if (obj is null)
    {
        return false;
    }

    if (ReferenceEquals(this, obj))
    {
        return true;
    }

    var other = obj as NullableDataAttribute;
    // Here != goes through the operator, which returns false for a null right side without calling
    // this method again. Equals(other) binds to the typed private overload.
    return other != null && Equals(other);
}

/// <summary>
/// Returns a hash code for this instance.
/// </summary>
/// <returns>
/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
/// </returns>
[MustUseReturnValue]
public override int GetHashCode()
{
    unchecked
    {
        // Attribute.GetHashCode already draws on the instance's field values. Mixing in the flag
        // keeps equal instances hashing alike.
        var hashCode = base.GetHashCode();
        // unchecked lets the multiplication wrap on overflow instead of throwing.
        hashCode = (hashCode * 397) ^ Nullable.GetHashCode();
        return hashCode;
    }
}

/// <summary>
/// Indicates whether the value of this instance is the default value for the derived class.
/// </summary>
public override bool IsDefaultAttribute()
{
    // The parameterless constructor sets true, so any instance with Nullable true counts as the
    // default.
    return Nullable;
}

#endregion // Object Overrides

/// <summary>
/// Determines whether the specified attribute is equal to the current attribute.
/// </summary>
/// <param name="other"> The other attribute. </param>
private bool Equals([NotNull] NullableDataAttribute other)
{
    // Attribute.Equals requires the same runtime type. The explicit flag comparison then decides
    // the result.
    return base.Equals(other) && Nullable.Equals(other.Nullable);
}

/// <summary>
/// Gets the flag regarding whether the information in this project object is nullable.
/// </summary>
public bool Nullable { get; }

/// <summary>
/// The default value of the <see cref="Nullable"/> property of this class.
/// </summary>
public const bool DefaultDesignable = true;

} // public sealed class NullableDataAttribute

#endregion // Class NullableDataAttribute

} // namespace BriviNex.BaseLib.ComponentModel
