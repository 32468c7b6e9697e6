namespace BriviNex.BaseLib.Graphs;

/// <summary>
///    An interface for entities that are capable of producing a tree traversor.
/// </summary>
#if CONTRACTS_FULL
[System.Diagnostics.Contracts.ContractClass(typeof(TreeTraversableContract<>))]
#endif
[System.Runtime.InteropServices.ComVisible(false)]
public interface ITreeTraversable<T>
{
    /// <summary>
    ///    Gets the tree traversor.
    /// </summary>
    /// <returns>
    ///    The tree traversor.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Traversor")]
    ITreeTraversor<T> GetTreeTraversor();
}
