// Back end of a branch in the OPC-DA node space (the type of IDAComponentBackEnd.RootBackEnd, which
// DAServerComponent assigns as the root node back end).
using System.Runtime.InteropServices;
using BriviNex.BaseLib.NodeSpace;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
[ComVisible(false)]
public interface IDABranchBackEnd : IBranchBackEnd, IDANodeBackEnd
{
}
}
