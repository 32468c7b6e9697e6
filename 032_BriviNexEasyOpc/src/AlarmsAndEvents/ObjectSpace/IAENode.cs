/*
 * Declares a node type that reports only its AENodeKind classification.
 */
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ObjectSpace
{
    [ComVisible(false)]
    public interface IAENode
    {
        AENodeKind NodeKind
        {
            get;
        }
    }
}
