// Front end of an area in the OPC-A&E node space (implemented by AEAreaFrontEnd).
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
{
[ComVisible(false)]
public interface IAEArea : IAENode
{
}
}
