using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extensions that operate on <see cref="System.Type"/>.
/// </summary>
[ComVisible(false)]
public static class TypeExtensionR
{
    #region Public Methods

    /// <summary>
    /// Gets the type of elements of enumerable type specified, that is, type of result item of its System.Collections.Generic.IEnumerable`1.GetEnumerator
    /// method.
    /// </summary>
    /// <param name="type">
    /// The type.
    /// </param>
    /// <returns>
    /// The type of elements of enumerable.
    /// </returns>
    [CanBeNull]
    public static Type GetEnumerableType([NotNull] this Type type)
    {
        // Only a closed IEnumerable<T> itself matches; List<T> or an array passes through to null,
        // since its implemented interfaces are never inspected.
        Always.RequiresNotNull(type, nameof(type));

        // Based on http://bytes.com/topic/c-sharp/answers/516952-iterator-value-type-clr_e_ienumerable-t

        if (type.IsGenericType && (typeof(IEnumerable<>) == type.GetGenericTypeDefinition()))
            return type.GetGenericArguments()[0]; // Use T from IEnumerable<T>

        return null;
    }

    /// <summary>
    /// Determines whether the type specified represents a non-primitive structure.
    /// </summary>
    /// <param name="type">
    /// The type.
    /// </param>
    /// <returns>
    /// True if type represents a non-primitive structure, false otherwise.
    /// </returns>
    public static bool IsStruct([NotNull] this Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        // The null test is redundant after the guard; enums are excluded because they are value
        // types but not structures in the intended sense.
        return (type != null) && (type.IsValueType) && (!type.IsPrimitive) && (!type.IsEnum);
    }

    /// <summary>
    /// Determines whether the type specified represents a delegate (a class type that inherits <see cref="MulticastDelegate"/>).
    /// </summary>
    /// <param name="type">
    /// The type.
    /// </param>
    /// <returns>
    /// True if type represents delegate, false otherwise.
    /// </returns>
    public static bool IsDelegate([NotNull] this Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        // Tests the base type, so MulticastDelegate itself is also reported as a delegate, while a
        // type with no base type (object, interfaces) yields false.
        return typeof(MulticastDelegate).IsAssignableFrom(type.BaseType);
    }

    /// <summary>
    /// Gets instance of type specified.
    /// </summary>
    /// <param name="type">
    /// The type.
    /// </param>
    /// <param name="createRefTypes">
    /// Specifies whether the reference types should be created (as opposed to returning a <c>null</c> reference).
    /// </param>
    /// <returns>
    /// Instance of the type.
    /// </returns>
    [CanBeNull]
    public static object GetDefault([NotNull] this Type type, bool createRefTypes)
    {
        // Every failure below is swallowed and reported as null, so a null return may mean either
        // "reference type default" or "could not build".
        Always.RequiresNotNull(type, nameof(type));

        try
        {
            // Nullable<T> is unwrapped only when creating, so int? with createRefTypes yields a
            // boxed 0 rather than null.
            if (createRefTypes)
            {
                // Unwrap 'nullable' types
                Type nullableType = null;
                if (type.IsGenericType && (typeof(Nullable<>) == type.GetGenericTypeDefinition()))
                    nullableType = type.GetGenericArguments()[0];  // determine which type is actually nullable
                if (nullableType != null)
                    type = nullableType;
            }

            // Arrays are checked before the constructor attempt because arrays have no
            // parameterless constructor; with creation on, int[] gives a zero-length int[].
            if (type.IsArray)
            {
                if (!createRefTypes)
                    return null;

                if (type.HasElementType)
                {
                    Type arrayElementType = type.GetElementType();
                    if (arrayElementType != null)
                    {
                        return Array.CreateInstance(arrayElementType, 0);
                    }
                }
            }

            // We will construct empty IEnumerable
            Type enumerableType = GetEnumerableType(type);
            // Reached only for a closed IEnumerable<T>; the result is Enumerable.Empty<T>(),
            // whatever concrete type that returns.
            if (enumerableType != null)
            {
                if (!createRefTypes)
                    return null;

                return GetEmptyIEnumerable(enumerableType);
            }

            // A value type always succeeds here, so for structs the GetDefaultGeneric path below
            // is reached only when createRefTypes is false.
            if (createRefTypes)
            {
                // Try to create an instance
                if (TryCreateInstance(type, out object instance, out Exception _))
                    return instance;
            }

            // For pointer and by-ref types the default of the element type is returned instead,
            // since those types cannot be generic arguments.
            if (type.HasElementType)
            {
                type = type.GetElementType() ?? type;
            }

            // For a reference type this yields null; for a value type, the boxed zero value.
            return GetDefaultGeneric(type);
        }
        catch
        {
            // fall through
        }

