/*
 * Holds an assembly identity fixed at construction together with a mutable, initially empty list
 * of binding redirects.
 */
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Reflection;

namespace BriviNex.BaseLib.Reflection
{
    internal class DependentAssemblyRecord
    {
        [NotNull, ItemNotNull]
        public Collection<BindingRedirectElement> BindingRedirectElementCollection { get; } = new Collection<BindingRedirectElement> { };

        public DependentAssemblyRecord([NotNull] AssemblyIdentityElement assemblyIdentityElement)
        {
            AssemblyIdentityElement = assemblyIdentityElement;
        }

        /// <summary>
        /// Get-only, so only the constructor sets it, and no null check runs on the argument.
        /// </summary>
        [NotNull]
        public AssemblyIdentityElement AssemblyIdentityElement { get; }
    }
}
