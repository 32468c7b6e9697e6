// Back end of a branch in the OPC-DA node space (written from its users: IDAComponentBackEnd.RootBackEnd,
// DAServerComponent, which assigns it as the root node back end).
using System.Runtime.InteropServices;
using BriviNex.BaseLib.NodeSpace;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
[ComVisible(false)]
public interface IDABranchBackEnd : IBranchBackEnd, IDANodeBackEnd
{
}
}