        return null;
    }

    /// <summary>
    /// Tries to create instance of type specified.
    /// </summary>
    /// <param name="type">
    /// The type.
    /// </param>
    /// <param name="instance">
    /// The instance.
    /// </param>
    /// <param name="catchException">
    /// The catch exception.
    /// </param>
    /// <returns>
    /// True if argument <paramref name="instance"/> was successfully created, false otherwise, because exception <paramref
    /// name="catchException"/> occurred.
    /// </returns>
    public static bool TryCreateInstance([NotNull] this Type type, [CanBeNull] out object instance, [CanBeNull] out Exception catchException)
    {
        // Only the listed exception kinds are turned into a false result; any other exception
        // escapes to the caller.
        Always.RequiresNotNull(type, nameof(type));

        // Assigned first so that the success path leaves it null.
        catchException = null;
        try
        {
            // http://msdn.microsoft.com/en-us/library/rss8hs0x(VS.71).aspx
            instance = Activator.CreateInstance(type, Array.Empty<object>());
            // Returns true even when the created instance is null, as happens for Nullable<T>,
            // whose empty boxing is null.
            return true;
        }
        catch (ArgumentException exception)
        {
            catchException = exception;
        }
        catch (NotSupportedException exception)
        {
            catchException = exception;
        }
        catch (TargetInvocationException exception)
        {
            catchException = exception;
        }
        catch (MethodAccessException exception)
        {
            catchException = exception;
        }
        catch (MemberAccessException exception)
        {
            catchException = exception;
        }
        catch (InvalidComObjectException exception)
        {
            catchException = exception;
        }
        catch (COMException exception)
        {
            catchException = exception;
        }
        catch (TypeLoadException exception)
        {
            catchException = exception;
        }
        // Reached only after one of the catches, with the captured exception already in
        // catchException.
        instance = null;
        return false;
    }

    /// <summary>
    /// Gets default value of the type specified.
    /// </summary>
    /// <param name="type">
    /// The type.
    /// </param>
    /// <returns>
    /// Default value of the type.
    /// </returns>
    [CanBeNull]
    public static object GetDefaultGeneric([NotNull] this Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        // Type.EmptyTypes selects the generic, parameterless overload rather than this one, which
        // takes a Type.
        MethodInfo method = typeof(TypeExtensionR).GetMethod(nameof(GetDefaultGeneric), Type.EmptyTypes);
        // MakeGenericMethod throws for by-ref, pointer and open types; GetDefault wraps this call
        // in its catch.
        return method?.MakeGenericMethod(type).Invoke(null, null);
    }

    /// <summary>
    /// Gets default value of the type T.
    /// </summary>
    /// <typeparam name="T">
    /// The type.
    /// </typeparam>
    /// <returns>
    /// Default value of the type T.
    /// </returns>
    [CanBeNull]
    public static T GetDefaultGeneric<T>()
    {
        return default(T);
    }

