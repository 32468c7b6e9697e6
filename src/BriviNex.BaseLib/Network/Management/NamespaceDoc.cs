// This file serves as a place where to put namespace documentation.

namespace BriviNex.BaseLib.Network.Management
{
#pragma warning disable CS1574, CS1591
    /// <summary>
    /// The namespace <see cref="BriviNex.BaseLib.Network.Management"/> contains classes for retrieving
    /// and managing information about computers on the network.
    /// </summary>
    /// <remarks>
    /// The classes in this namespace are not available on UWP.
    /// </remarks>
    internal class NamespaceDoc
    {
    }
#pragma warning restore CS1574, CS1591
}
