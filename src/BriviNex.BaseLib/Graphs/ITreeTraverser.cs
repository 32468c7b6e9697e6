using System.Collections;

namespace BriviNex.BaseLib.Graphs;

/// <summary>
/// A tree node traverser.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface ITreeTraverser : IEnumerator
{
	/// <summary>
	/// The current node. Null if no current node.
	/// </summary>
	[CanBeNull]
	object? Node { get; }
}

/// <summary>
/// A tree node traverser.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface ITreeTraverser<out T> : ITreeTraverser, IEnumerator<ITreeTraverser<T>>
{
	/// <summary>
	/// The current node. Null if no current node.
	/// </summary>
	[CanBeNull]
	new T? Node { get; }
}
