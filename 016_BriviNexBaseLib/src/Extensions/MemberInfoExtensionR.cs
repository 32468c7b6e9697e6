using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Extensions
{

/// <summary>
/// Extension methods for the <see cref="MemberInfo"/> class.
/// </summary>

[ComVisible(false)]
public static class MemberInfoExtensionR
{
    #region IsObsolete(), IsObsoleteFormat()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Returns a value indicating whether the reflected <paramref name="memberInfo" /> is marked as obsolete.
    /// </summary>
    /// <remarks>
    /// Requires .NET reflection to be active.
    /// </remarks>

    public static bool IsObsolete(
        [NotNull] this MemberInfo memberInfo)
    {
        // Attributes declared on base members also count, so a member that overrides an obsolete
        // base member is reported as obsolete too.
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        return memberInfo.HasCustomAttribute(typeof(ObsoleteAttribute), true);
    }

    #endregion

    #region GetCategory(), GetDescription(), GetDescriptions()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Gets the value of the category for the property, event, or method.
    /// </summary>
    /// <returns>
    /// The value of the <see cref="CategoryAttribute"/> to use for the category,
    /// or null if there is no <see cref="CategoryAttribute"/> or if <see cref="CategoryAttribute.Category"/> is null.
    /// </returns>
    /// <remarks>
    /// Requires .NET reflection to be active.
    /// </remarks>

    [LocalizationRequired(true)]
    [CanBeNull]
    public static string GetCategory(
        [NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Of several attributes derived from CategoryAttribute, only the one chosen at the nearest
        // level is used. The result is null when there is none.
        var categoryAttribute = memberInfo.GetCustomAttributeOnNearestLevel<CategoryAttribute>(true);
        return categoryAttribute?.Category;
    }

    /// <summary>
    /// Gets the description for the property, event, or method.
    /// </summary>
    /// <remarks>
    ///  Requires .NET reflection to be active.
    /// </remarks>

    [LocalizationRequired(false)]
    [CanBeNull]
    public static string GetDescription(
        [NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Returns null when no DescriptionAttribute is found, so callers must handle a missing
        // description.
        var descriptionAttribute = memberInfo.GetCustomAttributeOnNearestLevel<DescriptionAttribute>(true);
        return descriptionAttribute?.Description;
    }

    /// <summary>
    /// Gets all the descriptions for an event, a property or a method.
    /// </summary>
    /// <remarks>
    /// Only a description of the most derived member is retrieved
    /// </remarks>

    [LocalizationRequired(false)]
    [CanBeNull]
    public static string GetDescriptions(
        [NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Yields at most one description, picked exactly as in GetDescription.
        var descriptionAttribute = memberInfo.GetCustomAttributeOnNearestLevel<DescriptionAttribute>(true);
        return descriptionAttribute?.Description;
    }

    #endregion

    #region GetMemberName(), GetParametersString(), GetParameterString(), GetParameterType(), GetReturnedType(), GetMethodParameterCount()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Retrieves the member name as a string.
    /// </summary>
    /// <remarks>
    /// The member name is returned from the Name property. If the member is a constructor,
    /// the name is from the DeclaringType property.
    /// </remarks>

    [LocalizationRequired(false)]
    [NotNull]
    public static string GetMemberName(
        [NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Instance constructors report ".ctor" as Name, so the declaring type's name is used in
        // its place, e.g. "Foo" for Foo's constructor. A static constructor (".cctor") keeps its
        // raw name. Generic types give their arity-suffixed name, e.g. "List`1".
        if ((memberInfo.MemberType == MemberTypes.Constructor) &&
            (memberInfo.Name.Equals(".ctor", StringComparison.Ordinal)) &&
            (memberInfo.DeclaringType != null))
        {
            return memberInfo.DeclaringType.Name;
        }
        return memberInfo.Name;
    }

    /// <summary>
    /// Retrieves a string containing all the parameters of a method (constructor, operator, ...).
    /// </summary>
    /// <example>
    /// (Int32 Count, Object Data, Type Type)
    /// </example>

    [LocalizationRequired(false)]
    [NotNull]
    public static string GetParametersString(
        [NotNull] this MemberInfo memberInfo, bool withDelegateParameters,
        [CanBeNull] TypeNameFormatInfo typeNameFormatInfo, bool asExtension)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        // Stays null for properties, fields and events, and the helper then returns "" with no
        // parentheses. An event is therefore shown by its bare name.
        ParameterInfo[] parameters = null;
        if (memberInfo is MethodBase method)
        {
            parameters = method.GetParameters();
        }
        return ParameterInfoExtensionR.GetParametersString(parameters, withDelegateParameters, typeNameFormatInfo, asExtension);
    }

    /// <summary>
    /// Retrieves a string containing method parameter declaration at the specified index.
    /// </summary>
    /// <example>
    /// "readonly DateTime timestamp"
    /// </example>

    [CanBeNull]
    public static string GetParameterString(
        [NotNull] this MemberInfo memberInfo, int index, bool withDelegateParameters,
        [LocalizationRequired(true)] [NotNull] string parameterFormat,
        [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        Always.RequiresNotNull(parameterFormat, nameof(parameterFormat));
        // Only MethodInfo is matched, so constructors give null here even though
        // GetParametersString accepts any MethodBase.
        if (memberInfo is MethodInfo methodInfo)
        {
            var parameters = methodInfo.GetParameters();
            // An index past the last parameter gives null rather than throwing.
            if (parameters.Length > index)
            {
                // The in/out flags are dropped. parameterFormat receives {0} type, {1} name and
                // {2} the "ref "/"out " prefix.
                return ParameterInfoExtensionR.GetParameterString(parameters[index], withDelegateParameters, parameterFormat,
                    out var _, out var _, typeNameFormatInfo);
            }
        }
        return null;
    }

    /// <summary>
    /// Retrieves a type of a parameter at the specified index.
    /// </summary>

    [CanBeNull]
    public static Type GetParameterType(
        [NotNull] this MemberInfo memberInfo, int index)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        if (memberInfo is MethodInfo methodInfo)
        {
            var parameters = methodInfo.GetParameters();
            if (parameters.Length > index)
            {
                return parameters[index].ParameterType;
            }
        }
        return null;
    }

    /// <summary>
    /// Gives the type a member yields: the property type, the method return type (System.Void for
    /// void methods), the handler delegate type for events, and the field type. Gives null for
    /// constructors, nested types and every other member kind.
    /// </summary>
    [CanBeNull]
    public static Type GetReturnedType(
        [NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        Type returnedType = null;
        switch (memberInfo.MemberType)
        {
            case MemberTypes.Constructor:
                // memberInfo is actually ConstructorInfo (a derived class), but there is no return type necessary because of constructor
                break;
            case MemberTypes.Property:
                if (memberInfo is PropertyInfo propertyInfo)
                {
                    returnedType = propertyInfo.PropertyType;
                }
                break;
            case MemberTypes.Method:
                if (memberInfo is MethodInfo methodInfo)
                {
                    returnedType = methodInfo.ReturnType;
                }
                break;
            case MemberTypes.Event:
                if (memberInfo is EventInfo eventInfo)
                {
                    returnedType = eventInfo.EventHandlerType;
                }
                break;
            case MemberTypes.Field:
                if (memberInfo is FieldInfo fieldInfo)
                {
                    returnedType = fieldInfo.FieldType;
                }
                break;
            default:
                break;
        }
        return returnedType;
    }

    /// <summary>
    /// Returns -1 for anything that is not a MethodInfo, constructors included, so -1 stays
    /// distinct from a parameterless method's 0.
    /// </summary>
    public static int GetMethodParameterCount([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        if (memberInfo is MethodInfo methodInfo)
        {
            return methodInfo.GetParameters().Length;
        }
        return -1;
    }

    #endregion

    #region GetMemberInfoString()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Returns a string containing information about the member.
    /// </summary>
    /// <param name="memberInfo"></param>
    /// <param name="memberWithTypeFormat">
    /// Format string with two placeholders, like "{0}:{1}" or "{1} {0}",
    /// where the first placeholder is the member name and parameters,
    /// and the second is the returned (or type) part.
    /// </param>
    /// <param name="memberWithoutTypeFormat">
    /// Format string with one placeholder, like "{0}",
    /// where the placeholder is the member name and parameters.
    /// </param>
    /// <param name="withDelegateParameters"></param>
    /// <param name="typeNameFormatInfo"></param>
    /// <param name="asExtension"></param>
    /// <returns></returns>

    [LocalizationRequired(false)]
    [NotNull]
    public static string GetMemberInfoString(
        [NotNull] this MemberInfo memberInfo, [NotNull] [LocalizationRequired(true)] string memberWithTypeFormat, [NotNull] [LocalizationRequired(true)] string memberWithoutTypeFormat,
        bool withDelegateParameters, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo, bool asExtension)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        Always.RequiresNotNull(memberWithTypeFormat, nameof(memberWithTypeFormat));
        Always.RequiresNotNull(memberWithoutTypeFormat, nameof(memberWithoutTypeFormat));
        var memberTypes = memberInfo.MemberType;
        // Only constructors, events and methods are formatted here. Properties, fields and types
        // fall through to the runtime's MemberInfo.ToString().
        switch (memberTypes)
        {
            case MemberTypes.Constructor:
            case MemberTypes.Event:
            case MemberTypes.Method:
                var returnedTypeString = memberInfo.GetReturnedTypeString(withDelegateParameters, typeNameFormatInfo);
                // The name is followed directly by the parenthesized list, e.g. "Add(Int32 a,
                // Int32 b)". Events contribute no list because EventInfo is not a MethodBase.
                var memberString = memberInfo.GetMemberName() +
                    memberInfo.GetParametersString(withDelegateParameters, typeNameFormatInfo, asExtension);
                // The two-placeholder format is used only when there is a returned-type text.
                if (!string.IsNullOrEmpty(returnedTypeString))
                {
                    return string.Format(CultureInfo.CurrentCulture, memberWithTypeFormat, memberString, returnedTypeString);
                }
                // An empty returned-type text, as with a constructor's null type, uses the
                // one-placeholder format with the bare name and parameters.
                return string.Format(CultureInfo.CurrentCulture, memberWithoutTypeFormat, memberString);
            default:
                return memberInfo.ToString();
        }
    }

    /// <summary>
    /// Returns a string containing information about the member with or without declaring type separated by a colon.
    /// </summary>
    /// <param name="memberInfo"></param>
    /// <param name="memberTypeToEnd">
    /// true if the member type string should be appended at the end; false if it should be prepended at the beginning.
    /// </param>
    /// <param name="withDelegateParameters"></param>
    /// <param name="typeNameFormatInfo"></param>
    /// <param name="asExtension"></param>

    [LocalizationRequired(false)]
    [NotNull]
    public static string GetMemberInfoString(
        [NotNull] this MemberInfo memberInfo, bool memberTypeToEnd, bool withDelegateParameters,
        [CanBeNull] TypeNameFormatInfo typeNameFormatInfo, bool asExtension)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        // "{0}:{1}" yields "name(params):type" and "{1} {0}" yields "type name(params)".
        return memberInfo.GetMemberInfoString(
            memberTypeToEnd ? "{0}:{1}" : "{1} {0}", "{0}", withDelegateParameters, typeNameFormatInfo, asExtension);
    }

    #endregion

    #region GetReturnedTypeString()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Returns a string containing information about the returned type of a member (excluding constructors).
    /// </summary>

    [LocalizationRequired(false)]
    [NotNull]
    public static string GetReturnedTypeString(
        [NotNull] this MemberInfo memberInfo, bool withDelegateParameters,
        [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        // GetReturnedType is null for constructors and for kinds other than property, method,
        // event and field.
        return GetReturnedType(memberInfo).TypeToString("", withDelegateParameters, typeNameFormatInfo);
    }

    #endregion

    #region GetImageOf()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Returns an image (usually 16x16 icon) associated with the member, or null if none available.
    /// </summary>

    [CanBeNull]
    public static Image GetImageOf(
        [NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        // Only types can carry a toolbox bitmap here. Methods, properties, fields and events
        // always give null.
        var type = memberInfo as Type;
        if (type == null)
        {
            return null;
        }
        // If there is the attribute, use it.
        var toolboxBitmapAttribute = memberInfo.GetCustomAttributeOnNearestLevel<ToolboxBitmapAttribute>(true);
        if (toolboxBitmapAttribute != null)
        {
            // The type is passed so the attribute can resolve its image relative to that type.
            return toolboxBitmapAttribute.GetImage(type);
        }
        return null;
    }

    #endregion

    #region GetIsStaticMember(), GetIsConstant(), GetModifiers()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Determines whether a property, event or method reflected by a <see cref="MemberInfo" /> is static.
    /// </summary>
    /// <remarks>
    /// For any other types of member not supporting being static, false is always returned.
    /// </remarks>

    public static bool GetIsStaticMember(
        [NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        // ConstructorInfo is not a MethodInfo, so constructors (static ones too) and types fall to
        // the final false.
        switch (memberInfo)
        {
            case FieldInfo fieldInfo:
                return fieldInfo.IsStatic;
            case PropertyInfo propertyInfo:
                // Determine using the get method info, if available; otherwise, using the set method info
                var methodInfo = propertyInfo.GetGetMethod();
                if (methodInfo == null)
                {
                    methodInfo = propertyInfo.GetSetMethod();
                }
                if (methodInfo != null)
                {
                    // Recurses into the MethodInfo case below.
                    return methodInfo.GetIsStaticMember();
                }
                break;
            case MethodInfo methodInfo1:
                return methodInfo1.IsStatic;
            case EventInfo eventInfo:
                try
                {
                    // This is completely un-documented way to do this.
                    // Inspired by http://support.microsoft.com/default.aspx?scid=kb;en-us;555610
                    var bindingFlagsPropertyInfos = eventInfo.GetType().GetMember("BindingFlags",
                        BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
                    if (bindingFlagsPropertyInfos.Length > 0)
                    {
                        var bindingFlagsValue = bindingFlagsPropertyInfos[0].GetValue(eventInfo, null);
                        var isBindingFlags = (bindingFlagsValue is BindingFlags);
                        var bindingFlags = isBindingFlags ? (BindingFlags)bindingFlagsValue : BindingFlags.Default;
                        if (isBindingFlags)
                        {
                            return ((bindingFlags & BindingFlags.Static) == BindingFlags.Static);
                        }
                    }
                }
                catch
                {
                }

                break;
        }
        return false;
    }

    public static bool GetIsConstant(
        [NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        if (memberInfo is FieldInfo fieldInfo)
        {
            // const fields are literal. readonly fields set IsInitOnly, so static readonly fields
            // do not count as constants.
            return fieldInfo.IsLiteral && !fieldInfo.IsInitOnly;
        }
        return false;
    }

    [LocalizationRequired(false)]
    [NotNull]
    public static string GetModifiers(
        [NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        // Words are emitted static first, each with a trailing space, e.g. "static public ", so
        // the text can be prefixed directly to a name. Properties and types give "".
        var modifiers = "";
        switch (memberInfo)
        {
            case MethodBase methodBase:
            {
                if (methodBase.IsStatic)
                    modifiers += "static ";
                if (methodBase.IsPublic)
                    modifiers += "public ";
                if (methodBase.IsFamily)
                    modifiers += "protected ";
                if (methodBase.IsAssembly)
                    modifiers += "internal ";
                if (methodBase.IsPrivate)
                    modifiers += "private ";
                break;
            }
            case FieldInfo fieldInfo:
            {
                if (fieldInfo.IsStatic)
                    modifiers += "static ";
                if (fieldInfo.IsPublic)
                    modifiers += "public ";
                if (fieldInfo.IsFamily)
                    modifiers += "protected ";
                if (fieldInfo.IsAssembly)
                    modifiers += "internal ";
                if (fieldInfo.IsPrivate)
                    modifiers += "private ";
                break;
            }
            case EventInfo eventInfo:
            {
                // Only "static" is reported for events, since the accessibility words are read
                // only from method and field flags.
                if (eventInfo.GetIsStaticMember())
                    modifiers += "static ";
                break;
            }
        }
        return modifiers;
    }

    #endregion

    #region GetCustomAttributeOnNearestLevel(), GetCustomAttributesOnNearestLevel()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Returns the attributes on the nearest level (closest to the derived class).
    /// </summary>
    /// <remarks>
    /// If the nearest level contains multiple attributes, all of them are returned.
    /// </remarks>

    [NotNull]
    public static IEnumerable<T> GetCustomAttributesOnNearestLevel<T>(
        [NotNull] this MemberInfo memberInfo, bool inherit)
        where T : Attribute
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        var attributes = (IEnumerable<T>)CustomAttributeExtensions.GetCustomAttributes(memberInfo, typeof(T), inherit);
        if (attributes == null)
        {
            return Enumerable.Empty<T>();
        }
        // int.MaxValue marks "no level yet". Attributes whose level comes back as int.MaxValue are
        // never added.
        var minimalLevel = int.MaxValue;
        var list = new List<T>();
        foreach (var attribute in attributes)
        {
            // The level is measured on the attribute's own runtime type against T, with the
            // current minimum passed in as a bound.
            var level = attribute.GetType().GetDerivedLevel(typeof(T), minimalLevel);
            if (level < minimalLevel)
            {
                // A lower level discards everything collected so far. For levels 2, 1, 1, 3 the
                // result holds the two attributes at level 1.
                list = new List<T> {attribute}; // new collection
                minimalLevel = level;
                continue;
            }
            if (level == minimalLevel)
            {
                if (level < int.MaxValue)
                {
                    list.Add(attribute);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the single attribute on the nearest level (closest to the derived class).
    /// </summary>
    /// <remarks>
    /// Since there may be multiple attributes on the same level, this function chooses the
    /// attribute lexicographically first (alphabetically, whichever comes first).
    /// </remarks>

    [CanBeNull]
    public static T GetCustomAttributeOnNearestLevel<T>(
        [NotNull] this MemberInfo memberInfo, bool inherit)
        where T : Attribute
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        // Ties are broken by ordinal full type name, so the pick does not depend on the order the
        // runtime returns attributes in. Ordinal order puts "Zeta" before "alpha".
        var attributes = memberInfo.GetCustomAttributesOnNearestLevel<T>(inherit);
        T ret = null;
        foreach (var attribute in attributes)
        {
            if (ret == null)
            {
                ret = attribute;
            }
            else
            {
                if (string.CompareOrdinal(attribute.GetType().FullName, ret.GetType().FullName) < 0)
                {
                    ret = attribute;
                }
            }
        }
        return ret;
    }

    #endregion

    #region GetCustomAttributeData()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Returns the attribute data attribute on given member info, or <b>null</b>
    /// if the attribute with given type is not present.
    /// </summary>
    /// <remarks>
    /// This function is compatible with both .NET 4.0 with the new, recommended way of
    /// doing this via <see cref="MemberInfo.CustomAttributes"/>, as well as with previous
    /// framework versions. This is necessary because our packages need to work seamlessly
    /// even when this function is called from a wrapper code that uses a previous framework version.
    /// This is, by the way, the recommended way to also call other functions that refer
    /// directly to .NET 4.0 only methods and properties from old code.
    /// </remarks>

    [CanBeNull]
    public static CustomAttributeData GetCustomAttributeData<T>(
        [NotNull] this MemberInfo type)
        where T : Attribute
    {
        // Only attributes declared directly on the member are seen. Derived attribute types do not
        // match, and the first match wins.
        Always.RequiresNotNull(type, nameof(type));
        if (type.CustomAttributes == null)
        {
            return null;
        }
        foreach (var current in type.CustomAttributes)
        {
            if (current != null)
            {
                if (current.AttributeType == typeof(T))
                {
                    return current;
                }
                // The name comparison also matches a same-named attribute type whose Type instance
                // differs, e.g. one loaded from another copy of its assembly.
                var typeT = typeof(T).FullName;
                var currentT = current.AttributeType?.FullName;
                if (string.Equals(typeT, currentT))
                {
                    return current;
                }
            }
        }
        return null;
    }

    #endregion
}

}
