/*
 * Empty internal class with no members in the Sdk.Shims namespace.
 */
using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.UA.Sdk.Shims
{
    internal class NamespaceDoc
    {
    }
}
