using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;


namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{

#region BrowseSupport
///////////////////////////////////////////////////////////////////////////////
// BrowseSupport

#region Interface
///////////////////////////////////////////////////////////////////////////////
// interface BrowseSupport

/// <summary>
/// Provides methods supporting the browsing.
/// </summary>
[ComVisible(false)]
public interface IBrowseSupport : IDisposable
{
    /// <summary>
    /// Returns the described tree top-down path.
    /// </summary>
    [NotNull]
    IEnumerable<object> CurrentPath { get; }

    /// <summary>
    /// Indicates the minimum number of nodes that must be selected for a #SelectableFilter operation to return
    /// True (usually set to 1).
    /// </summary>
    int MinimumLevel { get; }

    /// <summary>
    /// Indicates if the browse user can select multiple nodes in the dialog.
    /// The value will be passed into the multiple-select property of the browse dialog.
    /// </summary>
    bool MultiSelect { get; }

    /// <summary>
    /// Top-down node paths of the nodes already selected, if any.
    /// </summary>
    [NotNull]
    IEnumerable<IEnumerable<object>> SelectedNodePaths { get; }

    /// <summary>
    /// Tells where terminal nodes should initially be shown - in list, or in tree.
    /// </summary>
    BrowseTerminalNodePlace TerminalNodePlace { get; }

    /// <summary>
    /// Creates an IBrowseable object.
    /// </summary>
    [NotNull]
    IBrowseable CreateBrowseable();

    /// <summary>
    /// Creates an IBrowsePresentation object.
    /// </summary>
    [NotNull]
    IBrowsePresentation CreateBrowsePresentation();

    /// <summary>
    /// Creates a BrowseNodesControlOptions object.
    /// </summary>
    [NotNull]
    BrowseNodesControlOptions CreateControlOptions();

    /// <summary>
    /// Creates an INodePresentation object.
    /// </summary>
    [NotNull]
    INodePresentation CreateNodePresentation();

    /// <summary>
    /// A filter that tells, whether a node (given by the node path, while
    /// the #BriviNex.BaseLib.Browsing.PathObject property is set) is selectable.
    /// This corresponds to the SelectableFilterFunction of the BrowseNodesOptions.
    /// </summary>
    /// <param name="node">A node to be checked.</param>
    /// <returns>True if the node is selectable, otherwise false.</returns>
    bool SelectableFilter([NotNull] object node);
}

#endregion // Interface

///////////////////////////////////////////////////////////////////////////////
// BrowseSupport

#region DefaultBrowseSupport
///////////////////////////////////////////////////////////////////////////////
// DefaultBrowseSupport

/// <summary>
/// Implements a default, empty browse support.
/// </summary>
class DefaultBrowseSupport : IBrowseSupport, IDisposable
{
    /// <summary>
    /// Returns the described tree top-down path.
    /// </summary>
    public IEnumerable<object> CurrentPath
    {
        // The path is empty, matching the empty browseable.
        get { return Enumerable.Empty<object>(); }
    } //CurrentPath

    /// <summary>
    /// Indicates the minimum number of nodes that must be selected for a #SelectableFilter operation to return
    /// True (usually set to 1).
    /// </summary>
    public int MinimumLevel
    {
        // A level of 1 is the usual minimum.
        get { return 1; }
    } //MinimumLevel

    /// <summary>
    /// Indicates if the browse user can select multiple nodes in the dialog.
    /// The value will be passed into the corresponding property of the browse dialog.
    /// </summary>
    public bool MultiSelect
    {
        get { return false; }
    } //MultiSelect

    /// <summary>
    /// Top-down node paths of the nodes already selected, if any.
    /// </summary>
    public IEnumerable<IEnumerable<object>> SelectedNodePaths
    {
        // An empty sequence, never null, so callers can enumerate it without checking.
        get { return Enumerable.Empty<IEnumerable<object>>(); }
    } //SelectedNodePaths

    /// <summary>
    /// Tells where terminal nodes should initially be shown - in list, or in tree.
    /// </summary>
    public BrowseTerminalNodePlace TerminalNodePlace
    {
        get { return BrowseTerminalNodePlace.PreferList; }
    } //TerminalNodePlace

    /// <summary>
    /// Creates an IBrowseable object.
    /// </summary>
    public IBrowseable CreateBrowseable()
    {
        // Pairs with the empty path: there is nothing to browse.
        return new EmptyBrowseable();
    } // CreateBrowseable

    /// <summary>
    /// Creates an IBrowsePresentation object.
    /// </summary>
    public IBrowsePresentation CreateBrowsePresentation()
    {
        return new DefaultBrowsePresentation();
    } //CreateBrowsePresentation

    /// <summary>
    /// Creates a BrowseNodesControlOptions object.
    /// </summary>
    public BrowseNodesControlOptions CreateControlOptions()
    {
        // The only settings made here are the two AllowAllViews flags; all other options keep the
        // BrowseNodesControlOptions defaults, which BrowseControlSupport then adjusts.
        var controlOptions = new BrowseNodesControlOptions
                             {
                                 ListAllowAllViews = true,
                                 SelectedListAllowAllViews = true,
                             };
        return controlOptions;
    } // CreateControlOptions

    /// <summary>
    /// Creates an INodePresentation object.
    /// </summary>
    public INodePresentation CreateNodePresentation()
    {
        return new DefaultNodePresentation();
    } //CreateNodePresentation

    /// <summary>
    /// Releases all resources used by this derived object.
    /// </summary>
    public void Dispose()
    {
    } // Dispose

    /// <summary>
    /// A filter that tells, whether a node (given by the node path, while
    /// the #PathObject property is set) is selectable.
    /// </summary>
    /// <param name="node">A node to be checked.</param>
    /// <returns>True if the node is selectable, otherwise false.</returns>
    public bool SelectableFilter(object node)
    {
        // No node is ever selectable, so a dialog using this default support cannot produce a
        // selection.
        return false;
    } // SelectableFilter

} // DefaultBrowseSupport
#endregion // DefaultBrowseSupport

#endregion // BrowseSupport

} // BriviNex.BaseLib.Forms.Browsing.Generalized
