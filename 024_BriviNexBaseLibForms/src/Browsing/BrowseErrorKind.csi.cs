using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Identifies the kinds of dealing with the browse node error as it occurred on the branch or the leaf
    /// when dealing with the child nodes of a parent node.
    /// </summary>
    [ComVisible(false)]
    public enum BrowseErrorKind
    {
        /// <summary>
        /// For branch nodes only; the node is presented with a leaf "error" node as a replacement for child nodes
        /// when expanded.
        /// </summary>
        Branch = 0,

        /// <summary>
        /// For leaf nodes only; the leaf node is presented with an icon denoting error state.
        /// </summary>
        Leaf = 1,

        /// <summary>
        /// For completeness sake, in case the error cannot be rendered as a node.
        /// Most likely it's some kind of an error related to browsing initialization.
        /// </summary>
        Other = 2
    }
}
