/*
 * Declares an empty internal class in this namespace, with no members.
 */
using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Collections.ObjectModel.Extensions
{
    internal class NamespaceDoc
    {
    }
}
