using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Graphs;

namespace BriviNex.BaseLib.Interaction
{
    /// <summary>
    /// An interface through which viewing of a tree can be requested.
    /// </summary>
    [ComVisible(false)]
    public interface IViewTreeInteraction : IInteraction, ICloneable
    {
        /// <summary>
        /// Views a tree.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="nodeType">A type of the objects encountered during traversal.</param>
        /// <param name="treeTraversable">An traversable tree.</param>
        /// <param name="title">A title to be used by the top-level object viewing window.</param>
        void ViewTree([NotNull] IServiceProvider serviceProvider,
            [NotNull] Type nodeType, [NotNull] ITreeTraversable treeTraversable, [NotNull] string title);
    }
}
