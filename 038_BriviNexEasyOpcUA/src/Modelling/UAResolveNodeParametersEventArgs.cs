namespace BriviNex.EasyOpc.UA.Modelling
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;
	using JetBrains.Annotations;
	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Testing;

	/// <summary>
	/// Arguments for the <see cref="EasyUAClient{TUAModel}.ResolveNodeParameters"/> event.
	/// </summary>
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Designable]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	public class UAResolveNodeParametersEventArgs : HandledEventArgs
	{

		// ReSharper disable once InconsistentNaming
		/// <summary>
		/// Default (and initial) value for <see cref="MonitoringParameters"/> property.
		/// </summary>
		[NotNull]
		public static UAMonitoringParameters DefaultMonitoringParameters
		{
			// Each read goes through this getter, so callers should not depend on receiving the
			// same instance twice.
			get
			{
				// This declares to the contract checker that callers may rely on a non-null
				// result.
				ContractUtils.EnsuresNotNullResult<UAMonitoringParameters>();

				return UAMonitoringParameters.Default;
			}
		}
		// ReSharper restore InconsistentNaming

		/// <summary>
		/// Default (and initial) value for <see cref="ReadParameters"/> property.
		/// </summary>
		[NotNull]
		public static UAReadParameters DefaultReadParameters
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UAReadParameters>();

				return UAReadParameters.Default;
			}
		}

		/// <summary>
		/// Default (and initial) value for <see cref="SubscriptionParameters"/> property.
		/// </summary>
		[NotNull]
		public static UASubscriptionParameters DefaultSubscriptionParameters
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();

				return UASubscriptionParameters.Default;
			}
		}

		#region Constructor

		/// <summary>
		/// Creates an instance of the class.
		/// </summary>
		/// <param name="endpointDescriptor">The OPC-UA endpoint to connect to.</param>
		/// <param name="nodeDescriptor">The OPC-UA node in the OPC-UA endpoint.</param>
		// ReSharper disable once RedundantJustificationTag
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAResolveNodeParametersEventArgs([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
		{
			// Cannot use Code Contract's requires because this is a public boundary
			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			// Both descriptors must be non-null. A null argument throws before any state is built,
			// which keeps the invariant's guarantee for EndpointDescriptor and NodeDescriptor.
			ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

			this.EndpointDescriptor = endpointDescriptor;
			this.NodeDescriptor = nodeDescriptor;
			this.ResetMonitoringParameters();
			this.ResetReadParameters();
			this.ResetSubscriptionParameters();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The OPC UA server (endpoint) involved in the operation.
		/// </summary>
		[Description("The OPC-UA server (endpoint) involved in the operation.")]
		// ReSharper disable once RedundantJustificationTag
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		public UAEndpointDescriptor EndpointDescriptor { get; private set; }

		/// <summary>
		/// An object containing monitoring parameters, such as the sampling interval, and optional data change filter.
		/// </summary>
		[Description("An object containing monitoring parameters, such as the sampling interval, and optional data change filter.")]
		// ReSharper disable once RedundantJustificationTag
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public UAMonitoringParameters MonitoringParameters { get; set; }

		/// <summary>
		/// The OPC UA node involved in the operation.
		/// </summary>
		[Description("The descriptor of the OPC-UA node involved in the operation.")]
		// ReSharper disable once RedundantJustificationTag
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		public UANodeDescriptor NodeDescriptor { get; private set; }

		/// <summary>
		/// The read parameters (such as data source or value age).
		/// </summary>
		[Description("The read parameters (such as data source or value age).")]
		// ReSharper disable once RedundantJustificationTag
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public UAReadParameters ReadParameters { get; set; }

		/// <summary>
		/// An object containing subscription parameters, such as the publishing interval.
		/// </summary>
		[Description("An object containing subscription parameters, such as the publishing interval.")]
		// ReSharper disable once RedundantJustificationTag
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public UASubscriptionParameters SubscriptionParameters { get; set; }
		#endregion

		#region Invariants

		/// <summary>
		/// Invariants specifications.
		/// </summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Code Contracts checks these on exit of every public member. Any setter that accepts
			// null for one of these properties violates the contract.
			Contract.Invariant(this.EndpointDescriptor != null);
			Contract.Invariant(this.MonitoringParameters != null);
			Contract.Invariant(this.NodeDescriptor != null);
			Contract.Invariant(this.ReadParameters != null);
			Contract.Invariant(this.SubscriptionParameters != null);
		}

		#endregion

		#region Instance implementation for design time

		/// <summary>
		/// The designer finds this method by name to reset the property, so the name must match the
		/// property exactly.
		/// </summary>
		private void ResetMonitoringParameters()
		{
			this.MonitoringParameters = DefaultMonitoringParameters;
		}

		/// <summary>
		/// The property is persisted only when it differs from the default, and the comparison is
		/// by the != operator, not by value.
		/// </summary>
		private bool ShouldSerializeMonitoringParameters()
		{
			return this.MonitoringParameters != DefaultMonitoringParameters;
		}

		private void ResetReadParameters()
		{
			this.ReadParameters = DefaultReadParameters;
		}

		/// <summary>
		/// The pattern is the same as for MonitoringParameters: the property is compared with the
		/// default and persisted only if they differ.
		/// </summary>
		private bool ShouldSerializeReadParameters()
		{
			return this.ReadParameters != DefaultReadParameters;
		}

		private void ResetSubscriptionParameters()
		{
			this.SubscriptionParameters = DefaultSubscriptionParameters;
		}

		/// <summary>
		/// The pattern is the same as for MonitoringParameters: the property is compared with the
		/// default and persisted only if they differ.
		/// </summary>
		private bool ShouldSerializeSubscriptionParameters()
		{
			return this.SubscriptionParameters != DefaultSubscriptionParameters;
		}

		#endregion
	}
}
