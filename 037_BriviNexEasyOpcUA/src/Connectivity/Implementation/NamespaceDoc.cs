/*
 * Empty marker class whose attribute flags this namespace internal-only.
 */
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Connectivity.Implementation
{
    [InternalOnlyNamespace(true, true)]
    internal class NamespaceDoc
    {
    }
}
