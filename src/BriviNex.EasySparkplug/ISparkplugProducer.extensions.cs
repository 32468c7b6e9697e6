/*
 * Extensions for ISparkplugProducer. They attach caller-supplied delegates to its
 * ConnectDataSource, DisconnectDataSource and Poll events, report data-source connection failures,
 * and give a disposable scope for publishing locks. They also get, read and write metrics by name.
 * Metric access is layered: TryGetMetric looks the name up in producer.Metrics, TryReadMetric and
 * TryWriteMetric build on that lookup, and each returns an Exception instead of throwing it. The
 * public GetMetric, ReadMetric and WriteMetric throw that returned exception wrapped by
 * SparkplugException.Create. ReadMetricValue and WriteMetricValue sit on top of ReadMetric and
 * WriteMetric. Read and write require a started producer, while GetMetric does not.
 */
using System;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasySparkplug.Engine.Implementation;
using BriviNex.EasySparkplug.OperationModel;
using BriviNex.EasySparkplug.ValueDomains;



// ReSharper disable ExplicitCallerInfoArgument

// ReSharper disable once CheckNamespace
namespace BriviNex.EasySparkplug
{

#region Annotations

[ExceptionContractAnnotation(true)]

#endregion
public static class ISparkplugProducerExtension
{
    #region Instance methods

    [NotNull]
    #region Annotations

    [Throws(typeof(ArgumentNullException))]

    #endregion
    public static ISparkplugProducer ConnectDataSourceAction([NotNull] this ISparkplugProducer producer, [NotNull] Action<ISparkplugProducer> action)
    {
        #region Contracts

        Always.RequiresNotNull(producer, nameof(producer));
        Always.RequiresNotNull(action,   nameof(action));
        Contract.EndContractBlock();

        #endregion
        // Every call adds one more handler and nothing here removes it, so calling this twice runs
        // both actions on each ConnectDataSource event.
        producer.ConnectDataSource += (sender, args) =>
        {
            action(producer);
            // Handled is set only after the action returns; if the action throws, the event args
            // are left unhandled.
            args.Handled = true;
        };
        return producer;
    }

    #region Annotations

    [Throws(typeof(ArgumentNullException))]

    #endregion
    public static void DataSourceConnectionFailure([NotNull] this ISparkplugProducer producer,
        [NotNull] Exception exception)
    {
        #region Contracts

        Always.RequiresNotNull(producer, nameof(producer));
        Always.RequiresNotNull(exception, nameof(exception));
        Contract.EndContractBlock();

        #endregion
        // This forwards to the producer's own (Exception, int) overload with -1 as the reconnect
        // interval; that overload decides what -1 means.
        producer.DataSourceConnectionFailure(exception, -1);
    }

    #region Annotations

    [Throws(typeof(ArgumentNullException))]

    #endregion
    public static void DataSourceConnectionFailure([NotNull] this ISparkplugProducer producer, [NotNull] string message)
    {
        #region Contracts

        Always.RequiresNotNull(producer, nameof(producer));
        Always.RequiresNotNull(message, nameof(message));
        Contract.EndContractBlock();

        #endregion
        // The message is turned into an exception and passed to the Exception overload above, so
        // this path also reports an interval of -1.
        DataSourceConnectionFailure(producer, CreateDataSourceConnectionFailure(message));
    }

    #region Annotations

    [Throws(typeof(ArgumentNullException))]

    #endregion
    public static void DataSourceConnectionFailure([NotNull] this ISparkplugProducer producer, [NotNull] string message,
        [UnitOfMeasure("ms")] int reconnectIntervalMilliseconds)
    {
        #region Contracts

        Always.RequiresNotNull(producer,  nameof(producer));
        Always.RequiresNotNull(message,  nameof(message));
        // The interval is checked by TimeoutUtilities before any failure is reported; that utility
        // defines which values are accepted.
        TimeoutUtilities.ValidateTimeout(reconnectIntervalMilliseconds,  nameof(reconnectIntervalMilliseconds));
        Contract.EndContractBlock();

        #endregion
        producer.DataSourceConnectionFailure(CreateDataSourceConnectionFailure(message), reconnectIntervalMilliseconds);
    }

    [NotNull]
    #region Annotations

