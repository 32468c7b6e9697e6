// Front end of an event source in the OPC-A&E node space (implemented by AESourceFrontEnd).
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
{
[ComVisible(false)]
public interface IAESource : IAENode
{
}
}
