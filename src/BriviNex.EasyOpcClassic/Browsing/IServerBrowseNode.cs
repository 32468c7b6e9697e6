using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.Browsing
{
    /// <summary>
    /// Represents an item of a structure (typically tree-like) that describes the namespace of an OPC server.
    /// </summary>
    [ComVisible(false)]
    public interface IServerBrowseNode
    {
        /// <summary>
        /// Gets the server descriptor.
        /// </summary>
        [NotNull]
        ServerDescriptor ServerDescriptor
        {
            // Pure getters: reading these properties has no side effects.
            [Pure]
            get;
        }

        /// <summary>
        /// Gets the <see cref="ServerElement"/>
        /// </summary>
        [CanBeNull]
        ServerElement ServerElement
        {
            [Pure]
            get;
        }

        /// <summary>
        /// Creates a copy of the object.
        /// </summary>
        [NotNull]
        IServerBrowseNode Duplicate();
    }
}
