/*
 * Turns reflection parameter metadata into display text and type arrays. GetParametersString walks
 * an array and joins the text of each parameter, which comes from the three-argument
 * GetParameterString. That overload discards the direction flags and calls the overload with the
 * default format "{2}{0} {1}". That in turn asks TypeUtilitiesR.TypeToString for the type name and
 * adds a "ref " or "out " prefix. GetParameterTypes maps parameters to their ParameterType values
 * in the same order.
 */
#region Using directives

using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

#endregion

namespace BriviNex.BaseLib.Extensions.Internal
{

/// <summary>
/// Supports an extended version of ParameterInfo that can be obtained by methods in this class.
/// </summary>
[ComVisible(false)]
public static class ParameterInfoExtensionR
{
    /// <summary>
    /// Gets the given parameters as a string.
    /// </summary>
    [LocalizationRequired(false)]
    [NotNull]
    public static string GetParametersString(
        [CanBeNull]
        [ElementsNotNull]
        this ParameterInfo[]? parameters, bool withDelegateParameters,
        [CanBeNull] TypeNameFormatInfo? typeNameFormatInfo, bool asExtension)
    {
        Always.RequiresNullOrAllNotNull(parameters, nameof(parameters));

        // The flag is copied so the loop can clear it after skipping the first element, which is
        // the extension method's own receiver; only that one element is ever skipped.
        bool localAsExtension = asExtension;
        // A null array yields an empty string without parentheses, while an empty array yields
        // "()".
        var sb = "";
        if (parameters != null)
        {
            foreach (var parameter in parameters)
            {
                if (localAsExtension)
                {
                    localAsExtension = false; // do not list the first parameter
                }
                else
                {
                    var parameterString = parameter.GetParameterString(withDelegateParameters, typeNameFormatInfo);
                    // Entries are joined with ", ", so two parameters formatted as "T1 a" and "out
                    // T2 b" give "T1 a, out T2 b".
                    if (sb.Length == 0)
                        sb = parameterString;
                    else
                        sb += ", " + parameterString;
                }
            }
            // Parentheses are added even when every element was skipped, so an extension method
            // with only its receiver gives "()".
            sb = "(" + sb + ")";
        }
        return sb;
    }

    /// <summary>
    /// Gets the given ParameterInfo as a string.
    /// </summary>
    [LocalizationRequired(false)]
    [NotNull]
    public static string GetParameterString(
        [NotNull] this ParameterInfo parameterInfo,
        bool withDelegateParameters, [LocalizationRequired] [NotNull] string parameterFormat,
        out bool isIn, out bool isOut, [CanBeNull] TypeNameFormatInfo? typeNameFormatInfo)
    {
        Always.RequiresNotNull(parameterInfo, nameof(parameterInfo));
        Always.RequiresNotNull(parameterFormat, nameof(parameterFormat));

        // These defaults describe a by-value parameter, which is input only.
        isIn = true;
        isOut = false;
        var inOut = "";
        var typeString = TypeUtilitiesR.TypeToString(parameterInfo.ParameterType, "", withDelegateParameters, typeNameFormatInfo);
        // A by-reference type name ends in "&". The marker is stripped, the prefix becomes "ref "
        // and the parameter counts as both in and out.
        if (typeString.EndsWith("&", StringComparison.Ordinal))
        {
            // This is a C#-style indication of ref parameter. Remove it.
            typeString = typeString.Substring(0, typeString.Length - 1);
            inOut = "ref ";
            isOut = true;
        }
        // Out parameters are also by-reference, so this check runs after the "&" check and
        // replaces "ref " with "out " and clears isIn.
        if (parameterInfo.IsOut)
        {
            inOut = "out ";
            isIn = false;
            isOut = true;
        }
        // In the format, placeholder {0} is the type, {1} the parameter name and {2} the prefix,
        // which carries its own trailing space.
        return string.Format(CultureInfo.CurrentCulture, parameterFormat, typeString, parameterInfo.Name, inOut);
    }

    /// <summary>
    /// Gets the given ParameterInfo as a string.
    /// </summary>
    [LocalizationRequired(false)]
    [NotNull]
    public static string GetParameterString(
        [NotNull] this ParameterInfo parameterInfo, bool withDelegateParameters,
        out bool isIn, out bool isOut, [CanBeNull] TypeNameFormatInfo? typeNameFormatInfo)
    {
        Always.RequiresNotNull(parameterInfo, nameof(parameterInfo));

        // The default format puts the prefix first, so a ref parameter renders as "ref " plus the
        // type, a space and the name.
        return parameterInfo.GetParameterString(withDelegateParameters, "{2}{0} {1}",
            out isIn, out isOut, typeNameFormatInfo);
    }

    /// <summary>
    /// Gets the given ParameterInfo as a string.
    /// </summary>
    [LocalizationRequired(false)]
    [NotNull]
    public static string GetParameterString(
        [NotNull] this ParameterInfo parameterInfo, bool withDelegateParameters,
        [CanBeNull] TypeNameFormatInfo? typeNameFormatInfo)
    {
        Always.RequiresNotNull(parameterInfo, nameof(parameterInfo));

        bool isIn;
        // Callers of this overload want only the text, so the direction flags are received and
        // dropped.
        bool isOut;
        return parameterInfo.GetParameterString(withDelegateParameters,
            out isIn, out isOut, typeNameFormatInfo);
    }

    /// <summary>
    /// Gets the parameter types from the given parameters.
    /// </summary>
    // ReSharper disable once UnusedMethodReturnValue.Global
    [CanBeNull]
    [ElementsNotNull]
    public static Type[]? GetParameterTypes([CanBeNull] [ElementsNotNull] this ParameterInfo[]? parameters)
    {
        Always.RequiresNullOrAllNotNull(parameters, nameof(parameters));

        if (parameters == null)
            return null;

        // The result has the same length and order as the input, so an empty array gives an empty
        // array.
        var types = new Type[parameters.Length];
        for (var i = 0; i < parameters.Length; i++)
        {
            var parameter = parameters[i];
            types[i] = parameter.ParameterType;
        }
        return types;
    }
}

}
