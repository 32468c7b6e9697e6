/*
 * Declares an empty internal class in the address space namespace, with no members.
 */
using BriviNex.BaseLib;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents.ServerModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
	internal class NamespaceDoc
	{
	}
}
