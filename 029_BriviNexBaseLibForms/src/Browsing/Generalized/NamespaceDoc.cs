/*
 * Namespace holding the generalized browse support types.
 */
namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{

internal class NamespaceDoc
{
}

}
