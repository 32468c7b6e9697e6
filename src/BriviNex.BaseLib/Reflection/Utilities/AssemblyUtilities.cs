using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Reflection.Utilities
{

/// <summary>
/// Utilities that deal with assemblies.
/// </summary>
[ComVisible(false)]
public static class AssemblyUtilities
{

#pragma warning disable MA0069 // Non-constant static fields should not be visible
#pragma warning disable MA0157 // Do not declare static members on generic types

/// <summary>
/// Built on first read of ApplicationAssembly and cached, so the stack walk runs once; a null
/// result is cached too and never retried.
/// </summary>
[NotNull]
private static readonly Lazy<Assembly> LazyApplicationAssembly = new(FindApplicationAssembly);

#pragma warning restore MA0069 // Non-constant static fields should not be visible
#pragma warning restore MA0157 // Do not declare static members on generic types

/// <summary>
/// Assembly that will be treated as the application assembly.
/// </summary>
/// <remarks>
///   <para>
///   The assembly is determined automatically.
///   </para>
/// </remarks>
[ThrowsNothing, CanBeNull]
public static Assembly ApplicationAssembly => LazyApplicationAssembly.Value;

/// <summary>
/// Loads the specified assembly.
/// </summary>
/// <remarks>
/// This helper method handles "single name" assemblies (one without any details),
/// such as "mscorlib" or "System".
/// </remarks>
/// <param name="simpleName">Simple name of the assembly.</param>
/// <returns>Assembly, or <b>null</b>.</returns>
[CanBeNull]
[Throws(typeof(ArgumentException))]
[Throws(typeof(ArgumentNullException))]
[Throws(typeof(BadImageFormatException))]
[Throws(typeof(FileLoadException))]
[Throws(typeof(FileNotFoundException))]
public static Assembly LoadWithSimpleName([NotNull] string simpleName)
{
    Always.RequiresNotNull(simpleName);
    Always.Requires(!string.IsNullOrEmpty(simpleName));

    // "0" is answered without loading anything and maps to the assembly that defines Int32.
    if (simpleName == "0")
    { // Int32 pseudo-assembly
        return typeof(int).Assembly;
    }

#pragma warning disable SYSLIB0006 // Type or member is obsolete
    Assembly assembly = Assembly.LoadWithPartialName(simpleName);
#pragma warning restore SYSLIB0006 // Type or member is obsolete
    if (assembly is null)
    {
#pragma warning disable SYSLIB0006 // Type or member is obsolete
        // Second attempt with the full name rebuilt from AssemblyName and Version cleared, so a
        // name that only matches in that form can still resolve; null from both attempts is
        // returned as is.
        assembly = Assembly.LoadWithPartialName(new AssemblyName(simpleName) { Version = null }.FullName);
#pragma warning restore SYSLIB0006 // Type or member is obsolete
    }

    return assembly;
}

/// <summary>
/// Parses the full name of an assembly, breaking it down into individual elements.
/// </summary>
/// <param name="fullName">Full name of the assembly.</param>
/// <param name="simpleName">Simple name (returned).</param>
/// <param name="version">Version string (returned).</param>
/// <param name="culture">Culture string (returned).</param>
/// <param name="publicKeyToken">Public key token string (returned).</param>
/// <remarks>
/// The method currently does not deal with everything that it should,
/// as it assumes that the commas in the full name are not preceded by
/// a backslash.
/// </remarks>
public static void ParseFullName(
    [NotNull] string fullName,
    [CanBeNull] out string simpleName,
    [CanBeNull] out string version,
    [CanBeNull] out string culture,
    [CanBeNull] out string publicKeyToken)
{
    Always.RequiresNotNull(fullName);

    // Splits only on comma plus space, so "A,Version=1" stays one term; a backslash-escaped comma
    // in the simple name would also split here.
    var terms = fullName.Split([", "], StringSplitOptions.RemoveEmptyEntries);
    Dictionary<string, string> dictionary = [];
    foreach (var term in terms)
    {
        int index = term.IndexOf('=');
        var key = index >= 0 ? term.Left(index) : "";
        var value = index >= 0 ? term.Mid(index + 1) : term;
        // Indexer assignment, so a repeated key keeps its last value instead of throwing.
        dictionary[key] = value;
    }

    // Each out value stays null when its part is absent from the name.
    _ = dictionary.TryGetValue("", out simpleName);
    _ = dictionary.TryGetValue("Version", out version);
    _ = dictionary.TryGetValue("Culture", out culture);
    _ = dictionary.TryGetValue("PublicKeyToken", out publicKeyToken);
}

/// <summary>
/// Safely loads an assembly specified by the assembly string.
/// </summary>
/// <param name="assemblyString">Assembly string.</param>
/// <returns><b>Null</b> on error, assembly on success.</returns>
[CanBeNull]
public static Assembly SafeLoad([NotNull] string assemblyString)
{
    Always.RequiresNotNull(assemblyString);

    Assembly assembly;
    // Only the load failures TryLoad catches become null here; argument checks and other
    // exceptions still propagate.
    var exception = TryLoad(assemblyString, out assembly);
    return (exception is null) ? assembly : null;
}

/// <summary>
/// Safely loads an assembly specified by the path.
/// </summary>
/// <param name="path">Path.</param>
/// <returns><b>Null</b> on error, assembly on success.</returns>
[CanBeNull]
public static Assembly SafeLoadFile([NotNull] string path)
{
    Always.RequiresNotNull(path);

    Assembly assembly;
    var exception = TryLoadFile(path, out assembly);
    return (exception is null) ? assembly : null;
}

/// <summary>
/// Tries to find a single type in the list of assemblies.
/// </summary>
/// <param name="assemblyList">List of assemblies.</param>
/// <param name="importedNamespaceList">List of imported namespaces.</param>
/// <param name="name">Name of the type to find.</param>
/// <param name="type">Type (returned).</param>
/// <returns>Exception, or <b>null</b> on success.</returns>
[CanBeNull]
public static Exception TryFindSingleType([ItemNotNull, NotNull] IReadOnlyList<Assembly> assemblyList,
    [ItemNotNull, NotNull] IReadOnlyList<string> importedNamespaceList, [NotNull] string name, [CanBeNull] out Type type)
{
    Always.RequiresAllNotNull(assemblyList);
    Always.RequiresAllNotNull(importedNamespaceList);
    Always.RequiresNotNull(name);

    type = null;

    // An empty assembly list is success with a null type, the same as not found.
    if (assemblyList.Count == 0)
    {
        return null;
    }

    // Here we know there is at least one assembly

    List<Type> typeList;
    var exception = TryFindTypes(assemblyList, importedNamespaceList, name, out typeList);
    if (exception is not null)
    {
        return exception;
    }

    switch (typeList.Count)
    {
        case 0:
            // Not found, but no error - simply return null
            return null;
        case 1:
            // Type found, return it
            type = typeList[0];
            return null;
        default:
            // More than one match is reported as an error rather than choosing one, since the
            // caller can't tell which was meant.
            return new AmbiguousMatchException($"Multiple matches for type \"{name}\" (assemblies: {assemblyList.Count}, imported namespaces: {importedNamespaceList.Count})").SetErrorId("BriviNex.{3F9ABE54}");
    }
}

/// <summary>
/// Tries to find all types with the given name in the list of assemblies.
/// </summary>
/// <param name="assemblyList">List of assemblies.</param>
/// <param name="importedNamespaceList">List of imported namespaces.</param>
/// <param name="name">Name of the type to find.</param>
/// <param name="typeList">List of types (returned).</param>
/// <returns>Exception, or <b>null</b> on success.</returns>
[CanBeNull]
public static Exception TryFindTypes([ItemNotNull, NotNull] IReadOnlyList<Assembly> assemblyList,
    [ItemNotNull, NotNull] IReadOnlyList<string> importedNamespaceList, [NotNull] string name, [ItemNotNull, CanBeNull] out List<Type> typeList)
{
    Always.RequiresAllNotNull(assemblyList);
    Always.RequiresAllNotNull(importedNamespaceList);
    Always.RequiresNotNull(name);

    typeList = null;

    // Go through all the assemblies and find all the types
    List<Type> list = [];
    foreach (var assembly in assemblyList)
    {
        List<Type> assemblyTypeList;
        // The first assembly that fails ends the search; types collected from earlier assemblies
        // are dropped and typeList stays null.
        var exception = AssemblyExtension.TryFindTypes(assembly, importedNamespaceList, name, out assemblyTypeList);
        if (exception is not null)
        {
            return exception;
        }

        // Duplicates are kept, so the same type reached by two imported namespaces counts as two
        // matches in TryFindSingleType.
        list.AddRange(assemblyTypeList);
    }

    typeList = list;
    return null;
}

/// <summary>
/// Tries to load the specified assembly, using the assembly string.
/// </summary>
/// <param name="assemblyString">Assembly string, such as one as returned by <see cref="Type.AssemblyQualifiedName"/>.</param>
/// <param name="reflectionOnly">Whether the assembly should be loaded for Reflection only.</param>
/// <param name="assembly">Assembly (returned).</param>
/// <returns>Exception on error, otherwise <b>null</b>.</returns>
[CanBeNull]
public static Exception TryLoad([NotNull] string assemblyString, bool reflectionOnly, [CanBeNull] out Assembly assembly)
{
    Always.RequiresNotNull(assemblyString);
    Always.Requires(!string.IsNullOrEmpty(assemblyString));

    // Always fails when reflectionOnly is true, without trying to load.
    if (reflectionOnly)
    {
        // .NET: AppDomain.ReflectionOnlyGetAssemblies() and AppDomain.ReflectionOnlyAssemblyResolve that were
        // both used to support Reflection-only loading are not present in .NET Core.
        assembly = null;
        return new PlatformNotSupportedException("Reflection-only loading is not supported.").SetErrorId("BriviNex.{D9DCBC5F}");
    }

    return TryLoad(assemblyString, out assembly);
}

/// <summary>
/// Tries to load the specified assembly, using the assembly string.
/// </summary>
/// <param name="assemblyString">Assembly string, such as one as returned by <see cref="Type.AssemblyQualifiedName"/>.</param>
/// <param name="assembly">Assembly (returned).</param>
/// <returns>Exception on error, otherwise <b>null</b>.</returns>
[CanBeNull]
public static Exception TryLoad([NotNull] string assemblyString, [CanBeNull] out Assembly assembly)
{
    Always.RequiresNotNull(assemblyString);
    Always.Requires(!string.IsNullOrEmpty(assemblyString));

    assembly = null;
    try
    {
        // Only file, load and image-format errors become a return value; anything else thrown by
        // Assembly.Load still propagates.
        assembly = Assembly.Load(assemblyString);
    }
    catch (FileNotFoundException exception)
    {
        return exception;
    }
    catch (FileLoadException exception)
    {
        return exception;
    }
    catch (BadImageFormatException exception)
    {
        return exception;
    }

    return null;
}

/// <summary>
/// Tries to load the specified assembly, using the path.
/// </summary>
/// <param name="path">Path.</param>
/// <param name="assembly">Assembly (returned).</param>
/// <returns>Exception on error, otherwise <b>null</b>.</returns>
[CanBeNull]
public static Exception TryLoadFile([NotNull] string path, [CanBeNull] out Assembly assembly)
{
    Always.RequiresNotNull(path);

    assembly = null;
    try
    {
        // Assembly.LoadFile rejects a relative path with ArgumentException, which is why that
        // exception is caught here and returned.
        assembly = Assembly.LoadFile(path);
    }
    catch (ArgumentException exception)
    {
        return exception;
    }
    catch (FileLoadException exception)
    {
        return exception;
    }
    catch (FileNotFoundException exception)
    {
        return exception;
    }
    catch (BadImageFormatException exception)
    {
        return exception;
    }

    return null;
}

/// <summary>
/// Tries to load the specified assembly, using the assembly string, for Reflection only.
/// </summary>
/// <param name="assemblyString">Assembly string, such as one as returned by <see cref="Type.AssemblyQualifiedName"/>.</param>
/// <param name="assembly">Assembly (returned).</param>
/// <returns>Exception on error, otherwise <b>null</b>.</returns>
[CanBeNull]
[Obsolete("Reflection-only loading is not supported")]
public static Exception TryReflectionOnlyLoad([NotNull] string assemblyString, [CanBeNull] out Assembly assembly)
{
    Always.RequiresNotNull(assemblyString);
    Always.Requires(!string.IsNullOrEmpty(assemblyString));

    assembly = null;
    try
    {
#pragma warning disable SYSLIB0018 // Type or member is obsolete
        // On .NET 8 this call throws PlatformNotSupportedException, so the last catch is what
        // callers normally get.
        assembly = Assembly.ReflectionOnlyLoad(assemblyString);
#pragma warning restore SYSLIB0018 // Type or member is obsolete
    }
    catch (FileNotFoundException exception)
    {
        return exception;
    }
    catch (FileLoadException exception)
    {
        return exception;
    }
    catch (BadImageFormatException exception)
    {
        return exception;
    }
    catch (PlatformNotSupportedException exception)
    {
        return exception;
    }

    return null;
}

/// <summary>
/// Finds the application assembly.
/// </summary>
/// <returns>
/// An assembly of the application, or <b>null</b>.
/// </returns>
[ThrowsNothing, CanBeNull]
private static Assembly FindApplicationAssembly()
{
    // First, try the entry assembly
    Assembly assembly = Assembly.GetEntryAssembly();
    if (assembly is null)
    {
        // Try walking the call stack instead.
        var stackFrames = new StackTrace(false).GetFrames();
        // Frames are walked from the innermost outward; the first one from a foreign, non-excluded
        // assembly wins.
        if (stackFrames is not null)
        {
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            for (int index = 0; index < stackFrames.Length; index++)
            {
                MethodBase method = stackFrames[index].GetMethod();
                if (method is not null)
                {
                    Type declaringType = method.DeclaringType;
                    if (declaringType is not null)
                    {
                        Assembly currentAssembly = declaringType.Assembly;
                        var currentAssemblyName = currentAssembly.GetName().Name;
                        // An assembly with no name is not excluded, so it can still be chosen.
                        if (currentAssemblyName is null || !IsExcludedApplicationAssemblyName(currentAssemblyName))
                        {
                            // Frames from this library are skipped, since it always sits on the
                            // stack while this runs.
                            if (!ReferenceEquals(currentAssembly, thisAssembly))
                            {
                                // Found it
                                assembly = currentAssembly;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    // If still not found, use an executing assembly
    if (assembly is null)
    {
        // Fallback is this library itself, which is always excluded below, so this path ends in
        // null.
        assembly = Assembly.GetExecutingAssembly();
    }

    // And only now remove the BriviNex assemblies
    var assemblyName = assembly.GetName().Name;
    // Exclusion is checked once more after all fallbacks, so an entry assembly named mscorlib or
    // BriviNex.* also gives null.
    if (assemblyName is not null && IsExcludedApplicationAssemblyName(assemblyName))
    {
        return null;
    }

    return assembly;
}

/// <summary>
/// Case-insensitive for both checks: mscorlib by lowering, the prefix by OrdinalIgnoreCase; the dot
/// in the prefix keeps a bare "BriviNex" name from matching.
/// </summary>
private static bool IsExcludedApplicationAssemblyName([NotNull] string name)
{
    return (name.ToLowerInvariant() == "mscorlib") || (name.StartsWith("BriviNex.", StringComparison.OrdinalIgnoreCase));
}

}

}
