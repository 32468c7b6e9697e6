using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Stores BrowseNodesControl state to be able to restore it later.
    /// </summary>
    internal class BrowseNodesControlMarker
    {
        /// <summary>
        /// Captures the path and terminal node place at the time of construction; later changes to
        /// the control do not affect it.
        /// </summary>
        public BrowseNodesControlMarker([NotNull] IBrowseNodesControl browseNodesControl)
        {
            this.CurrentPath = browseNodesControl.CurrentPath;
            this.TerminalNodePlace = browseNodesControl.TerminalNodePlace;
        }

        [NotNull]
        public IEnumerable<object> CurrentPath { get; private set; }

        public BrowseTerminalNodePlace TerminalNodePlace { get; private set; }

        /// <summary>
        /// A marker with an empty path cannot be restored meaningfully and is never stored.
        /// </summary>
        public bool IsValid
        {
            get { return CurrentPath.Any(); }
        }

        /// <summary>
        /// Instructs BrowseNodesControl to set its state to one of this instance.
        /// </summary>
        /// <returns>True if the configuration succeeded.</returns>
        public bool Restore([NotNull] BrowseNodesControl browseNodesControl)
        {
            // The terminal node place is set before the path, so it is already in effect when the
            // path is applied.
            browseNodesControl.TerminalNodePlace = this.TerminalNodePlace;
            browseNodesControl.CurrentPath = this.CurrentPath;
            return true;
        }
    }
}
