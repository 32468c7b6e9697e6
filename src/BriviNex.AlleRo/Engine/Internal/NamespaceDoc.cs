/*
 * Declares an internal class that has no content or behavior.
 */
namespace BriviNex.EasyOpc.UA.Engine.Internal
{
	internal class NamespaceDoc
	{
	}
}
