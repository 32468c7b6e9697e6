using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;

// ReSharper disable InconsistentNaming

#if BRIVINEX_SOURCE

#else
using BriviNex.BaseLib.Diagnostics;
#endif

namespace BriviNex.BaseLib.Text.Extensions
{
/// <summary>
/// <see cref="StringBuilder"/> extensions.
/// </summary>
/// <remarks>
/// To use, in your source file, add the namespace to the list of namespaces at the top: <c>using BriviNex.BaseLib.Text.Extensions;</c>
/// </remarks>
[ComVisible(false)]
public static class
    StringBuilderExtension
{
    /// <summary>
    /// Appends formatted data to the string builder.
    /// </summary>
    /// <param name="stringBuilder">String builder.</param>
    /// <param name="format">Composite format string.</param>
    /// <param name="arg0">An object to format.</param>
    /// <returns>-</returns>
    [NotNull]
    public static StringBuilder
        AppendFormatLine([NotNull] this StringBuilder stringBuilder, [NotNull] string format, [CanBeNull] object arg0)
    {
        Assert.PassThroughNonNull(stringBuilder);
        Assert.PassThroughNonNull(format);

        return stringBuilder.
                   AppendFormat(CultureInfo.CurrentCulture, format, arg0).
                   AppendLine();
    }

    /// <summary>
    /// Appends formatted data to the string builder.
    /// </summary>
    /// <param name="stringBuilder">String builder.</param>
    /// <param name="format">Composite format string.</param>
    /// <param name="arg0">An object to format.</param>
    /// <param name="arg1">An object to format.</param>
    /// <returns>-</returns>
    [NotNull]
    public static StringBuilder
        AppendFormatLine([NotNull] this StringBuilder stringBuilder, [NotNull] string format, [CanBeNull] object arg0,
            [CanBeNull] object arg1)
    {
        Assert.PassThroughNonNull(stringBuilder);
        Assert.PassThroughNonNull(format);

        return stringBuilder.
                   AppendFormat(CultureInfo.CurrentCulture, format, arg0, arg1).
                   AppendLine();
    }

    /// <summary>
    /// Appends formatted data to the string builder.
    /// </summary>
    /// <param name="stringBuilder">String builder.</param>
    /// <param name="format">Composite format string.</param>
    /// <param name="arg0">An object to format.</param>
    /// <param name="arg1">An object to format.</param>
    /// <param name="arg2">An object to format.</param>
    /// <returns>-</returns>
    [NotNull]
    public static StringBuilder AppendFormatLine([NotNull] this StringBuilder stringBuilder, [NotNull] string format,
        [CanBeNull] object arg0, [CanBeNull] object arg1, [CanBeNull] object arg2)
    {
        Assert.PassThroughNonNull(stringBuilder);
        Assert.PassThroughNonNull(format);

        return stringBuilder.
                   AppendFormat(CultureInfo.CurrentCulture, format, arg0, arg1, arg2).
                   AppendLine();
    }

    /// <summary>
    /// Appends formatted data to the string builder.
    /// </summary>
    /// <param name="stringBuilder">String builder.</param>
    /// <param name="format">Composite format string.</param>
    /// <param name="args">Arguments.</param>
    /// <returns>-</returns>
    [NotNull]
    public static StringBuilder AppendFormatLine([NotNull] this StringBuilder stringBuilder, [NotNull] string format,
        [ItemCanBeNull] [NotNull] params object[] args)
    {
        Assert.PassThroughNonNull(stringBuilder);
        Assert.PassThroughNonNull(format);
        Assert.PassThroughNonNull(args);

        return stringBuilder.AppendFormat(format, args).AppendLine();
    }

    /// <summary>
    /// Appends formatted data to the string builder.
    /// </summary>
    /// <param name="stringBuilder">String builder.</param>
    /// <param name="provider">An object that supplies format information about the current instance.</param>
    /// <param name="format">Composite format string.</param>
    /// <param name="arg0">An object to format.</param>
    /// <returns>-</returns>
    [NotNull]
    public static StringBuilder AppendFormatLine([NotNull] this StringBuilder stringBuilder,
        [CanBeNull] IFormatProvider provider, [NotNull] string format, [CanBeNull] object arg0)
    {
        Assert.PassThroughNonNull(stringBuilder);
        Assert.PassThroughNonNull(format);

        return stringBuilder.AppendFormat(provider, format, arg0).AppendLine();
    }

    /// <summary>
    /// Appends formatted data to the string builder.
    /// </summary>
    /// <param name="stringBuilder">String builder.</param>
    /// <param name="provider">An object that supplies format information about the current instance.</param>
    /// <param name="format">Composite format string.</param>
    /// <param name="arg0">An object to format.</param>
    /// <param name="arg1">An object to format.</param>
    /// <returns>-</returns>
    [NotNull]
    public static StringBuilder AppendFormatLine([NotNull] this StringBuilder stringBuilder,
        [CanBeNull] IFormatProvider provider, [NotNull] string format, [CanBeNull] object arg0, [CanBeNull] object arg1)
    {
        Assert.PassThroughNonNull(stringBuilder);
        Assert.PassThroughNonNull(format);

        return stringBuilder.AppendFormat(provider, format, arg0, arg1).AppendLine();
    }

    /// <summary>
    /// Appends formatted data to the string builder.
    /// </summary>
    /// <param name="stringBuilder">String builder.</param>
    /// <param name="provider">An object that supplies format information about the current instance.</param>
    /// <param name="format">Composite format string.</param>
    /// <param name="arg0">An object to format.</param>
    /// <param name="arg1">An object to format.</param>
    /// <param name="arg2">An object to format.</param>
    /// <returns>-</returns>
    [NotNull]
    public static StringBuilder AppendFormatLine([NotNull] this StringBuilder stringBuilder,
        [CanBeNull] IFormatProvider provider, [NotNull] string format, [CanBeNull] object arg0, [CanBeNull] object arg1,
        [CanBeNull] object arg2)
    {
        Assert.PassThroughNonNull(stringBuilder);
        Assert.PassThroughNonNull(format);

        return stringBuilder.AppendFormat(provider, format, arg0, arg1, arg2).AppendLine();
    }

    /// <summary>
    /// Appends formatted data to the string builder.
    /// </summary>
    /// <param name="stringBuilder">String builder.</param>
    /// <param name="provider">An object that supplies format information about the current instance.</param>
    /// <param name="format">Composite format string.</param>
    /// <param name="args">Arguments.</param>
    /// <returns>-</returns>
    [NotNull]
    public static StringBuilder AppendFormatLine([NotNull] this StringBuilder stringBuilder,
        [CanBeNull] IFormatProvider provider, [NotNull] string format,
        [ItemCanBeNull] [NotNull] params object[] args)
    {
        Assert.PassThroughNonNull(stringBuilder);
        Assert.PassThroughNonNull(format);
        Assert.PassThroughNonNull(args);

        return stringBuilder.AppendFormat(provider, format, args).AppendLine();
    }

    /// <summary>
    /// Appends copy of character.
    /// </summary>
    /// <param name="stringBuilder">String builder.</param>
    /// <param name="value">The character.</param>
    /// <returns>-</returns>
    [NotNull]
    public static StringBuilder AppendWithCheck([NotNull] this StringBuilder stringBuilder, char value)
    {
        Assert.PassThroughNonNull(stringBuilder);

        // ReSharper disable UnusedVariable
        int length = stringBuilder.Length;
        // ReSharper restore UnusedVariable
        return stringBuilder.Append(value);
    }

    /// <summary>
    /// Appends copy of string.
    /// </summary>
    /// <param name="stringBuilder">String builder.</param>
    /// <param name="value">The string.</param>
    /// <returns>-</returns>
    [NotNull]
    public static StringBuilder AppendWithCheck([NotNull] this StringBuilder stringBuilder, [NotNull] string value)
    {
        Assert.PassThroughNonNull(stringBuilder);
        Assert.PassThroughNonNull(value);

        return stringBuilder.Append(value);
    }


    /// <summary>
    /// Returns a flag indicating if a string builder is empty.
    /// </summary>
    public static bool IsEmpty([NotNull] this StringBuilder stringBuilder)
    {
        Assert.PassThroughNonNull(stringBuilder);

        return stringBuilder.Length == 0;
    }

    /// <summary>
    /// Removes all the characters including and after a given index of a <see cref="StringBuilder"/>.
    /// </summary>
    /// <param name="stringBuilder">String builder</param>
    /// <param name="startIndex">The zero-based position to begin deleting characters. </param>
    [NotNull]
    public static StringBuilder Remove([NotNull] this StringBuilder stringBuilder, int startIndex)
    {
        Assert.PassThroughNonNull(stringBuilder);
        Assert.Requires((startIndex >= 0) && (startIndex <= stringBuilder.Length));

        return stringBuilder.Remove(startIndex, stringBuilder.Length - startIndex);
    }

    /// <summary>
    /// Removes all characters from a <see cref="StringBuilder"/> instance.
    /// </summary>
    /// <param name="stringBuilder">String builder</param>
    [NotNull]
    public static StringBuilder Remove([NotNull] this StringBuilder stringBuilder)
    {
        Assert.PassThroughNonNull(stringBuilder);

        return stringBuilder.Remove(0);
    }

    /// <summary>
    /// Converts a value of a string builder to string, with a single validity check.
    /// </summary>
    /// <param name="stringBuilder">String builder.</param>
    [NotNull]
    public static string ToStringWithCheck([NotNull] this StringBuilder stringBuilder)
    {
        Assert.PassThroughNonNull(stringBuilder);

        return stringBuilder.ToString();
    }
}
}
