using BriviNex.BaseLib.Annotations;
using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// The <c>Implementation</c> namespace contains logic that is not specific exclusively to console or graphical workflows,
    /// nor specific to any particular technology.
    /// </summary>
    [InternalOnlyNamespace(true, true)]
    internal class NamespaceDoc
    {
    }
}
