using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Defines notifications events shared by other Sparkplug interfaces.
    /// </summary>
    [Description("Defines notifications events shared by other Sparkplug interfaces.")]
    [ExceptionContractAnnotation(true)]
    [PublicAPI]
    public interface IEasySparkplugNotificationEvents
    {
        #region Subscription notifications

        /// <summary>
        /// Raised for notifications related to subscribed Sparkplug metric.
        /// </summary>
        [Description("Raised for notifications related to subscribed Sparkplug metric.")]
        [DisplayName("Metric Notification")]
        event EasySparkplugMetricNotificationEventHandler MetricNotification;

        /// <summary>
        /// Raised for notifications related to subscribed Sparkplug payload.
        /// </summary>
        [Description("Raised for notifications related to subscribed Sparkplug payload.")]
        [DisplayName("Payload Notification")]
        event EasySparkplugPayloadNotificationEventHandler PayloadNotification;

        #endregion
    }
}
