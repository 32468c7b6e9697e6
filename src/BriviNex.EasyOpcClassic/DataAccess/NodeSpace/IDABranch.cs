// Front end of a branch in the OPC-DA node space (implemented by DABranchFrontEnd).
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
[ComVisible(false)]
public interface IDABranch : IDANode
{
}
}
