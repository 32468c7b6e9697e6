/*
 * Supplies a fallback browse configuration: a one-element path holding a placeholder root, single
 * selection, no preselected nodes, and terminal nodes preferred in the list. Its factory methods
 * return empty or default collaborators. No state is kept between calls, so Dispose has nothing to
 * release.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

using BriviNex.BaseLib.Browsing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    internal class DefaultBrowseSupport : IBrowseSupport, IDisposable
    {
        public IEnumerable<object> CurrentPath
        {
            get
            {
                // A new object is created on every read, so roots from two reads of CurrentPath
                // are never the same reference.
                var root = new object();
                return new object[]
                {
                    root,
                };
            }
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
            // Only the two view flags are set; every other option keeps its default value.
            BrowseNodesControlOptions options = new BrowseNodesControlOptions();
            options.ListAllowAllViews = true;
            options.SelectedListAllowAllViews = true;
            return options;
        }

        public INodePresentation CreateNodePresentation()
        {
            return new DefaultNodePresentation();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Rejects every node, so with MultiSelect false no node can be picked.
        /// </summary>
        public bool SelectableFilter(object node)
        {
            return false;
        }
    }
}
