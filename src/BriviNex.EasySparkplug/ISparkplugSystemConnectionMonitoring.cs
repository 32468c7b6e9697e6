using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Defines members for monitoring of connectivity to the Sparkplug system (broker).
    /// </summary>
    // defines[SPARKPLUG_SYSTEM_CONNECTION_MONITORING]
    [ExceptionContractAnnotation(true)]
    [PublicAPI]
    public interface ISparkplugSystemConnectionMonitoring : IReadOnlyStartable
    {
        #region Events

        /// <summary>
        /// Raised when the state of a connection to the Sparkplug system changed.
        /// </summary>
        [Description("Raised when the state of a connection to the Sparkplug system changed.")]
        [DisplayName("System Connection State Changed")]
        event SparkplugConnectionStateChangedEventHandler SystemConnectionStateChanged;

        #endregion Events
    }

    /// <summary>
    /// Represents a method that will handle the <see cref="ISparkplugSystemConnectionMonitoring.SystemConnectionStateChanged"/> event.
    /// </summary>
    /// <param name="sender">Originator of the event.</param>
    /// <param name="e">A <see cref="SparkplugConnectionStateChangedEventArgs"/> that contains the event data.</param>
    public delegate void SparkplugConnectionStateChangedEventHandler([NotNull] object sender, [NotNull] SparkplugConnectionStateChangedEventArgs e);
}