    [Throws(typeof(ArgumentNullException))]

    #endregion
    public static ISparkplugProducer DisconnectDataSourceAction([NotNull] this ISparkplugProducer producer,
        [NotNull] Action<ISparkplugProducer> action)
    {
        #region Contracts

        Always.RequiresNotNull(producer, nameof(producer));
        Always.RequiresNotNull(action,   nameof(action));
        Contract.EndContractBlock();

        #endregion
        // As with ConnectDataSourceAction, each call adds another handler, and the event is marked
        // handled only if the action completes.
        producer.DisconnectDataSource += (sender, args) =>
        {
            action(producer);
            args.Handled = true;
        };
        return producer;
    }

    [NotNull]
    #region Annotations

    [Throws(typeof(ArgumentNullException))]

    #endregion
    public static IDisposable DisposableLockPublishing([NotNull] this ISparkplugProducer producer)
    {
        #region Contracts

        Always.RequiresNotNull(producer, nameof(producer));
        Contract.EndContractBlock();

        #endregion
        // The lock is taken immediately. Disposing the returned object calls UnlockPublishing, so
        // wrapping the result in a using block pairs each lock with an unlock even if an exception
        // is thrown.
        producer.LockPublishing();
        return new ActionDefinedDisposable(producer.UnlockPublishing);
    }

    [NotNull]
    #region Annotations

    [Throws(typeof(ArgumentNullException))]

    #endregion
    public static SparkplugMetric GetMetric([NotNull] this ISparkplugProducer producer,
        [NotNull] [ValueDomain(typeof(SparkplugMetricNameValueDomain))]
        string metricName)
    {
        #region Contracts

        Always.RequiresNotNull(producer, nameof(producer));
        Always.RequiresNotNull(metricName, nameof(metricName));
        Contract.EndContractBlock();

        #endregion
        SparkplugMetric result;
        // Unlike ReadMetric and WriteMetric, this lookup does not require the producer to be
        // started.
        var exception = producer.TryGetMetric(metricName, out result);
        if (exception != null)
            throw SparkplugException.Create(exception);
        return result;
    }

    [NotNull]
    #region Annotations

    [Throws(typeof(ArgumentNullException))]

    #endregion
    public static ISparkplugProducer PollFunction([NotNull] this ISparkplugProducer producer, [NotNull] Func<SparkplugPayload> pollFunction)
    {
        #region Contracts

        Always.RequiresNotNull(producer, nameof(producer));
        Always.RequiresNotNull(pollFunction, nameof(pollFunction));
        Contract.EndContractBlock();

        #endregion
        // The poll function runs synchronously each time Poll fires, and its payload is handed
        // back through HandleAndReturn, which marks the event handled.
        producer.Poll += (sender, args) =>
        {
            var payload = pollFunction();
            args.HandleAndReturn(payload);
        };
        return producer;
    }

