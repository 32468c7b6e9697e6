using System.ComponentModel;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasySparkplug.OperationModel
{
    /// <summary>
    /// Specifies the types of notifications used in Sparkplug components.
    /// </summary>
    [Description("The types of notifications used in Sparkplug components.")]
    [Designable]
    [DisplayName2("Sparkplug Notification Type")]
    public enum SparkplugNotificationType
    {
        /// <summary>
        /// Successful connection to the broker.
        /// </summary>
        [Description("Successful connection to the broker.")]
        [DisplayName2("Connect")]
        Connect,

        /// <summary>
        /// Disconnection from the broker, either gracefully or due to an error.
        /// </summary>
        [Description("Disconnection from the broker, either gracefully or due to an error.")]
        [DisplayName2("Disconnect")]
        Disconnect,

        /// <summary>
        /// Data message (from the broker, or synthesized) has been received.
        /// </summary>
        [Description("Data message (from the broker, or synthesized) has been received.")]
        [DisplayName2("Data")]
        Data,

        /// <summary>
        /// Birth message (from the broker, or synthesized) has been received.
        /// </summary>
        [Description("Birth message (from the broker, or synthesized) has been received.")]
        [DisplayName2("Birth")]
        Birth,

        /// <summary>
        /// Death message (from the broker, or synthesized) has been received.
        /// </summary>
        [Description("Death message (from the broker, or synthesized) has been received.")]
        [DisplayName2("Death")]
        Death,

        /// <summary>
        /// Command message has been received.
        /// </summary>
        [Description("Command message has been received.")]
        [DisplayName2("Command")]
        Command,

        /// <summary>
        /// Status message (of a host application) has been received.
        /// </summary>
        [Description("Status message (of a host application) has been received.")]
        [DisplayName2("Status")]
        Status,

        /// <summary>
        /// The exchange of messages with the Sparkplug system is up and running.
        /// </summary>
        [Description("The exchange of messages with the Sparkplug system is up and running.")]
        [DisplayName2("Exchange Up And Running")]
        ExchangeUpAndRunning,

        /// <summary>
        /// The exchange of messages with the Sparkplug system is down.
        /// </summary>
        [Description("The exchange of messages with the Sparkplug system is down.")]
        [DisplayName2("Exchange Down")]
        ExchangeDown,
    }
}
