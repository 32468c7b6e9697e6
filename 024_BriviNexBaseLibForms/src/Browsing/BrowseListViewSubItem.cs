/*
 * Holds the text of one ListView column for one node, but computes that text only on demand from
 * the type descriptions, not at construction. ValidateContent fills Text once and then returns at
 * once until InvalidateContent clears the flag. As a result, the text is recalculated only after
 * an explicit invalidation.
 */
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// A sub-item (=column) of a ListView item.
    /// </summary>
    internal class BrowseListViewSubItem : ListViewItem.ListViewSubItem, IBrowseContent
    {
        [NotNull]
        private readonly BrowseTypeDescriptions _browseTypeDescriptions;

        [NotNull]
        private readonly BrowseNodeWithParent _nodeWithParent;

        /// <summary>
        /// This is false until Text has been computed, so the first ValidateContent call always
        /// computes it.
        /// </summary>
        private bool _isValid;
        private readonly System.Guid _columnGuid;
        private readonly bool _showParentNodePath;

        #region Construction and Destruction

        public BrowseListViewSubItem(
            [NotNull] BrowseTypeDescriptions browseTypeDescriptions,
            [NotNull] BrowseNodeWithParent nodeWithParent,
            System.Guid columnGuid,
            bool showParentNodePath
        )
        {
            _browseTypeDescriptions = browseTypeDescriptions;
            _nodeWithParent = nodeWithParent;
            _columnGuid = columnGuid;
            _showParentNodePath = showParentNodePath;
        }
        #endregion

        /// <summary>
        /// Validates item content.
        /// </summary>
        public bool ValidateContent()
        {
            if (_isValid)
                return true;
            Text = _browseTypeDescriptions.GetContent(_nodeWithParent, _columnGuid, _showParentNodePath);
            _isValid = true;
            // The method always returns true, so callers get no failure signal from it.
            return true;
        }

        /// <summary>
        /// Invalidates the content (causing new content to be calculated at the next call to ValidateContent()).
        /// </summary>
        public void InvalidateContent()
        {
            _isValid = false;
        }

        public override string ToString()
        {
            // Makes sure Text is filled before the base implementation formats the sub-item.
            ValidateContent();
            return base.ToString();
        }
    }
}
