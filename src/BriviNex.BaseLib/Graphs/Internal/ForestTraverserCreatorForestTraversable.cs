using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Graphs.Internal;

/// <summary>
/// A <see cref="IForestTraversable{T}"/> whose traverser is created by a provided delegate.
/// </summary>
/// <typeparam name="T">The type of the node.</typeparam>
[ComVisible(false)]
public class ForestTraverserCreatorForestTraversable<T> : IForestTraversable<T>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ForestTraverserCreatorForestTraversable{T}"/> class.
	/// </summary>
	/// <param name="forestTraverserCreator">A delegate that will create a <see cref="IForestTraverser{T}"/>.</param>
	public ForestTraverserCreatorForestTraversable([NotNull] Func<IForestTraverser<T>> forestTraverserCreator)
	{
		Always.RequiresNotNull(forestTraverserCreator, nameof(forestTraverserCreator));

		_forestTraverserCreator = forestTraverserCreator;
	}

	#region IForestTraversable members

	IForestTraverser IForestTraversable.GetForestTraverser()
	{
		return GetForestTraverser();
	}

	/// <summary>
	/// Gets the <see cref="IForestTraverser{T}"/> that represents the forest of elements.
	/// </summary>
	/// <returns>The forest traverser.</returns>
	public IForestTraverser<T> GetForestTraverser()
	{
		// A new traverser is created on every call, so each traversal gets its own state.
		return _forestTraverserCreator();
	}

	#endregion

	// Private fields

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Func<IForestTraverser<T>> _forestTraverserCreator;
}
