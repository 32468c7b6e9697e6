/*
 * Declares one internal class with no members inside the diagnostics namespace.
 */
namespace BriviNex.BaseLib.Diagnostics
{

internal class NamespaceDoc
{
}

}
