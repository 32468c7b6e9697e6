/*
 * Collects legal notices by walking the assemblies referenced by a given assembly. For each one
 * that loads, has not been seen, and carries a SoftwareInformationAttribute, it creates the
 * provider type named in the attribute, passing that assembly to its constructor. If the provider
 * is an ILegalInfoProvider, its notices are appended. The base implementation contributes no
 * notices of its own, only those gathered from referenced providers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal.Extensions;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Reflection.Utilities;

namespace BriviNex.BaseLib.Internal
{
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class SoftwareInformation : ILegalInfoProvider
    {
        public SoftwareInformation([NotNull] Assembly assembly)
        {
            Always.RequiresNotNull(assembly, nameof(assembly));
            Assembly = assembly;
        }

        public virtual IEnumerable<string> GetNotices(ISet<object> artifactsScanned)
        {
            Always.RequiresAllNotNull(artifactsScanned, nameof(artifactsScanned));

            IEnumerable<string> notices = Enumerable.Empty<string>();
            foreach (string assemblyName in GetReferencedAssemblyNames())
            {
                // An assembly that fails to load is skipped, and the returned exception is
                // discarded.
                if (AssemblyUtilities.TryLoad(assemblyName, out Assembly referencedAssembly) != null)
                    continue;
                // The set is shared down the recursion, so an assembly reached through several
                // paths or through a reference cycle is scanned once.
                if (artifactsScanned.Contains(referencedAssembly))
                    continue;
                artifactsScanned.AddNew(referencedAssembly);

                var softwareInformationAttribute = referencedAssembly.SafeGetCustomAttribute<SoftwareInformationAttribute>();
                if (softwareInformationAttribute == null)
                    continue;
                if (UniversalObjectActivator.Instance.TryCreateInstance(softwareInformationAttribute.ProviderTypeName,
                    new object[] { referencedAssembly }, out object provider) != null)
                    continue;

                if (provider is ILegalInfoProvider legalInfoProvider)
                    notices = notices.Concat(legalInfoProvider.GetNotices(artifactsScanned));
            }
            return notices;
        }

        [NotNull]
        protected Assembly Assembly { get; }

        /// <summary>
        /// Virtual; the default yields the full names of direct references only, not references of
        /// references.
        /// </summary>
        [NotNull]
        protected virtual IEnumerable<string> GetReferencedAssemblyNames()
        {
            return Assembly.GetReferencedAssemblies().Select(name => name.FullName);
        }
    }
}