    /// <summary>
    /// Gets empty <see cref="IEnumerable{T}"/> instance.
    /// </summary>
    /// <param name="type">
    /// The type.
    /// </param>
    /// <returns>
    /// Empty <see cref="IEnumerable{T}"/> instance.
    /// </returns>
    [CanBeNull]
    public static object GetEmptyIEnumerable([NotNull] this Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        // Binds the parameterless Enumerable.Empty<TResult>, closed over the element type at run
        // time.
        MethodInfo method = typeof(Enumerable).GetMethod(nameof(Enumerable.Empty), Type.EmptyTypes);
        return method?.MakeGenericMethod(type).Invoke(null, null);
    }

    /// <summary>
    /// Gets the type without the <see cref="Type.IsByRef"/> specification, if it was specified. In C#, hence also ref,
    /// out and in parameters.
    /// </summary>
    /// <param name="type">
    /// The type.
    /// </param>
    /// <returns>
    /// The type without the ByRef specification.
    /// </returns>
    [NotNull]
    public static Type WithoutRef([NotNull] this Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        // Non-by-ref types come back unchanged, so the method may be applied to any parameter
        // type.
        if (!type.IsByRef)
            return type;
        if (!type.HasElementType)
            return type;
        return type.GetElementType() ?? type;
    }

    /// <summary>
    /// Gets parameters of the delegate type specified.
    /// </summary>
    /// <param name="type">
    /// The delegate type.
    /// </param>
    /// <returns>
    /// Parameters of the delegate type.
    /// </returns>
    [CanBeNull]
    [ItemNotNull]
    public static ParameterInfo[] GetDelegateParameters([NotNull] this Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        // Requires MulticastDelegate as the direct base, so MulticastDelegate itself and its
        // further subclasses give null here.
        if (type.BaseType != typeof(MulticastDelegate))
            return null;
        // The Invoke method defines a delegate's signature; its parameters are the delegate's
        // parameters.
        return type.GetMethod("Invoke")?.GetParameters();
    }

    /// <summary>
    /// Gets array of parameter types of the delegate type specified.
    /// </summary>
    /// <param name="type">
    /// The delegate type.
    /// </param>
    /// <returns>
    /// Array of parameter types of the delegate type.
    /// </returns>
    [CanBeNull]
    [ItemNotNull]
    public static Type[] GetDelegateParameterTypes([NotNull] this Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        // GetDelegateParameters returns null for non-delegates; the result then depends on how
        // GetParameterTypes treats a null array.
        return GetDelegateParameters(type).GetParameterTypes();
    }

    /// <summary>
    /// Gets return type of the delegate type specified.
    /// </summary>
    /// <param name="type">
    /// The delegate type.
    /// </param>
    /// <returns>
    /// Return type of the delegate type.
    /// </returns>
    [CanBeNull]
    public static Type GetDelegateReturnType([NotNull] this Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        if (type.BaseType != typeof(MulticastDelegate))
            return null;
        // For a void delegate this is typeof(void), not null; null means the type is not a
        // delegate.
        return type.GetMethod("Invoke")?.ReturnType;
    }

    /// <summary>
    /// A function to return the derived level.
    /// </summary>
    /// <param name="type">
    /// The type to return the level on.
    /// </param>
    /// <param name="baseType">
    /// The base type.
    /// </param>
    /// <returns>
    /// The derived level.
    /// </returns>
    public static int GetDerivedLevel([NotNull] this Type type, [NotNull] Type baseType)
    {
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresNotNull(baseType, nameof(baseType));

        // Just len Overload zavolat
        return GetDerivedLevel(type, baseType, int.MaxValue);
    }

