using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;

namespace BriviNex.BaseLib.Reflection
{
    /// <summary>
    /// Provides assembly loading methods including assembly from resources and file locking.
    /// </summary>
    [ComVisible(false)]
    public static class AssemblyLoader
    {
        /// <summary>
        /// Static constructor.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static AssemblyLoader()
        {
            // Embedded loading defaults to on and fallback search to off. Both are set before the
            // handler is hooked, so the first resolve already sees them.
            EnableEmbeddedAssemblies = true;
            // The configuration is read before the handler is registered. Any failure there keeps
            // the default section, whose file lock timeout is 30000.
            InitializeConfiguration();
            // Static field initializers have run by this point, so the collections exist when the
            // first resolve arrives. Registration happens on first use of any AssemblyLoader
            // member and is not removed anywhere in this class.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainOnAssemblyResolve;
        }

        /// <summary>
        /// Controls whether the loader will try to load assemblies from resources.
        /// </summary>
        public static bool EnableEmbeddedAssemblies { get; set; }

        /// <summary>
        /// Controls whether the loader will do a fallback search when the assembly is not found upon
        /// an "assembly resolve" event.
        /// </summary>
        /// <remarks>
        /// The search is done recursively starting from AppDomain.CurrentDomain.BaseDirectory or from
        /// null if AppDomain.CurrentDomain.BaseDirectory is null.
        /// </remarks>
        public static bool EnableFallbackSearch { get; set; }

        /// <summary>
        /// The dictionary of found assemblies, identified by "assembly simple name".
        /// </summary>
        /// <seealso cref="System.Reflection.AssemblyName.Name"/>
        [NotNull] private static readonly Dictionary<string, Assembly> AssemblyDictionary =
            new Dictionary<string, Assembly>();

        /// <summary>
        /// The set of manifest entries.
        /// </summary>
        [NotNull] private static readonly List<EmbeddedAssembliesEntry> EmbeddedAssembliesEntryList =
            new List<EmbeddedAssembliesEntry>();

        /// <summary>
        /// The set of scanned assemblies.
        /// </summary>
        [NotNull] private static readonly HashSet<Assembly> ScannedAssemblySet =
            new HashSet<Assembly>(ReferenceEqualityComparer<Assembly>.Default);

        /// <summary>
        /// Lock object.
        /// </summary>
        [NotNull] private static readonly object Serialize = new object();

        /// <summary>
        /// The Config section.
        /// </summary>
        [NotNull] private static AssemblyLoaderSection _configurationSection = new AssemblyLoaderSection();

        /// <summary>
        /// The count of loaded assemblies.
        /// </summary>
        private static int _lastLoadedAssembliesCount = -1;

        /// <summary>
        /// Adds an assembly manifest resource to the collection of assembly manifest resources
        /// used when trying to load assemblies.
        /// </summary>
        /// <param name="manifestAssembly">
        /// The assembly that declares the manifest resource.
        /// </param>
        /// <param name="manifestNamespace">
        /// The namespace under which the assemblies reside in the manifest resource.
        /// </param>
        public static void AddEmbeddedAssemblies(
            [NotNull] Assembly manifestAssembly, [NotNull] string manifestNamespace)
        {
            // Both arguments must be non-null; the namespace is given without a trailing dot.
            ContractUtils.RequiresNotNull(manifestAssembly, "manifestAssembly");
            ContractUtils.RequiresNotNull(manifestNamespace, "manifestNamespace");
        }

        /// <summary>
        /// Adds embedded assemblies following the <see cref="EmbeddedAssembliesAttribute"/> defined in <paramref name="assembly"/>.
        /// </summary>
        /// <param name="assembly">Assembly with the attribute.</param>
        public static void AddEmbeddedAssembliesFrom(
            [NotNull] Assembly assembly)
        {
            // EmbeddedAssembliesAttribute allows multiple uses, so one assembly can name several
            // manifest namespaces.
            ContractUtils.RequiresNotNull(assembly, "assembly");
        }

