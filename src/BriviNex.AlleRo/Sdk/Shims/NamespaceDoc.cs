/*
 * Declares an empty internal class that holds no state or behaviour.
 */
using System.Runtime.CompilerServices;


namespace BriviNex.EasyOpc.UA.Sdk.Shims;

internal class NamespaceDoc
{
}
