/*
 * Declares an empty internal class with no members or behavior.
 */
namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
	internal class NamespaceDoc
	{
	}
}
