namespace BriviNex.BaseLib.Composition;

/// <summary>
///    An interface for services that are capable of dynamically creating instances of certain types.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(ObjectFactoryServiceContract))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IObjectFactoryService
{
    /// <summary>
    ///    Types supported.
    /// </summary>
    /// <value>
    ///    Types supported.
    /// </value>
    [JetBrains.Annotations.NotNull]
    System.Collections.Generic.IEnumerable<System.Type> Types { get; }

    /// <summary>
    ///    Creates an object for the specified .NET type.
    /// </summary>
    /// <param name="type">
    ///    .NET type to create an object for.
    /// </param>
    /// <returns>
    ///    New object of the specified type.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    object CreateObject([JetBrains.Annotations.NotNull] System.Type type);
}
