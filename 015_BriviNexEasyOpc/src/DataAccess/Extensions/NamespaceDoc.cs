/*
 * Declares an empty internal class with no members in the extensions namespace.
 */
using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    internal class NamespaceDoc
    {
    }
}
