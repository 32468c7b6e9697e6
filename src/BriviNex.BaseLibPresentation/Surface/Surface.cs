using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Presentation.Surface
{
    /// <summary>
    /// The static constructor creates the resolver only when the AppDomain's friendly name equals
    /// "WpfSurface.exe", case ignored. Otherwise the field stays null.
    /// </summary>
    internal static class Surface
    {
        [CanBeNull]
        internal static AppDomainAssemblySurfaceResolver MasterAssemblyResolver;

        static Surface()
        {
            MasterAssemblyResolver = null;
            if (string.Equals(AppDomain.CurrentDomain.FriendlyName, "WpfSurface.exe",
                StringComparison.OrdinalIgnoreCase))
            {
                MasterAssemblyResolver = new AppDomainAssemblySurfaceResolver();
            }
        }

        /// <summary>
        /// The body is empty. Calling it runs the static constructor if that has not run yet.
        /// </summary>
        public static void Start()
        {
        }
    }
}