    /// <summary>
    /// Gets the derived level.
    /// </summary>
    /// <param name="type">
    /// The type to return the level on.
    /// </param>
    /// <param name="baseType">
    /// The base type.
    /// </param>
    /// <param name="maxLevel">
    /// Specifies how deep into the base type hierarchy a check is to be made.
    /// </param>
    /// <returns>
    /// The type level, or <see cref="int.MaxValue"/> if the base type is not found within the hierarchy.
    /// </returns>
    public static int GetDerivedLevel([NotNull] this Type type, [NotNull] Type baseType, int maxLevel)
    {
        // Level counts steps up the BaseType chain: the type itself is 0, its direct base 1.
        // Example: for string against object the result is 1.
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresNotNull(baseType, nameof(baseType));

        int level = 0;
        Type currentType = type;
        do
        {
            // maxLevel is inclusive: with maxLevel 0 only the type itself is compared before
            // giving up. A negative maxLevel always yields int.MaxValue.
            if (level > maxLevel)
                return int.MaxValue;

            if (currentType == baseType)
                return level;

            currentType = currentType.BaseType;
            level++;
        } while (currentType != null);
        // Interfaces are never on the BaseType chain, so an interface as baseType always ends here
        // with int.MaxValue.
        return int.MaxValue;
    }

    /// <summary>
    /// Gets a <see cref="PropertyInfo"/> for a named property on the shortest type hierarchy level possible.
    /// Allowed modifiers are public, non-static, declared-only.
    /// </summary>
    /// <param name="type">
    /// The type on which to look up the property.
    /// </param>
    /// <param name="name">
    /// The name of the property.
    /// </param>
    /// <returns>
    /// If there is a property of the specified name exposed by the type specified, its <see cref="PropertyInfo"/>,
    /// otherwise <b>null</b>.
    /// </returns>
    [CanBeNull]
    public static PropertyInfo GetPropertyOnNearestLevel([NotNull] this Type type, [NotNull] string name)
    {
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresNotNull(name, nameof(name));

        // DeclaredOnly ensures a property redeclared with the new modifier is found on the most
        // derived type, not reported as ambiguous.
        const BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        // Find a nearest property with non-inherited public instance declared-only modifiers
        // (this mostly makes no sense in C#, which does not allow "hiding" a property like this)
        return type.GetProperty(name, bindingFlags) ??

               // If not found, try any other public property (instance or static, declared or inherited)
               // (this should be used normally)
               type.GetProperty(name);
    }

    /// <summary>
    /// Gets a <see cref="PropertyInfo"/> for a named property on the shortest type hierarchy level possible,
    /// using the specified bind options.
    /// </summary>
    /// <param name="type">
    /// The type on which to look up the property.
    /// </param>
    /// <param name="name">
    /// The case-insensitive name of the property.
    /// </param>
    /// <param name="bindingFlags">
    /// A combination of zero or more bit flags that specify how the search is conducted.
    /// </param>
    /// <returns>
    /// If there is a property of the specified name exposed by the type specified, its <see cref="PropertyInfo"/>,
    /// otherwise <b>null</b>.
    /// </returns>
    [CanBeNull]
    public static PropertyInfo GetPropertyOnNearestLevel([NotNull] this Type type, [NotNull] string name,
        BindingFlags bindingFlags)
    {
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresNotNull(name, nameof(name));

        // The caller's flags are kept for both attempts; the first attempt only adds DeclaredOnly
        // to prefer the most derived declaration.
        return type.GetProperty(name, bindingFlags | BindingFlags.DeclaredOnly) ??
               type.GetProperty(name, bindingFlags);
    }

    /// <summary>
    /// Gets the value of the property specified.
    /// </summary>
    /// <param name="obj">
    /// The object on which to get the property value.
    /// </param>
    /// <param name="name">
    /// The name of the property.
    /// </param>
    /// <returns>
    /// If there is a property of the specified name exposed by the type of object specified, its value
    /// (that may be <b>null</b>), otherwise <b>null</b>.
    /// </returns>
    [CanBeNull]
    public static object TryGetPropertyValueOnNearestLevel([NotNull] this object obj, [NotNull] string name)
    {
        Always.RequiresNotNull(obj, nameof(obj));
        Always.RequiresNotNull(name, nameof(name));

