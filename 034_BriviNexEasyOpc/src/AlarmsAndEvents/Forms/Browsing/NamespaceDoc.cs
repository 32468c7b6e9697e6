/*
 * Empty holder class for documentation of the browsing dialogs namespace.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
	internal class NamespaceDoc
	{

	}
}