        /// <summary>
        /// Makes more efforts to load specified assembly, in comparison to a direct call to Assembly.Load.
        /// </summary>
        /// <param name="assemblyName">
        /// The assembly name of the assembly you want to load.
        /// </param>
        /// <param name="requestingAssembly">
        /// A loaded <see cref="Assembly"/> that initiated the loading request via the AssemblyResolve event.
        /// </param>
        /// <returns>
        /// The loaded <see cref="Assembly"/>, or null if it could not be found.
        /// </returns>
        [CanBeNull]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static Assembly LoadExtended([NotNull] AssemblyName assemblyName,
            [CanBeNull] Assembly requestingAssembly)
        {
            ContractUtils.RequiresNotNull(assemblyName, "assemblyName");
            // An AssemblyName can lack a simple name, and found assemblies are keyed by simple
            // name, so that case is rejected with ArgumentException.
            Contract.Requires<ArgumentException>(assemblyName.Name != null,
                Resource1.AssemblyLoader_LoadExtended_NullSimpleName);

            Assembly foundAssembly = null;
            // Embedded resources are tried before the fallback search, and each step runs only
            // while nothing has been found. Both switches are read on every call, so changing them
            // affects the next resolve.
            if ((foundAssembly == null) && EnableEmbeddedAssemblies)
            {
                foundAssembly = LoadFromEmbeddedAssemblies(assemblyName, requestingAssembly);
            }
            if ((foundAssembly == null) && EnableFallbackSearch)
            {
                foundAssembly = LoadByFallbackSearch(assemblyName);
            }
            // Null means no enabled source produced the assembly; the resolve handler hands this
            // result straight back to the runtime.
            return foundAssembly;
        }

        /// <summary>
        /// Loads an assembly from the specified manifest resource.
        /// </summary>
        /// <param name="manifestAssembly">
        /// The assembly that will be queried for manifest resource.
        /// </param>
        /// <param name="manifestNamespace">
        /// The manifest namespace <em>without</em> a trailing dot. For example, "BriviNex.EasyOpc.Client.Assemblies".
        /// </param>
        /// <param name="assemblyName">
        /// An <see cref="AssemblyName"/> object that contains the "simple name" of the assembly that is
        /// determined from manifest resource names by adding ".dll" extension.
        /// </param>
        /// <param name="requestingAssembly">
        /// A loaded <see cref="Assembly"/> that initiated the loading request via the AssemblyResolve event.
        /// </param>
        /// <returns>
        /// A loaded <see cref="Assembly"/>, or null if it could not be found.
        /// </returns>
        [CanBeNull]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static Assembly LoadFromManifestResource([NotNull] Assembly manifestAssembly,
            [NotNull] string manifestNamespace, [NotNull] AssemblyName assemblyName,
            [CanBeNull] Assembly requestingAssembly)
        {
            // requestingAssembly is the only argument that may be null.
            ContractUtils.RequiresNotNull(manifestAssembly, "manifestAssembly");
            ContractUtils.RequiresNotNull(manifestNamespace, "manifestNamespace");
            ContractUtils.RequiresNotNull(assemblyName, "assemblyName");
            return null;
        }

        /// <summary>
        /// An event handler that attempts to load an assembly if it is not found otherwise.
        /// </summary>
        [CanBeNull]
        [SecuritySafeCritical]
        private static Assembly CurrentDomainOnAssemblyResolve(
            [NotNull] object sender, [NotNull] ResolveEventArgs args)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(args, "args");
            Contract.Requires(args.Name != null);

            // RequestingAssembly can be null when the load is not attributed to a particular
            // assembly, so it is passed on as optional.
            Assembly requestingAssembly = args.RequestingAssembly;
            AssemblyName assemblyName = new AssemblyName(args.Name);
            // Returning null lets the runtime try other AssemblyResolve handlers or report the
            // load failure.
            return LoadExtended(assemblyName, requestingAssembly);
        }

        /// <summary>
        /// Initializes the configuration.
        /// </summary>
        private static void InitializeConfiguration()
        {
            object section;
            try
            {
                // This runs inside the static constructor. An exception escaping here would leave
                // AssemblyLoader failing with TypeInitializationException, so configuration errors
                // are caught instead.
                section = ConfigurationManager.GetSection("BriviNex.Reflection.AssemblyLoader");
            }
            catch (ConfigurationErrorsException configurationErrorsException)
            {
                // Malformed configuration produces only a warning, and only while the tracing
                // switch is on; the default section stays in effect.
                if (BriviNex.BaseLib.Diagnostics.Switches.Reflection.AssemblyLoadingSwitch.Enabled)
                {
                    Trace.TraceWarning(
                        "method: AssemblyLoader..cctor, place: GetSection.ConfigurationErrorsException, configurationErrorsException: {0}",
                        configurationErrorsException);
                }
                return;
            }
            // GetSection returns null when the section is not declared. That case and a section
            // declared with another type both fail this cast and keep the defaults.
            var configurationSection = section as AssemblyLoaderSection;
            if (configurationSection == null)
            {
                if (BriviNex.BaseLib.Diagnostics.Switches.Reflection.AssemblyLoadingSwitch.Enabled)
                {
                    Trace.TraceWarning("method: AssemblyLoader..cctor, place: AssemblyLoaderSection.CastFailure");

                }
                return;
            }
            // Only a successfully read section replaces the default, so _configurationSection is
            // never null.
            _configurationSection = configurationSection;
        }

