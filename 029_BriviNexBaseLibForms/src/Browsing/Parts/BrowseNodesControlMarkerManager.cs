/*
 * Keeps a back/forward history of a browse control's current path as a list of markers plus a
 * current index. After a normal add, the index points one past the last marker. When not adding to
 * the end, every marker after the current index is dropped and the marker at that index is
 * overwritten. Nothing is recorded while the restoring flag is set or while the control's status
 * has the SettingCurrentPath bit. AnyBackward and AnyForward compare the index with the list
 * count.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal class BrowseNodesControlMarkerManager
    {
        #region Construction

        public BrowseNodesControlMarkerManager([NotNull] BrowseNodesControl browseNodesControl)
        {
            ContractUtils.RequiresNotNull(browseNodesControl, "browseNodesControl");

            _browseNodesControl = browseNodesControl;
        }

        #endregion

        #region 'Magic' Methods

        public bool AnyBackward()
        {
            // With 3 markers and index 3, as after an add, this is true since 2 < 3. At index 0 it
            // is false.
            return (_currentMarkerIndex > 0) && (_currentMarkerIndex - 1 < _markers.Count);
        }

        public bool AnyForward()
        {
            // With 3 markers, index 3 gives false and index 1 gives true since 2 < 3. The lower
            // bound admits -1.
            return (_currentMarkerIndex >= -1) && (_currentMarkerIndex + 1 < _markers.Count);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool AnyMarker()
        {
            return _markers.Any();
        }

        #endregion

        #region Public Methods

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

            // This is a bit-mask test: only the SettingCurrentPath bit matters, and other status
            // bits may be set.
            if ((_browseNodesControl.Status & BrowseNodesControlStatus.SettingCurrentPath)
                == BrowseNodesControlStatus.SettingCurrentPath)
                return false;

            var addMarker = true;
            if (!addToEnd)
            {
                // With 3 markers and index 1, marker 2 is removed and marker 1 is then replaced,
                // leaving 2 markers and index 2.
                ResetForwards();

                // An index equal to the count, the usual state after an add, fails this test. The
                // new marker is then appended below instead.
                if ((_currentMarkerIndex >= 0) && (_currentMarkerIndex < _markers.Count))
                {
                    // Not adding marker, but replacing the existing one
                    addMarker = false;
                    var marker = new BrowseNodesControlMarker(_browseNodesControl);
                    // An empty path records nothing and returns false, but the forward trim above
                    // has already happened.
                    if (!marker.IsValid)
                        return false;

                    _markers[_currentMarkerIndex] = marker;
                }
            }
            if (addMarker)
            {
                // Adding new marker at the end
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
            // This restores the initial state: an empty list and index 0.
            _currentMarkerIndex = 0;
            _markers.Clear();
        }

        public void ResetForwards()
        {
            // With 5 markers and index 2, markers 4 and 3 are removed, leaving 3. An index at or
            // beyond the last position removes nothing.
            for (var i = _markers.Count - 1; (i > _currentMarkerIndex) && (i >= 0); i--)
                _markers.RemoveAt(i);
        }

        #endregion


        #region Private Fields

        [NotNull]
        private readonly BrowseNodesControl _browseNodesControl;

        [NotNull]
        private readonly List<BrowseNodesControlMarker> _markers = new List<BrowseNodesControlMarker>();

        private int _currentMarkerIndex;

        private bool _isRestoring;

        #endregion
    }
}
