/*
 * Supplies a browse setup with nothing to browse: an EmptyBrowseable source, the default
 * presentation and node presentation, a one-level path, no selection and no selectable nodes, so a
 * browse form can run when no real support is given. Each Create method returns a new object on
 * every call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComponentModel;


namespace BriviNex.BaseLib.Forms.Browsing
{

/// <summary>
/// IBrowseSupport implementation that does nothing.
/// </summary>
internal class DefaultBrowseSupport: IBrowseSupport
{
    #region Implementation of IBrowseSupport

    /// <summary>
    /// A one-element path holding a placeholder object; a new one is built on every read, so two
    /// reads never share the same element.
    /// </summary>
    public IEnumerable<object> CurrentPath
    {
        get { return new object[] {new object()}; }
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
        return new BrowseNodesControlOptions
            {
                ListAllowAllViews = true,
                SelectedListAllowAllViews = true,
            };
    }

    public INodePresentation CreateNodePresentation()
    {
        return new DefaultNodePresentation();
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Every node is rejected, so nothing can be selected.
    /// </summary>
    public bool SelectableFilter(object node)
    {
        Contract.Requires<ArgumentNullException>(node != null, nameof(node));

        return false;
    }

    #endregion
}

}
