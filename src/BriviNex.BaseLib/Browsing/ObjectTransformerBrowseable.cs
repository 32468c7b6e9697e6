/*
 * Adapts a browseable that works on another representation of nodes. Node arguments go through
 * ObjectTransformer.TransformObject before the call is delegated to the base browseable, and the
 * nodes and types it returns are mapped back with TransformBackObject and TransformBackType.
 * Callers thus see only untransformed nodes, while the wrapped browseable sees only transformed
 * ones. Exceptions and boolean answers pass back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
using CA = BriviNex.BaseLib.Diagnostics.Contracts.ContractAnnotations;

namespace BriviNex.BaseLib.Browsing
{
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

[ComVisible(false)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public class ObjectTransformerBrowseable : DelegatingBrowseable
{
[CA.RequiresNotNull("baseBrowseable")]
[CA.RequiresNotNull("objectTransformer")]
public ObjectTransformerBrowseable([NotNull] IBrowseable baseBrowseable, [NotNull] IObjectTransformer objectTransformer) :
    base(baseBrowseable)
{
    Contract.Requires<ArgumentNullException>(baseBrowseable != null);
    Contract.Requires<ArgumentNullException>(objectTransformer != null);

    // Held for the object's lifetime; the invariant requires it to be non-null.
    ObjectTransformer = objectTransformer;
}

[NotNull]
public IObjectTransformer ObjectTransformer { get; private set; }

public override void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
{
    IEnumerable<object> transformedBranches;
    base.BrowseBranches(ObjectTransformer.TransformObject(parentNode), nodeFilter, out transformedBranches, out exceptions);
    // Select is lazy, so TransformBackObject runs only when the caller enumerates branches, and
    // again on every enumeration.
    branches = transformedBranches.Select(ObjectTransformer.TransformBackObject);
}

public override void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
{
    IEnumerable<object> transformedLeaves;
    base.BrowseLeaves(ObjectTransformer.TransformObject(parentNode), nodeFilter, out transformedLeaves, out exceptions);
    // Leaves are mapped back in the same lazy way.
    leaves = transformedLeaves.Select(ObjectTransformer.TransformBackObject);
}

public override IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
{
    // Types returned by the base are mapped back one by one, also lazily.
    return base.
        GetAddableBranchTypes(ObjectTransformer.TransformObject(parentNode), onlyUserAddable).
        Select(ObjectTransformer.TransformBackType);
}

public override IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
{
    return base.
        GetAddableLeafTypes(ObjectTransformer.TransformObject(parentNode), onlyUserAddable).
        Select(ObjectTransformer.TransformBackType);
}

public override void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
{
    // Only the parent needs transforming; the outputs are flags and exceptions, not nodes.
    base.HasChildren(ObjectTransformer.TransformObject(parentNode), out parentHasBranches, out parentHasLeaves, out exceptions);
}

public override void InvalidateCache(object parentNode)
{
    // The parent is transformed so the base invalidates under the same node it was given when
    // browsing.
    base.InvalidateCache(ObjectTransformer.TransformObject(parentNode));
}

public override bool IsBranch(object parentNode, object node)
{
    // A null parent is passed on as null rather than transformed, while the node itself is always
    // transformed; BrowseBranches and the other parent-only methods transform the parent without
    // this null check.
    return base.IsBranch(parentNode == null ? null : ObjectTransformer.TransformObject(parentNode),
        ObjectTransformer.TransformObject(node));
}

public override bool IsLeaf(object parentNode, object node)
{
    return base.IsLeaf(parentNode == null ? null : ObjectTransformer.TransformObject(parentNode),
        ObjectTransformer.TransformObject(node));
}

public override bool IsSelectable(object parentNode, object node)
{
    return base.IsSelectable(parentNode == null ? null : ObjectTransformer.TransformObject(parentNode),
        ObjectTransformer.TransformObject(node));
}

public override bool MatchNode(object parentNode, object nodeA, object nodeB)
{
    // Both nodes are transformed so the base compares them in its own representation.
    return base.MatchNode(parentNode == null ? null : ObjectTransformer.TransformObject(parentNode),
        ObjectTransformer.TransformObject(nodeA), ObjectTransformer.TransformObject(nodeB));
}

#region Invariant and Object Invariant

[ContractInvariantMethod, UsedImplicitly]
private void ObjectInvariant()
{
    Contract.Invariant(ObjectTransformer != null);
}

#endregion
}

#pragma warning restore 1591
}
