using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Interaction
{
    /// <summary>
    /// An interface through which viewing of a forest can be requested.
    /// </summary>
    [ComVisible(false)]
    public interface IViewForestInteraction : IInteraction, ICloneable
    {
        /// <summary>
        /// Views a forest.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="nodeType">A type of the objects encountered during traversal.</param>
        /// <param name="forestTraversable">An traversable forest.</param>
        /// <param name="title">A title to be used by the top-level object viewing window.</param>
        void ViewForest([NotNull] IServiceProvider serviceProvider,
            [NotNull] Type nodeType, [NotNull] IForestTraversable forestTraversable, [NotNull] string title);
    }
}
