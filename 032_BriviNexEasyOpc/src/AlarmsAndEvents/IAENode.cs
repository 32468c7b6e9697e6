using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Describes an interface implemented by front-end objects of nodes (a branch or a leaf) in an <see cref="EasyAEClient"/>'s address space object model.
    /// </summary>
    [ComVisible(false)]
    public interface IAENode
    {
        /// <summary>
        /// Determines whether the node is an event source, event area, or an event root.
        /// </summary>
        AENodeKind NodeKind //NOSONAR: Breaking change
        {
            // The value is Source, Area or Root; None means that the kind has not been set.
            get;
        }
    }
}
