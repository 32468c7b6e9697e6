using System.Collections;

namespace BriviNex.BaseLib.Graphs.Internal;

/// <summary>
/// A forest node traverser.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IForestTraverser : IEnumerator
{
	/// <summary>
	/// Gets a traverser for child nodes of the current node.
	/// This can be the same instance as <c>this</c> (returning <c>this</c>)
	/// only if the value of <see cref="IEnumerator.Current"/> is not <c>null</c>.
	/// </summary>
	[CanBeNull]
	IForestTraverser? GetChildTraverser();
}

/// <summary>
/// An <see cref="IForestTraverser"/> that returns <typeparamref name="T"/> as <see cref="IEnumerator{T}.Current"/>.
/// </summary>
/// <typeparam name="T">The type of node.</typeparam>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IForestTraverser<T> : IForestTraverser, IEnumerator<T>
{
	/// <summary>
	/// Gets a traverser for child nodes of the current node.
	/// This can be the same instance as <c>this</c> (returning <c>this</c>)
	/// only if the value of <see cref="IEnumerator.Current"/> is not <c>null</c>.
	/// </summary>
	[CanBeNull]
	new IForestTraverser<T>? GetChildTraverser();
}
