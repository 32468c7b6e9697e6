/*
 * Empty holder class for documentation of the alarms-and-events forms namespace.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms
{
	internal class NamespaceDoc
	{
	}
}
