/*
 * Declares an internal class that is empty and has no behavior.
 */
namespace BriviNex.EasyOpc.UA.Discovery
{
	internal class NamespaceDoc
	{
	}
}
