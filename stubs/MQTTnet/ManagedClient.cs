// Stand-in for MQTTnet.Extensions.ManagedClient 4.x: a client that keeps itself connected. StartAsync returns at once;
// a background loop connects (retrying after AutoReconnectDelay), subscribes the wanted topic filters again after a
// reconnect without a session, and sends the queued messages in order once connected.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Client;
using MQTTnet.Exceptions;
using MQTTnet.Protocol;

namespace MQTTnet.Extensions.ManagedClient
{
	public static class MqttFactoryExtensions
	{
		public static IManagedMqttClient CreateManagedMqttClient(this MqttFactory factory)
		{
			if (factory == null)
				throw new ArgumentNullException(nameof(factory));
			return new ManagedMqttClient(factory.CreateMqttClient());
		}
	}

	public enum MqttPendingMessagesOverflowStrategy
	{
		DropOldestQueuedMessage,
		DropNewMessage
	}

	/// <summary>Keeps the queued messages across restarts of the managed client.</summary>
	public interface IManagedMqttClientStorage
	{
		Task SaveQueuedMessagesAsync(IList<MqttApplicationMessage> messages);

		Task<IList<MqttApplicationMessage>> LoadQueuedMessagesAsync();
	}

	public class ManagedMqttClientOptions
	{
		public MqttClientOptions ClientOptions { get; set; }

		public TimeSpan AutoReconnectDelay { get; set; } = TimeSpan.FromSeconds(5);

		public TimeSpan ConnectionCheckInterval { get; set; } = TimeSpan.FromSeconds(1);

		public int MaxPendingMessages { get; set; } = int.MaxValue;

		/// <summary>Kept for the callers; this client subscribes and unsubscribes one filter at a time.</summary>
		public int MaxTopicFiltersInSubscribeUnsubscribePackets { get; set; } = int.MaxValue;

		public MqttPendingMessagesOverflowStrategy PendingMessagesOverflowStrategy { get; set; } =
			MqttPendingMessagesOverflowStrategy.DropNewMessage;

		public IManagedMqttClientStorage Storage { get; set; }
	}

	public interface IManagedMqttClient : IDisposable
	{
		event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;

		event Func<MqttClientConnectedEventArgs, Task> ConnectedAsync;

		event Func<MqttClientDisconnectedEventArgs, Task> DisconnectedAsync;

		bool IsConnected { get; }

		bool IsStarted { get; }

		ManagedMqttClientOptions Options { get; }

		Task StartAsync(ManagedMqttClientOptions options);

		Task StopAsync();

		/// <summary>Queues the message; it is sent when the client is connected.</summary>
		Task EnqueueAsync(MqttApplicationMessage applicationMessage);

		Task SubscribeAsync(string topic, MqttQualityOfServiceLevel qualityOfServiceLevel = MqttQualityOfServiceLevel.AtMostOnce);

		Task UnsubscribeAsync(string topic);
	}

	public sealed class ManagedMqttClient : IManagedMqttClient
	{
		private readonly IMqttClient _client;

		private readonly object _sync = new();

		private readonly Dictionary<string, MqttQualityOfServiceLevel> _subscriptions = new(StringComparer.Ordinal);

		private readonly Dictionary<string, MqttQualityOfServiceLevel> _subscriptionsToSend = new(StringComparer.Ordinal);

		private readonly HashSet<string> _unsubscriptionsToSend = new(StringComparer.Ordinal);

		private readonly LinkedList<MqttApplicationMessage> _pendingMessages = new();

		private readonly SemaphoreSlim _wakeUp = new(0);

		private CancellationTokenSource _stop;

		private Task _maintainTask = Task.CompletedTask;

		internal ManagedMqttClient(IMqttClient client)
		{
			_client = client;
			_client.ApplicationMessageReceivedAsync += args => AsyncEvent.RaiseAsync(ApplicationMessageReceivedAsync, args);
			_client.ConnectedAsync += args => AsyncEvent.RaiseAsync(ConnectedAsync, args);
			_client.DisconnectedAsync += args =>
			{
				if (args.ClientWasConnected)
					WakeUp();
				return AsyncEvent.RaiseAsync(DisconnectedAsync, args);
			};
		}

		public event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;

		public event Func<MqttClientConnectedEventArgs, Task> ConnectedAsync;

		public event Func<MqttClientDisconnectedEventArgs, Task> DisconnectedAsync;

		public bool IsConnected => _client.IsConnected;

		public bool IsStarted => Volatile.Read(ref _stop) != null;

		public ManagedMqttClientOptions Options { get; private set; }

		public async Task StartAsync(ManagedMqttClientOptions options)
		{
			if (options == null)
				throw new ArgumentNullException(nameof(options));
			if (options.ClientOptions == null)
				throw new ArgumentException("The client options are not set.", nameof(options));
			var stop = new CancellationTokenSource();
			if (Interlocked.CompareExchange(ref _stop, stop, null) != null)
				throw new InvalidOperationException("The managed client is already started.");
			Options = options;
			if (options.Storage != null)
			{
				var storedMessages = await options.Storage.LoadQueuedMessagesAsync().ConfigureAwait(false);
				lock (_sync)
				{
					foreach (var message in storedMessages ?? Array.Empty<MqttApplicationMessage>())
						_pendingMessages.AddLast(message);
				}
			}
			_maintainTask = Task.Run(() => MaintainConnectionAsync(stop.Token));
		}