        // Null results cannot be told apart: a missing property and a property holding null both
        // give null.
        return obj.GetType().GetPropertyOnNearestLevel(name)?.GetValue(obj, null);
    }

    /// <summary>
    /// Gets the <see cref="FieldInfo"/> for the named field.
    /// </summary>
    /// <param name="type">
    /// The type to get the field from.
    /// </param>
    /// <param name="name">
    /// The name of the field to find.
    /// </param>
    /// <returns>
    /// If there is a field of the specified name exposed by the type specified, its <see cref="FieldInfo"/>,
    /// otherwise <b>null</b>.
    /// </returns>
    [CanBeNull]
    public static FieldInfo GetField67([NotNull] this Type type, [NotNull] string name)
    {
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresNotNull(name, nameof(name));

        // Matches both the plain name and its underscore form; SingleOrDefault throws when more
        // than one field matches, such as when a type has both "x" and "_x".
        return type.GetRuntimeFields().SingleOrDefault(info => info.Name == name || info.Name == "_" + name);
    }

    /// <summary>
    /// Gets the value of the field specified.
    /// </summary>
    /// <param name="type">
    /// The type to get the field from.
    /// </param>
    /// <param name="obj">
    /// Object whose object is to be retrieved.
    /// </param>
    /// <param name="name">
    /// The name of the field to find.
    /// </param>
    /// <returns>
    /// If there is a field of the specified name exposed by the type specified, its value
    /// (that may be <b>null</b>), otherwise <b>null</b>.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FieldAccessException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(TargetException))]
    public static object GetFieldValueOrNull67([NotNull] this Type type, [CanBeNull] object obj, [NotNull] string name)
    {
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresNotNull(name, nameof(name));

        // A null obj suits only static fields; for an instance field GetValue throws
        // TargetException.
        return type.GetField67(name)?.GetValue(obj);
    }

    /// <summary>
    /// Gets list of base types (types or interfaces) from which a type is derived.
    /// </summary>
    /// <param name="type">
    /// The type.
    /// </param>
    /// <returns>
    /// List of base types.
    /// </returns>
    [NotNull]
    [ItemNotNull]
    public static Type[] GetBaseTypes([NotNull] this Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        var baseTypes = new List<Type>();

        // Only the direct base class is taken, followed by all interfaces, including ones
        // inherited from further up.
        if (type.BaseType != null)
            baseTypes.Add(type.BaseType);
        var interfaces = type.GetInterfaces();
        if (interfaces != null && interfaces.Any())
            baseTypes.AddRange(interfaces);

        return baseTypes.ToArray();
    }

    /// <summary>
    /// Gets list of base types (types or interfaces) from which a type is derived.
    /// </summary>
    /// <param name="typeInfo">
    /// The type.
    /// </param>
    /// <param name="alsoInterfaces">
    /// Specifies whether base interfaces should be also added to the resulting list.
    /// </param>
    /// <returns>
    /// List of base types.
    /// </returns>
    [NotNull]
    [ItemNotNull]
    public static TypeInfo[] GetBaseTypeInfos([NotNull] this Type typeInfo, bool alsoInterfaces)
    {
        Always.RequiresNotNull(typeInfo, nameof(typeInfo));

        var baseTypes = new List<TypeInfo>();

        // At run time ordinary Type instances derive from TypeInfo, so this cast normally
        // succeeds; a null base type is skipped.
        if (typeInfo.BaseType is TypeInfo baseTypeInfo)
            baseTypes.Add(baseTypeInfo);

        if (alsoInterfaces)
        {
            var interfaces = typeInfo.GetInterfaces();
            if (interfaces != null && interfaces.Any())
                foreach (var interfaceItem in interfaces)
                    if (interfaceItem is TypeInfo interfaceTypeInfo)
                        baseTypes.Add(interfaceTypeInfo);
        }

        return baseTypes.ToArray();
    }

    #endregion
}
