using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Utilities;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// Provides a wrapper, such that will never result in exception when getting a value.
/// </summary>
[ComVisibleAttribute(false)]
public class ValueTypeDescriptor : PropertyDescriptor
{
    /// <summary>
    /// The wrapped descriptor; reads, writes, resets and serialization queries are all delegated to
    /// it.
    /// </summary>
    [NotNull]
    private readonly PropertyDescriptor _originalPropertyDescriptor;

    /// <summary>
    /// May be null; used only when PropertyType needs a value to inspect.
    /// </summary>
    [CanBeNull]
    private readonly object _component;

    /// <summary>
    /// Set by every value read and consulted by IsReadOnly. While the last read failed, the
    /// property reports read-only, so the grid does not offer to edit the error text.
    /// </summary>
    private bool _wasGetValueError;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="originalPropertyDescriptor"></param>
    /// <param name="component"></param>
    public ValueTypeDescriptor([NotNull] PropertyDescriptor originalPropertyDescriptor, [CanBeNull] object component)
        : base(Diagnostics.Always.PassThroughNonNull(originalPropertyDescriptor, nameof(originalPropertyDescriptor)),
            PropertyDescriptorUtilities.GetAttributes(originalPropertyDescriptor))
    {
        // No need to check 'component'.

        this._originalPropertyDescriptor = originalPropertyDescriptor;
        this._component = component;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="originalPropertyDescriptor"></param>
    /// <param name="component"></param>
    /// <param name="attributes"></param>
    public ValueTypeDescriptor([NotNull] string name, [NotNull] PropertyDescriptor originalPropertyDescriptor,
        [CanBeNull] object component, [CanBeNull] [ItemNotNull] Attribute[] attributes)
        : base(Diagnostics.Always.PassThroughAllNonNull(name, nameof(name)),
            Diagnostics.Always.PassThroughNullOrAllNonNull(attributes, nameof(attributes)))
    {
        Diagnostics.Always.RequiresNotNull(originalPropertyDescriptor, nameof(originalPropertyDescriptor));
        // No need to check 'component'.

        this._originalPropertyDescriptor = originalPropertyDescriptor;
        this._component = component;
    }

    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        // Two wrappers are equal only with an equal wrapped descriptor, an equal component and
        // equal base descriptor state.
        ValueTypeDescriptor other = obj as ValueTypeDescriptor;
        return (other != null && other._originalPropertyDescriptor.Equals(this._originalPropertyDescriptor)
            && Equals(other._component, this._component) && base.Equals(other));
    }

    [MustUseReturnValue]
    public override int GetHashCode()
    {
        unchecked
        {
            // Unchecked lets the multiply wrap instead of throwing on overflow. The hash uses
            // fewer fields than Equals, so equal wrappers still get equal hashes.
            return (this._originalPropertyDescriptor.GetHashCode() * 397) ^ (this._component != null ? this._component.GetHashCode() : 0);
        }
    }

    /// <summary>
    /// Gets the type of the component this property is bound to.
    /// </summary>
    [CanBeNull]
    public override Type ComponentType => this._originalPropertyDescriptor.ComponentType;

    /// <summary>
    /// Gets a value indicating whether this property is read-only.
    /// </summary>
    public override bool IsReadOnly => _wasGetValueError || _originalPropertyDescriptor.IsReadOnly;

    /// <summary>
    /// Gets the type of the property.
    /// </summary>
    [CanBeNull]
    public override Type PropertyType
    {
        get
        {
            // The type comes from the current value's runtime type, not the declared one, and
            // reading it also updates the error flag. If the read fails, the error text is
            // returned, so the reported type becomes string. With no stored component, a plain
            // object is passed in its place.
            object propertyValue = OriginalPropertyDescriptorGetValue(this._component ?? new object());
            return propertyValue != null ? propertyValue.GetType() : this._originalPropertyDescriptor.PropertyType;
        }
    }

    /// <summary>
    /// Returns whether resetting the component changes the value of this property.
    /// </summary>
    /// <param name="component">The component to test for reset capability.</param>
    public override bool CanResetValue(object component)
    {
        return this._originalPropertyDescriptor.CanResetValue(component);
    }

    /// <summary>
    /// Gets the current value of the property on a specified component.
    /// </summary>
    /// <param name="component">The component with the property for which to retrieve the value.</param>
    /// <returns>The value of a property for a given component. If getting the value fails, returns a string that describes the error.</returns>
    public override object GetValue(object component)
    {
        return OriginalPropertyDescriptorGetValue(component);
    }

    /// <summary>
    /// Resets the value for this property of the component.
    /// </summary>
    /// <param name="component">The component with the property value that is to be reset to the default value.</param>
    public override void ResetValue(object component)
    {
        this._originalPropertyDescriptor.ResetValue(component);
    }

    /// <summary>
    /// Sets the value of the component to a different value.
    /// </summary>
    /// <param name="component">The component with the property value that is to be set.</param>
    /// <param name="value">The new value.</param>
    public override void SetValue(object component, object value)
    {
        this._originalPropertyDescriptor.SetValue(component, value);
    }

    /// <summary>
    /// Determines a value indicating whether the value of this property needs to be persisted.
    /// </summary>
    /// <param name="component">The component with the property to be examined for persistence.</param>
    public override bool ShouldSerializeValue(object component)
    {
        return this._originalPropertyDescriptor.ShouldSerializeValue(component);
    }

    [CanBeNull]
    private object OriginalPropertyDescriptorGetValue([NotNull] object component)
    {
        try
        {
            this._wasGetValueError = false;
            // The flag is cleared before the read, so a success after an earlier failure makes the
            // property editable again.
            return this._originalPropertyDescriptor.GetValue(component);
        }
        catch (Exception exception)
        {
            this._wasGetValueError = true;
            // The full exception text is returned in place of the value, so a failing getter shows
            // as text in the grid instead of raising an error.
            return exception.ToString();
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
}
