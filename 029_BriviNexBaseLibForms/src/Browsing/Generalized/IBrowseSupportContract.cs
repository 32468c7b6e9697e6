/*
 * Code Contracts contract class for IBrowseSupport, linked by ContractClassFor and never
 * instantiated because it is abstract. Each member states the condition an implementation must
 * keep: non-null results for the two path sequences, CreateBrowseable and CreateControlOptions,
 * and false from SelectableFilter for a null node. MultiSelect and TerminalNodePlace carry no
 * condition. Dispose stays abstract because IDisposable adds no contract of its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{
/// <summary>
/// Contract for <see cref="IBrowseSupport"/>.
/// </summary>
[ContractClassFor(typeof(IBrowseSupport))]
internal abstract class IBrowseSupportContract : IBrowseSupport, IDisposable
{
    #region IBrowseSupport Members

    /// <summary cref="IBrowseSupport.CurrentPath" />

    public IEnumerable<object> CurrentPath
    {
        get
        {
            // Requires every implementation to return a non-null current path.
            ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();

            return default!;
        }
    }

    /// <summary cref="IBrowseSupport.MultiSelect" />

    public bool MultiSelect
    {
        get
        {
            // This getter states no condition and throws InvalidOperationException.
            throw new InvalidOperationException();
        }
    }

    /// <summary cref="IBrowseSupport.SelectedNodePaths" />

    public IEnumerable<IEnumerable<object>> SelectedNodePaths
    {
        get
        {
            // Requires the collection of selected paths itself to be non-null.
            ContractUtils.EnsuresNotNullResult<IEnumerable<IEnumerable<object>>>();

            return default!;
        }
    }

    /// <summary cref="IBrowseSupport.TerminalNodePlace" />

    public BrowseTerminalNodePlace TerminalNodePlace
    {
        get
        {
            throw new InvalidOperationException();
        }
    }

    /// <summary cref="IBrowseSupport.CreateBrowseable" />

    public IBrowseable CreateBrowseable()
    {
        ContractUtils.EnsuresNotNullResult<IBrowseable>();

        return default!;
    }

    /// <summary cref="IBrowseSupport.CreateBrowsePresentation" />

    public IBrowsePresentation? CreateBrowsePresentation()
    {
        ContractUtils.EnsuresNotNullResult<IBrowsePresentation>();

        return default;
    }

    /// <summary cref="IBrowseSupport.CreateControlOptions" />

    public BrowseNodesControlOptions CreateControlOptions()
    {
        ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();

        return default!;
    }

    /// <summary cref="IBrowseSupport.CreateNodePresentation" />

    public INodePresentation? CreateNodePresentation()
    {
        ContractUtils.EnsuresNotNullResult<INodePresentation>();

        return default;
    }

    /// <summary cref="IBrowseSupport.SelectableFilter" />

    public bool SelectableFilter(object? node)
    {
        // As the interface annotation says, a null node yields false.
        Contract.Ensures((node != null) || !Contract.Result<bool>());

        return default;
    }

    #endregion

    #region IDisposable Members

    /// <summary cref="IDisposable.Dispose" />

    public abstract void Dispose();

    #endregion
}

}
