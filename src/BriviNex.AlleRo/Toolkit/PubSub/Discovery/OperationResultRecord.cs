/*
 * Pairs an operation result, marked non-null, with a tick count and a DateTimeOffset in a
 * read-only struct whose members are set once by the constructor.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery;

using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

/// <summary>
/// Implements a record in <see cref="OperationResultTable"/>.
/// </summary>
internal struct OperationResultRecord
{
    /// <summary></summary>
    public OperationResultRecord(
        long tick, DateTimeOffset dateTimeOffset, [NotNull] OperationResult operationResult)
    {
        this.DateTimeOffset = dateTimeOffset;
        this.OperationResult = operationResult;
        this.Tick = tick;
    }

    public DateTimeOffset DateTimeOffset { get; }
    [NotNull]
    public OperationResult OperationResult { get; }
    public long Tick { get; }
}
