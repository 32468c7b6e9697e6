using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

// ReSharper disable RedundantExtendsListEntry

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Implements a <see cref="PropertyDescriptor"/> on top of a <see cref="FieldInfo"/> instance.
/// </summary>
internal class FieldInfoDescriptor : PropertyDescriptor
{
    /// <summary>
    /// Field metadata supplies the name, type, declaring type and value access.
    /// </summary>
    [NotNull]
    private readonly FieldInfo _fieldInfo;

    /// <summary>
    /// When set, writes are dropped and the property reports read-only.
    /// </summary>
    private readonly bool _asReadOnly;

    /// <summary>
    /// The field's inherited custom attributes are combined with the added ones to form this
    /// member's attributes.
    /// </summary>
    public FieldInfoDescriptor([NotNull] FieldInfo fieldInfo, [CanBeNull] [ItemNotNull] Attribute[] addedAttributes, bool setReadOnly) :
        base(fieldInfo.PassThroughNonNull(nameof(fieldInfo)).Name, AttributeUtilities.AddAttributes(fieldInfo.PassThroughNonNull(nameof(fieldInfo)).
            GetCustomAttributes(typeof(Attribute), true).Cast<Attribute>().ToArray(),
            addedAttributes.PassThroughNullOrAllNonNull(nameof(addedAttributes))))
    {
        _fieldInfo = fieldInfo;
        _asReadOnly = setReadOnly;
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
        // Any FieldInfoDescriptor on the same field matches, regardless of the read-only flag or
        // added attributes.
        var other = obj as FieldInfoDescriptor;
        if (other is null) return false;
        return other._fieldInfo.Equals(_fieldInfo);
    }

    /// <summary>
    /// Gets the hash code for this object.
    /// </summary>
    /// <remarks>
    /// The hash code is a numeric value used to insert and identify an object in a hash-based collection, such
    /// as the <see cref="System.Collections.Hashtable"/> class, the <see cref="Dictionary{TKey,TValue}"/> generic class, or a type derived from
    /// <see cref="System.Collections.Hashtable"/>.
    /// </remarks>
    /// <returns>
    /// A hash code for the object.
    /// </returns>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Hashes only the field, matching Equals.
        return _fieldInfo.GetHashCode();
    }

    /// <summary>
    /// Fields have no default to reset to.
    /// </summary>
    public override bool CanResetValue(object component)
    {
        return false;
    }

    /// <summary>
    /// Static fields are read with a null target, so the component is ignored for them.
    /// </summary>
    public override object? GetValue(object? component)
    {
        return _fieldInfo.GetValue(_fieldInfo.IsStatic ? null : component);
    }

    /// <summary>
    /// Reset is a no-op, consistent with CanResetValue.
    /// </summary>
    public override void ResetValue(object component)
    {
        // Just leave it.
    }

    /// <summary>
    /// Read-only wrappers drop writes rather than throw.
    /// </summary>
    public override void SetValue(object? component, [CanBeNull] object? value)
    {
        if (_asReadOnly)
            return;
        // Static fields are written with a null target.
        _fieldInfo.SetValue(_fieldInfo.IsStatic ? null : component, value);
        // Raised after the write so listeners read the new value.
        OnValueChanged(component, EventArgs.Empty);
    }

    /// <summary>
    /// Field values are never persisted.
    /// </summary>
    public override bool ShouldSerializeValue(object component)
    {
        return false;
    }

    [CanBeNull]
    public override Type? ComponentType
    {
        get { return _fieldInfo.DeclaringType; }
    }

    /// <summary>
    /// Combines the field's constant test with the wrapper flag.
    /// </summary>
    public override bool IsReadOnly
    {
        get { return _fieldInfo.GetIsConstant() || _asReadOnly; }
    }

    [NotNull]
    public override Type PropertyType
    {
        get { return _fieldInfo.FieldType; }
    }

    /// <summary>
    /// Empty invariant hook kept for tooling that finds it by name.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
