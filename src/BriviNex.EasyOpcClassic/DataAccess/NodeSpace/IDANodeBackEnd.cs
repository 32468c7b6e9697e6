// Back end of a node in the OPC-DA node space (written from its users: IDALeafBackEnd, IDABranchBackEnd).
using System.Runtime.InteropServices;
using BriviNex.BaseLib.NodeSpace.Internal;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
[ComVisible(false)]
public interface IDANodeBackEnd : INodeBackEnd
{
}
}
