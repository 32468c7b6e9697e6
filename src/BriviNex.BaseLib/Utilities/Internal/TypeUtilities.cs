using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Utilities.Internal;

/// <summary>
/// Utility methods applicable to <see cref="Type"/> class.
/// </summary>
[ComVisible(false)]
public static class TypeUtilities
{
    /// <summary>
    /// The base of the Data Contract namespace.
    /// </summary>
    /// <remarks>
    /// Suitable for specifying data contract namespace.
    /// </remarks>
    public const string DataContractSchemasNamespace = "http://schemas.datacontract.org/2004/07/";

    /// <summary>
    /// Default binding flags for retrieving information on event members.
    /// </summary>
    public const BindingFlags DefaultEventBindingFlags = BindingFlags.Instance | BindingFlags.NonPublic;

    // Default lookup for properties, fields (type members; excluding method info).
    public const BindingFlags DefaultLookup = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;

    /// <summary>
    /// Retrieves the data contract namespace for a specified type.
    /// </summary>
    /// <param name="type">The clr type.</param>
    /// <returns>The data contract namespace.</returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static string DataContractNamespace([NotNull] Type type)
    {
        Always.RequiresNotNull(type);

        // A type in the global namespace has a null Namespace, so the result is the bare schemas
        // base with nothing appended.
        return DataContractSchemasNamespace + type.Namespace;
    }

    /// <summary>
    /// Enriched version of method TryGetType.
    /// </summary>
    /// <param name="typeName">The type name, which may or may not be assembly qualified.
    /// If the name is assembly qualified, the method tries to locate the assembly as well.</param>
    /// <param name="mustFind">Determines the action taken if the type cannot be loaded.</param>
    /// <param name="type">The output type.</param>
    /// <returns>Either <c>null</c> if the operation was successful, otherwise an exception object
    /// that describes the reason for the failure.</returns>
    [Pure]
    [CanBeNull]
    public static Exception EnrichedTryGetType([NotNull] string typeName, bool mustFind, [CanBeNull] out Type type)
    {
        Always.RequiresNotNull(typeName);

        var exception = TryGetType(typeName, mustFind, out type);
        // The detail is added only on failure, so a successful lookup returns null without
        // allocating a message.
        exception?.AddDetail($"Getting type with name \"{typeName}\".");
        return exception;
    }

    /// <summary>
    /// Enriched version of method TryGetType.
    /// </summary>
    /// <param name="typeName">The type name, which may or may not be assembly qualified.
    /// If the name is assembly qualified, the method tries to locate the assembly as well.</param>
    /// <param name="mustFind">Determines the action taken if the type cannot be loaded.</param>
    /// <param name="ignoreCase">Determines whether to ignore case.</param>
    /// <param name="type">The output type.</param>
    /// <returns>Either <c>null</c> if the operation was successful, otherwise an exception object
    /// that describes the reason for the failure.</returns>
    [Pure]
    [CanBeNull]
    public static Exception EnrichedTryGetType([NotNull] string typeName, bool mustFind, bool ignoreCase, [CanBeNull] out Type type)
    {
        Always.RequiresNotNull(typeName);

        var exception = TryGetType(typeName, mustFind, ignoreCase, out type);
        // Same as the overload above, but the detail also records the case mode, so two failures
        // on the same name can be told apart.
        exception?.AddDetail($"""Getting type with name "{typeName}", ignoring case: {ignoreCase.ToYesOrNoString()}.""");
        return exception;
    }

    /// <summary>
    /// Gets the <see cref="Assembly"/> the specified type is declared in.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns>The assembly.</returns>
    // .NET Standard does not support <see cref="GetAssembly"/>.
    [Pure]
    [NotNull]
    public static Assembly GetAssembly([NotNull] Type type)
    {
        Always.RequiresNotNull(type);

        // Reaches the assembly through TypeInfo rather than Type directly; the result is the same
        // on .NET 8.
        return type.GetTypeInfo().Assembly;
    }

    /// <summary>
    /// Returns the <see cref="Type">Type</see> of the base class of the specified
    /// type. <see cref="Type">Type</see> objects that represent interfaces always return
    /// <c>null</c>.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns>The base type.</returns>
    [Pure]
    [CanBeNull]
    public static Type GetBaseType([NotNull] Type type)
    {
        Always.RequiresNotNull(type);

        // Interfaces and System.Object both yield null here; callers walking the chain must stop
        // on null.
        return type.GetTypeInfo().BaseType;
    }

