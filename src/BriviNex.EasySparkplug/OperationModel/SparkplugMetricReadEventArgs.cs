using System;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasySparkplug.OperationModel;

/// <summary>
/// Provides information about a <see cref="EasySparkplugEdgeNodeCore.MetricRead"/> event.
/// </summary>
[ExceptionContractAnnotation(isExact: true)]
public class SparkplugMetricReadEventArgs : SparkplugMetricProcessedEventArgs
{
    /// <summary>
    /// A constructor.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugMetricReadEventArgs([NotNull] EasySparkplugEdgeNodeCore edgeNode,
        [CanBeNull] SparkplugDevice device, [NotNull] SparkplugMetric metric)
        : base(Always.PassThroughNonNull(edgeNode, nameof(edgeNode)), device,
            Always.PassThroughNonNull(metric, nameof(metric)))
    {
    }

    /// <summary>
    /// A copy constructor.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugMetricReadEventArgs([NotNull] SparkplugMetricReadEventArgs eventArgs)
        : base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
    {
        // The result is cloned rather than shared, so a handler that replaces or mutates the
        // copy's result leaves the source event unchanged.
        Result = eventArgs.Result.TypedClone();
    }

    /// <summary>
    /// Gets or sets the result.
    /// </summary>
    [NotNull, InvalidValue((string)null, typeof(ArgumentNullException))]
    public SparkplugData Result
    {
        [ThrowsNothing]
        get => _result;

        [Throws(typeof(ArgumentNullException))]
        set => _result = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Starts as an empty data object so Result is never null, even when no handler supplies a
    /// value.
    /// </summary>
    [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SparkplugData _result = new SparkplugData();

    /// <summary>
    /// Sets the reply to the read request, and marks the event as handled.
    /// </summary>
    [ThrowsNothing]
    public void HandleAndReturn([NotNull] SparkplugData data)
    {
        // HandleAndReturn is marked as throwing nothing, yet a null argument fails here before
        // Result or Handled change, so the event is never left half handled.
        Always.RequiresNotNull(data, nameof(data));
        Result = data;
        // Set only after Result holds the reply, so a handled event always carries the value to
        // return.
        Handled = true;
    }

    /// <summary>
    /// Sets the reply to the read request, and marks the event as handled.
    /// </summary>
    [ThrowsNothing]
    public void HandleAndReturn([CanBeNull] object value) => HandleAndReturn(new SparkplugData(value, DateTime.UtcNow));

    /// <summary>
    /// Appends the result to the base text, so logs show the value returned for the read.
    /// </summary>
    public override string ToString() => $@"{base.ToString()}: {Result}";

    [ThrowsNothing, UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
