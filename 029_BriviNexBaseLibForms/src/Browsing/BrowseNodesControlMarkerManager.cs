/*
 * Keeps a back/forward history of browse positions for a BrowseNodesControl, one marker per
 * recorded path. AddMarker snapshots the control's current path into a BrowseNodesControlMarker
 * and either appends it or overwrites the marker at the current index. It then moves the index
 * past the end of the list. AnyBackward and AnyForward read that index against the list length.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    internal class BrowseNodesControlMarkerManager
    {
        [NotNull]
        private readonly BrowseNodesControl _browseNodesControl;
        [NotNull]
        private readonly List<BrowseNodesControlMarker> _markers = new List<BrowseNodesControlMarker>();

        /// <summary>
        /// After each AddMarker that changes the index, this equals _markers.Count, which points
        /// one past the last marker.
        /// </summary>
        private int _currentMarkerIndex;
        private bool _isRestoring;

        public BrowseNodesControlMarkerManager([NotNull] BrowseNodesControl browseNodesControl)
        {
            ContractUtils.RequiresNotNull(browseNodesControl, "browseNodesControl");
            this._browseNodesControl = browseNodesControl;
        }

        public bool AnyBackward()
        {
            // For example, after one marker is added the index is 1 and the count is 1, so
            // backward is possible and forward is not.
            return _currentMarkerIndex > 0 && _currentMarkerIndex - 1 < _markers.Count;
        }

        public bool AnyForward()
        {
            return _currentMarkerIndex >= -1 && _currentMarkerIndex + 1 < _markers.Count;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool AnyMarker()
        {
            return _markers.Any();
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool AddMarker()
        {
            return AddMarker(true, false);
        }

        public bool CreateMarker()
        {
            return AddMarker(false, false);
        }

        public bool AddMarker(bool addToEnd, bool noChangeCurrentIndex)
        {
            // Adding is refused while a marker is being restored, so that restoring does not
            // record itself.
            if (_isRestoring)
                return false;
            if ((_browseNodesControl.Status & BrowseNodesControlStatus.SettingCurrentPath) == BrowseNodesControlStatus.SettingCurrentPath)
                return false; // to prevent from the clicked path markers to be overwritten
            var doAdd = true;
            if (!addToEnd)
            {
                // Drops markers above the current index first; with 5 markers and index 2, slots 4
                // and 3 are removed and 3 markers remain.
                ResetForwards();
                if (_currentMarkerIndex >= 0 && _currentMarkerIndex < _markers.Count)
                {
                    // The current slot exists, so it is overwritten instead of a new marker being
                    // appended.
                    doAdd = false;
                    // Here it would be better to peek the PropertyBag (without making a full clone),
                    // but the curently used implementation of cloning will do.
                    var clonedControl = new BrowseNodesControlMarker(_browseNodesControl);
                    // A marker with an empty path is never stored, and the call reports false.
                    if (!clonedControl.IsValid)
                        return false;
                    _markers[_currentMarkerIndex] = clonedControl;
                }
            }
            if (doAdd)
            {
                var clonedControl = new BrowseNodesControlMarker(_browseNodesControl); // Peek is better.
                if (!clonedControl.IsValid)
                    return false;
                _markers.Add(clonedControl);
            }
            if (!noChangeCurrentIndex)
            {
                // When noChangeCurrentIndex is true, the index stays where it was even though a
                // marker may have been added.
                _currentMarkerIndex = _markers.Count;
            }
            return true;
        }

        public void Reset()
        {
            _currentMarkerIndex = 0;
            _markers.Clear();
        }

        public void ResetForwards()
        {
            // Removes from the end toward the current index, keeping every marker at or below it;
            // if the index is at or past the end, nothing is removed.
            for (int i = _markers.Count - 1; i > _currentMarkerIndex && i >= 0; i--)
            {
                _markers.RemoveAt(i);
            }
        }
    }
}
