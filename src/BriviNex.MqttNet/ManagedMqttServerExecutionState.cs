using MQTTnet;
using MQTTnet.Formatter;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.MqttNet.ManagedServer;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.MqttNet;

/// <summary>
/// Encapsulates the internal state for a particular managed MQTT server <see cref="IMessageChannel"/> instance.
/// </summary>
public class ManagedMqttServerExecutionState
: MqttNetExecutionState
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly StateTasks _currentTasks;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ManagedMqttServerMessageChannel _messageChannel;

    #region Construction

    /// <summary>
    /// Initializes an instance of the class.
    /// </summary>
    /// <param name="messageChannel">
    /// The managed MQTT server message channel whose state is represented by the newly constructed object.
    /// </param>
    public ManagedMqttServerExecutionState(ManagedMqttServerMessageChannel messageChannel)
    {
        // Check
        Always.RequiresNotNull(messageChannel);

        // Store to instance fields -- but be careful to restore to their default (initial) values in the Free method!
        _messageChannel = messageChannel;

        // Opening starts in the constructor and is not awaited, so constructing the state returns
        // at once and later calls wait on the task.
        _currentTasks = InternalOpenServer();
    }

    #endregion

    #region Public (and Published) Members

    /// <summary>
    /// Publishes a given MQTT message to a given topic with given QoS.
    /// </summary>
    /// <param name="topicName">
    /// Topic name.
    /// </param>
    /// <param name="mqttMessage">
    /// Message to publish.
    /// </param>
    /// <param name="publishQoS">
    /// Quality of Service to use for publishing.
    /// </param>
    public override Exception Publish(string topicName, MqttMessage mqttMessage, byte publishQoS)
    {
        // Check
        Always.RequiresNotNull(topicName);
        Always.RequiresNotNull(mqttMessage);
        // ReSharper disable once RedundantArgumentDefaultValue
        Always.Requires(publishQoS < 3);

        // Every publish waits on the same open task, so the server is opened only once per state,
        // and a failed open is reported again on each publish.
        var openServerTask = _currentTasks.OpenServerTask;

        // Wait for the task to complete, time out if needed
        var serverWaitTimeout = _messageChannel.ServerWaitTimeout;
        // ServerWaitTimeout is read on every call, so a change to the channel setting applies to
        // the next publish.
        if (!openServerTask.Wait(serverWaitTimeout))
        {
            // A time-out is returned, not thrown, matching how Publish reports other failures; the
            // open task keeps running and a later call may still succeed.
            return new TimeoutException($"The managed MQTT server message channel timed out waiting {
                serverWaitTimeout} milliseconds for the open server task.")
                .SetErrorId("BriviNex.{B42A1617}");
        }
        // Get the result
        var (exception, managedMqttServer) = openServerTask.Result;

        // If there was an exception, return it
        if (exception != null)
            return exception;

        // There is no exception, thus managedMqttServer was != null.
        return Publish(managedMqttServer, _messageChannel.PublishMqttProtocolVersion,
            topicName, mqttMessage, publishQoS);
    }

    /// <summary>
    /// Subscribes to a given topic, or topic filter, with a given quality of service (QoS).
    /// </summary>
    /// <param name="topicNameOrFilter">
    /// Topic name or topic filter.
    /// </param>
    /// <param name="subscribeQoS">
    /// Quality of service to request for the subscription.
    /// </param>
    public override void Subscribe(string topicNameOrFilter, byte subscribeQoS)
    {
        // Check
        Always.RequiresNotNull(topicNameOrFilter);

        // Subscribing through the server channel is not supported; the argument is still checked
        // first so a null argument is reported as such.
        throw new NotImplementedException();
    }

    /// <summary>
    /// Unsubscribes from a given topic, or topic filter.
    /// </summary>
    /// <param name="topicNameOrFilter">
    /// The topic name, or topic filter, to unsubscribe from.
    /// </param>
    public override void Unsubscribe(string topicNameOrFilter)
    {
        // Check
        Always.RequiresNotNull(topicNameOrFilter);

        // Unsubscribing is not supported either; the null check above runs before this throws.
        throw new NotImplementedException();
    }

    #endregion

    #region Internal Members

    /// <summary>
    /// Releases the managed and unmanaged resources, as an implementation of the <see cref="Dispose(bool)" /> method.
    /// </summary>
    /// <remarks>
    /// Typically this method is invoked by the <see cref="Dispose()" /> method, but in certain, unusual circumstances,
    /// it could be also invoked by the finalizer.
    /// </remarks>
    protected override void FreeManagedObjects()
    {
    }

    #endregion

    #region Private Members

    private StateTasks InternalOpenServer()
    {
        // Start the task
        Task<(Exception?, IManagedMqttServer?)> openServerTask = OpenServerAsync();

        // Return the objects
        return new StateTasks(openServerTask);
    }

    /// <summary>
    /// Failures are caught and returned as the tuple's first item, so the task itself never faults
    /// and Publish can read Result without an AggregateException.
    /// </summary>
    private async Task<(Exception?, IManagedMqttServer?)> OpenServerAsync()
    {
        // The channel is told it is opening before the awaited call, then ready on success or
        // failed on an exception, so each open reports exactly one outcome.
        _messageChannel.ChannelOpening();
        var interfaceName = _messageChannel.ChannelDescriptor.InterfaceName;
        try
        {
            var managedMqttServer = await MqttFactory.GetManagedMqttServerAsync(interfaceName,
                _messageChannel.ServiceProvider);
            _messageChannel.ChannelReady();
            return (null, managedMqttServer);
        }
        catch (Exception e)
        {
            _messageChannel.ChannelFailed(e);
            return (e, null);
        }
    }

    /// <summary>
    /// Holds the tasks started for this state; it is readonly so the stored task cannot be replaced
    /// after construction.
    /// </summary>
    private readonly struct StateTasks
    {
        public StateTasks(Task<(Exception?, IManagedMqttServer?)> openServerTask)
        {
            OpenServerTask = openServerTask;
        }

        public Task<(Exception?, IManagedMqttServer?)> OpenServerTask { get; }
    }

    #endregion
}
