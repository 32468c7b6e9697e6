using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable RedundantJetBrainsAnnotation

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Implements a <see cref="PropertyDescriptor"/> for a property on a child component of another component.
/// </summary>
internal class ChildComponentPropertyDescriptor : DerivedPropertyDescriptor
{
    /// <summary>
    /// Invoked on every access with the owning component; a null result turns each member into a
    /// no-op or default rather than throwing.
    /// </summary>
    [NotNull]
    private readonly Func<object, object?> _getChildComponent;

    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="originalPropertyDescriptor">
    /// Original property descriptor to construct a <c>ChildComponentPropertyDescriptor</c> from.
    /// </param>
    /// <param name="getChildComponent">
    /// Function to call to obtain the child component. If the result is null, all access to the property
    /// will be suppressed.
    /// </param>
    public ChildComponentPropertyDescriptor([NotNull] PropertyDescriptor originalPropertyDescriptor,
        [NotNull] Func<object, object?> getChildComponent) :
        base(originalPropertyDescriptor.PassThroughNonNull(nameof(originalPropertyDescriptor)))
    {
        // Stored without a null check, so a null delegate only fails on first use.
        _getChildComponent = getChildComponent;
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
    public override bool Equals(object? obj)
    {
        // A null argument is never equal; ReferenceEquals then short-cuts the common self-compare.
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Exact type match keeps equality symmetric with subclasses, which would otherwise compare
        // equal through the base check.
        if (obj.GetType() != this.GetType()) return false;
        return Equals((ChildComponentPropertyDescriptor) obj);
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
    public override int GetHashCode()
    {
        // Hashes the delegate as well, so two descriptors over the same original but different
        // child accessors land in different buckets, matching Equals.
        return base.GetHashCode() ^ _getChildComponent.GetHashCode() ^ 0;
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
        // The handler is attached to the child, not the owner, so RemoveValueChanged must resolve
        // the same child for removal to work.
        var childComponent = GetChildComponent(component);
        if (childComponent is not null)
            base.AddValueChanged(childComponent, handler);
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
        // With no child there is nothing to reset, so false is reported rather than asking the
        // original descriptor.
        var childComponent = GetChildComponent(component);
        return childComponent is not null && base.CanResetValue(childComponent);
    }

    /// <summary>
    /// Gets the collection of property descriptors for this property.
    /// </summary>
    /// <param name="instance">
    /// A component that represents the property's owner. If the instance is null, then no child properties
    /// will be returned.
    /// </param>
    /// <param name="filter">
    /// The attribute array used to filter the property descriptors.
    /// </param>
    /// <returns>
    /// The collection of property descriptors for this property.
    /// </returns>
    public override PropertyDescriptorCollection GetChildProperties([CanBeNull] object instance,
        [CanBeNull] Attribute[] filter)
    {
        // A null child is passed on, so the original descriptor decides what an absent instance
        // yields.
        return base.GetChildProperties(GetChildComponent(instance), filter);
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
        // Returning null here lets callers that reflect on the target see that no child exists.
        var childComponent = GetChildComponent(instance);
        if (childComponent is null)
            return null!;
        return base.GetInvocationTarget(type, childComponent);
    }

    /// <summary>
    /// When overridden in a derived class, gets the current value of the property on a component.
    /// </summary>
    /// <param name="component">
    /// The component with the property for which to retrieve the value.
    /// </param>
    /// <returns>
    /// The value of a property for a given component.
    /// </returns>
    public override object? GetValue(object component)
    {
        // Reads on a missing child yield null instead of an exception.
        var childComponent = GetChildComponent(component);
        if (childComponent is null)
            return null;
        return base.GetValue(childComponent);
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
        // Must resolve the same child as AddValueChanged did; if the accessor now returns another
        // object, the handler stays attached to the old one.
        var childComponent = GetChildComponent(component);
        if (childComponent is not null)
            base.RemoveValueChanged(childComponent, handler);
    }

    /// <summary>
    /// When overridden in a derived class, resets the value for this property of the component.
    /// </summary>
    /// <param name="component">
    /// The component with the property value that is to be reset.
    /// </param>
    public override void ResetValue(object component)
    {
        // A missing child makes reset a silent no-op.
        var childComponent = GetChildComponent(component);
        if (childComponent is not null)
            base.ResetValue(childComponent);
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
    public override void SetValue(object component, object? value)
    {
        // Writes to a missing child are dropped without notice.
        var childComponent = GetChildComponent(component);
        if (childComponent is not null)
            base.SetValue(childComponent, value);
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
        // Nothing is persisted when the child is absent.
        var childComponent = GetChildComponent(component);
        return childComponent is not null && base.ShouldSerializeValue(childComponent);
    }

    /// <summary>
    /// Determines whether the specified <see cref="ChildComponentPropertyDescriptor"/> is equal to the current
    /// <see cref="ChildComponentPropertyDescriptor"/>.
    /// </summary>
    /// <param name="other">
    /// The <see cref="ChildComponentPropertyDescriptor"/> to compare with the current <see cref="ChildComponentPropertyDescriptor"/>.
    /// </param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="ChildComponentPropertyDescriptor"/> is equal to the current
    /// <see cref="ChildComponentPropertyDescriptor"/>; otherwise, <c>false</c>.
    /// </returns>
    protected bool Equals([NotNull] ChildComponentPropertyDescriptor other)
    {
        // Delegate equality compares target and method, so two separately created lambdas over the
        // same code may still differ.
        return base.Equals(other) && _getChildComponent.Equals(other._getChildComponent);
    }

    [CanBeNull]
    private object? GetChildComponent([CanBeNull] object? component)
    {
        // The accessor receives the component as given, including null, so it must tolerate a null
        // owner.
        return _getChildComponent.Invoke(component!);
    }

    /// <summary>
    /// Empty invariant hook kept for tooling that finds it by name.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
