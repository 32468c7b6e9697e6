using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{

/// <summary>
/// Defines the quality of service for broker transport.
/// </summary>
[ComVisible(true)]
[Description("Defines the quality of service for broker transport.")]
[DisplayName2("OPC UA Broker Transport Quality Of Service")]
[Designable]
[Guid("0C5F14F1-C977-42C8-A51E-900405D50F89")]
public enum UABrokerTransportQualityOfService
{
    /// <summary>
    /// The value is not specified and the value of the parent object shall be used.
    /// </summary>
    [Description("The value is not specified and the value of the parent object shall be used.")]
    [DisplayName2("Not Specified")]
    NotSpecified = 0,
    /// <summary>
    /// The transport shall make the best effort to deliver a message.
    /// </summary>
    [Description("The transport shall make the best effort to deliver a message.")]
    [DisplayName2("Best Effort")]
    BestEffort = 1,
    /// <summary>
    /// The transport guarantees that the message shall be delivered at least once, but duplication is possible.
    /// </summary>
    [Description("The transport guarantees that the message shall be delivered at least once, but duplication is possible.")]
    [DisplayName2("At Least Once")]
    AtLeastOnce = 2,
    /// <summary>
    /// The transport guarantees that the message shall be sent once, but if it is lost it is not sent again.
    /// </summary>
    [Description("The transport guarantees that the message shall be sent once, but if it is lost it is not sent again.")]
    [DisplayName2("At Most Once")]
    AtMostOnce = 3,
    /// <summary>
    /// The transport handshake guarantees that the message shall be delivered to the broker exactly once and not more.
    /// </summary>
    [Description("The transport handshake guarantees that the message shall be delivered to the broker exactly once and not more.")]
    [DisplayName2("Exactly Once")]
    ExactlyOnce = 4,
}

}
