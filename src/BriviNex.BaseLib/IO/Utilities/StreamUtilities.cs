using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Reflection.Utilities;

#pragma warning disable 618

namespace BriviNex.BaseLib.IO.Utilities
{
    /// <summary>
    /// Provides Stream-related utilities.
    /// </summary> 
    [ComVisible(false)]
    public static class StreamUtilities
    {
        ////////////////////////////////////////
        // ContentEquals
        /////////////////////////////////////////

        /// <summary>
        /// Returns boolean value indicating whether the specified streams have equal content.
        /// </summary>
        /// <param name="first">
        /// First stream.
        /// </param> 
        /// <param name="second">
        /// Second stream.
        /// </param> 
        /// <seealso cref="StreamExtension.BytesAreEqual(Stream, Stream)"/>
        public static bool ContentEquals(Stream? first, Stream? second)
        {
            // Two null streams count as equal content, while one null and one non-null stream are
            // unequal. The byte comparison is reached only when both streams are present.
            if ((first == null) && (second == null))
                return true;
            if ((first == null) || (second == null))
                return false;

            // The comparison is delegated entirely to BytesAreEqual, so how far each stream is
            // read and where its position is left depend on that method.
            return first.BytesAreEqual(second);
        }

        ////////////////////////////////////////
        // GetFromManagedResource
        /////////////////////////////////////////

        /// <summary>
        /// Returns a <see cref="Stream"/> object that represents the managed resource that is identified by the specified URI.
        /// </summary>
        /// <param name="uri">
        /// The URI of the managed resource.
        /// </param> 
        public static Stream? GetFromManagedResource(Uri uri)
        {
            Always.RequiresNotNull(uri, "uri");
            // The single-argument form always loads with reflectionOnlyLoad set to true.
            return GetFromManagedResource(uri, true);
        }

        /// <overloads>
        /// Returns a <see cref="Stream"/> object that represents the managed resource.
        /// </overloads>
        /// 
        /// <summary>
        /// Returns a <see cref="Stream"/> object that represents the managed resource that is identified by the specified URI.
        /// </summary>
        /// <param name="uri">
        /// The URI of the managed resource.
        /// </param> 
        /// <param name="reflectionOnlyLoad">
        /// If <b>true</b> then the assembly will be loaded using the <see cref="Assembly.ReflectionOnlyLoad(string)"/>
        /// method, otherwise it will be loaded using the <see cref="Assembly.Load(string)"/> method.
        /// </param> 
        public static Stream? GetFromManagedResource(Uri uri, bool reflectionOnlyLoad)
        {
            Always.RequiresNotNull(uri, "uri");

            // This is the throwing wrapper over the Try form: any returned exception is rethrown
            // here, and otherwise the stream is returned, which may still be null.
            Exception? exception = TryGetFromManagedResource(uri, reflectionOnlyLoad, out Stream? stream);
            if (exception != null)
                throw exception;
            return stream;
        }

