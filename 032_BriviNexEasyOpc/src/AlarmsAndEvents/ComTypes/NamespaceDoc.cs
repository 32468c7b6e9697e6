/*
 * Empty internal class that holds no members and no behavior.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
	internal class NamespaceDoc
	{
	}
}
