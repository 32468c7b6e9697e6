using System;
using System.Collections.Generic;
using System.Diagnostics;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Contains human-readable description for an instance type,
    /// and features the surely supported by the type, the feature columns being the columns
    /// for these features.
    /// </summary>

    internal class BrowseTypeDescription
    {
        [LocalizationRequired]
        [CanBeNull]
        private string _displayName; 

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Type _thisType;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEnumerable<Guid> _columns = Array.Empty<Guid>();

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEnumerable<Guid> _childColumns = Array.Empty<Guid>();

        #region Construction and Destruction

        public BrowseTypeDescription([NotNull] IBrowsePresentation browsePresentation,
            [NotNull] INodePresentation nodePresentation, [CanBeNull] Type type)
        {
            // The type must be assigned before Initialize, which reads it to choose which columns
            // to load.
            _thisType = type;
            Initialize(browsePresentation, nodePresentation);
        }

        #endregion

        /// <summary>
        /// A collection of child columns.
        /// </summary>

        [NotNull]
        public IEnumerable<Guid> ChildColumns => _childColumns;

        /// <summary>
        /// A collection of columns.
        /// </summary>

        [NotNull]
        public IEnumerable<Guid> Columns => _columns;

        /// <summary>
        /// This node's human-readable name
        /// </summary>

        [LocalizationRequired]
        [NotNull]
        public string DisplayName => _displayName ?? BrowsingResource.BrowseTypeDescription_DisplayName____;

        /// <summary>
        /// The type this <b>BrowseTypeDescription</b> is describing.
        /// </summary>

        [CanBeNull]
        public Type ThisType => _thisType;

        #region Overridden base members

        /// <summary>
        /// Determines whether the specified <see name="BrowseTypeDescription"/> is equal to the current
        ///  <see name="BrowseTypeDescription"/>.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="T:System.Object"/> is equal to the current <b>BrowseTypeDescription</b>;
        /// otherwise, <b>false</b>.
        /// </returns>

        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // Equality rests on the described type alone; display name and columns are ignored, so
            // two descriptions of the same kind compare equal even if built from different
            // presentations. Two descriptions with no type are equal to each other.
            if (obj is BrowseTypeDescription other && other._thisType == _thisType)
                return true;
            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/>
        /// is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <b>BrowseTypeDescription</b>.
        /// </returns>

        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Must agree with Equals: hashes the type only, with zero for the no-type description.
            return _thisType?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Returns the display name of this instance, or the fully qualified type name when there is none.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> containing the display name or a fully qualified type name.
        /// </returns>

        [LocalizationRequired]
        [MustUseReturnValue]
        public override string ToString()
        {
            // DisplayName is filled by Initialize, so the type-name branch is a fallback only.
            return !string.IsNullOrEmpty(DisplayName) ? DisplayName ?? "" : _thisType?.ToString() ?? "";
        }

        #endregion

        private void Initialize([NotNull] IBrowsePresentation browsePresentation, 
            [NotNull] INodePresentation nodePresentation)
        {
            // Reset every field first, so that each branch below only sets what it owns and the
            // rest is left empty rather than unset.
            _displayName = null;
            _columns = Array.Empty<Guid>();
            _childColumns = Array.Empty<Guid>();

            // With a type, the kind's own columns are set and ChildColumns stays empty; without
            // one, only the fixed columns go to ChildColumns and Columns stays empty.
            if (_thisType != null)
            {
                _displayName = nodePresentation.GetTypeName(_thisType);
                _columns = nodePresentation.GetTypeColumns(_thisType);
            }
            else
            {
                _childColumns = browsePresentation.GetStaticColumns();
            }

            // Fallback so DisplayName is never empty: a kind with no readable name shows its short
            // type name, and the fixed-column description shows "??". This also means the resource
            // fallback in DisplayName is not reached once construction has finished.
            if (String.IsNullOrEmpty(_displayName))
                _displayName = _thisType == null ? "??" : _thisType.Name;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
