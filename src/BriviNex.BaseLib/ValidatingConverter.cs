using System;
using System.Collections.Generic;

using JetBrains.Annotations;

namespace BriviNex.BaseLib;

/// <summary>
/// Converts a value to another type, reporting a failure as a returned exception instead of throwing it.
/// </summary>
/// <typeparam name="TSource">The type of the value to convert.</typeparam>
/// <typeparam name="TResult">The type to convert the value to.</typeparam>
/// <param name="input">The value to convert.</param>
/// <param name="output">The converted value, if the conversion succeeded.</param>
/// <returns><c>null</c> if the conversion succeeded, or an exception that describes the failure.</returns>
[CanBeNull]
public delegate Exception? ValidatingConverter<in TSource, TResult>(TSource input, out TResult output);

/// <summary>
/// Converts a value to another type, reporting a failure as a returned exception instead of throwing it, and
/// reporting warnings about a successful conversion.
/// </summary>
/// <typeparam name="TSource">The type of the value to convert.</typeparam>
/// <typeparam name="TResult">The type to convert the value to.</typeparam>
/// <param name="input">The value to convert.</param>
/// <param name="output">The converted value, if the conversion succeeded.</param>
/// <param name="warnings">The warnings about the conversion (possibly none).</param>
/// <returns><c>null</c> if the conversion succeeded, or an exception that describes the failure.</returns>
[CanBeNull]
public delegate Exception? ValidatingConverterWithWarnings<in TSource, TResult>(TSource input, out TResult output,
	[NotNull, ItemNotNull] out List<Exception> warnings);
