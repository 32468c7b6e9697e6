using MQTTnet.Formatter;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Threading.Utilities;
using System.CodeDom;
using System.Diagnostics;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.MqttNet;

/// <summary>
/// An <see cref="IMessageChannel"/> implementation for publishing MQTT messages through a managed MQTT server, using
/// the MQTTnet library.
/// </summary>
public class ManagedMqttServerMessageChannel
: MqttMessageChannel<ManagedMqttServerExecutionState>, IConfigurablePart
{
    /// <summary>
    /// The MQTT protocol version used when publishing messages.
    /// </summary>
    public MqttProtocolVersion PublishMqttProtocolVersion { get; set; } = MqttProtocolVersion.V311;

    /// <summary>
    /// For properties backing store.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _serverWaitTimeout = 15000;

    /// <summary>
    /// Initializes an instance of the class.
    /// </summary>
    public ManagedMqttServerMessageChannel(MqttMessageChannelDescriptor channelDescriptor, ITiming timing,
        ISystemClock systemClock, IServiceProvider serviceProvider)
    : base(Always.PassThroughNonNull(channelDescriptor), Always.PassThroughNonNull(timing),
        Always.PassThroughNonNull(systemClock), Always.PassThroughNonNull(serviceProvider))
    {
    }

    /// <summary>
    /// Timeout to wait for the MQTT server to open.
    /// </summary>
    [UnitOfMeasure("ms")]
    public int ServerWaitTimeout
    {
        get => _serverWaitTimeout;
        set
        {
            Always.Requires(TimeoutUtilities.IsValidTimeout(value));
            _serverWaitTimeout = value;
        }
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
        => this.GetStaticType<ManagedMqttServerMessageChannel>();

    #endregion

    #region Protected Members

    /// <summary>
    /// Creates a new instance of the <see cref="MqttExecutionState"/> class (or of the derived class).
    /// </summary>
    protected override ManagedMqttServerExecutionState CreateExecutionState()
    {
        return new ManagedMqttServerExecutionState(this);
    }

    #endregion
}
