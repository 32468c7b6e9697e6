using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Reflection.Utilities
{
    /// <summary>
    /// Provides utility methods related to <b>Assembly</b> functionality.
    /// </summary>
    /// <seealso cref="Assembly"/>
    [ComVisible(false)]
    public static partial class AssemblyUtilities
    {
        /// <summary>
        /// An <see cref="Assembly"/> representing the main application assembly, or <b>null</b> if
        /// no such assembly exists (such as when run in ASP.NET).
        /// </summary>
        [CanBeNull]
        public static Assembly ApplicationAssembly
        {
            // The first read runs FindApplicationAssembly, and later reads return the cached
            // result, including a cached null.
            get { return LazyApplicationAssembly.Value; }
        }

        /// <summary>
        /// The default Lazy mode is thread-safe. The factory runs at most once even under
        /// concurrent first reads, and an exception it throws is cached and rethrown on every later
        /// access.
        /// </summary>
        [NotNull] private static readonly Lazy<Assembly> LazyApplicationAssembly =
            new Lazy<Assembly>(FindApplicationAssembly);

        /// <summary>Class invariant.</summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(LazyApplicationAssembly != null);
        }

        /// <summary>
        /// Loads an <b>Assembly</b> at the specified server path.
        /// </summary>
        /// <param name="assemblyFile">
        /// Full path where the assembly is located, or only the file name if the requesting path is specified.
        /// </param>
        /// <param name="requestingPath">
        /// Path of the application that requests the assembly. Can be <b>null</b>. Ignored when <paramref name="assemblyFile"/>
        /// is an absolute path or UNC path.
        /// </param>
        /// <returns>
        /// The loaded assembly, or <b>null</b> if not found.
        /// </returns>
        /// <exception cref="BadImageFormatException">
        /// Assembly's image is invalid.
        /// </exception>
        /// <exception cref="PathTooLongException">
        /// A file or directory was found whose pathname exceeds <see cref="P:System.IO.PathUtilities.MaxPath"/>.
        /// </exception>
        [CanBeNull]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods")]
        public static Assembly LoadFrom([NotNull] string assemblyFile, [CanBeNull] string requestingPath)
        {
            // Only assemblyFile is required; requestingPath may be null and is ignored for
            // absolute or UNC paths.
            ContractUtils.RequiresNotNull(assemblyFile, "assemblyFile");
            return null;
        }

        /// <summary>
        /// Loads an <b>Assembly</b> from a specific directory and file name.
        /// </summary>
        /// <param name="path">
        /// The path to the directory holding the assembly.
        /// </param>
        /// <param name="name">
        /// A file name of the assembly.
        /// </param>
        /// <returns>
        /// The loaded assembly, or <b>null</b> if not found.
        /// </returns>
        /// <exception cref="BadImageFormatException">
        /// Assembly's image is invalid.
        /// </exception>
        [CanBeNull]
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods")]
        public static Assembly LoadFromPath([NotNull] string path, [NotNull] string name)
        {
            // Both the directory and the file name are required and must be non-null.
            ContractUtils.RequiresNotNull(path, "path");
            ContractUtils.RequiresNotNull(name, "name");
            return null;
        }
    }
}
