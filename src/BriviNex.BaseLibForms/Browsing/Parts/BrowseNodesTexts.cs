using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Provides texts used in flat node path display.
    /// </summary>
    internal class BrowseNodesTexts
    {
        /// <summary>
        /// Sets an arbitrary text to the specified text ID.
        /// </summary>
        public void SetText(BrowseNodesTextId textId, [NotNull] string text)
        {
            // An ID with no matching case is silently ignored, so a newly added text ID changes
            // nothing until a case is added here. The text is stored as given; format strings are
            // not checked for their {0} item at this point.
            switch (textId)
            {
                // The format should keep its {0} item, which receives the node browse name.
                case BrowseNodesTextId.NodeBrowseNameInPathTextFormat:
                    NodeBrowseNameInPathTextFormat = text;
                    break;
                // Each property starts from the BrowsingResource value, so a text never set here
                // keeps that resource text.
                case BrowseNodesTextId.NullNodeDisplayNameInPathText:
                    NullNodeDisplayNameInPathText = text;
                    break;
                case BrowseNodesTextId.NodeBrowseNameSeparatorInPathText:
                    NodeBrowseNameSeparatorInPathText = text;
                    break;
                // The format should keep its {0} item, which receives the node ID rather than a
                // name.
                case BrowseNodesTextId.UnknownNodeDisplayNameTextFormat:
                    UnknownNodeDisplayNameTextFormat = text;
                    break;
                case BrowseNodesTextId.NullNodeWithParentText:
                    NullNodeWithParentText = text;
                    break;
            }
        }

        #region Private implementation

        /// <summary>
        /// The empty invariant method is kept for tooling that finds it by name; the attributes
        /// keep the unused-member warnings quiet.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Auto-properties

        /// <summary>
        /// The text by which to separate node browse names in the resulting path string.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        public string NodeBrowseNameSeparatorInPathText { get; private set; } = BrowsingResource.NodeBrowseNameSeparatorInPathText;

        /// <summary>
        /// The text format used when a node browse name is to be included in the path string.
        /// Format item {0} represents the node browse name string.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        public string NodeBrowseNameInPathTextFormat { get; private set; } = BrowsingResource.NodeBrowseNameInPathTextFormat;

        /// <summary>
        /// The text to be included in the path string when the actual node is <c>null</c>.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        public string NullNodeDisplayNameInPathText { get; private set; } = BrowsingResource.NullNodeDisplayNameInPathText;

        /// <summary>
        /// The text format used when a node browse name is unknown.
        /// Format item {0} represents the node ID.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        public string UnknownNodeDisplayNameTextFormat { get; private set; } = BrowsingResource.UnknownNodeDisplayNameTextFormat;

        /// <summary>
        /// The text format used when the last path element is null and the new path element details ought to be displayed.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        public string NullNodeWithParentText { get; private set; } = BrowsingResource.NullNodeWithParentText;
        #endregion
    }
}
