/*
 * Declares an empty internal class with no members, state or behavior.
 */
namespace BriviNex.EasyOpc.UA.Examination;

internal class NamespaceDoc
{
}
