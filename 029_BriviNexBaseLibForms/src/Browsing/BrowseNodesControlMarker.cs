using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// A snapshot of the control's current path and terminal node place, used as one entry in the
    /// back/forward history.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class BrowseNodesControlMarker
    {
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // This cannot be tested, because CurrentPath is not settable from outside.
            Contract.Invariant(CurrentPath != null);
        }

        public BrowseNodesControlMarker([NotNull] IBrowseNodesControl browseNodesControl)
        {
            ContractUtils.RequiresNotNull(browseNodesControl, "browseNodesControl");
            CurrentPath = new object[0];
            // Here it would be better to obtain just the PropertyBag (without making a full clone).
            // However, the curently used implementation of cloning will do.
            var currentIBrowseNodesControl = browseNodesControl.CurrentIBrowseNodesControl;
            if (currentIBrowseNodesControl == null)
                return;
            var propertyBag = currentIBrowseNodesControl.PropertyBag;
            if (propertyBag == null)
                return;
            if (propertyBag.CurrentPath == null)
                return;
            if (!propertyBag.CurrentPath.Any())
                return;
            // Null entries are dropped and the path is copied into an array, so later changes to
            // the control's path do not alter this snapshot. A path of only nulls gives an empty
            // array, and IsValid is then false.
            CurrentPath = propertyBag.CurrentPath.Where(o => o != null).ToArray();
            // Taken from the outer control, not from CurrentIBrowseNodesControl.
            TerminalNodePlace = browseNodesControl.TerminalNodePlace;
        }

        [NotNull]
        public IEnumerable<object> CurrentPath { get; private set; }

        public BrowseTerminalNodePlace TerminalNodePlace { get; private set; }

        public bool IsValid
        {
            // ReSharper disable once PossibleNullReferenceException
            get { return CurrentPath.Any(); }
        }
    }
}