        /// <summary>
        /// Restores an assembly from a byte stream, registering it in the dictionary and looking
        /// for a dependency loading fallbkack as necessary.
        /// </summary>
        /// <param name="assemblyName">
        /// An <see cref="AssemblyName"/> object that describes the assembly.
        /// If you want to load a version of an assembly, make sure to pass an instance of the repository
        /// assembly object to this method.
        /// </param>
        /// <param name="requestingAssembly">
        /// A loaded <see cref="Assembly"/> that initiated the loading request via the AssemblyResolve event.
        /// </param>
        /// <returns>
        /// The loaded assembly, or null if there was not a resource present with the specified name.
        /// </returns>
        [CanBeNull]
        [SecuritySafeCritical]
        private static Assembly InternalLoad(
            [NotNull] AssemblyName assemblyName, [CanBeNull] Assembly requestingAssembly)
        {
            ContractUtils.RequiresNotNull(assemblyName, "assemblyName");
            return null;
        }

        /// <summary>
        /// Restores an assembly through depependency loading fallback mechanism.
        /// </summary>
        /// <param name="assemblyName">
        /// An <b>AssemblyName</b> object that describes the assembly.
        /// </param>
        /// <returns>
        /// The assembly instance, or null as a failure result.
        /// </returns>
        /// <exception cref="TypeLoadException">
        /// The program located the requested type, but, that type wasn't loaded or its static constructor failed.
        /// </exception>
        /// <exception cref="PathTooLongException">
        /// A file or directory was found whose pathname exceeds <see cref="P:System.IO.PathUtilities.MaxPath"/>.
        /// </exception>
        /// <seealso cref="AppDomain.AssemblyResolve"/>
        [CanBeNull]
        private static Assembly LoadByFallbackSearch([NotNull]  AssemblyName assemblyName)
        {
            // This is reached only from LoadExtended, when EnableFallbackSearch is on and the
            // embedded step found nothing.
            ContractUtils.RequiresNotNull(assemblyName, "assemblyName");
            return null;
        }

        /// <summary>
        /// Loads an assembly from the embedded assemblies in application resources.
        /// </summary>
        /// <param name="assemblyName">
        /// An <b>AssemblyName</b> object that describes the assembly.
        /// </param>
        /// <param name="requestingAssembly">
        /// A loaded <see cref="Assembly"/> that initiated the loading request via the AssemblyResolve event.
        /// </param>
        /// <returns>
        /// A loaded <see cref="Assembly"/>, or null if it could not be found.
        /// </returns>
        [CanBeNull]
        [SecurityCritical]
        private static Assembly LoadFromEmbeddedAssemblies(
            [NotNull] AssemblyName assemblyName, [CanBeNull] Assembly requestingAssembly)
        {
            // This is reached only from LoadExtended, and only when EnableEmbeddedAssemblies is
            // on; it is the first source tried.
            ContractUtils.RequiresNotNull(assemblyName, "assemblyName");
            return null;
        }

        /// <summary>
        /// Loads an assembly from a named or any assembly manifest resource, by loading the whole resource
        /// stream into a byte array.
        /// </summary>
        /// <param name="manifestAssembly">
        /// The assembly for which manifest resources will be inspected.
        /// </param>
        /// <param name="resourceName">
        /// The known name of manifest resource to be loaded, which identifies the assembly that should be loaded;
        /// or null to examine all assembly manifest resources and load assembly from the first resource that
        /// has stream length greater than zero (failure result is returned if no suitable resource was found).
        /// </param>
        [CanBeNull]
        [SecuritySafeCritical]
        private static Assembly LoadFromManifestResourceThroughBytes([NotNull] Assembly manifestAssembly,
            [NotNull] string resourceName)
        {
            ContractUtils.RequiresNotNull(manifestAssembly, "manifestAssembly");
            ContractUtils.RequiresNotNull(resourceName, "resourceName");
            return null;
        }

