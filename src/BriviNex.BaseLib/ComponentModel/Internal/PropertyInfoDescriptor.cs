/*
 * Exposes a reflected property through the PropertyDescriptor API, named after the property and
 * carrying its inherited custom attributes merged with any added ones. Reads and writes call the
 * property's get and set accessors, passing a null target when an accessor is static. A reset
 * writes the value GetConstantValue returns. Equality and hashing rest on the wrapped PropertyInfo
 * alone.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

// ReSharper disable RedundantExtendsListEntry

#pragma warning disable IDE0060 // Remove unused parameter

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Implements a <see cref="PropertyDescriptor"/> on top of a <see cref="PropertyInfo"/> instance.
/// </summary>
internal class PropertyInfoDescriptor : PropertyDescriptor
{
    [NotNull]
    private readonly PropertyInfo _propertyInfo;

    /// <summary>
    /// When true, SetValue does nothing and IsReadOnly reports true even if the property has a
    /// setter.
    /// </summary>
    private readonly bool _asReadOnly;

    internal PropertyInfoDescriptor([NotNull] PropertyInfo propertyInfo, [CanBeNull] [ItemNotNull] Attribute[] addedAttributes, bool setReadOnly) :
        base(propertyInfo.PassThroughNonNull(nameof(propertyInfo)).Name, AttributeUtilities.AddAttributes(
            propertyInfo.PassThroughNonNull(nameof(propertyInfo)).GetCustomAttributes(typeof(Attribute), true).Cast<Attribute>().ToArray(),
            addedAttributes.PassThroughNullOrAllNonNull(nameof(addedAttributes))))
    {
        _propertyInfo = propertyInfo;
        _asReadOnly = setReadOnly;
    }

    [MustUseReturnValue]
    public override bool Equals(object? obj)
    {
        // Only the wrapped PropertyInfo is compared, so two descriptors over one property match
        // whatever their read-only flag or added attributes; GetHashCode keys on the same value to
        // stay consistent.
        var other = obj as PropertyInfoDescriptor;
        if (other is null) return false;
        return other._propertyInfo.Equals(_propertyInfo);
    }

    [MustUseReturnValue]
    public override int GetHashCode()
    {
        return _propertyInfo.GetHashCode();
    }

    public override bool CanResetValue(object component)
    {
        if (IsReadOnly)
        {
            return false;
        }
        // A reset is possible only when GetConstantValue succeeds; its InvalidOperationException
        // is read as the property having no default.
        try
        {
            _propertyInfo.GetConstantValue();
        }
        catch (InvalidOperationException)
        {
            return false;
        }
        return true;
    }

    public override object GetValue(object component)
    {
        var getMethod = _propertyInfo.GetMethod;
        // A property without a getter reads as null instead of throwing.
        if (getMethod is null)
            return null!;
        return getMethod.Invoke(getMethod.IsStatic ? null : component, null);
    }

    public override void ResetValue(object component)
    {
        try
        {
            // Goes through SetValue, so the read-only flag or a missing setter still blocks the
            // write; with no constant value, nothing changes.
            SetValue(component, _propertyInfo.GetConstantValue());
        }
        catch (InvalidOperationException)
        {
        }
    }

    public override void SetValue(object? component, [CanBeNull] object? value)
    {
        // Both refusals below return quietly, without an exception.
        if (_asReadOnly)
            return;
        var setMethod = _propertyInfo.SetMethod;
        if (setMethod is null)
            return;
        setMethod.Invoke(setMethod.IsStatic ? null : component, [value]);
    }

    public override bool ShouldSerializeValue(object component)
    {
        return false;
    }

    [CanBeNull]
    public override Type? ComponentType
    {
        get { return _propertyInfo.DeclaringType; }
    }

    public override bool IsReadOnly
    {
        get { return _propertyInfo.SetMethod is null || _asReadOnly; }
    }

    [CanBeNull]
    public override Type? PropertyType
    {
        get { return _propertyInfo.GetReturnedType(); }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
