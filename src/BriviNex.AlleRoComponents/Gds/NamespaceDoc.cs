/*
 * Declares an empty internal class in the Gds namespace, with no members.
 */
using BriviNex.BaseLib.Annotations;


namespace BriviNex.EasyOpc.UA.Gds
{
    class NamespaceDoc
    {
    }
}
