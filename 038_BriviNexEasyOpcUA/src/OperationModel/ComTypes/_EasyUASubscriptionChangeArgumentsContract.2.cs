namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	#region using directives

	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;
	using Annotations = JetBrains.Annotations;

	using BriviNex.BaseLib;
	using BriviNex.BaseLib.ComContracts;
	using BriviNex.BaseLib.SchemaSupport;

	#endregion

	// ReSharper disable InconsistentNaming

	[ComVisible(true), CLSCompliant(false)]
	[ContractClassFor(typeof(_EasyUASubscriptionChangeArguments))]
	[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
	[SuppressMessage("Microsoft.Design", "CA1811:AvoidUncalledPrivateCode")]
	// ReSharper disable once InconsistentNaming
	abstract class _EasyUASubscriptionChangeArgumentsContract : _EasyUASubscriptionChangeArguments
	{
		#region _Object methods

		/// <summary>
		/// Gets the <see cref="Type"/> of the current instance.
		/// </summary>
		Type _EasyUASubscriptionChangeArguments.GetType()
		{
			// Placeholder return required by the compiler; contract bodies never run.
			return default(Type);
		}

		#endregion

		#region _OperationEventArgs methods

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		string _EasyUASubscriptionChangeArguments.DisplayString
		{
			// DisplayString may be null, so no postcondition is given.
			get { return default(string); }
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		object _EasyUASubscriptionChangeArguments.Clone()
		{
			// Clone's result is not checked in this class.
			return default(object);
		}

		#endregion

		#region _OperationArguments methods

		/// <summary>
		/// An arbitrary object associated with the <see cref="Handle"/>.
		/// </summary>
		object _EasyUASubscriptionChangeArguments.State
		{
			get { return default(object); }
			// State is free-form, null included.
			set { }
		}

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		void _EasyUASubscriptionChangeArguments.SetState(object state)
		{
		}

		#endregion

		#region _HandleArguments methods

		/// <summary>
		/// Gets or sets the integer handle that is an argument to the operation.
		/// </summary>
		int _EasyUASubscriptionChangeArguments.Handle
		{
			get { return default(int); }
			// Any int is accepted as Handle; zero or negative values are not rejected by a
			// contract.
			set { }
		}

		#endregion

		#region _EasyUASubscriptionChangeArguments methods

		/// <summary>
		/// When set, a ConditionRefresh will be automatically performed when needed to keep the condition
		/// information up-to-date.
		/// </summary>
		bool _EasyUASubscriptionChangeArguments.AutoConditionRefresh
		{
			get { return default(bool); }
			// The flag accepts either value without precondition.
			set { }
		}

		/// <summary>
		/// Contains new monitoring parameters (such as the sampling interval, and optional data change filter).
		/// </summary>
		UAMonitoringParameters _EasyUASubscriptionChangeArguments.MonitoringParameters
		{
			// The getter promises non-null, so callers can read nested values such as the sampling
			// interval without a null check.
			get { Contract.Ensures(Contract.Result<UAMonitoringParameters>() != null); return default(UAMonitoringParameters); }
			// The setter refuses null, which keeps the getter's promise.
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}

		/// <summary>
		/// Contains new subscription parameters (such as the publishing interval).
		/// </summary>
		UASubscriptionParameters _EasyUASubscriptionChangeArguments.SubscriptionParameters
		{
			// Same pairing as MonitoringParameters: non-null on both read and write.
			get { Contract.Ensures(Contract.Result<UASubscriptionParameters>() != null); return default(UASubscriptionParameters); }
			// Assigning null throws ArgumentNullException before the implementation runs.
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}

		#endregion
	}
}