    /// <summary>
    /// Searches for a constructor whose parameters match the specified argument types.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="types">An array of <see cref="Type">Type</see> objects representing the number, order,
    /// and types of the parameters for the constructor to get.</param>
    /// <returns>The constructor.</returns>
    // ReSharper disable once IDE0060
    [Pure]
    [CanBeNull]
    public static ConstructorInfo GetConstructor([NotNull] Type type, [NotNull] [ItemNotNull] Type[] types)
    {
        Always.RequiresNotNull(type);
        // Every element must be non-null as well as the array itself, since Type.GetConstructor
        // rejects null entries.
        Always.RequiresAllNotNull(types);

        return type.GetConstructor(types);
    }

    /// <summary>
    /// When overridden in a derived class, gets the custom attribute of the specified type.
    /// </summary>
    /// <typeparam name="T">The type of attribute to search for.</typeparam>
    /// <param name="type">The type.</param>
    /// <returns>The attribute if present, <c>null</c> otherwise.</returns>
    [Pure]
    [CanBeNull]
    [Throws(typeof(AmbiguousMatchException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(TypeLoadException))]
    public static T GetCustomAttribute<T>([NotNull] Type type)
            where T : Attribute
    {
        Always.RequiresNotNull(type);

        return GetCustomAttribute<T>(type, true);
    }

    /// <summary>
    /// When overridden in a derived class, gets the custom attribute of the specified type.
    /// </summary>
    /// <typeparam name="T">The type of attribute to search for.</typeparam>
    /// <param name="type">The type.</param>
    /// <param name="inherit">true to search this member's inheritance chain to find the attributes; otherwise, false.</param>
    /// <returns>The attribute if present, <c>null</c> otherwise.</returns>
    [Pure]
    [CanBeNull]
    [Throws(typeof(AmbiguousMatchException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(TypeLoadException))]
    public static T GetCustomAttribute<T>([NotNull] Type type, bool inherit)
            where T : Attribute
    {
        Always.RequiresNotNull(type);

        // Throws AmbiguousMatchException when more than one attribute of type T is found, for
        // example an AllowMultiple attribute applied twice.
        return type.GetTypeInfo().GetCustomAttribute<T>(inherit);
    }

    /// <summary>
    /// Gets a <see cref="Module"/> object representing the module in which the class or interface represented by
    /// the specified type is defined.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns>The module.</returns>
    [Pure]
    [CanBeNull]
    public static Module GetModule([NotNull] Type type)
    {
        Always.RequiresNotNull(type);

        return type.GetTypeInfo().Module;
    }

    /// <summary>
    /// Gets a <see cref="Type" /> object representing a <abbr title="Common Object Model">COM</abbr> object specified
    /// by server class.
    /// </summary>
    /// <param name="serverClass">The server class; may be provided as a class identifier (CLSID) or
    /// a programmatic identifier (ProgID), as literal or as a string value.</param>
    /// <returns>The type.</returns>
    [ContractAnnotation("serverClass:null => null")]
    [Pure]
    [CanBeNull]
    [SupportedOSPlatform("windows")]
    public static Type GetTypeFromServerClass([CanBeNull] string serverClass)
    {
        return GetTypeFromServerClass(serverClass, null, false);
    }

    /// <summary>
    /// Gets a <see cref="Type" /> object representing a <abbr title="Common Object Model">COM</abbr> object specified
    /// by server class.
    /// </summary>
    /// <param name="serverClass">The server class; may be provided as a class identifier (CLSID) or
    /// a programmatic identifier (ProgID), as literal or as a string value.</param>
    /// <param name="throwOnError">Determines whether exceptions will be thrown to the caller, or suppressed.</param>
    /// <returns>The type.</returns>
    [ContractAnnotation("serverClass:null => null")]
    [Pure]
    [CanBeNull]
    [SupportedOSPlatform("windows")]
    // ReSharper disable once IdentifierTypo
    public static Type GetTypeFromServerClass([CanBeNull] string serverClass, bool throwOnError)
    {
        return GetTypeFromServerClass(serverClass, null, throwOnError);
    }

    /// <summary>
    /// Gets a <see cref="Type" /> object representing a <abbr title="Common Object Model">COM</abbr> object specified
    /// by server class and name.
    /// </summary>
    /// <param name="serverClass">The server class; may be provided as a class identifier (CLSID) or
    /// a programmatic identifier (ProgID), as literal or as a string value.</param>
    /// <param name="serverName">The name of the server on which the server object is to be created.</param>
    /// <returns>The type.</returns>
    [ContractAnnotation("serverClass:null => null")]
    [Pure]
    [CanBeNull]
    [SupportedOSPlatform("windows")]
    // ReSharper disable once IdentifierTypo
    public static Type GetTypeFromServerClass([CanBeNull] string serverClass, [CanBeNull] string serverName)
    {
        return GetTypeFromServerClass(serverClass, serverName, false);
    }

    /// <summary>
    /// Gets a <see cref="Type" /> object representing a <abbr title="Common Object Model">COM</abbr> object specified
    /// by server class and name.
    /// </summary>
    /// <param name="serverClass">The server class; may be provided as a class identifier (CLSID) or
    /// a programmatic identifier (ProgID), as literal or as a string value.</param>
    /// <param name="serverName">The name of the server on which the server object is to be created.</param>
    /// <param name="throwOnError">Determines whether exceptions will be thrown to the caller, or suppressed.</param>
    /// <returns>The type.</returns>
    [ContractAnnotation("serverClass:null => null")]
    [Pure]
    [CanBeNull]
    [SupportedOSPlatform("windows")]
    // ReSharper disable once IdentifierTypo
    public static Type GetTypeFromServerClass([CanBeNull] string serverClass,
            [CanBeNull] string serverName, bool throwOnError)
    {
        // A null server class yields a null result, as the contract annotation states.
        if (serverClass == null)
        {
            return null;
        }
        // A string that parses as a GUID is always treated as a CLSID; anything else goes to the
        // ProgID lookup.
        return Guid.TryParse(serverClass, out var clsId)
                ? Type.GetTypeFromCLSID(clsId, serverName, throwOnError)
                : Type.GetTypeFromProgID(serverClass, serverName, throwOnError);
    }

    /// <summary>
    /// Given a collection of member infos, retrieves the member info with the least level of "inheritance"
    /// from the specified type.
    /// </summary>
    /// <typeparam name="TInfo">The type of the member info.</typeparam>
    /// <param name="reflectedType">The reflected type.</param>
    /// <param name="memberInfos">The member infos, grouped appropriately.</param>
    /// <returns>The member info with the least level of "inheritance".</returns>
    [Pure]
    [NotNull]
    public static IEnumerable<TInfo> HighestLevelMembers<TInfo>([NotNull] Type reflectedType,
            [NotNull] IEnumerable<TInfo> memberInfos)
                where TInfo : MemberInfo
    {
        Always.RequiresNotNull(memberInfos);
        Always.RequiresNotNull(reflectedType);

        // Members are grouped by name only, so overloads sharing a name collapse to a single
        // entry. Within each group the member declared closest to the reflected type wins, so an
        // override in a derived class hides the base declaration. OrderBy is stable, so ties keep
        // their input order.
        return memberInfos.GroupBy(info => info.Name).Select(
                infos => infos.OrderBy(info => reflectedType.DistanceFromBase(info.DeclaringType)).First());
    }

    /// <summary>
    /// Determines whether an instance of a specified type <paramref name="c" /> can be assigned to a variable
    /// of the current type.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="c">The type to compare with the current type.</param>
    /// <returns><c>true</c> if type <paramref name="c" /> can be assigned to the type <c>type</c>, <c>false</c> otherwise.</returns>
    public static bool IsAssignableFrom([NotNull] Type type, [NotNull] Type c)
    {
        Always.RequiresNotNull(type);
        Always.RequiresNotNull(c);

        return type.GetTypeInfo().IsAssignableFrom(c.GetTypeInfo());
    }

    /// <summary>
    /// Determines whether the type is an enumeration.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns><c>true</c> if the type is an enumeration, <c>false</c> otherwise.</returns>
    [Pure]
    public static bool IsEnum([NotNull] Type type)
    {
        Always.RequiresNotNull(type);

        return type.GetTypeInfo().IsEnum;
    }

    /// <summary>
    /// Determines whether the specified object is an instance of the specified type.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="o">The object to compare with the current type.</param>
    /// <returns><c>true</c> if the object <paramref name="o" /> is an instance of the type <c>type</c>, <c>false</c> otherwise.</returns>
    [Pure]
    public static bool IsInstanceOfType([NotNull] Type type, [CanBeNull] object o)
    {
        Always.RequiresNotNull(type);

        return type.IsInstanceOfType(o);
    }

    /// <summary>
    /// Determines whether the type derives from another type.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="c">The type to compare with the current type.</param>
    /// <returns><c>true</c> if type is derived from type <paramref name="c" />, <c>false</c> otherwise.</returns>
    public static bool IsSubclassOf([NotNull] Type type, [NotNull] Type c)
    {
        Always.RequiresNotNull(type);
        Always.RequiresNotNull(c);

        return type.GetTypeInfo().IsSubclassOf(c);
    }

    /// <summary>
    /// Determines whether the type is a value type.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns><c>true</c> if the type is a value type, <c>false</c> otherwise.</returns>
    [Pure]
    public static bool IsValueType([NotNull] Type type)
    {
        Always.RequiresNotNull(type);

        return type.GetTypeInfo().IsValueType;
    }

    /// <summary>
    /// Safe version of method GetCustomAttribute which does not throw on errors.
    /// </summary>
    /// <typeparam name="T">The type of attribute to search for.</typeparam>
    /// <param name="type">The type.</param>
    /// <returns>The attribute if present, <c>null</c> otherwise.</returns>
    [Pure]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static T SafeGetCustomAttribute<T>([NotNull] Type type)
            // ReSharper disable once IntroduceOptionalParameters.Global
            where T : Attribute
     {
        Always.RequiresNotNull(type);

        return SafeGetCustomAttribute<T>(type, true);
    }

    /// <summary>
    /// Safe version of method GetCustomAttribute which does not throw on errors.
    /// </summary>
    /// <typeparam name="T">The type of attribute to search for.</typeparam>
    /// <param name="type">The type.</param>
    /// <param name="inherit">true to search this member's inheritance chain to find the attributes; otherwise, false.</param>
    /// <returns>The attribute if present, <c>null</c> otherwise.</returns>
    [Pure]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static T SafeGetCustomAttribute<T>([NotNull] Type type, bool inherit)
            where T : Attribute
    {
        Always.RequiresNotNull(type);

        var exception = TryGetCustomAttribute<T>(type, inherit, out var result);
        // Any failure caught by TryGetCustomAttribute, including ambiguity, yields null, so
        // callers cannot tell "absent" from "failed".
        return exception == null ? result : default;
    }

    /// <summary>
    /// Safe version of method Type.GetType which does not throw exceptions.
    /// </summary>
    /// <param name="typeName">The full name of the type.</param>
    /// <returns>The type; <c>null</c> if type could not be loaded for any reason.</returns>
    [Pure]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Type SafeGetType([NotNull] string typeName)
    {
        Always.RequiresNotNull(typeName);

        Type type = null;
        try
        {
            // throwOnError is false, so a type that is simply not found returns null; the catches
            // below cover the failures Type.GetType can still throw in that mode, such as a
            // malformed name or an unloadable assembly.
            type = Type.GetType(typeName, false);
        }
        catch (TargetInvocationException) { }
        catch (TypeLoadException) { }
        catch (ArgumentException) { }
        catch (System.IO.IOException) { }
        catch (BadImageFormatException) { }
        // Remains null whenever one of the listed exceptions was swallowed.
        return type;
    }

    /// <summary>
    /// Safe version of method TryGetCustomAttribute which does not throw exceptions.
    /// </summary>
    /// <typeparam name="T">The type of attribute to search for.</typeparam>
    /// <param name="type">The type.</param>
    /// <param name="result">The attribute if present, <c>null</c> otherwise.</param>
    /// <returns>Either <c>null</c> if the operation was successful, otherwise an exception object
    /// that describes the reason for the failure.</returns>
    [ContractAnnotation("=> true, result:null; => false, result:notnull")]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryGetCustomAttribute<T>([NotNull] Type type, [CanBeNull] out T result)
            where T : Attribute
    {
        Always.RequiresNotNull(type);

        return TryGetCustomAttribute(type, true, out result);
    }

    /// <summary>
    /// Safe version of method TryGetCustomAttribute which does not throw exceptions.
    /// </summary>
    /// <typeparam name="T">The type of attribute to search for.</typeparam>
    /// <param name="type">The type.</param>
    /// <param name="inherit">true to search this member's inheritance chain to find the attributes; otherwise, false.</param>
    /// <param name="result">The attribute if present, <c>null</c> otherwise.</param>
    /// <returns>Either <c>null</c> if the operation was successful, otherwise an exception object
    /// that describes the reason for the failure.</returns>
    [ContractAnnotation("=> true, result:null; => false, result:notnull")]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryGetCustomAttribute<T>([NotNull] Type type, bool inherit,
            [CanBeNull] out T result)
            where T : Attribute
    {
        Always.RequiresNotNull(type);

        // The out value is cleared before the call, so it is null whenever an exception is
        // returned.
        result = default;
        try
        {
            // Only the three listed exceptions are turned into return values; anything else still
            // propagates to the caller.
            result = GetCustomAttribute<T>(type, inherit);
        }
        catch (AmbiguousMatchException exception) { return exception; }
        catch (NotSupportedException exception) { return exception; }
        catch (TypeLoadException exception) { return exception; }
        return null;
    }

    /// <summary>
    /// Safe version of method Type.GetType which does not throw exceptions.
    /// </summary>
    /// <param name="typeName">The type name.</param>
    /// <param name="mustFind">Determines the action taken if the type cannot be loaded.</param>
    /// <param name="type">The type.</param>
    /// <returns>Either <c>null</c> if the operation was successful, otherwise an exception object
    /// that describes the reason for the failure.</returns>
    [ContractAnnotation("=> true, type:null; => false, type:notnull")]
    [CanBeNull]
    public static Exception TryGetType([NotNull] string typeName, bool mustFind, [CanBeNull] out Type type)
    {
        Always.RequiresNotNull(typeName);

        type = null;
        try
        {
            // With mustFind true, a missing type surfaces as a TypeLoadException, which is
            // returned here rather than thrown.
            type = Type.GetType(typeName, mustFind);
        }
        catch (TargetInvocationException exception) { return exception; }
        catch (TypeLoadException exception) { return exception; }
        catch (ArgumentException exception) { return exception; }
        catch (System.IO.FileNotFoundException exception) { return exception; }
        catch (System.IO.IOException exception) { return exception; }
        catch (BadImageFormatException exception) { return exception; }
        return null;
    }

    /// <summary>
    /// Safe version of method Type.GetType which does not throw exceptions.
    /// </summary>
    /// <param name="typeName">The type name.</param>
    /// <param name="mustFind">Determines the action taken if the type cannot be loaded.</param>
    /// <param name="ignoreCase">Determines whether to ignore case.</param>
    /// <param name="type">The type.</param>
    /// <returns>Either <c>null</c> if the operation was successful, otherwise an exception object
    /// that describes the reason for the failure.</returns>
    [ContractAnnotation("=> true, type:null; => false, type:notnull")]
    [CanBeNull]
    public static Exception TryGetType([NotNull] string typeName, bool mustFind, bool ignoreCase, [CanBeNull] out Type type)
    {
        Always.RequiresNotNull(typeName);

        type = null;
        try
        {
            type = Type.GetType(typeName, mustFind, ignoreCase);
        }
        catch (TargetInvocationException exception) { return exception; }
        catch (TypeLoadException exception) { return exception; }
        catch (ArgumentException exception) { return exception; }
        catch (System.IO.FileNotFoundException exception) { return exception; }
        catch (System.IO.IOException exception) { return exception; }
        catch (BadImageFormatException exception) { return exception; }
        return null;
    }

    /// <summary>
    /// Safe version of a method that gets a <see cref="Type" />, but does not throw exceptions.
    /// </summary>
    /// <param name="assemblyFullName">The name of the assembly.</param>
    /// <param name="typeFullName">The name of the type.</param>
    /// <param name="type">The result type.</param>
    /// <returns>Either <c>null</c> if the operation was successful, otherwise an exception object
    /// that describes the reason for the failure.</returns>
    [ContractAnnotation("=> true, type:null; => false, type:notnull")]
    [CanBeNull]
    public static Exception TryGetType([NotNull] string assemblyFullName, [NotNull] string typeFullName,
            [CanBeNull] out Type type)
    {
        Always.RequiresNotNull(assemblyFullName);
        Always.RequiresNotNull(typeFullName);

        type = null;
        // The empty-string check comes after the null check above, so only "" reaches this branch;
        // null has already thrown.
        if (string.IsNullOrEmpty(assemblyFullName))
        {
            // If the assembly information is missing for any reason, the type must have been available
            // to our assembly, and we can simply use GetType.
            var exception = EnrichedTryGetType(typeFullName, true, out type);
            if (exception != null)
            {
                // Type loading failed.
                return exception;
            }
        }
        else
        {
            // Loading the assembly first means a bad assembly name is reported separately from a
            // missing type.
            var exception = Reflection.Utilities.AssemblyUtilities.TryLoad(assemblyFullName, out var assembly);
            if (exception != null)
            {
                // Assembly loading failed.
                return exception;
            }
            // assembly is non-null here because TryLoad returned no exception.
            exception = assembly.TryGetType(typeFullName, out type);
            if (exception != null)
            {
                // Type loading failed.
                return exception;
            }
        }
        return null;
    }

    /// <summary>
    /// Safe version of <see cref="Type.MakeArrayType()"/>, which does not throw on errors.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="arrayType">Where to store the result.</param>
    /// <returns>Either <c>null</c> if the operation was successful, otherwise an exception object
    /// that describes the reason for the failure.</returns>
    [ContractAnnotation("=> 0, arrayType:null; => 1, arrayType:notnull")]
    [CanBeNull]
    public static Exception TryMakeArrayType([NotNull] this Type type, [CanBeNull] out Type arrayType)
    {
        Always.RequiresNotNull(type);

        arrayType = null;
        try
        {
            // Only TypeLoadException is converted; other exceptions from MakeArrayType still
            // propagate.
            arrayType = type.MakeArrayType();
        }
        catch (TypeLoadException exception) { return exception; }
        return null;
    }

    /// <summary>
    /// Safe version of <see cref="Type.MakeArrayType()"/>, which does not throw on errors.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="rank">The number of dimensions of an array.</param>
    /// <param name="arrayType">Where to store the result.</param>
    /// <returns>Either <c>null</c> if the operation was successful, otherwise an exception object
    /// that describes the reason for the failure.</returns>
    [ContractAnnotation("=> 0, arrayType:null; => 1, arrayType:notnull")]
    [CanBeNull]
    public static Exception TryMakeArrayType([NotNull] this Type type, int rank, [CanBeNull] out Type arrayType)
    {
        Always.RequiresNotNull(type);
        // Rank 0 or below is rejected up front with ArgumentOutOfRangeException, not returned as
        // an exception value.
        Always.Requires<ArgumentOutOfRangeException>(rank >= 1, nameof(rank));

        arrayType = null;
        try
        {
            // MakeArrayType(1) yields a multidimensional-style array of rank 1 (T[*]), which is
            // not the same type as the vector T[] from the parameterless overload.
            arrayType = type.MakeArrayType(rank);
        }
        catch (TypeLoadException exception) { return exception; }
        return null;
    }

    /// <summary>
    /// Safe version of <see cref="TypeExtension.MakeVectorOrMultidimensionalArrayType"/>,
    /// which does not throw on errors.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="rank">The rank.</param>
    /// <param name="arrayType">Where to store the result.</param>
    /// <returns>Either <c>null</c> if the operation was successful, otherwise an exception object
    /// that describes the reason for the failure.</returns>
    [ContractAnnotation("=> 0, arrayType:null; => 1, arrayType:notnull")]
    [CanBeNull]
    public static Exception TryMakeVectorOrMultidimensionalArrayType([NotNull] this Type type,
            int rank, [CanBeNull] out Type arrayType)
    {
        Always.RequiresNotNull(type);
        // The same rank rule applies here; rank 1 is passed through to the extension method.
        Always.Requires<ArgumentOutOfRangeException>(rank >= 1, nameof(rank));

        arrayType = null;
        try
        {
            arrayType = type.MakeVectorOrMultidimensionalArrayType(rank);
        }
        catch (TypeLoadException exception) { return exception; }
        return null;
    }
}
