/*
 * Supplies fixed fallback answers for the browse-support contract: a one-element current path,
 * minimum level 1, single selection and no preselected paths. Terminal nodes prefer the list, the
 * browseable source is empty, and the filter makes no node selectable. It holds no state, so
 * Dispose has nothing to release.
 */
using System.Collections.Generic;
using System.Linq;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{
    /// <summary>
    ///     Implements the default behavior of the <see cref="IBrowseSupport"/> interface.
    /// </summary>
    internal class DefaultBrowseSupport : IBrowseSupport
    {
        public IEnumerable<object> CurrentPath
        {
            // Each read builds a new array holding one fresh placeholder object, so two reads
            // never return the same instance or equal elements.
            get { return new object[] { new object() }; }
        }

        public int MinimumLevel
        {
            get { return 1; }
        }

        public bool MultiSelect
        {
            get { return false; }
        }

        public IEnumerable<IEnumerable<object>> SelectedNodePaths
        {
            get { return Enumerable.Empty<IEnumerable<object>>(); }
        }

        public BrowseTerminalNodePlace TerminalNodePlace
        {
            get { return BrowseTerminalNodePlace.PreferList; }
        }

        public IBrowseable CreateBrowseable()
        {
            return new EmptyBrowseable();
        }

        public IBrowsePresentation CreateBrowsePresentation()
        {
            return new DefaultBrowsePresentation();
        }

        public BrowseNodesControlOptions CreateControlOptions()
        {
            var result = new BrowseNodesControlOptions();
            // Both list views allow every view mode; all other options keep the defaults of
            // BrowseNodesControlOptions.
            result.ListAllowAllViews = true;
            result.SelectedListAllowAllViews = true;
            return result;
        }

        public INodePresentation CreateNodePresentation()
        {
            return new DefaultNodePresentation();
        }

        public void Dispose()
        {
        }

        public bool SelectableFilter(object node)
        {
            // Returning false for every node, null included, means nothing can be selected.
            return false;
        }
    }
}
