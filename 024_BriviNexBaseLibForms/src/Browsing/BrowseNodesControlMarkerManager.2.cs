/*
 * Keeps a back/forward history of a BrowseNodesControl's current path and terminal node place, as
 * a list of markers plus a cursor. CreateMarker records the state after trimming forward entries.
 * GoToBackward and GoToForward apply a stored marker to the control and move the cursor. The
 * cursor usually sits one past the last marker, so the live state is stored only when the user
 * steps back.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    internal class BrowseNodesControlMarkerManager
    {
        [NotNull]
        private readonly BrowseNodesControl _browseNodesControl;

        [NotNull]
        private readonly List<BrowseNodesControlMarker> _markers = new List<BrowseNodesControlMarker>();

        /// <summary>
        /// The value runs from 0 up to the marker count. When it equals the count, the live state
        /// has no stored slot yet.
        /// </summary>
        private int _currentMarkerIndex;

        private bool _isRestoring;

        public BrowseNodesControlMarkerManager([NotNull] BrowseNodesControl browseNodesControl)
        {
            _browseNodesControl = browseNodesControl;
        }

        public bool GoToBackward()
        {
            if (AnyBackward())
            {
                // At the live end, the present state is appended first without moving the cursor,
                // so GoToForward can return to it. Example: markers [A,B] with index 2 become
                // [A,B,C], then B is restored and the index becomes 1.
                if (!AnyForward())
                    AddMarker(false, true);
                // While this flag is set, any AddMarker call made during Restore returns false, so
                // applying a stored state is never recorded as a new one.
                _isRestoring = true;
                var marker = _markers[_currentMarkerIndex - 1];
                _currentMarkerIndex -= 1;
                var result = marker.Restore(_browseNodesControl);
                _isRestoring = false;
                return result;
            }
            return false;
        }

        public bool GoToForward()
        {
            if (AnyForward())
            {
                _isRestoring = true;
                var marker = _markers[_currentMarkerIndex + 1];
                _currentMarkerIndex += 1;
                var result = marker.Restore(_browseNodesControl);
                _isRestoring = false;
                return result;
            }
            return false;
        }

        public bool AnyBackward()
        {
            return (_currentMarkerIndex > 0 && _currentMarkerIndex - 1 < _markers.Count);
        }

        public bool AnyForward()
        {
            return (_currentMarkerIndex >= -1 && _currentMarkerIndex + 1 < _markers.Count);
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
            if (_isRestoring)
                return false;

            // Nothing is recorded while the control itself is in the middle of setting its current
            // path.
            if ((_browseNodesControl.Status & BrowseNodesControlStatus.SettingCurrentPath) == BrowseNodesControlStatus.SettingCurrentPath)
                return false;

            bool added = true;
            if (!addToEnd)
            {
                // This runs before validity is checked, so forward entries are dropped even when
                // no marker ends up being stored.
                ResetForwards();
                // When the cursor points at a stored marker, that slot is overwritten instead of a
                // new one being appended. Example: [A,B,C] at index 1 becomes [A,N] with index 2.
                if (_currentMarkerIndex >= 0 && _currentMarkerIndex < _markers.Count)
                {
                    added = false;
                    var marker = new BrowseNodesControlMarker(_browseNodesControl);
                    if (!marker.IsValid)
                        return false;
                    _markers[_currentMarkerIndex] = marker;
                }
            }

            if (added)
            {
                var marker = new BrowseNodesControlMarker(_browseNodesControl);
                if (!marker.IsValid)
                    return false;
                _markers.Add(marker);
            }

            if (!noChangeCurrentIndex)
                _currentMarkerIndex = _markers.Count;
            return true;
        }

        public void Reset()
        {
            _currentMarkerIndex = 0;
            _markers.Clear();
        }

        public void ResetForwards()
        {
            for (int i = _markers.Count - 1; i > _currentMarkerIndex && i >= 0; i--)
                _markers.RemoveAt(i);
        }
    }
}
