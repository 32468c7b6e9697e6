/*
 * Builds C#-like text for reflected parameters. GetParametersString joins the text of each
 * parameter into a parenthesized list. The GetParameterString overloads format one parameter from
 * its type text, its name and a by-ref modifier; the shorter overloads supply the default "{2}{0}
 * {1}" layout and discard the in/out flags. Type text comes from TypeToString with the given
 * TypeNameFormatInfo, and GetParameterTypes maps a parameter array to the matching array of
 * parameter types.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Extensions
{
/// <summary>
/// Extension methods for the <see cref="ParameterInfo"/> class.
/// </summary>

[ComVisible(false)]
public static class ParameterInfoExtensionR
{
    #region GetParametersString()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Retrieves a string containing all the specified parameters.
    /// </summary>
    /// <example>
    /// (Int32 Count, Object Data, Type Type)
    /// </example>

    [LocalizationRequired(false)]
    [NotNull]
    public static string GetParametersString(
        [CanBeNull] ParameterInfo[] parameters, bool withDelegateParameters,
        [CanBeNull] TypeNameFormatInfo typeNameFormatInfo, bool asExtension)
    {
        // A null array is allowed and yields an empty string, but a null element is rejected
        // before any formatting starts.
        Always.Requires(parameters == null || IEnumerableExtension.AllNotNull(parameters));
        // When formatting an extension method, the first parameter (the one marked this) is
        // skipped, so for parameters (a, b) only b is listed.
        var handledromSecondParameter = asExtension;
        var result = "";
        if (parameters != null)
        {
            foreach (var parameter in parameters)
            {
                if (handledromSecondParameter)
                {
                    handledromSecondParameter = false;
                    continue;
                }
                var parameterString = GetParameterString(parameter, withDelegateParameters, typeNameFormatInfo);
                // The separator goes only between items, so three parameters give "x, y, z" before
                // the parentheses are added.
                if (result.Length == 0)
                {
                    result = parameterString;
                }
                else
                {
                    result = result + ", " + parameterString;
                }
            }
            // Parentheses are added only for a non-null array, so an empty array gives "()" while
            // a null array gives "".
            result = "(" + result + ")";
        }
        return result;
    }

    [NotNull]
    [LocalizationRequired(false)]
    public static string GetParameterString(
        [NotNull] this ParameterInfo parameterInfo, bool withDelegateParameters,
        [LocalizationRequired(true)] [NotNull] string parameterFormat,
        out bool isIn, out bool isOut,
        [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
    {
        Always.RequiresNotNull(parameterInfo, nameof(parameterInfo));
        Always.RequiresNotNull(parameterFormat, nameof(parameterFormat));
        // These defaults describe a plain by-value parameter: in, not out, and no modifier.
        isIn = true;
        isOut = false;
        var byRefModifierText = "";
        // It really sounds weird, but actually this is the only way to find out if it is passed by reference...
        var typeString = parameterInfo.ParameterType.TypeToString("", withDelegateParameters, typeNameFormatInfo);
        // A trailing "&" in the type text marks a by-reference type; it is cut off and the
        // parameter is reported as ref, with both isIn and isOut true.
        if (typeString.EndsWith("&", StringComparison.Ordinal))
        {
            typeString = typeString.Substring(0, typeString.Length - 1);
            byRefModifierText = "ref ";
            isOut = true;
        }
        // This is checked after the ref test, so an out parameter, whose type text also ends in
        // "&", ends up with "out " and isIn false.
        if (parameterInfo.IsOut)
        {
            byRefModifierText = "out ";
            isIn = false;
            isOut = true;
        }
        // The placeholders are {0} for the type text, {1} for the parameter name and {2} for the
        // modifier, which already includes its trailing space.
        return string.Format(CultureInfo.CurrentCulture, parameterFormat, typeString,
            parameterInfo.Name, byRefModifierText);
    }

    [NotNull]
    [LocalizationRequired(false)]
    public static string GetParameterString(
        [NotNull] this ParameterInfo parameterInfo, bool withDelegateParameters,
        out bool isIn, out bool isOut,
        [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
    {
        Always.RequiresNotNull(parameterInfo, nameof(parameterInfo));
        // The default layout puts the modifier first, e.g. "out <type> value", or just "<type>
        // value" for a by-value parameter.
        return GetParameterString(parameterInfo, withDelegateParameters, "{2}{0} {1}", out isIn, out isOut, typeNameFormatInfo);
    }

    [NotNull]
    [LocalizationRequired(false)]
    public static string GetParameterString(
        [NotNull] this ParameterInfo parameterInfo, bool withDelegateParameters, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
    {
        Always.RequiresNotNull(parameterInfo, nameof(parameterInfo));
        bool isIn;
        bool isOut;
        return GetParameterString(parameterInfo, withDelegateParameters, out isIn, out isOut, typeNameFormatInfo);
    }

    #endregion

    [CanBeNull]
    public static Type[] GetParameterTypes(
        [CanBeNull] ParameterInfo[] parameters)
    {
        // Elements are copied in order, one type per parameter; a null array returns null rather
        // than an empty array.
        Always.Requires<ArgumentException>(parameters == null || IEnumerableExtension.AllNotNull(parameters));
        if (parameters == null)
        {
            return null;
        }
        var typeArray = new Type[parameters.Length];
        for (var index = 0; index < parameters.Length; index++)
        {
            typeArray[index] = parameters[index].ParameterType;
        }
        return typeArray;
    }
}

}
