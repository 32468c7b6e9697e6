using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Reflection.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="Assembly"/> type.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [ComVisible(false)]
    public static class AssemblyExtension
    {
        /// <summary>
        /// Returns custom <see cref="AssemblyBranchAttribute"/> of the assembly, or <c>null</c> if none found.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetAssemblyBranch([NotNull] this Assembly assembly)
        {
            ContractUtils.RequiresNotNull(assembly, "assembly");

            // Passing false skips inherited attributes. This makes no difference for an Assembly,
            // but the call goes to the overload that picks the most-derived attribute type and
            // throws if two sit on the same level.
            return assembly.SelectSingleCustomAttribute<AssemblyBranchAttribute>(false)
                ?.Branch;
        }

        /// <summary>
        /// Returns custom <see cref="AssemblyCompanyAttribute"/> of the assembly, or <c>null</c> if none found.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetAssemblyCompany([NotNull] this Assembly assembly)
        {
            ContractUtils.RequiresNotNull(assembly, "assembly");

            // The single-argument overload uses SingleOrDefault, so an assembly carrying more than
            // one matching attribute makes this throw instead of returning null.
            return assembly.SelectSingleCustomAttribute<AssemblyCompanyAttribute>()?.Company;
        }

        /// <summary>
        /// Returns custom <see cref="AssemblyConfigurationAttribute"/> of the assembly, or <c>null</c> if none found.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetAssemblyConfiguration([NotNull] this Assembly assembly)
        {
            ContractUtils.RequiresNotNull(assembly, "assembly");

            // Same lookup as the branch getter. When no configuration attribute is present the
            // result is null, not an empty string.
            return assembly.SelectSingleCustomAttribute<AssemblyConfigurationAttribute>(false)
                ?.Configuration;
        }

        /// <summary>
        /// Returns custom <see cref="AssemblyCultureAttribute"/> of the assembly, or <c>null</c> if none found.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetAssemblyCulture([NotNull] this Assembly assembly)
        {
            ContractUtils.RequiresNotNull(assembly, "assembly");

            // Uses SingleOrDefault, so duplicate culture attributes throw.
            return assembly.SelectSingleCustomAttribute<AssemblyCultureAttribute>()?.Culture;
        }

        /// <summary>
        /// Returns custom <see cref="AssemblyFileVersionAttribute"/> of the assembly, or <c>null</c> if none found.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetAssemblyFileVersion([NotNull] this Assembly assembly)
        {
            ContractUtils.RequiresNotNull(assembly, "assembly");

            // The file version comes from the attribute string as written. It can differ from the
            // version returned by GetAssemblyVersion, which reads the assembly name.
            return assembly.SelectSingleCustomAttribute<AssemblyFileVersionAttribute>(false)?.Version;
        }

        /// <summary>
        /// Returns custom <see cref="GuidAttribute"/> of the assembly, or <c>null</c> if none found.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetAssemblyGuid([NotNull] this Assembly assembly)
        {
            ContractUtils.RequiresNotNull(assembly, "assembly");

            // This returns the GUID text exactly as stored in the attribute. Callers that need a
            // Guid must parse it themselves.
            return assembly.SelectSingleCustomAttribute<GuidAttribute>(false)?.Value;
        }

        /// <summary>
        /// Returns custom <see cref="AssemblyInformationalVersionAttribute"/> of the assembly, or <c>null</c> if none found.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetAssemblyInformationalVersion([NotNull] this Assembly assembly)
        {
            ContractUtils.RequiresNotNull(assembly, "assembly");

            // The informational version is free-form text and may hold more than a numeric
            // version.
            return assembly.SelectSingleCustomAttribute<AssemblyInformationalVersionAttribute>(false)
                ?.InformationalVersion;
        }

        /// <summary>
        /// Returns custom <see cref="AssemblyProductAttribute"/> of the assembly, or <c>null</c> if none found.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetAssemblyProduct([NotNull] this Assembly assembly)
        {
            ContractUtils.RequiresNotNull(assembly, "assembly");

            // Uses SingleOrDefault, so duplicate product attributes throw.
            return assembly.SelectSingleCustomAttribute<AssemblyProductAttribute>()?.Product;
        }

        /// <summary>
        /// Returns custom <see cref="AssemblyTitleAttribute"/> of the assembly, or <c>null</c> if none found.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetAssemblyTitle([NotNull] this Assembly assembly)
        {
            ContractUtils.RequiresNotNull(assembly, "assembly");

            // Uses SingleOrDefault, so duplicate title attributes throw.
            return assembly.SelectSingleCustomAttribute<AssemblyTitleAttribute>()?.Title;
        }

        /// <summary>
        /// Returns assembly version.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetAssemblyVersion([NotNull] this Assembly assembly)
        {
            ContractUtils.RequiresNotNull(assembly, "assembly");

            return assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Returns all public types.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static IEnumerable<System.Type> GetPublicTypes([NotNull] this Assembly assembly)
        {
            ContractUtils.RequiresNotNull(assembly, "assembly");
            // GetTypes can throw ReflectionTypeLoadException when some types fail to load. Nested
            // public types are left out because IsPublic is false for them.
            ContractUtils.EnsuresNotNullResult<IEnumerable<System.Type>>();

            // No "yield" so that validation of arguments is not deferred
            return assembly.GetTypes().Where((type) => type.IsPublic);
        }
    }
}
