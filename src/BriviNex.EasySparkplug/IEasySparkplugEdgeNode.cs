using System;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasySparkplug.OperationModel;
using BriviNex.EasySparkplug.ValueDomains;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Represents a Sparkplug edge node.
    /// </summary>
    // defines[SPARKPLUG_NODE]
    [ExceptionContractAnnotation(true)]
    [PublicAPI]
    public interface IEasySparkplugEdgeNode : IServiceProvider, ISparkplugProducer
    {
        #region Properties

        /// <summary>
        /// The descriptor of the Sparkplug system that this edge node is part of.
        /// </summary>
        [Description("The descriptor of the Sparkplug system that this edge node is part of.")]
        [DisplayName("System Descriptor")]
        [NotNull]
        SparkplugSystemDescriptor SystemDescriptor { [Pure] [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] set; }

        /// <summary>
        /// The Sparkplug edge node ID of this edge node.
        /// </summary>
        /// <remarks>
        /// <para>
        /// It must conform to the Sparkplug specification for node IDs.
        /// </para>
        /// </remarks>
        [Description("The Sparkplug edge node ID of this edge node.")]
        [DisplayName("Edge Node ID")]
        [NotNull]
        [ValueDomain(typeof(SparkplugEdgeNodeIdValueDomain))]
        string EdgeNodeId { [Pure] [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] set; }

        /// <summary>
        /// The Sparkplug group ID of this edge node.
        /// </summary>
        /// <remarks>
        /// <para>
        /// It must conform to the Sparkplug specification for group IDs.
        /// </para>
        /// </remarks>
        [Description("The Sparkplug group ID of this edge node.")]
        [DisplayName("Group ID")]
        [NotNull]
        [ValueDomain(typeof(SparkplugGroupIdValueDomain))]
        string GroupId { [Pure] [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] set; }

        /// <summary>
        /// The host ID of the primary host application that this edge node is associated with.
        /// </summary>
        /// <remarks>
        /// <para>
        /// It must conform to the Sparkplug specification for host IDs.
        /// </para>
        /// </remarks>
        [Description("The host ID of the primary host application that this edge node is associated with.")]
        [DisplayName("Primary Host ID")]
        [NotNull]
        [ValueDomain(typeof(SparkplugHostIdValueDomain))]
        string PrimaryHostId { [Pure] [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] set; }

        /// <summary>
        /// Gets or sets the parameters required to establish a connection to the Sparkplug system.
        /// </summary>
        [Description("Gets or sets the parameters required to establish a connection to the Sparkplug system.")]
        [DisplayName("System Connection Parameters")]
        [NotNull]
        SparkplugConnectionParameters SystemConnectionParameters { [Pure] [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] set; }

        /// <summary>
        /// Determines whether the edge automatically maintains its connection to the Sparkplug system.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This property determines whether the edge automatically maintains its connection to the Sparkplug system.
        /// If the start of the component is initiated (i.e. <c>Start()</c> is called), the edge will connect if <c>AutoConnectSystem</c> is set to <c>true</c>. 
        /// </para>
        /// <para>
        /// If <c>AutoConnectSystem</c> is set to <c>false</c>, the edge will not connect even if <c>Start()</c> is called, and an explicit call
        /// to the method <see cref="PerformConnectSystem"/> is needed to establish the connection.
        /// </para>
        /// <para>
        /// The default value is <c>true</c> (i.e. the component will connect automatically).
        /// </para>
        /// </remarks>
        [Description("Determines whether the edge automatically maintains its connection to the Sparkplug system.")]
        [DisplayName("Auto Connect System")]
        [ThrowsNothing]
        bool AutoConnectSystem { [Pure] get; set; }

        /// <summary>
        /// Indicates whether the edge node is currently instructed to keep connection to the Sparkplug system.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This property indicates whether the edge is currently instructed to keep connection to the Sparkplug system.
        /// The value is <c>true</c> when the start of the edge was initiated (i.e. <c>Start()</c> was called), and the edge was not stopped yet by calling
        /// <c>Stop()</c>. The value is typically <c>true</c> while the edge is connected to the Sparkplug system.
        /// </para>
        /// <para>
        /// If the edge is in its <c>Manual</c> connection mode (that is the value of the property <see cref="AutoConnectSystem"/> is <c>false</c>), switching to <c>true</c>
        /// is possible via <see cref="PerformConnectSystem"/>, switching to <c>false</c> is possible via <see cref="PerformDisconnectSystem"/>.
        /// Otherwise, in the <c>Automatic</c> connection mode when the <c>AutoConnectSystem</c> property value is <c>true</c>,
        /// the value may switch automatically and immediately between <c>true</c> and <c>false</c> in response to a connection or disconnection to the Sparkplug system.
        /// </para>
        /// <para>
        /// This condition is also exposed by the event
        /// <see cref="ISparkplugSystemConnectionMonitoring.SystemConnectionStateChanged"/>.
        /// </para>
        /// </remarks>
        [Description("Indicates whether the edge node is currently instructed to keep connection to the Sparkplug system.")]
        [DisplayName("Is System Connected")]
        [ThrowsNothing]
        bool IsSystemConnected { get; }

        /// <summary>
        /// The collection of Sparkplug devices in this edge node.
        /// </summary>
        [Description("The collection of Sparkplug devices in this edge node.")]
        [DisplayName("Devices")]
        [NotNull]
        [ItemNotNull]
        [ThrowsNothing]
        SparkplugDeviceCollection Devices { [Pure] get; }

        /// <summary>
        /// The number of birth-death sequence of this edge node.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This property stores the birth-death sequence number of this edge node, i.e. a number that is increased with every rebirth.
        /// </para>
        /// </remarks>
        [Description("The number of birth-death sequence of this edge node.")]
        [DisplayName("Birth-Death Sequence Number")]
        [ThrowsNothing]
        byte BirthDeathSequenceNumber { [Pure] get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Instructs the edge node to connect to the Sparkplug system.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The method will connect the edge node to the system if the component is not in its <c>Started</c> state or is in the <c>Manual</c> connection mode
        /// (that is <c>AutoConnectSystem</c> property is <c>false</c>).
        /// Otherwise the method will have no effect.
        /// </para>
        /// <para>
        /// If the connection cannot be established, the method does not throw an exception, rather, it steps in the background and then tries repeatedly to connect.
        /// The interval between the connection attempts is determined by the <see cref="SparkplugConnectionParameters.ConnectionRetryInterval"/> property.
        /// </para>
        /// </remarks>
        [Description("Instructs the edge node to connect to the Sparkplug system.")]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        void PerformConnectSystem();

        /// <summary>
        /// Instructs the edge node to disconnect from the Sparkplug system.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The method will disconnect the edge node from the Sparkplug system if the edge node is connected and not in its <c>Started</c> state.
        /// Otherwise the method will have no effect.
        /// </para>
        /// <para>
        /// A disconnection cancels any attempts for reconnection. Subsequent disconnection causes an error.
        /// </para>
        /// </remarks>
        [Description("Instructs the edge node to disconnect from the Sparkplug system.")]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        void PerformDisconnectSystem();

        /// <summary>
        /// Performs a rebirth of the edge node.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method sends an Edge Node Birth Payload again.
        /// </para>
        /// </remarks>
        [Description("Performs a rebirth of the edge node.")]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        void PerformRebirth();

        /// <summary>
        /// Starts the edge node, connecting it to the Sparkplug system if configured to do so.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Connection to system will be established only if the edge node is configured to do so, see <see cref="AutoConnectSystem"/>.
        /// </para>
        /// </remarks>
        [Description("Starts the edge node, connecting it to the Sparkplug system if configured to do so.")]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        void Start();

        /// <summary>
        /// Stops the edge node, disconnecting it from the Sparkplug system if configured to do so and connected.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Connection to system is automatically closed only if the edge node is configured to do so, see <see cref="AutoConnectSystem"/>.
        /// </para>
        /// </remarks>
        [Description("Stops the edge node, disconnecting it from the Sparkplug system if configured to do so and connected.")]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        void Stop();

        #endregion Methods
    }
}
