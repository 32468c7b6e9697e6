using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Internal.Extensions;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Utilities;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Reflection.Extensions;

/// <summary>Provides extension methods for the <see cref="Assembly"/> type.</summary>
[ComVisible(false)]
public static class AssemblyExtension
{
    #region Assembly attribute accessors

    [CanBeNull]
    public static string GetAssemblyBranch([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string attributeValue = null;
        // inherit is false; the flag has no effect on assemblies, which have no base to inherit
        // from.
        var customAttribute = assembly.GetCustomAttributes(typeof(AssemblyBranchAttribute), false);
        // Exactly one attribute is required. Zero, or more than one, gives null instead of picking
        // one. The same rule holds for every accessor in this region.
        if (customAttribute.Length == 1)
            attributeValue = ((AssemblyBranchAttribute) customAttribute[0]).Branch;
        return attributeValue;
    }

    [CanBeNull]
    public static string GetAssemblyCompany([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string attributeValue = null;
        var customAttribute = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
        if (customAttribute.Length == 1)
            attributeValue = ((AssemblyCompanyAttribute) customAttribute[0]).Company;
        return attributeValue;
    }

    [CanBeNull]
    public static string GetAssemblyConfiguration([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string attributeValue = null;
        var customAttribute = assembly.GetCustomAttributes(typeof(AssemblyConfigurationAttribute), false);
        if (customAttribute.Length == 1)
            attributeValue = ((AssemblyConfigurationAttribute) customAttribute[0]).Configuration;
        return attributeValue;
    }

    [CanBeNull]
    public static string GetAssemblyCopyright([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string attributeValue = null;
        var customAttribute = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
        if (customAttribute.Length == 1)
            attributeValue = ((AssemblyCopyrightAttribute) customAttribute[0]).Copyright;
        return attributeValue;
    }

    [CanBeNull]
    public static string GetAssemblyCulture([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string attributeValue = null;
        var customAttribute = assembly.GetCustomAttributes(typeof(AssemblyCultureAttribute), false);
        if (customAttribute.Length == 1)
            attributeValue = ((AssemblyCultureAttribute) customAttribute[0]).Culture;
        return attributeValue;
    }

    [CanBeNull]
    public static string GetAssemblyDescription([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string attributeValue = null;
        var customAttribute = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
        if (customAttribute.Length == 1)
            attributeValue = ((AssemblyDescriptionAttribute) customAttribute[0]).Description;
        return attributeValue;
    }

    [CanBeNull]
    public static string GetAssemblyFileVersion([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string attributeValue = null;
        var customAttribute = assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
        if (customAttribute.Length == 1)
            attributeValue = ((AssemblyFileVersionAttribute) customAttribute[0]).Version;
        return attributeValue;
    }

    [CanBeNull]
    public static string GetAssemblyGuid([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string attributeValue = null;
        var customAttribute = assembly.GetCustomAttributes(typeof(GuidAttribute), false);
        if (customAttribute.Length == 1)
            attributeValue = ((GuidAttribute) customAttribute[0]).Value;
        return attributeValue;
    }

    [CanBeNull]
    public static string GetAssemblyInformationalVersion([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string attributeValue = null;
        var customAttribute = assembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);
        if (customAttribute.Length == 1)
            attributeValue = ((AssemblyInformationalVersionAttribute) customAttribute[0]).InformationalVersion;
        return attributeValue;
    }

    [CanBeNull]
    public static string GetAssemblyProduct([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string attributeValue = null;
        var customAttribute = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
        if (customAttribute.Length == 1)
            attributeValue = ((AssemblyProductAttribute) customAttribute[0]).Product;
        return attributeValue;
    }

    [CanBeNull]
    public static string GetAssemblyTitle([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string attributeValue = null;
        var customAttribute = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
        if (customAttribute.Length == 1)
            attributeValue = ((AssemblyTitleAttribute) customAttribute[0]).Title;
        return attributeValue;
    }

    [CanBeNull]
    public static string GetAssemblyTrademark([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string attributeValue = null;
        var customAttribute = assembly.GetCustomAttributes(typeof(AssemblyTrademarkAttribute), false);
        if (customAttribute.Length == 1)
            attributeValue = ((AssemblyTrademarkAttribute) customAttribute[0]).Trademark;
        return attributeValue;
    }

    [CanBeNull]
    [Obsolete("Do not use - does not work.")]
    public static string GetAssemblyVersion([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string attributeValue = null;
        var customAttribute = assembly.GetCustomAttributes(typeof(AssemblyVersionAttribute), false);
        if (customAttribute.Length == 1)
            attributeValue = ((AssemblyVersionAttribute) customAttribute[0]).Version;
        return attributeValue;
    }


    #endregion


    //
    // Misc
    //

    #region Miscellaneous methods

    [ItemNotNull]
    [NotNull]
    public static Type[] GetAssignableExportedTypes([NotNull] this Assembly assembly, [NotNull] Type c)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(c, nameof(c));

        // IsAssignableFrom also matches the type c itself when c is exported, and matches any
        // class or interface that derives from or implements it.
        return assembly.GetExportedTypes().Where(c.IsAssignableFrom).ToArray();
    }

    [NotNull]
    public static string GetBanner([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        // GetCustomAttribute<T> throws AmbiguousMatchException if an attribute appears more than
        // once. The accessor methods above instead return null in that case.
        AssemblyTrademarkAttribute trademarkAttribute = assembly.GetCustomAttribute<AssemblyTrademarkAttribute>();
        AssemblyTitleAttribute titleAttribute = assembly.GetCustomAttribute<AssemblyTitleAttribute>();
        AssemblyFileVersionAttribute fileVersionAttribute = assembly.GetCustomAttribute<AssemblyFileVersionAttribute>();

        string trademarkText = trademarkAttribute?.Trademark;
        string titleText = titleAttribute?.Title;
        string fileVersionText = fileVersionAttribute?.Version;
        string banner = "";
        // The trademark is optional and adds its own trailing space. The title and version are
        // always joined, so a missing title or version still leaves the separating space. For
        // example, with nothing set the banner is " ".
        if (!string.IsNullOrEmpty(trademarkText))
            banner += trademarkText + " ";
        banner += titleText + " " + fileVersionText;

        return banner;
    }

    [Throws(typeof(ArgumentNullException))]
    public static DateTime GetFileCreationTimeUtc([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        // An empty or null location means there is no file to inspect, so DateTime.MinValue is
        // returned instead of passing "" to the file utility.
        string location = assembly.SafeGetLocation();
        return string.IsNullOrEmpty(location)
            ? DateTime.MinValue
            : FileUtilities.SafeGetCreationTimeUtc(location);
    }

    [CanBeNull]
    public static Internal.ILegalInfoProvider GetLegalInfoProvider([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        Internal.ILegalInfoProvider legalInfoProvider = null;
        SoftwareInformationAttribute attribute = assembly.GetCustomAttribute<SoftwareInformationAttribute>();
        // TryCreateInstance returns an exception on failure, so null means success. The assembly
        // is passed as the single constructor argument. A created object that does not implement
        // the provider interface also yields null through "as".
        if ((attribute != null) && (UniversalObjectActivator.Instance.TryCreateInstance(attribute.ProviderTypeName, new object[] { assembly }, out object result) == null))
            legalInfoProvider = result as Internal.ILegalInfoProvider;
        return legalInfoProvider;
    }

    [Throws(typeof(ArgumentNullException))]
    public static uint GetLinkerTimestampUInt32([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string location = assembly.SafeGetLocation();
        // Assemblies loaded from a byte array or a single-file bundle have an empty Location, and
        // SafeGetLocation gives null when Location is not supported. Both cases return 0 without
        // touching the file system.
        if (string.IsNullOrEmpty(location))
            return default;

        try
        {
            // Every failure, including InvalidDataException for a short or malformed header,
            // becomes 0. Callers cannot tell a missing timestamp from a failed read.
            return GetLinkerTimestampUInt32(location);
        }
        catch (Exception)
        {
            return default;
        }
    }

    [Throws(typeof(ArgumentNullException))]
    public static DateTime GetLinkerTimestampUtc([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        string location = assembly.SafeGetLocation();
        // Same rule as the UInt32 variant, but with DateTime.MinValue as the "unknown" value,
        // which also matches GetFileCreationTimeUtc.
        if (string.IsNullOrEmpty(location))
            return DateTime.MinValue;

        try
        {
            return GetLinkerTimestampUtc(location);
        }
        catch (Exception)
        {
            return DateTime.MinValue;
        }
    }

    [ItemNotNull]
    [NotNull]
    public static Type[] GetPublicTypes([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        // GetTypes throws ReflectionTypeLoadException if any type fails to load, and unlike
        // SafeGetExportedTypes that is not caught here. IsPublic excludes nested types, even
        // public ones.
        return assembly.GetTypes().Where(type => type.IsPublic).ToArray();
    }

    [NotNull]
    public static Uri MakeNetResourceUri([NotNull] this Assembly assembly, [NotNull] string resourceNameOrPattern)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(resourceNameOrPattern, nameof(resourceNameOrPattern));

        return UriUtilities.MakeNetResourceUri(assembly.FullName, resourceNameOrPattern);
    }

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static T SafeGetCustomAttribute<T>([NotNull] this Assembly assembly)
        where T : Attribute
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        // The Try method returns an exception on failure, so a non-null exception gives
        // default(T). A missing attribute gives null as well, so the two cases cannot be told
        // apart.
        return assembly.TryGetCustomAttribute<T>(out var result) != null
            ? default(T)
            : result;
    }

    [NotNull]
    public static IEnumerable<T> SafeGetCustomAttributes<T>([NotNull] this Assembly assembly)
        where T : Attribute
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        // Failure gives an empty sequence instead of null. This keeps the [NotNull] promise, and
        // callers can enumerate the result without a null check.
        return assembly.TryGetCustomAttributes<T>(out var result) == null
            ? result
            : Array.Empty<T>();
    }

    [ItemNotNull]
    [NotNull]
    public static Type[] SafeGetExportedTypes([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        try
        {
            // GetExportedTypes can fail when dependencies cannot be loaded. Every such failure is
            // reduced to an empty array, so a partial result is never returned.
            return assembly.GetExportedTypes();
        }
        catch (Exception)
        {
            return Type.EmptyTypes;
        }
    }

    [CanBeNull]
    public static string SafeGetLocation([NotNull] this Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        try
        {
            // Location can throw NotSupportedException for some dynamic assemblies. Only that
            // exception is turned into null, and any other exception propagates.
            return assembly.Location;
        }
        catch (NotSupportedException)
        {
            return default;
        }
    }

    [CanBeNull]
    public static Type SafeGetType([NotNull] this Assembly assembly, [NotNull] string typeName)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(typeName, nameof(typeName));

        // Any exception caught by TryGetType gives null, just like a type that does not exist.
        return assembly.TryGetType(typeName, out var result) == null
            ? result
            : null;
    }

    /// <summary>Attempts to find a single manifest resource by a name or a pattern.</summary>
    /// <param name="assembly">Assembly to use.</param>
    /// <param name="nameOrPattern">Name or pattern to find. When this is a pattern, "?" means any character (zero
    ///    or more) and "*" means any character except period (zero or more).</param>
    /// <param name="nameFound">Name of the resource found, or <c>null</c> if not found.</param>
    /// <returns>
    ///   The exception that prevented successful operation; <c>null</c> if operation successful.
    /// </returns>
    [CanBeNull]
    public static Exception TryFindSingleManifestResource
    (
        [NotNull] this Assembly assembly, [NotNull] string nameOrPattern, [CanBeNull] out string nameFound
    )
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(nameOrPattern, nameof(nameOrPattern));

        nameFound = null;

        if (nameOrPattern.IsPattern())
        {
            foreach (string name in assembly.GetManifestResourceNames())
            {
                if (name.MatchPattern(nameOrPattern))
                {
                    if (nameFound == null)
                    {
                        nameFound = name;
                    }
                    else
                    {
                        // A pattern must match exactly one resource. On the second match the scan
                        // stops and reports both names, so at most two names appear in the message
                        // even when more resources match.
                        AmbiguousMatchException exception = new AmbiguousMatchException(
                            $"More than one manifest resource found matching pattern \"{nameOrPattern}\" in assembly \"{assembly}\". Resource names: \"{nameFound}\", \"{name}\".")
                            .SetErrorId("BriviNex.{FF661CAE}");
                        // nameFound is cleared so a caller who checks only the out value, and not
                        // the returned exception, never uses one of the ambiguous names.
                        nameFound = null;
                        return exception;
                    }
                }
            }
            // No match is not an error. The result is null with a null exception, which callers
            // must treat as "not found".
            return null;
        }

        // A literal name is compared exactly and case-sensitively against the resource list. An
        // empty string never matches a real resource, so it simply yields null.
        if (assembly.GetManifestResourceNames().Contains(nameOrPattern))
            nameFound = nameOrPattern;
        return null;
    }

    /// <summary>
    /// Attempts to get all the types that are defined in this assembly, either with the specified name as a full name,
    /// or in one of the specified namespaces and matching the specified name.
    /// </summary>
    /// <param name="assembly">Assembly to use.</param>
    /// <param name="namespaceList">List of namespaces.</param>
    /// <param name="name">The name of the type to match. For example, this could be <c>List`1</c>.</param>
    /// <param name="typeList">
    ///   Output. The types found.
    ///   Could be an empty list if no types of that name were found.
    ///   The type with the full name comes first, followed by the types in the order of the <paramref name="namespaceList"/>.
    /// </param>
    /// <returns>
    ///   The exception that prevented successful operation; <c>null</c> if operation successful.
    /// </returns>
    [CanBeNull]
    public static Exception TryFindTypes
    (
        [NotNull] this Assembly assembly,
        [ItemNotNull][NotNull] IReadOnlyList<string> namespaceList, [NotNull] string name, [CanBeNull][ItemNotNull] out List<Type> typeList)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresAllNotNull(namespaceList, nameof(namespaceList));
        Always.RequiresNotNull(name, nameof(name));

        typeList = null;

        List<Type> foundTypeList = new List<Type>();

        // Full specification shall be tried first
        string fullName = name;
        // Order of the output list: the bare name first, then one candidate per namespace in list
        // order. For example, name "List`1" with namespaces ["A", "B"] tries "List`1", "A.List`1"
        // and "B.List`1".
        foreach (string typeFullName in EnumerableUtilities.One(fullName).Concat(namespaceList.Select(@namespace => @namespace + "." + name)))
        {
            // throwOnError is false, so a missing type gives null and is skipped. Only the
            // exceptions TryGetType catches abort the whole search, and then typeList stays null
            // instead of returning a partial list.
            Exception exception = assembly.TryGetType(typeFullName, false, out Type type);
            if (exception != null)
                return exception;
            if (type != null)
                foundTypeList.Add(type);
        }
        // Duplicates are possible if the namespace list repeats an entry or if the bare name
        // equals a prefixed one. No de-duplication is done.
        typeList = foundTypeList;
        return null;
    }

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryGetCustomAttribute<T>([NotNull] this Assembly assembly, [CanBeNull] out T result)
        where T : Attribute
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        result = default;

        try
        {
            result = assembly.GetCustomAttribute<T>();
        }
        catch (Exception exception)
        {
            return exception;
        }
        return null;
    }

    [CanBeNull]
    public static Exception TryGetCustomAttributes<T>([NotNull] this Assembly assembly, [CanBeNull] out IEnumerable<T> result)
        where T : Attribute
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        result = null;

        try
        {
            result = assembly.GetCustomAttributes<T>();
        }
        catch (Exception exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>Returns information about the specified manifest resource in this assembly.</summary>
    /// <param name="assembly">Assembly to use.</param>
    /// <param name="resourceName">The top-level namespace and the class name of the embedded resource. For example, if your
    /// namespace is <c>MyApplication</c> and your resource is in the folder <c>Images</c> and named
    /// <c>logo.gif</c>, your <c>resourceName</c> would be <c>MyApplication.Images.logo.gif</c>.</param>
    /// <param name="manifestResourceInfo">Information about the resource, or <c>null</c> if the resource could not be found.</param>
    /// <returns>
    ///   The exception that prevented successful operation; <c>null</c> if operation successful.
    /// </returns>
    [CanBeNull]
    public static Exception TryGetManifestResourceInfo
    (
        [NotNull] this Assembly assembly, [NotNull] string resourceName, [CanBeNull] out ManifestResourceInfo manifestResourceInfo)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(resourceName, nameof(resourceName));
        // The empty string is rejected with ArgumentOutOfRangeException after the null check, so a
        // null and an empty name raise different exception types.
        Always.Requires<ArgumentOutOfRangeException>(!string.IsNullOrEmpty(resourceName), nameof(resourceName));

        // A missing resource gives a null info object with a null exception. No failure is
        // returned, so any exception GetManifestResourceInfo throws propagates to the caller.
        manifestResourceInfo = assembly.GetManifestResourceInfo(resourceName);
        return null;
    }

    /// <summary>Loads the specified manifest resource from an assembly with the current culture.</summary>
    /// <param name="assembly">Assembly to use.</param>
    /// <param name="name">The case-sensitive name of the manifest resource being requested.</param>
    /// <param name="stream">The loaded stream, or <c>null</c> if the resource could not be loaded.</param>
    /// <returns>
    ///   The exception that prevented successful operation; <c>null</c> if operation successful.
    /// </returns>
    [CanBeNull]
    public static Exception TryGetManifestResourceStream([NotNull] this Assembly assembly, [NotNull] string name, [CanBeNull] out Stream stream)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(name, nameof(name));

        stream = null;
        try
        {
            // Only load and image errors are converted to a returned exception, and a missing
            // resource gives a null stream. Other exceptions propagate. The caller owns and must
            // dispose the stream.
            stream = assembly.GetManifestResourceStream(name);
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
        catch (NotImplementedException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>Loads the specified manifest resource, scoped by the namespace of a specified type.</summary>
    /// <param name="assembly">Assembly to use.</param>
    /// <param name="type">A type whose namespace is used to scope the manifest resource name.</param>
    /// <param name="name">The case-sensitive name of the manifest resource being requested.</param>
    /// <param name="stream">The loaded stream, or <c>null</c> if the resource could not be loaded.</param>
    /// <returns>
    ///   The exception that prevented successful operation; <c>null</c> if operation successful.
    /// </returns>
    [CanBeNull]
    public static Exception TryGetManifestResourceStream([NotNull] this Assembly assembly, [NotNull] Type type, [NotNull] string name, [CanBeNull] out Stream stream)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresNotNull(name, nameof(name));

        stream = null;
        try
        {
            // The type's namespace prefixes the name. For example, type A.B.C with name "x.png"
            // looks up "A.B.x.png".
            stream = assembly.GetManifestResourceStream(type, name);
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
        catch (NotImplementedException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>Attempts to find a single manifest resource by a name or a pattern, and load the specified manifest
    ///   resource from an assembly with the current culture.
    /// </summary>
    /// <param name="assembly">Assembly to use.</param>
    /// <param name="nameOrPattern">Name or pattern to find. When this is a pattern, "?" means any character (zero
    ///    or more) and "*" means any character except period (zero or more).</param>
    /// <param name="stream">The loaded stream, or <c>null</c> if the resource could not be loaded.</param>
    /// <returns>
    ///   The exception that prevented successful operation; <c>null</c> if operation successful.
    /// </returns>
    [CanBeNull]
    public static Exception TryGetSingleManifestResourceStream([NotNull] this Assembly assembly, [NotNull] string nameOrPattern, [CanBeNull] out Stream stream)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(nameOrPattern, nameof(nameOrPattern));

        stream = null;

        Exception exception = assembly.TryFindSingleManifestResource(nameOrPattern, out string resourceName);
        if (exception != null)
            return exception;
        // A null name with no exception means "not found". In that case stream stays null and null
        // is returned instead of calling GetManifestResourceStream with null.
        if (resourceName == null)
            return null;
        // The name passed on has already been confirmed against GetManifestResourceNames, so a
        // null stream here would come from loading and not from lookup.
        return assembly.TryGetManifestResourceStream(resourceName, out stream);
    }

    /// <summary>Gets the type with the specified name from this assembly.</summary>
    /// <param name="assembly">Assembly to use.</param>
    /// <param name="typeName">The case-sensitive fully qualified name of the type.</param>
    /// <param name="type">The loaded type, or <c>null</c> if the type could not be loaded.</param>
    /// <returns>
    ///   The exception that prevented successful operation; <c>null</c> if operation successful.
    /// </returns>
    [CanBeNull]
    public static Exception TryGetType([NotNull] this Assembly assembly, [NotNull] string typeName, [CanBeNull] out Type type)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(typeName, nameof(typeName));

        type = null;
        try
        {
            // Only the listed exception types are turned into return values. FileNotFoundException
            // is caught before its base IOException so that it is returned as the more specific
            // type.
            type = assembly.GetType(typeName);
        }
        catch (ArgumentException exception)
        {
            return exception;
        }
        catch (TypeLoadException exception)
        {
            return exception;
        }
        catch (FileNotFoundException exception)
        {
            return exception;
        }
        catch (IOException exception)
        {
            return exception;
        }
        catch (BadImageFormatException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>Gets the type with the specified name from this assembly.</summary>
    /// <param name="assembly">Assembly to use.</param>
    /// <param name="typeName">The case-sensitive fully qualified name of the type.</param>
    /// <param name="throwOnError">True to throw an exception if the type cannot be found; false to return <c>null</c>.
    /// Setting throwOnError to true does not guarantee an exception will be thrown in all error conditions.</param>
    /// <param name="type">The loaded type, or <c>null</c> if the type could not be loaded.</param>
    /// <returns>
    ///   The exception that prevented successful operation; <c>null</c> if operation successful.
    /// </returns>
    [CanBeNull]
    public static Exception TryGetType([NotNull] this Assembly assembly, [NotNull] string typeName, bool throwOnError, [CanBeNull] out Type type)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(typeName, nameof(typeName));

        type = null;
        try
        {
            // Even with throwOnError true, the exceptions below are caught and returned instead of
            // thrown.
            type = assembly.GetType(typeName, throwOnError);
        }
        catch (ArgumentException exception)
        {
            return exception;
        }
        catch (TypeLoadException exception)
        {
            return exception;
        }
        catch (FileNotFoundException exception)
        {
            return exception;
        }
        catch (IOException exception)
        {
            return exception;
        }
        catch (BadImageFormatException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>Gets the type with the specified name from this assembly.</summary>
    /// <param name="assembly">Assembly to use.</param>
    /// <param name="typeName">The case-sensitive or case-insensitive fully qualified name of the type.</param>
    /// <param name="throwOnError">True to throw an exception if the type cannot be found; false to return <c>null</c>.
    /// Setting throwOnError to true does not guarantee an exception will be thrown in all error conditions.</param>
    /// <param name="ignoreCase">True to specify a case-insensitive search for the type specified by <paramref name="typeName"/>; false to specify a case-sensitive search for the type specified by <paramref name="typeName"/>.</param>
    /// <param name="type">The loaded type, or <c>null</c> if the type could not be loaded.</param>
    /// <returns>
    ///   The exception that prevented successful operation; <c>null</c> if operation successful.
    /// </returns>
    [CanBeNull]
    public static Exception TryGetType([NotNull] this Assembly assembly, [NotNull] string typeName, bool throwOnError, bool ignoreCase, [CanBeNull] out Type type)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(typeName, nameof(typeName));

        type = null;
        try
        {
            // With ignoreCase true and several types differing only by case, which type is
            // returned is decided by the runtime.
            type = assembly.GetType(typeName, throwOnError, ignoreCase);
        }
        catch (ArgumentException exception)
        {
            return exception;
        }
        catch (TypeLoadException exception)
        {
            return exception;
        }
        catch (FileNotFoundException exception)
        {
            return exception;
        }
        catch (IOException exception)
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
    /// Creates an instance of the type, specified by its name, defined in this assembly.
    /// The type must have a constructor with no parameters.
    /// </summary>
    /// <typeparam name="T">The expected type of the instance.</typeparam>
    /// <param name="assembly">Assembly to use.</param>
    /// <param name="typeName">The name of the type to be created. This type name should be fully qualified with the complete namespace hierarchy.</param>
    /// <returns>
    /// A new instance of the specified type.
    /// </returns>
    /// <exception cref="System.TypeLoadException"><paramref name="typeName" /> could not be found.</exception>
    /// <exception cref="System.ArgumentNullException"><paramref name="typeName" /> is <c>null</c>.</exception>
    [NotNull]
    public static T TypedCreateInstance<T>([NotNull] this Assembly assembly, [NotNull] string typeName)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(typeName, nameof(typeName));

        // This delegates with a case-sensitive search.
        return TypedCreateInstance<T>(assembly, typeName, false);
    }

    /// <summary>
    /// Creates an instance of the type, specified by its name, defined in this assembly, optionally searching for
    /// the type name without regard to case.
    /// The type must have a constructor with no parameters.
    /// </summary>
    /// <typeparam name="T">The expected type of the instance.</typeparam>
    /// <param name="assembly">The assembly to use.</param>
    /// <param name="typeName">The name of the type to be created. This type name can be fully qualified with the complete namespace hierarchy.</param>
    /// <param name="ignoreCase"><c>true</c> to perform a case-insensitive search for <paramref name="typeName" />; otherwise, <c>false</c>.</param>
    /// <returns>
    /// A new instance of the specified type.
    /// </returns>
    /// <exception cref="System.TypeLoadException"><paramref name="typeName" /> could not be found.</exception>
    /// <exception cref="System.ArgumentNullException"><paramref name="typeName" /> is <c>null</c>.</exception>
    [NotNull]
    public static T TypedCreateInstance<T>([NotNull] this Assembly assembly, [NotNull] string typeName, bool ignoreCase)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(typeName, nameof(typeName));

        // A null result means the type name was not found, which is reported as TypeLoadException.
        // A missing parameterless constructor surfaces from CreateInstance as its own exception.
        object instance = assembly.CreateInstance(typeName, ignoreCase);
        if (instance == null)
            throw new TypeLoadException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                Resource1.AssemblyExtension_SafeCreateInstance_TypeLoadFailure, typeName, assembly))
                .SetErrorId("BriviNex.{AC4FE2AC}");

        // The direct cast throws InvalidCastException when the instance is not a T. A non-null
        // object never casts to null, so the check below can only fire for types where the cast
        // yields default.
        T result = (T)instance;
        if (result == null)
            throw new InvalidOperationException().SetErrorId("BriviNex.{82704A92}");
        return result;
    }

    /// <summary>
    /// Creates an instance of the type, specified by its name and the specified binder, using that binder's default
    /// culture, that is defined in this assembly, with the specified activation attribute array.
    /// </summary>
    /// <typeparam name="T">The expected type of the instance.</typeparam>
    /// <param name="assembly">The assembly to use.</param>
    /// <param name="typeName">The name of the type to be created. This type name can be fully qualified with the complete namespace hierarchy.</param>
    /// <param name="ignoreCase"><c>true</c> to perform a case-insensitive search for <paramref name="typeName" />; otherwise, <c>false</c>.</param>
    /// <param name="bindingAttr">A mask that affects the way in which the search for the type is conducted. The value is a combination of zero or more bit flags from <see cref="System.Reflection.BindingFlags" />.</param>
    /// <param name="binder">An object that enables the binding, coercion of argument types, invocation of members, and retrieval of <c>MemberInfo</c> objects using reflection. When binder is null, the default binder is used. See <see cref="System.Reflection.Binder" />.</param>
    /// <param name="args">An array of arguments that match in number, order, and type the parameters of the constructor to invoke. If args is an empty array -or- null, the constructor that takes no parameters (the default constructor) is invoked.</param>
    /// <param name="culture">Culture-specific information that governs the coercion of <paramref name="args" /> to the formal types declared for the type constructor. If culture is <c>null</c>, the <see cref="System.Globalization.CultureInfo" /> for the current thread is used.</param>
    /// <param name="activationAttributes">An array of one or more attributes that can participate in activation.</param>
    /// <returns>
    /// A new instance of the specified type.
    /// </returns>
    /// <exception cref="System.TypeLoadException"><paramref name="typeName" /> could not be found.</exception>
    /// <exception cref="System.ArgumentNullException"><paramref name="typeName" /> is <c>null</c>.</exception>
    [NotNull]
    public static T TypedCreateInstance<T>([NotNull] this Assembly assembly, [NotNull] string typeName,
        bool ignoreCase, System.Reflection.BindingFlags bindingAttr, [CanBeNull] System.Reflection.Binder binder,
        [CanBeNull] [ItemCanBeNull] object[] args, [CanBeNull] System.Globalization.CultureInfo culture,
        [CanBeNull] [ItemNotNull] object[] activationAttributes)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(typeName, nameof(typeName));
        Always.RequiresNullOrAllNotNull(activationAttributes, nameof(activationAttributes));

        // A null or empty args array selects the parameterless constructor. A null culture uses
        // the current thread's culture.
        object instance = assembly.CreateInstance(typeName, ignoreCase, bindingAttr, binder, args, culture,
            activationAttributes);
        // The error text and the error id differ from the two-argument overload, so the two
        // failures can be told apart.
        if (instance == null)
            throw new TypeLoadException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                Resource1.AssemblyExtension_SafeCreateInstance_TypeLoadFailure, typeName, assembly))
                .SetErrorId("BriviNex.{ABE84AB0}");

        T result = (T)instance;
        if (result == null)
            throw new InvalidOperationException().SetErrorId("BriviNex.{55F5ED52}");
        return result;
    }

    #endregion

    #region Private methods

    /// <summary>Gets the linker timestamp from an assembly.</summary>
    /// <param name="filePath">The file path of the assembly.</param>
    /// <returns>Linker timestamp as the number of seconds from the epoch of January 1, 1970 (midnight UTC/GMT).</returns>
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(InvalidDataException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    private static uint GetLinkerTimestampUInt32([NotNull] string filePath)
    {
        // A fixed 2048-byte buffer is read once. The DOS header and the start of the COFF header
        // are expected to lie in this first block, and the check below rejects files where they do
        // not.
        byte[] assemblyData = new byte[2048];
        // FileShare.ReadWrite lets the file be opened even while another process holds it open for
        // writing, such as the loaded assembly itself.
        using (FileStream assemblyFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            // Read header data (more than enough)
            int bytesRead = assemblyFileStream.Read(assemblyData, 0, assemblyData.Length);
            // Fewer than 64 bytes cannot contain the 4-byte pointer at offset 60, so reading it
            // would run past the data.
            if (bytesRead < 64)
                throw new InvalidDataException("Cannot read linker timestamp from Portable Executable (PE) file, the file is not long enough to contain the header position.")
                    .SetErrorId("BriviNex.{666C43E4}");
        }

        // Offset 60 (0x3C) in the DOS header holds the 32-bit file offset of the PE signature.
        // This is why at least 64 bytes must have been read before this point.
        uint signatureLocationIndex = BitConverter.ToUInt32(assemblyData, 60);

        // When code gets here, we know that the read is done using 'using' statement on assemblyFileStream.
        if (signatureLocationIndex + 8 + sizeof(int) > assemblyData.Length)
        {
            throw new InvalidDataException("Cannot read linker timestamp from Portable Executable (PE) file, the file is not long enough to contain the timestamp.")
                .SetErrorId("BriviNex.{9B62150A}");
        }

        // The value returned is the four-byte COFF TimeDateStamp. It sits 8 bytes past the start
        // of the "PE\0\0" signature: 4 bytes of signature, then 2 bytes of Machine and 2 bytes of
        // NumberOfSections. For example, a signature at 128 puts the timestamp at bytes 136 to
        // 139.
        return BitConverter.ToUInt32(assemblyData, (int)signatureLocationIndex + 8);
    }

    /// <summary>Gets the linker timestamp from an assembly.</summary>
    /// <param name="filePath">The file path of the assembly.</param>
    /// <returns>Linker timestamp.</returns>
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(InvalidDataException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    private static DateTime GetLinkerTimestampUtc([NotNull] string filePath)
    {
        // Exceptions from the file read and header checks pass straight through. The public
        // overload catches them and maps every failure to DateTime.MinValue.
        uint linkerTimestampUInt32 = GetLinkerTimestampUInt32(filePath);

        // unix time (seconds since 1970-01-01)
        DateTime datetime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // The stamp is read as unsigned, so it can only move forward from 1970. The largest value,
        // 4294967295 seconds, lands in the year 2106, and AddSeconds cannot overflow for any uint.
        return datetime.AddSeconds(linkerTimestampUInt32);
    }

    #endregion
}
