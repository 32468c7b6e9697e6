/*
 * Declares an empty internal class, with no members, in this UA browsing namespace.
 */
using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.UA.Presentation.Browsing
{
    internal class NamespaceDoc
    {
    }
}