		public async Task StopAsync()
		{
			var stop = Interlocked.Exchange(ref _stop, null);
			if (stop == null)
				return;
			stop.Cancel();
			await _maintainTask.ConfigureAwait(false);
			await _client.DisconnectAsync().ConfigureAwait(false);
		}

		public async Task EnqueueAsync(MqttApplicationMessage applicationMessage)
		{
			if (applicationMessage == null)
				throw new ArgumentNullException(nameof(applicationMessage));
			if (!MqttTopicFilterComparer.IsValidTopic(applicationMessage.Topic))
				throw new MqttProtocolViolationException($"The topic \"{applicationMessage.Topic}\" is empty or contains wildcards.");
			lock (_sync)
			{
				if (_pendingMessages.Count >= (Options?.MaxPendingMessages ?? int.MaxValue))
				{
					if (Options.PendingMessagesOverflowStrategy == MqttPendingMessagesOverflowStrategy.DropNewMessage)
						return;
					_pendingMessages.RemoveFirst();
				}
				_pendingMessages.AddLast(applicationMessage);
			}
			await SaveQueueAsync().ConfigureAwait(false);
			WakeUp();
		}

		public Task SubscribeAsync(string topic, MqttQualityOfServiceLevel qualityOfServiceLevel = MqttQualityOfServiceLevel.AtMostOnce)
		{
			if (!MqttTopicFilterComparer.IsValidFilter(topic))
				throw new MqttProtocolViolationException($"The topic filter \"{topic}\" is not valid.");
			lock (_sync)
			{
				_subscriptions[topic] = qualityOfServiceLevel;
				_subscriptionsToSend[topic] = qualityOfServiceLevel;
				_unsubscriptionsToSend.Remove(topic);
			}
			WakeUp();
			return Task.CompletedTask;
		}

		public Task UnsubscribeAsync(string topic)
		{
			if (topic == null)
				throw new ArgumentNullException(nameof(topic));
			lock (_sync)
			{
				_subscriptions.Remove(topic);
				_subscriptionsToSend.Remove(topic);
				_unsubscriptionsToSend.Add(topic);
			}
			WakeUp();
			return Task.CompletedTask;
		}

		public void Dispose()
		{
			Interlocked.Exchange(ref _stop, null)?.Cancel();
			_client.Dispose();
		}

		private async Task MaintainConnectionAsync(CancellationToken stop)
		{
			while (!stop.IsCancellationRequested)
			{
				if (!_client.IsConnected)
				{
					try
					{
						var connectResult = await _client.ConnectAsync(Options.ClientOptions, stop).ConfigureAwait(false);
						if (!connectResult.IsSessionPresent)
						{
							lock (_sync)
							{
								foreach (var subscription in _subscriptions)
									_subscriptionsToSend[subscription.Key] = subscription.Value;
							}
						}
					}
					catch (Exception)
					{
						// Reported through DisconnectedAsync; tried again after the delay.
						await DelayAsync(Options.AutoReconnectDelay, stop).ConfigureAwait(false);
						continue;
					}
				}
				await SendSubscriptionsAsync().ConfigureAwait(false);
				await SendQueuedMessagesAsync().ConfigureAwait(false);
				try
				{
					await _wakeUp.WaitAsync(Options.ConnectionCheckInterval, stop).ConfigureAwait(false);
				}
				catch (OperationCanceledException)
				{
				}
			}
		}

		private async Task SendSubscriptionsAsync()
		{
			List<string> unsubscriptions;
			List<KeyValuePair<string, MqttQualityOfServiceLevel>> subscriptions;
			lock (_sync)
			{
				unsubscriptions = _unsubscriptionsToSend.ToList();
				_unsubscriptionsToSend.Clear();
				subscriptions = _subscriptionsToSend.ToList();
				_subscriptionsToSend.Clear();
			}
			try
			{
				foreach (var topic in unsubscriptions)
					await _client.UnsubscribeAsync(topic).ConfigureAwait(false);
				foreach (var subscription in subscriptions)
					await _client.SubscribeAsync(subscription.Key, subscription.Value).ConfigureAwait(false);
			}
			catch (MqttCommunicationException)
			{
				// The connection was lost meanwhile; the next connect without a session subscribes everything again.
			}
		}

		private async Task SendQueuedMessagesAsync()
		{
			while (true)
			{
				MqttApplicationMessage message;
				lock (_sync)
				{
					if (_pendingMessages.Count == 0)
						return;
					message = _pendingMessages.First.Value;
				}
				try
				{
					await _client.PublishAsync(message).ConfigureAwait(false);
				}
				catch (MqttCommunicationException)
				{
					// Not connected: the message stays first in the queue.
					return;
				}
				lock (_sync)
				{
					if (_pendingMessages.First?.Value == message)
						_pendingMessages.RemoveFirst();
				}
				await SaveQueueAsync().ConfigureAwait(false);
			}
		}

		private Task SaveQueueAsync()
		{
			var storage = Options?.Storage;
			if (storage == null)
				return Task.CompletedTask;
			List<MqttApplicationMessage> messages;
			lock (_sync)
				messages = _pendingMessages.ToList();
			return storage.SaveQueuedMessagesAsync(messages);
		}

		private void WakeUp()
		{
			if (_wakeUp.CurrentCount == 0)
				_wakeUp.Release();
		}

		private static async Task DelayAsync(TimeSpan delay, CancellationToken stop)
		{
			try
			{
				await Task.Delay(delay, stop).ConfigureAwait(false);
			}
			catch (OperationCanceledException)
			{
			}
		}
	}
}
