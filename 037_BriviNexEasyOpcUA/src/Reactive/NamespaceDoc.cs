/*
 * Declares only an empty internal class in the Reactive namespace.
 */
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Primitives;

namespace BriviNex.EasyOpc.UA.Reactive
{
/// <summary>
/// Has no members, so it holds no state or behavior.
/// </summary>
internal class NamespaceDoc
{
} // NamespaceDoc
} // BriviNex.EasyOpc.UA.Reactive
