using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable RedundantExtendsListEntry
// ReSharper disable RedundantJetBrainsAnnotation
// ReSharper disable RedundantOverriddenMember
// ReSharper disable RedundantAccessorKeyword
#pragma warning disable 0809 // obsolete

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Represents a property defined by <see cref="ICustomTypeDescriptor"/> for a component.
/// </summary>
internal class DerivedPropertyDescriptor : PropertyDescriptor
{
    /// <summary>
    /// All metadata and value access is forwarded to this descriptor; subclasses override only what
    /// they redirect.
    /// </summary>
    [NotNull]
    private readonly PropertyDescriptor _originalPropertyDescriptor;

    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="originalPropertyDescriptor">
    /// Original property descriptor to construct a <c>DerivedPropertyDescriptor</c> from.
    /// </param>
    public DerivedPropertyDescriptor([NotNull] PropertyDescriptor originalPropertyDescriptor) :
        base(originalPropertyDescriptor.PassThroughNonNull(nameof(originalPropertyDescriptor)))
    {
        // The base constructor copies name and attributes from the original; the member overrides
        // below read it live instead.
        _originalPropertyDescriptor = originalPropertyDescriptor;
    }

    /// <summary>
    /// Determines whether an object instance is equal to the current object instance.
    /// </summary>
    /// <param name="obj">
    /// The object to compare with the current object.
    /// </param>
    /// <returns>
    /// <c>true</c> if the object instance is equal to the current object instance; otherwise, <c>false</c>.
    /// </returns>
    [MustUseReturnValue]
    public override bool Equals(object? obj)
    {
        // Null never matches; the exact type check keeps subclasses from matching the base.
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != this.GetType()) return false;
        return Equals((DerivedPropertyDescriptor) obj);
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
        // Combines the base hash with the original's so equal wrappers over equal originals hash
        // alike.
        return base.GetHashCode() ^ _originalPropertyDescriptor.GetHashCode() ^ 0;
    }

    /// <summary>
    /// When overridden in a derived class, gets a collection of attributes for this member.
    /// </summary>
    /// <returns>
    /// A collection of <see cref="Attribute"/> objects for this member, or
    /// an empty collection if there are no attributes.
    /// </returns>
    [ItemNotNull]
    public override AttributeCollection Attributes
    {
        // Returns the original's attributes, so attributes copied into the base at construction
        // are not what callers see.
        get { return _originalPropertyDescriptor.Attributes; }
    }

    /// <summary>
    /// When overridden in a derived class, gets the name of the category to
    /// which the member belongs, as specified in the <see cref="CategoryAttribute"/>.
    /// </summary>
    /// <returns>
    /// The name of the category to which this member belongs. If there is no
    /// <c>CategoryAttribute</c>, the category name is set to the
    /// default category, Misc.
    /// </returns>
    public override string Category
    {
        // Category comes from the original, not from this descriptor's copied attributes.
        get { return _originalPropertyDescriptor.Category; }
    }

    /// <summary>
    /// Gets the type converter for this property.
    /// </summary>
    /// <returns>
    /// A <see cref="TypeConverter"/> that is used to convert the <see cref="PropertyType"/> of this property.
    /// </returns>
    public override TypeConverter Converter
    {
        // The original's converter is reused, so conversion follows the original property type.
        get { return _originalPropertyDescriptor.Converter; }
    }

    /// <summary>
    /// When overridden in a derived class, gets the type of the
    /// component this property is bound to.
    /// </summary>
    /// <returns>
    /// A <see cref="Type"/> that represents the type of component this property is bound to.
    /// When the <see cref="GetValue"/> or
    /// the <see cref="SetValue"/> methods are
    /// invoked, they are performed against an instance of this type.
    /// </returns>
    [CanBeNull]
    public override Type? ComponentType
    {
        // Reports the original's component type even when a subclass redirects calls to another
        // object.
        get { return _originalPropertyDescriptor.ComponentType; }
    }

    /// <summary>
    /// When overridden in a derived class, gets the description of the member, as specified in the
    /// <see cref="DescriptionAttribute"/>.
    /// </summary>
    /// <returns>
    /// The description of the member.
    /// </returns>
    public override string Description
    {
        // Description is forwarded live from the original.
        get { return _originalPropertyDescriptor.Description; }
    }

    /// <summary>
    /// When overridden in a derived class, gets a value indicating
    /// whether this member should be set only at design time.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this member should be set only at design time; otherwise, <c>false</c>.
    /// </returns>
    public override bool DesignTimeOnly
    {
        // Design-time-only flag is forwarded from the original.
        get { return _originalPropertyDescriptor.DesignTimeOnly; }
    }

    /// <summary>
    /// When overridden in a derived class, gets the name that can
    /// be displayed in a window, such as a Properties window.
    /// </summary>
    /// <returns>
    /// The name to display for the member.
    /// </returns>
    [NotNull]
    public override string DisplayName
    {
        // Display name is forwarded rather than taken from the base copy.
        get { return _originalPropertyDescriptor.DisplayName; }
    }

    /// <summary>
    /// When overridden in a derived class, gets a value indicating
    /// whether this member should be visible only in advanced mode.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the member should be browsable only
    /// in advanced mode; otherwise <c>false</c>.
    /// </returns>
    public override bool IsBrowsable
    {
        // Browsability is decided by the original.
        get { return _originalPropertyDescriptor.IsBrowsable; }
    }

    /// <summary>
    /// Gets a value indicating whether this property should be localized, as specified in the <see cref="LocalizableAttribute"/>.
    /// </summary>
    /// <returns>
    /// <c>true</c> If the member is marked with the <c>LocalizableAttribute</c> and the value of
    /// its <c>Localizable</c> property is <c>true</c>; otherwise, <c>false</c>.
    /// </returns>
    public override bool IsLocalizable
    {
        // Localizability is decided by the original.
        get { return _originalPropertyDescriptor.IsLocalizable; }
    }

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether this property is read-only.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the property is read-only; otherwise, <c>false</c>.
    /// </returns>
    public override bool IsReadOnly
    {
        // Read-only state is decided by the original.
        get { return _originalPropertyDescriptor.IsReadOnly; }
    }

    /// <summary>
    /// When overridden in a derived class, gets the name of the member.
    /// </summary>
    /// <returns>
    /// The name of the member.
    /// </returns>
    public override string Name
    {
        // Name is forwarded from the original.
        get { return _originalPropertyDescriptor.Name; }
    }

    /// <summary>
    /// When overridden in a derived class, gets the type of the property.
    /// </summary>
    /// <returns>
    /// A <see cref="Type"/> that represents the type of the property.
    /// </returns>
    [CanBeNull]
    public override Type? PropertyType
    {
        // May be null because the original's type is passed through unchanged.
        get { return _originalPropertyDescriptor.PropertyType; }
    }

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether this
    /// property descriptor supports change events.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the property descriptor supports the <see cref="INotifyPropertyChanged.PropertyChanged"/>
    /// event; otherwise, <c>false</c>.
    /// </returns>
    public override bool SupportsChangeEvents
    {
        // Change-event support is decided by the original.
        get { return _originalPropertyDescriptor.SupportsChangeEvents; }
    }

    /// <summary>
    /// When overridden in a derived class, adds a handler to the <c>ValueChanged</c> event.
    /// </summary>
    /// <param name="component">
    /// The component to add the handler to.
    /// </param>
    /// <param name="handler">
    /// The delegate to add as a listener.
    /// </param>
    public override void AddValueChanged(object component, EventHandler handler)
    {
        // The handler is registered on the original, so its event store holds it.
        _originalPropertyDescriptor.AddValueChanged(component, handler);
    }

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether resetting the component will
    /// change the value of the component.
    /// </summary>
    /// <param name="component">
    /// The component to test for reset capability.
    /// </param>
    /// <returns>
    /// <c>true</c> if resetting the component changes its value; otherwise, <c>false</c>.
    /// </returns>
    public override bool CanResetValue(object component)
    {
        // Reset capability is decided by the original.
        return _originalPropertyDescriptor.CanResetValue(component);
    }

    /// <summary>
    /// Gets a collection of property descriptors for the members of the <see cref="OriginalPropertyDescriptor"/>
    /// data type filtered using the specified attribute array.
    /// </summary>
    /// <param name="instance">
    /// A component that might provide the members to get descriptions for.
    /// </param>
    /// <param name="filter">
    /// An array of attributes that describe the properties to get.
    /// </param>
    /// <returns>
    /// The collection of property descriptors for the specified component.
    /// </returns>
    public override PropertyDescriptorCollection GetChildProperties(object? instance, Attribute[]? filter)
    {
        // Child properties come from the original for the given instance.
        return _originalPropertyDescriptor.GetChildProperties(instance, filter);
    }

    /// <summary>
    /// Gets an instance of the given editor type for this property.
    /// </summary>
    /// <param name="editorBaseType">
    /// Specifies the type of editor to retrieve (typically <see cref="UITypeEditor"/> or <see cref="ComponentEditor"/>).
    /// </param>
    /// <returns>
    /// An instance of the specified editor type, or null if no editor exists.
    /// </returns>
    public override object? GetEditor(Type editorBaseType)
    {
        // Editor lookup is forwarded to the original.
        return _originalPropertyDescriptor.GetEditor(editorBaseType);
    }

    /// <summary>
    /// Gets the object that is used to invoke a member. The object is an instance of an object or component or
    /// subcomponent.
    /// </summary>
    /// <param name="type">
    /// The type of object that is used to invoke.
    /// </param>
    /// <param name="instance">
    /// A component that represents the property's owner.
    /// </param>
    /// <returns>
    /// An object that is used to invoke a member.
    /// </returns>
    protected override object GetInvocationTarget(Type type, object instance)
    {
        // GetInvocationTarget is protected on the original, so reflection is the only way to reach
        // its override; ancestor types are searched because the override may be declared on a base
        // class.
        _originalPropertyDescriptor.TryInvokeMethodIncludingAncestorTypes("GetInvocationTarget",
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
            [type, instance], out object? invocationTarget);
        // If the call fails or yields null, the instance itself becomes the target.
        return invocationTarget ?? instance;
    }

    /// <summary>
    /// When overridden in a derived class, gets the current value of the property on a component.
    /// </summary>
    /// <remarks>
    /// To determine the type to create when implementing this method, call the
    /// <see cref="PropertyType"/> property.
    /// </remarks>
    /// <param name="component">
    /// The object for which the property value is requested.
    /// </param>
    /// <returns>
    /// The current value of the property of component.
    /// </returns>
    public override object? GetValue(object component)
    {
        // Reads through the original against the component as given.
        return _originalPropertyDescriptor.GetValue(component);
    }

    /// <summary>
    /// When overridden in a derived class, removes a handler for the <c>ValueChanged</c> event.
    /// </summary>
    /// <param name="component">
    /// The component to remove the handler from.
    /// </param>
    /// <param name="handler">
    /// The delegate to remove as a listener.
    /// </param>
    public override void RemoveValueChanged(object component, EventHandler handler)
    {
        // Removal must use the same component as the matching add.
        _originalPropertyDescriptor.RemoveValueChanged(component, handler);
    }

    /// <summary>
    /// Resets the value for this property of the component.
    /// </summary>
    /// <param name="component">
    /// The component with the property value that is to be reset to the default value.
    /// </param>
    public override void ResetValue(object component)
    {
        // Reset is delegated to the original.
        _originalPropertyDescriptor.ResetValue(component);
    }

    /// <summary>
    /// When overridden in a derived class, sets the value of the component to a different value.
    /// </summary>
    /// <param name="component">
    /// The component with the property value that is to be set.
    /// </param>
    /// <param name="value">
    /// The new value.
    /// </param>
    public override void SetValue([NotNull] object component, [CanBeNull] object? value)
    {
        // Writes through the original; any ValueChanged comes from it.
        _originalPropertyDescriptor.SetValue(component, value);
    }

    /// <summary>
    /// When overridden in a derived class, determines a value indicating whether the value of this property needs to be persisted.
    /// </summary>
    /// <param name="component">
    /// The component with the property to be examined for persistence.
    /// </param>
    /// <returns>
    /// <c>true</c> if the property should be persisted; otherwise, <c>false</c>.
    /// </returns>
    public override bool ShouldSerializeValue(object component)
    {
        // Persistence is decided by the original.
        return _originalPropertyDescriptor.ShouldSerializeValue(component);
    }

    /// <summary>
    /// Gets an original property descriptor that this property descriptor is derived from.
    /// </summary>
    /// <returns>
    /// Original property descriptor that this property descriptor is derived from.
    /// </returns>
    [NotNull]
    public PropertyDescriptor OriginalPropertyDescriptor
    {
        // Exposed so callers can reach the wrapped descriptor.
        get { return _originalPropertyDescriptor; }
    }

    /// <summary>
    /// Determines whether the specified <see cref="DerivedPropertyDescriptor"/> is equal to the current
    /// <see cref="DerivedPropertyDescriptor"/>.
    /// </summary>
    /// <param name="other">
    /// The <see cref="DerivedPropertyDescriptor"/> to compare with the current <see cref="DerivedPropertyDescriptor"/>.
    /// </param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="DerivedPropertyDescriptor"/> is equal to the current
    /// <see cref="DerivedPropertyDescriptor"/>; otherwise, <c>false</c>.
    /// </returns>
    protected bool Equals([NotNull] DerivedPropertyDescriptor other)
    {
        // Also requires the originals to be equal, not only the base name and attributes.
        return base.Equals(other) && _originalPropertyDescriptor.Equals(other._originalPropertyDescriptor);
    }

    /// <summary>
    /// Empty invariant hook kept for tooling that finds it by name.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
