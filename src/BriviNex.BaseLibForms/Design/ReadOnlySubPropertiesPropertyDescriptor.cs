using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Design
{

/// <summary>
/// Decorates a <see cref="PropertyDescriptor"/> so that value of the specified properties is read-only (grayed-out in the property grid)
/// </summary>
internal class ReadOnlySubPropertiesPropertyDescriptor : PropertyDescriptor
{
    [NotNull]
    private readonly PropertyDescriptor _originalPropertyDescriptor;

    [NotNull]
    private readonly IEnumerable<string> _readOnlyPropertyNames;

    /// <summary>
    /// The base constructor copies the name and attributes from the original. The null check sits
    /// in both base arguments because the base constructor runs before the body.
    /// </summary>
    public ReadOnlySubPropertiesPropertyDescriptor(
        [NotNull] PropertyDescriptor originalPropertyDescriptor,
        [NotNull] IEnumerable<string> readOnlyPropertyNames
        ) :
        base(Check.PassThroughNonNull(originalPropertyDescriptor, nameof(originalPropertyDescriptor)),
            PropertyDescriptorUtilities.GetAttributes(Check.PassThroughNonNull(originalPropertyDescriptor, nameof(originalPropertyDescriptor))))
    {
        _originalPropertyDescriptor = originalPropertyDescriptor;
        _readOnlyPropertyNames = readOnlyPropertyNames;
    }

    /// <summary>
    /// Returns whether resetting an object changes its value.
    /// </summary>
    /// <param name="component">The component to test for reset capability.</param>
    /// <returns><see langword="true" />, if resetting the component changes its value; otherwise, <see langword="false" />.</returns>
    public override bool CanResetValue(object component)
    {
        return _originalPropertyDescriptor.CanResetValue(component);
    }

    /// <summary>
    /// Returns the current value of the property on a component.
    /// </summary>
    /// <param name="component">The component with the property for which to retrieve the value.</param>
    /// <returns>The value of a property for a given component.</returns>
    public override object GetValue(object component)
    {
        return _originalPropertyDescriptor.GetValue(component);
    }

    /// <summary>
    /// Resets the value for this property of the component to the default value.
    /// </summary>
    /// <param name="component">The component with the property value that is to be reset to the default value.</param>
    public override void ResetValue(object component)
    {
        // Reset goes straight to the original, so CanResetValue and ResetValue behave exactly as
        // they do without the wrapper.
        _originalPropertyDescriptor.ResetValue(component);
    }

    /// <summary>
    /// Sets the value of the component to a different value.
    /// </summary>
    /// <param name="component">The component with the property value that is to be set.</param>
    /// <param name="value">The new value.</param>
    public override void SetValue(object component, [CanBeNull] object value)
    {
        // Writes go straight to the original descriptor, and IsReadOnly also comes from it. The
        // top-level value therefore stays as editable as before; only the named sub-properties are
        // affected, through the converter.
        _originalPropertyDescriptor.SetValue(component, value);
    }

    /// <summary>
    /// Determines whether the value of this property needs to be persisted.
    /// </summary>
    /// <param name="component">The component with the property to be examined for persistence.</param>
    /// <returns>
    /// <see langword="true" />, if the property should be persisted; otherwise,
    /// <see langword="false" />.
    /// </returns>
    public override bool ShouldSerializeValue(object component)
    {
        // Persistence follows the original descriptor, so designer serialization of the value is
        // the same as without the wrapper.
        return _originalPropertyDescriptor.ShouldSerializeValue(component);
    }

    /// <summary>
    /// When overridden in a derived class, gets the type of the component this <see cref="T:System.ComponentModel.PropertyDescriptor"/> is bound to.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.Type"/> that represents the type of component this <see cref="T:System.ComponentModel.PropertyDescriptor"/> is bound to. When the <see cref="M:System.ComponentModel.PropertyDescriptor.GetValue(System.Object)"/> or <see cref="M:System.ComponentModel.PropertyDescriptor.SetValue(System.Object,System.Object)"/> methods are invoked, the object specified might be an instance of this type.
    /// </returns>
    [CanBeNull]
    public override System.Type ComponentType => _originalPropertyDescriptor.ComponentType;

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether this property is read-only.
    /// </summary>
    /// <returns>
    /// <see langword="true"/> if the property is read-only; otherwise, <see langword="false"/>.
    /// </returns>
    public override bool IsReadOnly => _originalPropertyDescriptor.IsReadOnly;

    /// <summary>
    /// When overridden in a derived class, gets the type of the property.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.Type"/> that represents the type of the property.
    /// </returns>
    [CanBeNull]
    public override System.Type PropertyType => _originalPropertyDescriptor.PropertyType;

    /// <summary>
    /// When overridden in a derived class, adds a value-changed event handler to the <see cref="T:System.ComponentModel.TypeDescriptor"/>.
    /// </summary>
    /// <param name="component">The component to add the handler to.</param><param name="handler">The delegate to add as a listener.</param>
    public override void AddValueChanged(object component, System.EventHandler handler)
    {
        // Handlers are registered on the original descriptor, so change notifications raised for
        // the original reach subscribers of this wrapper. RemoveValueChanged must also go to the
        // original, or handlers could never be removed.
        _originalPropertyDescriptor.AddValueChanged(component, handler);
    }

    /// <summary>
    /// When overridden in a derived class, gets the collection of attributes for this member.
    /// </summary>
    /// <returns>
    /// An <see cref="T:System.ComponentModel.AttributeCollection"/> that provides the attributes for this member.
    /// </returns>
    [ItemNotNull]
    public override AttributeCollection Attributes => _originalPropertyDescriptor.Attributes;

    /// <summary>
    /// When overridden in a derived class, gets the name of the category to which the member belongs, as specified in the <see cref="T:System.ComponentModel.CategoryAttribute"/>.
    /// </summary>
    /// <returns>
    /// The name of the category to which the member belongs. If there is no <see cref="T:System.ComponentModel.CategoryAttribute"/>, the category name is set to the default category, "Misc".
    /// </returns>
    public override string Category => _originalPropertyDescriptor.Category;

    /// <summary>
    /// When overridden in a derived class, gets a type converter for this property.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.ComponentModel.TypeConverter"/> that is used to convert the <see cref="T:System.Type"/> of this property.
    /// </returns>
    public override TypeConverter Converter
    {
        get
        {
            var originalConverter = _originalPropertyDescriptor.Converter;
            // Sub-properties are made read-only only through this converter, which receives the
            // configured read-only property names. A new converter is built on each read, and a null
            // original converter gives null.
            if (originalConverter != null)
                return new ReadOnlyPropertiesTypeConverter(originalConverter, new List<string>(_readOnlyPropertyNames));
            return null;
        }
    }

    /// <summary>
    /// When overridden in a derived class, gets the description of the member, as specified in the <see cref="T:System.ComponentModel.DescriptionAttribute"/>.
    /// </summary>
    /// <returns>
    /// The description of the member. If there is no <see cref="T:System.ComponentModel.DescriptionAttribute"/>, the property value is set to the default, which is an empty string ("").
    /// </returns>
    public override string Description => _originalPropertyDescriptor.Description;

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether this member should be set only at design time.
    /// </summary>
    /// <returns>
    /// <see langword="true" /> if this member should be set only at design time; otherwise, <see langword="false" />.
    /// </returns>
    public override bool DesignTimeOnly => _originalPropertyDescriptor.DesignTimeOnly;

    /// <summary>
    /// When overridden in a derived class, gets the name that can be displayed in a window, such as a Properties window.
    /// </summary>
    /// <returns>
    /// The name to display for the member.
    /// </returns>
    [CanBeNull]
    public override string DisplayName => _originalPropertyDescriptor.DisplayName;

    /// <summary>
    /// Compares this instance to a given object to see if the are the same.
    /// </summary>
    /// <param name="obj">The object to compare to this instance.</param>
    /// <returns>
    /// <see langword="true" />, if <paramref name="obj" /> equals this instance.
    /// </returns>
    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        // Equality defers to the original descriptor, so this wrapper reports itself equal to the
        // original. GetHashCode matches, which keeps both consistent in hashed collections.
        return _originalPropertyDescriptor.Equals(obj);
    }


    /// <summary>
    /// Gets the descriptors for child properties of the instance.
    /// </summary>
    /// <param name="instance">An instance of the object to get the properties for.</param><param name="filter">An array of type <see cref="T:System.Attribute"/> that is used as a filter.</param>
    /// <returns>
    /// A <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> with the properties that match the specified attributes.
    /// </returns>
    [ItemNotNull]
    public override PropertyDescriptorCollection GetChildProperties(object instance, System.Attribute[] filter)
    {
        // Child properties come straight from the original descriptor and are not wrapped here.
        return _originalPropertyDescriptor.GetChildProperties(instance, filter);
    }

    /// <summary>
    /// When overridden in a derived class, gets an editor of the specified type.
    /// </summary>
    /// <param name="editorBaseType">The base type of the editor being requested.</param>
    /// <returns>
    /// The requested editor.
    /// </returns>
    public override object GetEditor(System.Type editorBaseType)
    {
        // The original editor is returned unchanged.
        return _originalPropertyDescriptor.GetEditor(editorBaseType);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this object.
    /// </returns>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Must stay in step with Equals, which also defers to the original.
        return _originalPropertyDescriptor.GetHashCode();
    }

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether this member should be visible only at design time.
    /// </summary>
    /// <returns>
    /// <see langword="true" /> if this member should be browsable at design time; otherwise, <see langword="false" />.
    /// </returns>
    public override bool IsBrowsable => _originalPropertyDescriptor.IsBrowsable;

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether this member should be localized, as specified in the <see cref="T:System.ComponentModel.LocalizableAttribute"/>.
    /// </summary>
    /// <returns>
    /// <see langword="true" /> if the member is marked with the <see cref="T:System.ComponentModel.LocalizableAttribute"/> set to <see langword="true"/>; otherwise, <see langword="false" />.
    /// </returns>
    public override bool IsLocalizable => _originalPropertyDescriptor.IsLocalizable;

    /// <summary>
    /// When overridden in a derived class, gets the name of the member.
    /// </summary>
    /// <returns>
    /// The name of the member.
    /// </returns>
    public override string Name => _originalPropertyDescriptor.Name;

    /// <summary>
    /// When overridden in a derived class, removes a value-changed event handler from the <see cref="T:System.ComponentModel.TypeDescriptor"/>.
    /// </summary>
    /// <param name="component">The component to remove the handler from.</param><param name="handler">The delegate to remove from the list.</param>
    public override void RemoveValueChanged(object component, System.EventHandler handler)
    {
        // Must mirror AddValueChanged and target the original, or the handler added there would
        // stay registered.
        _originalPropertyDescriptor.RemoveValueChanged(component, handler);
    }

    /// <summary>
    /// Gets a value indicating whether this instance supports change events.
    /// </summary>
    /// <returns><see langword="true"/> if change events are supported; otherwise, <see langword="false"/>.</returns>
    public override bool SupportsChangeEvents => _originalPropertyDescriptor.SupportsChangeEvents;

    /// <summary>
    /// Converts this <see cref="T:System.ComponentModel.PropertyDescriptor"/> to a string.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.ComponentModel.PropertyDescriptor"/>.
    /// </returns>
    [MustUseReturnValue]
    public override string ToString()
    {
        return _originalPropertyDescriptor.ToString();
    }
}

}
