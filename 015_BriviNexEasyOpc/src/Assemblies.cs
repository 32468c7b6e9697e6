/*
 * Loads the raw implementation assembly on first request and caches it. The static constructor
 * runs before the getter can be used: it tries to bind the legacy v2 runtime and points
 * AssemblyLoader at this assembly and namespace, and only then does the getter call LoadExtended
 * under a lock.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Security.Permissions;

using JetBrains.Annotations;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Provides access to assemblies in the project.
    /// </summary>
    static class Assemblies
    {
        /// <summary>
        /// Null until the first EasyOpcClassicRaw read; guarded by Serialize.
        /// </summary>
        [CanBeNull]
        static Assembly _easyOpcClassicRaw;

        /// <summary>
        /// The lock makes check-then-load atomic, so concurrent first reads load the assembly once.
        /// </summary>
        [NotNull]
        static readonly object Serialize = new object();

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static Assemblies()
        {
            // The result of this try call is ignored, so a failure does not stop initialization.
            RuntimeEnvironmentUtilities.TryAssureBindAsLegacyV2Runtime();

            AssemblyLoader.ManifestAssembly = Assembly.GetExecutingAssembly();
            AssemblyLoader.ManifestNamespace = @"BriviNex.EasyOpc";
        }

        /// <summary>
        /// <see cref="Assembly"/> containing the <b>raw</b> implementation (BriviNex.EasyOpcClassicRaw.dll).
        /// </summary>
        [NotNull]
        public static Assembly EasyOpcClassicRaw
        {
            // Immediate callers must hold unmanaged-code permission.
            [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                lock (Serialize)
                {
                    if (_easyOpcClassicRaw == null)
                    {
                        Assembly callingAssembly = Assembly.GetExecutingAssembly();
                        AssemblyName assemblyName =
                            new AssemblyName(
                                @"BriviNex.EasyOpcClassicRaw, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409");
                        _easyOpcClassicRaw = AssemblyLoader.LoadExtended(assemblyName, callingAssembly);
                    }

                    // Later reads return the cached reference without reloading.
                    return _easyOpcClassicRaw;
                }
            }
        }
    }
}
