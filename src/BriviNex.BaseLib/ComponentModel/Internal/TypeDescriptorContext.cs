using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

#region Class TypeDescriptorContext

/// <summary>
/// Provides context for TypeDescriptor services.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class TypeDescriptorContext : ITypeDescriptorContext
{

#region Construction

/// <summary>
/// Initializes a new instance.
/// </summary>
/// <param name="instance"> The instance of the object that is being edited. </param>
/// <remarks>
/// The <see cref="PropertyDescriptor"/> will remain <b>null</b>. Some
/// <see cref="TypeDescriptor"/>, such as <see cref="TypeDescriptor.GetConverter(object)"/>, will not provide proper
/// context for services, such as <see cref="ITypeDescriptorContext.GetService"/> for
/// <see cref="ITypeDescriptorContext2"/>, or <see cref="ITypeDescriptorContext.ValueContainer"/> and
/// <see cref="ITypeDescriptorContext.PropertyDescriptor"/> for <see cref="TypeConverter.CanConvertFrom(ITypeDescriptorContext, Type)"/>.
/// If you need to use services of the type descriptor context in your object's <see cref="TypeConverter"/>, such as
/// changing an UI after change in the property, use the constructor that also accepts the property descriptor.
/// </remarks>
/// <seealso cref="Create(object,string)"/>
public TypeDescriptorContext([CanBeNull] object instance)
    : this(instance, /* propertyDescriptor */ null)
{
}

/// <summary>
/// Initializes a new instance.
/// </summary>
/// <param name="instance"> The instance of the object that is being edited. </param>
/// <param name="propertyDescriptor"> The property being assigned/edited. </param>
/// <seealso cref="Create(object,string)"/>
public TypeDescriptorContext([CanBeNull] object instance, [CanBeNull] PropertyDescriptor propertyDescriptor)
{
    // Either value may be null; both are fixed after construction because their setters are
    // private.
    Instance = instance;
    PropertyDescriptor = propertyDescriptor;
}

/// <summary>
/// Creates the type descriptor context.
/// </summary>
/// <param name="instance"> The object being converted. </param>
/// <param name="propertyName"> Name of the property being converted. </param>
/// <returns>
/// The type descriptor context.
/// </returns>
[NotNull]
public static TypeDescriptorContext Create([NotNull] object instance, [NotNull] string propertyName)
{
    // Both checks run before the lookup, so a null argument fails here rather than inside
    // TypeDescriptor.
    Always.RequiresNotNull(instance, nameof(instance));
    Always.RequiresNotNull(propertyName, nameof(propertyName));

    // The indexer returns null when the instance has no property of that name. The context is
    // still created, just with a null PropertyDescriptor.
    PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(instance)[propertyName];
    return new TypeDescriptorContext(instance, propertyDescriptor);
}

#endregion // Construction

/// <summary>
/// Adds the given service to the context.
/// </summary>
/// <param name="serviceType"> The type of service to add. </param>
/// <param name="serviceInstance"> An instance of the service type to add. </param>
public void AddService([NotNull] Type serviceType, [CanBeNull] object serviceInstance)
{
    Always.RequiresNotNull(serviceType, nameof(serviceType));

    // The indexer adds or replaces, so adding a type twice keeps the last instance. Storing a null
    // instance reads back the same as no service.
    Services[serviceType] = serviceInstance;
}

/// <summary>
/// Removes the given service type from the service container.
/// </summary>
/// <param name="serviceType"> The type of service to remove. </param>
public void RemoveService([NotNull] Type serviceType)
{
    Always.RequiresNotNull(serviceType, nameof(serviceType));

    // Uses the field, not the property, so removing from a context that never had services does
    // not allocate a table.
    _services?.Remove(serviceType);
}

#region Implementation of IServiceProvider

/// <summary>
/// Gets the requested service.
/// </summary>
/// <param name="serviceType"> A service to retrieve. </param>
/// <returns>
/// An instance of the service if it is available, otherwise <b>null</b>.
/// </returns>
[CanBeNull]
public object GetService([NotNull] Type serviceType)
{
    Always.RequiresNotNull(serviceType, nameof(serviceType));

    // Hashtable returns null for a missing key, so an absent service and a never-created table
    // both give null.
    return _services?[serviceType];
}

#endregion // Implementation of IServiceProvider

#region Implementation of ITypeDescriptorContext

/// <summary>
/// This method is called to raise the System.ComponentModel.IComponentChangeService.ComponentChanging event.
/// </summary>
/// <returns>
/// true if this object can be changed; false it is not possible to change the object.
/// </returns>
public bool OnComponentChanging()
{
    // Just say yes.
    return true;
}

/// <summary>
/// This method is called to raise the IComponentChangeService.ComponentChanged event.
/// </summary>
public void OnComponentChanged()
{
}

/// <summary>
/// Gets the container representing this instance.
/// </summary>
/// <returns> Returns the container for this instance. A container can hold zero or more components and is useful
/// to a component designer. </returns>
[CanBeNull]
public IContainer Container => null;

/// <summary>
/// Gets the object being browsed. This may return null.
/// </summary>
/// <returns> Container that invokes the ITypeDescriptorContext. </returns>
[CanBeNull]
public object? Instance { get; private set; }

/// <summary>
/// Gets the property descriptor that is associated with the given context item.
/// </summary>
public PropertyDescriptor? PropertyDescriptor { get; private set; }

#endregion // Implementation of ITypeDescriptorContext

/// <summary>
/// Gets the dictionary of services owned by this object.
/// </summary>
[ItemCanBeNull]
[NotNull]
private System.Collections.Hashtable Services
{
    get
    {
        // The table is created on first write only; reads and removals go through the field and
        // tolerate null.
        if (_services == null)
        {
            _services = new System.Collections.Hashtable();
        }

        return _services;
    }
}

[CanBeNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[ItemCanBeNull]
private System.Collections.Hashtable? _services;
}

#endregion // class TypeDescriptorContext

} // namespace BriviNex.BaseLib.ComponentModel.Internal
