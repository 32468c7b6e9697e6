namespace BriviNex.BaseLib.Composition;

/// <summary>
///    Composes multiple objects and enables method calls to the group of objects composed into this instance.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(InterfaceCompositorContract))]
[System.Runtime.InteropServices.ComVisible(false)]
public interface IInterfaceCompositor
{
    /// <summary>
    ///    Type of the composed interface.
    /// </summary>
    /// <value>
    ///    Type of the composed interface.
    /// </value>
    /// <remarks>
    ///    <para>
    ///       This property describes a type of the interface to which an instance of the <b>IInterfaceCompositor</b>
    ///       composites calls.
    ///    </para>
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    System.Type ComposedInterfaceType
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get;
    }

    /// <summary>
    ///    Determines whether an instance of the <b>IInterfaceCompositor</b> is empty, that is, no items have been added
    ///    to it.
    /// </summary>
    /// <value>
    ///    true if an instance of the <b>IInterfaceCompositor</b> is empty; false otherwise.
    /// </value>
    bool IsEmpty { get; }

    /// <summary>
    ///    Adds an item.
    /// </summary>
    /// <param name="item">
    ///    Item to be added.
    /// </param>
    /// <remarks>
    ///    <para>
    ///       Normally, the <paramref name="item"/> should conform to the interface that the composer composes for.
    ///       That is, <paramref name="item"/> should be also of type <see cref="ComposedInterfaceType"/> or
    ///       <b>IInterfaceCompositor</b> object implementing the same interface as the current object.
    ///    </para>
    /// </remarks>
    void Add([JetBrains.Annotations.NotNull] object item);

    /// <summary>
    ///    Removes an item.
    /// </summary>
    /// <param name="item">
    ///    Item to be removed.
    /// </param>
    /// <returns>
    ///    true if the <paramref name="item"/> is successfully removed; otherwise, false.
    /// </returns>
    bool Remove([JetBrains.Annotations.NotNull] object item);
}
