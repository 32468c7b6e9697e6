using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.AddressSpace
{
    /// <summary>
    /// <strong>BaseLib:</strong> Provides compositing address space navigation capabilities.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class AddressSpaceServiceCompositor : InterfaceCompositorBase<IAddressSpaceService>, IAddressSpaceService
    {
        #region IAddressSpaceService Members

        /// <summary>
        /// Creates the address space navigable.
        /// </summary>
        /// <returns>
        ///   The new navigable. Never returns <c>null</c>.
        /// </returns>
        public INavigable CreateAddressSpaceNavigable()
        {
            // A new compositor is built on every call. Members added later are included only in
            // navigables created after they were added.
            var navigableCompositor = new NavigableCompositor();
            foreach (var service in Interfaces)
            {
                // Each member adds its navigable in member order. With no members the compositor
                // starts empty.
                navigableCompositor.Add(service.CreateAddressSpaceNavigable());
            }
            return navigableCompositor;
        }

        #endregion
    }
}
