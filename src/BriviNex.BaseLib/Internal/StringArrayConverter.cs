/*
 * Lets type-converter consumers show a string array as one string, while other conversions fall
 * back to the base array converter. CanConvertTo advertises string as a target; ConvertTo
 * normalizes the value to a string array, rejects anything else, then formats it.
 */
using System.ComponentModel;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal;

/// <summary>
///     Provides a unified way of converting a collection of strings to a different data type.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, " +
        "PublicKeyToken=c45dd07c296c13ff")]
public class StringArrayConverter : ArrayConverter
{
    /// <inheritdoc cref="ArrayConverter.CanConvertTo(ITypeDescriptorContext, Type)" />
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext? context, Type destinationType)
    {
        Always.RequiresNotNull(destinationType);

        // String is accepted for any context, so ConvertTo must handle it itself.
        if (destinationType == typeof(string))
        {
            return true;
        }
        return base.CanConvertTo(context, destinationType);
    }

    /// <inheritdoc cref="ArrayConverter.ConvertTo(ITypeDescriptorContext, CultureInfo, object, Type)" />
    [SecuritySafeCritical]
    // ReSharper disable once HeapView.BoxingAllocation
    public override object? ConvertTo(ITypeDescriptorContext? context, [CanBeNull] CultureInfo? culture,
        object? value, Type destinationType)
    {
        Always.RequiresNotNull(destinationType);

        // Only a type whose name contains this text is reshaped; other values reach the array
        // check unchanged.
        if (value != null && value.GetType().Name.Contains("MultiMerge"))
        {
            // Attempt for C++/CLI whose arrays are not normal .NET arrays
            var enumerable = value as System.Collections.IEnumerable;
            if (enumerable != null)
            {
                // Cast<string> throws InvalidCastException if any element is not a string.
                value = enumerable.Cast<string>().ToArray();
            }
            else
            {
                // A matching value that is not enumerable skips the string-array check entirely.
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        string[]? array = (value as string[]);
        // Null passes this check and becomes an empty string below, or goes to the base converter.
        if ((value != null) && (array == null))
        {
            // ERROR
            throw new ArgumentException(
                $"The value passed to a type converter is not an array of String, but a '{value.GetType()}'.",
                nameof(value)).SetErrorId("BriviNex.{4CB1EB78}");
        }

        if (destinationType == typeof(string))
        {
            // Formatting uses the current culture, not the culture argument.
            return value == null
                ? string.Empty
                : array.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
}
