// Back end of a node in the OPC-DA node space (the base of IDALeafBackEnd and IDABranchBackEnd).
using System.Runtime.InteropServices;
using BriviNex.BaseLib.NodeSpace.Internal;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
[ComVisible(false)]
public interface IDANodeBackEnd : INodeBackEnd
{
}
}
