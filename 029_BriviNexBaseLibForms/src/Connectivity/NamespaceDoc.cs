/*
 * Declares an empty internal class in the Connectivity namespace, without members.
 */
namespace BriviNex.BaseLib.Forms.Connectivity
{
    internal class NamespaceDoc
    {
    }
}
