/*
 * Holds one navigable node together with the direction of the reference it was reached through and
 * an optional link to the node it came from, so following ParentNode walks a chain back to a root.
 * The node, parent and direction are fixed at construction. DirectionFilter and References are
 * settable slots that the owner fills in later. ToString delegates to the wrapped node, so a chain
 * prints as its nodes do.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;

#pragma warning disable 1591     // https://msdn.microsoft.com/en-us/library/87ex1ays(v=vs.110).aspx

namespace BriviNex.BaseLib.Navigation.Internal
{
/// <summary>
/// A non-COM object to used to hold temporary Navigable nodes in <see cref="NavigatingVisitor"/>.
/// </summary>
[ComVisible(false)]
[Designable(false)]
public class NavigableBrowseNode : Object2
{
    /// <summary>
    /// Checks the node before chaining and passes a null parent, so nodes built this way are roots.
    /// </summary>
    public NavigableBrowseNode([NotNull] INavigableNode navigableNode, NavigableReferenceDirections referenceDirection)
        : this(Always.PassThroughNonNull(navigableNode, nameof(navigableNode)), referenceDirection, null) { }

    public NavigableBrowseNode([NotNull] INavigableNode navigableNode, NavigableReferenceDirections referenceDirection,
        [CanBeNull] NavigableBrowseNode parentNode)
        : base()
    {
        Always.RequiresNotNull(navigableNode, nameof(navigableNode));

        // Assigns
        NavigableNode = navigableNode;
        // A null parent is allowed and marks the root of a chain.
        ParentNode = parentNode;
        ReferenceDirection = referenceDirection;
    }

    /// <summary>
    /// Starts at All, independent of the ReferenceDirection passed to the constructor; callers
    /// narrow it after construction.
    /// </summary>
    public NavigableReferenceDirections DirectionFilter { get; set; } = NavigableReferenceDirections.All;

    [NotNull]
    public INavigableNode NavigableNode { get; }

    [CanBeNull]
    public NavigableBrowseNode ParentNode { get; }

    public NavigableReferenceDirections ReferenceDirection { get; }

    /// <summary>
    /// Null until assigned; nothing in this type populates it.
    /// </summary>
    [CanBeNull]
    public IEnumerable<INavigableReference>? References { get; set; }

    public override string ToString()
    {
        return NavigableNode.ToString();
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}

}
