/*
 * Declares a memberless class, internal by default, so it is visible only within this assembly.
 */
namespace BriviNex.EasyOpc.UA.Utilities;

class NamespaceDoc
{
}
