/*
 * Adds a set of node types to a wrapped browseable. Any node that is an instance of one of
 * MatchTypes counts as a branch and as this browseable's own node without asking the base. Two
 * such nodes match when object.Equals finds them equal, and every other case is left to the base
 * browseable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using CA = BriviNex.BaseLib.Diagnostics.Contracts.ContractAnnotations;

namespace BriviNex.BaseLib.Browsing
{
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

/// <summary>
/// Delegates browsing to the base browseable, and takes the nodes of the MatchTypes (the nodes that browsing starts
/// from, which the base browseable browses below but does not itself return) as its branches, matching them by equality.
/// </summary>
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public class TypeMatchBrowseable : DelegatingBrowseable
{
[CA.RequiresNotNull("baseBrowseable")]
[CA.RequiresNotNull("matchTypes")]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
public TypeMatchBrowseable([NotNull] IBrowseable baseBrowseable, [NotNull] ISet<Type> matchTypes) :
    base(baseBrowseable)
{
    Contract.Requires<ArgumentNullException>(baseBrowseable != null);
    Contract.Requires<ArgumentNullException>(matchTypes != null);

    // Kept by reference, so later changes to the set affect the answers.
    MatchTypes = matchTypes;
}

[NotNull]
public ISet<Type> MatchTypes { get; private set; }

public override bool IsBranch(object parentNode, object node)
{
    return IsOfMatchType(node) || base.IsBranch(parentNode, node);
}

public override bool IsMyNode(object parentNode, object node)
{
    return IsOfMatchType(node) || base.IsMyNode(parentNode, node);
}

public override bool MatchNode(object parentNode, object nodeA, object nodeB)
{
    // Unequal match-type nodes are not rejected here; they fall through to the base, which has the
    // final say.
    if (IsOfMatchType(nodeA) && IsOfMatchType(nodeB) && Equals(nodeA, nodeB))
        return true;
    return base.MatchNode(parentNode, nodeA, nodeB);
}

private bool IsOfMatchType([CanBeNull] object node)
{
    // A null node never counts as a match type.
    if (node is null)
        return false;
    // IsInstanceOfType also accepts derived types and interface implementations; the set is
    // scanned until one type fits, so an empty set makes every node fail.
    foreach (Type matchType in MatchTypes)
        if (matchType.IsInstanceOfType(node))
            return true;
    return false;
}

#region Invariant and Object Invariant

[ContractInvariantMethod]
[UsedImplicitly, SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
private void ObjectInvariant()
{
    Contract.Invariant(MatchTypes != null);
}

#endregion
}

#pragma warning restore 1591
}
