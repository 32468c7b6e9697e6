using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Composition
{
/// <summary>
/// Contract class for <see cref="IInterfaceCompositor"/> interface.
/// </summary>
[ContractClassFor(typeof(IInterfaceCompositor))]
abstract class InterfaceCompositorContract : IInterfaceCompositor
{
    /// <summary>
    /// An <see cref="IInterfaceCompositor"/>-derrived type of the Compositor instance.
    /// </summary>
    public Type ComposedInterfaceType
    {
        get
        {
            // Implementations must never return a null interface type.
            ContractUtils.EnsuresNotNullResult<Type>();
            var result = default(Type);
            return result;
        }
    }

    /// <summary>
    /// Appends an item to an interface compositor.
    /// </summary>
    /// <param name="item">An interface or object to be appended.</param>
    /// <remarks>
    /// <para>The <paramref name="item"/> must implement the same interface the Compositor was built (constructed) for.</para>
    /// </remarks>
    public void Add(object item)
    {
        // Add requires a non-null item. The item must also implement the interface the compositor
        // was built for.
        ContractUtils.RequiresNotNull(item, "item");
    }

    /// <summary>
    /// Returns a value indicating whether an instance of a Compositor is empty.
    /// </summary>
    /// <value>
    /// <strong>true</strong> if the Compositor is empty; otherwise, <strong>false</strong>.
    /// </value>
    public abstract bool IsEmpty { get; }

    /// <summary>
    /// Removes an item from an interface compositor.
    /// </summary>
    /// <param name="item">An interface or object to be removed.</param>
    public bool Remove(object item)
    {
        // Remove requires a non-null item. The result tells whether an item was removed.
        ContractUtils.RequiresNotNull(item, "item");
        var result = default(bool);
        return result;
    }
}
}
