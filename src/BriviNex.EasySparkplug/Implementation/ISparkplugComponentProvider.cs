using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.EasySparkplug.Implementation
{
    /// <summary>
    /// Core provider of the Sparkplug component.
    /// </summary>
    [ExceptionContractAnnotation(true)]
    internal interface ISparkplugComponentProvider : IReadOnlyStartable, IServiceProvider, IStartableEvents
    {
        /// <summary>
        /// The effective client ID used for the communication with the broker.
        /// </summary>
        [NotNull]
        [Description("The effective client ID used for the communication with the broker.")]
        [ThrowsNothing]
        string EffectiveClientId { get; }

        /// <summary>
        /// The parameters used by the Sparkplug host application to connect to the Sparkplug system.
        /// </summary>
        [NotNull]
        [Description("The parameters used by the Sparkplug host application to connect to the Sparkplug system.")]
        SparkplugConnectionParameters SystemConnectionParameters { [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] set; }

        /// <summary>
        /// The effective descriptor of the Sparkplug system that this component is part of.
        /// </summary>
        [NotNull]
        [Description("The effective descriptor of the Sparkplug system that this component is part of.")]
        SparkplugSystemDescriptor SystemDescriptor { [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] set; }

        // ==========

        [CanBeNull]
        [ThrowsNothing]
        ConnectedCondition GetSteadyConnectedCondition();

        /// <summary>
        /// Starts the Sparkplug host application, connecting it to the Sparkplug system.
        /// </summary>
        [Description("Starts the Sparkplug host application, connecting it to the Sparkplug system.")]
        [Throws(typeof(InvalidOperationException))]
        void Start();

        /// <summary>
        /// Stops the Sparkplug host application, disconnecting it from the Sparkplug system.
        /// </summary>
        [Description("Stops the Sparkplug host application, disconnecting it from the Sparkplug system.")]
        [Throws(typeof(InvalidOperationException))]
        void Stop();
    }
}
