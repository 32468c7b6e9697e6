/*
 * Declares an empty internal class with no members or behavior.
 */
namespace BriviNex.BaseLib.Win32
{

internal class NamespaceDoc
{
}

}
