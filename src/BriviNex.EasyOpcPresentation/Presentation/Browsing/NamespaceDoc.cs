/*
 * Declares an empty internal class, with no members, in this browsing namespace.
 */
using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.Presentation.Browsing
{
    internal class NamespaceDoc
    {
    }
}
