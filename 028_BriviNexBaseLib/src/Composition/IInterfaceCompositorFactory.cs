namespace BriviNex.BaseLib.Composition;

/// <summary>
///    Creates an instance of <see cref="IInterfaceCompositor"/> based on a given type, or returns null if such
///    an object cannot be created.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(InterfaceCompositorFactoryContract))]
[System.Runtime.InteropServices.ComVisible(false)]
public interface IInterfaceCompositorFactory
{
    /// <summary>
    ///    Creates an interface compositor for the provided type.
    /// </summary>
    /// <param name="type">
    ///    The type of a composed interface.
    /// </param>
    /// <returns>
    ///    An instance of <see cref="IInterfaceCompositor"/> for the provided type;
    ///    otherwise, null.
    /// </returns>
    /// <remarks>
    ///    <para>
    ///       This method can return null, to signalize that it does not know how to handle the parameter.
    ///    </para>
    /// </remarks>
    [JetBrains.Annotations.CanBeNull]
    IInterfaceCompositor Create([JetBrains.Annotations.NotNull] System.Type type);
}
