/*
 * Limits a wrapped browseable to parents that satisfy ParentNodePredicate. For a rejected parent,
 * browsing yields empty branches and leaves with no exceptions, cache invalidation does nothing
 * and no node is selectable. For an accepted parent, and for every member not overridden here,
 * calls go straight to the base browseable. The predicate runs on each call, so its answer is
 * never cached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;
using CA = BriviNex.BaseLib.Diagnostics.Contracts.ContractAnnotations;

namespace BriviNex.BaseLib.Browsing
{
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
public class RestrictedParentNodeBrowseable : DelegatingBrowseable
{
[CA.RequiresNotNull("baseBrowseable")]
[CA.RequiresNotNull("parentNodePredicate")]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
public RestrictedParentNodeBrowseable([NotNull] IBrowseable baseBrowseable, [NotNull] Func<object, bool> parentNodePredicate) :
    base(baseBrowseable)
{
    Contract.Requires<ArgumentNullException>(baseBrowseable != null);
    Contract.Requires<ArgumentNullException>(parentNodePredicate != null);

    // Stored as given; subclasses can replace it through the protected setter.
    ParentNodePredicate = parentNodePredicate;
}

/// <summary>
/// The built predicate rejects a null parent and accepts one whose runtime type is the same as, or
/// derives from, any listed type, as IsSameOrSubclassOf decides; an empty list rejects every
/// parent. The sequence is captured rather than copied, so it is enumerated again on every check.
/// </summary>
[CA.RequiresNotNull("baseBrowseable")]
[CA.RequiresNotNull("parentNodeTypes")]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
public RestrictedParentNodeBrowseable([NotNull] IBrowseable baseBrowseable, [NotNull] IEnumerable<Type> parentNodeTypes) :
    this(baseBrowseable, node => (node != null) && parentNodeTypes.Any(type => node.GetType().IsSameOrSubclassOf(type)))
{
    Contract.Requires<ArgumentNullException>(baseBrowseable != null);
    Contract.Requires<ArgumentNullException>(parentNodeTypes != null);
}

[NotNull]
public Func<object, bool> ParentNodePredicate { get; protected set; }

public override void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
{
    // Rejected parents get empty sequences rather than null, so callers can enumerate both outputs
    // without checks.
    if (!(this.ParentNodePredicate(parentNode)))
    {
        branches = Enumerable.Empty<object>();
        exceptions = Enumerable.Empty<Exception>();
        return;
    }
    base.BrowseBranches(parentNode, nodeFilter, out branches, out exceptions);
}

public override void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
{
    if (!(this.ParentNodePredicate(parentNode)))
    {
        leaves = Enumerable.Empty<object>();
        exceptions = Enumerable.Empty<Exception>();
        return;
    }
    base.BrowseLeaves(parentNode, nodeFilter, out leaves, out exceptions);
}

public override void InvalidateCache(object parentNode)
{
    // Skipping a rejected parent matches the fact that nothing was ever browsed under it.
    if (!(this.ParentNodePredicate(parentNode)))
        return;
    base.InvalidateCache(parentNode);
}

public override bool IsSelectable(object parentNode, object node)
{
    // A rejected parent makes every node under it unselectable, whatever the base would say.
    if (!(this.ParentNodePredicate(parentNode)))
        return false;
    return base.IsSelectable(parentNode, node);
}

[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
public override bool MatchNode(object parentNode, object nodeA, object nodeB)
{
    // No predicate check here, so nodes are still matched under a rejected parent.
    return base.MatchNode(parentNode, nodeA, nodeB);
}

#region Invariant and Object Invariant

[ContractInvariantMethod]
[UsedImplicitly, SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
private void ObjectInvariant()
{
    Contract.Invariant(ParentNodePredicate != null);
}

#endregion
}

#pragma warning restore 1591
}
