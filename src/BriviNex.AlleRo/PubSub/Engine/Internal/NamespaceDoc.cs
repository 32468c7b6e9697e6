/*
 * Declares an empty internal class with no members in this namespace.
 */
namespace BriviNex.EasyOpc.UA.PubSub.Engine.Internal
{
	internal class NamespaceDoc
	{
	}
}