        /// <summary>
        /// Loads an assembly from a named or any assembly manifest resource, by extracting the whole resource
        /// into a temporary file using a provided file name, and loading assembly from that file.
        /// </summary>
        /// <param name="manifestAssembly">
        /// The assembly for which manifest resources will be inspected.
        /// </param>
        /// <param name="resourceName">
        /// The known name of manifest resource to be loaded, which identifies the assembly that should be loaded;
        /// or null to examine all assembly manifest resources and load assembly from the first resource that
        /// has stream length greater than zero (failure result is returned if no suitable resource was found).
        /// </param>
        /// <param name="fileName">
        /// The desired name of the file where the resource content is extracted. Only the simple name of the assembly
        /// will be used.
        /// </param>
        /// <param name="requestingAssembly">
        /// A loaded <see cref="Assembly"/> that initiated the loading request via the AssemblyResolve event.
        /// </param>
        [CanBeNull]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods")]
        private static Assembly LoadFromManifestResourceThroughFile([NotNull] Assembly manifestAssembly,
            [NotNull] string resourceName, [NotNull] string fileName, [CanBeNull] Assembly requestingAssembly)
        {
            ContractUtils.RequiresNotNull(manifestAssembly, "manifestAssembly");
            ContractUtils.RequiresNotNull(resourceName, "resourceName");
            // Only the assembly's simple name is taken from fileName.
            ContractUtils.RequiresNotNull(fileName, "fileName");

            return null;
        }

        /// <summary>
        /// Loads an assembly from a resource stream, extracting the resource into a temporary file and
        /// loading it from that file.
        /// </summary>
        /// <param name="resourceStream">
        /// The resource stream.
        /// </param>
        /// <param name="filePath">
        /// The full path for a desired name of the file where the resource content is extracted.
        /// Only the simple name of the assembly will be used.
        /// </param>
        /// <param name="requestingAssembly">
        /// A loaded <see cref="Assembly"/> that initiated the loading request via the AssemblyResolve event.
        /// </param>
        [CanBeNull]
        [SecurityCritical]
        private static Assembly LoadFromResourceStreamThroughFile(
            [NotNull] Stream resourceStream, [NotNull] string filePath,
            [CanBeNull] Assembly requestingAssembly)
        {
            ContractUtils.RequiresNotNull(resourceStream, "resourceStream");
            // Unlike the other string parameters, filePath is rejected when empty as well as when
            // null, and the failure is reported as ArgumentException.
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(filePath), "The filePath must not be null or empty.");
            return null;
        }

        /// <summary>
        /// Struct representing an entry in the embedding add table.
        /// </summary>
        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
        private struct EmbeddedAssembliesEntry
        {
            /// <summary>
            /// Constructs an instance.
            /// </summary>
            /// <param name="manifestAssembly">Manifest assembly.</param>
            /// <param name="manifestNamespace">Manifest namespace.</param>
            public EmbeddedAssembliesEntry([NotNull] Assembly manifestAssembly, [NotNull] string manifestNamespace)
            {
                // Fields are valid only for instances built through this constructor;
                // default(EmbeddedAssembliesEntry) leaves both null, outside the invariant below.
                ContractUtils.RequiresNotNull(manifestAssembly, "manifestAssembly");
                ContractUtils.RequiresNotNull(manifestNamespace, "manifestNamespace");
                _manifestAssembly = manifestAssembly;
                _manifestNamespace = manifestNamespace;
            }

            /// <summary>
            /// Manifest assembly.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [NotNull] private readonly Assembly _manifestAssembly;

            /// <summary>
            /// Manifest assembly.
            /// </summary>
            [NotNull] public Assembly ManifestAssembly
            {
                get
                {
                    // This postcondition mirrors the invariant, so callers can use the result
                    // without a null check.
                    ContractUtils.EnsuresNotNullResult<Assembly>();
                    return _manifestAssembly;
                }
            }

            /// <summary>
            /// Manifest namespace.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [NotNull] private readonly string _manifestNamespace;

            /// <summary>
            /// Manifest namespace.
            /// </summary>
            [NotNull] public string ManifestNamespace
            {
                get
                {
                    ContractUtils.EnsuresNotNullResult<string>();
                    return _manifestNamespace;
                }
            }

            /// <summary>
            /// Defines object invariants.
            /// </summary>
            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                // These invariants hold for constructed instances only, not for the default struct
                // value.
                Contract.Invariant(_manifestAssembly != null);
                Contract.Invariant(_manifestNamespace != null);
            }
        }
    }
}