    [NotNull]
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(SparkplugException))]

    #endregion
    public static SparkplugData ReadMetric([NotNull] this ISparkplugProducer producer,
        [NotNull] [ValueDomain(typeof(SparkplugMetricNameValueDomain))]
        string metricName)
    {
        #region Contracts

        Always.RequiresNotNull(producer,  nameof(producer));
        Always.RequiresNotNull(metricName,  nameof(metricName));
        Always.RequiresState(producer.IsStarted, "The Sparkplug producer is not started.");
        Contract.EndContractBlock();

        #endregion
        SparkplugData result;
        // A failure here is either the not-found exception from the name lookup or whatever the
        // metric's own TryRead returned.
        var exception = producer.TryReadMetric(metricName, out result);
        if (exception != null)
            throw SparkplugException.Create(exception);
        return result;
    }

    [CanBeNull]
    #region Annotations
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(SparkplugException))]
    #endregion
    public static object ReadMetricValue([NotNull] this ISparkplugProducer producer,
        [NotNull] [ValueDomain(typeof(SparkplugMetricNameValueDomain))]
        string metricName)
    {
        #region Contracts

        Always.RequiresNotNull(producer,  nameof(producer));
        Always.RequiresNotNull(metricName,  nameof(metricName));
        // ReadMetric repeats all three of these checks, so a violation is caught here before the
        // read starts.
        Always.RequiresState(producer.IsStarted, "The Sparkplug producer is not started.");
        Contract.EndContractBlock();

        #endregion
        // This returns only the Value of the SparkplugData read, which may be null.
        return producer.ReadMetric(metricName).Value;
    }

    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(SparkplugException))]

    #endregion
    public static void WriteMetric([NotNull] this ISparkplugProducer producer,
        [NotNull] [ValueDomain(typeof(SparkplugMetricNameValueDomain))]
        string metricName, [NotNull] SparkplugData data)
    {
        #region Contracts

        Always.RequiresNotNull(producer,  nameof(producer));
        Always.RequiresNotNull(metricName,  nameof(metricName));
        Always.RequiresNotNull(data,  nameof(data));
        Always.RequiresState(producer.IsStarted, "The Sparkplug producer is not started.");
        Contract.EndContractBlock();

        #endregion
        // A failure is either a missing metric or the exception returned by the metric's TryWrite;
        // either one is thrown wrapped in SparkplugException.
        var exception = producer.TryWriteMetric(metricName, data);
        if (exception != null)
            throw SparkplugException.Create(exception);
    }

    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(SparkplugException))]

    #endregion
    public static void WriteMetricValue([NotNull] this ISparkplugProducer producer,
        [NotNull] [ValueDomain(typeof(SparkplugMetricNameValueDomain))]
        string metricName, [CanBeNull] object value)
    {
        #region Contracts

        Always.RequiresNotNull(producer,  nameof(producer));
        Always.RequiresNotNull(metricName,  nameof(metricName));
        Always.RequiresState(producer.IsStarted, "The Sparkplug producer is not started.");
        Contract.EndContractBlock();

        #endregion
        // The raw value is wrapped in a new SparkplugData and is not checked, so null is passed
        // through to the metric; the wrapper itself is never null, so WriteMetric's null check on
        // data always passes.
        producer.WriteMetric(metricName, new SparkplugData(value));
    }

    [CanBeNull]
    #region Annotations

    [ThrowsNothing]

    #endregion
    internal static Exception TryGetMetric([NotNull] this ISparkplugProducer producer,
        [NotNull] [ValueDomain(typeof(SparkplugMetricNameValueDomain))]
        string metricName, [CanBeNull] out SparkplugMetric metric)
    {
        metric = null;
        // When the name is missing, the not-found exception from SparkplugEngine is returned, not
        // thrown, and callers must check it before using metric.
        if (!producer.Metrics.TryGetValue(metricName, out metric))
            return SparkplugEngine.CreateMetricNotFoundException(metricName);
        return null;
    }

    [CanBeNull]
    #region Annotations

    [ThrowsNothing]

    #endregion
    internal static Exception TryReadMetric([NotNull] this ISparkplugProducer producer,
        [NotNull] [ValueDomain(typeof(SparkplugMetricNameValueDomain))]
        string metricName, [CanBeNull] out SparkplugData data)
    {
        data = null;
        SparkplugMetric metric;
        // A lookup failure is returned unchanged, so a missing metric looks the same whether it is
        // read, written or fetched.
        var exception = producer.TryGetMetric(metricName, out metric);
        if (exception != null)
            return exception;
        // Once the metric is found, its own TryRead fills data and supplies the return value.
        return metric.TryRead(out data);
    }

    [CanBeNull]
    #region Annotations

    [ThrowsNothing]

    #endregion
    private static Exception TryWriteMetric([NotNull] this ISparkplugProducer producer,
        [NotNull] [ValueDomain(typeof(SparkplugMetricNameValueDomain))]
        string metricName, [NotNull] SparkplugData data)
    {
        SparkplugMetric metric;
        var exception = producer.TryGetMetric(metricName, out metric);
        if (exception != null)
            return exception;
        // The metric's own TryWrite decides success and supplies the return value.
        return metric.TryWrite(data);
    }

    /// <summary>
    /// This only builds the exception; the DataSourceConnectionFailure overloads above report it,
    /// and nothing here throws it.
    /// </summary>
    [NotNull]
    #region Annotations

    [ThrowsNothing]

    #endregion
    private static Exception CreateDataSourceConnectionFailure([NotNull] string message) =>
        SparkplugEngine.CreateCustomDataSourceConnectionFailureException(message);

    #endregion
}

}
