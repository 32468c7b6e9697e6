using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

// ReSharper disable RedundantExtendsListEntry
// ReSharper disable RedundantOverriddenMember

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// A <see cref="PropertyDescriptor"/> to hold an arbitrary value.
/// </summary>
[ComVisible(false)]
public class ValuePropertyDescriptor : PropertyDescriptor
{
    /// <summary>
    /// Holds the value itself; the constructor and SetValue both reject null, so it is never null.
    /// </summary>
    [NotNull]
    private object _value;

    /// <summary>
    /// Create an instance of this type.
    /// </summary>
    /// <param name="name">The name of the member.</param>
    /// <param name="propertyType">The <see cref="Type"/> of the property.</param>
    /// <param name="isReadOnly">A value indicating whether the property is read-only.</param>
    /// <param name="value">The value that this property descriptor contains.</param>
    public ValuePropertyDescriptor([NotNull] string name, [CanBeNull] Type? propertyType,
        bool isReadOnly, [NotNull] object value) :
        base(Always.PassThroughNonNull(name, nameof(name)), null)
    {
        // Checked after the base constructor runs, so a null name fails first.
        Always.RequiresNotNull(value, nameof(value));

        IsReadOnly = isReadOnly;
        // May be null; nothing derives it from the value.
        PropertyType = propertyType;
        _value = value;
    }

    /// <summary>
    /// When overridden in a derived class, gets the type of the component this property is bound to.
    /// </summary>
    [CanBeNull]
    public override Type? ComponentType
    {
        // Not bound to a component type; the component argument is ignored throughout.
        get { return null; }
    }

    /// <summary>
    /// Gets a value indicating whether this property is read-only.
    /// </summary>
    /// <value>
    /// <see langword="true" /> if property is read-only; otherwise, <see langword="false" />.
    /// </value>
    public override bool IsReadOnly
    {
        get;
    }

    /// <summary>
    /// When overridden in a derived class, gets the type of the property.
    /// </summary>
    [CanBeNull]
    public override Type? PropertyType
    {
        get;
    }

    /// <summary>
    /// When overridden in a derived class, returns whether resetting an object changes its value.
    /// </summary>
    /// <param name="component">The component to test for reset capability.</param>
    /// <returns>
    /// <see langword="true" /> if resetting the component changes its value; otherwise, <see langword="false" />.
    /// </returns>
    public override bool CanResetValue([CanBeNull] object component)
    {
        // There is no default, so reset is never offered.
        return false;
    }

    /// <summary>
    /// When overridden in a derived class, gets the current value of the property on a component.
    /// </summary>
    /// <param name="component">The component with the property for which to retrieve the value.</param>
    /// <returns>
    /// The value of a property for a given component.
    /// </returns>
    [NotNull]
    public override object GetValue([CanBeNull] object component)
    {
        // Returns the stored value for any component, including null.
        return _value;
    }

    /// <summary>
    /// When overridden in a derived class, resets the value for this property of the component.
    /// </summary>
    /// <param name="component">The component with the property value that is to be reset.</param>
    public override void ResetValue([CanBeNull] object component)
    {
    }

    /// <summary>
    /// When overridden in a derived class, sets the value of the component to a different value.
    /// </summary>
    /// <param name="component">The component with the property value that is to be set.</param>
    /// <param name="value">The new value.</param>
    public override void SetValue([CanBeNull] object component, [NotNull] object value)
    {
        // Null is rejected even though the base signature allows it; IsReadOnly is not checked
        // here.
        Always.RequiresNotNull(value, nameof(value));
        _value = value;
    }

    /// <summary>
    /// When overridden in a derived class, indicates whether the value of this property needs to be persisted.
    /// </summary>
    /// <param name="component">The component with the property to be examined for persistence.</param>
    /// <returns>
    /// <see langword="true" /> if the property should be persisted; otherwise, <see langword="false" />.
    /// </returns>
    public override bool ShouldSerializeValue([CanBeNull] object component)
    {
        // Always persisted, since the value is never null.
        return true;
    }

    /// <summary>
    /// Determines whether an object instance is equal to the current object instance.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the object instance is equal to the current object instance; otherwise, <c>false</c>.
    /// </returns>
    /// <param name="obj">
    /// The object to compare with the current object.
    /// </param>
    [MustUseReturnValue]
    public override bool Equals(object? obj)
    {
        // Null never matches; the exact type check keeps subclasses from matching.
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != this.GetType()) return false;
        return Equals((ValuePropertyDescriptor) obj);
    }

    /// <summary>
    /// Gets the hash code for this object.
    /// </summary>
    /// <remarks>
    /// The hash code is a numeric value used to insert and identify an object in a hash-based collection, such
    /// as the <see cref="Hashtable"/> class, the <see cref="Dictionary{TKey,TValue}"/> generic class, or a type derived from
    /// <see cref="Hashtable"/>.
    /// </remarks>
    /// <returns>
    /// A hash code for the object.
    /// </returns>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Only the base hash is used, so descriptors differing only in value share a hash, which
        // stays consistent with Equals.
        return base.GetHashCode();
    }

    protected bool Equals([NotNull] ValuePropertyDescriptor other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Compares the value with Equals, plus the component type and read-only flag; PropertyType
        // is not compared.
        return
            base.Equals(other) &&
            Equals(_value, other._value) &&
            ComponentType == other.ComponentType &&
            Equals(IsReadOnly, other.IsReadOnly);
    }

    /// <summary>
    /// Empty invariant hook kept for tooling that finds it by name.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
