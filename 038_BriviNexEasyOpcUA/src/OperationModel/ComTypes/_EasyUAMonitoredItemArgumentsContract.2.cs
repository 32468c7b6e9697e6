namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	#region using directives

	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;
	using Annotations = JetBrains.Annotations;

	using BriviNex.BaseLib;
	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.ComContracts;

	#endregion

	// ReSharper disable InconsistentNaming

	[ComVisible(true), CLSCompliant(false)]
	[ContractClassFor(typeof(_EasyUAMonitoredItemArguments))]
	[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
	[SuppressMessage("Microsoft.Design", "CA1811:AvoidUncalledPrivateCode")]
	// ReSharper disable once InconsistentNaming
	abstract class _EasyUAMonitoredItemArgumentsContract : _EasyUAMonitoredItemArguments
	{
		#region _Object methods

		/// <summary>
		/// Gets the <see cref="Type"/> of the current instance.
		/// </summary>
		Type _EasyUAMonitoredItemArguments.GetType()
		{
			// Code Contracts never runs the bodies of a contract class, so this default only
			// exists to make the method compile; a real implementation returns its own value.
			return default(Type);
		}

		#endregion

		#region _OperationEventArgs methods

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		string _EasyUAMonitoredItemArguments.DisplayString
		{
			// No postcondition here, which matches the interface marking DisplayString as possibly
			// null.
			get { return default(string); }
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		object _EasyUAMonitoredItemArguments.Clone()
		{
			// Clone has no Ensures in this class, so the NotNull mark on the interface is not
			// checked at run time here.
			return default(object);
		}
		#endregion

		#region _OperationArguments methods

		/// <summary>
		/// An arbitrary object associated with the operation.
		/// </summary>
		object _EasyUAMonitoredItemArguments.State
		{
			// State may hold any object, null included, so neither accessor carries a contract.
			get { return default(object); }
			set { }
		}

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		void _EasyUAMonitoredItemArguments.SetState(object state)
		{
		}

		#endregion

		#region _UAMonitoredItemArguments methods

		/// <summary>
		/// Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA
		/// Server (mainly, its URL string).
		/// </summary>
		UAEndpointDescriptor _EasyUAMonitoredItemArguments.EndpointDescriptor
		{
			get { return default(UAEndpointDescriptor); }
			// The rewriter injects this check into every implementing setter, so assigning null
			// throws ArgumentNullException before the implementation runs, as the InvalidValue
			// attribute on the interface declares.
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}

		/// <summary>
		/// A descriptor of a node in a server's address space.
		/// </summary>
		UANodeDescriptor _EasyUAMonitoredItemArguments.NodeDescriptor
		{
			get { return default(UANodeDescriptor); }
			// Same rule as EndpointDescriptor: a null node descriptor is rejected before the
			// implementation sees it.
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}

		/// <summary>
		/// Attribute Id. Identifies an attribute of a node.
		/// </summary>
		UAAttributeId _EasyUAMonitoredItemArguments.AttributeId
		{
			// AttributeId is a value type, so there is no null case and any value passes through
			// unchecked.
			get { return default(UAAttributeId); }
			set { }
		}

		/// <summary>
		/// List of index ranges for individual array dimensions.
		/// </summary>
		UAIndexRangeList _EasyUAMonitoredItemArguments.IndexRangeList
		{
			get { return default(UAIndexRangeList); }
			// An empty list passes; only null is refused.
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}

		/// <summary>
		/// When set, a ConditionRefresh will be automatically performed when needed to keep the condition
		/// information up-to-date.
		/// </summary>
		bool _EasyUAMonitoredItemArguments.AutoConditionRefresh
		{
			get { return default(bool); }
			// Both true and false are accepted; the flag has no precondition.
			set { }
		}
		/// <summary>
		/// Contains monitoring parameters (such as the sampling interval, and optional data change filter).
		/// </summary>
		UAMonitoringParameters _EasyUAMonitoredItemArguments.MonitoringParameters
		{
			get { return default(UAMonitoringParameters); }
			// Monitoring and subscription parameters share the non-null rule; the getters promise
			// nothing.
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}

		/// <summary>
		/// Contains subscription parameters (such as the publishing interval).
		/// </summary>
		UASubscriptionParameters _EasyUAMonitoredItemArguments.SubscriptionParameters
		{
			get { return default(UASubscriptionParameters); }
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}

		#endregion

	}
}
