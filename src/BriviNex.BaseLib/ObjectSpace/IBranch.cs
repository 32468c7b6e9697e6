using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.NodeSpace;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// Branch in the Object Space. Branches can contain any number of other branches and leaves.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface IBranch
    {
        /// <summary>
        /// The subnodes of this node.
        /// </summary>
        /// <value>
        /// The node collection.
        /// </value>
        [ElementsNotNull]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        NodeCollection Nodes { get; }
    }
}
