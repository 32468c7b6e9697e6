using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Provides extension methods on the <see cref = "System.Type" /> class or interface.
    /// </summary>
    [ComVisible(false)]
    public static class TypeExtensionR
    {
        /// <summary>
        /// Gets the type of the enumerable represented by the instance.
        /// </summary>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <returns>
        /// <c>null</c> if this type is not enumerable.
        /// </returns>
        /// <remarks>
        /// This method is thread-safe. As it is intended to access reflection data,
        /// do not call it in situations when higher performance is required
        /// (e.g. executed in a loop on millions of datapoints).
        /// </remarks>
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static Type GetEnumerableType(
            [NotNull] this System.Type type)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");

            // A type that is itself IEnumerable<T> does not list that interface among its own
            // interfaces, so it has to be checked before the loop.
            if (type.IsGenericType
                && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>))
            {
                return type.GetGenericArguments()[0];
            }
            // The first generic IEnumerable<> interface found wins; for a type implementing
            // several, such as IEnumerable<int> and IEnumerable<string>, which one comes first
            // depends on reflection order.
            foreach (Type intType in type.GetInterfaces())
            {
                if (intType.IsGenericType
                    && intType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>))
                {
                    return intType.GetGenericArguments()[0];
                }
            }
            // Types that implement only the non-generic IEnumerable also end up here and yield
            // null.
            return null;
        }

        /// <summary>
        /// Returns true if this type is a structure (value type).
        /// </summary>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <returns>
        /// True if this type is a structure (value type); false otherwise.
        /// </returns>
        /// <remarks>
        /// This method is thread-safe. As it is intended to access reflection data,
        /// do not call it in situations when higher performance is required
        /// (e.g. executed in a loop on millions of datapoints).
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool IsStruct(
            [NotNull] this System.Type type)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");

            // Enums are value types too, so they are excluded here; primitives such as int still
            // count as structs.
            return type.IsValueType && !type.IsEnum;
        }

        /// <summary>
        /// Returns the default (empty) value of the type.
        /// </summary>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <param name="createRefTypes">
        /// If true and the type is a reference type, an empty instance of it is created where possible;
        /// otherwise, <c>null</c> is returned for reference types.
        /// </param>
        /// <returns>
        /// The default (empty) value of the type.
        /// </returns>
        /// <remarks>
        /// This method is thread-safe. As it is intended to access reflection data,
        /// do not call it in situations when higher performance is required
        /// (e.g. executed in a loop on millions of datapoints).
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static object GetDefault(
            [NotNull] this System.Type type,
            bool createRefTypes)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");

            // Activator cannot create void, so it is answered with null before the value-type
            // branch, which void would otherwise enter.
            if (type == typeof(void))
                return null;
            object instance;
            Exception exception;
            // Value types are always created, whatever createRefTypes says; if creation fails,
            // instance stays null and null is returned.
            if (type.IsValueType)
            {
                type.TryCreateInstance(out instance, out exception);
                return instance;
            }
            if (!createRefTypes)
                return null;
            // String has no parameterless constructor, so it is special-cased before the generic
            // creation attempt.
            if (type == typeof(string))
                return string.Empty;
            // Collections go through GetEmptyIEnumerable so that arrays and interface types such
            // as IList<int> still get an empty instance.
            if (typeof(IEnumerable).IsAssignableFrom(type))
                return type.GetEmptyIEnumerable();
            // A failed creation, for example an abstract class or one without a parameterless
            // constructor, yields null rather than an exception.
            type.TryCreateInstance(out instance, out exception);
            return instance;
        }
        
        /// <summary>
        /// Tries to create an instance using Activator.CreateInstance method;
        /// catches all exceptions that can be thrown by this method.
        /// </summary>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <param name="instance">
        /// Instance.
        /// </param>
        /// <param name="catchException">
        /// Catch actual exception. If the method returns true, is always null.
        /// </param>
        /// <returns>
        /// True if the operation succeeded.
        /// </returns>
        /// <remarks>
        /// This method is thread-safe. As it is intended to access reflection data,
        /// do not call it in situations when higher performance is required
        /// (e.g. executed in a loop on millions of datapoints).
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        public static bool TryCreateInstance(
            [NotNull] this Type type,
            [CanBeNull] out Object instance,
            [CanBeNull] out Exception catchException)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");
            
            // Both outputs are reset first so that exactly one of them is non-null when the method
            // returns.
            instance = null;
            catchException = null;

            try
            {
                // Every exception from the constructor is caught, including those thrown by user
                // code inside it.
                instance = Activator.CreateInstance(type);
            } catch (Exception ex)
            {
                catchException = ex;
            }
            // Success is derived from the captured exception, so a constructor that returns
            // normally always gives true.
            return catchException == null;
        }

        /// <summary>
        /// Gets the default value for the given type.
        /// </summary>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <returns>
        /// Default value of the type, <c>null</c> for reference types and and any nullable types.
        /// </returns>
        [CanBeNull]
        public static object GetDefaultGeneric(
            [NotNull] this System.Type type)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");

            // Unlike GetDefault, this does not guard against void and lets Activator exceptions
            // pass through.
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        /// <summary>
        /// Gets the default value for the given type.
        /// </summary>
        /// <typeparam name="T">
        /// Type.
        /// </typeparam>
        /// <returns>
        /// Default value of the type, <c>null</c> for reference types and and any nullable types.
        /// </returns>
        [CanBeNull]
        public static T GetDefaultGeneric<T>()
        {
            return default;
        }

        /// <summary>
        /// Gets an empty instance of specified type (IEnumerable type)
        /// or returns null if such instance cannot be created.
        /// </summary>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <returns>
        /// An empty instance of specified type or null.
        /// </returns>
        /// <remarks>
        /// This method is thread-safe. As it is intended to access reflection data,
        /// do not call it in situations when higher performance is required
        /// (e.g. executed in a loop on millions of datapoints).
        /// </remarks>
        [CanBeNull]
        public static object GetEmptyIEnumerable(
            [NotNull] this System.Type type)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");

            // An array of rank r is created with r zero-length dimensions; for int[,] the result
            // is a 0 by 0 array.
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType(), new int[type.GetArrayRank()]);
            // For non-array types, a zero-length array of the element type is tried first, because
            // it satisfies interfaces such as IEnumerable<T>, ICollection<T> and IList<T>.
            Type enumerableType = type.GetEnumerableType();
            if (enumerableType != null)
            {
                try
                {
                    Array emptyArray = Array.CreateInstance(enumerableType, 0);
                    // A concrete collection class such as List<T> is not an instance of T[], so it
                    // falls through to the constructor attempt below.
                    if (type.IsInstanceOfType(emptyArray))
                        return emptyArray;
                }
                catch (ArgumentException)
                {
                    // ArgumentException here means the element type cannot form an array, so no
                    // empty instance is possible.
                    return null;
                }
            }
            object instance;
            Exception exception;
            // Interfaces reaching this point, such as the non-generic IEnumerable, cannot be
            // instantiated, so null is returned.
            return type.TryCreateInstance(out instance, out exception) ? instance : null;
        }

        /// <summary>
        /// Removes reference from type. If this type does not have one, returns it unchanged.
        /// </summary>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <returns>
        /// Type without reference.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        public static System.Type WithoutRef([NotNull] this System.Type type)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Type>();

            // By-ref parameter types such as int& are reduced to int; all other types are returned
            // as they are.
            return type.IsByRef ? type.GetElementType() : type;
        }

        /// <summary>
        /// Returns the parameters of a delegate type.
        /// </summary>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <returns>
        /// An array of ParameterInfo describing the parameters, or null
        /// if the type is not a delegate.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [CanBeNull]
        public static ParameterInfo[] GetDelegateParameters(
            [NotNull] this System.Type type)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");

            // Any delegate type has a compiler-generated Invoke method whose signature is the
            // delegate signature; Delegate and MulticastDelegate themselves lack it and therefore
            // yield null.
            MethodInfo methodInfo = typeof(Delegate).IsAssignableFrom(type) ? type.GetMethod("Invoke") : null;
            return methodInfo != null ? methodInfo.GetParameters() : null;
        }

        /// <summary>
        /// Returns types of the parameters of a (delegate) type.
        /// </summary>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <returns>
        /// Array of types of parameters of the delegate type; null if this object does not
        /// represent a delegate type.
        /// </returns>
        [CanBeNull]
        public static System.Type[] GetDelegateParameterTypes(
            [NotNull] this System.Type type)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");

            ParameterInfo[] parameters = type.GetDelegateParameters();
            if (parameters == null)
                return null;
            // The resulting array is in declaration order and is empty for a delegate without
            // parameters.
            System.Type[] parameterTypes = new System.Type[parameters.Length];
            for (int index = 0; index < parameters.Length; index++)
                parameterTypes[index] = parameters[index].ParameterType;
            return parameterTypes;
        }

        /// <summary>
        /// Returns the return type of a delegate.
        /// </summary>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <returns>
        /// Delegated return type, or null if the type is not a delegate.
        /// </returns>
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static System.Type GetDelegateReturnType(
            [NotNull] this System.Type type)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");

            // The Invoke method is looked up the same way as in GetDelegateParameters, so the same
            // types give null.
            MethodInfo methodInfo = typeof(Delegate).IsAssignableFrom(type) ? type.GetMethod("Invoke") : null;
            return methodInfo == null ? null : methodInfo.ReturnType;
        }

        /// <summary>
        /// Returns the level in the hierarchy at which this type derives from the base type.
        /// </summary>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <param name="baseType">
        /// Base type in which <paramref name="type"/> is derived.
        /// </param>
        /// <returns>
        /// The hierarchical level, or -1 if the type is not derived at all.
        /// </returns>
        public static int GetDerivedLevel(
            [NotNull] this Type type,
            [NotNull] Type baseType)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(baseType, "baseType");

            // A depth limit of 1000 is far more than any real class chain, so in practice the
            // whole base chain is searched.
            return type.GetDerivedLevel(baseType, 1000);
        }

        /// <summary>
        /// Returns the level in the hierarchy at which this type derives from the base type.
        /// </summary>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <param name="baseType">
        /// Base type in which <paramref name="type"/> is derived.
        /// </param>
        /// <param name="maxLevel">
        /// Maximum level to go down the hierarchy.
        /// </param>
        /// <returns>
        /// The hierarchical level, or -1 if the base type is not found within the maximum level.
        /// </returns>
        public static int GetDerivedLevel(
            [NotNull] this System.Type type,
            [NotNull] System.Type baseType,
            int maxLevel)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(baseType, "baseType");

            // Level 0 means the type itself; for example, a class deriving directly from object
            // gives 1 for typeof(object).
            int level = 0;
            System.Type baseClass = type;
            // Only base classes are walked, so an interface baseType always yields -1, and a
            // negative maxLevel always yields -1.
            while (baseClass != null && level <= maxLevel)
            {
                if (baseClass == baseType)
                {
                    return level;
                }
                baseClass = baseClass.BaseType;
                ++level;
            }
            return -1;
        }

        /// <summary>
        /// Returns a property descriptor by searching up in the hierarchy until the name is first found.
        /// </summary>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <param name="name">
        /// Property name.
        /// </param>
        /// <returns>
        /// Property descriptor, or <c>null</c> if no property of given name was found.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [CanBeNull]
        public static PropertyInfo GetPropertyOnNearestLevel([NotNull] this System.Type type, [NotNull] string name)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, "name");

            // DeclaredOnly restricts each lookup to one level, so a property that hides a base one
            // is found before the base property.
            PropertyInfo propertyInfo = type.GetProperty(name,
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
            // The recursion ends at a type without a base type, such as object or an interface.
            return propertyInfo ?? (type.BaseType == null ? null : type.BaseType.GetPropertyOnNearestLevel(name));
        }
    }
}
