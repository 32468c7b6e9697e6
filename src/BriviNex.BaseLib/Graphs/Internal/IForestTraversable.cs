using JetBrains.Annotations;

namespace BriviNex.BaseLib.Graphs.Internal;

/// <summary>
/// A type which can be asked for a forest node traverser.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IForestTraversable
{
	/// <summary>
	/// Gets a <see cref="IForestTraverser"/> instance which can be used to traverse a forest.
	/// </summary>
	[NotNull]
	IForestTraverser GetForestTraverser();
}

/// <summary>
/// An <see cref="IForestTraversable"/> that returns an <see cref="IForestTraverser{T}"/>.
/// </summary>
/// <typeparam name="T">The type of node.</typeparam>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IForestTraversable<T> : IForestTraversable
{
	/// <summary>
	/// Gets a <see cref="IForestTraverser{T}"/> instance which can be used to traverse a forest.
	/// </summary>
	[NotNull]
	new IForestTraverser<T> GetForestTraverser();
}
