using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Reflection.Extensions;

/// <summary>
/// Provides extension methods for the <see cref="MemberInfo"/> class, R-type.
/// </summary>
[ComVisible(false)]
public static class MemberInfoExtensionR
{
    /// <summary>
    /// Determines whether a member has the <see cref="ObsoleteAttribute"/>.
    /// </summary>
    public static bool IsObsolete([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        return memberInfo.HasCustomAttribute(typeof(System.ObsoleteAttribute));
    }

    /// <summary>
    /// Determines whether a member is a public member or an accessor of a public property or event.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A member is considered a <i>public</i> (and not for example, a non-public member or a <i>protected</i> or <i>private</i> member),
    /// if the <see cref="MemberInfo.MemberType"/> is one of
    /// <see cref="MemberTypes.Method"/>, <see cref="MemberTypes.Property"/>, <see cref="MemberTypes.Field"/>, <see cref="MemberTypes.Event"/>, or <see cref="MemberTypes.TypeInfo"/>
    /// and its <c>IsPublic</c> property is true. A property is considered public if its <see cref="PropertyInfo.GetMethod"/> or <see cref="PropertyInfo.SetMethod"/> is public.
    /// An event is considered public if its <see cref="EventInfo.AddMethod"/> is public.
    /// </para>
    /// </remarks>
    /// <remarks><note>
    /// Members with any other <see cref="MemberInfo.MemberType"/> values always return <c>False</c>.
    /// </note></remarks>
    public static bool IsPublic([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Methods are tested first because a MethodInfo is answered from its own flag, while
        // properties and events below fall back to their accessor methods.
        if (memberInfo is MethodInfo memberInfoMethod)
        {
            return memberInfoMethod.IsPublic;
        }

        if (memberInfo is PropertyInfo memberInfoProperty)
        {
            // The parameterless GetGetMethod and GetSetMethod return only public accessors, so a
            // non-null result means that accessor is public.
            if (memberInfoProperty.GetGetMethod() is not null)
                return true;
            if (memberInfoProperty.GetSetMethod() is not null)
                return true;

            // A property whose accessors are all non-public, or which has none, is not public.
            return false;
        }

        if (memberInfo is FieldInfo memberInfoField)
        {
            return memberInfoField.IsPublic;
        }

        if (memberInfo is EventInfo memberInfoEvent)
        {
            var addMethodInfo = memberInfoEvent.AddMethod;
            // An event has no access flag of its own, so its add accessor decides; an event
            // without one counts as not public.
            return (addMethodInfo is not null) && IsPublic(addMethodInfo);
        }

        // Types come through as TypeInfo here, so a nested public type reports false because
        // TypeInfo.IsPublic is true only for top-level public types.
        if (memberInfo is TypeInfo memberInfoTypeInfo)
        {
            return memberInfoTypeInfo.IsPublic;
        }

        // Constructors and every other member kind fall through to false.
        return false;
    }

    /// <summary>
    /// Determines whether a member is visible outside the assembly.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is equal to satisfying at least one of the following conditions:
    /// </para>
    /// <list type="bullet">
    /// <item>
    /// <term>The member itself or all parent types are <i>public</i></term>
    /// </item>
    /// <item>
    /// <term>
    /// All parent types are <i>public</i> or <i>nested public</i>, and the member itself
    /// is <i>public</i> and not a special name (<see cref="MethodInfo.IsSpecialName"/> is false).
    /// This is the case for example when the name represents a property getter or setter, indexer, event add method, event remove method,
    /// or constructor.
    /// </term>
    /// </item>
    /// </list>
    /// </remarks>
    /// <seealso cref="IsVisibleOutsideAssemblyWithSurfacesPublicly"/>
    public static bool IsVisibleOutsideAssembly([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Walk outward through the enclosing types; a single non-public link makes the member
        // invisible no matter its own access.
        var declaringType = memberInfo.DeclaringType;
        while (declaringType is not null)
        {
            // Nested types must be nested-public, and the walk continues to their own enclosing
            // type.
            if (declaringType.IsNested)
            {
                if (!declaringType.IsNestedPublic)
                {
                    return false;
                }

                declaringType = declaringType.DeclaringType;
            }
            else
            {
                // A top-level type ends the walk; setting declaringType to null leaves the loop
                // and goes on to check the member itself.
                if (declaringType.IsPublic)
                {
                    declaringType = null;
                }
                else
                {
                    return false;
                }
            }
        }

        if (IsPublic(memberInfo))
        {
            // Special-name methods such as property and event accessors are excluded here even
            // when public, so only the property or event itself counts as visible.
            if (memberInfo is not MethodInfo methodBase || !methodBase.IsSpecialName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Determines whether a member is visible outside the assembly and/or either the member itself or
    /// at least one of the the base members has annotated it with <see cref="SurfacesPubliclyAttribute"/>
    /// that matches the declaring type of the member or its base member
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is equal to satisfying at least one of the following conditions (with the first one being equal to <c>IsVisibleOutsideAssembly</c>):
    /// </para>
    /// <list type="bullet">
    /// <item>
    /// <term>The member itself or all parent types are <i>public</i></term>
    /// </item>
    /// <item>
    /// <term>
    /// All parent types are <i>public</i> or <i>nested public</i>, and the member itself
    /// is <i>public</i> and not a special name (<see cref="MethodInfo.IsSpecialName"/> is false).
    /// This is the case for example when the name represents a property getter or setter, indexer, event add method, event remove method,
    /// or constructor.
    /// </term>
    /// </item>
    /// <item>
    /// <term>
    /// The member itself or at least one base member is annotated with <see cref="SurfacesPubliclyAttribute"/> and
    /// has a matching declaring type.
    /// <br/>Example declarations, in two separate assemblies:<br/>
    /// <c>public interface IPublic { [SurfacesPublicly(typeof(AnInternal))] void Foo(); }</c><br/>
    /// <c>internal class AnInternal : IPublic { public void Foo() {} }</c>
    /// </term>
    /// </item>
    /// </list>
    /// </remarks>
    /// <seealso cref="IsVisibleOutsideAssembly"/>
    public static bool IsVisibleOutsideAssemblyWithSurfacesPublicly([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // The ordinary visibility check wins first; the attribute lookup below runs only for
        // members that fail it.
        if (IsVisibleOutsideAssembly(memberInfo))
        {
            return true;
        }

        // Not visible, check for a derived type/member marked with SurfacesPubliclyAttribute
        // Interfaces are included because a typical surfacing case is an internal class
        // implementing a public interface member.
        var baseMembers = memberInfo.GetBaseMembers(alsoInterfaces: true);
        var surfacingAttributes = memberInfo.GetCustomAttributes(typeof(SurfacesPubliclyAttribute), true)
            .Concat(baseMembers.SelectMany(baseMemberInfo => baseMemberInfo.GetCustomAttributes(typeof(SurfacesPubliclyAttribute), true)))
            .Cast<SurfacesPubliclyAttribute>().ToArray();
        // With no SurfacesPublicly attribute on the member or its base members there is nothing
        // to match.
        if (surfacingAttributes.Any())
        {
            if (baseMembers.Any())
            {
                foreach (var surfacingAttribute in surfacingAttributes)
                {
                    foreach (var baseMember in baseMembers)
                    {
                        // The match is exact and ordinal against the assembly-qualified name, so a
                        // TypeName written without the assembly part never matches.
                        if (string.Equals(baseMember.DeclaringType?.AssemblyQualifiedName, surfacingAttribute.TypeName, StringComparison.Ordinal)
                            || string.Equals(memberInfo.DeclaringType?.AssemblyQualifiedName, surfacingAttribute.TypeName, StringComparison.Ordinal))
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Determines whether a member has the <see cref="System.ComponentModel.CategoryAttribute"/> and, if it does, returns its value.
    /// </summary>
    /// <returns>
    /// The value of <see cref="CategoryAttribute.Category"/>, or <b>null</b> in case there is no <see cref="CategoryAttribute"/> on this member.
    /// </returns>
    [LocalizationRequired(true)]
    [CanBeNull]
    public static string? GetCategory([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Taking the nearest-level attribute lets an attribute on the member itself win over one
        // inherited from a base member.
        var attribute = memberInfo.GetCustomAttributeOnNearestLevel<CategoryAttribute>(inherit: true);

        return attribute?.Category;
    }

    /// <summary>
    /// Determines whether a member has the <see cref="System.ComponentModel.DescriptionAttribute"/>, and if it
    /// does, returns its value.
    /// </summary>
    /// <returns>
    /// The value of <see cref="DescriptionAttribute.Description"/>, or <b>null</b> in case there is no <see cref="DescriptionAttribute"/> on this member.
    /// </returns>
    [LocalizationRequired(false)]
    [CanBeNull]
    public static string? GetDescription([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        var attribute = memberInfo.GetCustomAttributeOnNearestLevel<DescriptionAttribute>(inherit: true);

        return attribute?.Description;
    }

    /// <summary>
    /// Determines whether a member has the <see cref="System.ComponentModel.DescriptionAttribute"/>,
    /// and if the attribute exists, returns its value.
    /// </summary>
    /// <returns>
    /// The value of <see cref="DescriptionAttribute.Description"/>,
    /// or <b>null</b> in case no matching attribute exists on this member.
    /// </returns>
    [LocalizationRequired(false)]
    [CanBeNull]
    public static string? GetDescriptions([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // This gives the same result as GetDescription.
        var descriptionAttribute = memberInfo.GetCustomAttributeOnNearestLevel<DescriptionAttribute>(inherit: true);

        return descriptionAttribute?.Description;
    }

    /// <summary>
    /// Retrieves the type of an event handler for the event indicated by the
    /// current member. If the member is a method, then retrieves the type
    /// of the delegate this method expects as the second parameter.
    /// </summary>
    [CanBeNull]
    public static Type? GetEventHandlerType([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        if (memberInfo is EventInfo memberInfoForEvent)
        {
            return memberInfoForEvent.EventHandlerType;
        }

        if (memberInfo is MethodInfo method)
        {
            var parameterInfos = method.GetParameters();
            // Event-handler style methods take the delegate as their second parameter, so a method
            // with fewer than two parameters yields null.
            if (parameterInfos.Length > 1)
            {
                return parameterInfos[1].ParameterType;
            }
        }

        return null;
    }

    /// <summary>
    /// Retrieves the appropriate member name (as string) to be displayed as part of a
    /// larger text (such as the caption of treeview node).
    /// </summary>
    /// <remarks>
    /// The method returns the <see cref="MemberInfo.Name"/> property as a simple string,
    /// except for constructors (<c>MemberInfo.MemberType</c> is <see cref="MemberTypes.Constructor"/>)
    /// which return the name of the declaring class.
    /// </remarks>
    [LocalizationRequired(false)]
    [NotNull]
    public static string GetMemberName([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Constructors are reflected with the name ".ctor", so the declaring class name is shown
        // instead; static constructors named ".cctor" keep their own name.
        if ((memberInfo.MemberType == MemberTypes.Constructor) &&
            string.Equals(memberInfo.Name, ".ctor", StringComparison.Ordinal) &&
            (memberInfo.DeclaringType is not null))
        {
            // Special case is constructor; return the name of the class
            return memberInfo.DeclaringType.Name;
        }
        else
        {
            return memberInfo.Name;
        }
    }

    /// <summary>
    /// Retrieves a string representing the parameters of the member.
    /// </summary>
    [LocalizationRequired(false)]
    [NotNull]
    public static string GetParametersString([NotNull] this MemberInfo memberInfo, bool withDelegateParameters, TypeNameFormatInfo? typeNameFormatInfo, bool asExtension)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        ParameterInfo[]? args = null;
        // Non-method members pass null, which the parameter formatter receives unchanged.
        if (memberInfo is MethodBase methodBase)
        {
            args = methodBase.GetParameters();
        }

        return ParameterInfoExtensionR.GetParametersString(args, withDelegateParameters, typeNameFormatInfo, asExtension);
    }

    /// <summary>
    /// Returns the <b>n</b>th parameter as a string.
    /// </summary>
    [CanBeNull]
    public static string? GetParameterString([NotNull] this MemberInfo memberInfo, int index, bool withDelegateParameters, [NotNull] [LocalizationRequired(true)] string parameterFormat, TypeNameFormatInfo? typeNameFormatInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        Always.RequiresNotNull(parameterFormat, nameof(parameterFormat));

        if (memberInfo is MethodInfo method)
        {
            var args = method.GetParameters();
            // Only the upper bound is checked; a negative index is not checked here before
            // indexing args.
            if (args.Length > index)
            {
                return ParameterInfoExtensionR.GetParameterString(args[index], withDelegateParameters, parameterFormat,
                    out _,
                    out _,
                    typeNameFormatInfo);
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the <c>System.Type</c> of the <b>n</b>th parameter.
    /// </summary>
    /// <param name="index">Zero-based index of the parameter in the method argument list.</param>
    [CanBeNull]
    public static Type? GetParameterType([NotNull] this MemberInfo memberInfo, int index)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        var parameter = GetParameter(memberInfo, index);
        return parameter?.ParameterType;
    }

    /// <summary>
    /// Returns the <b>n</b>th parameter as the <c>System.Reflection.ParameterInfo</c>.
    /// </summary>
    /// <param name="index">Zero-based index of the parameter in the method argument list.</param>
    [CanBeNull]
    public static ParameterInfo? GetParameter([NotNull] this MemberInfo memberInfo, int index)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        if (memberInfo is MethodInfo method)
        {
            var args = method.GetParameters();
            // Only the upper bound is checked; a negative index is not checked here before
            // indexing args.
            if (args.Length > index)
            {
                return args[index];
            }
        }

        return null;
    }

    /// <summary>
    /// Retrieves the type of value returned by the member documented
    /// by this object.
    /// </summary>
    /// <remarks>
    /// If the member is not a property, method, event, or field, then <c>null</c> is returned.
    /// </remarks>
    [CanBeNull]
    public static Type? GetReturnedType([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        Type? returnedType = null;

        // The MemberType switch and the type pattern must agree; a member whose MemberType matches
        // but whose class does not yields null.
        switch (memberInfo.MemberType)
        {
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
        }

        return returnedType;
    }

    /// <summary>
    /// Gets a <see cref="MethodInfo"/> parameter count.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This method takes value of <see cref="MethodInfo.GetParameters"/> for the specified
    /// <paramref name="memberInfo"/> that is supposed to refer to a method.
    /// The method allows chaining calls (unlike <c>GetParameters.Length</c>), because it demands a not-<c>null</c> argument
    /// and returns a not-<c>null</c> value.
    /// When the member refers to a method, this method returns zero or a positive value.
    /// When the member does not refer to a method, the method returns <c>-1</c> (which denotes an unknown method that might take any number of parameters).
    /// </para>
    /// </remarks>
    public static int GetMethodParameterCount([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Constructors are MethodBase but not MethodInfo, so they also get -1.
        if (memberInfo is MethodInfo memberInfoMethod)
        {
            return memberInfoMethod.GetParameters().Length;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Produces a textual representation of a member.
    /// </summary>
    /// <remarks>
    /// This method produces a representation of a constructor, event, or method, and for other members
    /// it returns the default string representation of the member.
    /// </remarks>
    [LocalizationRequired(false)]
    [NotNull]
    public static string GetMemberInfoString([NotNull] this MemberInfo memberInfo,
        [NotNull] [LocalizationRequired(true)] string memberWithTypeFormat,
        [NotNull] [LocalizationRequired(true)] string memberWithoutTypeFormat, bool withDelegateParameters,
        TypeNameFormatInfo? typeNameFormatInfo, bool asExtension)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        Always.RequiresNotNull(memberWithTypeFormat, nameof(memberWithTypeFormat));
        Always.RequiresNotNull(memberWithoutTypeFormat, nameof(memberWithoutTypeFormat));

        switch (memberInfo.MemberType)
        {
            case MemberTypes.Constructor:
            case MemberTypes.Method:
            case MemberTypes.Event:
                // Constructors have no returned type here, so they yield an empty string and take
                // the format without a type.
                string returnTypeName = memberInfo.GetReturnedTypeString(withDelegateParameters, typeNameFormatInfo);

                string methodName = memberInfo.GetMemberName() + memberInfo.GetParametersString(withDelegateParameters, typeNameFormatInfo, asExtension);
                if (!string.IsNullOrEmpty(returnTypeName))
                {
                    return string.Format(CultureInfo.CurrentCulture, memberWithTypeFormat,
                        methodName, returnTypeName);
                }
                else
                {
                    // The format without a type is called with two arguments, so it may refer to
                    // {1} to show the "(no type)" placeholder.
                    return string.Format(CultureInfo.CurrentCulture, memberWithoutTypeFormat,
                        methodName, "(no type)");
                }
            default:
                return memberInfo.ToString() ?? "";
        }
    }

    /// <summary>
    /// Produces a textual representation of a member in the form: &lt;tt&gt;{member name}:{member type}&lt;/tt&gt;
    /// (or &lt;tt&gt;{member type} {member name}&lt;/tt&gt;).
    /// </summary>
    /// <example>
    /// <tt>getColor:City</tt>
    /// </example>
    [LocalizationRequired(false)]
    [NotNull]
    public static string GetMemberInfoString([NotNull] this MemberInfo memberInfo, bool memberTypeToEnd, bool withDelegateParameters, TypeNameFormatInfo? typeNameFormatInfo, bool asExtension)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Example: a method named Foo returning City gives "Foo():City" when memberTypeToEnd is
        // true and "City Foo()" when it is false.
        return GetMemberInfoString(memberInfo,
            memberTypeToEnd ? "{0}:{1}" : "{1} {0}",
            "{0}",
            withDelegateParameters,
            typeNameFormatInfo,
            asExtension);
    }

    /// <summary>
    /// Retrieves a string representing the type returned by the specified <paramref name="memberInfo"/>.
    /// </summary>
    [LocalizationRequired(false)]
    [NotNull]
    public static string GetReturnedTypeString([NotNull] this MemberInfo memberInfo, bool withDelegateParameters, TypeNameFormatInfo? typeNameFormatInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        return TypeUtilitiesR.TypeToString(memberInfo.GetReturnedType(), "", withDelegateParameters, typeNameFormatInfo);
    }

    /// <summary>
    /// If the specified member is a type that has a <c>System.Drawing.Image</c> associated
    /// with it using the <c>System.Drawing.ToolboxBitmapAttribute</c> attribute, the result is returned.
    /// </summary>
    /// <param name="memberInfo">The <c>System.Type</c> object representing the type.</param>
    /// <returns>
    /// An object whose class is derived from the <c>System.Drawing.Image</c> class if successful, otherwise <c>null</c>.
    /// </returns>
    [SupportedOSPlatform("windows")]
    [CanBeNull]
    public static Image? GetImageOf([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // ToolboxBitmapAttribute.GetImage needs a Type, so any other member kind returns null
        // before the attribute is read.
        if (memberInfo is not Type type)
        {
            return null;
        }

        var attribute = memberInfo.GetCustomAttributeOnNearestLevel<ToolboxBitmapAttribute>(inherit: true);

        return attribute?.GetImage(type);
    }

    /// <summary>
    /// Gets a value indicating whether the member indicated by the member is a static member.
    /// </summary>
    public static bool GetIsStaticMember([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        if (memberInfo is FieldInfo memberInfoField)
        {
            return memberInfoField.IsStatic;
        }

        if (memberInfo is PropertyInfo memberInfoProperty)
        {
            MethodInfo? methodInfo;
            // The getter is preferred; the setter is consulted only for write-only properties. A
            // property with no accessor falls through to the checks below and ends as false.
            if ((methodInfo = memberInfoProperty.GetMethod) != null
                || (methodInfo = memberInfoProperty.SetMethod) != null)
            {
                return GetIsStaticMember(methodInfo);
            }
        }

        if (memberInfo is MethodInfo memberInfoMethod)
        {
            return memberInfoMethod.IsStatic;
        }

        if (memberInfo is EventInfo memberInfoEvent)
        {
            try
            {
                // EventInfo has no public static flag, so a non-public "BindingFlags" member of
                // the runtime's EventInfo class is read by reflection.
                var managed = memberInfoEvent.GetType().GetMember("BindingFlags",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
                if (managed.Length > 0)
                {
                    // MemberInfo.GetValue is an extension defined elsewhere; any failure in this
                    // probe is swallowed and the event counts as non-static.
                    var flags = managed[0].GetValue(memberInfoEvent, null);
                    if (flags is BindingFlags bindingFlags)
                    {
                        return (bindingFlags & BindingFlags.Static) == BindingFlags.Static;
                    }
                }
            }
            catch
            {
                // Let it go
            }
        }

        return false;
    }

    /// <summary>
    /// Gets a value indicating whether the constant value indicated by this field cannot be changed.
    /// </summary>
    /// <returns>
    /// True if the value is a compile-time constant. False if the value of the field is determined at run-time and can change, or
    /// does not apply (this field is not a constant field).
    /// </returns>
    public static bool GetIsConstant([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        var memberInfoField = memberInfo as FieldInfo;
        // Literal fields are const; excluding IsInitOnly leaves readonly fields out.
        return memberInfoField is not null && memberInfoField.IsLiteral && !(memberInfoField.IsInitOnly);
    }

    /// <summary>
    /// Gets the modifiers for this respective member.
    /// </summary>
    [LocalizationRequired(false)]
    [NotNull]
    public static string GetModifiers([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        string modifier = "";

        // Constructors are included through MethodBase. Properties and types add nothing here, so
        // for them the result is an empty string.
        if (memberInfo is MethodBase methodBase)
        {
            if (methodBase.IsStatic)
            {
                modifier += "static ";
            }

            if (methodBase.IsPublic)
            {
                modifier += "public ";
            }

            if (methodBase.IsFamily)
            {
                modifier += "protected ";
            }

            if (methodBase.IsAssembly)
            {
                modifier += "internal ";
            }

            if (methodBase.IsPrivate)
            {
                modifier += "private ";
            }
        }

        if (memberInfo is FieldInfo memberInfoField)
        {
            if (memberInfoField.IsStatic)
            {
                modifier += "static ";
            }

            if (memberInfoField.IsPublic)
            {
                modifier += "public ";
            }

            if (memberInfoField.IsFamily)
            {
                modifier += "protected ";
            }

            if (memberInfoField.IsAssembly)
            {
                modifier += "internal ";
            }

            if (memberInfoField.IsPrivate)
            {
                modifier += "private ";
            }
        }

        if (memberInfo is EventInfo memberInfoEvent)
        {
            // Events expose only the static modifier; their access level is not reported.
            if (GetIsStaticMember(memberInfoEvent))
            {
                modifier += "static ";
            }
        }

        // Every added modifier ends with a space, so a non-empty result keeps a trailing space.
        return modifier;
    }

    /// <summary>
    /// Retrieves custom attributes applied to the <c>memberInfo</c> that are on the nearest level.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A call to this method is equal to calling <c>System.Attribute.GetCustomAttributes</c> and discarding attribute instances that
    /// are not on the nearest level (if there are more than one), wrapped in a convenient library method.
    /// </para>
    /// <para>
    /// Nearest level is determined by calling the <c>GetDerivedLevel</c> method on the type of each attribute instance. If there is only
    /// one instance at nearest level, it is returned. Otherwise, all instances at nearest level will be returned.
    /// </para>
    /// </remarks>
    [NotNull]
    public static IEnumerable<T> GetCustomAttributesOnNearestLevel<T>([NotNull] this MemberInfo memberInfo, bool inherit)
        where T : System.Attribute
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // The inherit flag also controls whether attributes from base members are collected.
        var attributes = memberInfo.GetCustomAttributes<T>(inherit: inherit);
        if (attributes is null)
            return Array.Empty<T>();

        int nearestDistance = int.MaxValue;
        var results = new List<T>();

        foreach (var attribute in attributes)
        {
            // Distance is how far the attribute's runtime class sits from T; maxResult lets the
            // lookup stop once it cannot beat the best distance so far.
            int distance = attribute.GetType().GetDerivedLevel(typeof(T), maxLevel: nearestDistance);
            if (distance < nearestDistance)
            {
                // A strictly nearer attribute discards every earlier candidate.
                results = [attribute];
                nearestDistance = distance;
            }
            else if (distance == nearestDistance && distance < int.MaxValue)
            {
                results.Add(attribute);
            }
        }

        return results;
    }

    /// <summary>
    /// Retrieves a custom attribute of a specified type that is applied to a specified member and can be considered to be on the nearest level.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A call to this method is equal to calling <c>GetCustomAttributesOnNearestLevel</c> and discarding all attribute instances
    /// except one. If there are more than one instances on nearest level, the one with smaller <c>System.Type.FullName</c> is returned.
    /// This is to provide deterministic behavior in the situation when the first instance returned from
    /// <c>System.Attribute.GetCustomAttributes</c> could vary or seem unpredictable/arbitrary.
    /// </para>
    /// </remarks>
    [CanBeNull]
    public static T? GetCustomAttributeOnNearestLevel<T>([NotNull] this MemberInfo memberInfo, bool inherit) where T : System.Attribute
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        var attributes = memberInfo.GetCustomAttributesOnNearestLevel<T>(inherit);

        T? nearestAttribute = default;
        foreach (var attribute in attributes)
        {
            if (nearestAttribute is null)
            {
                nearestAttribute = attribute;
            }
            else if (string.CompareOrdinal(attribute.GetType().FullName, nearestAttribute.GetType().FullName) < 0)
            {
                nearestAttribute = attribute;
            }
        }

        return nearestAttribute;
    }

    [CanBeNull]
    public static CustomAttributeData? GetCustomAttributeData<T>([NotNull] this MemberInfo type) where T : System.Attribute
    {
        Always.RequiresNotNull(type, nameof(type));

        if (type.CustomAttributes is not null)
        {
            foreach (var customAttributeData in type.CustomAttributes)
            {
                if (customAttributeData is not null)
                {
                    // Match by type directly if the runtimes match
                    if (customAttributeData.AttributeType == typeof(T))
                    {
                        return customAttributeData;
                    }

                    // Match by type (but not assembly) name as a fallback
                    if (string.Equals(typeof(T).FullName, customAttributeData.AttributeType?.FullName))
                    {
                        return customAttributeData;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns a collection of <see cref="MemberInfo"/> objects that represent the base members.
    /// </summary>
    /// <remarks>
    /// <para>
    /// For methods, the result contains the member returned by <see cref="MethodInfo.GetBaseDefinition"/>, which can
    /// contain zero or one element. When <b>alsoInterfaces</b> is true, the also contains the member(s)
    /// of the interface(s) on the <see cref="MemberInfo.DeclaringType"/> that are implemented by the method.
    /// </para>
    /// <para>
    /// For properties, events, and types
    /// the result contains the base property, event, or interface, respectively. When <b>alsoInterfaces</b> is true, the result
    /// also contains the the interface definition corresponding to this property, event, or interface.
    /// In all cases, the result can contain zero or one element (but can contain more element when <b>alsoInterfaces</b> is true).
    /// </para>
    /// <para>
    /// For other types of members, an empty array is always returned.
    /// </para>
    /// </remarks>
    [NotNull]
    [ItemNotNull]
    public static MemberInfo[] GetBaseMembers([NotNull] this MemberInfo memberInfo, bool alsoInterfaces)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        if (memberInfo is MethodInfo methodInfo)
        {
            return methodInfo.GetBaseMethods(alsoInterfaces);
        }

        if (memberInfo is PropertyInfo propertyInfo)
        {
            return propertyInfo.GetBaseProperties(alsoInterfaces);
        }

        if (memberInfo is EventInfo eventInfo)
        {
            return eventInfo.GetBaseEvents(alsoInterfaces);
        }

        if (memberInfo is TypeInfo typeInfo)
        {
            return typeInfo.GetBaseTypeInfos(alsoInterfaces);
        }

        return Array.Empty<MemberInfo>();
    }
}
