/*
 * Declares an empty internal class in the PubSub Connectivity namespace, with no members.
 */
using BriviNex.BaseLib.Annotations;


namespace BriviNex.EasyOpc.UA.PubSub.Connectivity
{
    class NamespaceDoc
    {
    }
}
