/*
 * Contains only an empty internal class in this namespace.
 */
namespace BriviNex.BaseLib.Runtime.InteropServices.Utilities
{

internal class NamespaceDoc {}

}
