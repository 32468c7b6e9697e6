using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the enumeration value type.
/// </summary>
[ComVisible(false)]
public static class EnumExtension
{
    #region Description Methods

    /// <summary>
    /// Returns the text from the <see cref="DescriptionAttribute">System.ComponentModel.DescriptionAttribute</see> attribute.
    /// </summary>
    /// <returns>
    /// A string containing the description, or an empty string if no description was found.
    /// </returns>
    [NotNull]
    public static string GetDescription([NotNull] this Enum @enum)
    {
        Always.RequiresNotNull(@enum, nameof(@enum));

        // The parameterless overload searches the inheritance chain.
        return @enum.GetDescription(true);
    }

    /// <summary>
    /// Returns the text from the <see cref="DescriptionAttribute">System.ComponentModel.DescriptionAttribute</see> attribute.
    /// </summary>
    /// <param name="inherit">
    /// true to search this member's inheritance chain to find the attributes; otherwise, false.
    /// This parameter is ignored for properties and events; see Remarks.
    /// </param>
    /// <remarks>
    /// Multiple inheritance is used; the member's base classes and those base classes' parents are searched.
    /// </remarks>
    /// <returns>
    /// A string containing the description, or an empty string if no description was found.
    /// </returns>
    [NotNull]
    public static string GetDescription([NotNull] this Enum @enum, bool inherit)
    {
        Always.RequiresNotNull(@enum, nameof(@enum));

        // For a combined flag value or an undefined number, ToString gives text such as "A, B" or
        // "5" that names no field.
        string enumValueName = @enum.ToString();

        FieldInfo memberInfo = @enum.GetType().GetField(enumValueName);
        if (memberInfo == null)
        {
            // Values that match no declared field yield empty text rather than failing.
            return string.Empty;
        }

        DescriptionAttribute? descriptionAttribute = memberInfo.SelectSingleCustomAttribute<DescriptionAttribute>(inherit);
        return descriptionAttribute?.Description ?? string.Empty;
    }

    #endregion

    #region DisplayName Methods

    /// <summary>
    /// Returns the text from the <see cref="DisplayNameAttribute">System.ComponentModel.DisplayNameAttribute</see> attribute.
    /// </summary>
    /// <returns>
    /// A string containing the display name, or a string containing name of the field if no display name was found.
    /// </returns>
    [NotNull]
    public static string GetDisplayName([NotNull] this Enum @enum)
    {
        Always.RequiresNotNull(@enum, nameof(@enum));

        return @enum.GetDisplayName(true);
    }

    /// <summary>
    /// Returns the text from the <see cref="DisplayNameAttribute">System.ComponentModel.DisplayNameAttribute</see> attribute.
    /// </summary>
    /// <param name="inherit">
    /// true to search this member's inheritance chain to find the attributes; otherwise, false.
    /// This parameter is ignored for properties and events; see Remarks.
    /// </param>
    /// <remarks>
    /// Multiple inheritance is used; the member's base classes and those base classes' parents are searched.
    /// </remarks>
    /// <returns>
    /// A string containing the display name, or a string containing name of the field if no display name was found.
    /// </returns>
    [NotNull]
    public static string GetDisplayName([NotNull] this Enum @enum, bool inherit)
    {
        Always.RequiresNotNull(@enum, nameof(@enum));

        return @enum.GetDisplayName(inherit, false);
    }

    /// <summary>
    /// Returns the text from the <see cref="DisplayNameAttribute">System.ComponentModel.DisplayNameAttribute</see> attribute.
    /// </summary>
    ///<param name="inherit">
    /// true to search this member's inheritance chain to find the attributes; otherwise, false.
    /// This parameter is ignored for properties and events; see Remarks.
    /// </param>
    /// <remarks>
    /// Multiple inheritance is used; the member's base classes and those base classes' parents are searched.
    /// </remarks>
    /// <param name="lowercase">If true, display name is converted to lowercase; otherwise not.</param>
    /// <returns>
    /// A string containing the display name, or a string containing name of the field if no display name was found.
    /// </returns>
    [NotNull]
    public static string GetDisplayName([NotNull] this Enum @enum, bool inherit, bool lowercase)
    {
        // The current culture is used for lowercasing only.
        return GetDisplayName(Always.PassThroughNonNull(@enum, nameof(@enum)), inherit, lowercase, CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Returns the text from the <see cref="DisplayNameAttribute">System.ComponentModel.DisplayNameAttribute</see> attribute.
    /// </summary>
    /// <param name="inherit">
    /// true to search this member's inheritance chain to find the attributes; otherwise, false.
    /// This parameter is ignored for properties and events; see Remarks.
    /// </param>
    /// <remarks>
    /// Multiple inheritance is used; the member's base classes and those base classes' parents are searched.
    /// </remarks>
    /// <param name="lowercase">If true, display name is converted to lowercase; otherwise not.</param>
    /// <param name="cultureInfo">The culture to use for display name lowercasing; if lowercase is false, it is not used at all.</param>
    /// <returns>
    /// A string containing the display name, or a string containing name of the field if no display name was found.
    /// </returns>
    [NotNull]
    public static string GetDisplayName([NotNull] this Enum @enum, bool inherit, bool lowercase, [NotNull] CultureInfo cultureInfo)
    {
        Always.RequiresNotNull(@enum, nameof(@enum));
        Always.RequiresNotNull(cultureInfo, nameof(cultureInfo));

        string enumValueName = @enum.ToString() ?? "";

        // A null result here means a composite or undefined value; the name from ToString is then
        // used as it is.
        FieldInfo fieldInfo = @enum.GetType().GetField(enumValueName);

        string name = enumValueName;
        if (fieldInfo != null)
        {
            name = fieldInfo.Name;
            DisplayNameAttribute? displayNameAttribute = fieldInfo.SelectSingleCustomAttribute<DisplayNameAttribute>(inherit);
            if (displayNameAttribute != null)
            {
                if (lowercase)
                {
                    // A precomputed lowercase form takes priority over lowercasing by culture, but
                    // it is only consulted when a DisplayNameAttribute is also present.
                    string? lowercasedDisplayName = fieldInfo.SelectSingleCustomAttribute<DisplayName2Attribute>(inherit)?.LowercasedDisplayName;

                    if (lowercasedDisplayName != null)
                    {
                        return lowercasedDisplayName;
                    }
                }
                // A null DisplayName keeps the field name.
                name = displayNameAttribute.DisplayName ?? name;
            }
        }

        // Culture-dependent lowercasing can differ between cultures for some letters, so the
        // cultureInfo matters.
        return !lowercase ? name : name.ToLower(cultureInfo);
    }

    #endregion
}
