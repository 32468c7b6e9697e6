using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasySparkplug.OperationModel;
using BriviNex.EasySparkplug.ValueDomains;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Represents a Sparkplug device.
    /// </summary>
    // defines[SPARKPLUG_DEVICE]
    [ExceptionContractAnnotation(true)]
    [PublicAPI]
    public interface ISparkplugDevice : IServiceProvider, ISparkplugProducer
    {
        #region Properties

        /// <summary>
        /// Contains device ID of this Sparkplug device.
        /// </summary>
        [Description("Contains device ID of this Sparkplug device.")]
        [DisplayName("Device ID")]
        [NotNull]
        [ValueDomain(typeof(SparkplugDeviceIdValueDomain))]
        string DeviceId { [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] set; }

        /// <summary>
        /// Determines whether this device is currently alive.
        /// </summary>
        [Description("Determines whether this device is currently alive.")]
        [DisplayName("Is Alive")]
        [ThrowsNothing]
        bool IsAlive { get; }

        /// <summary>
        /// Determines whether this device is currently frozen.
        /// </summary>
        [Description("Determines whether this device is currently frozen.")]
        [DisplayName("Is Frozen")]
        [ThrowsNothing]
        bool IsFrozen { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Freezes the device, preventing it from being considered alive.
        /// </summary>
        [Description("Freezes the device, preventing it from being considered alive.")]
        [Throws(typeof(ObjectDisposedException))]
        void Freeze();

        /// <summary>
        /// Thaws the device, allowing it to be considered alive again.
        /// </summary>
        [Description("Thaws the device, allowing it to be considered alive again.")]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        void Thaw();

        #endregion Methods

        #region Events

        /// <summary>
        /// Raised when the alive status of this device has changed.
        /// </summary>
        [Description("Raised when the alive status of this device has changed.")]
        [DisplayName("Is Alive Changed")]
        event EventHandler IsAliveChanged;

        /// <summary>
        /// Raised when the frozen status of this device has changed.
        /// </summary>
        [Description("Raised when the frozen status of this device has changed.")]
        [DisplayName("Is Frozen Changed")]
        event EventHandler IsFrozenChanged;

        /// <summary>
        /// Contains reference to the edge node that this device belongs to.
        /// </summary>
        [Description("Contains reference to the edge node that this device belongs to.")]
        [DisplayName("Edge Node")]
        [CanBeNull]
        [ThrowsNothing]
        EasySparkplugEdgeNodeCore EdgeNode { get; }

        #endregion Events
    }
}
