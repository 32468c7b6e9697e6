using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.Connectivity.AddressSpace
{

/// <summary>
/// Provides a service that gets the root (typed) node of the address space.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[InterfaceCompositor(typeof(AddressSpaceServiceCompositor))]
public interface IAddressSpaceService
{
    /// <summary>
    /// Creates a navigable object facilitating the navigation between nodes in the address space.
    /// </summary>
    /// <returns>
    /// Navigable for the address space.
    /// </returns>
    [NotNull]
    Navigation.Internal.INavigable CreateAddressSpaceNavigable();

}

}
