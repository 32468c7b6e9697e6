using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
///   Contains internal extension methods related to the <see cref="Array"/> class.
/// </summary>
/// <seealso cref="BaseLib.Extensions.Internal" overloadsHelp="true"/>
[ComVisible(false)]
public static class ArrayExtension
{
    /// <summary>
    ///   Returns the common type of non-null elements in the array, or <c>null</c>, if there is no single such
    ///   type.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <returns>
    ///   The common value type.
    /// </returns>
    [CanBeNull]
    [SuppressMessage("ReSharper", "UseNegatedPatternMatching", Justification = CodeReviewed.ReadabilityOverPattern)]
    public static Type? CommonTypeOfValues([ItemCanBeNull] [NotNull] this Array array)
    {
        Always.RequiresNotNull(array);

        // The result stays null for an empty array or an all-null array, so null means either
        // "mixed types" or "no non-null values".
        Type? resultType = null;
        foreach (long[] indices in array.LongSequenceOfIndices())
        {
            object? value = array.GetValue(indices);
            if (!(value is null))
            {
                // Types are compared exactly, not by assignability. An element of type string and
                // an element of a type derived from object count as different types, and derived
                // classes differ from their base.
                var valueType = value.GetType();
                if (resultType is null)
                {
                    resultType = valueType;
                }
                else if (valueType != resultType)
                {
                    // No single type for non-null values... return null
                    return null;
                }
            }
        }

        return resultType;
    }

    /// <summary>
    ///   Returns the value of <see cref="CommonTypeOfValues"/>, or the element type, if there are just null values.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <returns>
    ///   The common value type, or the element type.
    /// </returns>
    [NotNull]
    public static Type CommonTypeOfValuesOrElementType([ItemCanBeNull][NotNull] this Array array)
    {
        Always.RequiresNotNull(array);

        // Falls back first to the declared element type and then to object, so the result is never
        // null.
        return array.CommonTypeOfValues() ?? array.GetType().GetElementType() ?? typeof(object);
    }

    /// <summary>
    ///   Converts the elements of an array to another type, using a supplied projection.
    /// </summary>
    /// <typeparam name="TSource">
    ///   The <see cref="Type"/> of the elements of <paramref name="source"/>.
    /// </typeparam>
    /// <typeparam name="TResult">
    ///   The <see cref="Type"/> to convert the elements of <paramref name="source"/> to.
    /// </typeparam>
    /// <param name="source">
    ///   The source array.
    /// </param>
    /// <param name="projection">
    ///   The projection specifying how to convert the elements.
    /// </param>
    [ItemCanBeNull]
    [NotNull]
    public static Array ConvertAll<TSource, TResult>(
        [ItemCanBeNull] [NotNull] this Array source, [NotNull] Converter<TSource, TResult> projection)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(projection, nameof(projection));

        // Adapts a plain Converter to the validating signature. It always reports success, so any
        // exception from projection propagates directly out of the core loop rather than being
        // returned.
        Exception? projectionInternal(TSource input, out TResult output)
        {
            output = projection(input);
            return null;
        }

        // We will use the new overload with no exception stuff.
        Exception? exception = ConvertAll<TSource, TResult>(source, projectionInternal, out Array? target);

        // Make sure we do not mask out (silently discard) exceptions that happened.
        if (exception is not null)
        {
            throw exception;
        }

