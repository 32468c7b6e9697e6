/*
 * Pairs a node descriptor with the browse parameters to use for it, both fixed at construction.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    internal class UABrowseEntry
    {
        /// <summary>
        /// Passes the descriptor through Check.PassThroughNonNull and supplies
        /// UABrowseParameters.Default, so callers that give no parameters get the default browse
        /// settings.
        /// </summary>
        public UABrowseEntry([NotNull] UANodeDescriptor nodeDescriptor)
            : this(Check.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), UABrowseParameters.Default)
        {
        }

        /// <summary>
        /// This overload checks neither argument itself.
        /// </summary>
        public UABrowseEntry([NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UABrowseParameters browseParameters)
        {
            NodeDescriptor = nodeDescriptor;
            BrowseParameters = browseParameters;
        }

        [NotNull]
        public UANodeDescriptor NodeDescriptor { get; }
        [NotNull]
        public UABrowseParameters BrowseParameters { get; }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
