using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
	/// <summary>
	/// Extends <see cref="IEnumerable{T}"/>.
	/// </summary>
	public static partial class IEnumerableExtension
	{
		/// <summary>
		/// Returns a single element that satisfies the specified condition
		/// of a sequence, or <b>null</b> if the sequence is empty or
		/// it contains more than one element; this method throws an exception
		/// if there is more than one such element.
		/// </summary>
		/// <typeparam name="TSource">
		/// The type of the elements of <paramref name="source" />.
		/// </typeparam>
		/// <param name="source">The sequence of values.</param>
		/// <param name="value">A value to search for.</param>
		/// <param name="predicate">A predicate that specifies other condition the element
		/// must match.</param>
		/// <returns>
		/// The single element of the input sequence that matches the condition,
		/// or <b>null</b> if the sequence contains no matching elements or more than one matching element.
		/// </returns>
		/// <exception cref="System.InvalidOperationException">
		/// The input sequence contains more than one element matching the value and predicate.
		/// </exception>
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static TSource SoloElementOrValue<TSource>(
			[NotNull] this IEnumerable<TSource> source, [CanBeNull] TSource value, [NotNull] Func<TSource, bool> predicate)
		{
			// Both checks run before the source is read.
			ContractUtils.RequiresNotNull(source, nameof(source));
			ContractUtils.RequiresNotNull(predicate, nameof(predicate));

			// && short-circuits, so predicate is called only on elements equal to value. Two
			// elements passing both tests throw InvalidOperationException. No such element gives
			// default(TSource).
			return source.Where(item => Equals(item, value) && predicate(item)).SoloElementOrDefault();
		}
	}
}
