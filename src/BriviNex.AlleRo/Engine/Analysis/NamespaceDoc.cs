/*
 * Declares an empty internal class with no fields, methods or behavior.
 */
namespace BriviNex.EasyOpc.UA.Engine.Analysis
{
	internal class NamespaceDoc
	{
	}
}
