/*
 * Bundles a node descriptor with the browse parameters to use for it. Both are set once in the
 * constructors and read back through get-only properties.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    internal class UABrowseEntry
    {
        #region Construction

        /// <summary>
        /// Passes the descriptor through Check.PassThroughNonNull and supplies
        /// UABrowseParameters.Default, then delegates to the two-argument constructor.
        /// </summary>
        public UABrowseEntry([NotNull] UANodeDescriptor nodeDescriptor) : this(Check.PassThroughNonNull(nodeDescriptor),
            UABrowseParameters.Default)
        {
        }

        public UABrowseEntry([NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UABrowseParameters browseParameters)
        {
            NodeDescriptor = nodeDescriptor;
            BrowseParameters = browseParameters;
        }

        #endregion

        #region Public Properties

        [NotNull]
        public UANodeDescriptor NodeDescriptor { get; }
        [NotNull]
        public UABrowseParameters BrowseParameters { get; }

        #endregion

        #region Closing

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
