/*
 * Projects each item of a forest traverser through a selector at every depth. The per-item moving
 * and reading come from the SelectingEnumerator base, and this class adds child traversers.
 */
using static System.Diagnostics.Contracts.Contract;
using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

internal class SelectingForestTraverser<TSource, TResult> : SelectingEnumerator<TSource, TResult>,
    IForestTraverser<TResult>
{
    [NotNull]
    private readonly IForestTraverser<TSource> _forestTraverser;

    public SelectingForestTraverser([NotNull] IForestTraverser<TSource> forestTraverser,
        [NotNull] Func<TSource, TResult> selector) :
        base(Check.PassThroughNonNull(forestTraverser, nameof(forestTraverser)),
            Check.PassThroughNonNull(selector, nameof(selector)))
    {
        Requires(forestTraverser != null);
        Requires(selector != null);

        // The inner traverser is kept here because child traversers have to be requested from it.
        this._forestTraverser = forestTraverser;
    }

    #region IForestTraverser interface implementation
    IForestTraverser IForestTraverser.GetChildTraverser()
    {
        return GetChildTraverser();
    }

    public IForestTraverser<TResult> GetChildTraverser()
    {
        var innerResult = this._forestTraverser.GetChildTraverser();
        // Each non-null child is wrapped with the same selector, so the projection reaches every
        // level; a null child stays null.
        return innerResult is null ? null : new SelectingForestTraverser<TSource, TResult>(innerResult, Selector);
    }
    #endregion
}
