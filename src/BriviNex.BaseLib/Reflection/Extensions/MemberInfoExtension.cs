using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Reflection.Extensions
{

/// <summary>
/// Extension methods for <see cref="MemberInfo"/> class.
/// </summary>
[ComVisible(false)]
public static class MemberInfoExtension
{

#region Extension Methods

    /// <summary>
    /// Returns an array of custom attributes of the specified type, applied to a member.
    /// </summary>
    /// <typeparam name="T"> The <see cref="Type"/> of attribute to locate. </typeparam>
    /// <param name="element"> The <see cref="MemberInfo"/> to work with. </param>
    /// <param name="inherit">
    /// Specifies whether to search this member's inheritance chain to find the attributes.
    /// </param>
    /// <returns> The array of custom attributes. </returns>
    /// <remarks>
    /// <para>
    /// This is a nullability-safe wrapper for ICustomAttributeProvider.GetCustomAttributes. Always returns
    /// a non-null value.
    /// </para>
    /// </remarks>
    [NotNull]
    public static IEnumerable<T> GetCustomAttributesNotNull<T>([NotNull] this MemberInfo element, bool inherit)
        where T : Attribute
    {
        Always.RequiresNotNull(element, nameof(element));

        // The cast relies on GetCustomAttributes returning a sequence typed to T; the null
        // fallback keeps the non-null promise.
        IEnumerable<T> result = (IEnumerable<T>) CustomAttributeExtensions.GetCustomAttributes(element, typeof(T), inherit);
        return result ?? Array.Empty<T>();
    }

    /// <summary>
    /// Returns the type that represents the data type of the member.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <returns> Returns the type of the member, or <b>null</b> if the member does not have a data type. </returns>
    /// <remarks>
    /// <para>
    /// For constructors, the data type is considered <b>null</b>.
    /// </para>
    /// </remarks>
    [CanBeNull]
    public static Type GetDataType([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        switch (memberInfo.MemberType)
        {
            case MemberTypes.Field:
                // Each member kind is cast by its MemberType, so the cast cannot fail for
                // reflection-produced members; events, constructors and types fall to null.
                return ((FieldInfo) memberInfo).FieldType;
            case MemberTypes.Property:
                return ((PropertyInfo) memberInfo).PropertyType;
            case MemberTypes.Method:
                return ((MethodInfo) memberInfo).ReturnType;
            default:
                return null;
        }
    }

    /// <summary>
    /// Returns the display name of a member.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <returns>
    /// The display name of the member. If it is not supplied explicitly using the <see cref="DisplayNameAttribute"/>,
    /// simply the <see cref="MemberInfo.Name"/> is returned.
    /// </returns>
    [NotNull]
    public static string GetDisplayName([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Inherited attributes are searched by default.
        return memberInfo.GetDisplayName(true);
    }

    /// <summary>
    /// Returns the display name of a member.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <param name="inherit">
    /// Specifies whether to search this member's inheritance chain to find the attributes.
    /// </param>
    /// <returns>
    /// The display name of the member. If it is not supplied explicitly using the <see cref="DisplayNameAttribute"/>,
    /// simply the <see cref="MemberInfo.Name"/> is returned.
    /// </returns>
    [NotNull]
    public static string GetDisplayName([NotNull] this MemberInfo memberInfo, bool inherit)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        DisplayNameAttribute displayNameAttribute = memberInfo.SelectSingleCustomAttribute<DisplayNameAttribute>(inherit);
        if (displayNameAttribute is not null)
        {
            // An attribute whose DisplayName is null still falls back to the member name, so the
            // result is never null.
            return displayNameAttribute.DisplayName ?? memberInfo.Name;
        }
        else
        {
            return memberInfo.Name;
        }
    }

    /// <summary>
    /// Returns the type that represents the input data type of the member.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <returns> Returns the type the member accepts as input, or <b>null</b> if the member does not have an input data type. </returns>
    /// <remarks>
    /// <para>
    /// For constructors, the input data type is considered <b>null</b>.
    /// </para>
    /// </remarks>
    [CanBeNull]
    public static Type GetInputDataType([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        MemberTypes memberType = memberInfo.MemberType;
        switch (memberType)
        {
            case MemberTypes.Field:
                return ((FieldInfo) memberInfo).FieldType;
            case MemberTypes.Property:
                PropertyInfo propertyInfo = (PropertyInfo) memberInfo;
                // A property with no set accessor has no input, even though it has a type;
                // non-public setters still count.
                if (propertyInfo.SetMethod is null)
                {
                    return null;
                }
                return propertyInfo.PropertyType;
            case MemberTypes.Method:
                // For methods the input is the last parameter's type, so a two-argument method
                // (int, string) reports string.
                ParameterInfo[] parameters = ((MethodInfo) memberInfo).GetParameters();
                int length = parameters.Length;
                if (length == 0)
                {
                    return null;
                }
                // length is at least 1 here, so the index is in range.
                return parameters[length - 1].ParameterType;
            default:
                return null;
        }
    }

    /// <summary>
    /// Returns the type that represents the output data type of the member.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <returns> Returns the type the member provides as output, or <b>null</b> if the member does not have an output data type. </returns>
    /// <remarks>
    /// <para>
    /// For constructors, the output data type is considered <b>null</b>.
    /// </para>
    /// </remarks>
    [CanBeNull]
    public static Type GetOutputDataType([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        MemberTypes memberType = memberInfo.MemberType;
        switch (memberType)
        {
            case MemberTypes.Field:
                return ((FieldInfo) memberInfo).FieldType;
            case MemberTypes.Property:
                PropertyInfo propertyInfo = (PropertyInfo) memberInfo;
                // Mirrors the input rule: a property with no get accessor has no output.
                if (propertyInfo.GetMethod is null)
                {
                    return null;
                }
                return propertyInfo.PropertyType;
            case MemberTypes.Method:
                return ((MethodInfo) memberInfo).ReturnType;
            default:
                return null;
        }
    }

    /// <summary>
    /// Returns a field, property, or method value of the member.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <param name="obj">
    /// The <see cref="Object"/> whose field or property value will be returned.
    /// If a static field or property is to be accessed, pass <b>null</b>.
    /// </param>
    /// <param name="index">
    /// Optional index values for indexed properties. This value should be <b>null</b> for non-indexed properties.
    /// </param>
    /// <returns>
    /// The value of the field or property, or the return value of the method.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(System.Reflection.TargetParameterCountException))]
    [Throws(typeof(System.Reflection.TargetInvocationException))]
    [Throws(typeof(System.Reflection.TargetException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(MethodAccessException))]
    [Throws(typeof(FieldAccessException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(NotImplementedException))]
    public static object GetValue([NotNull] this MemberInfo memberInfo, [CanBeNull] object obj,
        [CanBeNull, ItemCanBeNull] object[] index = null)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Any non-null index, even an empty array, is rejected before the member is touched, so
        // the property branch below always passes null.
        if (index is not null)
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{94ED1393}");
        }

        switch (memberInfo.MemberType)
        {
            case MemberTypes.Field:
                return ((FieldInfo) memberInfo).GetValue(obj);
            case MemberTypes.Property:
                return ((PropertyInfo) memberInfo).GetValue(obj, index);
            case MemberTypes.Method:
                // Methods are invoked with no arguments; a method that needs parameters fails
                // inside Invoke.
                return ((MethodInfo) memberInfo).Invoke(obj, null);
        }

        // Events, constructors and types have no readable value and reach this throw.
        throw new InvalidOperationException().SetErrorId("BriviNex.{ABB6D317}");
    }

    /// <summary>
    /// Returns the value indicating whether the member has a custom attribute of a specified type.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <param name="attributeType"> The <see cref="Type"/> object to search for. </param>
    /// <returns><b>true</b> if the attributeType has been applied to the member, otherwise <b>false</b>.</returns>
    /// <exception cref="ArgumentNullException"> <paramref name="attributeType"/> is <b>null</b>. </exception>
    public static bool HasCustomAttribute([NotNull] this MemberInfo memberInfo, [NotNull] Type attributeType)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        Always.RequiresNotNull(attributeType, nameof(attributeType));

        return memberInfo.HasCustomAttribute(attributeType, true);
    }

    /// <summary>
    /// Returns the value indicating whether the member has a custom attribute of a specified type.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <param name="attributeType"> The <see cref="Type"/> object to search for. </param>
    /// <param name="inherit">
    /// Specifies whether to search this member's inheritance chain to find the attributes.
    /// </param>
    /// <returns><b>true</b> if the attributeType has been applied to the member, otherwise <b>false</b>.</returns>
    /// <exception cref="ArgumentNullException"> <paramref name="attributeType"/> is <b>null</b>. </exception>
    public static bool HasCustomAttribute([NotNull] this MemberInfo memberInfo, [NotNull] Type attributeType, bool inherit)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        Always.RequiresNotNull(attributeType, nameof(attributeType));

        // Any match, including inherited ones when inherit is true, makes the result true.
        return memberInfo.GetCustomAttributes(attributeType, inherit).Length != 0;
    }

    /// <summary>
    /// Returns a value indicating whether the specified member is in the specified version.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <param name="version"> The version name to use. </param>
    /// <returns> <b>true</b> if the member is in the specified version; otherwise returns <b>false</b>. </returns>
    public static bool IsInVersion([NotNull] this MemberInfo memberInfo, [NotNull] string version)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        Always.RequiresNotNull(version, nameof(version));

        // An empty version name matches every member.
        if (string.IsNullOrEmpty(version))
        {
            return true;
        }

        IList<VersionNameAttribute> versionNameAttributes = memberInfo.GetCustomAttributesNotNull<VersionNameAttribute>(true).ToList();
        // A member with no version attributes belongs to every version.
        if (versionNameAttributes.Count == 0)
        {
            return true;
        }

        return versionNameAttributes.Any(versionAttribute => versionAttribute.Name == version);
    }

    /// <summary>
    /// Returns a value indicating whether this member is a property.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <returns> <b>true</b> if this member is a property; otherwise returns <b>false</b>. </returns>
    public static bool IsProperty([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        return memberInfo.MemberType == MemberTypes.Property;
    }

    /// <summary>
    /// Returns a value indicating whether this member will be serialized when the declaring type
    /// is passed to <see cref="DataContractSerializer" />.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <returns> Returns <b>true</b> if the member will be serialized, otherwise <b>false</b>. </returns>
    public static bool IsSerialized([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // This checks only IgnoreDataMember; other rules of the serializer are not considered.
        return memberInfo.GetCustomAttribute<IgnoreDataMemberAttribute>() is null;
    }

    /// <summary>
    /// Returns a value indicating whether a field or property of the member can be set.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <returns> Returns <b>true</b> if a field or property can be set. </returns>
    /// <remarks>
    /// For properties, a set method that is not public is also taken into account.
    /// </remarks>
    public static bool IsSettable([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        switch (memberInfo.MemberType)
        {
            case MemberTypes.Field:
                // Fields always count as settable, readonly and const ones included.
                return true;
            case MemberTypes.Property:
                // Passing true lets a non-public setter count.
                return ((PropertyInfo) memberInfo).GetSetMethod(true) is not null;
            case MemberTypes.Method:
                return false;
            default:
                // Kinds other than field, property and method have no settable notion here and
                // throw.
                throw new InvalidOperationException().SetErrorId("BriviNex.{65500590}");
        }
    }

    /// <summary>
    /// Returns a value indicating whether this member is static.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <returns> Returns <b>true</b> if this member is static. </returns>
    public static bool IsStatic([NotNull] this MemberInfo memberInfo)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        switch (memberInfo.MemberType)
        {
            case MemberTypes.Field:      // FieldInfo
                return ((FieldInfo) memberInfo).IsStatic;
            case MemberTypes.Property:   // PropertyInfo
                return ((PropertyInfo) memberInfo).IsStatic();

            case MemberTypes.Constructor:// ConstructorInfo
                                        // A constructor behaves like both static and instance method, depending on particular
                                        // property (MethodBase.IsStatic), so it is assigned to both groups.
            case MemberTypes.Method:     // MethodInfo
                // Constructors share the method path because both are MethodBase.
                return ((MethodBase) memberInfo).IsStatic;

            case MemberTypes.Event:      // EventInfo
                // Staticness of an event is read from its add accessor; an event without one
                // reports false.
                return ((EventInfo) memberInfo).AddMethod?.IsStatic ?? false;

            case MemberTypes.TypeInfo:
            case MemberTypes.NestedType:
                // Both flags together mark a static class; the non-short-circuit & is fine because
                // both are plain properties.
                TypeInfo typeInfo = (TypeInfo) memberInfo;
                // A static class is recognized by being both abstract and sealed.
                return typeInfo.IsAbstract & typeInfo.IsSealed;
        }
        // Kinds not listed, such as custom members, throw; TryGetIsStatic turns that into a
        // returned error.
        throw new InvalidOperationException().SetErrorId("BriviNex.{D00C5EE5}");
    }

    /// <summary>
    /// Tries to examine whether this member is static.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <param name="isStatic">
    /// When this method returns, contains the value <b>true</b> if this member is static, or <b>false</b> if not, or in case of error. This parameter is passed uninitialized.
    /// </param>
    /// <returns>
    /// When this method succeeds, returns <b>null</b>; when error occurs, returns the exception that describes the error.
    /// </returns>
    [CanBeNull]
    public static Exception TryGetIsStatic([NotNull] this MemberInfo memberInfo, out bool isStatic)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        try
        {
            isStatic = memberInfo.IsStatic();
            return null;
        }
        catch (Exception exception)
        {
            isStatic = false;
            return exception;
        }
    }

    /// <summary>
    /// Retrieves a custom attribute of a specified type that is applied to a specified member.
    /// If error occurs, <b>null</b> is returned.
    /// </summary>
    /// <typeparam name="T"> The <see cref="Type"/> of attribute to search for. </typeparam>
    /// <param name="element"> The <see cref="MemberInfo"/> to work with. </param>
    /// <returns>
    /// A reference to the single custom attribute of type attributeType that is
    /// applied to the element, or null if there is no attribute of that type.
    /// </returns>
    /// <remarks>
    ///   <para>
    ///   This method returns <b>null</b> if an attribute of the specified Type is not found
    ///   or if an error occurs and the attribute of the specified Type cannot be found.
    ///   </para>
    /// </remarks>
    [CanBeNull]
    public static T SafeGetCustomAttribute<T>([NotNull] this MemberInfo element)
        where T : Attribute
    {
        Always.RequiresNotNull(element, nameof(element));

        try
        {
            // GetCustomAttribute throws AmbiguousMatchException when several attributes of T are
            // applied; that case yields null like any other failure.
            return element.GetCustomAttribute<T>();
        }
        catch (AmbiguousMatchException)
        {
            // All catch blocks return the same default, so any exception means null.
            return default;
        }
        catch (NotSupportedException)
        {
            return default;
        }
        catch (TypeLoadException)
        {
            return default;
        }
        catch (Exception)
        {
            return default;
        }
    }

    /// <summary>
    /// Retrieves a collection of custom attributes that are applied to a specified member.
    /// If error occurs, an empty collection is returned.
    /// </summary>
    /// <param name="element"> The <see cref="MemberInfo"/> to work with. </param>
    /// <typeparam name="T"> The <see cref="Type"/> of attribute to search for. </typeparam>
    /// <returns>
    /// A collection of custom attributes applied to the element.
    /// </returns>
    /// <remarks>
    ///   <para>
    ///   This method returns an empty collection when if an attribute of the specified type is
    ///   not found or when an error occurs and the attribute of the specified Type cannot be found.
    ///   </para>
    /// </remarks>
    [NotNull]
    public static IEnumerable<T> SafeGetCustomAttributes<T>([NotNull] this MemberInfo element)
        where T : Attribute
    {
        Always.RequiresNotNull(element, nameof(element));

        try
        {
            // The sequence is returned as produced; failures raised during the call become an
            // empty array.
            return element.GetCustomAttributes<T>();
        }
        catch (NotSupportedException)
        {
            return Array.Empty<T>();
        }
        catch (TypeLoadException)
        {
            return Array.Empty<T>();
        }
        catch (Exception)
        {
            return Array.Empty<T>();
        }
    }

    /// <summary>
    /// Returns a custom attribute of the specified type, applied to a member.
    /// </summary>
    /// <typeparam name="T"> The <see cref="Type"/> of attribute to locate. </typeparam>
    /// <param name="element"> The <see cref="MemberInfo"/> to work with. </param>
    /// <returns> The custom attribute, or <b>null</b> if no such attribute is applied to the <paramref name="element"/>. </returns>
    [CanBeNull]
    public static T SelectSingleCustomAttribute<T>([NotNull] this MemberInfo element)
        where T : Attribute
    {
        Always.RequiresNotNull(element, nameof(element));

        return element.SelectSingleCustomAttribute<T>(true);
    }

    /// <summary>
    /// Returns a custom attribute of the specified type, applied to a member.
    /// </summary>
    /// <typeparam name="T"> The <see cref="Type"/> of attribute to locate. </typeparam>
    /// <param name="element"> The <see cref="MemberInfo"/> to work with. </param>
    /// <param name="inherit">
    /// Specifies whether to search this member's inheritance chain to find the attributes.
    /// </param>
    /// <returns> The custom attribute, or <b>null</b> if no such attribute is applied to the <paramref name="element"/>. </returns>
    [CanBeNull]
    public static T SelectSingleCustomAttribute<T>([NotNull] this MemberInfo element, bool inherit)
        where T : Attribute
    {
        Always.RequiresNotNull(element, nameof(element));

        IEnumerable<T> attributes = (IEnumerable<T>) CustomAttributeExtensions.GetCustomAttributes(element, typeof(T), inherit);
        // A null result is treated the same as no attributes.
        if (attributes is null)
        {
            return null;
        }

        List<T> attributeList = attributes.ToList();
        if (attributeList.Count == 0)
        {
            return null;
        }
        if (attributeList.Count == 1)
        {
            // With one match no tie-break is needed.
            return attributeList[0];
        }

        // Find the best matching attributes: the least amount of levels from the base attribute type
        int minimumDistanceFromBase = attributeList.Min(attribute => attribute.GetType().DistanceFromBase(typeof(T)));
        List<T> filteredAttributeList = attributeList.Where(attribute => attribute.GetType().DistanceFromBase(typeof(T)) == minimumDistanceFromBase).ToList();
        if (filteredAttributeList.Count == 1)
        {
            return filteredAttributeList[0];
        }

        // Return the one occurring first alphabetically. This is rather arbitrary,
        // but at least it will give the same results independently of Attribute order
        // and perhaps across various .NET Framework versions
        return filteredAttributeList.OrderBy(attribute => attribute.GetType().FullName).First();
    }

    /// <summary>
    /// Assigns a field or property value of the member.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <param name="obj"> The <see cref="Object"/> whose field or property value will be set. </param>
    /// <param name="value"> The new field or property value. </param>
    /// <param name="index">
    /// Optional index values for indexed properties. This value should be <b>null</b> for non-indexed properties.
    /// </param>
    /// <exception cref="NotImplementedException"> </exception>
    /// <exception cref="InvalidOperationException"> </exception>
    [Throws(typeof(System.Reflection.TargetParameterCountException))]
    [Throws(typeof(System.Reflection.TargetInvocationException))]
    [Throws(typeof(System.Reflection.TargetException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(MethodAccessException))]
    [Throws(typeof(FieldAccessException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(NotImplementedException))]
    public static void SetValue([NotNull] this MemberInfo memberInfo, [CanBeNull] object obj,
        [CanBeNull] object value, [CanBeNull, ItemCanBeNull] object[] index = null)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // As in GetValue, any non-null index is refused, so the property setter always gets a null
        // index.
        if (index is not null)
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{18BE6907}");
        }

        switch (memberInfo.MemberType)
        {
            case MemberTypes.Field:
                ((FieldInfo) memberInfo).SetValue(obj, value);
                break;
            case MemberTypes.Property:
                ((PropertyInfo) memberInfo).SetValue(obj, value, index);
                break;
            case MemberTypes.Method:
                ((MethodInfo) memberInfo).Invoke(obj, new[] { value });
                break;
            default:
                throw new InvalidOperationException().SetErrorId("BriviNex.{17762E70}");
        }
    }

    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo" /> to work with. </param>
    /// <param name="obj"> The object. </param>
    /// <param name="value"> The value. </param>
    /// <param name="index"> The index. </param>
    /// <exception cref="NotImplementedException"> </exception>
    /// <exception cref="InvalidOperationException"> </exception>
    public static void SetValueWithConversion([NotNull] this MemberInfo memberInfo, [CanBeNull] object obj,
        [CanBeNull] object value, [CanBeNull, ItemCanBeNull] object[] index)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        if (index is not null)
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{F49CBFCC}");
        }

        // The target type is the input type: field type, settable property type, or a method's
        // last parameter type. Read-only properties and parameterless methods give null and throw.
        Type type = memberInfo.GetInputDataType();
        if (type is null)
        {
            throw new InvalidOperationException().SetErrorId("BriviNex.{D77E025E}");
        }

        object convertedValue;
        // When conversion fails the original value is passed on unchanged, leaving SetValue to
        // report any type mismatch.
        if (! ObjectUtilities.ConvertTo(value, type, out convertedValue))
        {
            convertedValue = value;
        }
        memberInfo.SetValue(obj, convertedValue, index);
    }

    /// <summary>
    /// Attempts to return a field, property, or method value of the member.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <param name="obj">
    /// The <see cref="Object"/> whose field or property value will be returned.
    /// If a static field or property is to be accessed, pass <b>null</b>.
    /// </param>
    /// <param name="value">
    /// When this method returns, contains the object representing the member value or null in case of error. This
    /// parameter is passed uninitialized.
    /// </param>
    /// <returns> When this method succeeds, returns <b>null</b>; when error occurs, returns the exception that describes the error. </returns>
    [CanBeNull]
    public static Exception TryGetValue([NotNull] this MemberInfo memberInfo, [CanBeNull] object obj, [CanBeNull] out object value)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Passing a null index is required, since GetValue throws on any non-null index.
        return memberInfo.TryGetValue(obj, null, out value);
    }

    /// <summary>
    /// Attempts to return a field, property, or method value of the member.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo"/> to work with. </param>
    /// <param name="obj">
    /// The <see cref="Object"/> whose field or property value will be returned.
    /// If a static field or property is to be accessed, pass <b>null</b>.
    /// </param>
    /// <param name="index">
    /// Optional index values for indexed properties. This value should be <b>null</b> for non-indexed properties.
    /// </param>
    /// <param name="value">
    /// When this method returns, contains the object representing the member value or null in case of error. This
    /// parameter is passed uninitialized.
    /// </param>
    /// <returns> When this method succeeds, returns <b>null</b>; when error occurs, returns the exception that describes the error. </returns>
    [CanBeNull]
    public static Exception TryGetValue([NotNull] this MemberInfo memberInfo, [CanBeNull] object obj,
        [CanBeNull, ItemCanBeNull] object[] index, [CanBeNull] out object value)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Set first so value is null on every failure path.
        value = null;
        try
        {
            // NotImplementedException and InvalidOperationException are not caught here and still
            // propagate.
            value = memberInfo.GetValue(obj, index);
        }
        catch (ArgumentException exception)
        {
            return exception;
        }
        catch (FieldAccessException exception)
        {
            return exception;
        }
        catch (MethodAccessException exception)
        {
            return exception;
        }
        catch (MemberAccessException exception)
        {
            return exception;
        }
        catch (NotSupportedException exception)
        {
            return exception;
        }
        catch (System.Reflection.TargetException exception)
        {
            return exception;
        }
        catch (System.Reflection.TargetInvocationException exception)
        {
            return exception;
        }
        catch (System.Reflection.TargetParameterCountException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Attempts to set the field or property value of the member.
    /// </summary>
    /// <param name="memberInfo"> The <see cref="MemberInfo" /> to work with. </param>
    /// <param name="obj"> The object. </param>
    /// <param name="value"> The value. </param>
    /// <param name="index"> The index. </param>
    /// <exception cref="NotImplementedException"> </exception>
    /// <exception cref="InvalidOperationException"> </exception>
    /// <exception cref="ArgumentNullException"> <paramref name="memberInfo"/> is <b>null</b>. </exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotImplementedException))]
    [Throws(typeof(InvalidOperationException))]
    public static Exception TrySetValue([NotNull] this MemberInfo memberInfo, [CanBeNull] object obj,
        [CanBeNull] object value, [CanBeNull, ItemCanBeNull] object[] index)
    {
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // Exceptions not listed, including NotImplementedException and InvalidOperationException,
        // escape to the caller, as the Throws attributes note.
        try
        {
            memberInfo.SetValue(obj, value, index);
        }
        catch (ArgumentException exception)
        {
            return exception;
        }
        catch (FieldAccessException exception)
        {
            return exception;
        }
        catch (MethodAccessException exception)
        {
            return exception;
        }
        catch (NotSupportedException exception)
        {
            return exception;
        }
        catch (System.Reflection.TargetException exception)
        {
            return exception;
        }
        catch (System.Reflection.TargetInvocationException exception)
        {
            return exception;
        }
        catch (System.Reflection.TargetParameterCountException exception)
        {
            return exception;
        }
        // Reached only when SetValue completed without throwing.
        return null;
    }

#endregion

}

}