        // The null-forgiving operator is justified here: a null exception means the core overload
        // completed and assigned target.
        return target!;
    }

    /// <summary>
    ///   Converts the elements of an array to another type, using a supplied projection.
    /// </summary>
    /// <typeparam name="TSource">
    ///   The <see cref="Type"/> of the elements of <paramref name="source"/>.
    /// </typeparam>
    /// <typeparam name="TResult">
    ///   The <see cref="Type"/> to convert the elements of <paramref name="source"/> to.
    /// </typeparam>
    /// <param name="source">
    ///   The source array.
    /// </param>
    /// <param name="projection">
    ///   The projection specifying how to convert the elements.
    /// </param>
    /// <param name="resultElementType">
    ///   The element <see cref="Type"/> of the resulting array.
    /// </param>
    [ItemCanBeNull]
    [NotNull]
    public static Array ConvertAll<TSource, TResult>(
        [ItemCanBeNull] [NotNull] this Array source, [NotNull] Converter<TSource, TResult> projection,
        [NotNull] Type resultElementType)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(projection, nameof(projection));
        Always.RequiresNotNull(resultElementType, nameof(resultElementType));

        // Same adapter as the overload above. Projection exceptions are thrown, not returned.
        Exception? projectionInternal(TSource input, out TResult output)
        {
            output = projection(input);
            return null;
        }

        // We will use the new overload with no exception stuff.
        Exception? exception = ConvertAll<TSource, TResult>(source, projectionInternal, resultElementType, out Array? target);

        // Make sure we do not mask out (silently discard) exceptions that happened.
        if (exception is not null)
        {
            throw exception;
        }

        return target!;
    }

    /// <summary>
    ///   Converts the elements of an array to another type, using a supplied projection.
    ///   Exception-safe.
    /// </summary>
    /// <typeparam name="TSource">
    ///   The <see cref="Type"/> of the elements of <paramref name="source"/>.
    /// </typeparam>
    /// <typeparam name="TResult">
    ///   The <see cref="Type"/> to convert the elements of <paramref name="source"/> to.
    /// </typeparam>
    /// <param name="source">
    ///   The source array.
    /// </param>
    /// <param name="projection">
    ///   The projection specifying how to convert the elements.
    /// </param>
    /// <param name="result">
    ///   On successful return, contains the result array.
    ///   On error return, it is <c>null</c>.
    /// </param>
    [CanBeNull]
    public static Exception? ConvertAll<TSource, TResult>(
        [ItemCanBeNull] [NotNull] this Array source, [NotNull] ValidatingConverter<TSource, TResult> projection,
        [CanBeNull] [ItemCanBeNull] out Array? result)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(projection, nameof(projection));

        // The result element type defaults to TResult.
        return ConvertAll(source, projection, typeof(TResult), out result);
    }

    /// <summary>
    ///   Converts the elements of an array to another type, using a supplied projection.
    ///   Exception-safe.
    /// </summary>
    /// <typeparam name="TSource">
    ///   The <see cref="Type"/> of the elements of <paramref name="source"/>.
    /// </typeparam>
    /// <typeparam name="TResult">
    ///   The <see cref="Type"/> to convert the elements of <paramref name="source"/> to.
    /// </typeparam>
    /// <param name="source">
    ///   The source array.
    /// </param>
    /// <param name="projection">
    ///   The projection specifying how to convert the elements.
    /// </param>
    /// <param name="resultElementType">
    ///   The element <see cref="Type"/> of the resulting array.
    /// </param>
    /// <param name="result">
    ///   On successful return, contains the result array.
    ///   On error return, it is <c>null</c>.
    /// </param>
    [CanBeNull]
    public static Exception? ConvertAll<TSource, TResult>(
        [ItemCanBeNull] [NotNull] this Array source, [NotNull] ValidatingConverter<TSource, TResult> projection,
        [NotNull] Type resultElementType, [CanBeNull] [ItemCanBeNull] out Array? result)
    {
        // This is the overload that every ConvertAll and ConvertAllWithWarnings eventually calls.
        // Argument problems are thrown as exceptions. Problems during element conversion are
        // returned as an Exception instead of being thrown.
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(projection, nameof(projection));
        Always.RequiresNotNull(resultElementType, nameof(resultElementType));

        // Check the element type of the 'source'
        Type? elementType = source.GetType().GetElementType();
        // GetElementType returns null only for non-array types. The check keeps the TSource
        // assignability test below from working on null.
        if (elementType is null)
        {
            throw new ArgumentException("No element type.").SetErrorId("BriviNex.{19E5D8CA}");
        }
        // The element type must be assignable to TSource, so the (TSource) cast in the loop can
        // succeed for every non-null element.
        if (!Utilities.Internal.TypeUtilities.IsAssignableFrom(typeof(TSource), elementType))
        {
            throw new ArgumentException("TSource is not assignable from the element type of the source.")
                .SetErrorId("BriviNex.{6378DD5A}");
        }

        // Create the 'target' using a template array.
        result = source.CreateNewFromTemplate(resultElementType);

        // From here, "no exceptions" rules apply!

        // Apply the projection
        foreach (long[] indices in source.LongSequenceOfIndices())
        {
            object? sourceValue = source.GetValue(indices);
            // Null elements bypass the projection entirely and are written as null. The projection
            // therefore never sees null input.
            if (sourceValue is null)
            {
                // Source value is null.
                try
                {
                    result.SetValue(null, indices);
                }
                catch (InvalidCastException exception)
                {
                    // It is hard to imagine an InvalidCastException here...
                    return exception;
                }
                continue;
            }

            // Source value not null.
            var typedSourceValue = (TSource)sourceValue;

            // The first failing element stops the conversion. Later elements are neither projected
            // nor written.
            Exception? projectionException = projection(typedSourceValue, out TResult? typedTargetValue);
            if (projectionException is not null)
            {
                return projectionException;
            }

            // SetValue throws InvalidCastException when the projected value does not fit
            // resultElementType. This can happen because resultElementType need not equal TResult.
            try
            {
                result.SetValue(typedTargetValue!, indices);
            }
            catch (InvalidCastException invalidCastException)
            {
                return invalidCastException;
            }
        }

        // A null return means every element was converted.
        return null;
    }

    /// <summary>
    ///   Converts the elements of an array to another type, using a supplied converter.
    /// </summary>
    /// <typeparam name="TInput">
    ///   Type of the input elements.
    /// </typeparam>
    /// <typeparam name="TOutput">
    ///   Type of the output elements.
    /// </typeparam>
    /// <param name="array">
    ///   The source array.
    /// </param>
    /// <param name="converter">
    ///   The converter to use for conversion of the elements.
    /// </param>
    /// <returns>
    ///   A new array consisting of the converted elements.
    /// </returns>
    [ItemCanBeNull]
    [NotNull]
    public static TOutput?[] ConvertAllWithCheck<TInput, TOutput>(
        [ItemCanBeNull] [NotNull] this TInput?[] array, [NotNull] Converter<TInput, TOutput> converter)
    {
        Always.RequiresNotNull(array, nameof(array));
        Always.RequiresNotNull(converter, nameof(converter));

        return ArrayUtilities.ConvertAll(array, converter);
    }

    /// <summary>
    ///   Creates a new array with the given element type, and with the same dimensions and bounds as the
    ///   template array.
    /// </summary>
    /// <param name="array">
    ///   The template array.
    /// </param>
    /// <param name="elementType">
    ///   The element <see cref="Type"/> of the resulting array.
    /// </param>
    [ItemCanBeNull]
    [NotNull]
    public static Array CreateNewFromTemplate(
        [ItemCanBeNull] [NotNull] this Array array, [NotNull] Type elementType)
    {
        Always.RequiresNotNull(array, nameof(array));
        Always.RequiresNotNull(elementType, nameof(elementType));

        // Create the 'target' using a template array.
        (int lower, int upper)[] bounds = Enumerable.Range(0, array.Rank).Select(dim => (
            array.GetLowerBound(dim), array.GetUpperBound(dim))).ToArray();
        // Length is upper minus lower plus 1. For example, bounds 2..5 give a length of 4, and an
        // empty dimension with bounds 0..-1 gives 0.
        int[] lengths = bounds.Select(dim => 1 + dim.upper - dim.lower).ToArray();
        int[] lowerBounds = bounds.Select(dim => dim.lower).ToArray();
        // The new array holds only default values. No elements are copied from the template.
        return Array.CreateInstance(elementType, lengths, lowerBounds);
    }

    /// <summary>
    ///   Converts the elements of an array to another type, using a supplied projection.
    /// </summary>
    /// <typeparam name="TSource">
    ///   The <see cref="Type"/> of the elements of <paramref name="source"/>.
    /// </typeparam>
    /// <typeparam name="TResult">
    ///   The <see cref="Type"/> to convert the elements of <paramref name="source"/> to.
    /// </typeparam>
    /// <param name="source">
    ///   The source array.
    /// </param>
    /// <param name="projectionWithWarnings">
    ///   The projection specifying how to convert the elements.
    /// </param>
    /// <param name="resultElementType">
    ///   The element <see cref="Type"/> of the resulting array.
    /// </param>
    /// <param name="createElementConversionWarningsFunc">Creates the object to model a conversion warning.
    ///   This function will be executed after the conversion finished, so only one expensive
    ///   object needs to be created.</param>
    /// <param name="result">
    ///   On successful return, contains the result array.
    ///   On error return, it is <c>null</c>.
    /// </param>
    /// <param name="warnings">
    ///   Returned list of warnings, including the conversion warnings.
    /// </param>
    [CanBeNull]
    public static Exception? ConvertAllWithWarnings<TSource, TResult>(
        [ItemCanBeNull] [NotNull] this Array source,
        [NotNull] ValidatingConverterWithWarnings<TSource, TResult> projectionWithWarnings,
        [NotNull] Type resultElementType,
        [CanBeNull] Func<Exception, int, Exception>? createElementConversionWarningsFunc,
        [CanBeNull] [ItemCanBeNull] out Array? result,
        [ItemNotNull] [NotNull] out List<Exception> warnings)
    {
        // The result and warnings out parameters are always assigned. warnings is a new list even
        // when there is nothing to report.
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(projectionWithWarnings, nameof(projectionWithWarnings));
        Always.RequiresNotNull(resultElementType, nameof(resultElementType));

        // Create the warning controlling variables
        warnings = [];
        var warningCount = 0;
        Exception? firstWarning = null;
        List<Exception>? exceptionWarnings = null;

        // Define the projection using captured variables
        Exception? projectionInternal(TSource input, out TResult? output)
        {
            // The element warnings are taken from the callee and trusted to be non-null, because
            // .Count is read unconditionally.
            Exception? exception = projectionWithWarnings(input, out output, out List<Exception> elementWarnings);
            if (exception is not null)
            {
                // There can only be exceptionWarnings
                exceptionWarnings = elementWarnings;
                return exception;
            }

            // No exceptions => the element warnings can only be conversion warnings.
            warningCount += elementWarnings.Count;
            if (firstWarning is null && elementWarnings.Count != 0)
            {
                firstWarning = elementWarnings[0];
            }
            return null;
        }

        // Use our special overload for conversion
        Exception? exception = source.ConvertAll<TSource, TResult>(projectionInternal, resultElementType, out result);
        // Warnings from the failing element are reported only when the conversion actually failed.
        if (exception is not null && exceptionWarnings is not null)
        {
            warnings.AddRange(exceptionWarnings);
        }

        // All conversion warnings collapse into one object built once, after the loop. If no
        // factory is supplied, the counted warnings are dropped.
        if (warningCount != 0 && createElementConversionWarningsFunc is not null)
        {
            // firstWarning is non-null here because warningCount becomes non-zero only together
            // with the first non-empty warning list.
            Exception error = createElementConversionWarningsFunc(firstWarning!, warningCount);
            warnings.Add(error);
        }

        return exception;
    }

    /// <summary>
    ///   Deconstructs an array with one <see cref="Type"/> parameter in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0)
    {
        Always.RequiresNotNull(array, nameof(array));

        // Throws IndexOutOfRangeException on an empty array. Each overload reads only its own
        // fixed number of elements, so longer arrays deconstruct silently with the extra elements
        // ignored.
        element0 = array[0];
    }

    /// <summary>
    ///   Deconstructs an array with two <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1)
    {
        Always.RequiresNotNull(array, nameof(array));

        // Each overload delegates the leading elements to the next smaller overload, so an array
        // shorter than the arity fails at the first missing index.
        Deconstruct(array, out element0);
        element1 = array[1];
    }

    /// <summary>
    ///   Deconstructs an array with three <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1);
        element2 = array[2];
    }

    /// <summary>
    ///   Deconstructs an array with four <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    /// <param name="element3">
    ///   The fourth element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2, [CanBeNull] out T element3)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1, out element2);
        element3 = array[3];
    }

    /// <summary>
    ///   Deconstructs an array with five <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    /// <param name="element3">
    ///   The fourth element.
    /// </param>
    /// <param name="element4">
    ///   The fifth element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2, [CanBeNull] out T element3, [CanBeNull] out T element4)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1, out element2, out element3);
        element4 = array[4];
    }

    /// <summary>
    ///   Deconstructs an array with six <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    /// <param name="element3">
    ///   The fourth element.
    /// </param>
    /// <param name="element4">
    ///   The fifth element.
    /// </param>
    /// <param name="element5">
    ///   The sixth element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2, [CanBeNull] out T element3, [CanBeNull] out T element4, [CanBeNull] out T element5)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1, out element2, out element3, out element4);
        element5 = array[5];
    }

    /// <summary>
    ///   Deconstructs an array with seven <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    /// <param name="element3">
    ///   The fourth element.
    /// </param>
    /// <param name="element4">
    ///   The fifth element.
    /// </param>
    /// <param name="element5">
    ///   The sixth element.
    /// </param>
    /// <param name="element6">
    ///   The seventh element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2, [CanBeNull] out T element3, [CanBeNull] out T element4, [CanBeNull] out T element5,
        [CanBeNull] out T element6)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1, out element2, out element3, out element4, out element5);
        element6 = array[6];
    }

    /// <summary>
    ///   Deconstructs an array with eight <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    /// <param name="element3">
    ///   The fourth element.
    /// </param>
    /// <param name="element4">
    ///   The fifth element.
    /// </param>
    /// <param name="element5">
    ///   The sixth element.
    /// </param>
    /// <param name="element6">
    ///   The seventh element.
    /// </param>
    /// <param name="element7">
    ///   The eighth element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2, [CanBeNull] out T element3, [CanBeNull] out T element4, [CanBeNull] out T element5,
        [CanBeNull] out T element6, [CanBeNull] out T element7)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1, out element2, out element3, out element4, out element5, out element6);
        element7 = array[7];
    }

    /// <summary>
    ///   Deconstructs an array with nine <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    /// <param name="element3">
    ///   The fourth element.
    /// </param>
    /// <param name="element4">
    ///   The fifth element.
    /// </param>
    /// <param name="element5">
    ///   The sixth element.
    /// </param>
    /// <param name="element6">
    ///   The seventh element.
    /// </param>
    /// <param name="element7">
    ///   The eighth element.
    /// </param>
    /// <param name="element8">
    ///   The ninth element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2, [CanBeNull] out T element3, [CanBeNull] out T element4, [CanBeNull] out T element5,
        [CanBeNull] out T element6, [CanBeNull] out T element7, [CanBeNull] out T element8)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1, out element2, out element3, out element4, out element5, out element6, out element7);
        element8 = array[8];
    }

    /// <summary>
    ///   Deconstructs an array with ten <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    /// <param name="element3">
    ///   The fourth element.
    /// </param>
    /// <param name="element4">
    ///   The fifth element.
    /// </param>
    /// <param name="element5">
    ///   The sixth element.
    /// </param>
    /// <param name="element6">
    ///   The seventh element.
    /// </param>
    /// <param name="element7">
    ///   The eighth element.
    /// </param>
    /// <param name="element8">
    ///   The ninth element.
    /// </param>
    /// <param name="element9">
    ///   The tenth element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2, [CanBeNull] out T element3, [CanBeNull] out T element4, [CanBeNull] out T element5,
        [CanBeNull] out T element6, [CanBeNull] out T element7, [CanBeNull] out T element8,
        [CanBeNull] out T element9)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1, out element2, out element3, out element4, out element5, out element6, out element7, out element8);
        element9 = array[9];
    }

    /// <summary>
    ///   Deconstructs an array with 11 <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    /// <param name="element3">
    ///   The fourth element.
    /// </param>
    /// <param name="element4">
    ///   The fifth element.
    /// </param>
    /// <param name="element5">
    ///   The sixth element.
    /// </param>
    /// <param name="element6">
    ///   The seventh element.
    /// </param>
    /// <param name="element7">
    ///   The eighth element.
    /// </param>
    /// <param name="element8">
    ///   The ninth element.
    /// </param>
    /// <param name="element9">
    ///   The tenth element.
    /// </param>
    /// <param name="element10">
    ///   The eleventh element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2, [CanBeNull] out T element3, [CanBeNull] out T element4, [CanBeNull] out T element5,
        [CanBeNull] out T element6, [CanBeNull] out T element7, [CanBeNull] out T element8,
        [CanBeNull] out T element9, [CanBeNull] out T element10)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1, out element2, out element3, out element4, out element5, out element6, out element7, out element8, out element9);
        element10 = array[10];
    }

    /// <summary>
    ///   Deconstructs an array with 12 <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    /// <param name="element3">
    ///   The fourth element.
    /// </param>
    /// <param name="element4">
    ///   The fifth element.
    /// </param>
    /// <param name="element5">
    ///   The sixth element.
    /// </param>
    /// <param name="element6">
    ///   The seventh element.
    /// </param>
    /// <param name="element7">
    ///   The eighth element.
    /// </param>
    /// <param name="element8">
    ///   The ninth element.
    /// </param>
    /// <param name="element9">
    ///   The tenth element.
    /// </param>
    /// <param name="element10">
    ///   The eleventh element.
    /// </param>
    /// <param name="element11">
    ///   The twelfth element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2, [CanBeNull] out T element3, [CanBeNull] out T element4, [CanBeNull] out T element5,
        [CanBeNull] out T element6, [CanBeNull] out T element7, [CanBeNull] out T element8,
        [CanBeNull] out T element9, [CanBeNull] out T element10, [CanBeNull] out T element11)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1, out element2, out element3, out element4, out element5, out element6, out element7, out element8, out element9, out element10);
        element11 = array[11];
    }

    /// <summary>
    ///   Deconstructs an array with 13 <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    /// <param name="element3">
    ///   The fourth element.
    /// </param>
    /// <param name="element4">
    ///   The fifth element.
    /// </param>
    /// <param name="element5">
    ///   The sixth element.
    /// </param>
    /// <param name="element6">
    ///   The seventh element.
    /// </param>
    /// <param name="element7">
    ///   The eighth element.
    /// </param>
    /// <param name="element8">
    ///   The ninth element.
    /// </param>
    /// <param name="element9">
    ///   The tenth element.
    /// </param>
    /// <param name="element10">
    ///   The eleventh element.
    /// </param>
    /// <param name="element11">
    ///   The twelfth element.
    /// </param>
    /// <param name="element12">
    ///   The thirteenth element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2, [CanBeNull] out T element3, [CanBeNull] out T element4, [CanBeNull] out T element5,
        [CanBeNull] out T element6, [CanBeNull] out T element7, [CanBeNull] out T element8,
        [CanBeNull] out T element9, [CanBeNull] out T element10, [CanBeNull] out T element11,
        [CanBeNull] out T element12)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1, out element2, out element3, out element4, out element5, out element6, out element7, out element8, out element9, out element10, out element11);
        element12 = array[12];
    }

    /// <summary>
    ///   Deconstructs an array with 14 <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    /// <param name="element3">
    ///   The fourth element.
    /// </param>
    /// <param name="element4">
    ///   The fifth element.
    /// </param>
    /// <param name="element5">
    ///   The sixth element.
    /// </param>
    /// <param name="element6">
    ///   The seventh element.
    /// </param>
    /// <param name="element7">
    ///   The eighth element.
    /// </param>
    /// <param name="element8">
    ///   The ninth element.
    /// </param>
    /// <param name="element9">
    ///   The tenth element.
    /// </param>
    /// <param name="element10">
    ///   The eleventh element.
    /// </param>
    /// <param name="element11">
    ///   The twelfth element.
    /// </param>
    /// <param name="element12">
    ///   The thirteenth element.
    /// </param>
    /// <param name="element13">
    ///   The fourteenth element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2, [CanBeNull] out T element3, [CanBeNull] out T element4, [CanBeNull] out T element5,
        [CanBeNull] out T element6, [CanBeNull] out T element7, [CanBeNull] out T element8,
        [CanBeNull] out T element9, [CanBeNull] out T element10, [CanBeNull] out T element11,
        [CanBeNull] out T element12, [CanBeNull] out T element13)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1, out element2, out element3, out element4, out element5, out element6, out element7, out element8, out element9, out element10, out element11, out element12);
        element13 = array[13];
    }

    /// <summary>
    ///   Deconstructs an array with 15 <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    /// <param name="element3">
    ///   The fourth element.
    /// </param>
    /// <param name="element4">
    ///   The fifth element.
    /// </param>
    /// <param name="element5">
    ///   The sixth element.
    /// </param>
    /// <param name="element6">
    ///   The seventh element.
    /// </param>
    /// <param name="element7">
    ///   The eighth element.
    /// </param>
    /// <param name="element8">
    ///   The ninth element.
    /// </param>
    /// <param name="element9">
    ///   The tenth element.
    /// </param>
    /// <param name="element10">
    ///   The eleventh element.
    /// </param>
    /// <param name="element11">
    ///   The twelfth element.
    /// </param>
    /// <param name="element12">
    ///   The thirteenth element.
    /// </param>
    /// <param name="element13">
    ///   The fourteenth element.
    /// </param>
    /// <param name="element14">
    ///   The fifteenth element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2, [CanBeNull] out T element3, [CanBeNull] out T element4, [CanBeNull] out T element5,
        [CanBeNull] out T element6, [CanBeNull] out T element7, [CanBeNull] out T element8,
        [CanBeNull] out T element9, [CanBeNull] out T element10, [CanBeNull] out T element11,
        [CanBeNull] out T element12, [CanBeNull] out T element13, [CanBeNull] out T element14)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1, out element2, out element3, out element4, out element5, out element6, out element7, out element8, out element9, out element10, out element11, out element12, out element13);
        element14 = array[14];
    }

    /// <summary>
    ///   Deconstructs an array with 16 <see cref="Type"/> parameters in such a way as
    ///   the parameters may be assigned directly.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="element0">
    ///   The first element.
    /// </param>
    /// <param name="element1">
    ///   The second element.
    /// </param>
    /// <param name="element2">
    ///   The third element.
    /// </param>
    /// <param name="element3">
    ///   The fourth element.
    /// </param>
    /// <param name="element4">
    ///   The fifth element.
    /// </param>
    /// <param name="element5">
    ///   The sixth element.
    /// </param>
    /// <param name="element6">
    ///   The seventh element.
    /// </param>
    /// <param name="element7">
    ///   The eighth element.
    /// </param>
    /// <param name="element8">
    ///   The ninth element.
    /// </param>
    /// <param name="element9">
    ///   The tenth element.
    /// </param>
    /// <param name="element10">
    ///   The eleventh element.
    /// </param>
    /// <param name="element11">
    ///   The twelfth element.
    /// </param>
    /// <param name="element12">
    ///   The thirteenth element.
    /// </param>
    /// <param name="element13">
    ///   The fourteenth element.
    /// </param>
    /// <param name="element14">
    ///   The fifteenth element.
    /// </param>
    /// <param name="element15">
    ///   The sixteenth element.
    /// </param>
    public static void Deconstruct<T>(
        [ItemCanBeNull] [NotNull] this T?[] array, [CanBeNull] out T element0, [CanBeNull] out T element1,
        [CanBeNull] out T element2, [CanBeNull] out T element3, [CanBeNull] out T element4, [CanBeNull] out T element5,
        [CanBeNull] out T element6, [CanBeNull] out T element7, [CanBeNull] out T element8,
        [CanBeNull] out T element9, [CanBeNull] out T element10, [CanBeNull] out T element11,
        [CanBeNull] out T element12, [CanBeNull] out T element13, [CanBeNull] out T element14, [CanBeNull] out T element15)
    {
        Always.RequiresNotNull(array, nameof(array));

        Deconstruct(array, out element0, out element1, out element2, out element3, out element4, out element5, out element6, out element7, out element8, out element9, out element10, out element11, out element12, out element13, out element14);
        element15 = array[15];
    }

    /// <summary>
    ///   Executes the specified action for every element of the supplied array.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="action">
    ///   The action to execute.
    /// </param>
    public static void DeepForAll([ItemCanBeNull] [NotNull] this Array array, [NotNull] Action<object?> action)
    {
        Always.RequiresNotNull(array);
        Always.RequiresNotNull(action);
        // Visiting starts at dimension 0, so a rank-0 array would have no dimension to read.
        Always.Requires(array.Rank > 0);

        array.VisitAll(indices =>
        {
            object? value = array.GetValue(indices);
            action(value);
        });
    }

    /// <summary>
    ///   Creates and returns a <see cref="String"/> representing the dimensions.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="formatProvider">
    ///   The format provider.
    /// </param>
    /// <param name="elementSeparator">
    ///   The element separator.
    /// </param>
    [NotNull]
    public static string DimensionsToString(
        [ItemCanBeNull] [NotNull] this Array array, [CanBeNull] IFormatProvider? formatProvider,
        [NotNull] string elementSeparator)
    {
        Always.RequiresNotNull(array);
        Always.RequiresNotNull(elementSeparator);

        var stringBuilder = new StringBuilder();

        // Array dimensions follow:
        stringBuilder.Append('[');

        // A single-dimensional array produces exactly one entry, for example "[10]".
        int arrayRank = array.Rank;
        for (int dimension = 0; dimension < arrayRank; dimension++)
        {
            if (dimension != 0)
            {
                stringBuilder.Append(elementSeparator);
            }

            int lowerBound = array.GetLowerBound(dimension);
            // Zero-based dimensions print only their length. Other dimensions print their
            // inclusive bounds. For example, int[3,4] with separator "," gives "[3,4]", and a
            // dimension with bounds 1..5 prints "1:5".
            if (lowerBound == 0)
            {
                int length = array.GetLength(dimension);
                stringBuilder.AppendFormat(formatProvider, "{0}", length);
            }
            else
            {
                int upperBound = array.GetUpperBound(dimension);
                stringBuilder.AppendFormat(formatProvider, "{0}:{1}", lowerBound, upperBound);
            }
        }

        stringBuilder.Append(']');

        return stringBuilder.ToString();
    }

    /// <summary>
    ///   Returns the lengths of an array, as an array of <see cref="Int32"/>.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    [NotNull]
    public static int[] GetLengths([ItemCanBeNull] [NotNull] this Array array)
    {
        Always.RequiresNotNull(array, nameof(array));

        int rank = array.Rank;
        var result = new int[rank];
        for (int i = 0; i < rank; i++)
        {
            // GetLength throws OverflowException for dimensions longer than int.MaxValue.
            // GetLongLengths avoids that limit.
            result[i] = array.GetLength(i);
        }

        return result;
    }

    /// <summary>
    ///   Returns the lengths of an array, as an array of <see cref="Int64"/>.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    [NotNull]
    public static long[] GetLongLengths([ItemCanBeNull] [NotNull] this Array array)
    {
        Always.RequiresNotNull(array, nameof(array));

        int rank = array.Rank;
        var result = new long[rank];
        for (int i = 0; i < rank; i++)
        {
            result[i] = array.GetLongLength(i);
        }

        return result;
    }

    /// <summary>
    ///   Returns a section of specified array.
    /// </summary>
    /// <typeparam name="TValue">
    ///   The type of the array elements.
    /// </typeparam>
    /// <param name="source">
    ///   The source array.
    /// </param>
    /// <param name="offset">
    ///   The offset into the source array.
    /// </param>
    /// <param name="count">
    ///   The count.
    /// </param>
    [ItemCanBeNull]
    [NotNull]
    public static TValue?[] GetSection<TValue>([ItemCanBeNull] [NotNull] this TValue?[] source, int offset, int count)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.Requires<ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
        // offset + count can overflow int for very large arguments. Both values are checked to be
        // non-negative first.
        Always.Requires(offset + count <= source.Length, nameof(count));

        // When the requested section is the whole array, the source instance itself is returned,
        // not a copy. Writes to the result are then visible in the source.
        if (offset == 0 && count == source.Length)
        {
            return source;
        }

        // A count of 0 with an offset less than Length yields a new empty array.
        var result = new TValue[count];
        Array.Copy(source, offset, result, 0, count);
        return result;
    }

    /// <summary>
    ///   Returns a enumerable &quot;sequence of indices&quot; for specified array.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    [NotNull]
    public static IEnumerable<long[]> LongSequenceOfIndices([ItemCanBeNull] [NotNull] this Array array)
    {
        Always.RequiresNotNull(array, nameof(array));

        // Bounds are widened to long before they are handed to ArrayUtilities, so the index tuples
        // match the long-based GetValue overload.
        var ranges = Enumerable.Range(0, array.Rank).Select(dim => (
            (long)array.GetLowerBound(dim), (long)array.GetUpperBound(dim))).ToArray();
        return ArrayUtilities.LongSequenceOfIndices(ranges);
    }

    /// <summary>
    ///   Returns a string representation of the array, formatted by the given parameters with the current culture.
    /// </summary>
    [NotNull]
    public static string ToString([ItemCanBeNull] [NotNull] this Array array, [NotNull] ArrayFormattingParameters format) =>
        array.ToString((IFormatProvider?)null, format);

    /// <summary>
    ///   Returns a string representation of the array.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="formatProvider">
    ///   The format provider.
    /// </param>
    /// <param name="arrayFormattingParameters">
    ///   Array formatting parameters.
    /// </param>
    [NotNull]
    public static string ToString([ItemCanBeNull] [NotNull] this Array array, [CanBeNull] IFormatProvider? formatProvider,
        [NotNull] ArrayFormattingParameters arrayFormattingParameters)
    {
        Always.RequiresNotNull(array, nameof(array));
        Always.RequiresNotNull(arrayFormattingParameters);
        // The formatter ignores its second argument and uses formatProvider from the closure. Null
        // elements format as an empty string.
        Always.Requires(array is null || array.Rank > 0);

        return array.ToString(formatProvider, (o, formatter) =>
            o?.FormatToString(arrayFormattingParameters.ElementFormat, formatProvider) ?? string.Empty,
            arrayFormattingParameters);
    }

    /// <summary>
    ///   Returns a string representation of the array.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="formatProvider">
    ///   The format provider.
    /// </param>
    /// <param name="elementFormatter">
    ///   Function to format array elements into string.
    /// </param>
    /// <param name="arrayFormattingParameters">
    ///   Array formatting parameters.
    /// </param>
    [NotNull]
    public static string ToString([ItemCanBeNull] [NotNull] this Array array, [CanBeNull] IFormatProvider? formatProvider,
        [NotNull] Func<object?, IFormatProvider?, string> elementFormatter, [NotNull] ArrayFormattingParameters arrayFormattingParameters)
    {
        Always.RequiresNotNull(array, nameof(array));
        Always.RequiresNotNull(elementFormatter);
        Always.RequiresNotNull(arrayFormattingParameters);
        Always.Requires(array is null || array.Rank > 0);

        // Braces wrap each dimension, and "..." marks truncation.
        return array.ToString(formatProvider, elementFormatter, arrayFormattingParameters, "...", "{", "}");
    }

    /// <summary>
    ///   Returns a string representation of the array.
    /// </summary>
    /// <param name="array">
    ///   The array.
    /// </param>
    /// <param name="formatProvider">
    ///   The format provider.
    /// </param>
    /// <param name="elementFormatter">
    ///   Function to format array elements into string.
    /// </param>
    /// <param name="arrayFormattingParameters">
    ///   Array formatting parameters.
    /// </param>
    /// <param name="ellipsis">
    ///   The string to use to truncate a set of array elements, e.g. &quot;...&quot;.
    /// </param>
    /// <param name="dimensionPrefix">
    ///   The prefix for a dimension. No trimming in effect.
    /// </param>
    /// <param name="dimensionPostfix">
    ///   The postfix for a dimension. No trimming in effect.
    /// </param>
    [NotNull]
    public static string ToString([ItemCanBeNull] [NotNull] this Array array, [CanBeNull] IFormatProvider? formatProvider,
        [NotNull] Func<object?, IFormatProvider?, string> elementFormatter, [NotNull] ArrayFormattingParameters arrayFormattingParameters,
        [NotNull] string ellipsis, [NotNull] string dimensionPrefix, [NotNull] string dimensionPostfix)
    {
        Always.RequiresNotNull(array, nameof(array));
        Always.RequiresNotNull(elementFormatter);
        Always.RequiresNotNull(arrayFormattingParameters);
        Always.RequiresNotNull(ellipsis);
        Always.RequiresNotNull(dimensionPrefix);
        Always.RequiresNotNull(dimensionPostfix);

        string dimensionString = "";
        if (arrayFormattingParameters.IncludeDimensions)
        {
            dimensionString = array.DimensionsToString(formatProvider, arrayFormattingParameters.ElementSeparator);
        }

        string elementsString = "";
        // With ShowEmptySequence off, an array with no elements renders no element text, not an
        // empty "{}".
        if (arrayFormattingParameters.ShowEmptySequence || array.LongLength != 0)
        {
            elementsString = array.ElementsToString(formatProvider, elementFormatter, arrayFormattingParameters,
                ellipsis, dimensionPrefix, dimensionPostfix);
        }

        var resultBuilder = new StringBuilder(dimensionString);
        // A single space is appended only when both parts are non-empty. When both the dimensions
        // and the elements are present, the output has the form "[2,3] {{...}}".
        if (!string.IsNullOrEmpty(resultBuilder.ToString()) && !string.IsNullOrEmpty(elementsString))
        {
            resultBuilder.Append(" ");
        }

        resultBuilder.Append(elementsString);

        return resultBuilder.ToString();
    }

    /// <summary>
    ///   Implements the &quot;visitor&quot; object-oriented pattern - visits
    ///   all array elements and executes action on each of them.
    /// </summary>
    /// <param name="array">
    ///   The array to visit.
    /// </param>
    /// <param name="action">
    ///   The action to execute on each array element.
    /// </param>
    public static void VisitAll([ItemCanBeNull] [NotNull] this Array array, [NotNull] Action<int[]> action)
    {
        Always.RequiresNotNull(array, nameof(array));
        Always.RequiresNotNull(action);
        // The recursive worker reads GetLowerBound(0), so rank 0 is rejected here before
        // recursing.
        Always.Requires(array is null || array.Rank > 0);

        // Recursion starts with an empty index list, meaning dimension 0 is iterated first.
        array.VisitAll([], action);
    }

    /// <summary>
    /// Recursive worker for ElementsToString. Each call renders one dimension as dimensionPrefix,
    /// elements, dimensionPostfix. The indices array holds the fixed indices of the outer
    /// dimensions, so its length is the dimension rendered here. maximumTotalElements is passed by
    /// ref so that one budget is shared across every branch of the recursion. A leaf that consumes
    /// an element reduces the count seen by all later siblings and cousins, not just by its own
    /// segment.
    /// </summary>
    private static void BuildArrayString([ItemCanBeNull] [NotNull] this Array array,
        [CanBeNull] IFormatProvider? formatProvider, [NotNull] Func<object?, IFormatProvider?, string> elementFormatter,
        [NotNull] string separator, int maximumSegmentElements, [NotNull] string ellipsis, int maximumDimensions,
        [NotNull] string dimensionPrefix, [NotNull] string dimensionPostfix,
        [NotNull] int[] indices, ref int maximumTotalElements, [NotNull] StringBuilder stringBuilder)
    {
        // When the dimension depth budget is used up, the whole sub-dimension is replaced by the
        // ellipsis alone, with no prefix or postfix. For example, with MaximumDimensions 1 on an
        // int[2,3], the output is "{..., ...}".
        if (maximumDimensions == 0)
        {
            stringBuilder.Append(ellipsis);
            return;
        }

        // The prefix is appended before the loop and the postfix after it. An empty dimension
        // (lower bound above upper bound) therefore still renders as prefix plus postfix, for
        // example "{}".
        stringBuilder.Append(dimensionPrefix);

        // This is how many slots we have left to fill.
        int dimension = indices.Length;

        // Get lower and upper bound for this dimension
        int lowerBound = array.GetLowerBound(dimension);
        int upperBound = array.GetUpperBound(dimension);

        // This is the new indices for next level of recursion
        int newDimensionCount = dimension + 1;
        // A fresh index array is allocated for each level, so the deeper recursion can overwrite
        // the last slot without disturbing the caller's indices.
        var newIndices = new int[newDimensionCount];
        indices.CopyTo(newIndices, 0);

        int arrayRank = array.Rank;
        int elementCount = 0;
        for (int sequenceElement = lowerBound; sequenceElement <= upperBound; sequenceElement++)
        {
            // The separator is written before the truncation check. A truncated segment therefore
            // reads "a, b, ..." with the separator in front of the ellipsis, and no separator
            // comes before the first element.
            if (elementCount != 0)
            {
                stringBuilder.Append(separator);
            }

            // Truncation has two independent limits. elementCount caps the elements in this one
            // segment, and maximumTotalElements caps the leaves across the whole array. For
            // example, with MaximumSegmentElements 2, {1,2,3} renders as "{1, 2, ...}". With a
            // total budget of 3 on int[2,2], the output is "{{a, b}, {c, ...}}". Once the total
            // budget reaches zero, every later segment prints only an ellipsis. The checks use >=
            // and == 0, so a zero segment limit shows only the ellipsis. A negative total budget
            // is never decremented to zero, so in effect it means no total limit.
            if (elementCount >= maximumSegmentElements || maximumTotalElements == 0)
            {
                stringBuilder.Append(ellipsis);
                break;
            }

            // Only the slot for the current dimension changes per iteration. The earlier slots are
            // the fixed outer indices.
            newIndices[dimension] = sequenceElement;
            // The recursion ends when the index array covers every dimension of the array.
            if (newDimensionCount == arrayRank)
            {
                // Leaf node; get the element value and recursion ends.

                // Append element
                object? value = array.GetValue(newIndices);
                string valueAsString = elementFormatter(value, formatProvider);
                stringBuilder.Append(valueAsString);

                // Decrement the number of unused elements
                maximumTotalElements -= 1;
            }
            else
            {
                // Non-leaf node; recursively enter another dimension.
                array.BuildArrayString(formatProvider, elementFormatter, separator, maximumSegmentElements, ellipsis,
                    maximumDimensions - 1, dimensionPrefix, dimensionPostfix,
                    newIndices, ref maximumTotalElements, stringBuilder);
            }
            // Non-leaf segments also count toward the segment limit, so the limit applies to
            // sub-dimensions as well as to leaves.
            elementCount++;
        }
        stringBuilder.Append(dimensionPostfix);
    }

    [NotNull]
    private static string ElementsToString([ItemCanBeNull] [NotNull] this Array array, [CanBeNull] IFormatProvider? formatProvider,
        [NotNull] Func<object?, IFormatProvider?, string> elementFormatter, [NotNull] ArrayFormattingParameters arrayFormattingParameters,
        [NotNull] string ellipsis, [NotNull] string dimensionPrefix, [NotNull] string dimensionPostfix)
    {
        var stringBuilder = new StringBuilder();

        // Before recursion: set the indices!
        var indices = Array.Empty<int>();

        // Extra worked needed if there is a limitation on the number of elements produced...
        int maximumTotalElements = arrayFormattingParameters.MaximumTotalElements;

        // The maximum dimensions value counts the nesting levels that are rendered. Deeper levels
        // collapse to an ellipsis.
        array.BuildArrayString(formatProvider, elementFormatter, arrayFormattingParameters.ElementSeparator,
            arrayFormattingParameters.MaximumSegmentElements, ellipsis,
            arrayFormattingParameters.MaximumDimensions, dimensionPrefix, dimensionPostfix,
            indices, ref maximumTotalElements, stringBuilder);

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Recursive worker for the public VisitAll. The length of indices is the dimension being
    /// iterated. Bounds are read per dimension, so arrays with non-zero lower bounds are visited
    /// with their real indices.
    /// </summary>
    private static void VisitAll([ItemCanBeNull] [NotNull] this Array array, [NotNull] int[] indices, [NotNull] Action<int[]> action)
    {
        // This is how many slots we have left to fill.
        int dimension = indices.Length;

        // Get lower and upper bound for this dimension
        int lowerBound = array.GetLowerBound(dimension);
        int upperBound = array.GetUpperBound(dimension);

        // This is the new indices for next level of recursion
        int newDimensionCount = dimension + 1;
        // One index array per recursion level is reused for every iteration. The action receives
        // the same instance each time with its last slot overwritten. An action that needs to keep
        // the indices must copy them.
        var newIndices = new int[newDimensionCount];
        indices.CopyTo(newIndices, 0);

        int arrayRank = array.Rank;
        // Iteration runs from the lower bound to the upper bound inclusive. When a dimension is
        // empty, its upper bound is lower bound minus 1, the body never runs, and the action is
        // not called at all.
        for (int sequenceElement = lowerBound; sequenceElement <= upperBound; sequenceElement++)
        {
            newIndices[dimension] = sequenceElement;
            // The action is called only at the innermost dimension, once per element, in row-major
            // order.
            if (newDimensionCount == arrayRank)
            {
                // Leaf node; perform the action function.
                action(newIndices);
            }
            else
            {
                // Non-leaf node; recursively enter another dimension.
                array.VisitAll(newIndices, action);
            }
        }
    }
}