        /// <summary>
        /// Returns a <see cref="Stream"/> object that represents a single manifest resource embedded in the specified assembly.
        /// </summary>
        /// <param name="assemblyName">
        /// Assembly name, a string that denotes the identity of the assembly "as required for assembly binding". 
        /// See <see cref="Assembly.Load(string)"/> method for details.
        /// This method allows loading assemblies from any location using the "fusion" while
        /// <see cref="Assembly.GetManifestResourceStream(string)"/> won't allow it.
        /// </param> 
        /// <param name="resourceNameOrPattern">
        /// Resource name, or if <paramref name="resourceNameOrPattern"/> contains asterisk, resource name pattern
        /// matching the wildcard. Matching is case-insensitive and is modeled after the behavior of the
        /// "?ResourceName?" parameter of the FindManifestResource method of assembly code base emitters (csc.exe,
        /// vbc.exe), which may cause unexpected issues - for example, the string "MyText.txt" may produce a match
        /// against a resource named "MyText.txtz". Be careful when using asterisk to avoid such unexpected matches.
        /// <para>
        /// Specify a name in a namespace as for example "MyNamespace.MyResourceName" .
        /// </para></param> 
        /// <exception cref="OverflowException">
        /// There is more than one resource with the matching name.
        /// </exception> 
        /// <exception cref="ArgumentException">
        /// The specified resource is present, but it is embedded in a different assembly,
        /// or it is not a single embedded manifest resource (for example, it may be a file rather
        /// than a resource).
        /// </exception> 
        /// <exception cref="ArgumentNullException">
        /// <i>assemblyName</i> is <b>null</b>.
        /// <para>- or -</para>
        /// <para>
        /// <i>resourceNameOrPattern</i> is <b>null</b>.
        /// </para>
        /// </exception> 
        /// <exception cref="FileNotFoundException">
        /// If <i>assemblyName</i> is <b>null</b> or an empty string, or if <i>assemblyName</i> cannot be found.
        /// </exception> 
        /// <exception cref="BadImageFormatException">
        /// If <i>assemblyName</i> is not a valid assembly.
        /// </exception> 
        /// <exception cref="FileLoadException">
        /// If <i>assemblyName</i> was found, but could not be loaded.
        /// </exception> 
        public static Exception? TryGetSingleManifestResourceStream(string assemblyName, string resourceNameOrPattern, out Stream? stream)
        {
            Always.RequiresNotNull(assemblyName, "assemblyName");
            Always.RequiresNotNull(resourceNameOrPattern, "resourceNameOrPattern");

            // This overload, like the other short forms, defaults reflectionOnlyLoad to true.
            return TryGetSingleManifestResourceStream(assemblyName, resourceNameOrPattern, true, out stream);
        }

        /// <summary>
        /// Returns a <see cref="Stream"/> object that represents a single manifest resource embedded in the specified assembly.
        /// </summary>
        /// <param name="assemblyName">
        /// Assembly name, a string that denotes the identity of the assembly "as required for assembly binding". 
        /// See <see cref="Assembly.Load(string)"/> method for details.
        /// This method allows loading assemblies from any location using the "fusion" while
        /// <see cref="Assembly.GetManifestResourceStream(string)"/> won't allow it.
        /// </param> 
        /// <param name="resourceNameOrPattern">
        /// Resource name, or if <paramref name="resourceNameOrPattern"/> contains asterisk, resource name pattern
        /// matching the wildcard. Matching is case-insensitive and is modeled after the behavior of the
        /// "?ResourceName?" parameter of the FindManifestResource method of assembly code base emitters (csc.exe,
        /// vbc.exe), which may cause unexpected issues - for example, the string "MyText.txt" may produce a match
        /// against a resource named "MyText.txtz". Be careful when using asterisk to avoid such unexpected matches.
        /// <para>
        /// Specify a name in a namespace as for example "MyNamespace.MyResourceName" .
        /// </para></param> 
        /// <param name="reflectionOnlyLoad">
        /// If <b>true</b> then the assembly will be loaded using the <see cref="Assembly.ReflectionOnlyLoad(string)"/>
        /// method, otherwise it will be loaded using the <see cref="Assembly.Load(string)"/> method.
        /// </param> 
        /// <exception cref="OverflowException">
        /// There is more than one resource with the matching name.
        /// </exception> 
        /// <exception cref="ArgumentException">
        /// The specified resource is present, but it is embedded in a different assembly,
        /// or it is not a single embedded manifest resource (for example, it may be a file rather
        /// than a resource).
        /// </exception> 
        /// <exception cref="ArgumentNullException">
        /// <i>assemblyName</i> is <b>null</b>.
        /// <para>- or -</para>
        /// <para>
        /// <i>resourceNameOrPattern</i> is <b>null</b>.
        /// </para>
        /// </exception> 
        /// <exception cref="FileNotFoundException">
        /// If <i>assemblyName</i> is <b>null</b> or an empty string, or if <i>assemblyName</i> cannot be found.
        /// </exception> 
        /// <exception cref="BadImageFormatException">
        /// If <i>assemblyName</i> is not a valid assembly.
        /// </exception> 
        /// <exception cref="FileLoadException">
        /// If <i>assemblyName</i> was found, but could not be loaded.
        /// </exception> 
        public static Exception? TryGetSingleManifestResourceStream(string assemblyName, string resourceNameOrPattern,
            bool reflectionOnlyLoad, out Stream? stream)
        {
            Always.RequiresNotNull(assemblyName, "assemblyName");
            Always.RequiresNotNull(resourceNameOrPattern, "resourceNameOrPattern");

            // The out value must be set before the first early return, so a failed assembly load
            // reports a null stream.
            stream = null;

            // Load failures such as a missing or invalid assembly are returned as the exception
            // rather than thrown.
            Exception? exception = AssemblyUtilities.TryLoad(assemblyName, reflectionOnlyLoad, out var assembly);
            if (exception != null)
                return exception;

            // When the resource lookup fails, the exception and whatever stream value it set are
            // passed on to the caller unchanged.
            exception = assembly.TryGetSingleManifestResourceStream(resourceNameOrPattern, out stream);
            return exception;
        }

