// This file serves as a place where to put namespace documentation.

namespace BriviNex.BaseLib.Network.ComTypes
{
#pragma warning disable CS1574, CS1591
    /// <summary>
    /// The namespace BriviNex.BaseLib.Network.ComTypes contains COM types for networking.
    /// </summary>
    /// <remarks>
    /// The classes in this namespace are not available on UWP.
    /// </remarks>
    internal class NamespaceDoc
    {
    }
#pragma warning restore CS1574, CS1591
}
