using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Reflection.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="MemberInfo"/> type.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [ComVisible(false)]
    public static class MemberInfoExtension
    {
        /// <summary>
        /// Retrieves an array of the custom attributes applied to a member of a type.
        /// </summary>
        [NotNull]
        public static IEnumerable<T> GetCustomAttributesNotNull<T>([NotNull] this MemberInfo element, bool inherit)
            where T : Attribute
        {
            ContractUtils.RequiresNotNull(element, "element");
            // If GetCustomAttributes returned null, callers would get an empty sequence in its
            // place, so they never have to check for null.
            ContractUtils.EnsuresNotNullResult<IEnumerable<T>>();

            // No "yield" so that validation of arguments is not deferred
            return element.GetCustomAttributes<T>(inherit) ?? new T[] {};
        }

        /// <summary>
        /// Returns the data type of a <see cref="MemberInfo"/>.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static System.Type GetDataType([NotNull] this MemberInfo memberInfo)
        {
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            // Constructors, events, nested types and types have no single data type, so they
            // return null. Custom and All cannot be answered at all, so they throw.
            switch (memberInfo.MemberType)
            {
                case MemberTypes.Custom:
                    throw new NotImplementedException("Custom member type not supported");
                case MemberTypes.All:
                    throw new NotImplementedException("All member type is not supported");
                case MemberTypes.Constructor:
                    return null;
                case MemberTypes.Event:
                    return null;
                case MemberTypes.Field:
                    return ((FieldInfo) memberInfo).FieldType;
                case MemberTypes.Method:
                    // For a method the data type is its return type, so a void method returns
                    // typeof(void), not null.
                    return ((MethodInfo) memberInfo).ReturnType;
                case MemberTypes.NestedType:
                    return null;
                case MemberTypes.Property:
                    return ((PropertyInfo) memberInfo).PropertyType;
                case MemberTypes.TypeInfo:
                    return null;
                default:
                    throw new NotImplementedException("Unsupported member type: " + memberInfo.MemberType);
            }
        }

        /// <summary>
        /// Returns the input data type of a <see cref="MemberInfo"/>, or <c>null</c> if none is available.
        /// </summary>
        /// <remarks>
        /// If memberInfo is not a method, or if it is a method without any parameter, <c>null</c> is always returned.
        /// </remarks>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static System.Type GetInputDataType([NotNull] this MemberInfo memberInfo)
        {
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            switch (memberInfo.MemberType)
            {
                case MemberTypes.Custom:
                    throw new NotImplementedException("Custom member type not supported");
                case MemberTypes.All:
                    throw new NotImplementedException("All member type is not supported");
                case MemberTypes.Constructor:
                    return null;
                case MemberTypes.Event:
                    return null;
                case MemberTypes.Field:
                    return null;
                case MemberTypes.Method:
                {
                    var parameters = ((MethodInfo) memberInfo).GetParameters();
                    // Only the first parameter counts. A method with parameters (int, string)
                    // yields typeof(int).
                    return (parameters.Length == 0) ? null : parameters[0].ParameterType;
                }
                case MemberTypes.NestedType:
                    return null;
                case MemberTypes.Property:
                    return null;
                case MemberTypes.TypeInfo:
                    return null;
                default:
                    throw new NotImplementedException("Unsupported member type: " + memberInfo.MemberType);
            }
        }

        /// <summary>
        /// Returns the value of a <see cref="MemberInfo"/>.
        /// </summary>
        /// <exception cref="System.NotImplementedException">index is not null.</exception>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static object GetValue([NotNull] this MemberInfo memberInfo, [CanBeNull] object obj,
            [CanBeNull] object[] index)
        {
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            // Indexed properties are not supported. Any non-null index fails here before the
            // switch is reached.
            Contract.Requires<NotImplementedException>(index == null);

            switch (memberInfo.MemberType)
            {
                case MemberTypes.Custom:
                    throw new NotImplementedException("Custom member type not supported");
                case MemberTypes.All:
                    throw new NotImplementedException("All member type is not supported");
                case MemberTypes.Constructor:
                    throw new NotImplementedException("Constructor member type not supported");
                case MemberTypes.Event:
                    throw new NotImplementedException("Event member type not supported");
                case MemberTypes.Field:
                {
                    var fieldInfo = ((FieldInfo) memberInfo);
                    // A static field ignores obj and reads with a null target, so callers may pass
                    // any object or null.
                    return fieldInfo.GetValue(fieldInfo.IsStatic ? null : obj);
                }
                case MemberTypes.Method:
                    // The method is invoked with no arguments, so it only works for parameterless
                    // methods. A void method returns null.
                    return ((MethodInfo) memberInfo).Invoke(obj, null);
                case MemberTypes.NestedType:
                    throw new NotImplementedException("NestedType member type not supported");
                case MemberTypes.Property:
                {
                    var propertyInfo = ((PropertyInfo) memberInfo);
                    // The static check is done on the property, so a static property gets a null
                    // target just as a static field does.
                    return propertyInfo.GetValue(propertyInfo.IsStatic() ? null : obj, null);
                }
                case MemberTypes.TypeInfo:
                    throw new NotImplementedException("TypeInfo is not a supported member type");
                default:
                    throw new NotImplementedException("Unsupported member type: " + memberInfo.MemberType);
            }
        }

        /// <summary>
        /// Indicates whether one or more instance of an attribute is defined for the member.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool HasCustomAttribute([NotNull] this MemberInfo memberInfo, [NotNull] System.Type attributeType,
            bool inherit)
        {
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            ContractUtils.RequiresNotNull(attributeType, "attributeType");

            return memberInfo.IsDefined(attributeType, inherit);
        }

        /// <summary>
        /// Returns true if the <see cref="MemberInfo"/> is a <see cref="PropertyInfo"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool IsProperty([NotNull] this MemberInfo memberInfo)
        {
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            return memberInfo.MemberType == MemberTypes.Property;
        }

        /// <summary>
        /// Returns true if the <see cref="MemberInfo"/> is settable.
        /// </summary>
        /// <remarks>
        /// Settable means: a property that has a setter, or a field.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool IsSettable([NotNull] this MemberInfo memberInfo)
        {
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            switch (memberInfo.MemberType)
            {
                case MemberTypes.Field:
                    return true;
                case MemberTypes.Property:
                {
                    var propertyInfo = (PropertyInfo) memberInfo;
                    // GetSetMethod() without arguments returns only a public setter, so a property
                    // with a private setter counts as not settable. Read-only fields still return
                    // true.
                    return propertyInfo.GetSetMethod() != null;
                }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="MemberInfo"/> is static.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool IsStatic([NotNull] this MemberInfo memberInfo)
        {
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            switch (memberInfo.MemberType)
            {
                case MemberTypes.Field:
                {
                    var fieldInfo = ((FieldInfo) memberInfo);
                    return fieldInfo.IsStatic;
                }
                case MemberTypes.Method:
                {
                    var methodInfo = (MethodInfo) memberInfo;
                    return methodInfo.IsStatic;
                }
                case MemberTypes.Property:
                {
                    var propertyInfo = (PropertyInfo) memberInfo;
                    return propertyInfo.IsStatic();
                }
                default:
                    // Events, constructors and other member kinds always report non-static here.
                    return false;
            }
        }

        /// <summary>
        /// Returns one or no instance of an attribute applied to a member of a type.
        /// </summary>
        [CanBeNull]
        public static T SelectSingleCustomAttribute<T>([NotNull] this MemberInfo element)
            where T : Attribute
        {
            ContractUtils.RequiresNotNull(element, "element");

            // GetCustomAttributes is called with inherit set to true, and several matches make
            // SingleOrDefault throw InvalidOperationException.
            return element.GetCustomAttributes<T>(true)
                .SingleOrDefault(); // if there are several attributes, it is an exception
        }

        /// <summary>
        /// Returns one or no instance of an attribute applied to a member of a type; when found an attribute on more
        /// than one level, selects the one on the most-derived level.
        /// </summary>
        /// <remarks>
        /// Note that it does not work with C# automatic properties, where attributes are repeated (on both the property,
        /// and the backing field). See <see cref="AttributeUsageAttribute"/> for possible remediations.
        /// </remarks>
        [CanBeNull]
        public static T SelectSingleCustomAttribute<T>([NotNull] this MemberInfo element, bool inherit)
            where T : Attribute
        {
            ContractUtils.RequiresNotNull(element, "element");

            // Get all attributes
            var allAttributes = element.GetCustomAttributes<T>(inherit);
            // When no attribute is found, return null before Min is called, because Min would
            // throw on an empty sequence.
            if (!allAttributes.Any())
                return null;

            // Pick those attributes on the minimum level from "bottom"
            var minimumDistanceFromBase = allAttributes.Min((attribute) => attribute.GetType().DistanceFromBase(typeof(T)));
            // DistanceFromBase is measured from each attribute's own type up to T. The attribute
            // whose type is closest to T wins: a T instance at distance 0 beats one derived from T
            // at distance 1.
            var minimalDistanceAttributes = allAttributes.Where((attribute) => attribute.GetType().DistanceFromBase(typeof(T)) == minimumDistanceFromBase).ToList();

            // If there are more attributes on the minimum level, give a meaningful error message
            if (minimalDistanceAttributes.Count > 1)
                throw new InvalidOperationException("More than one attribute found on the same level: " +
                    string.Join(", ", minimalDistanceAttributes.Select((attribute) => attribute.GetType().FullName)));
            // By this point the list has exactly one item, so SingleOrDefault cannot throw.
            return minimalDistanceAttributes.SingleOrDefault();
        }


        /// <summary>
        /// Sets the value of the field supported by the given property.
        /// </summary>
        /// <exception cref="System.NotImplementedException">index is not null.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static void SetValue([NotNull] this MemberInfo memberInfo, [CanBeNull] object obj, [CanBeNull] object value, [CanBeNull] object[] index)
        {
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            // Indexed properties are not supported, so a non-null index fails before any value is
            // written.
            Contract.Requires<NotImplementedException>(index == null);

            switch (memberInfo.MemberType)
            {
                case MemberTypes.Custom:
                    throw new NotImplementedException("Custom member type not supported");
                case MemberTypes.All:
                    throw new NotImplementedException("All member type is not supported");
                case MemberTypes.Constructor:
                    throw new NotImplementedException("Constructor member type not supported");
                case MemberTypes.Event:
                    throw new NotImplementedException("Event member type not supported");
                case MemberTypes.Field:
                {
                    var fieldInfo = ((FieldInfo) memberInfo);
                    // A static field ignores obj and is written with a null target.
                    fieldInfo.SetValue(fieldInfo.IsStatic ? null : obj, value);
                    break;
                }
                case MemberTypes.Method:
                    throw new NotImplementedException("Method member type not supported");
                case MemberTypes.NestedType:
                    throw new NotImplementedException("NestedType member type not supported");
                case MemberTypes.Property:
                {
                    var propertyInfo = ((PropertyInfo) memberInfo);
                    // Reflection checks that the value can be assigned to the property type.
                    // Passing null to a non-nullable value type throws.
                    propertyInfo.SetValue(propertyInfo.IsStatic() ? null : obj, value, null);
                    break;
                }
                case MemberTypes.TypeInfo:
                    throw new NotImplementedException("TypeInfo is not a supported member type");
                default:
                    throw new NotImplementedException("Unsupported member type: " + memberInfo.MemberType);
            }
        }

        /// <summary>
        /// Sets the value of the field supported by the given property (experimental support for <see cref="Convert"/>
        /// class. <see cref="Nullable"/>).
        /// </summary>
        /// <exception cref="System.NotImplementedException">index is not null.</exception>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static void SetValueWithConversion([NotNull] this MemberInfo memberInfo, [CanBeNull] object obj, [CanBeNull] object value, [CanBeNull] object[] index)
        {
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            // After the argument checks the method does nothing, so memberInfo is left unchanged.
            Contract.Requires<NotImplementedException>(index == null);
        }
    }
}
