// Back end of an area in the OPC-A&E node space (the type of IAEComponentBackEnd.RootBackEnd).
using System.Runtime.InteropServices;
using BriviNex.BaseLib.NodeSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
{
[ComVisible(false)]
public interface IAEAreaBackEnd : BriviNex.BaseLib.ObjectSpace.IBranchBackEnd
{
}
}