        /// <summary>
        /// Returns a <see cref="Stream"/> object that represents the managed resource that is identified by the specified URI.
        /// </summary>
        /// <param name="uri">
        /// The URI of the managed resource.
        /// </param>
        /// <param name="stream">
        /// <see cref="Stream"/> instance representing the managed resource; <b>null</b> in case of error.
        /// </param>
        public static Exception? TryGetFromManagedResource(Uri uri, out Stream? stream)
        {
            Always.RequiresNotNull(uri, "uri");

            // reflectionOnlyLoad defaults to true here as well.
            return TryGetFromManagedResource(uri, true, out stream);
        }

        /// <overloads>
        /// Returns a <see cref="Stream"/> object that represents the managed resource.
        /// </overloads>
        /// 
        /// <summary>
        /// Returns a <see cref="Stream"/> object that represents the managed resource that is identified by the specified URI.
        /// </summary>
        /// <param name="uri">
        /// The URI of the managed resource.
        /// </param>
        /// <param name="reflectionOnlyLoad">
        /// If <b>true</b> then the assembly will be loaded using the <see cref="Assembly.ReflectionOnlyLoad(string)"/>
        /// method, otherwise it will be loaded using the <see cref="Assembly.Load(string)"/> method.
        /// </param>
        /// <param name="stream">
        /// <see cref="Stream"/> instance representing the managed resource; <b>null</b> in case of error.
        /// </param>
        public static Exception? TryGetFromManagedResource(Uri uri, bool reflectionOnlyLoad, out Stream? stream)
        {
            Always.RequiresNotNull(uri, "uri");

            stream = null;
            // Parse errors come back as FormatException values and are returned unthrown, with
            // stream left null.
            Exception? exception = TryParseManagedResourceUri(uri, out var assemblyName, out var resourceNameOrPattern);
            if (exception != null)
                return exception;

            // Both names are non-null here because the parser returns an exception on every path
            // where it leaves them unset.
            return TryGetSingleManifestResourceStream(assemblyName!, resourceNameOrPattern!, reflectionOnlyLoad, out stream);
        }

        /// <overloads>
        /// Returns boolean value indicating whether the specified managed resource exists.
        /// </overloads>
        /// 
        /// <summary>
        /// Returns boolean value indicating whether the specified managed resource exists.
        /// </summary>
        /// <param name="assemblyName">
        /// Assembly name.
        /// </param>
        /// <param name="resourceNameOrPattern">
        /// Resource name or resource name pattern (allowing asterisk usage).
        /// </param>
        /// <param name="reflectionOnlyLoad">
        /// If <b>true</b> then <see cref="Assembly.ReflectionOnlyLoad(string)"/> will be used to load the assembly,
        /// otherwise <see cref="Assembly.Load(string)"/> will be used.
        /// </param>
        /// <param name="exists">
        /// Output parameter - receives the boolean value indicating whether the specified managed resource exists.
        /// </param>
        public static Exception? TryManagedResourceExists(string assemblyName, string resourceNameOrPattern,
            bool reflectionOnlyLoad, out bool exists)
        {
            Always.RequiresNotNull(assemblyName, "assemblyName");
            Always.RequiresNotNull(resourceNameOrPattern, "resourceNameOrPattern");

            // exists is cleared first so that it reads false on every error return.
            exists = false;

            Exception? exception = AssemblyUtilities.TryLoad(assemblyName, reflectionOnlyLoad, out var assembly);
            if (exception != null)
                return exception;

            // A lookup that matches more than one resource, or another lookup failure, comes back
            // as an exception here and leaves exists false.
            exception = assembly.TryFindSingleManifestResource(resourceNameOrPattern, out var resourceName);
            if (exception != null)
                return exception;

            // A null name with no exception means nothing matched; that is reported as a missing
            // resource, not as an error.
            exists = resourceName is not null;
            return null;
        }

