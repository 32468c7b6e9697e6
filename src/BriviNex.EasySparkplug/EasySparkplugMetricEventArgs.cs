using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Represents a method that will handle metric notifications.
    /// </summary>
    [ComVisible(false)]
    public delegate void EasySparkplugMetricNotificationEventHandler([NotNull] object sender, [NotNull] OperationModel.EasySparkplugMetricNotificationEventArgs e);

    /// <summary>
    /// Represents a method that will handle payload notifications.
    /// </summary>
    [ComVisible(false)]
    public delegate void EasySparkplugPayloadNotificationEventHandler([NotNull] object sender, [NotNull] OperationModel.EasySparkplugPayloadNotificationEventArgs e);
}
