// ReSharper disable once CheckNamespace

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Toolkit;

/// <summary>
/// Operation with the given arguments and completion.
/// </summary>
[SecuritySafeCritical]
internal class Operation<TArguments, TResult>
{
    #region Properties
    #region Properties - Arguments

    /// <summary>
    /// The field is hidden from debugger variable windows, and the suppression covers the contracts
    /// analyzer rule that would otherwise ask for a not-null invariant on it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    private readonly TArguments _arguments;

    /// <summary>
    /// ContractVerification(false) turns off static contract checking for this property, so its
    /// EnsuresNotNullResult postcondition is not proven at build time.
    /// </summary>
    [ContractVerification(false)]
    [NotNull]
    public TArguments Arguments
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<TArguments>();
            TArguments result = default(TArguments);
            return result;
        }
    }

    #endregion
    #region Properties - OnComplete

    /// <summary>
    /// The completion callback takes a TResult; like _arguments, it is kept out of debugger
    /// displays.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    private readonly Action<TResult> _onComplete;

    [NotNull]
    public Action<TResult> OnComplete
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<Action<TResult>>();
            Action<TResult> result = null;
            return result;
        }
    }

    #endregion
    #endregion

    #region Constructors

    public Operation([NotNull] TArguments arguments, [NotNull] Action<TResult> onComplete)
    {
        // Each parameter goes through ContractUtils.RequiresNotNull, with nameof supplying the
        // parameter name so a failing check can name it.
        ContractUtils.RequiresNotNull(arguments, nameof(arguments));
        ContractUtils.RequiresNotNull(onComplete, nameof(onComplete));
    }

    #endregion
}
