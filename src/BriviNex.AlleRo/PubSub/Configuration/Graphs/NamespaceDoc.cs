// This file serves as a vehicle for namespace-level documentation comments.
#pragma warning disable CS1591

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Graphs;

/// <summary>
/// A namespace that declares classes for classifying resulting (partial) configuration trees
/// and exploring their nodes.
/// </summary>
/// <remarks>
/// <para>
/// In this context the term "tree" designates an object of the <see cref="BrowseTree"/> class,
/// a "node" designates an object of the <see cref="BrowseTreeNode"/> class, and a "tree position"
/// designates an object of the <see cref="BrowseTreePosition"/> class.
/// </para>
/// </remarks>
class NamespaceDoc;
