using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Internal;

namespace BriviNex.EasyOpc.UA.InformationModel
{
    /// <summary>
    /// Callback event data.
    /// </summary>
    [Description("The event used by the OPC-UA model client to resolve a monitoring, read and subscription parameters for the node.")]
    [Designable]
    [DisplayName("OPC-UA Resolve Node Parameters Event Arguments")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]  // Cannot use typeof since we cannot reference the UnitTestLib assembly
    [ComVisible(false)]
    public class UAResolveNodeParametersEventArgs : HandledEventArgs
    {
        /// <summary>Initializes a new instance of the <strong>UAResolveNodeParametersEventArgs</strong> class. </summary>
        /// <param name="endpointDescriptor">The OPC endpoint.</param>
        /// <param name="nodeDescriptor">The OPC node.</param>
        public UAResolveNodeParametersEventArgs(
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
        {
            // Only the endpoint and node come from the caller; the three parameter sets start at
            // their defaults and a handler may replace them.
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            EndpointDescriptor = endpointDescriptor;
            NodeDescriptor = nodeDescriptor;

            _monitoringParameters = DefaultMonitoringParameters;
            _readParameters = DefaultReadParameters;
            _subscriptionParameters = DefaultSubscriptionParameters;
        }

        /// <summary>
        /// Default monitoring parameters, used to initialize the event data.
        /// </summary>
        /// <value>
        /// Default monitoring parameters.
        /// </value>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UAMonitoringParameters DefaultMonitoringParameters
        {
            get { return UAMonitoringParameters.Default; }
        }

        /// <summary>
        /// Default read parameters, used to initialize the event data.
        /// </summary>
        /// <value>
        /// Default read parameters.
        /// </value>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UAReadParameters DefaultReadParameters
        {
            get { return UAReadParameters.Default; }
        }

        /// <summary>
        /// Default subscription parameters, used to initialize the event data.
        /// </summary>
        /// <value>
        /// Default subscription parameters.
        /// </value>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UASubscriptionParameters DefaultSubscriptionParameters
        {
            // Unlike the other two defaults, this one is created on each call, so a handler that
            // changes it cannot alter the default seen by other events.
            get { return EasyUAClientStaticData.CreateSubscriptionParameters(); }
        }

        /// <summary>
        /// The OPC-UA server (endpoint) involved in the operation.
        /// </summary>
        [Description("The OPC-UA server (endpoint) involved in the operation.")]
        [DisplayName("Endpoint Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAEndpointDescriptor EndpointDescriptor { get; }

        /// <summary>
        /// <para>An object containing monitoring parameters, such as the sampling interval, and optional data change filter.</para>
        /// </summary>
        /// <value>
        /// <para>An object containing monitoring parameters, such as the sampling interval, and optional data change filter.</para>
        /// </value>
        [Description("An object containing monitoring parameters, such as the sampling interval, and optional data change filter.")]
        [DisplayName("Monitoring Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAMonitoringParameters MonitoringParameters
        {
            get { return _monitoringParameters; }
            // Null is rejected, so handlers can always read a usable value without checking.
            set { _monitoringParameters = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// The descriptor of the OPC-UA node involved in the operation.
        /// </summary>
        [Description("The descriptor of the OPC-UA node involved in the operation.")]
        [DisplayName("Node Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UANodeDescriptor NodeDescriptor { get; }

        /// <summary>
        /// The read parameters (such as data source or value age).
        /// </summary>
        /// <value>
        /// The read parameters (such as data source or value age).
        /// </value>
        /// <threadsafety static="true" instance="false"/>
        [Description("The read parameters (such as data source or value age).")]
        [DisplayName("Read Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAReadParameters ReadParameters
        {
            get { return _readParameters; }
            set { _readParameters = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// <para>An object containing subscription parameters, such as the publishing interval.</para>
        /// </summary>
        /// <value>
        /// <para>An object containing subscription parameters, such as the publishing interval.</para>
        /// </value>
        [Description("An object containing subscription parameters, such as the publishing interval.")]
        [DisplayName("Subscription Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UASubscriptionParameters SubscriptionParameters
        {
            get { return _subscriptionParameters; }
            set { _subscriptionParameters = Always.PassThroughNonNull(value, nameof(value)); }
        }

        #region Invariant
        
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UASubscriptionParameters _subscriptionParameters;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAReadParameters _readParameters;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAMonitoringParameters _monitoringParameters;

        #endregion

        #region Designable support

        private void ResetMonitoringParameters()
        {
            MonitoringParameters = DefaultMonitoringParameters;
        }

        private bool ShouldSerializeMonitoringParameters()
        {
            // The comparison is by operator; for subscription parameters the default is a new
            // instance on each call, so this only reports "default" if that operator compares by
            // value.
            return MonitoringParameters != DefaultMonitoringParameters;
        }

        private void ResetReadParameters()
        {
            ReadParameters = DefaultReadParameters;
        }

        private bool ShouldSerializeReadParameters()
        {
            return ReadParameters != DefaultReadParameters;
        }

        private void ResetSubscriptionParameters()
        {
            SubscriptionParameters = DefaultSubscriptionParameters;
        }

        private bool ShouldSerializeSubscriptionParameters()
        {
            return SubscriptionParameters != DefaultSubscriptionParameters;
        }

        #endregion
    }
}
