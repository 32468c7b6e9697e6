using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{

/// <summary>
/// Represents an object that provides the support of browsing within a Browse control.
/// </summary>
[ContractClass(typeof(IBrowseSupportContract))]
[SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
public interface IBrowseSupport : IDisposable
{
    /// <summary>
    /// Gets the final current path.
    /// </summary>
    /// <value>
    /// The final current path.
    /// </value>
    [NotNull, ItemNotNull]
    IEnumerable<object> CurrentPath { get; }

    /// <summary>
    /// Determines whether multiple nodes can be selected.
    /// </summary>
    bool MultiSelect { get; }

    /// <summary>
    /// Gets the paths to selected nodes.
    /// </summary>
    /// <value>
    /// The paths to selected nodes.
    /// </value>
    [NotNull, ItemNotNull]
    IEnumerable<IEnumerable<object>> SelectedNodePaths { get; }

    /// <summary>Terminal node place.</summary>
    BrowseTerminalNodePlace TerminalNodePlace { get; }

    /// <summary>
    /// Creates a browseable object.
    /// </summary>
    /// <returns>Created object.</returns>
    [NotNull]
    IBrowseable CreateBrowseable();

    /// <summary>
    /// Creates a browse presentation object.
    /// </summary>
    /// <returns>
    /// Created object.
    /// </returns>
    [CanBeNull]
    IBrowsePresentation? CreateBrowsePresentation();

    /// <summary>
    /// Creates a browse control options.
    /// </summary>
    /// <returns>
    /// Created object.
    /// </returns>
    [NotNull]
    BrowseNodesControlOptions CreateControlOptions();

    /// <summary>
    /// Creates a node presentation object.
    /// </summary>
    /// <returns>
    /// Created object.
    /// </returns>
    [CanBeNull]
    INodePresentation? CreateNodePresentation();

    /// <summary>
    /// This is the method that must return <b>false</b> for items that shall not be shown.
    /// </summary>
    /// <param name="node">
    /// Item under inspection.
    /// </param>
    /// <returns>
    /// <b>True</b> if item can be shown (=can be browsed into). <b>False</b> otherwise.
    /// </returns>
    [ContractAnnotation("node:notnull => true|false")]
    [ContractAnnotation("node:null => false")]
    bool SelectableFilter([CanBeNull] object? node);
}

}
