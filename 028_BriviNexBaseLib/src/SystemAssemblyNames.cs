using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Provides the names of system assemblies.
    /// </summary>
    internal static class SystemAssemblyNames
    {
        #region .NET

        /// <summary>
        /// Specifies the name of the <c>System.Design</c> assembly.
        /// </summary>
        [NotNull]
        public const string Design = "System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
        #endregion

        #region ClassInvariant

        /// <summary>
        /// This is a static invariant over the constant. A non-null string literal always satisfies
        /// it.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(Design != null);
        }
        #endregion
    }
}
