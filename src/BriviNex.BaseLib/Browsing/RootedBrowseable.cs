/*
 * Wraps a browseable, starting from one root node, and records every node it meets. The record
 * holds the root, all branches and leaves it browses, the nodes it creates, and the parent and
 * node arguments of IsBranch, IsLeaf and the addable-type queries. IsKnownNode reports whether an
 * object is in that record, and the parent predicate handed to the base always accepts. The record
 * is a set compared by reference and guarded by one lock; entries are never removed, so it only
 * grows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using CA = BriviNex.BaseLib.Diagnostics.Contracts.ContractAnnotations;

namespace BriviNex.BaseLib.Browsing
{
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

[ComVisible(false)]
public class RootedBrowseable : RestrictedParentNodeBrowseable
{
[NotNull]
private readonly HashSet<object> _knownNodes = new HashSet<object>(ReferenceEqualityComparer<object>.Default);

[NotNull]
private readonly object _serialize = new object();

[CA.RequiresNotNull("baseBrowseable")]
[CA.RequiresNotNull("rootNode")]
[ContractVerification(false)] // Can't prove this: IsKnownNode(rootNode)
public RootedBrowseable([NotNull] IBrowseable baseBrowseable, [NotNull] object rootNode) :
    base(baseBrowseable, _ => true)
{
    Contract.Requires<ArgumentNullException>(baseBrowseable != null);
    Contract.Requires<ArgumentNullException>(rootNode != null);

    _knownNodes.Add(rootNode);
}

public bool IsKnownNode([NotNull] object node)
{
    Contract.Requires<ArgumentNullException>(node != null);

    // Reads take the same lock as writes, so a lookup never overlaps an update from another
    // browsing call.
    lock (_serialize)
    {
        return _knownNodes.Contains(node);
    }
}

public override void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
    out IEnumerable<Exception> exceptions)
{
    IEnumerable<object> baseBranches;
    base.BrowseBranches(parentNode, nodeFilter, out baseBranches, out exceptions);
    // Need to materialize, so the exceptions generated in the processing above make it and are not stopped by the lazy evaluation down the line
    branches = baseBranches.ToList();
    // The lock covers only the set update, not the base call, so browsing itself can run
    // concurrently.
    lock (_serialize)
    {
        _knownNodes.AddRange(branches);
    }
}

public override void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
    out IEnumerable<Exception> exceptions)
{
    IEnumerable<object> baseLeaves;
    base.BrowseLeaves(parentNode, nodeFilter, out baseLeaves, out exceptions);
    // Need to materialize, so the exceptions generated in the processing above make it and are not stopped by the lazy evaluation down the line
    leaves = baseLeaves.ToList();
    lock (_serialize)
    {
        _knownNodes.AddRange(leaves);
    }
}

public override void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
{
    base.CreateNode(parentNode, type, name, out node, out exception);
    // A null node is not recorded; only an actual created node joins the set.
    if (node != null)
    {
        lock (_serialize)
        {
            _knownNodes.Add(node);
        }
    }
}

public override IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
{
    lock (_serialize)
    {
        // The parent is recorded before delegating, so it stays known even if the base call
        // throws.
        _knownNodes.Add(parentNode);
    }
    return base.GetAddableBranchTypes(parentNode, onlyUserAddable);
}

public override IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
{
    lock (_serialize)
    {
        _knownNodes.Add(parentNode);
    }
    return base.GetAddableLeafTypes(parentNode, onlyUserAddable);
}

public override bool IsBranch(object parentNode, object node)
{
    lock (_serialize)
    {
        // Both arguments are recorded before the base answers, so they become known even when the
        // answer is false.
        _knownNodes.Add(parentNode);
        _knownNodes.Add(node);
    }
    return base.IsBranch(parentNode, node);
}

public override bool IsLeaf(object parentNode, object node)
{
    lock (_serialize)
    {
        _knownNodes.Add(parentNode);
        _knownNodes.Add(node);
    }
    return base.IsLeaf(parentNode, node);
}

#region Invariant and Object Invariant

[ContractInvariantMethod, UsedImplicitly]
private void ObjectInvariant()
{
    Contract.Invariant(this._knownNodes != null);
    Contract.Invariant(this._serialize != null);
}

#endregion
}

#pragma warning restore 1591
}