        /// <summary>
        /// Returns boolean value indicating whether the specified managed resource exists.
        /// </summary>
        /// <param name="uri">
        /// URI identifying the managed resource.
        /// </param>
        /// <param name="reflectionOnlyLoad">
        /// If <b>true</b> then <see cref="Assembly.ReflectionOnlyLoad(string)"/> will be used to load the assembly,
        /// otherwise <see cref="Assembly.Load(string)"/> will be used.
        /// </param>
        /// <param name="exists">
        /// Output parameter - receives the boolean value indicating whether the specified managed resource exists.
        /// </param>
        public static Exception? TryManagedResourceExists(Uri uri, bool reflectionOnlyLoad, out bool exists)
        {
            Always.RequiresNotNull(uri, "uri");

            exists = false;
            // exists is already false when a parse error is returned, so the URI form gives the
            // same output as the name form on failure.
            Exception? exception = TryParseManagedResourceUri(uri, out var assemblyName, out var resourceNameOrPattern);
            if (exception != null)
                return exception;

            return TryManagedResourceExists(assemblyName!, resourceNameOrPattern!, reflectionOnlyLoad, out exists);
        }

        /// <summary>
        /// Parses the specified URI identifying a managed resource, returns the name of the assembly and the name
        /// (or name pattern) of the resource found within.
        /// </summary>
        /// <param name="uri">
        /// URI identifying the managed resource, using the form "manifestresource://<i>HostName</i>/<i>AssemblyName</i>/<i>ResourceName</i>",
        /// for example "manifestresource://localhost/MyAssembly/MyResource.txt". The <i>HostName</i> needs to be a local host (or <see cref="WellKnownHosts.CurrentUserHost"/> alias, for example "localhost").
        /// </param> 
        /// <param name="assemblyName">
        /// Receives the name of the assembly - for the example above, "MyAssembly".
        /// </param> 
        /// <param name="resourceNameOrPattern">
        /// Receives the name (or name pattern) of the managed resource - for the example above, "MyResource.txt".
        /// </param> 
        private static Exception? TryParseManagedResourceUri(Uri uri, out string? assemblyName, out string? resourceNameOrPattern)
        {
            // Both outputs are cleared first so that every error return leaves them null; callers
            // use the null-forgiving operator only after a null exception.
            assemblyName = null;
            resourceNameOrPattern = null;

            // A relative Uri has no Host or LocalPath to read, so it is turned away first.
            if (!uri.IsAbsoluteUri)
            {
                return new FormatException(string.Format(CultureInfo.CurrentCulture, "The managed resource URI \"{0}\" cannot be parsed as an absolute URI.", uri)).
                    SetErrorId("BriviNex.{76EB4C67}");
            }

            // Only a host that resolves as local is accepted, so these URIs can never name an
            // assembly on another machine; the host is checked before the path is examined.
            if (!HostNameUtilities.IsLocalHostOrAddress(uri.Host))
            {
                return new FormatException(string.Format(CultureInfo.CurrentCulture, "The managed resource URI \"{0}\" does not specify a local host.", uri)).
                    SetErrorId("BriviNex.{377FC7E8}");
            }

            // Split the local path; it should have at least three parts (first one being empty string).
            string[] parts = uri.LocalPath.Split(new char[] { '/' }, 3);

            // A path such as "/MyAssembly" splits into only two parts and has no resource segment,
            // so it is rejected here before parts[2] is read.
            if (parts.Length < 3)
            {
                return new FormatException(string.Format(CultureInfo.CurrentCulture, "The managed resource URI \"{0}\" does not have enough segments in the path.", uri)).
                    SetErrorId("BriviNex.{64954988}");
            }

            // Either part may be an empty string, for example with "/MyAssembly/" or "//x.txt"; no
            // emptiness check is made here, so the empty name is passed on to the loader or the
            // resource lookup.
            assemblyName = parts[1];
            resourceNameOrPattern = parts[2];
            return null;
        }
    }
}
#pragma warning restore 618
