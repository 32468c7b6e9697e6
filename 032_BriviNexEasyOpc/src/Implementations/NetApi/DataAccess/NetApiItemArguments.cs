/*
 * Holds the arguments and outcome of one item operation made through the OPC .NET API. The
 * constructors take the node descriptor and an optional state, plus either read parameters, a
 * DAVtq, or an untyped value. Each of them rejects a null node descriptor. The SetResult and
 * SetValueResult overloads share one Code Contracts rule: if an exception is passed, the error
 * code must be zero or negative. Succeeded reports from the private _result.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;

using JetBrains.Annotations;
using Opc;
using Opc.Da;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;

#endregion

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
/// <summary>
/// Arguments for an item-based operation
/// </summary>

[SecuritySafeCritical()]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]

internal class NetApiItemArguments
{
    #region Construction

    /// <summary>
    /// Every other constructor chains to this one. It rejects a null node descriptor, while state
    /// may be null.
    /// </summary>
    public NetApiItemArguments([NotNull] DANodeDescriptor nodeDescriptor, [CanBeNull] object state)
    {
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
    }

    /// <summary>
    /// The chained call checks nodeDescriptor first, so it is checked twice; readParameters must
    /// also be non-null.
    /// </summary>
    public NetApiItemArguments([NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters, [CanBeNull] object state) : this(nodeDescriptor, state)
    {
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
    }

    /// <summary>
    /// After the chained check, the DAVtq value must be non-null.
    /// </summary>
    public NetApiItemArguments([NotNull] DANodeDescriptor nodeDescriptor,
        [CanBeNull] object state, [NotNull] DAVtq value) : this(nodeDescriptor, state)
    {
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ContractUtils.RequiresNotNull(value, nameof(value));
    }

    /// <summary>
    /// Unlike the DAVtq overload, this value may be null. C# overload resolution picks the DAVtq
    /// overload when the argument's static type is DAVtq.
    /// </summary>
    public NetApiItemArguments([NotNull] DANodeDescriptor nodeDescriptor,
        [CanBeNull] object state, [CanBeNull] object DAValue) : this(nodeDescriptor, state)
    {
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Null means no outcome, which Succeeded reports as false.
    /// </summary>
    [CanBeNull]
    private OperationResult _result;

    #endregion

    #region Public Methods

    [NotNull]
    public OperationResult Result(int noResultErrorCode)
    {
        ContractUtils.EnsuresNotNullResult<OperationResult>();
        return default(OperationResult);
    }

    #endregion

    #region Public Properties

    [NotNull]
    public ItemValue ItemValue { get; private set; }

    [CanBeNull]
    public Type ReqType { get; private set; }

    public int ValueAge { get; private set; }

    public bool ValueAgeSpecified { get; private set; }

    [CanBeNull]
    public object State { get; private set; }

    public bool Done { get; private set; }

    /// <summary>
    /// Both an exception and a non-positive code are required here; for example, e with -1 passes,
    /// but e with 5 breaks the precondition.
    /// </summary>
    public void SetResult([NotNull] Exception e, int operationErrorCode)
    {
        ContractUtils.RequiresNotNull(e, nameof(e));
        Contract.Requires(operationErrorCode <= 0);
    }

    /// <summary>
    /// With e null, any operationErrorCode passes; with e set, it must be at most zero.
    /// </summary>
    public void SetResult([CanBeNull] IResult result, [CanBeNull] Exception e, int operationErrorCode)
    {
        Contract.Requires(e == null || operationErrorCode <= 0);
    }

    /// <summary>
    /// With itemNotReturned true, the code rule is lifted, so e set with code 3 still satisfies the
    /// precondition.
    /// </summary>
    public void SetResult([CanBeNull] IResult result, [CanBeNull] Exception e, int operationErrorCode,
        bool itemNotReturned)
    {
        Contract.Requires(itemNotReturned || e == null || operationErrorCode <= 0);
    }

    /// <summary>
    /// Only this overload requires a non-null result; value may be null.
    /// </summary>
    public void SetValueResult([CanBeNull] object value, [NotNull] IResult result, [CanBeNull] Exception e,
        int operationErrorCode)
    {
        ContractUtils.RequiresNotNull(result, nameof(result));
        Contract.Requires(e == null || operationErrorCode <= 0);
    }

    /// <summary>
    /// itemValueResult may be null, and the exception/error-code rule matches the other overloads.
    /// </summary>
    public void SetValueResult([CanBeNull] ItemValueResult itemValueResult,
        bool setDoneOnlyIfGood, bool setExceptionIfNoGoodQuality, [CanBeNull] Exception e, int operationErrorCode)
    {
        Contract.Requires(e == null || operationErrorCode <= 0);
    }

    #endregion

    public bool Succeeded
    {
        // The short-circuit keeps _result.Succeeded from being read when _result is null.
        get { return _result != null && _result.Succeeded; }
    }

    #region Invariants

    // ReSharper disable once UnusedMember.Local
    [ContractInvariantMethod()]
    [UsedImplicitly()]
    private void ObjectInvariant()
    {
        // ItemValue must be non-null whenever a public member returns, when Code Contracts runtime
        // checking is on.
        Contract.Invariant(ItemValue != null);
    }

    #endregion
}

}
