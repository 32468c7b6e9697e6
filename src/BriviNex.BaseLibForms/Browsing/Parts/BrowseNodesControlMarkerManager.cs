using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Implements management of markers.
    /// </summary>
    internal class BrowseNodesControlMarkerManager
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="browseNodesControl">Browse nodes control to which this marker manager belongs.</param>
        public BrowseNodesControlMarkerManager([NotNull] BrowseNodesControl browseNodesControl)
        {
            _browseNodesControl = browseNodesControl;
        }

        /// <summary>
        /// Maximum number of markers retained.
        /// </summary>
        public int MaximumMarkerCount { get; set; }

        /// <summary>
        /// Ranges from 0 to _markers.Count. A value equal to Count means the current location comes
        /// after the last stored marker and is not stored yet.
        /// </summary>
        private int _currentMarkerIndex;
        /// <summary>
        /// Set while a marker is being restored so that AddMarker does not record the navigation
        /// itself.
        /// </summary>
        private bool _isRestoring;

        /// <summary>
        /// Performs an action for node paths indicated by a range of markers.
        /// </summary>
        /// <remarks>
        /// Markers are iterated from a startIndex in the descending order.
        /// </remarks>
        public void DoNodePathAction(int startIndex, int maxItems, [NotNull] Action<int, IEnumerable<object>, bool> nodePathAction)
        {
            // Clamps to the last marker. With no markers, or with a negative start, the loop does
            // not run.
            if (startIndex > _markers.Count - 1)
            {
                startIndex = _markers.Count - 1;
            }
            for (var markerIndex = startIndex; markerIndex >= 0; markerIndex--)
            {
                if (maxItems <= 0)
                {
                    break;
                }
                var marker = _markers[markerIndex];
                // Invalid markers are skipped and do not count against maxItems.
                if (marker.IsValid)
                {
                    nodePathAction(markerIndex, marker.CurrentPath, (_currentMarkerIndex == markerIndex));
                    maxItems--;
                }
            }
        }

        /// <summary>
        /// Tries going to the previous marker.
        /// </summary>
        public bool GoToBackward()
        {
            if (AnyBackward())
            {
                // When at the end, the current location is stored first without moving the index,
                // so that forward can come back to it. For example, with markers [A, B], index 2
                // and location C, the list becomes [A, B, C] and B is restored at index 1.
                if (!AnyForward())
                {
                    AddMarker(false, true);
                }
                _isRestoring = true;
                var marker = _markers[_currentMarkerIndex - 1];
                // The index is moved before Restore, so it already points at the target while the
                // control changes.
                _currentMarkerIndex--;
                var restored = marker.Restore(_browseNodesControl);
                _isRestoring = false;
                return restored;
            }
            return false;
        }

        /// <summary>
        /// Tries going to the next marker, if there is one.
        /// </summary>
        public bool GoToForward()
        {
            // A marker currently need to exist.
            if (AnyForward())
            {
                _isRestoring = true;
                var marker = _markers[_currentMarkerIndex + 1];
                _currentMarkerIndex++;
                var restored = marker.Restore(_browseNodesControl);
                _isRestoring = false;
                return restored;
            }
            return false;
        }

        /// <summary>
        /// Tries going to a specific marker.
        /// </summary>
        public bool GoTo(int markerIndex)
        {
            // A negative markerIndex is not rejected here.
            if ((markerIndex != _currentMarkerIndex) && (_currentMarkerIndex >= 0) &&
                (markerIndex < _markers.Count))
            {
                // The current location is recorded before the target's validity is checked, so a
                // false result may still have added a marker.
                if (!AnyForward())
                {
                    AddMarker(false, true);
                }
                var marker = _markers[markerIndex];
                if (marker.IsValid)
                {
                    _isRestoring = true;
                    _currentMarkerIndex = markerIndex;
                    var restored = marker.Restore(_browseNodesControl);
                    _isRestoring = false;
                    return restored;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if there is any backward marker.
        /// </summary>
        public bool AnyBackward()
        {
            // True only when the index is past 0, so index 0 never has a backward marker.
            return ((_currentMarkerIndex > 0) && (_currentMarkerIndex - 1 < _markers.Count));
        }

        /// <summary>
        /// Returns true if there is any forward marker.
        /// </summary>
        public bool AnyForward()
        {
            // An index equal to Count, which is past the end, has no forward marker.
            return ((_currentMarkerIndex >= -1) && (_currentMarkerIndex + 1 < _markers.Count));
        }

        /// <summary>
        /// Returns true if there is any marker.
        /// </summary>
        public bool AnyMarker()
        {
            return _markers.Any();
        }

        /// <summary>
        /// Adds a new marker, at the end of markers, indicating the current path.
        /// </summary>
        /// <returns>True if new marker was added, false if not.</returns>
        /// <remarks>
        /// This is commonly called just before the current path is changed.
        /// </remarks>
        public bool AddMarker()
        {
            // Appends the marker and moves the index past it, to Count.
            return AddMarker(true, false);
        }

        /// <summary>
        /// Creates a new marker, adjacent to the current path.
        /// </summary>
        /// <returns>True if new marker was created, false if not.</returns>
        /// <remarks>
        /// Creates marker in a fashion that the new path would get to the <b>CurrentMarkerIndex</b>
        /// property.This is commonly called after the current path got changed, but to store items before it, rather than after it.
        /// </remarks>
        public bool CreateMarker()
        {
            // Replaces the current marker when the index points at one, after dropping any forward
            // markers.
            return AddMarker(false, false);
        }

        /// <summary>
        /// Adds a new marker indicating the current path.
        /// </summary>
        /// <param name="addToEnd">When true, added to the end. When false, new marker either replaces or is added.</param>
        /// <param name="noChangeCurrentIndex">When true, the <b>CurrentMarkerIndex</b>
        /// property will be kept intact, otherwise it will be changed so that the new marker would
        /// be made current.</param>
        /// <returns>True if new marker was added, false if not.</returns>
        public bool AddMarker(bool addToEnd, bool noChangeCurrentIndex)
        {
            // When getting restored to a particular marker, we don't wanna create additional markers.
            if (_isRestoring) return false;

            // Don't do this if the feature is disabled.
            if (MaximumMarkerCount <= 0) return false;

            // Check that browse status is appropriate.
            if ((_browseNodesControl.Status & BrowseNodesControlStatus.SettingCurrentPath) == BrowseNodesControlStatus.SettingCurrentPath)
            {
                // Nothing is recorded while the control itself is setting its current path.
                return false;
            }

            var isNewMarker = true;

            if (!addToEnd)
            {
                // Dropping the forward markers first means that recording a new location ends the
                // old forward history, even when this call then returns false.
                ResetForwards();

                // The index points at an existing marker, so that marker is replaced in place
                // rather than a new one appended.
                if ((_currentMarkerIndex >= 0) && (_currentMarkerIndex < _markers.Count))
                {
                    isNewMarker = false;
                    // Check if current path is same as what we present before.

                    var newMarker = new BrowseNodesControlMarker(_browseNodesControl);
                    if (!newMarker.IsValid)
                    {
                        return false;
                    }

                    // ReSharper disable RedundantAssignment
                    if (newMarker.IsSame(_markers[_currentMarkerIndex]))
                    {
                        // The path is unchanged, so the existing marker is kept and false is
                        // returned.
                        return false;
                    }
                    // ReSharper restore RedundantAssignment

                    _markers[_currentMarkerIndex] = newMarker;
                }
            }

            if (isNewMarker)
            {
                var marker = new BrowseNodesControlMarker(_browseNodesControl);
                if (!marker.IsValid)
                {
                    return false;
                }

                // Check if source path is same as last marker path.
                var lastIndex = _markers.Count - 1;
                // A path equal to the last marker is not appended a second time.
                if ((lastIndex >= 0) && marker.IsSame(_markers[lastIndex]))
                {
                    return false;
                }
                _markers.Add(marker);

                // Normalize the size.
                while (MaximumMarkerCount <= _markers.Count)
                {
                    // The oldest markers are dropped first. The loop keeps fewer markers than
                    // MaximumMarkerCount; for example, a maximum of 10 keeps at most 9.
                    _markers.RemoveAt(0);
                    if (_currentMarkerIndex > 0)
                    {
                        _currentMarkerIndex--;
                    }
                }
            }
            if (!noChangeCurrentIndex)
            {
                // The index is set one past the last marker in both the append case and the
                // replace case.
                _currentMarkerIndex = _markers.Count;
            }
            return true;
        }

        /// <summary>
        /// Resets the marker manager.
        /// </summary>
        public void Reset()
        {
            // Resets to 0, which is the same position that an empty list gives as "past the end".
            _currentMarkerIndex = 0;
            _markers.Clear();
        }

        /// <summary>
        /// Resets forward markers.
        /// </summary>
        public void ResetForwards()
        {
            // We are removing top end items, the backward ones remain unchanged.
            for (var i = (_markers.Count - 1); (i > _currentMarkerIndex) && (i >= 0); i--)
            {
                // Removes from the end so that the indices of the markers still to be checked stay
                // valid.
                _markers.RemoveAt(i);
            }
        }

        [NotNull]
        private readonly BrowseNodesControl _browseNodesControl;

        [NotNull, ItemNotNull]
        private readonly List<BrowseNodesControlMarker> _markers = new List<BrowseNodesControlMarker>();

        /// <summary>
        /// Updates the markers in case the nodes have changed.
        /// </summary>
        public void Update([NotNull] BrowseNodeTracker nodePathTracker)
        {
            foreach (var marker in _markers)
            {
                // Markers are refreshed in place. Those that become invalid stay in the list and
                // are skipped by DoNodePathAction and GoTo.
                marker.Update(nodePathTracker);
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_markers != null);
        }
    }
}
