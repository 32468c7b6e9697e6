// Front end of a leaf in the OPC-DA node space (implemented by DALeafFrontEnd).
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
[ComVisible(false)]
public interface IDALeaf : IDANode
{
}
}
