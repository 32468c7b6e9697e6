using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.UA.Connectivity
{
    /// <summary>
    /// The <c>Connectivity</c> namespace contains implementation of a client-side component models of OPC technologies.
	/// </summary>
    internal class NamespaceDoc
    {
    }
}
