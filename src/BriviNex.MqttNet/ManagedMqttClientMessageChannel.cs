using Microsoft.Extensions.DependencyInjection;
using MQTTnet.Client;
using MQTTnet.Diagnostics;
using MQTTnet.Extensions.ManagedClient;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;
using System.Diagnostics;

namespace BriviNex.MqttNet;

/// <summary>
/// An <see cref="IMessageChannel"/> implementation for sending/receiving MQTT messages, using the MQTTnet library -
/// specifically the <c>MQTTnet.Extensions.ManagedClient</c> kind of the library.
/// </summary>
public class ManagedMqttClientMessageChannel
: MqttMessageChannel<ManagedMqttClientExecutionState>, IConfigurablePart, IReadOnlyMqttClientConfiguration
{
    /// <summary>
    /// For properties backing store.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _clientWaitTimeout = 15000;

    /// <summary>
    /// For properties backing store.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ManagedMqttClientOptions _managedMqttClientOptions = new();

    /// <summary>
    /// For properties backing store.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private MqttClientOptions _mqttClientOptions = new() {ClientId = null};

    /// <summary>
    /// For properties backing store.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private MqttClientTcpOptions _mqttClientTcpOptions = new();

    /// <summary>
    /// For properties backing store.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private MqttClientWebSocketOptions _mqttClientWebSocketOptions = new();

    /// <summary>
    /// Initializes an instance of the class.
    /// </summary>
    public ManagedMqttClientMessageChannel(MqttMessageChannelDescriptor channelDescriptor, ITiming timing,
        ISystemClock systemClock, IServiceProvider serviceProvider)
    : base(Always.PassThroughNonNull(channelDescriptor), Always.PassThroughNonNull(timing),
        Always.PassThroughNonNull(systemClock), Always.PassThroughNonNull(serviceProvider))
    {
    }

    /// <summary>
    /// Timeout to wait for the MQTT client operations to complete.
    /// </summary>
    /// <remarks>
    /// If the value is 0, no time-out occurs (the call wait indefinitely).
    /// </remarks>
    [UnitOfMeasure("ms")]
    public int ClientWaitTimeout
    {
        get => _clientWaitTimeout;
        set
        {
            // TimeoutUtilities.IsValidTimeout decides the accepted range; per the remarks above, 0
            // means the client operations wait with no time-out.
            Always.Requires(TimeoutUtilities.IsValidTimeout(value));
            _clientWaitTimeout = value;
        }
    }

    /// <summary>
    /// Holds the options for the managed MQTT client, i.e. <see cref="ManagedMqttClient"/>.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    public ManagedMqttClientOptions ManagedMqttClientOptions
    {
        // The default is a new options object, not null, so readers never need a null check; the
        // setter keeps that rule by rejecting null.
        get => _managedMqttClientOptions;
        set => _managedMqttClientOptions = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// Holds the options for the basic MQTT client, i.e. <see cref="MqttClient"/>, inside a managed MQTT client.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    public MqttClientOptions MqttClientOptions
    {
        // The default options are created with ClientId set to null, so no client identifier is
        // fixed here unless configuration supplies one.
        get => _mqttClientOptions;
        set => _mqttClientOptions = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// Holds the underlying "MQTT over TCP" part of the options for the basic MQTT client, i.e.
    /// <see cref="MqttClient"/>, inside a managed MQTT client.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    public MqttClientTcpOptions MqttClientTcpOptions
    {
        // Like the other option properties, this never returns null: it starts as a new instance
        // and null assignments throw.
        get => _mqttClientTcpOptions;
        set => _mqttClientTcpOptions = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// Holds the underlying "MQTT over WebSocket" part of the options for the basic MQTT client, i.e.
    /// <see cref="MqttClient"/>, inside a managed MQTT client.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    public MqttClientWebSocketOptions MqttClientWebSocketOptions
    {
        // Stored separately from the TCP options; this class does not choose between the two
        // transports.
        get => _mqttClientWebSocketOptions;
        set => _mqttClientWebSocketOptions = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// Returns the human-readable string representation of this object.
    /// </summary>
    public override string ToString()
    {
        // The text uses the descriptor's URL so log lines and diagnostics name the broker this
        // channel connects to.
        return "MQTT client connection to " + ChannelDescriptor.UrlString + " (MqttNet)";
    }

    #region IConfigurablePart Members

    /// <summary>
    /// Gets the object for which the configuration queries should be delegated.
    /// </summary>
    public object ConfigurableObject
        => this;

    /// <summary>
    /// Gets the type of the implementing class.
    /// </summary>
    public Type PartType
        => this.GetStaticType<ManagedMqttClientMessageChannel>();

    #endregion

    #region IReadOnlyMqttClientConfiguration Members

    /// <summary>
    /// Resolved from the service provider on every access, so it follows the container and may be
    /// null when no provider is registered.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ICertificateSecurityProvider IReadOnlyMqttClientConfiguration.CertificateSecurityProvider
        => ServiceProvider.GetService<ICertificateSecurityProvider>();

    #endregion

    /// <summary>
    /// Creates a new instance of the <see cref="MqttExecutionState"/> class (or of the derived class).
    /// </summary>
    protected override ManagedMqttClientExecutionState CreateExecutionState()
    {
        // Each call returns a new state bound to this channel; the state reads the channel's
        // settings, such as ClientWaitTimeout, when it uses them.
        return new ManagedMqttClientExecutionState(this);
    }
}
