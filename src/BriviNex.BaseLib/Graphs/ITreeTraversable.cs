using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Graphs;

/// <summary>
/// A type which can be asked for a tree node traverser.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[ExceptionContractAnnotation(true)]
public interface ITreeTraversable
{
	/// <summary>
	/// Gets a <see cref="ITreeTraverser"/> instance which can be used to traverse a tree.
	/// </summary>
	[NotNull]
	[ThrowsNothing]
	ITreeTraverser GetTreeTraverser();

}

/// <summary>
/// A type which can be asked for a tree node traverser.
/// </summary>
/// <typeparam name="T">The type of node.</typeparam>
[ComVisible(false)]
[CLSCompliant(true)]
[ExceptionContractAnnotation(true)]
public interface ITreeTraversable<out T> : ITreeTraversable
{
	/// <summary>
	/// Gets a <see cref="ITreeTraverser{T}"/> instance which can be used to traverse a tree.
	/// </summary>
	[NotNull]
	[ThrowsNothing]
	new ITreeTraverser<T> GetTreeTraverser();
}
