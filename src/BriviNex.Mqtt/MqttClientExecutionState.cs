using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Mqtt;
using System.Net.Mqtt.Sdk;
using System.Net.Mqtt.Sdk.Bindings;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Threading.Tasks.Extensions;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.Mqtt;

/// <summary>
/// Represents the state during an MQTT client execution.
/// </summary>
/// <remarks>
/// May be accessed from multiple threads.
/// Some of the member methods may return before the needed actions actually complete.
/// </remarks>
public class MqttClientExecutionState : MqttExecutionState
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly MqttMessageChannelDescriptor _channelDescriptor;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private StateTasks _currentTasks;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Dictionary<string, Exception> _subscribedTopicExceptionDictionary = new();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly MqttClientMessageChannel _messageChannel;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Dictionary<string, byte> _topicSubscriptionQualityOfServiceDictionary;

	/// <summary>
	/// Constructor.
	/// </summary>
	public MqttClientExecutionState(MqttClientMessageChannel messageChannel)
	{
		Always.RequiresNotNull(messageChannel);

		_channelDescriptor = messageChannel.ChannelDescriptor;
		_messageChannel = messageChannel;
		_topicSubscriptionQualityOfServiceDictionary = messageChannel
			.GetTopicSubscriptionQualityOfServiceDictionary();
		_currentTasks = InternalOpenClient(0);
	}

	private static bool SafeTopicNameMatchesFilter(IMqttTopicEvaluator mqttTopicEvaluator, string topicName, string topicFilter)
	{
		// Checks validity first so that a malformed name or filter yields false instead of
		// reaching Matches.
		if (!mqttTopicEvaluator.IsValidTopicName(topicName))
			return false;
		if (!mqttTopicEvaluator.IsValidTopicFilter(topicFilter))
			return false;
		return mqttTopicEvaluator.Matches(topicName, topicFilter);
	}

	/// <summary>
	/// Publishes the given message to the given topic.
	/// </summary>
	/// <param name="topicName">Name of the topic to publish the message.</param>
	/// <param name="mqttMessage">MQTT message to publish.</param>
	/// <param name="publishQoS">
	/// Specifies which of the several Quality of Service guarantees is requested for the delivery of the published message:
	/// 0-at most one delivery, 1-at least one delivery, 2-exactly one delivery.
	/// </param>
	public override Exception? Publish(string topicName, MqttMessage mqttMessage, byte publishQoS)
	{
		Always.RequiresNotNull(topicName);
		Always.RequiresNotNull(mqttMessage);
		Always.Requires(publishQoS < 3);

		// Blocks the caller for up to ClientWaitTimeout while the client is still opening or
		// reconnecting.
		var openClientTask = _currentTasks.OpenClientTask;
		var clientWaitTimeout = _messageChannel.ClientWaitTimeout;
		if (!openClientTask.Wait(clientWaitTimeout))
			return new TimeoutException($"The MQTT client message channel timed out" +
				$" waiting {clientWaitTimeout} milliseconds for the open client task.")
				.SetErrorId("BriviNex.{4723EDD0}");

		var (openClientException, mqttClient, _, _) = openClientTask.Result;
		if (openClientException != null)
			return openClientException;

		var mqttApplicationMessage = new MqttApplicationMessage(topicName, mqttMessage.Payload);
		var task = mqttClient.PublishAsync(mqttApplicationMessage, (MqttQualityOfService) publishQoS, mqttMessage.Retain);
		try
		{
			// Blocks until the publish completes; a failure returns the AggregateException without
			// unwrapping it.
			task.Wait();
		}
		catch (AggregateException aggregateException)
		{
			return aggregateException;
		}
		return null;
	}

	/// <summary>
	/// Subscribes to receiving of (future) messages with given topics.
	/// The subscribe operation is performed asynchronously.
	/// </summary>
	/// <param name="topicNameOrFilter">Topic name or topic filter specifying what and which messages are to be subscribed.</param>
	/// <param name="subscribeQoS">
	/// Specifies which of the several Quality of Service guarantees is requested for the delivery of the messages
	/// published to the subscribed topics: 0-at most one delivery, 1-at least one delivery, 2-exactly one delivery.
	/// </param>
	public override void Subscribe(string topicNameOrFilter, byte subscribeQoS)
	{
		Always.RequiresNotNull(topicNameOrFilter);
		Always.Requires(subscribeQoS < 3);

		// The dictionary is updated at once, so a reconnect rebuilds subscriptions from it even
		// while the queued subscribe is still pending.
		lock (_subscribedTopicExceptionDictionary)
		{
			_topicSubscriptionQualityOfServiceDictionary.AddNew(topicNameOrFilter, subscribeQoS);
			_currentTasks.AddSubscribeOrUnsubscribeTopic(
				tuple => SubscribeTopicAsync(tuple, topicNameOrFilter, subscribeQoS, false)
			);
		}
	}

	/// <summary>
	/// Unsubscribes from receiving of (future) messages with topics.
	/// The unsubscribe operation is performed asynchronously.
	/// </summary>
	/// <param name="topicNameOrFilter">Topic name or topic filter specifying what and which messages are to be unsubscribed.</param>
	public override void Unsubscribe(string topicNameOrFilter)
	{
		Always.RequiresNotNull(topicNameOrFilter);

		// Removed at once for the same reason; InternalOpenClient then unsubscribes the topic only
		// if a subscribe for it had succeeded.
		lock (_subscribedTopicExceptionDictionary)
		{
			_topicSubscriptionQualityOfServiceDictionary.RemoveExisting(topicNameOrFilter);
			_currentTasks.AddSubscribeOrUnsubscribeTopic(
				tuple => UnsubscribeTopicAsync(tuple, topicNameOrFilter, false)
			);
		}
	}

	/// <summary>
	/// Frees managed objects.
	/// </summary>
	protected override void FreeManagedObjects()
	{
		InternalCloseClient(_currentTasks);
	}

	#region Private

	private async Task CloseClientAsync(
		Task<(Exception? Exception, IMqttClient MqttClient, IDisposable MessageStreamSubscription, SessionState SessionState)>
		openClientTask)
	{
		// A failed open has no connected client to disconnect, so the channel is not notified of
		// closing either.
		var openClientResult = await openClientTask;
		if (openClientResult.Exception != null)
			return;

		var mqttClient = openClientResult.MqttClient;
		_messageChannel.ChannelClosing();
		try
		{
			await mqttClient.DisconnectAsync();
		}
		catch (MqttClientException)
		{
		}
		_messageChannel.ChannelDone();
		openClientResult.MessageStreamSubscription?.Dispose();
	}

	private void InternalCloseClient(StateTasks currentTasks)
	{
		// ReSharper disable once NotAccessedVariable
		var disconnectTask = CloseClientAsync(currentTasks.OpenClientTask);
	}

	private StateTasks InternalOpenClient(int delayBefore)
	{
		var openClientTask = WaitAndOpenClientAsync(delayBefore, false);
		StateTasks currentTasks = new(openClientTask);

		// Unsubscribe those topics for which there was a successful subscribe but are not in
		// the `_topicSubscriptionQualityOfServiceDictionary` anymore (unless they fail afterwards).
		foreach (KeyValuePair<string, Exception?> valuePair in _subscribedTopicExceptionDictionary)
		{
			var topicNameOrFilter = valuePair.Key;
			if (valuePair.Value == null &&
				!_topicSubscriptionQualityOfServiceDictionary.ContainsKey(topicNameOrFilter))
			{
				// Passing true skips the broker call unless the session survived, since a clean
				// session has no old subscriptions to remove.
				currentTasks.AddSubscribeOrUnsubscribeTopic(
					tuple => UnsubscribeTopicAsync(tuple, topicNameOrFilter, true)
				);
			}
		}
		// Subscribe anew those topics for which there was no successful subscribe yet, or that are
		// not registered in the `_subscribedTopicExceptionDictionary` yet (nor have been unsubscribed yet),
		// and repeat the successful ones when the broker starts a clean session.
		foreach (var (topicNameOrFilter, subscribeQoS) in _topicSubscriptionQualityOfServiceDictionary)
		{
			// Passing true for topics subscribed successfully before subscribes them only when the
			// broker reports a clean session, because a present session still holds them.
			bool subscribedBefore =
				_subscribedTopicExceptionDictionary.TryGetValue(topicNameOrFilter, out var exception) &&
				exception == null;
			currentTasks.AddSubscribeOrUnsubscribeTopic(
				tuple => SubscribeTopicAsync(tuple, topicNameOrFilter, subscribeQoS, subscribedBefore)
			);
		}
		return currentTasks;
	}

	private void MqttClientOnDisconnected(object? sender, MqttEndpointDisconnected mqttEndpointDisconnected)
	{
		Exception? exception = null;
		// Stays -1 for any reason not handled below; Task.Delay(-1) then waits forever, so no
		// reopen happens.
		int delayBefore = -1;
		switch (mqttEndpointDisconnected.Reason)
		{
			case DisconnectedReason.RemoteDisconnected:
				exception = new CustomException(
					$"The MQTT client to URL \"{_channelDescriptor.UrlString}\" got disconnected" +
					" by a remote disconnection produced by the server: \"" +
					mqttEndpointDisconnected.Message + "\".")
					.SetErrorId("BriviNex.{4F5E9E68}");
				delayBefore = _messageChannel.RemoteDisconnectedWaitDelay;
				break;
			// Own disconnects must not trigger a reconnect, so no failure is reported here.
			case DisconnectedReason.SelfDisconnected:  // Caused by `DisconnectAsync`
				return;
			case DisconnectedReason.Error:
				exception = new CustomException(
					$"The MQTT client to URL \"{_channelDescriptor.UrlString}\" got disconnected" +
					" because of an unexpected error on the endpoint: \"" +
					mqttEndpointDisconnected.Message + "\".")
					.SetErrorId("BriviNex.{67AB6DEA}");
				delayBefore = _messageChannel.ErrorWaitDelay;
				break;
		}
		_messageChannel.ChannelFailed(exception, delayBefore);
		// Replacing _currentTasks starts a new chain; operations queued on the old chain still run
		// against the old client result, while new Subscribe and Unsubscribe calls go to the
		// reopened client.
		lock (_subscribedTopicExceptionDictionary)
			_currentTasks = InternalOpenClient(delayBefore);
	}

	private IEnumerable<string> GetClientDisconnectedDetails(Exception exception)
	{
		if (exception is MqttClientException mqttClientException)
		{
			var innerException = mqttClientException.InnerException;
			if (innerException is IOException ioException &&
				ioException.InnerException is SocketException socketException &&
				socketException.SocketErrorCode == SocketError.ConnectionReset)
			{
				yield return
					"TCP without TLS has been specified. Aren't you connecting to a secure socket or WebSocket instead?";
			}
		}

		// The message is compared exactly, including the double space, so any change in the
		// library's wording stops this detail from appearing.
		if (exception is MqttClientException &&
			exception.Message == @"The client  has been disconnected while trying to perform the connection" &&
			exception.InnerException == null)
		{
			yield return
				"TCP without TLS has been specified. Aren't you connecting to an HTTP port or an unsecure WebSocket instead?";
		}
	}

	private void OnNext(MqttApplicationMessage mqttApplicationMessage, IMqttTopicEvaluator mqttTopicEvaluator)
	{
		// Beware: This is called on a thread of the channel, not a thread of the client.

		var mqttMessage = new MqttMessage(mqttApplicationMessage.Payload ?? Array.Empty<byte>());
		_messageChannel.OnMessageReceived(mqttApplicationMessage.Topic, mqttMessage,
			(topicName, topicFilter) => SafeTopicNameMatchesFilter(mqttTopicEvaluator, topicName, topicFilter)
		);
	}

	private async Task<(Exception? Exception, IMqttClient MqttClient, IDisposable MessageStreamSubscription,
		SessionState SessionState)> OpenClientAsync(bool isReopen)
	{
		var resolveResult = Resolve();
		if (!resolveResult.Succeeded)
			return (resolveResult.Exception, null, null, SessionState.CleanSession);
		var (url, mqttConfiguration, mqttBinding, mqttClientCredentials, cleanSession) = resolveResult.Value;
		IMqttClient mqttClient = await MqttClient.CreateAsync(url, mqttConfiguration, mqttBinding);
		mqttClient.Disconnected += MqttClientOnDisconnected;
		IDisposable? messageStreamSubscription = null;
		MqttTopicEvaluator? mqttTopicEvaluator;
		// Only channels that receive subscribe to the message stream; otherwise the returned
		// subscription is null.
		if (_messageChannel.ChannelDescriptor.CanReceive)
		{
			mqttTopicEvaluator = new MqttTopicEvaluator(mqttConfiguration);
			messageStreamSubscription = mqttClient.MessageStream.Subscribe(
				message => OnNext(message, mqttTopicEvaluator));
		}

		MqttLastWill? mqttLastWill = null;
		try
		{
			var sessionState = await mqttClient.ConnectAsync(mqttClientCredentials, mqttLastWill, cleanSession);
			return (null, mqttClient, messageStreamSubscription, sessionState);
		}
		catch (MqttClientException mqttClientException)
		{
			return (mqttClientException, mqttClient, messageStreamSubscription, SessionState.CleanSession);
		}
	}

	/// <summary>
	/// Resolves the URL, pre-configures MQTT configuration, MQTT binding, and MQTT client credentials based on the current state of this instance.
	/// </summary>
	private ValueResult<(string Url, MqttConfiguration MqttConfiguration, IMqttBinding? MqttBinding,
		MqttClientCredentials MqttClientCredentials, bool CleanSession)> Resolve()
	{
		// Currently, this method uses the UriUtilities class. This dependency could be removed if needed,
		// to minimize the usage of BriviNex.BaseLib.Extensions assembly.

		IMqttBinding? mqttBinding = null;
		string userName = "";
		string password = "";
		string url = _channelDescriptor.UrlString;
		string? clientId = _channelDescriptor.ClientId;
		bool cleanSession = _channelDescriptor.CleanSession;
		MqttConfiguration mqttConfiguration = _messageChannel.MqttConfiguration;

		// A URL that does not parse skips binding selection, so the raw string is passed to the
		// client with a null binding.
		if (UriUtilities.TryNew(_channelDescriptor.UrlString, out var uri) == null)
		{
			var scheme = uri.Scheme;
			if (scheme.SchemeEqualsAnyOf("mqtt", "tcp"))
			{
				mqttBinding = new TcpBinding();
			}
			else if (scheme.SchemeEqualsAnyOf("ws"))
			{
				mqttBinding = new WebSocketBinding();
			}
			else if (scheme.SchemeEqualsAnyOf("mqtts", "ssl", "tls", "wss"))
			{
				return ValueResult.Failure<(string, MqttConfiguration, IMqttBinding?, MqttClientCredentials, bool)>(
					new NotSupportedException($"The MQTT client does not have binding for scheme \"{scheme}\".")
						.SetErrorId("BriviNex.{D6E041BF}"));
			}
		}

		if (mqttBinding is TcpBinding)
		{
			if (uri.AbsolutePath != "/")  // Not needed for an MQTT URI, but not detrimental either
			{
				return ValueResult.Failure<(string, MqttConfiguration, IMqttBinding?, MqttClientCredentials, bool)>(
					new CustomException(
						$"The path component in the URI string \"{_channelDescriptor.UrlString}\" for MQTT client" +
						$" should be empty, but is \"{uri.AbsolutePath}\" instead."));
			}

			// User name and password
			(userName, password) = uri.SafeGetUserNameAndPassword();

			// Patch combined url to the one without user name and password
			url = uri.Host;

			var queryString = HttpUtility.ParseQueryString(uri.Query);
			string? clientIdFromQueryString = queryString["clientId"];
			if (clientIdFromQueryString is not null)
				clientId = clientIdFromQueryString;

			// Without a client id the broker cannot keep a session for it, so a clean session is
			// always requested.
			if (clientId == null)
				cleanSession = true;
		}

		// uri.Port is -1 when the scheme has no known default and the URL gives no port; the
		// configured port is then kept.
		if (mqttBinding is not null && uri.Port != -1)
			mqttConfiguration.Port = uri.Port;  // Override default if URL specifies the port

		var mqttClientCredentials = new MqttClientCredentials(clientId, userName, password);

		// Successful result
		return ValueResult.Success((url, mqttConfiguration, mqttBinding, mqttClientCredentials, cleanSession));
	}

	private async Task<(Exception? Exception, IMqttClient? MqttClient, SessionState SessionState)> SubscribeTopicAsync(
		(Exception? Exception, IMqttClient? MqttClient, SessionState SessionState) currentResult,
		string topicNameOrFilter, byte subscribeQoS, bool onlyIfCleanSession)
	{
		if (currentResult.Exception != null)
			return currentResult;

		if (onlyIfCleanSession && currentResult.SessionState != SessionState.CleanSession)
			return currentResult;

		var mqttClient = currentResult.MqttClient!;
		try
		{
			await mqttClient.SubscribeAsync(topicNameOrFilter, (MqttQualityOfService) subscribeQoS);
		}
		catch (MqttClientException mqttClientException)
		{
			// Records the failure so the next reopen tries this topic again.
			lock (_subscribedTopicExceptionDictionary)
				_subscribedTopicExceptionDictionary[topicNameOrFilter] = mqttClientException;
			_messageChannel.SubscribeCompleted(topicNameOrFilter, subscribeQoS, mqttClientException);
			return currentResult;
		}

		lock (_subscribedTopicExceptionDictionary)
			_subscribedTopicExceptionDictionary[topicNameOrFilter] = null;
		_messageChannel.SubscribeCompleted(topicNameOrFilter, subscribeQoS, null);
		return currentResult;
	}

	private async Task<(Exception? Exception, IMqttClient? MqttClient, SessionState SessionState)>
		UnsubscribeTopicAsync(
		(Exception? Exception, IMqttClient? MqttClient, SessionState SessionState) currentResult,
		string topicNameOrFilter, bool onlyIfSessionPresent)
	{
		if (currentResult.Exception != null)
			return currentResult;

		// The indexer throws if the topic was never recorded, so an unsubscribe can run only after
		// a subscribe for the same topic has finished.
		Exception? oldSubscriptionException;
		lock (_subscribedTopicExceptionDictionary)
		{
			oldSubscriptionException = _subscribedTopicExceptionDictionary[topicNameOrFilter];
			_subscribedTopicExceptionDictionary.RemoveExisting(topicNameOrFilter);
		}
		// A topic whose subscribe failed has nothing to remove on the broker, so only the local
		// record is dropped.
		if (oldSubscriptionException != null)
			return currentResult;

		if (onlyIfSessionPresent && currentResult.SessionState != SessionState.SessionPresent)
			return currentResult;

		var mqttClient = currentResult.MqttClient!;
		try
		{
			await mqttClient.UnsubscribeAsync(topicNameOrFilter);
		}
		catch (MqttClientException)
		{
		}
		return currentResult;
	}

	private async Task<(Exception? Exception, IMqttClient MqttClient, IDisposable MessageStreamSubscription,
		SessionState SessionState)>
		WaitAndOpenClientAsync(int delayBefore, bool isReopen)
	{
		// A delay of 0 opens at once, as in the constructor; reconnects pass a configured delay.
		await Task.Delay(delayBefore);
		_messageChannel.ChannelOpening();
		var openClientTask = OpenClientAsync(isReopen);
		var openClientResult = await openClientTask;
		if (openClientResult.Exception != null)
		{
			openClientResult.MessageStreamSubscription?.Dispose();
			if (openClientResult.MqttClient != null)
			{
				openClientResult.MqttClient.Disconnected -= MqttClientOnDisconnected;
				openClientResult.MqttClient.Dispose();
			}
			CustomException channelFailedException = new(
				"The MQTT client to URL \"" + _channelDescriptor.UrlString + "\" failed to open.",
				innerException: openClientResult.Exception);
			GetClientDisconnectedDetails(openClientResult.Exception)
				.ForAll(s => channelFailedException.AddDetail(s));
			var openFailureWaitDelay = _messageChannel.OpenFailureWaitDelay;
			_messageChannel.ChannelFailed(channelFailedException, openFailureWaitDelay);
			// Retries until an open succeeds, so OpenClientTask completes only after a successful
			// connect and the returned result never carries an exception from this path.
			return await WaitAndOpenClientAsync(openFailureWaitDelay, true);
		}
		_messageChannel.ChannelReady();
		return openClientResult;
	}

	#endregion

	#region Nested type: StateTasks

	/// <summary>
	/// Value type: a copy made before AddSubscribeOrUnsubscribeTopic sees a different chain, so it
	/// is only extended through the _currentTasks field, never through a local copy.
	/// </summary>
	private struct StateTasks
	{
		private Task<(Exception?, IMqttClient? MqttClient, SessionState SessionState)> _subscribeAndUnsubscribeTopicsTask;

		public StateTasks(Task<(Exception? Exception, IMqttClient MqttClient, IDisposable
			MessageStreamSubscription, SessionState SessionState)> openClientTask)
		{
			OpenClientTask = openClientTask;
			_subscribeAndUnsubscribeTopicsTask = openClientTask
				.Transform(tuple => (tuple.Exception, tuple.MqttClient, tuple.SessionState));
		}

		public readonly Task<(Exception Exception, IMqttClient MqttClient, IDisposable
			MessageStreamSubscription, SessionState SessionState)> OpenClientTask { get; }

		public void AddSubscribeOrUnsubscribeTopic(
			Func<(Exception? Exception, IMqttClient? MqttClient, SessionState SessionState),
				Task<(Exception? Exception, IMqttClient? MqttClient, SessionState SessionState)>>
			next)
		{
			// Each operation runs after the previous one's task completes, so subscribes and
			// unsubscribes reach the broker in the order they were requested, and every step
			// receives the open result unchanged.
			SubscribeAndUnsubscribeTopicsTask = SubscribeAndUnsubscribeTopicsTask.Then(next);
		}

		private Task<(Exception? Exception, IMqttClient? MqttClient, SessionState SessionState)> SubscribeAndUnsubscribeTopicsTask
		{
			get => _subscribeAndUnsubscribeTopicsTask;
			set => _subscribeAndUnsubscribeTopicsTask = Check.PassThroughNonNull(value);
		}

		private void ObjectInvariant()
		{
		}
	}

	#endregion
}
