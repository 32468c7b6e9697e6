using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Generic.Internal;

/// <summary>
/// An enumerator that gives the elements of an inner enumerator, transformed by a selector.
/// </summary>
/// <typeparam name="TSource">The type of the elements of the inner enumerator.</typeparam>
/// <typeparam name="TResult">The type of the elements given.</typeparam>
[ComVisible(false)]
public class SelectingEnumerator<TSource, TResult> : IEnumerator<TResult>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SelectingEnumerator{TSource, TResult}"/> class.
	/// </summary>
	/// <param name="innerEnumerator">The inner enumerator.</param>
	/// <param name="selector">The function that transforms each element of the inner enumerator.</param>
	public SelectingEnumerator([NotNull] IEnumerator<TSource> innerEnumerator, [NotNull] Func<TSource, TResult> selector)
	{
		Always.RequiresNotNull(innerEnumerator, nameof(innerEnumerator));
		Always.RequiresNotNull(selector, nameof(selector));

		InnerEnumerator = innerEnumerator;
		Selector = selector;
	}

	/// <summary>
	/// The inner enumerator.
	/// </summary>
	[NotNull]
	protected IEnumerator<TSource> InnerEnumerator { get; }

	/// <summary>
	/// The function that transforms each element of the inner enumerator.
	/// </summary>
	[NotNull]
	protected Func<TSource, TResult> Selector { get; }

	/// <summary>
	/// The current element of the inner enumerator, transformed by the selector.
	/// </summary>
	public TResult Current => Selector(InnerEnumerator.Current);

	object IEnumerator.Current => Current;

	/// <inheritdoc />
	public bool MoveNext() => InnerEnumerator.MoveNext();

	/// <inheritdoc />
	public void Reset() => InnerEnumerator.Reset();

	/// <inheritdoc />
	public void Dispose() => InnerEnumerator.Dispose();
}
