// The event source of a leaf of the OPC Wizard server, through which the server asks for the value of an OPC read and
// hands on the value of an OPC write (OpcWizardServerLib); OWLeafBackEnd handles it.
using System.Runtime.InteropServices;

namespace OpcWizardServerLib
{

/// <summary>
/// The events of a leaf: Read is raised for each OPC read of its item, Write for each OPC write.
/// </summary>
[ComVisible(false)]
public interface DOWLeafEvents_Event
{
	event DOWLeafEvents_ReadEventHandler Read;

	event DOWLeafEvents_WriteEventHandler Write;
}
}
