using System.ComponentModel;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using Switch = BriviNex.BaseLib.ComponentModel.Internal.SwitchAttribute;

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
    }
}
