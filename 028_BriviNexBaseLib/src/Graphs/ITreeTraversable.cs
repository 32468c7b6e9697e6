using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
#if CONTRACTS_FULL
using System.Diagnostics.Contracts;
#endif

namespace BriviNex.BaseLib.Graphs
{

/// <summary>
/// Exposes ability to traverse a tree of objects.
/// </summary>
#if CONTRACTS_FULL
[ContractClass(typeof(TreeTraversableContract<>))]
#endif
[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Traversable")]
public interface ITreeTraversable<T>
{
    /// <summary>
    /// Gets the <see cref="ITreeTraversor{T}"/> object that provides the root traversor.
    /// </summary>
    /// <returns>
    /// <see cref="ITreeTraversor{T}"/> object that provides the root traversor.
    /// </returns>
    [NotNull]
    ITreeTraversor<T> GetTreeTraversor();
}

#region Contracts

#if CONTRACTS_FULL
/// <summary>
/// Contracts for the <see cref="ITreeTraversable{T}"/> interface.
/// </summary>
[ContractClassFor(typeof(ITreeTraversable<>))]
// ReSharper disable once InconsistentNaming
internal abstract class TreeTraversableContract<T> : ITreeTraversable<T>
{
    #region Implementation of ITreeTraversable<T>

    /// <summary>
    /// Gets the <see cref="ITreeTraversor{T}"/> object that provides the root traversor.
    /// </summary>
    /// <returns>
    /// <see cref="ITreeTraversor{T}"/> object that provides the root traversor.
    /// </returns>
    [NotNull]
    public ITreeTraversor<T> GetTreeTraversor()
    {
        ContractUtils.EnsuresNotNullResult<ITreeTraversor<T>>();
        return default(ITreeTraversor<T>)!;
    }

    #endregion
}
#endif
#endregion

}
