/*
 * Runs one MQTT connection for a ManagedMqttClientMessageChannel on top of the MQTTnet managed
 * client and reports how it is going back to that channel. Construction starts opening the client
 * without waiting, and keeps the pending task in a StateTasks value. That value also holds a chain
 * onto which Subscribe and Unsubscribe append steps, and each step receives the open result from
 * the step before. Publish waits, up to the channel's timeout, only on the open task, and returns
 * errors rather than throwing them. MQTTnet events become channel calls: received messages,
 * connects, and disconnects, where a disconnect is reported as done or as a failure with
 * diagnostic hints.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Authentication;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Exceptions;
using MQTTnet.Extensions.ManagedClient;
using MQTTnet.Formatter;
using MQTTnet.Packets;
using MQTTnet.Protocol;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Threading.Tasks.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.MqttNet.Extensions;
using BriviNex.MqttNet.Internal;
using BriviNex.MqttNet.Utilities;

namespace BriviNex.MqttNet
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Managed MQTT client execution state.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[PublicAPI]
public class ManagedMqttClientExecutionState : MqttNetExecutionState
{

    // --- type ---

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// State tasks.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    private struct StateTasks
    {

        // --- construction ---

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructor.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        [DebuggerStepThrough]
        public StateTasks(Task<ManagedMqttClientOpenResult> openClientTask)
        {
            // The open task is kept apart from the subscription chain, so Publish and closing can
            // wait on the connect alone, whatever subscriptions are still queued.
            OpenClientTask = openClientTask;
            // Seeds the subscription chain with a task derived from the open task. It rebuilds the
            // same three values (connect exception, client, disconnected handler) into a new
            // result, and every later step is appended behind it.
            _subscribeAndUnsubscribeTopicsTask = openClientTask.Transform(result =>
                new ManagedMqttClientOpenResult(result.ConnectException, result.ManagedMqttClient, result.DisconnectedHandler));
        } //StateTasks


        // --- public ---

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the open client task.
        /// </summary>
        /// <value>
        /// The open client task.
        /// </value>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public Task<ManagedMqttClientOpenResult> OpenClientTask { get; }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Adds a subscribe or unsubscribe topic.
        /// </summary>
        /// <param name="next">   The next function.</param>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        public void AddSubscribeOrUnsubscribeTopic(Func<ManagedMqttClientOpenResult, Task<ManagedMqttClientOpenResult>> next)
        {
            // Each call replaces the stored chain with one that runs next after the current tail
            // and hands it the previous step's result; that is why the subscribe and unsubscribe
            // steps return the result they were given. Because StateTasks is a struct, the
            // assignment only sticks when this is called directly on a mutable field or variable
            // such as _currentTasks. Called on a copy, or through a readonly field, it would
            // change a temporary copy and drop the new step.
            SubscribeAndUnsubscribeTopicsTask = SubscribeAndUnsubscribeTopicsTask.Then(next);
        } //AddSubscribeOrUnsubscribeTopic


        // --- private ---

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets the subscribe and unsubscribe topics task.
        /// </summary>
        /// <value>
        /// The subscribe and unsubscribe topics task.
        /// </value>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        private Task<ManagedMqttClientOpenResult> SubscribeAndUnsubscribeTopicsTask
        {
            get => _subscribeAndUnsubscribeTopicsTask;
            // New chains go through Check.PassThroughNonNull before being stored, guarding the
            // chain against being replaced by null.
            set => _subscribeAndUnsubscribeTopicsTask = Check.PassThroughNonNull(value);
        } //SubscribeAndUnsubscribeTopicsTask

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The subscribe and unsubscribe topics task.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////////////////////////////

        private Task<ManagedMqttClientOpenResult> _subscribeAndUnsubscribeTopicsTask;

    } //StateTasks


    // --- private ---

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Description of the channel.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly MqttMessageChannelDescriptor _channelDescriptor;

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Current tasks of the execution state.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private StateTasks _currentTasks;

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Message channel.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ManagedMqttClientMessageChannel _messageChannel;

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Dictionary with exceptions for subscribed topics.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsCanBeNull]
    private readonly Dictionary<string, Exception> _subscribedTopicExceptionDictionary = new();


    // --- construction ---

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public ManagedMqttClientExecutionState(ManagedMqttClientMessageChannel messageChannel)
    {
        // The channel supplies the descriptor, the options, the wait timeout and every status
        // callback used below, so it is checked before any field is set.
        Always.RequiresNotNull(messageChannel);

        _channelDescriptor = messageChannel.ChannelDescriptor;
        _messageChannel = messageChannel;

        // Must run after both fields above are assigned. The part of OpenClientAsync before its
        // first await runs synchronously right here and uses both of them. Since the constructor
        // returns with a pending task, callers may publish or subscribe before the client has
        // connected.
        _currentTasks = InternalOpenClient();
        // Note: Intentionally we do not wait for the connect to finish here.

    } //ManagedMqttClientExecutionState


    // --- public (overrides) ---

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Publishes a message to the specified topic using the specified Quality of Service.
    /// </summary>
    /// <param name="topicName">
    /// Name of the topic to publish.
    /// </param>
    /// <param name="mqttMessage">
    /// MQTT message to publish.
    /// </param>
    /// <param name="publishQoS">
    /// The Quality of Service of the publishing; 0, 1 or 2.
    /// </param>
    /// <returns>
    /// null (Nothing in Visual Basic) if successful, otherwise an exception with details of the error that has occurred.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override Exception Publish(string topicName, MqttMessage mqttMessage, byte publishQoS)
    {
        Always.RequiresNotNull(topicName);
        Always.RequiresNotNull(mqttMessage);
        // QoS is limited to 0, 1 or 2; a value of 3 or more fails the precondition before any
        // waiting happens.
        Always.Requires(publishQoS < 3);

        // Only the open task is waited on, not the subscription chain, so a publish can go out
        // before earlier queued Subscribe calls have completed.
        var openResult = _currentTasks.OpenClientTask;
        var timeout = _messageChannel.ClientWaitTimeout;
        // Task.Wait with a timeout returns false instead of throwing while the open task is still
        // pending. That turns a slow connect into a returned TimeoutException, while the open
        // attempt itself keeps running.
        if (!openResult.Wait(timeout))
        {
            return new TimeoutException($"The managed MQTT client message channel timed out waiting {timeout} milliseconds for the open client task.")
                .SetErrorId("BriviNex.{595A5BCD}");
        } //if

        // The open result deconstructs into connect exception, client and disconnected handler;
        // the handler is not needed for publishing.
        var (connectException, managedMqttClient, _) = openResult.Result;
        // _currentTasks is only assigned in the constructor, so once opening has failed every
        // later publish returns that same stored exception.
        if (connectException != null)
            return connectException;

        // When the managed options carry no ClientOptions, MqttProtocolVersion.Unknown is passed
        // on to the inherited Publish overload.
        return Publish(managedMqttClient, managedMqttClient.Options.ClientOptions?.ProtocolVersion ?? MqttProtocolVersion.Unknown, topicName, mqttMessage,
            publishQoS);
    } //Publish


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Subscribes to a topic using the specified Quality of Service.
    /// </summary>
    /// <param name="topicNameOrFilter">
    /// Name of a topic or topic filter to subscribe to.
    /// </param>
    /// <param name="subscribeQoS">
    /// The Quality of Service of the subscription; 0, 1 or 2.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override void Subscribe(string topicNameOrFilter, byte subscribeQoS)
    {
        Always.RequiresNotNull(topicNameOrFilter);
        Always.Requires(subscribeQoS < 3);

        // Only queues the work and returns at once. The subscribe runs once the open result and
        // any earlier queued steps are done, and its outcome goes to the channel through
        // SubscribeCompleted, not to the caller.
        _currentTasks.AddSubscribeOrUnsubscribeTopic(async tuple => await SubscribeTopicAsync(tuple, topicNameOrFilter, subscribeQoS));
    } //Subscribe


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Unsubscribes from a topic or topic filter.
    /// </summary>
    /// <param name="topicNameOrFilter">
    /// Topic name or topic filter to unsubscribe from.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override void Unsubscribe(string topicNameOrFilter)
    {
        Always.RequiresNotNull(topicNameOrFilter);

        // Queued on the same chain as Subscribe. An Unsubscribe issued after a Subscribe for the
        // same topic therefore runs after it and finds the dictionary entry it left.
        _currentTasks.AddSubscribeOrUnsubscribeTopic(async tuple => await UnsubscribeTopicAsync(tuple, topicNameOrFilter));
    } //Unsubscribe


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Free any managed objects this object may be holding.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    protected override void FreeManagedObjects()
    {
        // Closing is started but not awaited, so disposal returns before the client has stopped.
        InternalCloseClient(_currentTasks);
    } //FreeManagedObjects


    // --- private ---

    private async Task CloseClientAsync(Task<ManagedMqttClientOpenResult> openClientTask)
    {
        // Awaiting the open task means a dispose issued while still connecting takes effect once
        // the open attempt ends. Queued subscribe and unsubscribe steps are not awaited here.
        var openClientResult = await openClientTask;
        // When the open attempt recorded an exception, the method ends here without calling
        // ChannelClosing or StopAsync and without removing any handler.
        if (openClientResult.ConnectException != null)
            return;

        var (_, managedMqttClient, disconnectedHandler) = openClientResult;

        // The channel is told it is closing before the client is stopped, so a disconnect event
        // raised during StopAsync reaches the channel after that notice.
        _messageChannel.ChannelClosing();
        try
        {
            // Any failure from StopAsync is swallowed so that the handlers below are still
            // detached.
            await managedMqttClient.StopAsync();
        } //try
        catch (Exception)
        {
            // Ignore. Not sure when this is going to happen, and if there is anything we can do about it.
        } //catch

        // Handlers are removed only after stopping, so events raised while stopping still reach
        // the channel. The disconnected handler must be the exact delegate instance added in
        // OpenClientAsync, which is why it travels in the open result; a newly built lambda would
        // not match and would stay attached.
        managedMqttClient.ApplicationMessageReceivedAsync -= ManagedMqttClientOnApplicationMessageReceivedAsync;
        managedMqttClient.ConnectedAsync -= ManagedMqttClientOnConnectedAsync;
        managedMqttClient.DisconnectedAsync -= disconnectedHandler;
    } //CloseClientAsync


    /// <summary>
    /// Handles DisconnectedAsync, using the options and connection state captured when opening. A
    /// disconnect without an exception is reported as ChannelDone. One with an exception becomes
    /// ChannelFailed, with a retry delay in milliseconds from the channel's AutoReconnectDelay; the
    /// int cast truncates, so 1.0009 seconds gives 1000.
    /// </summary>
    private Task DisconnectedHandler(MqttClientDisconnectedEventArgs mqttClientDisconnectedEventArgs, ManagedMqttClientOptions managedMqttClientOptions,
        MqttNetConnectionState mqttNetConnectionState)
    {
        var exception = mqttClientDisconnectedEventArgs.Exception;
        if (exception == null)
        {
            _messageChannel.ChannelDone();
        } //if
        else
        {
            var channelFailedException = MakeChannelFailedException(mqttClientDisconnectedEventArgs, managedMqttClientOptions, mqttNetConnectionState);
            // The delay is read from the channel's own managed options, not from the resolved copy
            // passed in.
            _messageChannel.ChannelFailed(channelFailedException, (int)_messageChannel.ManagedMqttClientOptions.AutoReconnectDelay.TotalMilliseconds);
        } //else
        // Completes synchronously; both channel calls above run inside the event invocation
        // itself.
        return Task.CompletedTask;
    } //DisconnectedHandler


    /// <summary>
    /// Lazily yields plain-language hints about a likely misconfiguration. It matches the
    /// disconnect exception against known shapes of nested exceptions, error codes and exact
    /// message texts, and nothing runs until the caller enumerates it. Every hint needs
    /// ClientWasConnected to be false, meaning a failed connect attempt rather than a lost
    /// connection. Any other wording or nesting yields no hint, and the checks are independent, so
    /// nothing stops more than one hint from being yielded.
    /// </summary>
    private IEnumerable<string> GetClientDisconnectedDetails(MqttClientDisconnectedEventArgs mqttClientDisconnectedEventArgs,
        ManagedMqttClientOptions managedMqttClientOptions, MqttNetConnectionState mqttNetConnectionState)
    {
        var exception = mqttClientDisconnectedEventArgs.Exception;
        if (!mqttClientDisconnectedEventArgs.ClientWasConnected)
        {
            var certificateNotValidException = false;
            // Walks the InnerException chain from the outermost exception and stops at the first
            // AuthenticationException. Only that exception's message is compared, and a null
            // exception skips the loop.
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (e is AuthenticationException)
                {
                    // Compared by exact message text; any other wording leaves the flag false.
                    certificateNotValidException = e.Message == "The remote certificate is invalid according to the validation procedure.";
                    break;
                } //if
            } //for

            if (certificateNotValidException)
            {
                // When the connection state holds no ValidateCertificateInput, no certificate hint
                // is yielded even though the message matched.
                var validateCertificateInput = mqttNetConnectionState.ValidateCertificateInput;
                if (validateCertificateInput != null)
                    yield return $"Certificate being validated was \"{validateCertificateInput.Certificate}\" with SSL policy state \"{validateCertificateInput.TransportPolicyErrors.GetSummary()}\".";
            } //if
        } //if

        // The runtime type of ChannelOptions selects the TCP or the WebSocket checks. Any other
        // type, or null ClientOptions, matches no case and yields nothing further.
        var channelOptions = managedMqttClientOptions.ClientOptions?.ChannelOptions;
        switch (channelOptions)
        {
            case MqttClientTcpOptions mqttClientTcpOptions:
            {
                // Matches a connection reset while connecting; the hint is given only when TLS was
                // not requested.
                if (exception is MqttCommunicationException)
                {
                    var tcpException = exception.InnerException as SocketException;
                    if (tcpException?.SocketErrorCode == SocketError.ConnectionReset)
                    {
                        if (!mqttClientDisconnectedEventArgs.ClientWasConnected)
                        {
                            // We are client trying to connect to a TCP socket, and we got reset.
                            if (!(mqttClientTcpOptions.TlsOptions?.UseTls ?? false))
                                yield return "TCP without TLS has been specified. Aren't you connecting to a secure socket or WebSocket instead?";
                        } //if
                    } //if
                } //if
                // Matched by exact message text, including the packet details it contains; the
                // hint's wording depends on whether TLS was requested.
                if (exception is MqttProtocolViolationException && exception.Message == "Received packet 'PubAck: [PacketIdentifier=21584] [ReasonCode=]' at an unexpected time.")
                {
                    {
                        if (!mqttClientDisconnectedEventArgs.ClientWasConnected)
                        {
                            // We are client trying to connect to a socket, and we got a PubAck at glance.
                            if (mqttClientTcpOptions.TlsOptions?.UseTls ?? false)
                                yield return "TCP+TLS has been specified. Aren't you connecting to a secure WebSocket instead?";
                            else
                                yield return "TCP has been specified. Aren't you connecting to an HTTP port or an unsecure WebSocket instead?";
                        } //if
                    }
                } //if

                // Same reset shape as the first check, but only for TLS configured. The two checks
                // split on UseTls, so at most one of them yields.
                if (exception is MqttCommunicationException)
                {
                    var tcpException = exception.InnerException as SocketException;
                    if (tcpException?.SocketErrorCode == SocketError.ConnectionReset)
                    {
                        if (!mqttClientDisconnectedEventArgs.ClientWasConnected)
                        {
                            // We are client trying to connect to a TCP socket, and we got reset.
                            if (mqttClientTcpOptions.TlsOptions?.UseTls ?? false)
                                yield return "TCP+TLS has been specified. Aren't you connecting to an unsecure socket instead?";
                        } //if
                    } //if
                } //if

                // This handshake-format IOException yields a hint only when TLS was requested.
                if (exception is MqttCommunicationException)
                {
                    var innerSocketException = exception.InnerException;
                    if (innerSocketException is IOException { Message: "The handshake failed due to an unexpected packet format." })
                    {
                        if (!mqttClientDisconnectedEventArgs.ClientWasConnected)
                        {
                            // We are client trying to connect to a TCP+TLS socket, but the server isn't speaking TLS.
                            if (mqttClientTcpOptions.TlsOptions?.UseTls ?? false)
                                yield return "TCP+TLS has been specified. Aren't you connecting to an HTTP port or an unsecure WebSocket instead?";
                        } //if
                    } //if
                } //if

                // Ends enumeration after the TCP checks.
                yield break;
            } //when

            // Every WebSocket check needs an outer MqttCommunicationException wrapping a
            // WebSocketException whose code is Success; the actual cause is read from the
            // exceptions nested under it.
            case MqttClientWebSocketOptions mqttClientWebSocketOptions:
            {
                if (exception is MqttCommunicationException)
                {
                    var innerWebSocketException = exception.InnerException;
                    if (innerWebSocketException is WebSocketException { WebSocketErrorCode: WebSocketError.Success } webSocketException)
                    {
                        var webSocketWebException = webSocketException.InnerException;
                        // Requires a WebException with ReceiveFailure status, then an IOException,
                        // then a SocketException with ConnectionReset at the bottom of the chain.
                        if (webSocketWebException is WebException { Status: WebExceptionStatus.ReceiveFailure })
                        {
                            var innerInnerWebSocketWebException = webSocketWebException.InnerException;
                            if (innerInnerWebSocketWebException is IOException)
                            {
                                var tcpException = innerInnerWebSocketWebException.InnerException as SocketException;
                                if (tcpException?.SocketErrorCode == SocketError.ConnectionReset)
                                {
                                    if (!mqttClientDisconnectedEventArgs.ClientWasConnected)
                                    {
                                        // We are client trying to connect to a WebSocket, but server just closed the TCP connection immediately.
                                        if (!(mqttClientWebSocketOptions.TlsOptions?.UseTls ?? false))
                                            yield return "WebSocket without TLS has been specified. Aren't you connecting to a TCP port (with or without TLS) or a secure WebSocket instead?";
                                    } //if
                                } //if
                            } //if
                        } //if
                    } //if
                } //if

                // The following should be an equivalent of the above.
                if (exception is MqttCommunicationException)
                {
                    // Differs from the block above only in expecting HttpRequestException where
                    // that one expects a WebException with ReceiveFailure. The two inner types
                    // cannot both match, so at most one of the blocks yields.
                    var innerWebSocketException = exception.InnerException;
                    if (innerWebSocketException is WebSocketException { WebSocketErrorCode: WebSocketError.Success })
                    {
                        var webSocketWebException = innerWebSocketException.InnerException;
                        if (webSocketWebException is HttpRequestException)
                        {
                            var innerInnerWebSocketWebException = webSocketWebException.InnerException;
                            if (innerInnerWebSocketWebException is IOException)
                            {
                                var tcpException = innerInnerWebSocketWebException.InnerException as SocketException;
                                if (tcpException?.SocketErrorCode == SocketError.ConnectionReset)
                                {
                                    if (!mqttClientDisconnectedEventArgs.ClientWasConnected)
                                    {
                                        // We are client trying to connect to a WebSocket, but server just closed the TCP connection immediately.
                                        if (!(mqttClientWebSocketOptions.TlsOptions?.UseTls ?? false))
                                            yield return "WebSocket without TLS has been specified. Aren't you connecting to a TCP port (with or without TLS) or a secure WebSocket instead?";
                                    } //if
                                } //if
                            } //if
                        } //if
                    } //if
                } //if

                if (exception is MqttCommunicationException)
                {
                    var innerWebSocketException = exception.InnerException;
                    // Matched by exact message text about the returned HTTP status code; the hint
                    // is yielded only for a WebSocket without TLS.
                    if (innerWebSocketException is WebSocketException { WebSocketErrorCode: WebSocketError.Success }
                        && innerWebSocketException.Message == "The server returned status code '200' when status code '101' was expected."
                        && !mqttClientDisconnectedEventArgs.ClientWasConnected)
                    {
                        // We are client trying to connect to a WebSocket, but the server just ignored us.
                        if (!(mqttClientWebSocketOptions.TlsOptions?.UseTls ?? false))
                            yield return "WebSocket without TLS has been specified. Aren't you connecting to an HTTP port instead?";
                    } //if
                } //if

                if (exception is MqttCommunicationException)
                {
                    var innerWebSocketException = exception.InnerException;
                    // Also requires that the WebSocketException has no inner exception, which
                    // keeps it apart from the checks below that look for a nested WebException or
                    // HttpRequestException.
                    if (innerWebSocketException is WebSocketException { WebSocketErrorCode: WebSocketError.Success }
                        && innerWebSocketException.Message == "Unable to connect to the remote server" &&
                        innerWebSocketException.InnerException == null
                        && !mqttClientDisconnectedEventArgs.ClientWasConnected)
                    {
                        // We are client trying to connect to a WebSocket, but the server just completely denied the connection.
                        if (!(mqttClientWebSocketOptions.TlsOptions?.UseTls ?? false))
                            yield return "WebSocket without TLS has been specified. Aren't you connecting to an HTTP port instead?";
                    } //if
                } //if

                if (exception is MqttCommunicationException)
                {
                    var innerWebSocketException = exception.InnerException;
                    if (innerWebSocketException is WebSocketException { WebSocketErrorCode: WebSocketError.Success })
                    {
                        var webSocketWebException = innerWebSocketException.InnerException;
                        // A SendFailure with an IOException under it, on a secure WebSocket, picks
                        // one of two hints. A ConnectionReset socket error at the bottom gives the
                        // TCP-port hint; anything else, including no socket exception at all,
                        // gives the unsecure-WebSocket hint.
                        if (webSocketWebException is WebException { Status: WebExceptionStatus.SendFailure })
                        {
                            if (webSocketWebException.InnerException is IOException innerInnerWebSocketWebException)
                            {
                                if (!mqttClientDisconnectedEventArgs.ClientWasConnected)
                                {
                                    // We are client trying to connect to a secure WebSocket, but server didn't present a certificate.
                                    if (mqttClientWebSocketOptions.TlsOptions?.UseTls ?? false)
                                    {
                                        var tcpException = innerInnerWebSocketWebException.InnerException as SocketException;
                                        if (tcpException?.SocketErrorCode == SocketError.ConnectionReset)
                                            yield return "Secure WebSocket has been specified. Aren't you connecting to a TCP port (with or without TLS) instead?";
                                        else
                                            yield return "Secure WebSocket has been specified. Aren't you connecting to an unsecure WebSocket instead?";
                                    } //if
                                } //if
                            } //if
                        } //if
                    } //if
                } //if

                // The following should be an equivalent of the above.
                if (exception is MqttCommunicationException)
                {
                    var innerWebSocketException = exception.InnerException;
                    if (innerWebSocketException is WebSocketException { WebSocketErrorCode: WebSocketError.Success })
                    {
                        var webSocketWebException = innerWebSocketException.InnerException;
                        // HttpRequestException counterpart of the SendFailure check above; its
                        // fallback hint also names an HTTP port.
                        if (webSocketWebException is HttpRequestException)
                        {
                            if (webSocketWebException.InnerException is IOException innerInnerWebSocketWebException)
                            {
                                if (!mqttClientDisconnectedEventArgs.ClientWasConnected)
                                {
                                    // We are client trying to connect to a secure WebSocket, but server didn't present a certificate.
                                    if (mqttClientWebSocketOptions.TlsOptions?.UseTls ?? false)
                                    {
                                        var tcpException = innerInnerWebSocketWebException.InnerException as SocketException;
                                        if (tcpException?.SocketErrorCode == SocketError.ConnectionReset)
                                            yield return "Secure WebSocket has been specified. Aren't you connecting to a TCP port (with or without TLS) instead?";
                                        else
                                            yield return "Secure WebSocket has been specified. Aren't you connecting to an HTTP port or unsecure WebSocket instead?";
                                    } //if
                                } //if
                            } //if
                        } //if
                    } //if
                } //if

                if (exception is MqttCommunicationException)
                {
                    var innerWebSocketException = exception.InnerException;
                    if (innerWebSocketException is WebSocketException { WebSocketErrorCode: WebSocketError.Success })
                    {
                        if (innerWebSocketException.InnerException is WebException webSocketWebException)
                        {
                            // Either a TrustFailure or a SecureChannelFailure status qualifies,
                            // and nothing deeper in the chain is examined.
                            if (webSocketWebException.Status == WebExceptionStatus.TrustFailure
                                || webSocketWebException.Status == WebExceptionStatus.SecureChannelFailure)
                            {
                                if (!mqttClientDisconnectedEventArgs.ClientWasConnected)
                                {
                                    // We are client trying to connect to a TLS WebSocket, but server didn't present a certificate.
                                    if (mqttClientWebSocketOptions.TlsOptions?.UseTls ?? false)
                                        yield return "Secure WebSocket has been specified. Aren't you connecting to a TCP+TLS port instead?";
                                } //if
                            } //if
                        } //if
                    } //if
                } //if

                yield break;
            } //when
        } //switch
    } //GetClientDisconnectedDetails


    /// <summary>
    /// The returned task is dropped, so the caller never sees exceptions raised while closing.
    /// </summary>
    private void InternalCloseClient(StateTasks currentTasks)
    {
        CloseClientAsync(currentTasks.OpenClientTask);
    } //InternalCloseClient


    /// <summary>
    /// Starts OpenClientAsync and wraps the pending task. That method runs on the caller's thread
    /// until it reaches StartAsync, so ChannelOpening, options resolution and handler setup all
    /// happen before this returns. When resolution fails, the returned task is already complete.
    /// </summary>
    private StateTasks InternalOpenClient()
    {
        var openClientTask = OpenClientAsync();
        return new StateTasks(openClientTask);
    } //InternalOpenClient


    /// <summary>
    /// Builds the exception passed to ChannelFailed: a summary message, the disconnect exception as
    /// the inner exception, and the hints from GetClientDisconnectedDetails attached as details.
    /// </summary>
    private Exception MakeChannelFailedException(MqttClientDisconnectedEventArgs mqttClientDisconnectedEventArgs,
        ManagedMqttClientOptions managedMqttClientOptions, MqttNetConnectionState mqttNetConnectionState)
    {
        Exception channelFailedException;
        var eventException = mqttClientDisconnectedEventArgs.Exception;
        // For a TCP host-lookup failure, the server name is added as a detail of the inner
        // SocketException itself, not of the new outer exception.
        if (managedMqttClientOptions.ClientOptions?.ChannelOptions is MqttClientTcpOptions mqttClientTcpOptions
            && eventException is MqttCommunicationException communicationException
            && communicationException.InnerException is SocketException socketException
            && socketException.SocketErrorCode == SocketError.HostNotFound)
        {
            // Add host as a detail
            socketException.AddDetail($"Host: \"{mqttClientTcpOptions.Server}\".");
        } //if
        var wasConnected = mqttClientDisconnectedEventArgs.ClientWasConnected;
        var connectResult = mqttClientDisconnectedEventArgs.ConnectResult;
        var message = $"The managed MQTT client to URL \"{_channelDescriptor.UrlString}\" has been disconnected (was connected: {wasConnected.ToYesOrNoString()}).";
        // A reason string is appended after a space, with a period added only when it lacks one.
        // For example, "bad credentials" becomes " bad credentials." while "bad credentials." is
        // kept as is.
        if (!string.IsNullOrEmpty(mqttClientDisconnectedEventArgs.ReasonString))
        {
            message += " " + mqttClientDisconnectedEventArgs.ReasonString;
            if (!message.EndsWith('.'))
                message += ".";
        } //if
        // UnspecifiedError is left out of the message; every other reason is named.
        if (mqttClientDisconnectedEventArgs.Reason != MqttClientDisconnectReason.UnspecifiedError)
            message += $" Reason: {mqttClientDisconnectedEventArgs.Reason}.";
        // Only this branch attaches an error ID. The other branch adds the connect result's code
        // and any reason string to the message instead.
        if (connectResult == null)
        {
            channelFailedException = new CustomException(message, eventException).SetErrorId("{031A9D54}");
        } //if
        else
        {
            message += $" Reason code: {connectResult.ResultCode}";
            if (!string.IsNullOrEmpty(connectResult.ReasonString))
                message += $", \"{connectResult.ReasonString}\".";
            message += ".";
            channelFailedException = new CustomException(message, eventException);
        } //else
        // Enumerating the lazy hint iterator here runs all the checks, and each yielded string is
        // added as a detail of the new exception.
        GetClientDisconnectedDetails(mqttClientDisconnectedEventArgs, managedMqttClientOptions, mqttNetConnectionState).ForAll(s => channelFailedException.AddDetail(s));
        return channelFailedException;
    } //MakeChannelFailedException


    /// <summary>
    /// Converts an incoming MQTTnet application message into the portable MqttMessage and hands it
    /// to the channel. A null user-property list, payload or topic becomes an empty sequence, an
    /// empty byte array and an empty string, so the channel never receives null for these. The
    /// payload format indicator is passed as its byte value.
    /// </summary>
    private Task ManagedMqttClientOnApplicationMessageReceivedAsync(MqttApplicationMessageReceivedEventArgs mqttApplicationMessageReceivedEventArgs)
    {
        var applicationMessage = mqttApplicationMessageReceivedEventArgs.ApplicationMessage;
        var userProperties = applicationMessage.UserProperties;
        var portableUserProperties = userProperties?.Select(property => new KeyValuePair<string, string>(property.Name, property.Value))
            ?? Array.Empty<KeyValuePair<string, string>>();
        var payloadFormatIndicator = applicationMessage.PayloadFormatIndicator;
        // ReSharper disable once UnnecessarilyVerboseCast
        var portableMqttMessage = new MqttMessage(payload: applicationMessage.Payload ?? Array.Empty<byte>(), retain: applicationMessage.Retain,
            payloadFormatIndicator: (byte)payloadFormatIndicator,
            messageExpiryInterval: applicationMessage.MessageExpiryInterval, contentType: applicationMessage.ContentType,
            responseTopic: applicationMessage.ResponseTopic, correlationData: applicationMessage.CorrelationData,
            userProperties: portableUserProperties);

        // MqttTopicFilterComparerUtilities.IsMatchWithFix is passed along as the topic matching
        // function for the channel to use.
        _messageChannel.OnMessageReceived(applicationMessage.Topic ?? "", portableMqttMessage, MqttTopicFilterComparerUtilities.IsMatchWithFix);

        return Task.CompletedTask;
    } //ManagedMqttClientOnApplicationMessageReceivedAsync


    /// <summary>
    /// Runs for every ConnectedAsync event the client raises, so the channel is marked ready again
    /// after each connect, not only after the first.
    /// </summary>
    private Task ManagedMqttClientOnConnectedAsync(MqttClientConnectedEventArgs mqttClientConnectedEventArgs)
    {
        _messageChannel.ChannelReady();
        return Task.CompletedTask;
    } //ManagedMqttClientOnConnectedAsync


    /// <summary>
    /// Performs one open attempt and reports its failures through ChannelFailed, with the reconnect
    /// delay. A failed options resolution returns an exception and no client. A failed StartAsync
    /// returns the exception together with the client and its handler. Success returns no
    /// exception.
    /// </summary>
    private async Task<ManagedMqttClientOpenResult> OpenClientAsync()
    {
        _messageChannel.ChannelOpening();

        // One connection state object is shared by options resolution and the disconnected
        // handler. Data gathered while connecting, such as the certificate validation input read
        // in GetClientDisconnectedDetails, is therefore available when a disconnect is explained.
        var mqttNetConnectionState = new MqttNetConnectionState();

        var resolveManagedMqttClientOptionsResult = ResolveManagedMqttClientOptions(_messageChannel, _channelDescriptor, mqttNetConnectionState);
        if (!resolveManagedMqttClientOptionsResult.Succeeded)
        {
            // The failure is forwarded to the channel and the method returns before any client is
            // created.
            var channelFailedException = resolveManagedMqttClientOptionsResult.Exception!;
            _messageChannel.ChannelFailed(channelFailedException, (int)_messageChannel.ManagedMqttClientOptions.AutoReconnectDelay.TotalMilliseconds);
            return new ManagedMqttClientOpenResult(channelFailedException, null, null);
        } //if
        var managedMqttClientOptions = resolveManagedMqttClientOptionsResult.Value;

        var managedMqttClient = MqttFactory.CreateManagedMqttClient();

        // Kept in a variable because this lambda captures the options and connection state, and
        // removing it later needs this same instance; it is returned in the open result for that
        // reason.
        Func<MqttClientDisconnectedEventArgs, Task> disconnectedHandler = args => DisconnectedHandler(args, managedMqttClientOptions, mqttNetConnectionState);

        // Handlers are attached before StartAsync so that events raised during start already reach
        // the channel.
        managedMqttClient.ApplicationMessageReceivedAsync += ManagedMqttClientOnApplicationMessageReceivedAsync;
        managedMqttClient.ConnectedAsync += ManagedMqttClientOnConnectedAsync;
        managedMqttClient.DisconnectedAsync += disconnectedHandler;

        try
        {
            await managedMqttClient.StartAsync(managedMqttClientOptions);
        } //try
        catch (Exception exception)
        {
            // A throwing StartAsync is reported as a channel failure, and the client and handler
            // are still returned so the result stays complete.
            _messageChannel.ChannelFailed(exception, (int)_messageChannel.ManagedMqttClientOptions.AutoReconnectDelay.TotalMilliseconds);
            return new ManagedMqttClientOpenResult(exception, managedMqttClient, disconnectedHandler);
        } //catch

        return new ManagedMqttClientOpenResult(null, managedMqttClient, disconnectedHandler);
    } //OpenClientAsync


    /// <summary>
    /// Builds the options for one open. It resolves the plain client options from the configuration
    /// and the descriptor's URL, client ID and clean-session flag, then merges them into a copy of
    /// the channel's managed options. It fails when resolution fails or when no channel options
    /// come out of it.
    /// </summary>
    private ValueResult<ManagedMqttClientOptions> ResolveManagedMqttClientOptions(IReadOnlyMqttClientConfiguration readOnlyMqttClientConfiguration,
        MqttMessageChannelDescriptor mqttMessageChannelDescriptor, MqttNetConnectionState mqttNetConnectionState)
    {
        var mqttClientOptionsResult = MqttNetUtilities.ResolveMqttClientOptions(readOnlyMqttClientConfiguration, mqttMessageChannelDescriptor.UrlString,
            mqttMessageChannelDescriptor.ClientId, mqttMessageChannelDescriptor.CleanSession, _messageChannel, mqttNetConnectionState);
        if (!mqttClientOptionsResult.Succeeded)
            return ValueResult.FromFailed<ManagedMqttClientOptions>(mqttClientOptionsResult);
        var mqttClientOptions = mqttClientOptionsResult.Value;

        // TypedClone is applied to the channel's managed options and only the result is changed
        // below.
        var managedMqttClientOptions = _messageChannel.ManagedMqttClientOptions.TypedClone();
        // ??= keeps any ClientOptions already set on the channel's managed options; the resolved
        // options are used only when none were set.
        managedMqttClientOptions.ClientOptions ??= mqttClientOptions;

        // Without channel options there is no transport to connect over, so the error points at
        // the scheme of the URL.
        if (managedMqttClientOptions.ClientOptions.ChannelOptions == null)
        {
            var scheme = _channelDescriptor.UrlString.RelaxedExtractScheme();
            return ValueResult.Failure<ManagedMqttClientOptions>(
                new CustomException($"No channel options were resolved for managed MQTT client. Isn't the scheme (\"{scheme}\") in the URI string " +
                    $"\"{_channelDescriptor.UrlString}\" wrong?"));
        } //if

        return ValueResult.Success(managedMqttClientOptions);
    } //ResolveManagedMqttClientOptions


    /// <summary>
    /// One step of the subscription chain. When opening failed, it neither subscribes nor reports
    /// anything. Otherwise it stores the outcome under the topic string, the exception or null on
    /// success, overwriting an earlier entry, and reports it through SubscribeCompleted. Every path
    /// returns the input result unchanged, so later steps receive the same client.
    /// </summary>
    private async Task<ManagedMqttClientOpenResult> SubscribeTopicAsync(ManagedMqttClientOpenResult currentResult, string topicNameOrFilter, byte subscribeQoS)
    {
        if (currentResult.ConnectException != null)
            return currentResult;
        var managedMqttClient = currentResult.ManagedMqttClient;

        try
        {
            // Subscribe checked the byte to be below 3, so this cast yields QoS level 0, 1 or 2.
            await managedMqttClient.SubscribeAsync(topicNameOrFilter, (MqttQualityOfServiceLevel)subscribeQoS);
        } //try
        catch (Exception exception)
        {
            _subscribedTopicExceptionDictionary[topicNameOrFilter] = exception;
            _messageChannel.SubscribeCompleted(topicNameOrFilter, subscribeQoS, exception);

            return currentResult;
        } //catch

        _subscribedTopicExceptionDictionary[topicNameOrFilter] = null;
        _messageChannel.SubscribeCompleted(topicNameOrFilter, subscribeQoS, null);

        return currentResult;
    } //SubscribeTopicAsync


    /// <summary>
    /// One step of the chain for unsubscribing, skipped when opening failed. The same exact string
    /// must have gone through Subscribe first, because the Dictionary indexer throws
    /// KeyNotFoundException for an absent key. The entry is removed, and no unsubscribe is sent
    /// when that subscribe had failed. Failures from UnsubscribeAsync are ignored, and the input
    /// result is returned unchanged.
    /// </summary>
    private async Task<ManagedMqttClientOpenResult> UnsubscribeTopicAsync(ManagedMqttClientOpenResult currentResult, string topicNameOrFilter)
    {
        if (currentResult.ConnectException != null)
            return currentResult;
        var managedMqttClient = currentResult.ManagedMqttClient;

        // Keys use the default string comparer, which is ordinal and case-sensitive, so "a/B" and
        // "a/b" are separate entries.
        var exception = _subscribedTopicExceptionDictionary[topicNameOrFilter];
        _subscribedTopicExceptionDictionary.RemoveExisting(topicNameOrFilter);
        if (exception != null)
            return currentResult;

        try
        {
            await managedMqttClient.UnsubscribeAsync(topicNameOrFilter);
        } //try
        catch (Exception)
        {
            // Ignore.
        } //catch

        return currentResult;
    } //UnsubscribeTopicAsync

} //ManagedMqttClientExecutionState

} //BriviNex.MqttNet
