/*
 * Defines an MQTT client message channel on top of a base message channel, adding four millisecond
 * settings and an MQTT configuration, and presents itself as a configurable part. Each setter
 * validates before storing, so the fields only ever hold values accepted as timeouts, or a
 * non-null configuration. The base class obtains execution state through CreateExecutionState,
 * which passes this channel to a new MqttClientExecutionState.
 */
namespace BriviNex.Mqtt;

#region Using Directives

using System.Diagnostics;
using System.Net.Mqtt;

using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;

#endregion // Using Directives

public class MqttClientMessageChannel : BriviNex.BaseLib.Communication.Mqtt.MqttMessageChannel<MqttClientExecutionState>,
   BriviNex.BaseLib.Configuration.Abstract.Internal.IConfigurablePart
{
   // Data

   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   private int _clientWaitTimeout = 7000;

   /// <summary>
   /// Default is 15 000 ms, which is 15 seconds.
   /// </summary>
   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   private int _errorWaitDelay = 15_000;

   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   private MqttConfiguration _mqttConfiguration = new();

   /// <summary>
   /// Default is 60 000 ms, one minute.
   /// </summary>
   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   private int _openFailureWaitDelay = 60_000;

   /// <summary>
   /// Default is 30 000 ms, half a minute.
   /// </summary>
   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   private int _remoteDisconnectedWaitDelay = 30_000;

   // Constructors

   public MqttClientMessageChannel(
      BriviNex.BaseLib.Communication.Mqtt.MqttMessageChannelDescriptor channelDescriptor,
      BriviNex.BaseLib.Timing.ITiming timing,
      BriviNex.BaseLib.Timing.ISystemClock systemClock,
      IServiceProvider serviceProvider)
      : base(Always.PassThroughNonNull(channelDescriptor, nameof(channelDescriptor)),
         Always.PassThroughNonNull(timing, nameof(timing)), Always.PassThroughNonNull(systemClock, nameof(systemClock)), Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
   {
   }

   // Properties

   [UnitOfMeasure("ms")]
   public int ClientWaitTimeout
   {
      get { return _clientWaitTimeout; }
      set
      {
         // A value TimeoutUtilities rejects fails this check, and the field keeps its old value.
         Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
         _clientWaitTimeout = value;
      }
   }

   [UnitOfMeasure("ms")]
   public int ErrorWaitDelay
   {
      get { return _errorWaitDelay; }
      set
      {
         Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
         _errorWaitDelay = value;
      }
   }

   /// <summary>
   /// Declares null as invalid with ArgumentNullException, which the setter enforces through
   /// PassThroughNonNull.
   /// </summary>
   [InvalidValue(null, typeof(ArgumentNullException))]
   public MqttConfiguration MqttConfiguration
   {
      get { return _mqttConfiguration; }
      set { _mqttConfiguration = Always.PassThroughNonNull(value, nameof(value)); }
   }

   [UnitOfMeasure("ms")]
   public int OpenFailureWaitDelay
   {
      get { return _openFailureWaitDelay; }
      set
      {
         Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
         _openFailureWaitDelay = value;
      }
   }

   [UnitOfMeasure("ms")]
   public int RemoteDisconnectedWaitDelay
   {
      get { return _remoteDisconnectedWaitDelay; }
      set
      {
         Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
         _remoteDisconnectedWaitDelay = value;
      }
   }

   public override string ToString()
   {
      // The text depends only on the descriptor's URL string.
      return "MQTT client connection to " + this.ChannelDescriptor.UrlString;
   }

   /// <summary>
   /// The channel itself is the object that gets configured.
   /// </summary>
   public object ConfigurableObject => this;
   /// <summary>
   /// The part type is whatever GetStaticType returns for this instance.
   /// </summary>
   public Type PartType => this.GetStaticType();

   // Methods

   protected override MqttClientExecutionState CreateExecutionState()
   {
      // Each call builds a fresh state bound to this channel.
      return new MqttClientExecutionState(this);
   }
}
