namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// UA PubSub message receive timeout callbacks.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class ToolkitMessageReceiveTimeoutCallbacks : IMessageReceiveTimeoutCallbacks
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="transport">The <see cref="Transport"/> object this object is dedicated for.</param>
    /// <param name="readerGroupData">The DataSetReader group custom properties.</param>
    /// <param name="dataSetReaderData">The DataSetReader custom properties.</param>
    /// <param name="captureMode">
    /// If true, specifies that the transport was created in capture mode (process live data, no events, no timeouts).
    /// </param>
    // ReSharper disable once MemberCanBeProtected.Global
    public ToolkitMessageReceiveTimeoutCallbacks([NotNull] Transport transport,
    [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData,
    bool captureMode)
    {
        Always.RequiresNotNull(transport);
        Always.RequiresNotNull(readerGroupData);
        Always.RequiresNotNull(dataSetReaderData);

        DataSetReaderData = dataSetReaderData;
        ReaderGroupData = readerGroupData;
        Transport = transport;

        // Capture mode never times out, whatever timeout the reader configuration holds.
        if (captureMode)
        {
            MessageReceiveTimeout = Timeout.Infinite;
        }
        else
        {
            // The configured value is a double in milliseconds; zero, negatives and values too
            // large for an int all become Timeout.Infinite, and fractions are floored, so 1500.9
            // becomes 1500.
            var milliseconds = dataSetReaderData.MessageReceiveTimeout;
            MessageReceiveTimeout = milliseconds > 0 && milliseconds < Int32.MaxValue
                ? (int)Math.Floor(milliseconds)
                : Timeout.Infinite;
        }
    }

    /// <inheritdoc />
    public int MessageReceiveTimeout { get; }

    /// <inheritdoc />
    public void OnMessageDroppedWithError(INetworkMessageProcessor networkMessageProcessor,
    OperationResult operationResult)
    {
        Always.RequiresNotNull(networkMessageProcessor);
        Always.RequiresNotNull(operationResult);

        // It would be silly to report indistinctly that we did not receive any message, when we already know
        // that we actually did, but it was bogus.
        _reportMessageReceiveTimeout = false;
    }

    /// <inheritdoc />
    public void OnMessageReceiveTimeout(INetworkMessageProcessor networkMessageProcessor, long messageInterval)
    {
        Always.RequiresNotNull(networkMessageProcessor);

        // The reader error is raised on every timeout, even when the data sink report below is
        // suppressed.
        Transport.ReaderError?.ErrorSituation(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData);

        var dataSink = Transport.DataSink;
        // The report is skipped after a message was dropped with an error, until the timeout is
        // cleared again.
        if (dataSink != null && _reportMessageReceiveTimeout)
        {
            // A message interval of -1 means nothing arrived at all; any other value is the gap of
            // a message that did arrive, but late.
            var lateMessageReceived = messageInterval != -1;
            var description = lateMessageReceived
                ? $"Dataset message received after the message receive timeout period ({messageInterval} >= {MessageReceiveTimeout} milliseconds)."
                : $"No dataset message received within message receive timeout period ({MessageReceiveTimeout} milliseconds).";
            // Error code 25053 marks a late message, and 25052 marks a message that never arrived.
            var operationResult = OperationResult.Failure(new UAEngineException(lateMessageReceived ? 25053 : 25052, description));
            dataSink.OnError(operationResult, Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, PubSubLocators.Null);
        }
    }

    /// <inheritdoc />
    public void OnMessageReceiveTimeoutCleared(INetworkMessageProcessor networkMessageProcessor)
    {
        Always.RequiresNotNull(networkMessageProcessor);

        // This re-enables timeout reports, so the next timeout after a bogus message is reported
        // again.
        Transport.ReaderError?.ErrorResolved(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData);

        _reportMessageReceiveTimeout = true;
    }

    /// <summary>
    /// The DataSetReader custom properties.
    /// </summary>
    [NotNull]
    protected DataSetReaderDataType DataSetReaderData { get; }

    /// <summary>
    /// The DataSetReader group custom properties.
    /// </summary>
    [NotNull]
    protected ReaderGroupDataType ReaderGroupData { get; }

    /// <summary>
    /// The <see cref="Transport"/> object this object is dedicated for.
    /// </summary>
    [NotNull]
    protected Transport Transport { get; }

    /// <summary>
    /// If false, we will not report a message receive timeout, because that would be a false alarm.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _reportMessageReceiveTimeout = true;
}
