// Back end of an event source in the OPC-A&E node space (the type of AEServerSource.LeafBackEnd).
using System.Runtime.InteropServices;
using BriviNex.BaseLib.NodeSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
{
[ComVisible(false)]
public interface IAESourceBackEnd : ILeafBackEnd
{
}
}
