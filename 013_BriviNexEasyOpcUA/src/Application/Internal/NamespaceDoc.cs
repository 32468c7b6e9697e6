/*
 * An empty internal class with no members, declared only in this namespace.
 */
#nullable enable

namespace BriviNex.EasyOpc.UA.Application.Internal;

internal class NamespaceDoc
{
}
