using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.AddressSpace
{
    /// <summary>
    /// <strong>BaseLib:</strong> An <see cref="IAddressSpaceService"/> instance that contains no address space object.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EmptyAddressSpaceService : IAddressSpaceService
    {
        #region IAddressSpaceService Members

        /// <summary>
        /// Creates the address space navigable.
        /// </summary>
        /// <returns>
        ///   The navigable.
        /// </returns>
        public INavigable CreateAddressSpaceNavigable()
        {
            // Each call returns a new empty navigable, so callers never share one.
            return new EmptyNavigable();
        }

        #endregion

        #region Class invariant

        /// <summary>
        /// This shared instance can be used instead of constructing a new one. The class holds no
        /// state, so sharing it is harmless.
        /// </summary>
        [NotNull]
        public static readonly EmptyAddressSpaceService Instance = new EmptyAddressSpaceService();

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #endregion
    }
}
