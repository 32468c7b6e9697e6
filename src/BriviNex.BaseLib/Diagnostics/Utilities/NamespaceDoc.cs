/*
 * Declares one internal class with no members inside the diagnostics utilities namespace.
 */
namespace BriviNex.BaseLib.Diagnostics.Utilities
{

internal class NamespaceDoc
{
}

}
