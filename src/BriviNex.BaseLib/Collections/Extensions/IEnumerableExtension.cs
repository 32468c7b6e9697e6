using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Collections.Extensions
{
/// <summary>
/// Provides extension methods for <see cref='T:System.Collections.IEnumerable' />.
/// </summary>
[ComVisible(false)]
public static class IEnumerableExtension
{
#region Public Methods at IEnumerable

    /// <summary>
    /// Enumerates a sequence by enumerating its enumeration
    /// and ignoring all returned values.
    /// </summary>
    /// <param name="source">The sequence to consume.</param>
    public static void Consume([NotNull] this IEnumerable source)
    {
        Always.RequiresNotNull(source, nameof(source));

        IEnumerator enumerator = source.GetEnumerator();
        // Non-generic enumerators may not be disposable; the as-cast gives null then, and using
        // skips it.
        using (enumerator as IDisposable)
        {
            while (enumerator.MoveNext())
            {
                // Do nothing here
            }
        }
    }

    /// <summary>
    /// Gets a value indicating how many elements are in the sequence
    /// if the sequence is materialized.
    /// <para/>DEVIATION: New method.
    /// </summary>
    /// <param name="source">The sequence we are wondering about.</param>
    /// <returns>Count of the materialized sequence, or -1 if the sequence is not materialized.</returns>
    public static int CountIfMaterialized([NotNull] this IEnumerable source)
    {
        // Argument validation
        Always.RequiresNotNull(source, nameof(source));

        Type sourceType = source.GetType();
        // Any public property named Count counts as materialized, found by reflection with no
        // interface check.
        PropertyInfo countProperty = sourceType.GetProperty("Count");
        if (countProperty != null)
        {
            // The unboxing cast throws if the Count or Length property is not an int.
            return (int) (countProperty.GetValue(source) ?? -1);
        }
        PropertyInfo lengthProperty = sourceType.GetProperty("Length");
        if (lengthProperty != null)
        {
            return (int) (lengthProperty.GetValue(source) ?? -1);
        }
        return -1;
    }

    /// <summary>
    /// Produces text that describes the sequence.
    /// <para/>This is particularly useful in material view tooltips, or debug windows.
    /// </summary>
    /// <seealso cref="T:System.Diagnostics.DebuggerDisplayAttribute"/>
    /// <param name="sequence">The sequence.</param>
    /// <returns>The description text</returns>
    [NotNull]
    public static string DisplayText([NotNull] this IEnumerable sequence)
    {
        // Argument validation
        Always.RequiresNotNull(sequence, nameof(sequence));

        string text = sequence.ToString();
        // The fallback is used when ToString is empty or just gives the type name, as the default
        // object ToString does.
        if (String.IsNullOrEmpty(text) || text == sequence.GetType().ToString())
        {
            int count = sequence.CountIfMaterialized();
            // An unknown count gives an empty string rather than forcing enumeration.
            text = count >= 0 ? $@"{count} element(s)" : @"";
        }
        return text;
    }

    /// <summary>
    /// Given an enumerable that is statically of type <see cref='T:System.Collections.IEnumerable'/>
    /// (which <b>Cast</b> does not work on because it requires static types) and
    /// and a run-time type, converts the enumerable to <b>IEnumerable[T]</b> where
    /// <b>T</b> is <paramref name="resultElementType"/>; and
    /// then calls <see cref="M:System.Linq.Enumerable.Cast"/> and returns the result.
    /// </summary>
    /// <seealso cref="System.Collections.Generic.IEnumerable{T}"/>
    /// <seealso cref="System.Linq.Enumerable.Cast"/>
    [NotNull]
    public static IEnumerable DynamicCast([NotNull] this IEnumerable source, [NotNull] Type resultElementType)
    {
        // Argument validation
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(resultElementType, nameof(resultElementType));

        // Single fails if Enumerable ever gains another one-argument overload named Cast.
        MethodInfo castMethod =
            typeof(System.Linq.Enumerable).GetMethods().Where((info) => info.Name == "Cast")
                .Single((info) => info.GetParameters().Length == 1);
        MethodInfo genericCastMethod = castMethod.MakeGenericMethod(resultElementType);
        // Elements that cannot be cast fail only when the result is enumerated, not here.
        return (IEnumerable)genericCastMethod.Invoke(null, new object[]{source});
    }

    /// <summary>
    /// Returns the element at a specified index in a sequence, using more efficient algorithm if possible.
    /// </summary>
    /// <remarks>
    /// <para>This, if the sequence implements the <see cref='T:System.Collections.IList' /> interface, and if
    /// an index is specified, the element is returned without enumerating the sequence.</para>
    /// </remarks>
    [CanBeNull]
    public static object ElementAt([NotNull] this IEnumerable source, int index)
    {
        // Argument validation
        Always.RequiresNotNull(source, nameof(source));
        Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));

        IList sourceAsList = source as IList;
        // The IList path throws ArgumentOutOfRangeException for a too-large index, as
        // Enumerable.ElementAt does.
        return sourceAsList != null ? sourceAsList[index] : Enumerable.ElementAt(source.Cast<object>(), index);
    }

    /// <summary>
    /// Searches a sequence for a specified value and returns the zero-based index of the first occurrence within the sequence.
    /// </summary>
    /// <param name="items">The sequence of items to search.</param>
    /// <param name="predicate">The predicate.</param>
    /// <returns>
    /// The zero-based index of the first occurrence of a element with value given by <paramref name="predicate" />,
    /// if found; otherwise, <b>-1</b>.
    /// </returns>
    public static int FindIndex([NotNull] this IEnumerable items, [NotNull] Func<object, bool> predicate)
    {
        // Argument validation
        Always.RequiresNotNull(items, nameof(items));
        Always.RequiresNotNull(predicate, nameof(predicate));

        int index = 0;
        foreach (object item in items)
        {
            // Only the first match is reported, and enumeration stops there.
            if (predicate(item))
            {
                return index;
            }
            index++;
        }
        return -1;
    }

    /// <summary>
    /// Returns the first element of the sequence that is of the specified type.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the elements of <paramref name="source"/>.
    /// </typeparam>
    /// <param name="source">The sequence.</param>
    /// <returns>
    /// <para>If the first element of the sequence is of the specified type, the first element if a sequence that is of this type;
    /// otherwise, the default value.</para>
    /// </returns>
    [CanBeNull]
    public static T FirstOfTypeOrDefault<T> ([NotNull] this IEnumerable source)
    {
        // Argument validation
        Always.RequiresNotNull(source, nameof(source));

        foreach (object item in source)
        {
            // A null element never matches, because is T is false for null.
            if (item is T)
            {
                return (T)item;
            }
        }
        // For value types an empty or non-matching sequence returns default(T), which cannot be
        // told apart from a real element equal to it.
        return default(T);
    }

    /// <summary>
    /// Gets key sequence, value sequence, and types of a given sequence, so that it can be
    /// more easily processed.
    /// </summary>
    /// <param name="sourceSequence">The source sequence.</param>
    /// <param name="elementType">Type of the sequence's elements.</param>
    /// <param name="keySequence">The resulting key sequence.</param>
    /// <param name="keyType">Type of the result's elements.</param>
    /// <param name="valueSequence">The resulting value sequence.</param>
    /// <param name="valueType">The result's value type.</param>
    public static void GetKeyAndValueSequences(
        [NotNull] this IEnumerable sourceSequence, [NotNull] Type elementType, [NotNull] out IEnumerable keySequence,
        [NotNull] out Type keyType, [NotNull] out IEnumerable valueSequence, [NotNull] out Type valueType)
    {
        // Argument validation
        Always.RequiresNotNull(sourceSequence, nameof(sourceSequence));
        Always.RequiresNotNull(elementType, nameof(elementType));

        // A null result means the element type is not a KeyValuePair, so the elements are treated
        // as values indexed from 0.
        var keyValueTypeArguments = elementType.FindGenericTypeArguments(typeof(KeyValuePair<,>));
        if (keyValueTypeArguments == null)
        {
            // The key range is longer than any sequence, so zipping it with the values yields one
            // index per value.
            keySequence = Enumerable.Range(0, int.MaxValue);
            keyType = typeof(int);
            valueSequence = sourceSequence;
            valueType = elementType;
        }
        else
        {
            PropertyInfo keyPropertyInfo = elementType.GetProperty("Key");
            // Key and value sequences each enumerate the source again, so the source must allow
            // several passes.
            keySequence = sourceSequence.Cast<object>().Select(o => keyPropertyInfo.GetValue(o));
            keyType = keyValueTypeArguments[0];
            PropertyInfo valuePropertyInfo = elementType.GetProperty("Value");
            valueSequence = sourceSequence.Cast<object>().Select(o => valuePropertyInfo.GetValue(o));
            valueType = keyValueTypeArguments[1];
        }
    }

    /// <summary>
    /// Checks if a sequence is materialized.
    /// <para/>DEVIATION: New method.
    /// </summary>
    /// <param name="source">The sequence.</param>
    [Pure]
    [MustUseReturnValue]
    public static bool IsMaterialized([NotNull] this IEnumerable source)
    {
        // Argument validation
        Always.RequiresNotNull(source, nameof(source));

        Type sourceType = source.GetType();
        // Follows the same Count/Length test as CountIfMaterialized, so the two methods agree.
        if (sourceType.GetProperty("Count") != null)
        {
            return true;
        }
        if (sourceType.GetProperty("Length") != null)
        {
            return true;
        }
        return false;
    }

#endregion
}
}
