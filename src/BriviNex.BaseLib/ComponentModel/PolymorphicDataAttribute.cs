using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel
{

#region Class PolymorphicDataAttribute

/// <summary>
/// Specifies whether the information in this project object is polymorphic.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Event)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class PolymorphicDataAttribute : Attribute
{

#region Construction

/// <summary>
/// Initializes a new instance.
/// </summary>
public PolymorphicDataAttribute()
    : this(true)
{
}

/// <summary>
/// Initializes a new instance.
/// </summary>
/// <param name="polymorphic"> Determines whether the information in this project object is polymorphic. </param>
public PolymorphicDataAttribute(bool polymorphic)
{
    Polymorphic = polymorphic;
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
public static bool operator ==([CanBeNull] PolymorphicDataAttribute? left, [CanBeNull] PolymorphicDataAttribute? right)
{
    // object.Equals treats two null operands as equal and exactly one null as unequal. Only then
    // does it reach the override.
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
public static bool operator !=([CanBeNull] PolymorphicDataAttribute? left, [CanBeNull] PolymorphicDataAttribute? right)
{
    // Negates the same comparison that == uses, so the two operators cannot disagree.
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

    var other = obj as PolymorphicDataAttribute;
    // The != call ends in object.Equals with a null argument, which returns without recursing. The
    // typed overload below does the real comparison.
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
        // Starts from Attribute's own field-based hash and folds the flag in.
        var hashCode = base.GetHashCode();
        // The 397 multiplier spreads the bits before the XOR. unchecked allows the product to
        // wrap.
        hashCode = (hashCode * 397) ^ Polymorphic.GetHashCode();
        return hashCode;
    }
}

/// <summary>
/// Indicates whether the value of this instance is the default value for the derived class.
/// </summary>
public override bool IsDefaultAttribute()
{
    // The parameterless constructor passes true, so Polymorphic true is what marks this attribute
    // as default.
    return Polymorphic;
}

#endregion // Object Overrides

/// <summary>
/// Determines whether the specified attribute is equal to the current attribute.
/// </summary>
/// <param name="other"> The other attribute. </param>
private bool Equals([NotNull] PolymorphicDataAttribute other)
{
    // Beyond the type match in Attribute.Equals, the flag must match explicitly.
    return base.Equals(other) && Polymorphic.Equals(other.Polymorphic);
}

/// <summary>
/// Gets the flag regarding whether the information in this project object is polymorphic.
/// </summary>
public bool Polymorphic { get; }

/// <summary>
/// The default value of the <see cref="Polymorphic"/> property of this class.
/// </summary>
public const bool DefaultDesignable = true;

} // public sealed class PolymorphicDataAttribute

#endregion // Class PolymorphicDataAttribute

} // namespace BriviNex.BaseLib.ComponentModel
