namespace BriviNex.BaseLib.Identification;

/// <summary>
///    Finds named types.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(ITypeAliasingContract))]
[Composition.InterfaceCompositor(typeof(TypeAliasingCompositor))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface ITypeAliasing
{
    /// <summary>
    ///    Finds a type based on alias name.
    /// </summary>
    /// <param name="aliasName">
    ///    Alias name to find a type for.
    /// </param>
    /// <param name="type">
    ///    Type that has the alias name, null if no such type is found.
    /// </param>
    /// <returns>
    ///    true if the <paramref name="aliasName"/> is found; otherwise, false.
    /// </returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
    bool FindType([JetBrains.Annotations.NotNull] string aliasName, [JetBrains.Annotations.CanBeNull] out System.Type type);

    /// <summary>
    ///    Gets aliases by type.
    /// </summary>
    /// <param name="type">
    ///    Type to get aliases for.
    /// </param>
    /// <returns>
    ///    Aliases corresponding to a <paramref name="type"/>.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    System.Collections.Generic.IEnumerable<string> GetAliases([JetBrains.Annotations.NotNull] System.Type type);
}
