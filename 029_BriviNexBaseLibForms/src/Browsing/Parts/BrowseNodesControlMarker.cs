/*
 * Records a browse control's current path as a marker for navigation history. Null entries are
 * filtered out, and an empty array is used when the control reports no path. IsValid is true only
 * when at least one non-null element remains.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class BrowseNodesControlMarker
    {
        #region 'Value' Properties

        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        [NotNull]
        public IEnumerable<object> CurrentPath { get; private set; }

        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        public BrowseTerminalNodePlace TerminalNodePlace { get; private set; }

        #endregion

        #region Construction

        public BrowseNodesControlMarker([NotNull] IBrowseNodesControl browseNodesControl)
        {
            ContractUtils.RequiresNotNull(browseNodesControl, "browseNodesControl");

            var currentPath = browseNodesControl.CurrentPath;
            if (currentPath != null)
                currentPath = currentPath.Where((t, i) => t != null);

            CurrentPath = currentPath ?? new object[] {};
        }

        #endregion

        #region 'Magic' Properties

        public bool IsValid
        {
            // Any enumerates the filtered sequence. A path of only nulls, such as {null, null},
            // gives false.
            get { return CurrentPath.Any(); }
        }

        #endregion

        #region Object Invariant

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(CurrentPath != null);
        }

        #endregion
    }
}
