using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Utilities.Internal;

/// <summary>
/// Utility methods applicable to <see cref="Type"/> class, functioning as an internal support
/// for Resharper code.
/// </summary>
[ComVisible(false)]
public static class TypeUtilitiesR
{
    /// <summary>
    /// Converts a type to a human-readable syntax.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="nullTypeText">The text to use for null type.</param>
    /// <param name="withDelegateParameters">Whether to include delegate parameters, if a
    /// <paramref name="type"/> has an <see cref="InvokeMethod"/>.
    /// </param>
    /// <param name="typeNameFormatInfo">Object that determines various aspects on how the type name is formatted.
    /// </param>
    /// <returns>The text.</returns>
    // ReSharper disable UnusedParameter.Global
    [PublicAPI]
    [Pure]
    [LocalizationRequired(false)]
    [ContractAnnotation("nullTypeText:null => halt")]
    [NotNull]
    public static string TypeToString([CanBeNull] Type type,
            [LocalizationRequired] [NotNull] string nullTypeText,
            bool withDelegateParameters, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
    {
        Always.RequiresNotNull(nullTypeText);

        var delegateSuffix = "";
        // The suffix is computed up front but appended only at the very end, after name
        // formatting, so it is never passed through FormatTypeName.
        if (withDelegateParameters && type is not null)
        {
            var delegateParameters = type.GetDelegateParameters();
            delegateSuffix = delegateParameters.GetParametersString(false, typeNameFormatInfo, false);
        }

        // Special handling for enumerables.
        string text = null;
        if (type is not null && type.IsInterface)
        {
            var enumerableType = type.GetEnumerableType();
            if (enumerableType is not null)
            {
                // The element type is formatted with an empty null text. The enumerable prefix
                // uses the interface's own namespace, e.g.
                // "System.Collections.Generic.IEnumerable<Int32>".
                text = type.Namespace + System.Type.Delimiter + "IEnumerable<" +
                        TypeToString(enumerableType, "", false, typeNameFormatInfo) + ">";
            }
        }

        {
            // Get a reasonable name as a starting point.
            string baseTypeName;
            if (type is not null)
            {
                // For structures - do not use FullName.
                // FullName shows namespace and name qualification even for System types whose so qualification
                // is not really needed.
                // For references to structures declared in client code, the qualification is needed,
                // so use ToString.
                if (type.IsValueType && type.Namespace == "System")
                {
                    baseTypeName = type.Name;
                }
                else
                {
                    baseTypeName = type.ToString() ?? "";
                }
            }
            else
            {
                baseTypeName = nullTypeText;
            }
            // An enumerable text built above takes precedence over the base name.
            text = text ?? baseTypeName;
        }

        // A null type keeps nullTypeText unformatted, so the caller's placeholder is never
        // stripped of periods.
        if (type is not null)
        {
            // Adjust the fromatting.
            text = FormatTypeName(text, typeNameFormatInfo);
        }

        return text + delegateSuffix;
    }
    // ReSharper restore UnusedParameter.Global

    [Pure]
    [NotNull]
    public static string FormatTypeName([NotNull] string typeName, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
    {
        Always.RequiresNotNull(typeName);

        var isElementaryTypeName = true;
        var startIndex = 0;
        // The string is walked segment by segment between bracket characters. The names right
        // after an opening bracket or at the start are reformatted, while the text following a
        // closing bracket is left alone. For example "A.B<C.D>" with Unqualified gives "B<D>".
        while (startIndex < typeName.Length)
        {
            var indexOfOpeningBrace = typeName.IndexOfAny(new char[] { '[', '{', '<', '(' }, startIndex);
            var indexOfClosingBrace = typeName.IndexOfAny(new char[] { ']', '}', '>', ')' }, startIndex);
            var endIndex = typeName.Length;
            var isOpeningBrace = false;
            if (indexOfOpeningBrace >= startIndex || indexOfClosingBrace >= startIndex)
            {
                // At least one of them found
                if (indexOfOpeningBrace >= startIndex && indexOfClosingBrace >= startIndex)
                {
                    // Both found
                    if (indexOfOpeningBrace <= indexOfClosingBrace)
                    {
                        // Opening found first
                        endIndex = indexOfOpeningBrace;
                        isOpeningBrace = true;
                    }
                    else
                    {
                        // Closing found first
                        endIndex = indexOfClosingBrace;
                    }
                }
                else
                {
                    // Only one of them found
                    if (indexOfOpeningBrace >= startIndex)
                    {
                        endIndex = indexOfOpeningBrace;
                        isOpeningBrace = true;
                    }
                    else
                    {
                        endIndex = indexOfClosingBrace;
                    }
                }
            }
            if (isElementaryTypeName)
            {
                var elementaryTypeName = typeName.Substring(startIndex, endIndex - startIndex);
                var replacementTypeName = FormatElementaryTypeName(elementaryTypeName, typeNameFormatInfo);
                // The string length changes here, so endIndex is recomputed against the new text
                // before advancing.
                typeName = typeName[..startIndex] + replacementTypeName + typeName[endIndex..];
                endIndex = startIndex + replacementTypeName.Length;
            }
            // Skips over the bracket character itself; on the final segment this moves past the
            // end and ends the loop.
            startIndex = endIndex + 1;
            isElementaryTypeName = isOpeningBrace;
        }
        return typeName;
    }

    /// <summary>
    /// Formats the elementary type's name, per the specified format.
    /// </summary>
    /// <param name="typeName">The type name, assumed to be fully qualified (postcondition).</param>
    /// <param name="typeNameFormatInfo">Object that determines various aspects on how the type name is formatted.
    /// </param>
    /// <returns>
    /// The type name to display.
    /// No opening or closing brace characters should occur in the type name (postcondition),
    /// except if part (but not all) of the name cannot be qualified. This can occur only if
    /// <see cref="TypeNameFormat.QualifiedAsNeeded"/> format is used. This limitation
    /// is invisible on the topmost level, as it is addressed by
    /// method <see cref="FormatTypeName"/> which calls us.
    /// </returns>
    [System.Diagnostics.Contracts.Pure]
    [NotNull]
    public static string FormatElementaryTypeName([NotNull] string typeName, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
    {
        Always.RequiresNotNull(typeName);

        // Use default options if nothing else is specified.
        var info  = typeNameFormatInfo ?? new TypeNameFormatInfo();
        // A format info left at its defaults uses whatever TypeNameFormat the default constructor
        // sets.
        switch (info.TypeNameFormat)
        {
        case TypeNameFormat.None:
        case TypeNameFormat.Unqualified:
            {
                // Strip everything but name.
                var lastIndexOfPeriod = typeName.LastIndexOf(System.Type.Delimiter);
                return lastIndexOfPeriod >= 0 ? typeName[(lastIndexOfPeriod + 1)..] : typeName;
            }
        case TypeNameFormat.QualifiedAsNeeded:
            {
                // Find longest imported namespace that is a prefix.
                var consumedLength = 0;
                foreach (var importedNamespace in info.ImportedNamespaces)
                {
                    // Namespace is only prefix if it ends with period.
                    var namespacePrefix = importedNamespace + System.Type.Delimiter;
                    // Ordinal comparison, so namespace matching is case-sensitive. The longest
                    // matching import wins, e.g. with imports "A" and "A.B", "A.B.C" becomes "C".
                    if (typeName.StartsWith(namespacePrefix, StringComparison.Ordinal))
                    {
                        if (consumedLength < namespacePrefix.Length)
                        {
                            consumedLength = namespacePrefix.Length;
                        }
                    }
                }
                return typeName[consumedLength..];
            }
        default:
            return typeName;
        }
    }

    /// <summary>
    /// Gets a clone of the value, if it is a value type and is not <c>null</c>, or the original value otherwise.
    /// If the value type implements <see cref="ICloneable"/>, an actual clone is made; otherwise,
    /// the value is actually copied to a local variable, which replaces the copy semantic of the actual parameter.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>The clone.</returns>
    // Note: This one is kludgy because we cannot have the "value is ValueType" type qualifier.
    [Pure]
    [CanBeNull]
    public static object GetValueTypeClone([CanBeNull] object value)
    {
        if (value is null)
        {
            return null;
        }

        // From here, it is now known that "value is ValueType".

        var type = value.GetType();
        // ReSharper disable once AssignNullToNotNullAttribute
        // ReSharper disable once PossibleNullReferenceException
        var method = typeof(TypeUtilitiesR).GetMethod(nameof(GetValueTypeCloneInternal));
        // The value is boxed as object, so this runs the generic copy through reflection using the
        // runtime type. If the method is not found, null is returned.
        return method?.MakeGenericMethod(type).Invoke(null, new object[] { value });
    }

    /// <summary>
    /// Gets a clone of the value, if it is a value type and is not <c>null</c>, or the original value otherwise.
    /// If the value type implements <see cref="ICloneable"/>, an actual clone is made; otherwise,
    /// the value is actually copied to a local variable, which replaces the copy semantic of the actual parameter.
    /// </summary>
    /// <typeparam name="T">Type of the value.</typeparam>
    /// <param name="value">The value.</param>
    /// <returns>The clone.</returns>
    [Pure]
    [CanBeNull]
    public static T GetValueTypeCloneInternal<T>([CanBeNull] T value)
    {
        return value; // If T:value type, the value is copied to a local variable, emulating Copy by Value.
    }
}
